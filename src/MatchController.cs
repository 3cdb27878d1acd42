/*
 * Runs a same-or-different pattern round. Each startMatchGame event loads the level's four pattern
 * sprites, takes the current match from Constants.nowMatch and slides its pattern in from the
 * right. BtnA scores as correct when the pattern equals the previous one, and BtnB when it
 * differs. Each answer fires playGameSound at once and questionDone after 0.5 s, with the same
 * dictionary. boolbtnsEnable blocks input from a tap until that callback and during the optional
 * countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class MatchController : MonoBehaviour {
	/// <summary>
	/// Only key 0 is used, and it holds the current match.
	/// </summary>
	Dictionary<int,TB_Match> DictMatchSet=new Dictionary<int, TB_Match>();
	public Text HintText;
	public Image ImgPattern;

	public GameObject GObjA,GObjB;
	public Text TextA,TextB;
	public Image BGImageA,BGImageB;
	bool boolbtnsEnable=true;
	Sprite imgp1,imgp2,imgp3,imgp4;
	/// <summary>
	/// Previous starts empty, so the first answer compares against "".
	/// </summary>
	string strPatternPrevious="",strPatternNow="";
	/// <summary>
	/// The countdown in startGame runs only while this is false; Start sets it true, and startGame
	/// sets it true after starting the countdown.
	/// </summary>
	bool boolSameGame;

	public GameObject gobj3sec;
	public Text txtcount3sec;
	/// <summary>
	/// Set to 3 only in Start; each countdown tick lowers it by one.
	/// </summary>
	int int3Seconds=3;

	// Use this for initialization
	void Start () {
		boolSameGame = true;
		int3Seconds = 3;
	}

	// Update is called once per frame
	void Update () {
		
	}

	void OnEnable()
	{
		EventManager.StartListening ("startMatchGame", startGame);
	}

	void OnDisable()
	{
		EventManager.StopListening ("startMatchGame", startGame);
	}

	void startGame(object obj)
	{
		HelperData.data.Load ();
		string strLevelR = HelperData.data.intLevels.ToString ();

		// The path is built from the saved level. For level 3, this loads "Images/mm/mm3-1"
		// through "Images/mm/mm3-4".
		imgp1 = Resources.Load<Sprite> ("Images/mm/mm" + strLevelR +"-1");
		imgp2 = Resources.Load<Sprite> ("Images/mm/mm" + strLevelR +"-2");
		imgp3 = Resources.Load<Sprite> ("Images/mm/mm" + strLevelR +"-3");
		imgp4 = Resources.Load<Sprite> ("Images/mm/mm" + strLevelR +"-4");

		TB_Match match = Constants.nowMatch;
		DictMatchSet [0] = match;

		BGImageA.GetComponent<Image> ().color = Constants.ColorGray;
		BGImageB.GetComponent<Image> ().color = Constants.ColorGray;

		NextMatch ();

		// Buttons stay disabled until GameStartThreeSeconds ends and re-enables them.
		if (!boolSameGame) {
			boolSameGame = true;
			boolbtnsEnable = false;
			StartCoroutine (GameStartThreeSeconds ());
		}
	}

	void FromRightToCenter()
	{
		//animate it
		Hashtable hash = new Hashtable();
		hash.Add("x",0);
		hash.Add("time",0.3f);
		hash.Add("islocal", true);

		iTween.MoveTo (ImgPattern.gameObject,hash);
	}

	/// <summary>
	/// After the 0.3 s slide to x -550, ResetimgPatternPosition snaps the image to x 550, so the
	/// next FromRightToCenter enters from the right.
	/// </summary>
	void FromCenterToLeft()
	{
		//animate it
		Hashtable hash = new Hashtable();
		hash.Add("x",-550);
		hash.Add("time",0.3f);
		hash.Add("islocal", true);
		hash.Add("oncomplete", "ResetimgPatternPosition");
		hash.Add("oncompletetarget", gameObject);

		iTween.MoveTo (ImgPattern.gameObject,hash);
	}

	void ResetimgPatternPosition(){
		ImgPattern.gameObject.transform.localPosition=new Vector2(550,ImgPattern.gameObject.transform.localPosition.y);
	}

	/// <summary>
	/// Key 0 always holds 4 and key 1 holds whether the answer is correct. The object must be named
	/// BtnA or BtnB; otherwise key 1 is never added and the lookup below throws
	/// KeyNotFoundException.
	/// </summary>
	public void clickedMatchAnswerBtns(GameObject gameObj){
		if (boolbtnsEnable) {
			boolbtnsEnable = false;
			Dictionary<int,object> DictQuestionDone=new Dictionary<int,object>();

			DictQuestionDone.Add (0, 4);				

			Image Bg = null;
			if (gameObj.name == "BtnA") {
				if(strPatternPrevious==strPatternNow)
				{
					DictQuestionDone.Add(1,true);
				}else
				{
					DictQuestionDone.Add(1,false);
				}
				Bg=BGImageA;
				FromCenterToLeft ();
			}
			if (gameObj.name == "BtnB") {
				if (strPatternPrevious != strPatternNow) {
					DictQuestionDone.Add (1, true);
				} else {
					DictQuestionDone.Add (1, false);
				}
				Bg = BGImageB;
				FromCenterToLeft ();
			}

			AnswerAnimation (gameObj, Bg, (bool)DictQuestionDone[1]);

			// CallEventManager always passes true after 0.5 s. The callback re-enables input and
			// raises questionDone, which arrives after the immediate playGameSound event.
			StartCoroutine(CallEventManager(((bool done) => {
				if (done){
					boolbtnsEnable=true;
					EventManager.TriggerEvent ("questionDone",DictQuestionDone);
				}
			})));

			EventManager.TriggerEvent ("playGameSound", DictQuestionDone);
		}
	}

	private IEnumerator CallEventManager(System.Action<bool> callback)
	{
		yield return new WaitForSeconds (0.5f);
		callback(true);
	}

	/// <summary>
	/// Ticks once a second for four ticks. Ticks 1 to 3 punch the counter graphic. Tick 4, at 4 s,
	/// starts the timer, shrinks the graphic, slides the pattern out, then after 0.4 s reports an
	/// incorrect questionDone and enables input.
	/// </summary>
	IEnumerator GameStartThreeSeconds()
	{
		for (int i = 1; i < 5; i++) {
			yield return new WaitForSeconds (1);

			if (i >= 1 && i <= 3) {
				ThreeSecondsGraphic (i);
			}

			if (i == 4) {
				EventManager.TriggerEvent ("StartTimerFirstTime",null);
				//animate it
				Hashtable hash = new Hashtable();
				hash.Add("scale",new Vector3(0,0,0));
				hash.Add("time",0.2f);
				iTween.ScaleTo (gobj3sec,hash);

				Dictionary<int,object> DictQuestionDone=new Dictionary<int,object>();
				DictQuestionDone.Add (0, 4);				
				DictQuestionDone.Add (1, false);		
				FromCenterToLeft ();

				yield return new WaitForSeconds (0.4f);
				EventManager.TriggerEvent ("questionDone",DictQuestionDone);
				boolbtnsEnable = true;
			}
		}
	}

	void ThreeSecondsGraphic(int i)
	{
		//animate it
		Hashtable hash = new Hashtable();
		hash.Add("amount",new Vector3( 0.5f, 0.7f, 0.0f));
		hash.Add("time",0.7f);
		iTween.PunchScale (gobj3sec,hash);

		// Starting from 3, the shown text becomes 2, then 1, then 0.
		int3Seconds-=1;	
		txtcount3sec.text = int3Seconds.ToString ();
	}

	/// <summary>
	/// Colors the chosen background green or red. A wrong answer shakes the button by 10 units; a
	/// correct one punches its x scale by 0.5.
	/// </summary>
	void AnswerAnimation(GameObject gameObj,Image Bg,bool correct){
		if (correct) {
			Bg.GetComponent<Image> ().color = Constants.ColorGreen;
		} else {
			Bg.GetComponent<Image> ().color = Constants.ColorRed;
		}

		Hashtable hash = new Hashtable();

		if (!correct) {
			hash.Add("amount",new Vector3( 10, 10, 0.0f));
			hash.Add("time",0.4f);
			iTween.ShakePosition (gameObj,hash);
		}else{
			hash.Add("amount",new Vector3( 0.5f, 0, 0.0f));
			hash.Add("time",0.4f);
			iTween.PunchScale (gameObj,hash);
		}
	}

	void NextMatch(){
		SetMatch ();
	}

	/// <summary>
	/// Moves the current pattern into previous before reading the new one. "1" to "3" pick their
	/// sprites, and any other value shows imgp4.
	/// </summary>
	void SetMatch(){

		strPatternPrevious = strPatternNow;
		strPatternNow = DictMatchSet [0].a;

		FromRightToCenter ();
		if (strPatternNow == "1") {
			ImgPattern.sprite = imgp1;
		} else if (strPatternNow == "2") {
			ImgPattern.sprite = imgp2;
		} else if (strPatternNow == "3") {
			ImgPattern.sprite = imgp3;
		} else {
			ImgPattern.sprite = imgp4;
		}
	}


}
