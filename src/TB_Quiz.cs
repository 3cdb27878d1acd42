/*
 * Row shape of the quiz table, which DataService reads by level. Each public property maps to a
 * column and id is assigned on insert. ToString lists every column in declaration order, for
 * logging.
 */
using SQLite4Unity3d;
public class TB_Quiz 
{
    [PrimaryKey, AutoIncrement]
    public int id { get; set; }
    public int catid { get; set; }
    public int subcatid { get; set; }
    public int level { get; set; }
    public bool imageyes { get; set; }
    public string imageid { get; set; }
    public string question { get; set; }
    public string a { get; set; }
    public string b { get; set; }
    public string c { get; set; }
    public string ans { get; set; }

    public override string ToString()
    {
        return string.Format("[id={0}, catid={1},  subcatid={2}, level={3}, imageyes={4}, imageid={5}, question={6}, a={7}, b={8}, c={9}, ans={10}]", id, catid, subcatid, level, imageyes, imageid, question, a, b, c, ans);
    }
    
}
