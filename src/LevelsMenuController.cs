/*
 * Runs a level-select screen of 36 buttons for the game type saved in HelperData. Start loads the
 * header and button-state sprites, maps the button fields to keys 0–35, then builds the UI. The
 * same build runs again whenever "LevelsSetUpUI" fires while the object is enabled. Each build
 * reads the level rows from DataService, hides buttons beyond the row count, marks each shown
 * button completed or locked, and stores the next level to play. Half a second later that level's
 * button gets the play sprite and a punch animation. Clicks compare a button's number with that
 * level, and without a purchase, level 9 onward opens a fading buy pop-up.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelsMenuController : MonoBehaviour
{

    public GameObject btnBackGameObject;
    public GameObject panel_LevelUnlockView;
    public HelperAnimations animations;

    public Image imgHeader;
    /// <summary>
    /// imgCompleted marks rows whose unlocked flag is 1, imgLocked marks every other row, and
    /// imgPlay replaces either on the next level to play.
    /// </summary>
    Sprite imgLocked, imgPlay, imgCompleted;
    Sprite spriteMatch, spriteTwister, spriteAmuser, spriteTeaser, spriteAmagraPhoto;

    //Reference of the 36 level buttons
    public Button BtnL1, BtnL2, BtnL3, BtnL4, BtnL5, BtnL6, 
    BtnL7, BtnL8, BtnL9, BtnL10, BtnL11, BtnL12, 
    BtnL13, BtnL14, BtnL15, BtnL16, BtnL17, BtnL18, 
    BtnL19, BtnL20, BtnL21, BtnL22, BtnL23, BtnL24, 
    BtnL25, BtnL26, BtnL27, BtnL28, BtnL29, BtnL30, 
    BtnL31, BtnL32, BtnL33, BtnL34, BtnL35, BtnL36;

    /// <summary>
    /// One-based level number from GetNextToPlay. Buttons numbered at or below it count as
    /// reachable, and its button is found at key intNowPlayLevel - 1.
    /// </summary>
    int intNowPlayLevel;
    /// <summary>
    /// Keys 0–35 map to BtnL1–BtnL36, so key i holds level i + 1.
    /// </summary>
    Dictionary<int, Button> DictLevelBtns = new Dictionary<int, Button>();
    /// <summary>
    /// Keyed by zero-based level index, with true meaning unlocked == 1. Each build overwrites only
    /// the indices below the current row count, so higher keys keep earlier values.
    /// </summary>
    Dictionary<int, bool> Dict_Levels_LockSatus = new Dictionary<int, bool>();

    void Awake()
    {
    }
    void Start()
    {

        // Without the purchase flag the back button drops to y = -32 and keeps its x;
        // setupHeaderView repeats this for "PremiumUnlocked".
        if (!HelperData.data.boolBought)
        {
            btnBackGameObject.GetComponent<RectTransform>().localPosition = new Vector2(btnBackGameObject.transform.localPosition.x, -32f);
        }

        // Match and Twister share the same header image. All sprites must load before
        // LevelsSetUpUI, because buttonsConfigure and the coroutine assign them.
        spriteMatch = Resources.Load<Sprite>("Images/btnspelling");
        spriteTwister = Resources.Load<Sprite>("Images/btnspelling");
        spriteAmuser = Resources.Load<Sprite>("Images/btnanagram");
        spriteTeaser = Resources.Load<Sprite>("Images/btnquiz");
        spriteAmagraPhoto = Resources.Load<Sprite>("Images/btnanagramphotos");

        imgLocked = Resources.Load<Sprite>("Images/imgbtnlocked");
        imgPlay = Resources.Load<Sprite>("Images/imgbtnplay");
        imgCompleted = Resources.Load<Sprite>("Images/imgbtncompleted");


        //Store buttons to Dictionary
        storeButtonsToDict();

        //Setup UI
        LevelsSetUpUI(null);
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable means both handlers run only while this
        // object is active.
        EventManager.StartListening("LevelsSetUpUI", LevelsSetUpUI);
        EventManager.StartListening("PremiumUnlocked", setupHeaderView);

    }

    void OnDisable()
    {
        EventManager.StopListening("LevelsSetUpUI", LevelsSetUpUI);
        EventManager.StopListening("PremiumUnlocked", setupHeaderView);
    }

    /// <summary>
    /// The event argument is ignored. This method only lowers the button and never moves it back
    /// up.
    /// </summary>
    private void setupHeaderView(object nil)
    {
        if (!HelperData.data.boolBought)
        {
            btnBackGameObject.GetComponent<RectTransform>().localPosition = new Vector2(btnBackGameObject.transform.localPosition.x, -32f);
        }
    }

    private void LevelsSetUpUI(object value)
    {

        bool isCorrectSetupUI = true;
        // Reloading first makes strNowGameTypeSaved reflect what another scene saved before this
        // build.
        HelperData.data.Load();

        Debug.Log("-------LevelsSetUpUI " + HelperData.data.strNowGameTypeSaved );

        // The saved value is a button name such as "BtnTwister", mapped here to a header sprite
        // and the game-type key used by levelsButtonsSetUp.
        switch (HelperData.data.strNowGameTypeSaved)
        {
            //Set up UI with Now Unlocked Level for "Match" game type
            case "BtnMatch":

                imgHeader.sprite = spriteMatch;
                levelsButtonsSetUp("Match");

                break;

            //Set up UI with Now Unlocked Level for "Twister" game type            
            case "BtnTwister":

                imgHeader.sprite = spriteTwister;
                levelsButtonsSetUp("Twister");

                break;

            //Set up UI with Now Unlocked Level for "Amuser" game type 
            case "BtnAmuser":

                imgHeader.sprite = spriteAmuser;
                levelsButtonsSetUp("Amuser");

                break;

            //Set up UI with Now Unlocked Level for "Teaser" game type 
            case "BtnTeaser":

                imgHeader.sprite = spriteTeaser;
                levelsButtonsSetUp("Teaser");

                break;
            case "BtnAmuserPhoto":

                imgHeader.sprite = spriteAmagraPhoto;
                levelsButtonsSetUp("AmuserPhoto");
                break;
            default:
                print("Incorrect intelligence LevelsSetUpUI.: " + HelperData.data.strNowGameTypeSaved );
                // For an unknown name the buttons keep their previous state and no play animation
                // starts.
                isCorrectSetupUI = false;
                break;
        }

        if (isCorrectSetupUI)
        {
            StartCoroutine(AnimateNextPlayButtin());
        }
    }
    /// <summary>
    /// The half-second wait lets the play sprite land after buttonsConfigure. For example, a next
    /// level of 3 reads key 2 and changes BtnL3. A value of 0 or above 36 has no key and throws
    /// KeyNotFoundException.
    /// </summary>
    IEnumerator AnimateNextPlayButtin()
    {
        yield return new WaitForSeconds(0.5f);
        DictLevelBtns[intNowPlayLevel - 1].image.sprite = imgPlay;
        StartCoroutine(animations.PunchScale(DictLevelBtns[intNowPlayLevel - 1].gameObject));
    }


    // Update is called once per frame
    void Update()
    {

    }

    //Method for Level button click event
    public void BtnClickedLevel(Button button)
    {
        // The level number comes from the button name via RemoveText, so "BtnL12" gives 12.
        HelperData.data.Load();

        if (HelperData.data.boolBought)
        {

            //Match button, compare selected button with last unlocked level. If button level <= last unlocked level, laod games scene
            if (RemoveText(button.name) <= intNowPlayLevel)
            {
                // Loading before the change makes Save write back the other saved fields as they
                // are now, plus the chosen level.
                HelperData.data.Load();
                HelperData.data.intLevels = RemoveText(button.name);
                HelperData.data.Save();

                // SceneGames is expected to read intLevels to decide what to play.
                SceneManager.LoadScene("SceneGames");
            }
            else if (RemoveText(button.name) > intNowPlayLevel)
            {
                print("level Locked else if: " + button.name);
            }
            else
            {
                print("level Locked else: " + button.name);
            }
        }
        else
        {
            // Without the purchase only levels 1–8 open, and only if reached. For example, with
            // next level 12, clicking 9 is neither below 9 nor equal to 12, so it only logs.
            if (RemoveText(button.name) <= intNowPlayLevel && RemoveText(button.name) < 9)
            {

                HelperData.data.Load();
                HelperData.data.intLevels = RemoveText(button.name);
                HelperData.data.Save();

                SceneManager.LoadScene("SceneGames");
            }
            else if (RemoveText(button.name) == intNowPlayLevel && RemoveText(button.name) >= 9)
            {
                print("PopUp to buy: " + button.name);
                DisplayUnlockPopUp();
            }
            else
            {
                print("Buttn No: " + button.name);
            }
        }

    }

    //Method for reading Progress List Values from DB
    private void levelsButtonsSetUp(string strGameType)
    {
        // Works in two passes. The first sets button visibility, the second sets sprites and the
        // next level. Each pass queries the repository again.
        var repository = new DataService(Constants.DbName());

        if (strGameType == "Match")
        {
            var levels = repository.GetScoresLevelsMatch().ToArray();

            // With 20 rows, BtnL1–BtnL20 show and BtnL21–BtnL36 hide. Rows past 36 are ignored
            // here.
            for (int i = 0; i < 36; i++)
            {
                DictLevelBtns[i].gameObject.SetActive(i < levels.Length);
            }
        }
        else if (strGameType == "Twister")
        {
            var levels = repository.GetScoresLevelsTwister().ToArray();

            for (int i = 0; i < 36; i++)
            {
                if (i < levels.Length)
                {
                    DictLevelBtns[i].gameObject.SetActive(true);
                }
                else
                {
                    DictLevelBtns[i].gameObject.SetActive(false);
                }
            }

        }
        else if (strGameType == "Amuser")
        {
            var levels = repository.GetScoresLevelsAmuser().ToArray();

            for (int i = 0; i < 36; i++)
            {
                if (i < levels.Length)
                {
                    DictLevelBtns[i].gameObject.SetActive(true);
                }
                else
                {
                    DictLevelBtns[i].gameObject.SetActive(false);
                }
            }

        } 
        else if (strGameType == "AmuserPhoto")
        {
            var levels = repository.GetScoresLevelsAmuserPhoto().ToArray();

            for (int i = 0; i < 36; i++)
            {
                if (i < levels.Length)
                {
                    DictLevelBtns[i].gameObject.SetActive(true);
                }
                else
                {
                    DictLevelBtns[i].gameObject.SetActive(false);
                }
            }
        } 
        else if (strGameType == "Teaser")
        {
            var levels = repository.GetScoresLevelsTeaser().ToArray();

            for (int i = 0; i < 36; i++)
            {
                if (i < levels.Length)
                {
                    DictLevelBtns[i].gameObject.SetActive(true);
                }
                else
                {
                    DictLevelBtns[i].gameObject.SetActive(false);
                }
            }
        }
        
        // The second pass indexes buttons by row, so it needs at most 36 rows. Row 37 would have
        // no key in DictLevelBtns.
        if (strGameType == "Match")
        {
            var levels = repository.GetScoresLevelsMatch().ToArray();

            for (int i = 0; i < levels.Length; i++)
            {
                // Row order sets the button: row i configures BtnL(i + 1).
                Dict_Levels_LockSatus[i] = levels[i].unlocked == 1 ? true : false;
                buttonsConfigure(i, Dict_Levels_LockSatus[i]);
            }

            // Stored for click checks and for AnimateNextPlayButtin, which treats it as one-based.
            intNowPlayLevel = repository.GetNextToPlay("Match");

        }
        else if (strGameType == "Twister")
        {
            var levels = repository.GetScoresLevelsTwister().ToArray();

            for (int i = 0; i < levels.Length; i++)
            {
                Dict_Levels_LockSatus[i] = levels[i].unlocked == 1 ? true : false;
                buttonsConfigure(i, Dict_Levels_LockSatus[i]);
            }

            intNowPlayLevel = repository.GetNextToPlay("Twister");
        }
        else if (strGameType == "Amuser")
        {
            var levels = repository.GetScoresLevelsAmuser().ToArray();

            for (int i = 0; i < levels.Length; i++)
            {
                Dict_Levels_LockSatus[i] = levels[i].unlocked == 1 ? true : false;
                buttonsConfigure(i, Dict_Levels_LockSatus[i]);
            }

            intNowPlayLevel = repository.GetNextToPlay("Amuser");
        }
        else if (strGameType == "AmuserPhoto")
        {
            var levels = repository.GetScoresLevelsAmuserPhoto().ToArray();

            for (int i = 0; i < levels.Length; i++)
            {
                Dict_Levels_LockSatus[i] = levels[i].unlocked == 1 ? true : false;
                buttonsConfigure(i, Dict_Levels_LockSatus[i]);
            }

            intNowPlayLevel = repository.GetNextToPlay("AmuserPhoto");
        }
        else 
        {
            // Any type not matched above falls through here, including "Teaser", so it reads the
            // Teaser rows.
            var levels = repository.GetScoresLevelsTeaser().ToArray();

            for (int i = 0; i < levels.Length; i++)
            {
                Dict_Levels_LockSatus[i] = levels[i].unlocked == 1 ? true : false;
                buttonsConfigure(i, Dict_Levels_LockSatus[i]);
            }

            intNowPlayLevel = repository.GetNextToPlay("Teaser");
        }
    }

    private void buttonsConfigure(int btnNo, bool boolStatus)
    {
        // true means unlocked == 1 in the row, shown with the completed sprite.
        if (boolStatus)
        {
            DictLevelBtns[btnNo].image.sprite = imgCompleted;
        }
        else
        {
            DictLevelBtns[btnNo].image.sprite = imgLocked;
        }
    }


    /// <summary>
    /// Dictionary.Add throws on a repeated key, so this can run only once per component; Start is
    /// its only caller here.
    /// </summary>
    private void storeButtonsToDict()
    {
        DictLevelBtns.Add(0, BtnL1);
        DictLevelBtns.Add(1, BtnL2);
        DictLevelBtns.Add(2, BtnL3);
        DictLevelBtns.Add(3, BtnL4);
        DictLevelBtns.Add(4, BtnL5);
        DictLevelBtns.Add(5, BtnL6);

        DictLevelBtns.Add(6, BtnL7);
        DictLevelBtns.Add(7, BtnL8);
        DictLevelBtns.Add(8, BtnL9);
        DictLevelBtns.Add(9, BtnL10);
        DictLevelBtns.Add(10, BtnL11);
        DictLevelBtns.Add(11, BtnL12);

        DictLevelBtns.Add(12, BtnL13);
        DictLevelBtns.Add(13, BtnL14);
        DictLevelBtns.Add(14, BtnL15);
        DictLevelBtns.Add(15, BtnL16);
        DictLevelBtns.Add(16, BtnL17);
        DictLevelBtns.Add(17, BtnL18);

        DictLevelBtns.Add(18, BtnL19);
        DictLevelBtns.Add(19, BtnL20);
        DictLevelBtns.Add(20, BtnL21);
        DictLevelBtns.Add(21, BtnL22);
        DictLevelBtns.Add(22, BtnL23);
        DictLevelBtns.Add(23, BtnL24);

        DictLevelBtns.Add(24, BtnL25);
        DictLevelBtns.Add(25, BtnL26);
        DictLevelBtns.Add(26, BtnL27);
        DictLevelBtns.Add(27, BtnL28);
        DictLevelBtns.Add(28, BtnL29);
        DictLevelBtns.Add(29, BtnL30);

        DictLevelBtns.Add(30, BtnL31);
        DictLevelBtns.Add(31, BtnL32);
        DictLevelBtns.Add(32, BtnL33);
        DictLevelBtns.Add(33, BtnL34);
        DictLevelBtns.Add(34, BtnL35);
        DictLevelBtns.Add(35, BtnL36);
    }

    //Function to Remove Text from String, Return Integer
    int RemoveText(string text)
    {
        // strEntered collects the non-digits but is never read; the result comes only from
        // strRemainingText.
        string strEntered = "";
        string strRemainingText = "";

        char[] tempChr = text.ToCharArray();
        for (int i = 0; i < text.Length; i++)
        {
            // Codes 48–57 are '0'–'9'. Digits are joined in order wherever they appear, so "L1x2"
            // gives 12. A name with no digits leaves an empty string, and int.Parse throws
            // FormatException.
            if (tempChr[i] < 48 || tempChr[i] > 57)
            {
                strEntered += tempChr[i].ToString();
            }
            else
            {
                strRemainingText += tempChr[i].ToString();
            }
        }
        return int.Parse(strRemainingText);
    }

    #region Unlock PopUp View
    void DisplayUnlockPopUp()
    {
        // Shows the purchase panel through the CanvasGroup fade below.
        StartCoroutine(FadeIn(panel_LevelUnlockView));
    }

    public void BtnClickedCloseUnlockUpUp()
    {
        StartCoroutine(FadeOut(panel_LevelUnlockView));
    }

    /// <summary>
    /// The panel fades out right after the purchase call, without waiting for its result.
    /// </summary>
    public void BtnClickedBuyUnlockUpUp()
    {
        IAPManagerHelper.Instance.BuyNonConsumable();

        StartCoroutine(FadeOut(panel_LevelUnlockView));
    }

    #endregion Unlock PopUp View

   // ===========Fade In/Out========
    public IEnumerator FadeIn(GameObject obj)
    {
        // Activates panel_LevelUnlockView whatever obj is passed, so the fade assumes obj is that
        // panel or lies inside it.
        panel_LevelUnlockView.SetActive(true);
        
        CanvasGroup cg = obj.GetComponent<CanvasGroup>();
        while (cg.alpha < 1)
        {
            // Dividing by 0.35 raises alpha from 0 to 1 in about 0.35 seconds, whatever the frame
            // rate.
            cg.alpha += Time.deltaTime / 0.35f;
            yield return null;
        }
        // Clicks reach the panel only once it is fully opaque.
        cg.interactable = true;
        cg.blocksRaycasts = true;

        yield return true;
    }

    public IEnumerator FadeOut(GameObject gObjct)
    {
        // Alpha falls to 0 in about 0.15 seconds. The panel keeps taking input during the fade,
        // until the two flags below are cleared.
        CanvasGroup cg = gObjct.gameObject.GetComponent<CanvasGroup>();
        while (cg.alpha > 0)
        {
            cg.alpha -= Time.deltaTime / 0.15f;
            yield return true;
        }
        yield return true;
        // Input is cut one frame after alpha reaches 0, and then the panel is deactivated.
        cg.interactable = false;
        cg.blocksRaycasts = false;   

        panel_LevelUnlockView.SetActive(false);     
    }
    //===================================
}
