/*
 * Wraps one SQLite connection to a database file in the app's persistent storage, copying a
 * bundled copy there first if none exists. Content tables are read by level, and five score
 * tables, one per game type, each hold one row per level keyed by levelNo. Methods that take a
 * game type string pass it through ScoreTable, which admits only the five known names, then pick
 * the matching row class by branching on the same string. Score updates read the level's row,
 * build a new object with the same key and one changed field, and write it back with Update.
 */
using SQLite4Unity3d;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
using System.Data;
using System.IO;

public class DataService
{

    /// <summary>
    /// Opened once in the constructor and used by every method; nothing in this class closes it.
    /// </summary>
    private SQLiteConnection _connection;

    /// <summary>
    /// The names ScoreTable accepts; each one, prefixed with TB_Score_, is a table that CreateDB
    /// creates. A new game type needs an entry here, a row class, a CreateTable call and a branch
    /// in each score method.
    /// </summary>
    private static readonly string[] scoreGameTypes = { "Match", "Twister", "Amuser", "AmuserPhoto", "Teaser" };

    public DataService(string DatabaseName)
    {

        // For the name Constants.DbName() gives, this becomes
        // <persistentDataPath>/mainDatabase1.db.
        var filepath = string.Format("{0}/{1}", Application.persistentDataPath, DatabaseName);

        if (!File.Exists(filepath))
        {
            Debug.Log("Database not in Persistent path");
            // If not found in Persistemt path copy it to Persistent path
            var loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/" + DatabaseName);
            // Spins on the calling thread until the request finishes, so the constructor returns
            // only after the bundled bytes are read; the jar: URL addresses an entry inside the
            // application archive.
            while (!loadDb.isDone)
            { }

            // Later runs find this file and skip the copy, so an installed database is never
            // replaced by the bundled one.
            File.WriteAllBytes(filepath, loadDb.bytes);
            Debug.Log("Database written");

        }

        // ReadWrite plus Create opens the file and creates an empty database if it is still
        // missing.
        _connection = new SQLiteConnection(filepath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create);
    }

    // Only the known score tables may be named in a query
    private static string ScoreTable(String strGameType)
    {
        // The match ignores case but returns the canonical spelling: "twister" yields
        // "TB_Score_Twister". Null or any other string matches no entry and throws, so caller text
        // never reaches the SQL.
        String gameType = scoreGameTypes.FirstOrDefault(t => String.Equals(t, strGameType, StringComparison.OrdinalIgnoreCase));
        if (gameType == null)
        {
            throw new ArgumentException("Unknown game type: " + strGameType);
        }
        return "TB_Score_" + gameType;
    }

    public void CreateDB()
    {
        // sqlite-net's CreateTable leaves an existing table in place, so running this on a
        // database that already has rows keeps them.
        _connection.CreateTable<TB_Anagram>();
        _connection.CreateTable<TB_Quiz>();
        _connection.CreateTable<TB_Spelling>();
        _connection.CreateTable<TB_Match>();
        _connection.CreateTable<TB_DidYouKnow>();
        _connection.CreateTable<TB_Score_Match>();
        _connection.CreateTable<TB_Score_Twister>();
        _connection.CreateTable<TB_Score_Amuser>();
        _connection.CreateTable<TB_Score_AmuserPhoto>();
        _connection.CreateTable<TB_Score_Teaser>();
    }

    public IEnumerable<TB_Anagram> GetPersons()
    {
        // Table<T> returns a deferred query, so each enumeration reads the table again.
        return _connection.Table<TB_Anagram>();
    }

    public TB_Anagram GetJohnny()
    {
        // Returns null when no anagram has catid 1.
        return _connection.Table<TB_Anagram>().Where(x => x.catid == 1).FirstOrDefault();
    }

    public TB_Anagram CreateAnagramWord()
    {
        var p = new TB_Anagram
        {
            catid = 1,
            subcatid = 1,
            level = 1,
            imageyes = false,
            imageid = "",
            word = "Medical Terminology"
        };
        // Insert fills the auto-increment id on p, so the returned object carries its new row id.
        _connection.Insert(p);
        return p;
    }

