/*
 * Row shape of the match table, which GetMatchSet reads in full; id is assigned on insert.
 */
using SQLite4Unity3d;
public class TB_Match
{
    [PrimaryKey, AutoIncrement]
    public int id { get; set; }
    public int catid { get; set; }
    public int subcatid { get; set; }
    public int level { get; set; }
    public string a { get; set; }

    public override string ToString()
    {
        return string.Format("[id={0}, catid={1},  subcatid={2}, level={3}, a={4}]", id, catid, subcatid, level, a);
    }
    
}
