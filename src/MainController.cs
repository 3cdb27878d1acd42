/*
 * Drives the main menu scene. It restores saved settings from HelperData, picks the panel to show
 * (main, games or levels) from the saved intToScreenLevelNo, and moves between panels with
 * HelperAnimations fade coroutines. The settings panel and the "did you know" panel are parked
 * just off screen at start. They slide with iTween between that parked y and their original y, and
 * bool flags track which side they are on. Premium state is reread whenever the PremiumUnlocked
 * event fires. Taps on the fact panel count toward an interstitial ad for non-buyers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using System.Linq;
using UnityEngine.SceneManagement;

public class MainController : MonoBehaviour {
	public Canvas canvas;
	public GameObject btnBackGameObject;
	public HelperAnimations animations;
	public GameObject panel_MainMenu, panel_GamesMenu, panel_LevelsMenu,panel_PremiumView,panel_PrivacyPolicy;
	public Button btnBrainTeaserGame;
	public Button btnScoreCard, btnDiscover;
	public GameObject panel_DYKnow;

	/// <summary>
	/// Original y of the fact panel, read in SetUpDidYouKnowView before the panel is moved; this is
	/// the slide-in target.
	/// </summary>
	private float fltDidYouKnowOriginalY;
	private float fltDidYouKnowGoToY;
	/// <summary>
	/// Set true as soon as a slide-in starts. The Escape path checks it so the panel is not slid in
	/// twice, and HideDidYouKnow checks it to skip work when the panel is already down.
	/// </summary>
	private bool boolDidYouKnowDisplayed = false;

	public GameObject panel_Settings;
	public GameObject block_Settings;


	/// <summary>
	/// Flips on each settings tap, not when the tween ends, so a second tap mid-slide sends the
	/// panel back toward the other y.
	/// </summary>
	private bool boolSettingsDisplayed = false;

	/// <summary>
	/// Captured in SetUpSettingsView; the panel slides between this y and the parked y above the
	/// top edge.
	/// </summary>
	private float fltSettingsOriginalY;
	private float fltSettingsGoToY;

	//Settings View
	public Sprite imgSpriteSoundOn,imgSpriteSoundOff;
	public Image imgMusicOnOff;
	public Text TextDidYouKnow;

	public Image imgTimerOnOff;

	/// <summary>
	/// Counts taps on the fact panel; it returns to 0 each time it reaches 6.
	/// </summary>
	private int intDidUKnwCount = 0;
	public Button btnDidYouKnow;

	private void Awake()
	{
		// With multi-touch off, Unity reports only the first touch, so one finger at a time drives
		// the menus.
		Input.multiTouchEnabled = false;
	}

	// Use this for initialization
	void Start () {
		// Loaded first because the first-run check and every branch below read HelperData.data.
		HelperData.data.Load ();

		// boolFirstTime is false only until defaults have been saved once. The block sets it true,
		// writes the defaults, then reloads so the in-memory data matches what was stored.
		if (!HelperData.data.boolFirstTime) {
			HelperData.data.boolFirstTime = true;
			HelperData.data.intLevels = 1;
			HelperData.data.intCategory = 1;
			HelperData.data.boolBought = false;
			HelperData.data.boolFromGame = false;
			HelperData.data.floatLocalPrice = 3.99f;
			HelperData.data.strLocalPriceString = "$3.99";
			HelperData.data.boolTimer = true;
			HelperData.data.boolSounds = true;

			HelperData.data.intToScreenLevelNo=1;

			HelperData.data.Save ();
			HelperData.data.Load ();
		}
		// Both setups read panel positions before anything moves them, so they must run before any
		// slide-in, such as the one in case 1.
		SetUpSettingsView ();
		SetUpDidYouKnowView ();

		panel_PremiumView.gameObject.SetActive (false);
		panel_PrivacyPolicy.gameObject.SetActive (false);
		// Null stands in for the event argument, which the handler ignores.
		PremiumUnlockedCheck (null);

		// A value below 1 would fall to the default branch and leave the panels as the scene built
		// them, so it is clamped to 1, the main-menu screen.
		if(HelperData.data.intToScreenLevelNo<1)
		{
			HelperData.data.intToScreenLevelNo=1;
			HelperData.data.Save ();
			HelperData.data.Load ();
		}


		// Cases 2 to 4 are one-shot: each writes 1 back and saves, so the next load of this scene
		// opens the main menu unless the value changes again. Case 4 opens the games menu, the
		// same as case 2.
		switch (HelperData.data.intToScreenLevelNo)
		{
		case 1:
			Debug.Log ("--------- Main Screen: 1 ");
			ResetUI (panel_LevelsMenu, false);
			ResetUI (panel_MainMenu, true);
			ResetUI (panel_GamesMenu, false);
			AnimateDidYouKnowSlideIn ();
			break;

		case 2:
			Debug.Log ("--------- Games Menu Screen: 2 ");
			HelperData.data.intToScreenLevelNo=1;
			HelperData.data.Save ();
			ResetUI (panel_LevelsMenu, false);
			ResetUI (panel_MainMenu, false);
			ResetUI (panel_GamesMenu, true);
			break;

		case 3:
			Debug.Log ("--------- Levels Screen: 3 ");
			HelperData.data.intToScreenLevelNo=1;
			HelperData.data.Save ();
			ResetUI (panel_LevelsMenu, true);
			ResetUI (panel_MainMenu, false);
			ResetUI (panel_GamesMenu, false);
			break;

		case 4:
			Debug.Log ("--------- Game Screen: 4 ");
			HelperData.data.intToScreenLevelNo=1;
			HelperData.data.Save ();
			ResetUI (panel_LevelsMenu, false);
			ResetUI (panel_MainMenu, false);
			ResetUI (panel_GamesMenu, true);
			break;

		default:
			print ("Incorrect intelligence For Scene Screen.");
			break;
		}



	}

	/// <summary>
	/// Shows or hides a panel through its CanvasGroup, which the panel must have. Showing also
	/// activates the object; hiding only zeroes alpha and turns off input and raycasts. It leaves
	/// activeSelf unchanged, which matters to the activeSelf checks in Update.
	/// </summary>
	void ResetUI(GameObject panel, bool boolShow){
		if(boolShow) {
			panel.gameObject.SetActive (true);

			CanvasGroup g = panel.gameObject.GetComponent<CanvasGroup>();
			g.alpha = 1;
			g.interactable = true;
			g.blocksRaycasts = true;
		} else {
			CanvasGroup g = panel.gameObject.GetComponent<CanvasGroup>();
			g.alpha = 0;
			g.interactable = false;
			g.blocksRaycasts = false;
		}
	}

	// Update is called once per frame
	void Update () {
		// Escape steps back one screen: levels to games menu, games menu to main menu, otherwise
		// quit. Levels is tested before games so the deeper screen wins when both are active.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (panel_LevelsMenu.gameObject.activeSelf) {
				StartCoroutine (
					animations.FadeOut (panel_LevelsMenu.gameObject)
				);

				StartCoroutine (
					animations.FadeOut (panel_MainMenu.gameObject)
				);
				panel_GamesMenu.gameObject.SetActive (true);
				StartCoroutine (
					animations.FadeIn (panel_GamesMenu.gameObject)
				);

				panel_LevelsMenu.gameObject.SetActive (false);
			} else if (panel_GamesMenu.gameObject.activeSelf) {
				StartCoroutine (
					animations.FadeOut (panel_GamesMenu.gameObject)
				);

				StartCoroutine (
					animations.FadeIn (panel_MainMenu.gameObject)
				);

				panel_GamesMenu.gameObject.SetActive (false);

				// Unlike BtnClickBackFromGameMenu, this path slides the fact panel in only when it
				// is not already up.
				if (!boolDidYouKnowDisplayed) {
					boolDidYouKnowDisplayed = true;
					AnimateDidYouKnowSlideIn ();
				}

			} else {
				// Application.Quit is ignored when running in the Unity Editor.
				Application.Quit ();
			}
		}
	}

	/// <summary>
	/// The listener exists only while this object is enabled, so the handler is removed once the
	/// object is turned off or destroyed.
	/// </summary>
	void OnEnable()
	{
		EventManager.StartListening ("PremiumUnlocked", PremiumUnlockedCheck);
	}

	void OnDisable()
	{
		EventManager.StopListening ("PremiumUnlocked", PremiumUnlockedCheck);
	}

	/// <summary>
	/// Reloads saved data so a purchase stored elsewhere is seen. If not bought, the back button
	/// keeps its x and gets local y -32. If bought, the banner ad is hidden. The argument is
	/// unused.
	/// </summary>
	void PremiumUnlockedCheck(object nil)
	{
		HelperData.data.Load ();
		Debug.Log ("--Bought: " + HelperData.data.boolBought);
		if (!HelperData.data.boolBought) {
			btnBackGameObject.GetComponent<RectTransform>().localPosition = new Vector2(btnBackGameObject.transform.localPosition.x, -32);
		} else {
			AdsManager.Instance.HideBannerAd ();
		}
	}

	/// <summary>
	/// Always starts a new slide-in with a fresh fact, even if the panel is already up.
	/// </summary>
	public void BtnClickBackFromGameMenu(){
		StartCoroutine(animations.FadeOut(panel_GamesMenu.gameObject));

		StartCoroutine(animations.FadeIn(panel_MainMenu.gameObject));

		panel_GamesMenu.gameObject.SetActive (false);
		AnimateDidYouKnowSlideIn ();
	}

	/// <summary>
	/// Same transition as the Escape branch for the levels panel.
	/// </summary>
	public void BtnClickBackFromLevels(){
		StartCoroutine(animations.FadeOut(panel_LevelsMenu.gameObject));
		StartCoroutine(animations.FadeOut(panel_MainMenu.gameObject));

		panel_GamesMenu.gameObject.SetActive (true);
		StartCoroutine(animations.FadeIn(panel_GamesMenu.gameObject));

		panel_LevelsMenu.gameObject.SetActive (false);
	}

	/// <summary>
	/// The games panel must be active before it can fade in. HideDidYouKnow snaps the fact panel
	/// off screen with no tween.
	/// </summary>
	public void BtnClickBrainTeaserGame(){
		panel_GamesMenu.gameObject.SetActive (true);
		StartCoroutine(animations.FadeOut(panel_MainMenu.gameObject));
		StartCoroutine(animations.FadeIn(panel_GamesMenu.gameObject));

		HideDidYouKnow ();
	}

	/// <summary>
	/// Saves boolMainScore as true, then loads SceneResult by name; that scene must be listed in
	/// the build settings for the load to work.
	/// </summary>
	public void BtnClickScoreCard(){
		HelperData.data.boolMainScore = true;
		HelperData.data.Save ();
		SceneManager.LoadScene ("SceneResult");
	}

	public void BtnClickDiscover(){

	}

	/// <summary>
	/// Maps the button's name to a game-type string and saves it before opening the levels panel.
	/// For example, "Btn3" saves "BtnAmuser". Any other name only logs.
	/// </summary>
	public void GameButtonsClicked(Button button){
		Debug.Log ("Btn Clicked: " + button.name);
		switch (button.name) {
		case "Btn1":
			HelperData.data.strNowGameTypeSaved = "BtnMatch";
			HelperData.data.Save ();
			panel_LevelsMenu.gameObject.SetActive (true);
			StartCoroutine(ActivateLevelMenu ());
			break;

		case "Btn2":
			HelperData.data.strNowGameTypeSaved = "BtnTwister";
			HelperData.data.Save ();
			panel_LevelsMenu.gameObject.SetActive (true);
			StartCoroutine(ActivateLevelMenu ());
			break;

		case "Btn3":
			HelperData.data.strNowGameTypeSaved = "BtnAmuser";
			HelperData.data.Save ();
			panel_LevelsMenu.gameObject.SetActive (true);
			StartCoroutine(ActivateLevelMenu ());
			break;

		case "Btn4":
			HelperData.data.strNowGameTypeSaved = "BtnTeaser";
			HelperData.data.Save ();
			panel_LevelsMenu.gameObject.SetActive (true);
			StartCoroutine(ActivateLevelMenu ());
			break;

		case "Btn5":
			HelperData.data.strNowGameTypeSaved = "BtnAmuserPhoto";
			HelperData.data.Save ();
			panel_LevelsMenu.gameObject.SetActive (true);
			StartCoroutine(ActivateLevelMenu ());
			break;

		default:
			print ("Incorrect intelligence level.");
			break;
		}
	}

	/// <summary>
	/// Waits 0.1 s after the levels panel is activated and the type is saved, then raises
	/// LevelsSetUpUI. It then crossfades games out and levels in.
	/// </summary>
	IEnumerator ActivateLevelMenu()
	{
		yield return new WaitForSeconds (0.1f);
		EventManager.TriggerEvent ("LevelsSetUpUI", null);
		StartCoroutine (
			animations.FadeOut (panel_GamesMenu.gameObject)
		);
		StartCoroutine (
			animations.FadeIn (panel_LevelsMenu.gameObject)
		);
	}

	/// <summary>
	/// The timer toggle reuses the sound on/off sprites. The settings block starts off, and the
	/// panel is parked above the screen.
	/// </summary>
	void SetUpSettingsView()
	{



		if (HelperData.data.boolSounds) {
			imgMusicOnOff.sprite = imgSpriteSoundOn;
		} else {
			imgMusicOnOff.sprite = imgSpriteSoundOff;
		}

		if (HelperData.data.boolTimer) {
			imgTimerOnOff.sprite = imgSpriteSoundOn;
		} else {
			imgTimerOnOff.sprite = imgSpriteSoundOff;
		}




		block_Settings.SetActive (false);
		boolSettingsDisplayed = false;

		// Must be read before the panel is moved below, or the slide-in target would be the parked
		// position.
		fltSettingsOriginalY = panel_Settings.transform.position.y;

		float fltScaleFactor = canvas.scaleFactor;
		RectTransform rv = (RectTransform)panel_Settings.transform;
		float fltHeight = rv.rect.height;

		// Puts the panel's center half its scaled height plus 10 above the top edge. Example:
		// Screen.height 1920, scaleFactor 2, height 400 gives 1920 + 400 + 10 = 2330.
		fltSettingsGoToY = Screen.height + (fltScaleFactor * fltHeight / 2) + 10;

		panel_Settings.transform.position=new Vector2(panel_Settings.transform.position.x,fltSettingsGoToY);
	}

	/// <summary>
	/// The block is enabled at once and again when the 0.5 s tween ends. iTween calls the
	/// oncomplete method by name on this object, so renaming SettingsDisplayONCall breaks that
	/// call.
	/// </summary>
	void AnimateSettingSlideIn()
	{
		block_Settings.SetActive (true);
		//animate it
		Hashtable hash = new Hashtable();
		hash.Add("y",fltSettingsOriginalY);
		hash.Add("time",0.5f);
		hash.Add("easeType",iTween.EaseType.easeOutCubic);
		hash.Add("delay", 0f);
		hash.Add("oncomplete", "SettingsDisplayONCall");
		hash.Add("onCompleteTarget", gameObject);
		iTween.MoveTo (panel_Settings.gameObject,hash);

	}

	void SettingsDisplayONCall()
	{
		Debug.Log ("Animation completed");
		block_Settings.SetActive (true);
	}

	/// <summary>
	/// The block goes off before the slide starts, so it stops catching input during the exit.
	/// </summary>
	void AnimateSettingSlideOut()
	{
		block_Settings.SetActive (false);
		//animate it
		Hashtable hash = new Hashtable();
		hash.Add("y",fltSettingsGoToY);
		hash.Add("time",0.5f);
		hash.Add("easeType",iTween.EaseType.easeOutCubic);
		hash.Add("delay", 0f);
		hash.Add("oncomplete", "SettingsDisplayOFFCall");
		hash.Add("onCompleteTarget", gameObject);
		iTween.MoveTo (panel_Settings.gameObject,hash);
	}

	void SettingsDisplayOFFCall()
	{
		Debug.Log ("Animation completed");
		block_Settings.SetActive (false);
	}

	public void btnSettingsClicked()
	{
		if (!boolSettingsDisplayed) {
			boolSettingsDisplayed = true;
			AnimateSettingSlideIn ();
		} else {
			AnimateSettingSlideOut ();
			boolSettingsDisplayed = false;
		}
	}



	/// <summary>
	/// Parks the fact panel below the bottom edge by half its scaled height plus 10. Example:
	/// scaleFactor 1.5, height 200 gives -(150) - 10 = -160.
	/// </summary>
	void SetUpDidYouKnowView()
	{
		boolDidYouKnowDisplayed = false;

		fltDidYouKnowOriginalY = panel_DYKnow.transform.position.y;

		float fltScaleFactor = canvas.scaleFactor;
		RectTransform rv = (RectTransform)panel_DYKnow.transform;
		float fltHeight = rv.rect.height;

		fltDidYouKnowGoToY = -1 * (fltScaleFactor * fltHeight / 2) - 10;

		panel_DYKnow.transform.position = new Vector2 (panel_DYKnow.transform.position.x, fltDidYouKnowGoToY);
	}

	/// <summary>
	/// Snaps straight to the parked y with no animation, and only when the panel counts as
	/// displayed.
	/// </summary>
	void HideDidYouKnow(){
		if (boolDidYouKnowDisplayed) {
			boolDidYouKnowDisplayed = false;
			panel_DYKnow.transform.position = new Vector2 (panel_DYKnow.transform.position.x, fltDidYouKnowGoToY);
		}
	}

	/// <summary>
	/// Loads the text before moving. The flag is set at once rather than on completion, and the 0.7
	/// s delay lets panel fades start first.
	/// </summary>
	void AnimateDidYouKnowSlideIn()
	{
		GetNewDidYouKnow ();
		boolDidYouKnowDisplayed = true;
		//animate it
		Hashtable hash = new Hashtable();
		hash.Add("y",fltDidYouKnowOriginalY);
		hash.Add("time",0.5f);
		hash.Add("easeType",iTween.EaseType.easeOutCubic);
		hash.Add("delay", 0.7f);
		hash.Add("oncomplete", "DidYouKnowDisplayONCall");
		hash.Add("onCompleteTarget", gameObject);
		iTween.MoveTo (panel_DYKnow.gameObject,hash);

	}

	void DidYouKnowDisplayONCall()
	{
		boolDidYouKnowDisplayed = true;
		Debug.Log ("Animation completed");
	}

	/// <summary>
	/// Reloads before flipping so the toggle works from the stored value, then saves and updates
	/// the sprite to match.
	/// </summary>
	public void BtnClickedSound()
	{
		HelperData.data.Load ();
		if (HelperData.data.boolSounds) {
			HelperData.data.boolSounds = false;
			HelperData.data.Save ();

			imgMusicOnOff.sprite = imgSpriteSoundOff;
		} else {
			HelperData.data.boolSounds = true;
			HelperData.data.Save ();

			imgMusicOnOff.sprite = imgSpriteSoundOn;
		}
	}

	/// <summary>
	/// Same reload, flip and save as the sound toggle; it shows the sound on/off sprites for the
	/// timer state.
	/// </summary>
	public void BtnClickedTimer()
	{
		HelperData.data.Load ();
		if (HelperData.data.boolTimer) {
			HelperData.data.boolTimer = false;
			HelperData.data.Save ();

			imgTimerOnOff.sprite = imgSpriteSoundOff;
		} else {
			HelperData.data.boolTimer = true;
			HelperData.data.Save ();

			imgTimerOnOff.sprite = imgSpriteSoundOn;
		}
	}

	public void BtnClickedShare()
	{
		EventManager.TriggerEvent ("ShareApp", null);
	}

	/// <summary>
	/// Activates the panel before fading in; closing only fades out, so each open must activate it
	/// again.
	/// </summary>
	public void BtnClickedPrivacyPolicyLocal()
	{
		panel_PrivacyPolicy.gameObject.SetActive (true);
		StartCoroutine (
			animations.FadeIn (panel_PrivacyPolicy.gameObject)
		);
	}

	public void BtnClickedClosePrivacyPolicyLocal()
	{
		
		StartCoroutine (
			animations.FadeOut (panel_PrivacyPolicy.gameObject)
		);
	}


	public void BtnClickedPrivacyPolicy()
	{
		Application.OpenURL("http://privacy.example/privacy-policy-medical-terminology/");
	}

	public void BtnClickedRate()
	{
		Application.OpenURL (Constants.RateAppURL("appstorelink"));
	}

	public void BtnClickedPremiumView()
	{
		panel_PremiumView.gameObject.SetActive (true);
		StartCoroutine (
			animations.FadeIn (panel_PremiumView.gameObject)
		);
	}

	public void BtnClickedPremiumClose()
	{
		StartCoroutine (
			animations.FadeOut (panel_PremiumView.gameObject)
		);
	}

	public void BtnBuyIAP()
	{
		IAPManagerHelper.Instance.BuyNonConsumable();
	}

	public void BtnRestore()
	{
		IAPManagerHelper.Instance.RestorePurchases ();
	}

	/// <summary>
	/// The button stays hidden until the FadeOut coroutine ends (about 0.8 s), so taps cannot
	/// overlap. On every sixth tap the count resets, and non-buyers see an interstitial.
	/// </summary>
	public void btnClickedInOutDidYouKnow()
	{
		btnDidYouKnow.gameObject.SetActive (false);
		animateslideInOutDidYouKnow ();
		intDidUKnwCount++;
		if (intDidUKnwCount == 6) {
			intDidUKnwCount=0;
			if (!HelperData.data.boolBought) {
				AdsManager.Instance.ShowInterstitialAd ();
			}
		}
	}

	/// <summary>
	/// Two tweens target fixed offsets from the original y, so repeated taps do not drift. The
	/// first drops the panel 50 below in 0.3 s; the second starts after 0.3 s and leaves it 50
	/// above the original y.
	/// </summary>
	void animateslideInOutDidYouKnow()
	{
		StartCoroutine (FadeOut ());

		//animate it
		Hashtable hash0 = new Hashtable();
		hash0.Add("y",fltDidYouKnowOriginalY-50);
		hash0.Add("alpha",0.5f);
		hash0.Add("time",0.3f);
		hash0.Add("easeType",iTween.EaseType.easeOutCubic);
		hash0.Add("delay", 0.0f);
		iTween.MoveTo (panel_DYKnow.gameObject,hash0);

		//animate it
		Hashtable hash = new Hashtable();
		hash.Add("y",fltDidYouKnowOriginalY+50);
		hash.Add("alpha",1f);
		hash.Add("time",0.3f);
		hash.Add("easeType",iTween.EaseType.easeOutCubic);
		hash.Add("delay", 0.3f);
		iTween.MoveTo (panel_DYKnow.gameObject,hash);
	}

	/// <summary>
	/// Opens a DataService on Constants.DbName() and keys every returned row by its index from 0 to
	/// n-1. It then shows key 0, the first row returned. With no rows, key 0 is absent and the
	/// indexer throws KeyNotFoundException.
	/// </summary>
	void GetNewDidYouKnow()
	{
		DataService ds = new DataService (Constants.DbName ());
		Dictionary<int,TB_DidYouKnow> DidYouKnowSet = new Dictionary<int,TB_DidYouKnow> ();
		TB_DidYouKnow[] didYouKnows = ds.GetDidYouKnow ().ToArray ();

		for (int i = 0; i < didYouKnows.Length; i++) {
			DidYouKnowSet [i] = didYouKnows [i];
		}

		TextDidYouKnow.text = DidYouKnowSet [0].text;
	}

	/// <summary>
	/// Each frame alpha drops by deltaTime/0.3, about 0.3 s from 1 to 0. The text is swapped, there
	/// is a 0.2 s pause, and a 0.3 s fade brings it back, after which the button returns.
	/// TextDidYouKnow must carry a CanvasGroup.
	/// </summary>
	public IEnumerator FadeOut()
	{
		CanvasGroup cg = TextDidYouKnow.gameObject.GetComponent<CanvasGroup>();
		while(cg.alpha > 0.0)
		{
			cg.alpha -= Time.deltaTime / 0.3f;
			yield return true;
		}
		GetNewDidYouKnow ();
		yield return new WaitForSeconds (0.2f);
		while(cg.alpha < 1.0f)
		{
			cg.alpha += Time.deltaTime / 0.3f;
			yield return true;
		}

		btnDidYouKnow.gameObject.SetActive (true);
		yield return null;
	}

}