    /// <summary>
    /// Same as CreateAnagramWord but with caller values; imageid is stored as an empty string here
    /// too.
    /// </summary>
    public TB_Anagram CreateAnagramWordarg(int catid, int subcat, int level, bool img, string word, string wordhint)
    {
        var p = new TB_Anagram
        {
            catid = catid,
            subcatid = subcat,
            level = level,
            imageyes = img,
            imageid = "",
            word = word,
            wordhint = wordhint
        };
        _connection.Insert(p);
        return p;
    }

    public IEnumerable<TB_Anagram> GetAnagrams(int level)
    {
        // imageyes is a bool column stored as 0 or 1, so this returns only rows without an image;
        // a level with no rows gives an empty list.
        String sqlQuery= "SELECT * FROM TB_Anagram WHERE level == ? AND imageyes == 0;";
        return _connection.Query<TB_Anagram>(sqlQuery, level);
    }

    public IEnumerable<TB_Anagram> GetAnagramsPhoto(int level)
    {
        // The counterpart of GetAnagrams: only rows with imageyes set.
        String sqlQuery = "SELECT * FROM TB_Anagram WHERE level == ? AND imageyes == 1;";
        return _connection.Query<TB_Anagram>(sqlQuery, level);
    }

    public IEnumerable<TB_Quiz> GetQuizzes(int level)
    {
        // No image filter here: every quiz at the level is returned.
        String sqlQuery = "SELECT * FROM TB_Quiz WHERE level == ?";
        return _connection.Query<TB_Quiz>(sqlQuery, level);
    }

    public IEnumerable<TB_Spelling> GetSpellingSets(int level)
    {
        String sqlQuery = "SELECT * FROM TB_Spelling WHERE level == ?";
        return _connection.Query<TB_Spelling>(sqlQuery, level);
    }

    public IEnumerable<TB_Match> GetMatchSet()
    {
        // Every match row, whatever its level.
        String sqlQuery = "SELECT * FROM TB_Match ;";
        return _connection.Query<TB_Match>(sqlQuery);
    }

    /// <summary>
    /// id is left unset here and filled on the returned object by the insert.
    /// </summary>
    public TB_Match CreateMatch(int catid, int subcat, int level, String a)
    {
        var p = new TB_Match
        {
            catid = catid,
            subcatid = subcat,
            level = level,
            a=a
        };
        _connection.Insert(p);
        return p;
    }
    public IEnumerable<TB_DidYouKnow> GetDidYouKnow()
    {
        // SQLite table names ignore case, so TB_Didyouknow reaches TB_DidYouKnow; RANDOM() with
        // LIMIT 1 gives at most one row, none when the table is empty.
        String sqlQuery = "SELECT * FROM TB_Didyouknow order by RANDOM() LIMIT 1;";
        return _connection.Query<TB_DidYouKnow>(sqlQuery);
    }

    //GetScore
    public IEnumerable<TB_Score_Twister> Get_Score_twister(String strGameType, int level)
    {
        // Reads any of the five score tables: all share the columns levelNo, score and unlocked,
        // and Query maps columns to TB_Score_Twister properties by name. levelno matches levelNo
        // because SQLite column names ignore case.
        String sqlQuery = "SELECT * FROM " + ScoreTable(strGameType) + " WHERE levelno == ?";
        return _connection.Query<TB_Score_Twister>(sqlQuery, level);
    }

