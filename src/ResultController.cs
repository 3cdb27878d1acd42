/*
 * Drives the results scene. Start reloads saved data and reads level counts and the maximum round
 * score from the database. It then shows one of two panels: the single-game view (round score
 * ring, level bar and a comment) or the main view (per-game and overall percentages for four
 * games). Both views wait 0.25 s, then run an iTween value from 0 to 200 whose update callback
 * scales every ring and percentage text in step. The buttons save navigation state to HelperData
 * and load other scenes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ResultController : MonoBehaviour {
    public Button Button1;
    public Button Button2;
    public Button Button3;
    public GameObject Panel_GameScore;
    public GameObject Panel_MainScore;
    public Text TextPercentage;
    public Text TextLevel;
    public Text TextComment;
    /// <summary>
    /// Final fill fractions (0–1) for the single-game ring and level bar; CircularProgress scales
    /// them in.
    /// </summary>
    float fltFillScoreCircular;
    float fltFillScoreHorizontal;

    //--------------------------- Circular Score View------------------------------
    public Image imgScoreCirleBar;
    public Image imgScoreHorizontalBar;
    float fltScoreDatabase;
    float fltScoreTempNow;
    float fltScoreTempPrevious;
    /// <summary>
    /// Highest score one round can give: per-question score × (question count + 1).
    /// </summary>
    float fltScoreTotalForGame;
    float fltScoreForPercentage;
    float fltLevelNow;
    private int score;
    //--------------------------- Main Score View------------------------------
    public Image imCirleBarScoreMainGames;
    public Text TextAllgamesPercentage;
    //game1
    public Image imCircle1;
    public Text TextPercentage1;
    public Text TextLevel1;
    public Text TextName1;
    //game2
    public Image imCircle2;
    public Text TextPercentage2;
    public Text TextLevel2;
    public Text TextName2;
    //game3
    public Image imCircle3;
    public Text TextPercentage3;
    public Text TextLevel3;
    public Text TextName3;
    //game4
    public Image imCircle4;
    public Text TextPercentage4;
    public Text TextLevel4;
    public Text TextName4;
    //Binding
    float fltAmuserPhoto;
    float fltAmuser;
    float fltTwister;
    float fltQuiz;
    float fltpercentage;
    float fltLevelMatch;
    float fltLevelAmuser;
    float fltLevelTwister;
    float fltLevelQuiz;

    /// <summary>
    /// Per-game fill fractions for the main view. Slot 3 receives Twister and slot 4 receives
    /// Teaser.
    /// </summary>
    float fltGame1FillCirclePercent;
    float fltGame2FillCirclePercent;
    float fltGame3FillCirclePercent;
    float fltGame4FillCirclePercent;
    float fltGame5FillCirclePercent;
    /// <summary>
    /// Level count of the game just played; it is the divisor of the horizontal bar.
    /// </summary>
    float nowGameNoOfLevels;
    //--------------------Default Section--------------------

    void Start() {

        // Loads saved data before strNowGameTypeSaved is read.
        HelperData.data.Load();
        Debug.Log("---Game type Score?: " + HelperData.data.strNowGameTypeSaved);
        DataService db = new DataService(Constants.DbName());
        // The level count is the number of score rows for the saved game type; an unknown type
        // falls back to 20.
        switch (HelperData.data.strNowGameTypeSaved) {
            //-----------Photo Amuser-----------
            case "BtnAmuserPhoto":
                nowGameNoOfLevels = db.GetScoresLevelsAmuserPhoto().ToArray().Length;
                break;
            //-----------Amuser-----------
            case "BtnAmuser":
                nowGameNoOfLevels = db.GetScoresLevelsAmuser().ToArray().Length;
                break;
            //-----------Twister-----------
            case "BtnTwister":
                nowGameNoOfLevels = db.GetScoresLevelsTwister().ToArray().Length;
                break;
            //-----------Teaser-----------   
            case "BtnTeaser":
                nowGameNoOfLevels = db.GetScoresLevelsTeaser().ToArray().Length;
                break;
            //-----------Default-----------   
            default:
                nowGameNoOfLevels = 20;
                break;
        }

        fltScoreDatabase = db.GetScore(Constants.strNowGameType(), HelperData.data.intLevels);
        HelperData.data.Load();
        // Example: 10 points per question and intNumberOfQuestions 9 give 10 × (9 + 1) = 100.
        fltScoreTotalForGame = Constants.FixedScoreForQuestion(Constants.intGameType(HelperData.data.strNowGameTypeSaved))
                * (Constants.intNumberOfQuestions(HelperData.data.strNowGameTypeSaved) + 1);
        // boolMainScore selects the panel, and only that panel's setup runs.
        if (HelperData.data.boolMainScore) {
            Panel_MainScore.gameObject.SetActive(true);
            Panel_GameScore.gameObject.SetActive(false);
            SetupMainScoreView();
        }
        else {
            Panel_MainScore.gameObject.SetActive(false);
            Panel_GameScore.gameObject.SetActive(true);
            SetupGameScoreView();
        }

    }

    // Update is called once per frame
    void Update() {
        // Escape, which Unity also raises for the Android back button, returns to SceneMain.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            SceneManager.LoadScene("SceneMain");
        }
    }

    //--------------------------- Score View Functions------------------------------
    void AnimateCircleScore() {
        // Tweens 0→200 over 1 s with easeOutCirc and calls CircularProgress at each step. The
        // receiver divides by 200, so every value ramps from 0 to its full size.
        iTween.ValueTo(gameObject, iTween.Hash(
                "from", 0f,
                "to", 200f,
                "time", 1f,
                "onupdatetarget", gameObject,
                "onupdate", "CircularProgress",
                "easetype", iTween.EaseType.easeOutCirc
        ));
    }
    void CircularProgress(float newValue) {
        // Example: fltFillScoreCircular 0.6 at newValue 100 gives fill 0.3. At 200 the fill is 0.6
        // and the text reads "60%".
        imgScoreCirleBar.fillAmount = (fltFillScoreCircular * newValue) / 200f;

        imgScoreHorizontalBar.fillAmount = (fltFillScoreHorizontal * newValue) / 200f;

        TextPercentage.text = Mathf.Round((fltScoreForPercentage * newValue) / 200f * 100).ToString() + "%";
    }
    public void ResultsButtonsClicked(Button button) {
        // Reloads so that intSubCategory reflects the saved value.
        HelperData.data.Load();
        switch (button.name) {
            //-----------Play Agina-----------
            case "BtnRepeat":
                SceneManager.LoadScene("SceneGames");
                Debug.Log(" Btn Repeat takng to SceneGame");
                break;
            //-----------Next Game-----------
            case "BtnNext":
                // intSubCategory cycles 1 to 6. A Next from 6 wraps to 1 and shows an
                // interstitial, so starting from 1 an ad appears on every sixth Next press. Other
                // values are only incremented and are saved below.
                if (HelperData.data.intSubCategory == 6) {
                    HelperData.data.intSubCategory = 1;
                    HelperData.data.Save();
                    AdsManager.Instance.ShowInterstitialAd();
                    print("----------Showing Ad:" + HelperData.data.intSubCategory);
                }
                else {
                    HelperData.data.intSubCategory += 1;
                    print("----------Increase Ad: " + HelperData.data.intSubCategory);
                }
                // Tells SceneMain which screen to open: 3 here, 1 in BackButtonMain.
                HelperData.data.intToScreenLevelNo = 3; //Save Level Selection Screen 
                HelperData.data.Save();
                SceneManager.LoadScene("SceneMain");
                break;
            //-----------Back===============
            case "BtnMainMenu":
                SceneManager.LoadScene("SceneGames");
                break;
            //-----------Default-----------
            default:
                print("Incorrect intelligence level.");
                break;
        }

    }
    public void BackButtonMain() {
        HelperData.data.intToScreenLevelNo = 1; //Save Level Menu Screen 
        HelperData.data.Save();
        SceneManager.LoadScene("SceneMain");
    }

    void showAd() {

    }

    //--------------------------- Main Score View------------------------------
    void SetupMainScoreView() {
        int totalQuestions = 0;
        int totalScore = 0;
        DataService db = new DataService(Constants.DbName());
        // For each game, fraction = summed saved score / (per-question score × (questions + 1) ×
        // levels). Example: 10 × 10 × 5 = 500 possible; a sum of 250 gives 0.5, shown as "50%".
        // The four blocks repeat this for AmuserPhoto, Amuser, Teaser and Twister.
        float NoOfLevels = db.GetScoresLevelsAmuserPhoto().ToArray().Length;
        float scorePerQuestion = Constants.FixedScoreForQuestion(Constants.intGameType("BtnAmuserPhoto"));
        int noOfQuestions = Constants.intNumberOfQuestions("BtnAmuserPhoto") + 1;
        float calpercentGame = db.GetSumOfScoreForGame("AmuserPhoto") / (scorePerQuestion * noOfQuestions * NoOfLevels);
        totalQuestions += (int)scorePerQuestion * noOfQuestions * (int)NoOfLevels;
        totalScore += db.GetSumOfScoreForGame("AmuserPhoto");
        fltGame1FillCirclePercent = db.GetSumOfScoreForGame("AmuserPhoto") / (scorePerQuestion * noOfQuestions * NoOfLevels);
        // The tween rewrites this text from 0; the other three percentage texts are set only by
        // the tween.
        TextPercentage1.text = Mathf.Round(fltGame1FillCirclePercent * 100).ToString() + "%";
        // Shown as "completed/total", for example "3/5".
        TextLevel1.text = db.GetNumberOfLevelsCompleted("AmuserPhoto") + "/" + (int)NoOfLevels;

        TextName1.text = Constants.GameName("BtnAmuserPhoto");
        fltAmuserPhoto = calpercentGame;
        //-------------------------------
        NoOfLevels = db.GetScoresLevelsAmuser().ToArray().Length;
        scorePerQuestion = Constants.FixedScoreForQuestion(Constants.intGameType("BtnAmuser"));
        noOfQuestions = Constants.intNumberOfQuestions("BtnAmuser") + 1;
        calpercentGame = db.GetSumOfScoreForGame("Amuser") / (scorePerQuestion * noOfQuestions * NoOfLevels);
        totalQuestions += (int)scorePerQuestion * noOfQuestions * (int)NoOfLevels;
        totalScore += db.GetSumOfScoreForGame("Amuser");
        fltGame2FillCirclePercent = db.GetSumOfScoreForGame("Amuser") / (scorePerQuestion * noOfQuestions * NoOfLevels);
        TextLevel2.text = db.GetNumberOfLevelsCompleted("Amuser") + "/" + (int)NoOfLevels;
        TextName2.text = Constants.GameName("BtnAmuser");


        fltAmuser = calpercentGame;
        //-------------------------------
        NoOfLevels = db.GetScoresLevelsTeaser().ToArray().Length;
        scorePerQuestion = Constants.FixedScoreForQuestion(Constants.intGameType("BtnTeaser"));
        noOfQuestions = Constants.intNumberOfQuestions("BtnTeaser") + 1;
        calpercentGame = db.GetSumOfScoreForGame("Teaser") / (scorePerQuestion * noOfQuestions * NoOfLevels);
        totalQuestions += (int)scorePerQuestion * noOfQuestions * (int)NoOfLevels;
        totalScore += db.GetSumOfScoreForGame("Teaser");
        // Teaser fills slot 4 and Twister, computed next, fills slot 3.
        fltGame4FillCirclePercent = db.GetSumOfScoreForGame("Teaser") / (scorePerQuestion * noOfQuestions * NoOfLevels);
        TextLevel4.text = db.GetNumberOfLevelsCompleted("Teaser") + "/" + (int)NoOfLevels;
        TextName4.text = Constants.GameName("BtnTeaser");

        fltQuiz = calpercentGame;
        //-------------------------------
        NoOfLevels = db.GetScoresLevelsTwister().ToArray().Length;
        scorePerQuestion = Constants.FixedScoreForQuestion(Constants.intGameType("BtnTwister"));
        noOfQuestions = Constants.intNumberOfQuestions("BtnTwister") + 1;
        calpercentGame = db.GetSumOfScoreForGame("Twister") / (scorePerQuestion * noOfQuestions * NoOfLevels);
        totalQuestions += (int)scorePerQuestion * noOfQuestions * (int)NoOfLevels;
        totalScore += db.GetSumOfScoreForGame("Twister");
        fltGame3FillCirclePercent = db.GetSumOfScoreForGame("Twister") / (scorePerQuestion * noOfQuestions * NoOfLevels);
        TextLevel3.text = db.GetNumberOfLevelsCompleted("Twister") + "/" + (int)NoOfLevels;
        TextName3.text = Constants.GameName("BtnTwister");
        fltTwister = calpercentGame;
        fltpercentage = (float)totalScore / totalQuestions;
        fltScoreTempNow = totalScore;
        fltLevelMatch = (float)db.GetNumberOfLevelsCompleted("Match") / db.GetScoresLevelsMatch().ToArray().Length;
        fltLevelAmuser = (float)db.GetNumberOfLevelsCompleted("Amuser") / db.GetScoresLevelsAmuser().ToArray().Length;
        fltLevelTwister = (float)db.GetNumberOfLevelsCompleted("Twister") / db.GetScoresLevelsTwister().ToArray().Length;
        fltLevelQuiz = (float)db.GetNumberOfLevelsCompleted("Teaser") / db.GetScoresLevelsTeaser().ToArray().Length;
        // The overall ring is the plain mean of the four game fractions, so each game weighs the
        // same whatever its level count. Example: 0.5, 0.3, 0.7 and 0.1 give 0.4, shown as "40%".
        // This replaces the ratio assigned above.
        fltpercentage = fltGame1FillCirclePercent + fltGame2FillCirclePercent + fltGame3FillCirclePercent + fltGame4FillCirclePercent;
        fltpercentage = fltpercentage / 4;
        StartCoroutine(AnimateAllGames());
    }


    void AllGamesValuesAnimationsProgress(float newValue) {

        // Uses the same 0–200 scaling as CircularProgress, applied to the overall ring and the
        // four game rings.
        imCirleBarScoreMainGames.fillAmount = (fltpercentage * newValue) / 200f;
        TextAllgamesPercentage.text = Mathf.Round((fltpercentage * newValue) / 200f * 100).ToString() + "%";

        imCircle1.fillAmount = (fltGame1FillCirclePercent * newValue) / 200f;
        imCircle2.fillAmount = (fltGame2FillCirclePercent * newValue) / 200f;
        imCircle3.fillAmount = (fltGame3FillCirclePercent * newValue) / 200f;
        imCircle4.fillAmount = (fltGame4FillCirclePercent * newValue) / 200f;

        TextPercentage1.text = Mathf.Round((fltGame1FillCirclePercent * newValue) / 200f * 100).ToString() + "%";
        TextPercentage2.text = Mathf.Round((fltGame2FillCirclePercent * newValue) / 200f * 100).ToString() + "%";
        TextPercentage3.text = Mathf.Round((fltGame3FillCirclePercent * newValue) / 200f * 100).ToString() + "%";
        TextPercentage4.text = Mathf.Round((fltGame4FillCirclePercent * newValue) / 200f * 100).ToString() + "%";
    }

    void AllGamesValuesAnimationse() {
        iTween.ValueTo(gameObject, iTween.Hash(
                "from", 0f,
                "to", 200f,
                "time", 1f,
                "onupdatetarget", gameObject,
                "onupdate", "AllGamesValuesAnimationsProgress",
                "easetype", iTween.EaseType.easeOutCirc
        ));
    }


    //--------------------Game Score Section--------------------
    void SetupGameScoreView() {
        TextLevel.text = "Level " + HelperData.data.intLevels.ToString() + " | " + Constants.GameName("");
        fltScoreTempNow = HelperData.data.intTempNowScore;
        fltScoreTempPrevious = HelperData.data.intTempPreviousScore;
        // The ring and the percentage text use the same fraction, round score / maximum round
        // score.
        fltFillScoreCircular = fltScoreTempNow / fltScoreTotalForGame;
        // The float divisor avoids integer division; level 3 of 20 gives 0.15.
        fltFillScoreHorizontal = HelperData.data.intLevels / nowGameNoOfLevels;
        fltScoreForPercentage = fltScoreTempNow / fltScoreTotalForGame;
        // The comment depends on the unlock threshold and the previous score, and a previous score
        // of 0 counts as a first attempt. Example: with a threshold of 60, a score of 70 after 50
        // gives "Great! better than last time".
        if (fltScoreTempNow >= Constants.intUnlockScore()) {
            if (fltScoreTempPrevious == 0) {
                TextComment.text = "Awesome!";
            }
            else if (fltScoreTempNow > fltScoreTempPrevious) {
                TextComment.text = "Great! better than last time";
            }
            else {
                TextComment.text = "Good! you can do better";
            }
        }
        else {
            if (fltScoreTempPrevious == 0) {
                TextComment.text = "Oops try again!";
            }
            else if (fltScoreTempNow > fltScoreTempPrevious) {
                // Below the threshold an improvement only softens the message; otherwise the text
                // is the same as for a first attempt.
                TextComment.text = "A little better but try again!";
            }
            else {
                TextComment.text = "Oops try again!";
            }
        }
        StartCoroutine(AnimateCircle());
    }
    IEnumerator AnimateCircle() {
        // Short delay so the panel is shown before the fill starts.
        yield return new WaitForSeconds(0.25f);
        AnimateCircleScore();
    }
    IEnumerator AnimateAllGames() {
        yield return new WaitForSeconds(0.25f);
        AllGamesValuesAnimationse();
    }
}
