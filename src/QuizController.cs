/*
 * Runs one round of a three-choice quiz. Enabling the controller subscribes it to "startQuizGame".
 * StartQuizGame takes the quiz from Constants.nowQuiz, clears the answer colours and calls
 * NextQuiz, which uses SetQuiz to show the hint, shuffle the answers across the three Text fields
 * and record which one holds the correct answer. A click passes through clickedAnswerBtns, which
 * blocks input, to checkAnswer. checkAnswer raises a sound event, colours and animates the button,
 * fires "questionDone" after 0.75 s and opens input again after 1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuizController : MonoBehaviour {
    #region GamePlayInterface
    public GameObject panel_main;
    public Text HintText;
    public Image HintImage;
    public GameObject GObjA;
    public Text TextA;
    public Image BGImageA;
    public GameObject GObjB;
    public Text TextB;
    public Image BGImageB;
    public GameObject GObjC;
    public Text TextC;
    public Image BGImageC;
    #endregion

    //-----------private variables Quiz-----------------
    Dictionary<int, TB_Quiz> DictQuizSet = new Dictionary<int, TB_Quiz>();
    /// <summary>
    /// Maps display slots 0–2 to the three answer Text fields; SetQuiz rebuilds and shuffles it for
    /// every question.
    /// </summary>
    Dictionary<int, Text> DictAnsBtns = new Dictionary<int, Text>();
    /// <summary>
    /// Name of the Text object that holds the correct answer. It is compared with the clicked
    /// button's GameObject name, so a right answer is only recognised if the Text objects carry the
    /// names "BtnA", "BtnB" and "BtnC".
    /// </summary>
    string strcorrectBtn = "";
    /// <summary>
    /// Index of the quiz to show next; SetQuiz reads it before NextQuiz advances it.
    /// </summary>
    int intNowQuiz;
    /// <summary>
    /// Click gate: false means clicks are ignored. It is cleared on each accepted click and set
    /// again by EnableBtns one second later.
    /// </summary>
    bool boolbtnsEnable;
    //-----------Default Actions-----------------
    void Start() 
	{
    }
    
    void Update() 
	{
    }

    void OnEnable() 
	{
        // The same delegate is removed in OnDisable, so a disabled controller receives no start
        // events.
        EventManager.StartListening("startQuizGame", StartQuizGame);
    }
    void OnDisable() {
        EventManager.StopListening("startQuizGame", StartQuizGame);
    }
    //-----------Starter Game-----------------
    public void StartQuizGame(object obj) {
        // Clicks stay ignored until one second after the question appears.
        StartCoroutine("EnableBtns");
        intNowQuiz = 0;
        TB_Quiz thisQuiz = Constants.nowQuiz;
        strcorrectBtn = "";
        // Key 0 is overwritten each round, so the set holds exactly one quiz and NextQuiz shows
        // that quiz.
        DictQuizSet[0] = thisQuiz;
        // Resets backgrounds that the previous answer turned green or red.
        BGImageA.GetComponent<Image>().color = Constants.ColorGray;
        BGImageB.GetComponent<Image>().color = Constants.ColorGray;
        BGImageC.GetComponent<Image>().color = Constants.ColorGray;
        NextQuiz();
        EventManager.TriggerEvent("StartTimerFirstTime",null);
    }
    //-----------Button click actions for all 3-----------------
    public void clickedAnswerBtns(GameObject gameObj) {
        if (boolbtnsEnable) {
            boolbtnsEnable = false;
            // Any other name only prints; boolbtnsEnable stays false because this path starts no
            // EnableBtns.
            switch (gameObj.name) {
                case "BtnA":
                    checkAnswer("BtnA");
                    break;
                case "BtnB":
                    checkAnswer("BtnB");
                    break;
                case "BtnC":
                    checkAnswer("BtnC");
                    break;
                default:
                    print("Incorrect intelligence level.");
                    break;
            }
        }
    }
    //-----------Check answer-----------------
    void checkAnswer(string btnName) {
        // Payload shared by the sound and questionDone events: key 0 always holds 1, and key 1
        // holds whether the answer was right.
        Dictionary<int, object> DictQuestionDone = new Dictionary<int, object>();
        DictQuestionDone.Add(0, 1);
        Image ans = null;
        GameObject ansBtnObj = null;
        if (strcorrectBtn == btnName) {
            DictQuestionDone.Add(1, true);
        }
        else {
            DictQuestionDone.Add(1, false);
        }
        //Set image for clicked answer
        if (btnName == "BtnA") {
            ans = BGImageA;
            ansBtnObj = GObjA;
        }
        else if (btnName == "BtnB") {
            ans = BGImageB;
            ansBtnObj = GObjB;
        }
        else {
            // Only "BtnC" gets here, because clickedAnswerBtns passes on just the three button
            // names.
            ans = BGImageC;
            ansBtnObj = GObjC;
        }
        EventManager.TriggerEvent("playGameSound", DictQuestionDone);
        // Key 1 was set to a bool above, so the unboxing cast matches.
        AnswerAnimation(ansBtnObj, ans, (bool)DictQuestionDone[1]);
        // The callback always receives true after 0.75 s, so questionDone fires before EnableBtns
        // opens input at 1 s.
        StartCoroutine(CallEventManager(result => {
            if (result) {
                EventManager.TriggerEvent("questionDone", DictQuestionDone);
            }
        }));
        StartCoroutine("EnableBtns");
    }

    //-----------Delay before question done-----------------
    IEnumerator CallEventManager(System.Action<bool> callback) {
        yield return new WaitForSeconds(0.75f);
        callback(true);
    }

    //-----------Enable Buttons after certainn seconds-----------------
    IEnumerator EnableBtns() {
        yield return new WaitForSeconds(1f);
        boolbtnsEnable = true;
    }
    //-----------Cute Animation-----------------
    void AnswerAnimation(GameObject gameObj, Image Bg, bool correct) {
        if (correct) {
            Bg.GetComponent<Image>().color = Constants.ColorGreen;
        }
        else {
            Bg.GetComponent<Image>().color = Constants.ColorRed;
        }
        // A right answer punches the scale by 0.5 on x over 0.7 s; a wrong one shakes the position
        // by 10 units on x and y over 0.5 s.
        Hashtable hash = new Hashtable();
        if (correct) {
            hash.Add("amount", new Vector3(.5f, 0, 0));
            hash.Add("time", .7f);
            iTween.PunchScale(gameObj, hash);
        }
        else {
            hash.Add("amount", new Vector3(10, 10, 0));
            hash.Add("time", .5f);
            iTween.ShakePosition(gameObj, hash);
        }
    }
    //----------- Grab next quiz-----------------
    void NextQuiz() {
        // With one quiz in the set, the first call shows it and raises intNowQuiz to 1. Later
        // calls do nothing until StartQuizGame resets the index. The increment comes after SetQuiz
        // because SetQuiz indexes with the current value.
        if (intNowQuiz < DictQuizSet.Count) {
            SetQuiz();
            intNowQuiz++;
        }
    }

    //-----------Set-up Quiz values on front-----------------
    void SetQuiz() {
        //-----------Hint------------
        if (DictQuizSet[intNowQuiz].imageyes) {
            HintText.gameObject.SetActive(false);
            HintImage.gameObject.SetActive(true);
        // Every image quiz loads this same sprite, and the question text is hidden.
        HintImage.sprite = Resources.Load<Sprite>("Images/anagrambk");
        }
        else {
            HintText.gameObject.SetActive(true);
            HintImage.gameObject.SetActive(false);
            HintText.text = DictQuizSet[intNowQuiz].question;
        }
        //-----------Set Answers Different------------
        string correctAns = "";
        // The letter chooses which of a, b or c is correct. Its text is kept because the fields
        // are shuffled below. Any other letter leaves correctAns empty.
        switch (DictQuizSet[intNowQuiz].ans) {
            case "A":
                correctAns = System.Convert.ToString(DictQuizSet[intNowQuiz].a);
                break;
            case "B":
                correctAns = System.Convert.ToString(DictQuizSet[intNowQuiz].b);
                break;
            case "C":
                correctAns = System.Convert.ToString(DictQuizSet[intNowQuiz].c);
                break;
            default:
                print("Incorrect intelligence level.");
                break;
        }

        DictAnsBtns.Clear();
        DictAnsBtns.Add(0, TextA);
        DictAnsBtns.Add(1, TextB);
        DictAnsBtns.Add(2, TextC);
        // Each slot i swaps with a random slot in [i, 3), since the int Range excludes its
        // maximum. Example: at i=0 a draw of 2 puts TextC in slot 0 and TextA in slot 2; at i=1 a
        // draw of 1 changes nothing; at i=2 the slot always swaps with itself.
        for (int i = 0; i < DictAnsBtns.Count; i++) {
            Text temp = DictAnsBtns[i];
            int randIndex = UnityEngine.Random.Range(i, DictAnsBtns.Count);
            DictAnsBtns[i] = DictAnsBtns[randIndex];
            DictAnsBtns[randIndex] = temp;
        }
        // a, b and c fill the slots in order, so the field holding each answer follows the
        // shuffle.
        DictAnsBtns[0].GetComponent<Text>().text = System.Convert.ToString(DictQuizSet[intNowQuiz].a);
        DictAnsBtns[1].GetComponent<Text>().text = System.Convert.ToString(DictQuizSet[intNowQuiz].b);
        DictAnsBtns[2].GetComponent<Text>().text = System.Convert.ToString(DictQuizSet[intNowQuiz].c);
        // The correct field is found by comparing text. If a and b share the correct text, the
        // first match wins. When neither a nor b matches, slot 2 is taken.
        if (correctAns == System.Convert.ToString(DictQuizSet[intNowQuiz].a)) {
            strcorrectBtn = DictAnsBtns[0].name;
        }
        else if (correctAns == System.Convert.ToString(DictQuizSet[intNowQuiz].b)) {
            strcorrectBtn = DictAnsBtns[1].name;
        }
        else {
            strcorrectBtn = DictAnsBtns[2].name;
        }
    }

}
