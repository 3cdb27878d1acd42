/*
 * Tests of in-game rules: the timing of CallLater, the hint limit, the number of questions in a
 * level and the marking of the header squares. They drive the scenes through Play's commands and,
 * where needed, call a component found in Engine.Objects directly.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class RuleTests
{
    [Fact]
    public void CallLaterRunsOnTheFirstFrameAfterTheDelay()
    {
        Start("SceneTest");
        object got = null;
        // Start has reset the engine, so the callback must not run within fourteen frames and must
        // run on the fifteenth, with the argument given to DoAfter.
        CallLater.DoAfter(0.49f, arg => got = arg, "argument");

        for (int frame = 0; frame < 14; frame++) Engine.Frame();
        Assert.Null(got);
        Engine.Frame();
        Assert.Equal("argument", got);
    }

    /// <summary>
    /// Counts the sockets that show a single lowercase letter.
    /// </summary>
    static int Filled() => Regex.Matches(Show(), "^TxtSocket \"[a-z]\"$", RegexOptions.Multiline).Count;

    static string Hint() => Do("click BtnHint", "wait 0.5");

    [Fact]
    public void AnagramHintsAreLimitedFromLevelSixUntilASubmit()
    {
        // With levels 1 to 5 unlocked, level 6 can be opened. Three hints fill three sockets; a
        // fourth fills none and shows BtnCloseHintUnlock.
        Start("SceneMain", db => db.Execute("UPDATE TB_Score_Amuser SET score = 498, unlocked = 1 WHERE levelNo < 6"));
        Level("Btn3", 6);
        for (int hint = 1; hint <= 3; hint++)
        {
            Hint();
            Assert.Equal(hint, Filled());
        }
        Hint();
        Assert.Equal(3, Filled());
        Assert.True(Shows(Show(), "BtnCloseHintUnlock"));

        // After a submit, three more hints leave three filled sockets and no prompt.
        Do("click BtnCloseHintUnlock", "click BtnSubmit", "wait 1.5");
        for (int hint = 1; hint <= 3; hint++) Hint();
        Assert.Equal(3, Filled());
        Assert.False(Shows(Show(), "BtnCloseHintUnlock"));

        // On a new folder, level 1 takes four hints without the prompt.
        Start();
        Level("Btn3", 1);
        for (int hint = 1; hint <= 4; hint++) Hint();
        Assert.Equal(4, Filled());
        Assert.False(Shows(Show(), "BtnCloseHintUnlock"));
    }

    [Fact]
    public void ALevelAsksOneMoreThanIntNumberOfQuestions()
    {
        Start("SceneMain", db =>
        {
            for (int extra = 0; extra < 3; extra++)
                db.Execute("INSERT INTO TB_Quiz (catid, subcatid, level, imageyes, question, a, b, c, ans) VALUES (1, 1, 1, 0, ?, 'a', 'b', 'c', 'A')", "Extra " + extra);
        });

        // Three extra questions are added at level 1, so the label must read "1 of N+1", where N
        // comes from Constants.intNumberOfQuestions("BtnTeaser").
        Assert.Equal("1 of " + (Constants.intNumberOfQuestions("BtnTeaser") + 1), TextOf(Level("Btn4") + Show(), "textNowQNumber"));
    }

    [Fact]
    public void HeaderSquaresAreMarkedInOrderUpToTheirCount()
    {
        Start();
        Level("Btn3");
        HeaderController header = Engine.Objects.First(g => g.name == "Panel_Header").GetComponent<HeaderController>();
        // After setAnswerSquaresWith(3), answers mark squares 1 to 3 in order, green or red. The
        // fourth answer leaves square4 gray.
        header.setAnswerSquaresWith(3);

        foreach (bool correct in new[] { true, false, true, true }) header.animateAnswerSquare(correct);

        Assert.Equal((Color)Constants.ColorGreen, header.square1.GetComponent<Image>().color);
        Assert.Equal((Color)Constants.ColorRed, header.square2.GetComponent<Image>().color);
        Assert.Equal((Color)Constants.ColorGreen, header.square3.GetComponent<Image>().color);
        Assert.Equal((Color)Constants.ColorGray, header.square4.GetComponent<Image>().color);
    }
}
