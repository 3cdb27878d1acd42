using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SQLite;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example's scenes as a new user would, with a new persistent folder and HelperData.</summary>
public static class Play
{
    public static string Folder;

    public static string Start(string scene = "SceneMain", Action<SQLiteConnection> database = null)
    {
        if (Folder != null) Directory.Delete(Folder, true);
        Folder = Path.Combine(Path.GetTempPath(), "medical-terms-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Folder);
        Application.persistentDataPath = Folder;
        HelperData.data = new HelperData();
        AppStore.paid = false;
        UnityEngine.Random.InitState(7);
        if (database != null)
        {
            new DataService(Constants.DbName());
            using (var db = Db()) database(db);
        }
        return Restart(scene);
    }

    /// <summary>Starts the program again on the same persistent folder.</summary>
    public static string Restart(string scene)
    {
        Engine.Reset();
        return Capture(() => Program.Start(scene));
    }

    public static string Do(params string[] commands) => Capture(() => { foreach (string c in commands) Program.Run(c); });

    public static string Show() => Do("show");

    /// <summary>The text a visible object shows, or null when it is not on screen.</summary>
    public static string TextOf(string screen, string name)
    {
        Match m = Regex.Match(screen, "^" + Regex.Escape(name) + " \"(.*)\"", RegexOptions.Multiline);
        return m.Success ? m.Groups[1].Value : null;
    }

    public static bool Shows(string screen, string name) => Regex.IsMatch(screen, "^" + Regex.Escape(name) + "( |$)", RegexOptions.Multiline);

    /// <summary>The first visible button line whose text is (or, with right false, is not) the given one.</summary>
    public static string ButtonWith(string screen, string text, bool right = true) =>
        Regex.Matches(screen, "^(Btn[ABC]) \"(.*)\"$", RegexOptions.Multiline).First(m => (m.Groups[2].Value == text) == right).Groups[1].Value;

    public static SQLiteConnection Db() => new SQLiteConnection(Path.Combine(Folder, Constants.DbName()));

    public static HelperData Saved()
    {
        var saved = new HelperData();
        saved.Load();
        return saved;
    }

    /// <summary>From the main menu through the games menu to a level of a game (Btn1 to Btn5).</summary>
    public static string Level(string game, int level = 1) =>
        Do("wait 1.5", "click BtnBrainTeaserGame", "wait 0.5", "click " + game, "wait 1", "click BtnL" + level, "wait 1.5");

    public static int Score(string table, int level) => Db().ExecuteScalar<int>("SELECT score FROM TB_Score_" + table + " WHERE levelNo = ?", level);

    public static int Unlocked(string table, int level) => Db().ExecuteScalar<int>("SELECT unlocked FROM TB_Score_" + table + " WHERE levelNo = ?", level);

    /// <summary>Answers the quiz question on screen, right or wrong, and waits for the next one.</summary>
    public static string AnswerQuiz(bool right)
    {
        string screen = Show();
        TB_Quiz q = Db().Query<TB_Quiz>("SELECT * FROM TB_Quiz WHERE question = ?", TextOf(screen, "HintText")).First();
        string answer = q.ans == "A" ? q.a : q.ans == "B" ? q.b : q.c;
        return Do("click " + ButtonWith(screen, answer, right), "wait 2.5");
    }

    static string Capture(Action action)
    {
        var writer = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(writer);
        try { action(); }
        finally { Console.SetOut(old); }
        return writer.ToString();
    }
}
