/*
 * Checks the database setup scenes and DataService through the Play helpers. A test starts a
 * scene, sometimes with a callback that edits the database, then reads the shown text or queries
 * the database file under Folder directly.
 */
using System;
using System.IO;
using System.Linq;
using SQLite;
using Xunit;
using static Play;

public class DatabaseTests
{
    [Fact]
    public void SceneTestShowsThePathAfterTheFirstStartAndDeletesIt()
    {
        Assert.Contains("txtField \"File does not exist\"", Start("SceneTest") + Show());
        Restart("SceneMain");

        string screen = Restart("SceneTest") + Show();
        Assert.Equal(Folder + "/" + Constants.DbName(), TextOf(screen, "txtField"));

        Assert.Equal("Deleted", TextOf(Do("click BtnDeleteDatabase", "show"), "txtField"));
        Assert.False(File.Exists(Path.Combine(Folder, Constants.DbName())));
    }

    [Fact]
    public void CreateDbMakesEveryTableAndExistingDbCopiesTheShippedOne()
    {
        Start("CreateDB");
        using (var db = new SQLiteConnection(Path.Combine(Folder, "tempDatabase.db")))
        {
            // In LIKE the underscore matches any one character, so "TB" followed by any character
            // passes. The expected names are compared after an ordinal sort.
            var tables = db.QueryScalars<string>("SELECT name FROM sqlite_master WHERE type = 'table' AND name LIKE 'TB_%'");
            Assert.Equal(new[] { "TB_Anagram", "TB_DidYouKnow", "TB_Match", "TB_Quiz", "TB_Score_Amuser", "TB_Score_AmuserPhoto",
                "TB_Score_Match", "TB_Score_Teaser", "TB_Score_Twister", "TB_Spelling" }, tables.OrderBy(t => t, StringComparer.Ordinal));
        }

        Start("ExistingDB");
        Assert.Equal(50, Db().Table<TB_Quiz>().Count());
    }

    [Fact]
    public void DataServiceRefusesUnknownGamesAndCountsOnlyUnlockedLevels()
    {
        Start("ExistingDB", db =>
        {
            db.Execute("UPDATE TB_Score_Amuser SET score = 166, unlocked = 1 WHERE levelNo IN (1, 2, 4)");
            db.Execute("UPDATE TB_Score_Amuser SET score = 100 WHERE levelNo = 3");
        });
        var ds = new DataService(Constants.DbName());

        Assert.Throws<ArgumentException>(() => ds.GetScore("Puzzle", 1));
        Assert.Throws<ArgumentException>(() => ds.UpdateUnlock("TB_Quiz; --", 1, 1));
        // Levels 1, 2 and 4 hold 166 and are unlocked, while level 3 holds 100 but stays locked.
        // The expected results follow: next level 3, a sum of 3 × 166 = 498 that leaves out level
        // 3's 100, and three levels completed.
        Assert.Equal(3, ds.GetNextToPlay("Amuser"));
        Assert.Equal(498, ds.GetSumOfScoreForGame("Amuser"));
        Assert.Equal(3, ds.GetNumberOfLevelsCompleted("Amuser"));
    }
}
