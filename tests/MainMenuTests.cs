/*
 * Tests of the main menu that drive the program through Play's text commands ("wait", "click",
 * "key", "show") and check the captured console output, the saved HelperData and the SQLite
 * database. Each test first calls Start, which gives it a new persistent folder, a new HelperData,
 * an unpaid store and random seed 7, so no state carries over from one test to the next. Tests
 * that need other database rows pass Start a callback, which runs after DataService has created
 * the database and before the scene starts. Each test waits 1.5 seconds before its first click or
 * show.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MainMenuTests
{
    [Fact]
    public void FirstStartSavesDefaultsAndShowsAFact()
    {
        Start();
        string screen = Do("wait 1.5", "show");

        // Saved loads a new HelperData from storage instead of reading HelperData.data, so these
        // asserts check what was written to disk.
        HelperData saved = Saved();
        Assert.True(saved.boolSounds && saved.boolTimer && saved.boolFirstTime);
        Assert.Equal(1, saved.intLevels);
        // TextOf returns null when TextDidYouKnow is not on screen, so the check also fails if no
        // fact is shown.
        Assert.Contains(TextOf(screen, "TextDidYouKnow"), Db().Table<TB_DidYouKnow>().ToList().Select(f => f.text));
    }

    [Fact]
    public void DidYouKnowBringsAFactAgainAndTheSixthTapAsksForAnAd()
    {
        Start();
        Do("wait 1.5");
        // Joining every fact text lets Contains accept whichever fact was picked on each tap.
        string facts = string.Join("|", Db().Table<TB_DidYouKnow>().ToList().Select(f => f.text));
        // Five taps, each followed by a 1-second wait, must bring a fact and no interstitial; only
        // the sixth tap's output reports the ad.
        for (int tap = 1; tap <= 5; tap++)
        {
            Assert.DoesNotContain("interstitial", Do("click BtnDidYouKnow", "wait 1"));
            Assert.Contains(TextOf(Show(), "TextDidYouKnow"), facts);
        }
        Assert.Contains("Ad: interstitial shown", Do("click BtnDidYouKnow"));
    }

    [Fact]
    public void SettingsSlideInAndTurnSoundAndTimerOff()
    {
        Start();
        // The settings buttons are not shown until BtnSettings is clicked; with the saved
        // defaults, BtnSound then shows its "on" image.
        Assert.False(Shows(Do("wait 1.5", "show"), "BtnSound"));
        string screen = Do("click BtnSettings", "wait 1", "show");
        Assert.Contains("BtnSound [Images/imgon]", screen);

        // Both toggles happen in one Do; the images and the values that Saved reloads must all
        // switch to off.
        screen = Do("click BtnSound", "click BtnTimer", "show");

        Assert.Contains("BtnSound [Images/imgoff]", screen);
        Assert.Contains("BtnTimer [Images/imgoff]", screen);
        Assert.False(Saved().boolSounds);
        Assert.False(Saved().boolTimer);
    }

    [Fact]
    public void ShareStartsAnIntentWithTheSubjectAndText()
    {
        Start();
        string output = Do("wait 1.5", "click BtnSettings", "wait 1", "click BtnShare");

        Assert.Contains("startActivity", output);
        Assert.Contains("Action=ACTION_SEND", output);
        // The expected subject and text come from Constants.RateAppURL with their keys and are
        // matched inside quotes.
        Assert.Contains("EXTRA_SUBJECT=\"" + Constants.RateAppURL("shareheading") + "\"", output);
        Assert.Contains("EXTRA_TEXT=\"" + Constants.RateAppURL("sharemsg") + "\"", output);
    }

    [Fact]
    public void RateAndPrivacyOpenTheirAddressesAndTheLocalPolicyOpensAndCloses()
    {
        Start();
        Do("wait 1.5", "click BtnSettings", "wait 1");

        // Each Do captures only the output of its own click, so each OpenURL line is tied to one
        // button.
        Assert.Contains("OpenURL: " + Constants.RateAppURL("appstorelink"), Do("click BtnRate"));
        Assert.Contains("OpenURL: http://privacy.example/", Do("click BtnPrivacyPolicy"));
        Assert.True(Shows(Do("click BtnPrivacyPolicyLocal", "wait 0.5", "show"), "TextPrivacyPolicy"));
        Assert.False(Shows(Do("click BtnClosePrivacyPolicy", "wait 0.5", "show"), "TextPrivacyPolicy"));
    }

    [Fact]
    public void PremiumStaysUnpaidUnlessTheStoreSaysOwned()
    {
        Start();
        // Start has left AppStore.paid false, so neither buying nor restoring may save boolBought,
        // and BtnBuy stays on screen.
        Do("wait 1.5", "click BtnPremium", "wait 0.5");

        Do("click BtnBuy", "click BtnRestore");
        Assert.False(Saved().boolBought);
        Assert.True(Shows(Show(), "BtnBuy"));

        // Once the store reports the purchase, one buy saves boolBought, hides BtnBuy and shows
        // textUsingPremium.
        AppStore.paid = true;
        string screen = Do("click BtnBuy", "show");
        Assert.True(Saved().boolBought);
        Assert.False(Shows(screen, "BtnBuy"));
        Assert.True(Shows(screen, "textUsingPremium"));
    }

    [Fact]
    public void GamesMenuOpensAndTheBackKeyReturnsToTheMainMenu()
    {
        Start();
        string screen = Do("wait 1.5", "click BtnBrainTeaserGame", "wait 0.5", "show");
        Assert.True(Shows(screen, "Btn5"));
        Assert.False(Shows(screen, "BtnBrainTeaserGame"));

        // Escape on the games menu brings the main menu back and must not request a quit.
        screen = Do("key Escape", "wait 0.5", "show");

        Assert.True(Shows(screen, "BtnBrainTeaserGame"));
        Assert.False(Shows(screen, "Btn5"));
        Assert.False(Engine.QuitRequested);
    }

    [Fact]
    public void QuizLevelsMenuShowsTenLevelsWithTheFirstToPlay()
    {
        Start();
        // On a new database the list has exactly ten buttons: BtnL1 to play, BtnL2 to BtnL10
        // locked, and no BtnL11.
        string screen = Do("wait 1.5", "click BtnBrainTeaserGame", "wait 0.5", "click Btn4", "wait 1", "show");

        Assert.Contains("BtnL1 [Images/imgbtnplay]", screen);
        for (int level = 2; level <= 10; level++)
        {
            Assert.Contains("BtnL" + level + " [Images/imgbtnlocked]", screen);
        }
        Assert.False(Shows(screen, "BtnL11"));
    }

    [Fact]
    public void LockedLevelsStayOnTheMenuAndLevelNineAsksForPremium()
    {
        // With levels 1 to 7 unlocked, clicking the locked level 10 neither leaves SceneMain nor
        // shows the unlock prompt.
        Start("SceneMain", db => db.Execute("UPDATE TB_Score_Teaser SET unlocked = 1 WHERE levelNo <= 7"));
        Do("wait 1.5", "click BtnBrainTeaserGame", "wait 0.5", "click Btn4", "wait 1", "click BtnL10", "wait 0.5");
        Assert.Equal("SceneMain", Engine.SceneName);
        Assert.False(Shows(Show(), "BtnCloseUnlock"));

        // Level 8 is unlocked through a separate connection; reopening the Btn4 list reads the
        // changed row, and level 9 then shows the BtnCloseUnlock prompt while the scene stays
        // SceneMain.
        using (var db = Db()) db.Execute("UPDATE TB_Score_Teaser SET unlocked = 1 WHERE levelNo = 8");
        string screen = Do("key Escape", "wait 0.5", "click Btn4", "wait 1", "click BtnL9", "wait 1", "show");

        Assert.Equal("SceneMain", Engine.SceneName);
        Assert.True(Shows(screen, "BtnCloseUnlock"));
    }

    [Fact]
    public void WithEveryLevelUnlockedTheLastIsToPlayAndTheOthersOpen()
    {
        // With every row unlocked, earlier levels show the completed image, the last shows play,
        // and an earlier level still loads SceneGames.
        Start("SceneMain", db => db.Execute("UPDATE TB_Score_Teaser SET unlocked = 1"));
        string screen = Do("wait 1.5", "click BtnBrainTeaserGame", "wait 0.5", "click Btn4", "wait 1", "show");

        Assert.Contains("BtnL1 [Images/imgbtncompleted]", screen);
        Assert.Contains("BtnL10 [Images/imgbtnplay]", screen);
        Do("click BtnL3", "wait 0.5");
        Assert.Equal("SceneGames", Engine.SceneName);
    }

    [Fact]
    public void MatchLevelsShowAsManyButtonsAsItHasLevelsAfterAnotherGame()
    {
        // Levels 11 and 12 are added to TB_Score_Match. The ten-button Btn4 list is opened first,
        // so Btn1's list must be sized by its own rows: twelve buttons, no BtnL13.
        Start("SceneMain", db => db.Execute("INSERT INTO TB_Score_Match (levelNo, score, unlocked) VALUES (11, 0, 0), (12, 0, 0)"));
        Do("wait 1.5", "click BtnBrainTeaserGame", "wait 0.5", "click Btn4", "wait 1", "key Escape", "wait 0.5");

        string screen = Do("click Btn1", "wait 1", "show");

        Assert.Contains("BtnL12 [Images/imgbtnlocked]", screen);
        Assert.False(Shows(screen, "BtnL13"));
    }
}
