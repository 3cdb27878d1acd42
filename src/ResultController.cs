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
    float fltFillScoreCircular;
    float fltFillScoreHorizontal;

    //--------------------------- Circular Score View------------------------------
    public Image imgScoreCirleBar;
    public Image imgScoreHorizontalBar;
    float fltScoreDatabase;
    float fltScoreTempNow;
    float fltScoreTempPrevious;
    float intScoreTotalForGame;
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
    float fltMatch;
    float fltAumusar;
    float fltTeaser;
    float fltQuiz;
    float fltpercentage;
    float fltLevelMatch;
    float fltLevelAumusar;
    float fltLevelTeaser;
    float fltLevelQuiz;

    float fltGame1FillCirclePercent;
    float fltGame2FillCirclePercent;
    float fltGame3FillCirclePercent;
    float fltGame4FillCirclePercent;
    float fltGame5FillCirclePercent;
    float nowGameNoOfLevels;
    //--------------------Default Section--------------------

    void Start() {

        HelperData.data.Load();
        Debug.Log("---Game type Score?: " + HelperData.data.strNowGameTypeSaved);
        DataService db = new DataService(Constants.DbName());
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
        intScoreTotalForGame = Constants.FixedScoreForQuestion(Constants.intGameType(HelperData.data.strNowGameTypeSaved))
                * (Constants.intNumberOfQuestions(HelperData.data.strNowGameTypeSaved) + 1);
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
        if (Input.GetKeyDown(KeyCode.Escape)) {
            SceneManager.LoadScene("SceneMain");
        }
    }

    //--------------------------- Score View Functions------------------------------
    void AnimateCircleScore() {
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
        float cal = ((fltFillScoreCircular * newValue) / 200f);
        imgScoreCirleBar.fillAmount = cal;

        float cal2 = ((fltFillScoreHorizontal * newValue) / 200f);
        imgScoreHorizontalBar.fillAmount = cal2;

        float cal3 = ((fltScoreForPercentage * newValue) / 200f);
        TextPercentage.text = Mathf.Round(cal3 * 100).ToString() + "%";
    }
    public void ResultsButtonsClicked(Button button) {
        HelperData.data.Load();
        switch (button.name) {
            //-----------Play Agina-----------
            case "BtnRepeat":
                SceneManager.LoadScene("SceneGames");
                Debug.Log(" Btn Repeat takng to SceneGame");
                break;
            //-----------Next Game-----------
            case "BtnNext":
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
        float NoOfLevels = db.GetScoresLevelsAmuserPhoto().ToArray().Length;
        float scorePerQuestion = Constants.FixedScoreForQuestion(Constants.intGameType("BtnAmuserPhoto"));
        int noOfQuestions = Constants.intNumberOfQuestions("BtnAmuserPhoto") + 1;
        float calpercentGame = db.GetSumOfScoreForGame("AmuserPhoto") / ((float)(scorePerQuestion * noOfQuestions * NoOfLevels));
        totalQuestions += (int)(scorePerQuestion) * (noOfQuestions) * (int)NoOfLevels;
        totalScore += db.GetSumOfScoreForGame("AmuserPhoto");
        float fillGame1 = db.GetSumOfScoreForGame("AmuserPhoto") / ((float)(scorePerQuestion) * (float)(noOfQuestions) * NoOfLevels);
        fltGame1FillCirclePercent = fillGame1;
        TextPercentage1.text = Mathf.Round(fillGame1 * 100).ToString() + "%";
        TextLevel1.text = db.GetNumberOfLevelsCompleted("AmuserPhoto") + "/" + (int)NoOfLevels;

        TextName1.text = Constants.GameName("BtnAmuserPhoto");
        fltMatch = calpercentGame;
        //-------------------------------
        NoOfLevels = db.GetScoresLevelsAmuser().ToArray().Length;
        scorePerQuestion = Constants.FixedScoreForQuestion(Constants.intGameType("BtnAmuser"));
        noOfQuestions = Constants.intNumberOfQuestions("BtnAmuser") + 1;
        calpercentGame = db.GetSumOfScoreForGame("Amuser") / (float)(scorePerQuestion * noOfQuestions * NoOfLevels);
        totalQuestions += (int)scorePerQuestion * (noOfQuestions) * (int)NoOfLevels;
        totalScore += db.GetSumOfScoreForGame("Amuser");
        fillGame1 = db.GetSumOfScoreForGame("Amuser") / (float)(scorePerQuestion * noOfQuestions * NoOfLevels);
        fltGame2FillCirclePercent = fillGame1;
        TextLevel2.text = db.GetNumberOfLevelsCompleted("Amuser") + "/" + (int)NoOfLevels;
        TextName2.text = Constants.GameName("BtnAmuser");


        fltAumusar = calpercentGame;
        //-------------------------------
        NoOfLevels = db.GetScoresLevelsTeaser().ToArray().Length;
        scorePerQuestion = Constants.FixedScoreForQuestion(Constants.intGameType("BtnTeaser"));
        noOfQuestions = Constants.intNumberOfQuestions("BtnTeaser") + 1;
        calpercentGame = db.GetSumOfScoreForGame("Teaser") / (float)(scorePerQuestion * noOfQuestions * NoOfLevels);
        totalQuestions += (int)scorePerQuestion * (noOfQuestions) * (int)NoOfLevels;
        totalScore += db.GetSumOfScoreForGame("Teaser");
        fillGame1 = db.GetSumOfScoreForGame("Teaser") / (float)(scorePerQuestion * noOfQuestions * NoOfLevels);
        fltGame4FillCirclePercent = fillGame1;
        TextLevel4.text = db.GetNumberOfLevelsCompleted("Teaser") + "/" + (int)NoOfLevels;
        TextName4.text = Constants.GameName("BtnTeaser");

        fltQuiz = calpercentGame;
        //-------------------------------
        NoOfLevels = db.GetScoresLevelsTwister().ToArray().Length;
        scorePerQuestion = Constants.FixedScoreForQuestion(Constants.intGameType("BtnTwister"));
        noOfQuestions = Constants.intNumberOfQuestions("BtnTwister") + 1;
        calpercentGame = db.GetSumOfScoreForGame("Twister") / (float)(scorePerQuestion * noOfQuestions * NoOfLevels);
        totalQuestions += (int)scorePerQuestion * (noOfQuestions) * (int)NoOfLevels;
        totalScore += db.GetSumOfScoreForGame("Twister");
        fillGame1 = db.GetSumOfScoreForGame("Twister") / (float)(scorePerQuestion * noOfQuestions * NoOfLevels);
        fltGame3FillCirclePercent = fillGame1;
        TextLevel3.text = db.GetNumberOfLevelsCompleted("Twister") + "/" + (int)NoOfLevels;
        TextName3.text = Constants.GameName("BtnTwister");
        fltTeaser = calpercentGame;
        fltpercentage = ((float)totalScore) / ((float)totalQuestions);
        fltScoreTempNow = totalScore;
        fltLevelMatch = (float)db.GetNumberOfLevelsCompleted("Match") / (float)db.GetScoresLevelsMatch().ToArray().Length;
        fltLevelAumusar = (float)db.GetNumberOfLevelsCompleted("Amuser") / (float)db.GetScoresLevelsAmuser().ToArray().Length;
        fltLevelTeaser = (float)db.GetNumberOfLevelsCompleted("Twister") / (float)db.GetScoresLevelsTwister().ToArray().Length;
        fltLevelQuiz = (float)db.GetNumberOfLevelsCompleted("Teaser") / (float)db.GetScoresLevelsTeaser().ToArray().Length;
        fltpercentage = fltGame1FillCirclePercent + fltGame2FillCirclePercent + fltGame3FillCirclePercent + fltGame4FillCirclePercent;
        fltpercentage = fltpercentage / 4;
        StartCoroutine(AnimateAllGames());
    }


    void AllGamesValuesAnimationsProgress(float newValue) {

        float cal5 = ((fltpercentage * newValue) / 200f);
        imCirleBarScoreMainGames.fillAmount = cal5;
        float cal6 = ((fltpercentage * newValue) / 200f);
        TextAllgamesPercentage.text = Mathf.Round(cal6 * 100).ToString() + "%";

        float cal7 = ((fltGame1FillCirclePercent * newValue) / 200f);
        imCircle1.fillAmount = cal7;
        float cal8 = ((fltGame2FillCirclePercent * newValue) / 200f);
        imCircle2.fillAmount = cal8;
        float cal9 = ((fltGame3FillCirclePercent * newValue) / 200f);
        imCircle3.fillAmount = cal9;
        float cal10 = ((fltGame4FillCirclePercent * newValue) / 200f);
        imCircle4.fillAmount = cal10;

        float cal1 = ((fltGame1FillCirclePercent * newValue) / 200f);
        TextPercentage1.text = Mathf.Round(cal1 * 100).ToString() + "%";
        float cal2 = ((fltGame2FillCirclePercent * newValue) / 200f);
        TextPercentage2.text = Mathf.Round(cal2 * 100).ToString() + "%";
        float cal3 = ((fltGame3FillCirclePercent * newValue) / 200f);
        TextPercentage3.text = Mathf.Round(cal3 * 100).ToString() + "%";
        float cal21 = ((fltGame4FillCirclePercent * newValue) / 200f);
        TextPercentage4.text = Mathf.Round(cal21 * 100).ToString() + "%";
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
        fltFillScoreCircular = (float)((float)fltScoreTempNow / (float)intScoreTotalForGame);
        fltFillScoreHorizontal = ((float)HelperData.data.intLevels / (float)nowGameNoOfLevels);
        fltScoreForPercentage = (float)fltScoreTempNow / (float)intScoreTotalForGame;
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
                TextComment.text = "A little better but try again!";
            }
            else {
                TextComment.text = "Oops try again!";
            }
        }
        StartCoroutine(AnimateCircle());
    }
    IEnumerator AnimateCircle() {
        yield return new WaitForSeconds(0.25f);
        AnimateCircleScore();
    }
    IEnumerator AnimateAllGames() {
        yield return new WaitForSeconds(0.25f);
        AllGamesValuesAnimationse();
    }
}
