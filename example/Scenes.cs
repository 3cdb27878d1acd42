// Stands in for the scene files, which are not written: each scene's objects are built here, laid
// out on the screen, with the scripts' fields set and each button wired as the scene would.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("SceneMain", SceneMain);
        Engine.RegisterScene("SceneGames", SceneGames);
        Engine.RegisterScene("SceneResult", SceneResult);
        Engine.RegisterScene("SceneTest", SceneTest);
        Engine.RegisterScene("CreateDB", () =>
        {
            GameObject root = Canvas();
            root.AddComponent<CreateDBScript>().DebugText = Txt("DebugText", root, 0, 0);
        });
        Engine.RegisterScene("ExistingDB", () =>
        {
            GameObject root = Canvas();
            root.AddComponent<ExistingDBScript>().DebugText = Txt("DebugText", root, 0, 0);
        });
    }

    /// <summary>The scene's EventManager, then a Canvas in the middle of the screen.</summary>
    static GameObject Canvas()
    {
        new GameObject("EventManager").AddComponent<EventManager>();
        GameObject canvas = Go("Canvas", null, Screen.width / 2, Screen.height / 2, Screen.width, Screen.height);
        canvas.AddComponent<Canvas>();
        return canvas;
    }

    static GameObject Go(string name, GameObject parent, float x, float y, float w = 300, float h = 100, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector2(x, y);
        go.transform.sizeDelta = new Vector2(w, h);
        go.SetActive(active);
        return go;
    }

    static GameObject Panel(string name, GameObject parent, bool active = true, float alpha = 1, float y = 0, float w = 1080, float h = 1920)
    {
        GameObject go = Go(name, parent, 0, y, w, h, active);
        go.AddComponent<CanvasGroup>().alpha = alpha;
        return go;
    }

    static Text Txt(string name, GameObject parent, float x, float y, string text = "")
    {
        Text t = Go(name, parent, x, y, 900).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Img(string name, GameObject parent, float x, float y)
    {
        return Go(name, parent, x, y).AddComponent<Image>();
    }

    static Button Btn(string name, GameObject parent, float x, float y, UnityAction click)
    {
        Button b = Go(name, parent, x, y, 120, 120).AddComponent<Button>();
        b.image = b.gameObject.AddComponent<Image>();
        if (click != null) b.onClick.AddListener(click);
        return b;
    }

    /// <summary>A button whose handler is given the button itself.</summary>
    static Button Btn(string name, GameObject parent, float x, float y, Action<Button> click)
    {
        Button b = Btn(name, parent, x, y, (UnityAction)null);
        b.onClick.AddListener(() => click(b));
        return b;
    }

    /// <summary>An answer button that holds its text, with its background image as a child.</summary>
    static GameObject Answer(string name, GameObject parent, float y, string text, out Text label, out Image bg, Action<GameObject> click)
    {
        GameObject go = Go(name, parent, 0, y, 800, 150);
        Button b = go.AddComponent<Button>();
        label = go.AddComponent<Text>();
        label.text = text;
        bg = b.image = Img("BGImage" + name.Substring(3), go, 0, 0);
        b.onClick.AddListener(() => click(go));
        return go;
    }

    static void Set(object script, string field, object value) => script.GetType().GetField(field).SetValue(script, value);

    static void SceneMain()
    {
        GameObject root = Canvas();
        root.GetComponent<Canvas>().scaleFactor = 1;
        HelperAnimations animations = Go("HelperAnimations", root, 0, 0).AddComponent<HelperAnimations>();
        MainController main = Go("MainController", root, 0, 0).AddComponent<MainController>();
        main.canvas = root.GetComponent<Canvas>();
        main.animations = animations;

        GameObject menu = main.panel_MainMenu = Panel("panel_MainMenu", root);
        main.btnBrainTeaserGame = Btn("BtnBrainTeaserGame", menu, 0, 300, main.BtnClickBrainTeaserGame);
        main.btnScoreCard = Btn("BtnScoreCard", menu, 0, 150, main.BtnClickScoreCard);
        main.btnDiscover = Btn("BtnDiscover", menu, 0, 0, main.BtnClickDiscover);
        Btn("BtnSettings", menu, -400, 850, main.btnSettingsClicked);
        Btn("BtnPremium", menu, 400, 850, main.BtnClickedPremiumView);

        GameObject dyk = main.panel_DYKnow = Go("panel_DYKnow", root, 0, -700, 1000, 300);
        main.TextDidYouKnow = Txt("TextDidYouKnow", dyk, 0, 50);
        main.TextDidYouKnow.gameObject.AddComponent<CanvasGroup>();
        main.btnDidYouKnow = Btn("BtnDidYouKnow", dyk, 0, -80, main.btnClickedInOutDidYouKnow);

        GameObject settings = main.panel_Settings = Go("panel_Settings", root, 0, 0, 900, 1200);
        main.block_Settings = Go("block_Settings", root, 0, 0, 1080, 1920);
        main.imgSpriteSoundOn = Resources.Load<Sprite>("Images/imgon");
        main.imgSpriteSoundOff = Resources.Load<Sprite>("Images/imgoff");
        main.imgMusicOnOff = Btn("BtnSound", settings, 0, 400, main.BtnClickedSound).image;
        main.imgTimerOnOff = Btn("BtnTimer", settings, 0, 250, main.BtnClickedTimer).image;
        Btn("BtnShare", settings, 0, 100, main.BtnClickedShare);
        Btn("BtnRate", settings, 0, -50, main.BtnClickedRate);
        Btn("BtnPrivacyPolicy", settings, 0, -200, main.BtnClickedPrivacyPolicy);
        Btn("BtnPrivacyPolicyLocal", settings, 0, -350, main.BtnClickedPrivacyPolicyLocal);

        GameObject privacy = main.panel_PrivacyPolicy = Panel("panel_PrivacyPolicy", root);
        Txt("TextPrivacyPolicy", privacy, 0, 200, "Your scores and settings stay on this device.");
        Btn("BtnClosePrivacyPolicy", privacy, 0, -300, main.BtnClickedClosePrivacyPolicyLocal);

        GameObject premium = main.panel_PremiumView = Panel("panel_PremiumView", root);
        PremiumPopUpView view = premium.AddComponent<PremiumPopUpView>();
        view.img50 = Img("img50", premium, 0, 500);
        view.imgoffertext = Img("imgoffertext", premium, 0, 350);
        view.btnBuy = Btn("BtnBuy", premium, 0, 150, main.BtnBuyIAP);
        view.btnOff = Btn("BtnOff", premium, 0, 0, (UnityAction)null);
        view.textUsingPremium = Txt("textUsingPremium", premium, 0, 150, "You are using Premium");
        Btn("BtnRestore", premium, 0, -150, main.BtnRestore);
        Btn("BtnClosePremium", premium, 0, -300, main.BtnClickedPremiumClose);

        GameObject games = main.panel_GamesMenu = Panel("panel_GamesMenu", root, false);
        for (int i = 1; i <= 5; i++)
        {
            Btn("Btn" + i, games, 0, 500 - 150 * i, main.GameButtonsClicked);
        }
        main.btnBackGameObject = Btn("BtnBackGames", games, -450, 800, main.BtnClickBackFromGameMenu).gameObject;
        games.AddComponent<GMenuController>().btnGameObject = main.btnBackGameObject;

        GameObject levels = main.panel_LevelsMenu = Panel("panel_LevelsMenu", root, false);
        LevelsMenuController menuLevels = levels.AddComponent<LevelsMenuController>();
        for (int i = 0; i < 36; i++)
        {
            Set(menuLevels, "BtnL" + (i + 1), Btn("BtnL" + (i + 1), levels, -375 + 150 * (i % 6), 500 - 150 * (i / 6), menuLevels.BtnClickedLevel));
        }
        menuLevels.imgHeader = Img("imgHeader", levels, 0, 700);
        menuLevels.animations = animations;
        menuLevels.btnBackGameObject = Btn("BtnBackLevels", levels, -450, 800, main.BtnClickBackFromLevels).gameObject;
        GameObject unlock = menuLevels.panel_LevelUnlockView = Panel("panel_LevelUnlockView", levels, false, 0);
        Btn("BtnCloseUnlock", unlock, 0, -200, menuLevels.BtnClickedCloseUnlockUpUp);
        Btn("BtnBuyUnlock", unlock, 0, 0, menuLevels.BtnClickedBuyUnlockUpUp);

        Go("ShareApp", root, 0, 0).AddComponent<ShareApp>();
    }

    static void SceneGames()
    {
        GameObject root = Canvas();
        GameObject main = Panel("Panel_Main", root);
        GameController game = main.AddComponent<GameController>();
        main.AddComponent<AudioSource>();

        GameObject header = game.Panel_Header = Go("Panel_Header", main, 0, 840, 1080, 200);
        BTHeaderController bar = header.AddComponent<BTHeaderController>();
        HeaderController squares = header.AddComponent<HeaderController>();
        bar.canvas = root.GetComponent<Canvas>();
        GameObject view = bar.HeaderView = Go("HeaderView", header, 0, 0, 1080, 200);
        squares.textscore = bar.textscore = Txt("textscore", view, -400, 60);
        squares.textlevel = bar.textlevel = Txt("textlevel", view, -200, 60);
        bar.textNowQNumber = Txt("textNowQNumber", view, 100, 60);
        bar.TimerView = Go("TimerView", view, 400, 60);
        bar.imgLoading = Img("imgLoading", bar.TimerView, 0, 0);
        bar.textRemaing = Txt("textRemaing", bar.TimerView, 0, -30);
        bar.imgLevelBar = Img("imgLevelBar", view, 0, 0);
        for (int i = 1; i <= 5; i++)
        {
            Set(squares, "square" + i, Img("square" + i, view, -300 + 100 * i, -60).gameObject);
        }
        for (int i = 1; i <= 4; i++)
        {
            Set(squares, "squarefake" + i, Img("squarefake" + i, view, -450 + 300 * (i - 1), -60).gameObject);
        }

        GameObject quiz = game.Panel_Quiz = Panel("Panel_Quiz", main);
        QuizController q = quiz.AddComponent<QuizController>();
        q.panel_main = quiz;
        q.HintText = Txt("HintText", quiz, 0, 400);
        q.HintImage = Img("HintImage", quiz, 0, 400);
        q.GObjA = Answer("BtnA", quiz, 100, "", out q.TextA, out q.BGImageA, q.clickedAnswerBtns);
        q.GObjB = Answer("BtnB", quiz, -100, "", out q.TextB, out q.BGImageB, q.clickedAnswerBtns);
        q.GObjC = Answer("BtnC", quiz, -300, "", out q.TextC, out q.BGImageC, q.clickedAnswerBtns);

        GameObject spelling = game.Panel_Spelling = Panel("Panel_Spelling", main);
        SpellingController s = spelling.AddComponent<SpellingController>();
        s.TextGameTitle = Txt("TextGameTitle", spelling, 0, 550);
        s.HintText = Txt("HintText", spelling, 0, 400);
        s.GObjA = Answer("BtnA", spelling, 100, "", out s.TextA, out s.BGImageA, s.clickedSpellingAnswerBtns);
        s.GObjB = Answer("BtnB", spelling, -100, "", out s.TextB, out s.BGImageB, s.clickedSpellingAnswerBtns);

        GameObject match = game.Panel_Match = Panel("Panel_Match", main);
        MatchController m = match.AddComponent<MatchController>();
        m.HintText = Txt("HintText", match, 0, 600, "Is this pattern the same as the last one?");
        m.ImgPattern = Img("ImgPattern", match, 0, 250);
        m.GObjA = Answer("BtnA", match, -200, "same", out m.TextA, out m.BGImageA, m.clickedMatchAnswerBtns);
        m.GObjB = Answer("BtnB", match, -400, "different", out m.TextB, out m.BGImageB, m.clickedMatchAnswerBtns);
        m.gobj3sec = Go("gobj3sec", match, 0, 0);
        m.txtcount3sec = Txt("txtcount3sec", m.gobj3sec, 0, 0, "3");

        GameObject anagram = game.Panel_Anagram = Panel("Panel_Anagram", main);
        AnagramController a = anagram.AddComponent<AnagramController>();
        a.Panel_Anagram = anagram;
        a.Panel_Header = header;
        a.keyboardWordSpacer = Go("keyboardWordSpacer", anagram, 0, 100, 1000, 10);
        a.hintText = Txt("hintText", anagram, 0, 400);
        a.hintImage = Img("hintImage", anagram, 0, 400);
        for (int i = 0; i < 16; i++)
        {
            Button key = Btn("keyBtn" + (i + 1), anagram, -420 + 120 * (i % 8), -150 - 150 * (i / 8), a.OnClickedKeyboard);
            key.gameObject.AddComponent<CanvasGroup>();
            Txt("Text", key.gameObject, 0, 0);
            Set(a, "keyBtn" + (i + 1), key);
        }
        Btn("BtnHint", anagram, -300, -600, a.OnClickedHint);
        Btn("BtnReset", anagram, 0, -600, a.OnClickedReset);
        Btn("BtnSubmit", anagram, 300, -600, a.OnClickedSubmit);
        GameObject hintUnlock = a.panel_HintUnlockView = Panel("panel_HintUnlockView", anagram, false, 0);
        Btn("BtnCloseHintUnlock", hintUnlock, 0, -200, a.BtnClickedCloseUnlockUpUp);
        Btn("BtnBuyHintUnlock", hintUnlock, 0, 0, a.BtnClickedBuyUnlockUpUp);
        GameObject socket = a.prefabSocket = Go("Socket", null, 0, 0, 40, 40);
        socket.AddComponent<Button>();
        Img("BGSocket", socket, 0, 0);
        Txt("TxtSocket", socket, 0, 0);
        Engine.MakeAsset(socket);

        Btn("BtnExit", main, -450, 700, game.exitGames);
    }

    static void SceneResult()
    {
        GameObject root = Canvas();
        ResultController r = Go("ResultController", root, 0, 0).AddComponent<ResultController>();
        r.Button1 = Btn("BtnRepeat", root, -300, -700, r.ResultsButtonsClicked);
        r.Button2 = Btn("BtnNext", root, 0, -700, r.ResultsButtonsClicked);
        r.Button3 = Btn("BtnMainMenu", root, 300, -700, r.ResultsButtonsClicked);
        Btn("BtnBack", root, -450, 850, r.BackButtonMain);

        GameObject game = r.Panel_GameScore = Panel("Panel_GameScore", root);
        r.TextLevel = Txt("TextLevel", game, 0, 600);
        r.imgScoreCirleBar = Img("imgScoreCirleBar", game, 0, 300);
        r.TextPercentage = Txt("TextPercentage", game, 0, 300);
        r.TextComment = Txt("TextComment", game, 0, 50);
        r.imgScoreHorizontalBar = Img("imgScoreHorizontalBar", game, 0, -150);

        GameObject all = r.Panel_MainScore = Panel("Panel_MainScore", root);
        r.imCirleBarScoreMainGames = Img("imCirleBarScoreMainGames", all, 0, 600);
        r.TextAllgamesPercentage = Txt("TextAllgamesPercentage", all, 0, 600);
        for (int i = 1; i <= 4; i++)
        {
            float y = 450 - 220 * i;
            Set(r, "TextName" + i, Txt("TextName" + i, all, -200, y + 50));
            Set(r, "imCircle" + i, Img("imCircle" + i, all, -400, y));
            Set(r, "TextPercentage" + i, Txt("TextPercentage" + i, all, -400, y));
            Set(r, "TextLevel" + i, Txt("TextLevel" + i, all, 300, y));
        }
    }

    static void SceneTest()
    {
        GameObject root = Canvas();
        global::SceneTest test = Go("SceneTest", root, 0, 0).AddComponent<global::SceneTest>();
        test.txtField = Txt("txtField", root, 0, 300);
        Btn("BtnDeleteDatabase", root, 0, 0, test.DeleteDatabase);
        Btn("BtnGotoApp", root, 0, -200, test.GotoApp);
    }
}
