/*
 * One row per AmuserPhoto level, keyed by levelNo; DataService reads and rewrites score and
 * unlocked.
 */
using SQLite4Unity3d;
public class TB_Score_AmuserPhoto
{
    [PrimaryKey, AutoIncrement]
    public int levelNo { get; set; }
    public int score { get; set; }
    public int unlocked { get; set; }

    public override string ToString()
    {
        return string.Format("[levelNo={0}, score={1},  unlocked={2}]", levelNo, score, unlocked);
    }
    
}