    //GetScoresLevels Tables
    public IEnumerable<TB_Score_Match> GetScoresLevelsMatch()
    {
        // Each of these returns every row of one score table; GetNextToPlay uses them to find the
        // highest level.
        String sqlQuery = "SELECT * FROM TB_Score_Match";
        return _connection.Query<TB_Score_Match>(sqlQuery);
    }
    public IEnumerable<TB_Score_Twister> GetScoresLevelsTwister()
    {
        String sqlQuery = "SELECT * FROM TB_Score_Twister";
        return _connection.Query<TB_Score_Twister>(sqlQuery);
    }
    public IEnumerable<TB_Score_Amuser> GetScoresLevelsAmuser()
    {
        String sqlQuery = "SELECT * FROM TB_Score_Amuser";
        return _connection.Query<TB_Score_Amuser>(sqlQuery);
    }
    public IEnumerable<TB_Score_AmuserPhoto> GetScoresLevelsAmuserPhoto()
    {
        String sqlQuery = "SELECT * FROM TB_Score_AmuserPhoto";
        return _connection.Query<TB_Score_AmuserPhoto>(sqlQuery);
    }
    public IEnumerable<TB_Score_Teaser> GetScoresLevelsTeaser()
    {
        String sqlQuery = "SELECT * FROM TB_Score_Teaser";
        return _connection.Query<TB_Score_Teaser>(sqlQuery);
    }

    /// <summary>
    /// ScoreTable runs first, so an unknown name throws ArgumentException before any query; a level
    /// with no row throws IndexOutOfRangeException at [0].
    /// </summary>
    public int GetScore(String strGameType, int level)
    {
        String sqlQuery = "SELECT * FROM " + ScoreTable(strGameType) + " WHERE levelno == ?";

        // Each branch reads with the row class that matches the table ScoreTable named; the last
        // branch serves Teaser.
        if (strGameType == "Match")
        {
            return _connection.Query<TB_Score_Match>(sqlQuery, level).ToArray()[0].score;
        } else if (strGameType == "Twister")
        {
            return _connection.Query<TB_Score_Twister>(sqlQuery, level).ToArray()[0].score;
        } else if (strGameType == "Amuser")
        {
            return _connection.Query<TB_Score_Amuser>(sqlQuery, level).ToArray()[0].score;
        } else if (strGameType == "AmuserPhoto")
        {
            return _connection.Query<TB_Score_AmuserPhoto>(sqlQuery, level).ToArray()[0].score;
        }else
        { //Teaser
            return _connection.Query<TB_Score_Teaser>(sqlQuery, level).ToArray()[0].score;
        }
    }


    /// <summary>
    /// Replaces one level's score and keeps its unlocked value. A missing level throws
    /// ArgumentOutOfRangeException at [0] before anything is written.
    /// </summary>
    public void UpdateScore(String strGameType, int level, int score)
    {
        String sqlQuery = "SELECT * FROM " + ScoreTable(strGameType) + " WHERE levelno == ?";

        if (strGameType == "Match")
        {
            List<TB_Score_Match> lstMatch;
            lstMatch = _connection.Query<TB_Score_Match>(sqlQuery, level);
            TB_Score_Match match_score = new TB_Score_Match
            {
                levelNo = lstMatch[0].levelNo,
                score = score,
                unlocked = lstMatch[0].unlocked
            };

            // Update finds the row by the primary key levelNo, so copying levelNo from the stored
            // row is what aims the write at this level; every column is rewritten from the new
            // object.
            _connection.Update(match_score);

        }
        else if (strGameType == "Twister")
        {

            List<TB_Score_Twister> lstTwist;
            lstTwist = _connection.Query<TB_Score_Twister>(sqlQuery, level);
            TB_Score_Twister twst_score = new TB_Score_Twister
            {
                levelNo = lstTwist[0].levelNo,
                score = score,
                unlocked = lstTwist[0].unlocked
            };

            _connection.Update(twst_score);

        }
        else if (strGameType == "Amuser")
        {

            List<TB_Score_Amuser> lstAmuser;
            lstAmuser = _connection.Query<TB_Score_Amuser>(sqlQuery, level);
            TB_Score_Amuser amsr_score = new TB_Score_Amuser
            {
                levelNo = lstAmuser[0].levelNo,
                score = score,
                unlocked = lstAmuser[0].unlocked
            };

            _connection.Update(amsr_score);

        }
        else if (strGameType == "AmuserPhoto")
        {

            List<TB_Score_AmuserPhoto> lstAmuserPhoto;
            lstAmuserPhoto = _connection.Query<TB_Score_AmuserPhoto>(sqlQuery, level);
            TB_Score_AmuserPhoto amsrPhoto_score = new TB_Score_AmuserPhoto
            {
                levelNo = lstAmuserPhoto[0].levelNo,
                score = score,
                unlocked = lstAmuserPhoto[0].unlocked
            };

            _connection.Update(amsrPhoto_score);

        }
        else
        { //Teaser

            List<TB_Score_Teaser> lstTheser;
            lstTheser = _connection.Query<TB_Score_Teaser>(sqlQuery, level);
            TB_Score_Teaser theser_score = new TB_Score_Teaser
            {
                levelNo = lstTheser[0].levelNo,
                score = score,
                unlocked = lstTheser[0].unlocked
            };

            _connection.Update(theser_score);

        }
    }

