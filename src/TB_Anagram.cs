/*
 * Row shape of the anagram table: each public property maps to a column, and id is assigned on
 * insert. DataService filters these rows on level and imageyes.
 */
using SQLite4Unity3d;
public class TB_Anagram
{
    [PrimaryKey, AutoIncrement]
    public int id { get; set; }
    public int catid { get; set; }
    public int subcatid { get; set; }
    public int level { get; set; }
    public bool imageyes { get; set; }
    public string imageid { get; set; }
    public string word { get; set; }
    public string wordhint { get; set; }

    public override string ToString()
    {
        return string.Format("[id={0}, catid={1},  subcatid={2}, level={3}, imageyes={4}, imageid={5}, word={6}, wordhint={7}]", id, catid, subcatid, level, imageyes, imageid, word, wordhint);
    }
    
}
