/*
 * Row shape of the table GetDidYouKnow samples; id is assigned on insert.
 */
using SQLite4Unity3d;
public class TB_DidYouKnow
{
    [PrimaryKey, AutoIncrement]
    public int id { get; set; }
    public int level { get; set; }
    public string text { get; set; }

    public override string ToString()
    {
        return string.Format("[id={0}, level={1},  text={2}]", id, level, text);
    }
    
}
