/*
 * Runs one round of a letter-arrangement puzzle: a word set arrives through the "startAnagramGame"
 * event, is split into one socket per non-space letter, and its letters are shuffled with random
 * filler onto sixteen keyboard buttons. Keys and sockets are linked through their names: each key
 * is renamed to its index followed by its letter (such as "4r"), and a filled socket stores that
 * name, so RemoveText recovers the key index and RemoveNumbers recovers the letter. Pressing a key
 * fills the first empty socket, pressing a socket sends its key back, and a hint places a correct
 * letter. Submitting compares the sockets with the word, colours and animates every socket, then
 * raises "questionDone". The keyed dictionaries must stay in step, so setGameWordArray,
 * setKeyboardArray and createSockets run in that order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;

public class AnagramController : MonoBehaviour
{
    public GameObject keyboardWordSpacer;
    public GameObject Panel_Anagram;
    public GameObject panel_HintUnlockView;
    public GameObject Panel_Header;

    private HeaderController headercontrol;
    public GameObject prefabSocket;

    public int WordNumber;
    public Text hintText;
    public Image hintImage;
    /// <summary>
    /// Counts hint presses since the last submit; once the player has passed the free-level
    /// threshold without buying, it limits hints to three.
    /// </summary>
    private int intHintClickedCount = 0;

    private GameObject PrefebSocket;

    /// <summary>
    /// Word sets by play order; startGame only ever fills key 0.
    /// </summary>
    private Dictionary<int, TB_Anagram> DictWordSet = new Dictionary<int, TB_Anagram>();

    /// <summary>
    /// Socket objects keyed by socket index, counting only non-space letters.
    /// </summary>
    private Dictionary<int, GameObject> DictSockets = new Dictionary<int, GameObject>();
    /// <summary>
    /// For each socket index, "0" when empty, otherwise the name of the key placed there, such as
    /// "7e".
    /// </summary>
    private Dictionary<int, string> DictSocketLetters = new Dictionary<int, string>();
    /// <summary>
    /// Same keys as DictSocketLetters, but set only by a hint, so ProcessHint can keep hinted
    /// letters while it clears the rest.
    /// </summary>
    private Dictionary<int, string> DictDoneHintLetters = new Dictionary<int, string>();

    /// <summary>
    /// Expected letter for each socket index, with spaces removed; checkResult and ProcessHint
    /// compare against it.
    /// </summary>
    private Dictionary<int, string> DictGameLettersWOSpace = new Dictionary<int, string>();
    /// <summary>
    /// Every character of the word by position, spaces included; createSockets uses these positions
    /// so a space leaves a gap in the row.
    /// </summary>
    private Dictionary<int, string> DictGameLetters = new Dictionary<int, string>();
    /// <summary>
    /// Letter shown on each of the sixteen keys, keyed by key index.
    /// </summary>
    private Dictionary<int, string> DictKeyboardLetters = new Dictionary<int, string>();

    public Button keyBtn1;
    public Button keyBtn2;
    public Button keyBtn3;
    public Button keyBtn4;
    public Button keyBtn5;
    public Button keyBtn6;
    public Button keyBtn7;
    public Button keyBtn8;
    public Button keyBtn9;
    public Button keyBtn10;
    public Button keyBtn11;
    public Button keyBtn12;
    public Button keyBtn13;
    public Button keyBtn14;
    public Button keyBtn15;
    public Button keyBtn16;
    private Dictionary<int, Button> DictKeyboardBtns = new Dictionary<int, Button>();
    /// <summary>
    /// False while a key's letter sits in a socket; keys are looked up by the index parsed from
    /// their name.
    /// </summary>
    private Dictionary<int, bool> DictKeyboardBtnsAvailableStatus = new Dictionary<int, bool>();
    /// <summary>
    /// Home position of each key, captured once on the first startGame, where returned keys are
    /// sent back.
    /// </summary>
    private Dictionary<int, Vector2> DictKeyboardBtnsLocation = new Dictionary<int, Vector2>();

    /// <summary>
    /// Index of the next word set for nextAnagram to build; it is 1 once the first word is on
    /// screen.
    /// </summary>
    private int intNowWord = 0;

    // Start is called before the first frame update
    void Start()
    {

    }
    void OnEnable()
    {
        // Pairs with the StopListening call in OnDisable, so a disabled controller gets no start
        // events.
        EventManager.StartListening("startAnagramGame", startGame);
    }

    void OnDisable()
    {
        EventManager.StopListening("startAnagramGame", startGame);
    }

    /// <summary>
    /// Starts a round: clears every trace of the last one, makes sure the keys are back home and
    /// usable, builds the current anagram, then tells the header and timer.
    /// </summary>
    public void startGame(object obj)
    {
        // Sockets are keyed 0 to Count-1, so indexing by the loop counter reaches each one.
        for (int x = 0; x < DictSockets.Count; x++)
        {
            Destroy(DictSockets[x].gameObject);
        }

        DictSockets.Clear();

        DictSocketLetters.Clear();
        DictDoneHintLetters.Clear();
        DictGameLettersWOSpace.Clear();

        DictGameLetters.Clear();
        DictKeyboardLetters.Clear();
        WordNumber = 0;
        intNowWord = 0;

        // The key table is filled only on the first run; this is also when the keys' home
        // positions are recorded.
        if (DictKeyboardBtns.Count == 0)
        {
            storeButtonsToDict();
        }
        // On later runs keys may still be moved, shrunk or faded from the last round, so they are
        // restored and all marked free again.
        if (DictKeyboardBtnsAvailableStatus.Count > 0)
        {
            resetKeyboardKeysToLocations();
            for (int x = 0; x < DictKeyboardBtnsAvailableStatus.Count; x++)
            {
                DictKeyboardBtnsAvailableStatus[x] = true;
            }
        }

        TB_Anagram nowAnag = Constants.nowAnag;
        Debug.Log("Got Anag count: " + nowAnag);

        // Only one word set is loaded per round, so the header gets one answer square.
        DictWordSet[0] = nowAnag;
        // Builds the sockets and keyboard and moves intNowWord to 1.
        nextAnagram();

        headercontrol = (HeaderController)Panel_Header.GetComponent("HeaderController");
        headercontrol.setAnswerSquaresWith(DictWordSet.Count);

        EventManager.TriggerEvent("StartTimerFirstTime", null);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Btn1()
    {
        Debug.Log("Btn 1");
        // nextAnagram builds a word only while intNowWord is below the number of loaded word sets.
        nextAnagram();


    }
    public void Btn2()
    {
        Debug.Log("Btn 2");
    }
    public void Btn3()
    {
        Debug.Log("Btn 3");

    }
    /// <summary>
    /// Called with a socket's GameObject name such as "Socket 3"; RemoveText turns it into socket
    /// index 3.
    /// </summary>
    public void OnClickedSocket(string socketName)
    {
        if (DictSocketLetters[RemoveText(socketName)] != "0")
        {
            RemoveFromSocket(socketName);
            Dictionary<int, object> DictPianoPara = new Dictionary<int, object>();
            DictPianoPara.Add(0, 0);
            // Piano sound 0 marks a letter removed, and 1 a letter placed.
            EventManager.TriggerEvent("playPianoSounds", DictPianoPara);
        }
        else
        {
            Debug.Log("This socket is NOT set" + socketName);
        }
    }

    /// <summary>
    /// Places the pressed key in the first empty socket, provided the key is still free; a second
    /// press on a used key does nothing.
    /// </summary>
    public void OnClickedKeyboard(Button button)
    {
        Debug.Log(button.name);
        int socketCount = DictSocketLetters.Count;
        for (int x = 0; x < socketCount; x++)
        {

            // The loop only checks that some socket is empty; AddToSocket then picks the first
            // empty socket in dictionary order.
            if (DictSocketLetters[x] == "0" && DictKeyboardBtnsAvailableStatus[RemoveText(button.name)])
            {

                Debug.Log("Matching Key :" + button.name + " Keyboard Buttons: " + DictKeyboardBtns[RemoveText(button.name)]);

                DictKeyboardBtnsAvailableStatus[RemoveText(button.name)] = false;
                AddToSocket(DictKeyboardBtns[RemoveText(button.name)]);
                Dictionary<int, object> DictPianoPara = new Dictionary<int, object>();
                DictPianoPara.Add(0, 1);
                EventManager.TriggerEvent("playPianoSounds", DictPianoPara);
                break;
            }
        }
    }

    /// <summary>
    /// Hints are unlimited when the purchase flag is set or the saved level count is below 6;
    /// otherwise presses 1 to 3 since the last submit give hints and the fourth onward opens the
    /// unlock popup.
    /// </summary>
    public void OnClickedHint()
    {
        // Reloads saved data on every press so a purchase made through the popup takes effect.
        HelperData.data.Load();

        if (HelperData.data.boolBought)
        {
            ProcessHint();
        }
        else
        {
            if (HelperData.data.intLevels < 6)
            {
                ProcessHint();
            }
            else
            {
                intHintClickedCount = intHintClickedCount + 1;
                if (intHintClickedCount < 4)
                {
                    ProcessHint();
                }
                else
                {
                    //Show Pop
                    DisplayUnlockPopUp();
                    Debug.Log("Buy Hint");
                }
            }
        }
    }
    /// <summary>
    /// Places one correct letter in a random socket that has not had a hint yet.
    /// </summary>
    void ProcessHint()
    {
        int socketCount = DictSocketLetters.Count;
        // Clears every socket that the player filled, keeping earlier hinted letters, so their
        // keys become free and the chosen socket is empty.
        for (int x = 0; x < socketCount; x++)
        {
            if (DictSocketLetters[x] != "0")
            {
                if (DictDoneHintLetters[x] == "0")
                {
                    RemoveFromSocket(x.ToString());
                }
            }
        }
        bool postFound = false;
        string selectedRandomLetter = "";
        Dictionary<int, int> DictAvailableHints = new Dictionary<int, int>();
        int intkeycount = 0;
        // Gathers the socket indexes still without a hint, renumbered 0, 1, 2... so a random index
        // can pick one; for example sockets 1 and 4 become entries 0 and 1.
        foreach (KeyValuePair<int, string> item in DictDoneHintLetters)
        {
            if (item.Value == "0")
            {
                DictAvailableHints[intkeycount] = item.Key;
                postFound = true;
                intkeycount = intkeycount + 1;
            }
        }
        // When every socket already holds a hinted letter, nothing else happens.
        if (postFound)
        {
            // Random.Range with int bounds excludes the upper bound, so any gathered entry can be
            // chosen.
            int random = UnityEngine.Random.Range(0, DictAvailableHints.Count);
            selectedRandomLetter = DictAvailableHints[random].ToString();
            foreach (KeyValuePair<int, Button> item in DictKeyboardBtns)
            {
                // Takes the first free key carrying the letter the chosen socket needs; when a
                // letter repeats, any matching key is accepted.
                if (DictKeyboardBtnsAvailableStatus[item.Key] && DictKeyboardLetters[item.Key] == DictGameLettersWOSpace[RemoveText(selectedRandomLetter)])
                {
                    // Both records store the same "index+letter" form as a manual placement, so
                    // later removal and checking treat it alike.
                    DictDoneHintLetters[RemoveText(selectedRandomLetter)] = item.Key + DictKeyboardLetters[item.Key];
                    DictSocketLetters[RemoveText(selectedRandomLetter)] = item.Key + DictKeyboardLetters[item.Key];

                    GameObject socketTo = DictSockets[RemoveText(selectedRandomLetter)];

                    GameObject txtLetter = socketTo.transform.Find("TxtSocket").gameObject;
                    GameObject bgLetter = socketTo.transform.Find("BGSocket").gameObject;

                    // Marks the key used before animating, so the key cannot also be pressed into
                    // another socket.
                    DictKeyboardBtnsAvailableStatus[item.Key] = false;

                    StartCoroutine(AnimationAddBtn(txtLetter, bgLetter, DictKeyboardBtns[item.Key].name));
                    AnimateMoveTo(socketTo, DictKeyboardBtns[item.Key].gameObject);

                    Dictionary<int, object> DictPianoPara = new Dictionary<int, object>();
                    DictPianoPara.Add(0, 0);
                    EventManager.TriggerEvent("playPianoSounds", DictPianoPara);

                    break;
                }
            }
        }

    }

    /// <summary>
    /// Empties every filled socket, hinted ones included, sending each key home.
    /// </summary>
    public void OnClickedReset()
    {
        int socketCount = DictSocketLetters.Count;
        for (int x = 0; x < socketCount; x++)
        {
            if (DictSocketLetters[x] != "0")
            {
                RemoveFromSocket(x.ToString());
            }
        }
    }

    public void OnClickedSubmit()
    {
        // Submitting starts a new allowance of three hints.
        intHintClickedCount = 0;
        checkResult();
    }

    /// <summary>
    /// Counts the answer correct only when every socket, once the key index is stripped, equals the
    /// expected letter; an empty socket ("0") strips to "" and fails.
    /// </summary>
    void checkResult()
    {
        bool correctSequence = true;

        int socketCount = DictSocketLetters.Count;
        for (int x = 0; x < socketCount; x++)
        {
            string rmNumStr = RemoveNumbers(DictSocketLetters[x]);
            if (rmNumStr != DictGameLettersWOSpace[x])
            {
                correctSequence = false;
            }
        }
        Dictionary<int, object> DictQuestionDone = new Dictionary<int, object>();
        // Entry 0 holds the value 2 and entry 1 holds the result; the same dictionary goes to both
        // events.
        DictQuestionDone.Add(0, 2);


        if (correctSequence)
        {
            //Correct answer
            DictQuestionDone.Add(1, true);
        }
        else
        {
            //Wrong answer
            DictQuestionDone.Add(1, false);
        }
        EventManager.TriggerEvent("playGameSound", DictQuestionDone);
        StartCoroutine(RunAllSockets(correctSequence));
        // The 0.75 s delay lets the socket colour and shake or punch animations play before the
        // question is reported done.
        StartCoroutine(CallEventManager((bool done) =>
        {
            if (done)
            {
                EventManager.TriggerEvent("questionDone", DictQuestionDone);
            }
        }));
    }

    /// <summary>
    /// Waits 0.75 s, then calls back with true.
    /// </summary>
    IEnumerator CallEventManager(System.Action<bool> callback)
    {
        yield return new WaitForSeconds(0.75f);
        callback(true);
    }

    /// <summary>
    /// Colours a socket green or red, then shakes it 10 units for 0.5 s when wrong or punches its
    /// scale for 0.7 s when right.
    /// </summary>
    void AnswerAnimation(GameObject gameObj, Image Bg, bool correct)
    {
        if (correct)
        {
            Bg.GetComponent<Image>().color = Constants.ColorGreen;
        }
        else
        {
            Bg.GetComponent<Image>().color = Constants.ColorRed;
        }

        Hashtable ht = new Hashtable();
        if (!correct)
        {
            ht.Add("amount", new Vector3(10f, 10f, 0f));
            ht.Add("time", 0.5f);
            iTween.ShakePosition(gameObj, ht);
        }
        else
        {
            ht.Add("amount", new Vector3(0.5f, 0.7f, 0f));
            ht.Add("time", 0.7f);
            iTween.PunchScale(gameObj, ht);
        }
    }

    /// <summary>
    /// Animates the sockets one after another, 0.01 s apart, from index 0; at least one socket must
    /// exist because key 0 is read before the end test.
    /// </summary>
    IEnumerator RunAllSockets(bool correct)
    {
        int x = 0;
        bool run = true;
        while (run)
        {
            GameObject socketTo = DictSockets[x];
            GameObject bgLetter = socketTo.transform.Find("BGSocket").gameObject;

            AnswerAnimation(socketTo, bgLetter.GetComponent<Image>(), correct);
            yield return new WaitForSeconds(0.01f);
            // True once x reaches the last index, Count-1, so each socket is animated exactly
            // once.
            if (x > DictSockets.Count - 2)
            {
                run = false;
            }
            x++;
        }
    }
    /// <summary>
    /// Puts the key's name into the first empty socket in dictionary order and animates the key
    /// toward it.
    /// </summary>
    void AddToSocket(Button btnFrom)
    {
        foreach (KeyValuePair<int, string> item in DictSocketLetters)
        {
            // We have a match
            if (item.Value == "0")
            {
                DictSocketLetters[item.Key] = btnFrom.name;
                Debug.Log("Added Name:strBtnName: " + btnFrom.name);

                GameObject socketTo = DictSockets[item.Key];

                GameObject txtLetter = socketTo.transform.Find("TxtSocket").gameObject;
                GameObject bgLetter = socketTo.transform.Find("BGSocket").gameObject;


                StartCoroutine(AnimationAddBtn(txtLetter, bgLetter, btnFrom.name));
                AnimateMoveTo(socketTo, btnFrom.gameObject);


                Debug.Log("Socket Clicked: " + socketTo.name + " BtnFrom Button: " + btnFrom.name);
                break;
            }
        }
    }

    /// <summary>
    /// The 0.1 s wait lets the key start moving before the letter shows in the socket;
    /// RemoveNumbers turns the name "4r" into "r".
    /// </summary>
    IEnumerator AnimationAddBtn(GameObject letter, GameObject Bg, string strBtnName)
    {
        yield return new WaitForSeconds(0.1f);
        letter.GetComponent<Text>().text = RemoveNumbers(strBtnName).ToString();
        letter.GetComponent<Text>().color = new Color(255, 255, 255, 255);

        Bg.GetComponent<Image>().color = Constants.ColorGreen;
    }

    /// <summary>
    /// Moves the key near the socket over 0.35 s, shrinks it to half size over 0.5 s and fades it
    /// out, so the key seems to drop into the socket.
    /// </summary>
    void AnimateMoveTo(GameObject btnTo, GameObject btnFrom)
    {

        // Both offsets use the key's rect width, giving a diagonal offset from the socket's
        // centre.
        float btntoX = btnTo.gameObject.transform.position.x + btnFrom.GetComponent<RectTransform>().rect.width;
        float btntoY = btnTo.gameObject.transform.position.y + btnFrom.GetComponent<RectTransform>().rect.width;



        Hashtable ht = new Hashtable();
        ht.Add("x", btntoX);
        ht.Add("y", btntoY);
        ht.Add("time", 0.35f);
        iTween.MoveTo(btnFrom.gameObject, ht);

        Hashtable ht2 = new Hashtable();
        ht2.Add("scale", new Vector3(0.5f, 0.5f, 0f));
        ht2.Add("time", 0.5f);
        iTween.ScaleTo(btnFrom.gameObject, ht2);

        StartCoroutine(AnimateFadeOutMoveTo(btnFrom.gameObject, (bool done) =>
        {

        }));

    }

    /// <summary>
    /// Reduces the CanvasGroup alpha by deltaTime/0.15 each frame, so the key fades out in about
    /// 0.15 s.
    /// </summary>
    IEnumerator AnimateFadeOutMoveTo(GameObject btnFrom, System.Action<bool> callback)
    {
        float fadeTime = 0.15f;
        CanvasGroup cg = btnFrom.gameObject.GetComponent<CanvasGroup>();
        while (cg.alpha > 0)
        {
            cg.alpha -= Time.deltaTime / fadeTime;
            yield return true;

        }
        yield return true;
    }

    /// <summary>
    /// Returns a socket's key: resets the socket to gray and blank, makes the key free and active
    /// again, and marks the socket empty and not hinted.
    /// </summary>
    void RemoveFromSocket(string socketName)
    {
        GameObject socketTo = DictSockets[RemoveText(socketName)];

        GameObject txtLetter = socketTo.transform.Find("TxtSocket").gameObject;
        GameObject bgLetter = socketTo.transform.Find("BGSocket").gameObject;

        txtLetter.GetComponent<Text>().text = " ";
        txtLetter.GetComponent<Text>().color = new Color(255, 255, 255, 255);

        bgLetter.GetComponent<Image>().color = Constants.ColorGray;

        // Must be read before the socket is set to "0", because the stored key name is the only
        // link back to the key.
        string txtletter = DictSocketLetters[RemoveText(socketName)];

        DictKeyboardBtns[RemoveText(txtletter)].interactable = true;
        DictKeyboardBtns[RemoveText(txtletter)].enabled = true;
        DictKeyboardBtns[RemoveText(txtletter)].gameObject.SetActive(true);
        DictKeyboardBtnsAvailableStatus[RemoveText(txtletter)] = true;

        DictSocketLetters[RemoveText(socketName)] = "0";
        DictDoneHintLetters[RemoveText(socketName)] = "0";
        // Moves the key back to its home position, full size, with a fade-in.
        KeyReturnAnimation(RemoveText(txtletter));
    }

    private void KeyReturnAnimation(int KeybtnNumber)
    {
        GameObject btnFrom = DictKeyboardBtns[KeybtnNumber].gameObject;

        Hashtable ht = new Hashtable();
        ht.Add("x", DictKeyboardBtnsLocation[KeybtnNumber].x);
        ht.Add("y", DictKeyboardBtnsLocation[KeybtnNumber].y);
        ht.Add("time", 0.35f);
        iTween.MoveTo(btnFrom.gameObject, ht);

        Hashtable ht2 = new Hashtable();
        ht2.Add("scale", new Vector3(1.0f, 1.0f, 0f));
        ht2.Add("time", 0.5f);
        iTween.ScaleTo(btnFrom.gameObject, ht2);

        // Started by name, so the method name doFadeIn must stay as it is.
        StartCoroutine("doFadeIn", btnFrom);
    }

    /// <summary>
    /// Raises alpha by deltaTime/0.35 each frame until it reaches 1, about 0.35 s.
    /// </summary>
    public IEnumerator doFadeIn(GameObject obj)
    {
        float fadeTime = 0.35f;
        CanvasGroup cg = obj.GetComponent<CanvasGroup>();
        while (cg.alpha < 1)
        {
            cg.alpha += Time.deltaTime / fadeTime;
            yield return null;
        }
        yield return true;
    }


    /// <summary>
    /// Splits the current word into per-position letters and fills the socket records; must run
    /// before setKeyboardArray and createSockets, which read these dictionaries.
    /// </summary>
    void setGameWordArray()
    {
        DictSocketLetters.Clear();
        DictDoneHintLetters.Clear();
        DictGameLettersWOSpace.Clear();

        DictGameLetters.Clear();
        DictKeyboardLetters.Clear();

        // Lowercasing both here and on the keys makes the later string comparisons case-blind.
        var letters = DictWordSet[intNowWord].word.ToLower().ToCharArray();
        setHint(intNowWord);

        int arrGameWithoutSpaceCount = 0;
        for (int i = 0; i < letters.Length; i++)
        {
            var letter = letters[i].ToString().ToLower();
            DictGameLetters[i] = letter;

            // For "ice cream", DictGameLetters gets 9 entries (index 3 is " ") while sockets 0 to
            // 7 get "i","c","e","c","r","e","a","m".
            if (letter != " ")
            {
                DictGameLettersWOSpace[arrGameWithoutSpaceCount] = letter;
                DictSocketLetters.Add(arrGameWithoutSpaceCount, "0");
                DictDoneHintLetters.Add(arrGameWithoutSpaceCount, "0");
                arrGameWithoutSpaceCount = arrGameWithoutSpaceCount + 1;
            }
        }

    }

    /// <summary>
    /// A word set with imageyes shows its picture from Resources under Images/questionphotos, named
    /// by imageid; otherwise it shows the text hint.
    /// </summary>
    void setHint(int intwordNo)
    {
        if (DictWordSet[intwordNo].imageyes)
        {
            hintText.gameObject.SetActive(false);
            hintImage.gameObject.SetActive(true);
            hintImage.sprite = Resources.Load<Sprite>("Images/questionphotos/" + DictWordSet[intwordNo].imageid);
        }
        else
        {
            hintText.gameObject.SetActive(true);
            hintImage.gameObject.SetActive(false);

            hintText.text = DictWordSet[intwordNo].wordhint;
        }
    }

    /// <summary>
    /// Fills the sixteen keys: the word's non-space letters first, random letters a to z for the
    /// remaining keys, then a shuffle.
    /// </summary>
    void setKeyboardArray()
    {
        string alphabet = "abcdefghijklmnopqrstuvwxyz";

        string[] NoSpaceletters = new string[DictGameLetters.Count];
        for (int i = 0; i < DictGameLetters.Count; i++)
        {
            NoSpaceletters[i] = DictGameLetters[i].ToString().ToLower();
        }

        Dictionary<int, string> DictletterNoSpaces = new Dictionary<int, string>();
        var intDictCount = 0;
        foreach (string letter in NoSpaceletters)
        {
            if (!letter.Equals(" "))
            {
                DictletterNoSpaces[intDictCount] = letter.ToString();
                intDictCount = intDictCount + 1;
            }
        }

        // An 8-letter word fills keys 0 to 7 and leaves keys 8 to 15 random, which may repeat real
        // letters; only the first sixteen letters can get keys.
        for (int i = 0; i < 16; i++)
        {
            if (i < DictletterNoSpaces.Count)
            {
                DictKeyboardLetters[i] = DictletterNoSpaces[i].ToString();
                
            }
            else
            {
                DictKeyboardLetters[i] = alphabet[Random.Range(0, alphabet.Length)].ToString();
            }

        }

        // Fisher–Yates shuffle: each position swaps with a random position at or after it, as
        // Random.Range(int,int) excludes the upper bound.
        for (int i = 0; i < DictKeyboardLetters.Count; i++)
        {
            
            string temp = DictKeyboardLetters[i];
            int randomIndex = Random.Range(i, DictKeyboardLetters.Count);
            DictKeyboardLetters[i] = DictKeyboardLetters[randomIndex];
            DictKeyboardLetters[randomIndex] = temp;
        }


    }


    /// <summary>
    /// Rebuilds the socket row from the prefab, one socket per non-space letter, placed across the
    /// screen at the spacer's height, then labels the keys.
    /// </summary>
    void createSockets()
    {
        for (int x = 0; x < DictSockets.Count; x++)
        {
            Destroy(DictSockets[x].gameObject);
        }
        DictSockets.Clear();

        // Spaces count in the width, so a phrase keeps a blank gap where the space falls.
        int speceCount = DictGameLetters.Count;

        float socketsPadding = 5f;
        float socketsSizef = socketsSize(speceCount);
        int fontSize = fontsSize(speceCount);
        // Sizes scale from a 600-unit reference width: on a 1200-wide screen with 10 letters, the
        // socket is 40*1200/600 = 80 and the padding 10.
        float socketWidthApprox = (Screen.width * socketsSize(speceCount)) / 600f;
        float socketPaddingApprox = (Screen.width * socketsPadding) / 600f;
        // Half of the unused width is the left margin: 1200 - 10*(80+10) = 300, halved to 150.
        float startingFromApprox = Screen.width - (speceCount * (socketWidthApprox + socketPaddingApprox));
        startingFromApprox = startingFromApprox / 2f;

        int socketcount = 0;
        for (int x = 0; x < DictGameLetters.Count; x++)
        {
            // A space gets no socket, but x still advances, so the next socket is shifted by one
            // extra slot.
            if (DictGameLetters[x] != " ")
            {
                GameObject socket = Instantiate(prefabSocket,
                transform.position, Quaternion.identity) as GameObject;

                socket.transform.SetParent(Panel_Anagram.transform, false);

                GameObject txtLetter = socket.transform.Find("TxtSocket").gameObject;
                GameObject bgLetter = socket.transform.Find("BGSocket").gameObject;


                // The number in this name is the socket index that OnClickedSocket reads back
                // through RemoveText.
                socket.name = "Socket " + socketcount.ToString();
                txtLetter.GetComponent<Text>().text = "";
                txtLetter.GetComponent<Text>().color = new Color(255, 255, 255, 255);
                txtLetter.GetComponent<Text>().fontSize = fontSize;
                bgLetter.GetComponent<Image>().color = Constants.ColorGray;
                
                socket.GetComponent<RectTransform>().sizeDelta = new Vector2(socketsSizef, socketsSizef);
                socket.GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                //XY location
                float xPos = (x * (socketWidthApprox + socketPaddingApprox)) + startingFromApprox;

                // xPos uses the position that includes spaces, while the key is the socket count;
                // with the numbers above, x = 0 sits at 150 and x = 1 at 240.
                socket.GetComponent<RectTransform>().position = new Vector2((xPos), (keyboardWordSpacer.transform.position.y));

                //====================CLICK==================//
                socket.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                {
                    OnClickedSocket(socket.name);
                });
                //==================END CLICK================//

                DictSockets.Add(socketcount, socket);
                socketcount = socketcount + 1;
            }
        }

        setKeyboardLetters();
    }

    /// <summary>
    /// Renames each key to its index plus its letter, such as "4r", and shows the letter;
    /// RemoveText and RemoveNumbers rely on this name format.
    /// </summary>
    void setKeyboardLetters()
    {
        int keyboardCount = DictKeyboardBtns.Count;
        for (int x = 0; x < keyboardCount; x++)
        {
            Button btnAssignTextKeyboard = DictKeyboardBtns[x];
            btnAssignTextKeyboard.name = x + DictKeyboardLetters[x];
            btnAssignTextKeyboard.transform.Find("Text").gameObject.GetComponent<Text>().text = DictKeyboardLetters[x];
            btnAssignTextKeyboard.interactable = true;
            btnAssignTextKeyboard.enabled = true;
            btnAssignTextKeyboard.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Socket size by letter count: 40 below 8, 43 down to 30 from 8 to 16, and 40 beyond 16.
    /// </summary>
    float socketsSize(int intNumberOfLetters)
    {
        float socketSize = 40f;
        if (intNumberOfLetters < 8)
        {
            socketSize = 40f;
        }
        else
        switch (intNumberOfLetters)
        {
            case 8:
                return 43f;
            case 9:
                return 42f;
            case 10:
                return 40f;
            case 11:
                return 40f;
            case 12:
                return 40f;
            case 13:
                return 36f;
            case 14:
                return 35f;
            case 15:
                return 30f;
            case 16:
                return 30f;
            default:
                print("Incorrect intelligence level.");
                return 40f;
        }


        return socketSize;
    }
    /// <summary>
    /// Font size by letter count: 31 below 8, 31 down to 20 from 8 to 16, and 40 beyond 16.
    /// </summary>
    int fontsSize(int intNumberOfLetters)
    {
        int fontSize = 34;
        if (intNumberOfLetters < 8)
        {
            fontSize = 31;
        }
        else
        switch (intNumberOfLetters)
        {
            case 8:
                return 31;
            case 9:
                return 29;
            case 10:
                return 29;
            case 11:
                return 29;
            case 12:
                return 29;
            case 13:
                return 26;
            case 14:
                return 25;
            case 15:
                return 20;
            case 16:
                return 20;
            default:
                print("Incorrect intelligence level.");
                return 40;
        }


        return fontSize;
    }

    /// <summary>
    /// Registers the sixteen keys in order under indexes 0 to 15 and records where each one starts;
    /// later, keys are sent back to these positions.
    /// </summary>
    void storeButtonsToDict()
    {
        DictKeyboardBtns.Add(0, keyBtn1);
        DictKeyboardBtns.Add(1, keyBtn2);
        DictKeyboardBtns.Add(2, keyBtn3);
        DictKeyboardBtns.Add(3, keyBtn4);
        DictKeyboardBtns.Add(4, keyBtn5);
        DictKeyboardBtns.Add(5, keyBtn6);
        DictKeyboardBtns.Add(6, keyBtn7);
        DictKeyboardBtns.Add(7, keyBtn8);
        DictKeyboardBtns.Add(8, keyBtn9);
        DictKeyboardBtns.Add(9, keyBtn10);
        DictKeyboardBtns.Add(10, keyBtn11);
        DictKeyboardBtns.Add(11, keyBtn12);
        DictKeyboardBtns.Add(12, keyBtn13);
        DictKeyboardBtns.Add(13, keyBtn14);
        DictKeyboardBtns.Add(14, keyBtn15);
        DictKeyboardBtns.Add(15, keyBtn16);

        DictKeyboardBtnsLocation.Add(0, keyBtn1.transform.position);
        DictKeyboardBtnsLocation.Add(1, keyBtn2.transform.position);
        DictKeyboardBtnsLocation.Add(2, keyBtn3.transform.position);
        DictKeyboardBtnsLocation.Add(3, keyBtn4.transform.position);
        DictKeyboardBtnsLocation.Add(4, keyBtn5.transform.position);
        DictKeyboardBtnsLocation.Add(5, keyBtn6.transform.position);
        DictKeyboardBtnsLocation.Add(6, keyBtn7.transform.position);
        DictKeyboardBtnsLocation.Add(7, keyBtn8.transform.position);
        DictKeyboardBtnsLocation.Add(8, keyBtn9.transform.position);
        DictKeyboardBtnsLocation.Add(9, keyBtn10.transform.position);
        DictKeyboardBtnsLocation.Add(10, keyBtn11.transform.position);
        DictKeyboardBtnsLocation.Add(11, keyBtn12.transform.position);
        DictKeyboardBtnsLocation.Add(12, keyBtn13.transform.position);
        DictKeyboardBtnsLocation.Add(13, keyBtn14.transform.position);
        DictKeyboardBtnsLocation.Add(14, keyBtn15.transform.position);
        DictKeyboardBtnsLocation.Add(15, keyBtn16.transform.position);

        DictKeyboardBtnsAvailableStatus.Add(0, true);
        DictKeyboardBtnsAvailableStatus.Add(1, true);
        DictKeyboardBtnsAvailableStatus.Add(2, true);
        DictKeyboardBtnsAvailableStatus.Add(3, true);
        DictKeyboardBtnsAvailableStatus.Add(4, true);
        DictKeyboardBtnsAvailableStatus.Add(5, true);
        DictKeyboardBtnsAvailableStatus.Add(6, true);
        DictKeyboardBtnsAvailableStatus.Add(7, true);
        DictKeyboardBtnsAvailableStatus.Add(8, true);
        DictKeyboardBtnsAvailableStatus.Add(9, true);
        DictKeyboardBtnsAvailableStatus.Add(10, true);
        DictKeyboardBtnsAvailableStatus.Add(11, true);
        DictKeyboardBtnsAvailableStatus.Add(12, true);
        DictKeyboardBtnsAvailableStatus.Add(13, true);
        DictKeyboardBtnsAvailableStatus.Add(14, true);
        DictKeyboardBtnsAvailableStatus.Add(15, true);
    }

    /// <summary>
    /// Undoes the previous round's move, half-size shrink and fade on every key.
    /// </summary>
    void resetKeyboardKeysToLocations()
    {
        int keyboardCount = DictKeyboardBtns.Count;
        for (int x = 0; x < keyboardCount; x++)
        {
            DictKeyboardBtns[x].transform.position = DictKeyboardBtnsLocation[x];
            DictKeyboardBtns[x].transform.localScale = new Vector2(1, 1);
            DictKeyboardBtns[x].GetComponent<CanvasGroup>().alpha = 1;
        }
    }

    /// <summary>
    /// Keeps only non-digit characters: "12b" gives "b" and "0" gives "".
    /// </summary>
    string RemoveNumbers(string text)
    {
        string onlyNonNumbers = "";
        string onlyNumbers = "";
        for (int x = 0; x < text.Length; x++)
        {
            if (text[x] >= '0' && text[x] <= '9')
            {
                onlyNumbers = onlyNumbers + text[x].ToString();
            }
            else
            {
                onlyNonNumbers = onlyNonNumbers + text[x].ToString();
            }
        }
        return onlyNonNumbers;
    }
    /// <summary>
    /// Joins all digits and parses them: "Socket 12" gives 12 and "5q" gives 5; a string with no
    /// digits makes int.Parse throw.
    /// </summary>
    int RemoveText(string text)
    {
        string onlyNonNumbers = "";
        string onlyNumbers = "";
        for (int x = 0; x < text.Length; x++)
        {
            if (text[x] >= '0' && text[x] <= '9')
            {
                onlyNumbers = onlyNumbers + text[x].ToString();
            }
            else
            {
                onlyNonNumbers = onlyNonNumbers + text[x].ToString();
            }
        }
        return int.Parse(onlyNumbers);
    }


    void checkDictSocketLetters()
    {
        foreach (KeyValuePair<int, string> item in DictSocketLetters)
        {
            Debug.Log("Key: " + item.Key + " Value: " + item.Value);
        }
    }
    void checkDictSockets()
    {
        foreach (KeyValuePair<int, GameObject> item in DictSockets)
        {
            Debug.Log("Key: " + item.Key + " Value: " + item.Value);
            
        }
    }

    /// <summary>
    /// Builds the word at intNowWord and advances the index; the three steps share dictionaries and
    /// must keep this order.
    /// </summary>
    void nextAnagram()
    {
        if (intNowWord < DictWordSet.Count)
        {
            setGameWordArray();
            setKeyboardArray();
            createSockets();
            intNowWord = intNowWord + 1;
        }
    }

    public void exitAnagram()
    {
    }

    /// <summary>
    /// Opens the unlock popup when free hints run out.
    /// </summary>
    void DisplayUnlockPopUp()
    {
        StartCoroutine(FadeIn(panel_HintUnlockView));
    }

    public void BtnClickedCloseUnlockUpUp()
    {
        StartCoroutine(FadeOut(panel_HintUnlockView));
    }

    /// <summary>
    /// Starts the purchase and closes the popup at once; OnClickedHint reloads the saved flag on
    /// the next press.
    /// </summary>
    public void BtnClickedBuyUnlockUpUp()
    {
        IAPManagerHelper.Instance.BuyNonConsumable();
        StartCoroutine(FadeOut(panel_HintUnlockView));
    }

    /// <summary>
    /// Activates the popup and fades it in over about 0.35 s, enabling input only once it is fully
    /// visible.
    /// </summary>
    public IEnumerator FadeIn(GameObject obj)
    {
        panel_HintUnlockView.SetActive(true);
        float fadeTime = 0.35f;
        CanvasGroup cg = obj.GetComponent<CanvasGroup>();
        while (cg.alpha < 1)
        {
            cg.alpha += Time.deltaTime / fadeTime;
            yield return null;
        }
        cg.interactable = true;
        cg.blocksRaycasts = true;
        yield return true;
    }

    /// <summary>
    /// Fades the popup out over about 0.15 s, then blocks its input and deactivates it.
    /// </summary>
    public IEnumerator FadeOut(GameObject gObjct)
    {
        float fadeTime = 0.15f;
        CanvasGroup cg = gObjct.gameObject.GetComponent<CanvasGroup>();
        while (cg.alpha > 0)
        {
            cg.alpha -= Time.deltaTime / fadeTime;
            yield return true;

        }
        yield return true;
        cg.interactable = false;
        cg.blocksRaycasts = false;
        panel_HintUnlockView.SetActive(false);
    }

}