    /// <summary>
    /// The mirror of UpdateScore: keeps the stored score and replaces unlocked, so level 3 with
    /// unlock 1 keeps its score and becomes unlocked. Any int is stored, but the count and sum
    /// queries count only exactly 1, and GetNextToPlay looks only for 0.
    /// </summary>
    public void UpdateUnlock(String strGameType, int level, int unlock)
    {
        String sqlQuery = "SELECT * FROM " + ScoreTable(strGameType) + " WHERE levelno == ?";

        if (strGameType == "Match")
        {
            List<TB_Score_Match> lstMatch;
            lstMatch = _connection.Query<TB_Score_Match>(sqlQuery, level);
            TB_Score_Match match_score = new TB_Score_Match
            {
                levelNo = lstMatch[0].levelNo,
                score = lstMatch[0].score,
                unlocked = unlock
            };

            _connection.Update(match_score);

        }
        else if (strGameType == "Twister")
        {

            List<TB_Score_Twister> lstTwist;
            lstTwist = _connection.Query<TB_Score_Twister>(sqlQuery, level);
            TB_Score_Twister twst_score = new TB_Score_Twister
            {
                levelNo = lstTwist[0].levelNo,
                score = lstTwist[0].score,
                unlocked = unlock
            };

            _connection.Update(twst_score);

        }
        else if (strGameType == "Amuser")
        {

            List<TB_Score_Amuser> lstAmuser;
            lstAmuser = _connection.Query<TB_Score_Amuser>(sqlQuery, level);
            TB_Score_Amuser amsr_score = new TB_Score_Amuser
            {
                levelNo = lstAmuser[0].levelNo,
                score = lstAmuser[0].score,
                unlocked = unlock
            };

            _connection.Update(amsr_score);

        }
        else if (strGameType == "AmuserPhoto")
        {

            List<TB_Score_AmuserPhoto> lstAmuserPhoto;
            lstAmuserPhoto = _connection.Query<TB_Score_AmuserPhoto>(sqlQuery, level);
            TB_Score_AmuserPhoto amsrPhoto_score = new TB_Score_AmuserPhoto
            {
                levelNo = lstAmuserPhoto[0].levelNo,
                score = lstAmuserPhoto[0].score,
                unlocked = unlock
            };

            _connection.Update(amsrPhoto_score);

        }
        else
        { //Teaser

            List<TB_Score_Teaser> lstTheser;
            lstTheser = _connection.Query<TB_Score_Teaser>(sqlQuery, level);
            TB_Score_Teaser theser_score = new TB_Score_Teaser
            {
                levelNo = lstTheser[0].levelNo,
                score = lstTheser[0].score,
                unlocked = unlock
            };

            _connection.Update(theser_score);

        }
    }

