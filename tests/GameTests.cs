/*
 * Plays whole levels through the Play helpers: Start and Level open a game, and Do runs steps such
 * as click, wait, key and show. The screen comes back as text lines read by TextOf, Shows and the
 * regexes here. Right or wrong answers are picked by looking the shown question up in the
 * database. Results are checked through Score, Unlocked, Saved, the scene name and the result
 * screen.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Play;

public class GameTests
{
    [Fact]
    public void QuizLevelAllRightSavesFiveHundredUnlocksAndSaysAwesome()
    {
        Start();
        Level("Btn4");
        for (int q = 0; q < 5; q++) AnswerQuiz(true);
        string screen = Do("wait 2", "show");

        // Five right answers are expected to give 500, 100 each, and to leave level 1 unlocked.
        Assert.Equal(500, Score("Teaser", 1));
        Assert.Equal(1, Unlocked("Teaser", 1));
        Assert.Equal("SceneResult", Engine.SceneName);
        Assert.Equal("100%", TextOf(screen, "TextPercentage"));
        Assert.Equal("Awesome!", TextOf(screen, "TextComment"));
    }

    [Fact]
    public void SpellingLevelWithOneWrongSavesFourHundredAndUnlocks()
    {
        Start();
        Level("Btn2");
        for (int q = 0; q < 5; q++)
        {
            string screen = Show();
            string a = TextOf(screen, "BtnA"), b = TextOf(screen, "BtnB");
            // The pair is looked up in both orders, since either word may sit on either button.
            TB_Spelling s = Db().Query<TB_Spelling>("SELECT * FROM TB_Spelling WHERE (a = ? AND b = ?) OR (a = ? AND b = ?)", a, b, b, a).First();
            string right = s.ans == "A" ? s.a : s.b;
            // The click is right exactly when q > 0. At q = 0 with A right, (true) == (false) is
            // false, so the wrong BtnB is clicked, and the four right answers that follow give
            // 400.
            Do("click " + ((a == right) == (q > 0) ? "BtnA" : "BtnB"), "wait 1.5");
        }
        Do("wait 2");

        Assert.Equal(400, Score("Twister", 1));
        Assert.Equal(1, Unlocked("Twister", 1));
    }

    /// <summary>
    /// Keys show as lines of digits followed by one lowercase letter, such as 3a; group 2 is the
    /// letter.
    /// </summary>
    static MatchCollection Keys(string screen) => Regex.Matches(screen, "^([0-9]+)([a-z])$", RegexOptions.Multiline);

    /// <summary>Taps, in the word's order, a free key for each letter.</summary>
    static void Type(string word)
    {
        var used = new System.Collections.Generic.HashSet<string>();
        MatchCollection keys = Keys(Show());
        foreach (char letter in word.ToLower().Replace(" ", ""))
        {
            // used.Add runs only for keys with the wanted letter, and it returns false for a key
            // already taken. A repeated letter therefore moves on to the next free key.
            string key = keys.First(k => k.Groups[2].Value == letter.ToString() && used.Add(k.Value)).Value;
            Do("click " + key);
        }
        Do("wait 0.5");
    }

    static string Sockets(string screen) => string.Concat(Regex.Matches(screen, "^TxtSocket \"(.*)\"$", RegexOptions.Multiline).Select(m => m.Groups[1].Value.Trim()));

    [Fact]
    public void AnagramKeysFillTheSocketsInOrderAndSubmitCountsRight()
    {
        Start();
        Level("Btn3");
        string word = Db().Query<TB_Anagram>("SELECT * FROM TB_Anagram WHERE wordhint = ?", TextOf(Show(), "hintText")).First().word;
        string letters = word.ToLower().Replace(" ", "");
        Type(word);
        Assert.Equal(letters, Sockets(Show()));

        string screen = Do("click Socket 0", "wait 0.5", "show");
        Assert.Equal(letters.Substring(1), Sockets(screen));
        // Clicking socket 0 returns one letter to the keyboard. With 16 keys and a five-letter
        // word, 16 − 5 + 1 = 12 keys are expected.
        Assert.Equal(16 - letters.Length + 1, Keys(screen).Count);

        Assert.Equal("", Sockets(Do("click BtnReset", "wait 0.5", "show")));
        Assert.Equal(16, Keys(Show()).Count);

        Type(word);
        Assert.Contains("Sound: Sounds/GameAudios/SoundCorrect", Do("click BtnSubmit", "wait 1"));
    }

    [Fact]
    public void PhotoAnagramHintIsThePictureNamedByImageid()
    {
        Start();
        string screen = Level("Btn5") + Show();

        Match picture = Regex.Match(screen, "^hintImage \\[Images/questionphotos/(.*)\\]$", RegexOptions.Multiline);
        Assert.True(picture.Success);
        Assert.False(Shows(screen, "hintText"));
        string word = Db().Query<TB_Anagram>("SELECT * FROM TB_Anagram WHERE imageyes = 1 AND level = 1 AND imageid = ?", picture.Groups[1].Value).First().word;
        Type(word);
        Assert.Contains("SoundCorrect", Do("click BtnSubmit", "wait 1"));
    }

    static string Pattern(string screen) => Regex.Match(screen, @"^ImgPattern \[Images/mm/mm1-(\d)\]", RegexOptions.Multiline).Groups[1].Value;

    [Fact]
    public void MatchCountsDownThenScoresTwentyForEachRightAnswer()
    {
        Start();
        Level("Btn1");
        string screen = Show();
        Assert.Equal("2", TextOf(screen, "txtcount3sec"));
        Assert.Equal("0", TextOf(Do("wait 2", "show"), "txtcount3sec"));
        // Each pattern is compared with the one before it: BtnA when they match, BtnB otherwise,
        // which the test takes as the right answer each time.
        string previous = Pattern(screen);
        Do("wait 1.5");
        for (int q = 0; q < 6; q++)
        {
            string now = Pattern(Show());
            Do("click " + (now == previous ? "BtnA" : "BtnB"), "wait 1");
            previous = now;
        }
        Do("wait 2");

        // Six right answers at 20 each give 120, and the result screen is expected to show 86% for
        // it.
        Assert.Equal(120, Saved().intTempNowScore);
        Assert.Equal("86%", TextOf(Show(), "TextPercentage"));
    }

    [Fact]
    public void TimerRunOutCountsWrongUnlessTheTimerIsOff()
    {
        Start();
        Level("Btn4");
        // Waiting past the 30-second timer moves on to question 2 with the first counted wrong, so
        // four right answers leave 400.
        Assert.Equal("2 of 5", TextOf(Do("wait 30.5", "show"), "textNowQNumber"));
        for (int q = 0; q < 4; q++) AnswerQuiz(true);
        Do("wait 2");
        Assert.Equal(400, Score("Teaser", 1));

        Start();
        // Toggles the timer off in settings. With it off, the first question is still shown 31
        // seconds later, with no loading image.
        Do("wait 1.5", "click BtnSettings", "wait 1", "click BtnTimer", "click BtnSettings", "wait 1");
        string screen = Level("Btn4") + Do("wait 31", "show");
        Assert.Equal("1 of 5", TextOf(screen, "textNowQNumber"));
        Assert.False(Shows(screen, "imgLoading"));
    }

    [Fact]
    public void GameEndKeepsLowScoresLockedAndTheBestScore()
    {
        Start();
        Level("Btn4");
        for (int q = 0; q < 5; q++) AnswerQuiz(q < 2);
        Do("wait 2");
        Assert.Equal(200, Score("Teaser", 1));
        Assert.Equal(0, Unlocked("Teaser", 1));

        // Level 1 is preset to 400 and unlocked. Three right answers make 300, which is expected
        // as the saved current score while the stored best stays 400.
        Start("SceneMain", db => db.Execute("UPDATE TB_Score_Teaser SET score = 400, unlocked = 1 WHERE levelNo = 1"));
        Level("Btn4");
        for (int q = 0; q < 5; q++) AnswerQuiz(q < 3);
        Do("wait 2");
        Assert.Equal(400, Score("Teaser", 1));
        Assert.Equal(300, Saved().intTempNowScore);
    }

    static void SaveLevelPlayed(int subCategory)
    {
        // Loading first keeps the other saved fields while these four are overwritten before
        // SceneResult is restarted.
        HelperData.data.Load();
        HelperData.data.strNowGameTypeSaved = "BtnTeaser";
        HelperData.data.intLevels = 1;
        HelperData.data.intSubCategory = subCategory;
        HelperData.data.Save();
    }

    [Fact]
    public void ResultButtonsLeadOnAndTheNextAfterSixShowsAnAd()
    {
        Start();
        SaveLevelPlayed(5);
        Restart("SceneResult");
        // With subcategory 5 saved, Next shows no interstitial and leads to the level list. A
        // second Next from a fresh result scene is expected to show one.
        Assert.DoesNotContain("interstitial", Do("click BtnNext"));
        Assert.Contains("BtnL1 [Images/imgbtnplay]", Do("wait 1", "show"));

        Restart("SceneResult");
        Assert.Contains("Ad: interstitial shown", Do("click BtnNext"));

        Restart("SceneResult");
        Assert.True(Shows(Do("click BtnRepeat", "wait 0.5", "show"), "HintText"));
        Assert.Equal("SceneGames", Engine.SceneName);

        Restart("SceneResult");
        Assert.True(Shows(Do("click BtnBack", "wait 1.5", "show"), "BtnBrainTeaserGame"));
    }

    [Fact]
    public void ScoreCardShowsEachGamesShareAndCompletedLevels()
    {
        Start("SceneMain", db =>
        {
            db.Execute("UPDATE TB_Score_Teaser SET score = 500, unlocked = 1 WHERE levelNo = 1");
            db.Execute("UPDATE TB_Score_Teaser SET score = 250 WHERE levelNo = 2");
            db.Execute("UPDATE TB_Score_AmuserPhoto SET score = 498, unlocked = 1");
            db.Execute("UPDATE TB_Score_Twister SET score = 300, unlocked = 1 WHERE levelNo <= 2");
        });
        string screen = Do("wait 1.5", "click BtnScoreCard", "wait 2", "show");

        // Take each level as worth 500 over ten levels. Then 498 on every AmuserPhoto level is
        // 4980 of 5000, shown as 100% and 10/10. Twister's 600 is 12%. Teaser's locked 250 is left
        // out, so its 500 makes 10% and 1/10.
        Assert.Equal("100%", TextOf(screen, "TextPercentage1"));
        Assert.Equal("10/10", TextOf(screen, "TextLevel1"));
        Assert.Equal("0%", TextOf(screen, "TextPercentage2"));
        Assert.Equal("12%", TextOf(screen, "TextPercentage3"));
        Assert.Equal("2/10", TextOf(screen, "TextLevel3"));
        Assert.Equal("10%", TextOf(screen, "TextPercentage4"));
        Assert.Equal("1/10", TextOf(screen, "TextLevel4"));
    }

    [Fact]
    public void LeavingAGameGoesToTheLevelsOrTheGamesMenu()
    {
        Start();
        Level("Btn4");
        Assert.Contains("BtnL1 [Images/imgbtnplay]", Do("click BtnExit", "wait 1", "show"));

        Level("Btn3");
        // Escape in the anagram game goes back to the main menu, not to the level list, and does
        // not ask to quit.
        string screen = Do("key Escape", "wait 1", "show");
        Assert.Equal("SceneMain", Engine.SceneName);
        Assert.True(Shows(screen, "Btn3"));
        Assert.False(Shows(screen, "BtnL1"));
        Assert.False(Engine.QuitRequested);
    }
}