    // The first level not yet unlocked; once every level is, the last one
    public int GetNextToPlay(String strGameType)
    {

        // Example: levels 1 to 5 with unlocked 1,1,0,0,0 give 3; with none left at 0 the query
        // finds nothing and the fallback gives the highest levelNo, 5.
        String sqlQuery = "SELECT * FROM " + ScoreTable(strGameType) + " WHERE unlocked = 0 ORDER BY levelNo ASC LIMIT 1";

        if (strGameType == "Match")
        {
            // The cast to int? makes FirstOrDefault give null rather than 0 when there is no row,
            // which ?? needs in order to reach the fallback; Max over an empty table throws
            // InvalidOperationException.
            return _connection.Query<TB_Score_Match>(sqlQuery).Select(s => (int?)s.levelNo).FirstOrDefault() ?? GetScoresLevelsMatch().Max(s => s.levelNo);
        }
        else if (strGameType == "Twister")
        {
            return _connection.Query<TB_Score_Twister>(sqlQuery).Select(s => (int?)s.levelNo).FirstOrDefault() ?? GetScoresLevelsTwister().Max(s => s.levelNo);
        }
        else if (strGameType == "Amuser")
        {
            return _connection.Query<TB_Score_Amuser>(sqlQuery).Select(s => (int?)s.levelNo).FirstOrDefault() ?? GetScoresLevelsAmuser().Max(s => s.levelNo);
        }
        else if (strGameType == "AmuserPhoto")
        {
            return _connection.Query<TB_Score_AmuserPhoto>(sqlQuery).Select(s => (int?)s.levelNo).FirstOrDefault() ?? GetScoresLevelsAmuserPhoto().Max(s => s.levelNo);
        }
        else
        { //Teaser
            return _connection.Query<TB_Score_Teaser>(sqlQuery).Select(s => (int?)s.levelNo).FirstOrDefault() ?? GetScoresLevelsTeaser().Max(s => s.levelNo);
        }

    }


    

    public int GetSumOfScoreForGame(String strGameType)
    {

        // Only rows with unlocked exactly 1 add their score: unlocked levels scoring 120 and 300
        // plus a locked one scoring 50 give 420, and no unlocked rows give 0.
        String sqlQuery = "SELECT * FROM " + ScoreTable(strGameType) + " WHERE unlocked == 1";

        if (strGameType == "Match")
        {

            TB_Score_Match[] arr = _connection.Query<TB_Score_Match>(sqlQuery).ToArray();
            int sum = 0;
            for (int i = 0; i < arr.Length; ++i)
                sum += arr[i].score;

            return sum;
        }
        else if (strGameType == "Twister")
        {

            TB_Score_Twister[] arr = _connection.Query<TB_Score_Twister>(sqlQuery).ToArray();
            int sum = 0;
            for (int i = 0; i < arr.Length; ++i)
                sum += arr[i].score;

            return sum;
        }
        else if (strGameType == "Amuser")
        {

            TB_Score_Amuser[] arr = _connection.Query<TB_Score_Amuser>(sqlQuery).ToArray();
            int sum = 0;
            for (int i = 0; i < arr.Length; ++i)
                sum += arr[i].score;

            return sum;
        }
        else if (strGameType == "AmuserPhoto")
        {

            TB_Score_AmuserPhoto[] arr = _connection.Query<TB_Score_AmuserPhoto>(sqlQuery).ToArray();
            int sum = 0;
            for (int i = 0; i < arr.Length; ++i)
                sum += arr[i].score;

            return sum;
        }
        else
        { //Teaser

            TB_Score_Teaser[] arr = _connection.Query<TB_Score_Teaser>(sqlQuery).ToArray();
            int sum = 0;
            for (int i = 0; i < arr.Length; ++i)
                sum += arr[i].score;

            return sum;
        }

    }

    public int GetNumberOfLevelsCompleted(String strGameType)
    {

        // Counts the same rows GetSumOfScoreForGame adds up, those with unlocked exactly 1; 0 if
        // none.
        String sqlQuery = "SELECT * FROM " + ScoreTable(strGameType) + " WHERE unlocked == 1";

        if (strGameType == "Match")
        {
            return _connection.Query<TB_Score_Match>(sqlQuery).ToArray().Length;
        }
        else if (strGameType == "Twister")
        {
            return _connection.Query<TB_Score_Twister>(sqlQuery).ToArray().Length;
        }
        else if (strGameType == "Amuser")
        {
            return _connection.Query<TB_Score_Amuser>(sqlQuery).ToArray().Length;
        }
        else if (strGameType == "AmuserPhoto")
        {
            return _connection.Query<TB_Score_AmuserPhoto>(sqlQuery).ToArray().Length;
        }
        else
        { //Teaser
            return _connection.Query<TB_Score_Teaser>(sqlQuery).ToArray().Length;
        }

    }
}
