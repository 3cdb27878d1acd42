/*
 * Runs one round of mini-games. On Start it reads the saved game type and level, loads that type's
 * items from the database, merges them into one numbered set, shuffles and trims it, and shows the
 * first item on its panel. Panels report back through the questionDone event, which adds to the
 * score and usually fades the panel out before NextGame shows the next item. A countdown in Update
 * reports an item as wrong when time runs out. After the last item the score is saved and this
 * object fades out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GameController : MonoBehaviour
{
	
	public GameObject Panel_Header;//find the header panel 
	public GameObject Panel_Anagram;//find the panel Anagram Game panal
	public GameObject Panel_Quiz;//find the panel quiz Game panal
	public GameObject Panel_Spelling;//find the panel spelling Game panal
	public GameObject Panel_Match;//find the panel match Game panal
	private AudioSource audioSouce;
	private BTHeaderController btheadercontrol;
	private int intNowGame;
	private int intpianoSounds = 1;

	/// <summary>
	/// Holds the round's items under keys 0 to Count-1, while DictTypes uses the same keys for a
	/// type code (1 quiz, 2 anagram, 3 spelling, 4 match), so the two must always change together.
	/// </summary>
	public Dictionary<int,object> 
	DictGamesHolder = new Dictionary<int,object>();
	private Dictionary<int,int> 
	DictTypes = new Dictionary<int,int>();
	//Timer
	private float timeLeft;//timer
	private bool timerStop = true;
	private float minutes;
	private float seconds;
	private float totalSeconds;
	private bool boolTriggerDoneTime = false;

	private int score;
	private int intNowLevel;

	void Awake() {
		Input.multiTouchEnabled = false;
	}

	void Start() {
		btheadercontrol = Panel_Header.GetComponent<BTHeaderController>();	
		HelperData.data.Load();
		HelperData.data.intToScreenLevelNo = 2;//back this is the screen to to
		HelperData.data.Save();

		Panel_Quiz.gameObject.SetActive(false);
		Panel_Anagram.gameObject.SetActive(false);
		Panel_Spelling.gameObject.SetActive(false);
		Panel_Match.gameObject.SetActive(false);
		audioSouce = GetComponent<AudioSource>();
		score = 0;
		AllGamesDataSetup();


	}

	void Update() {

		if (Input.GetKeyDown(KeyCode.Escape) ) {
			
			SceneManager.LoadScene("SceneMain");

		}
		if(timerStop)
			return;
		timeLeft -= Time.deltaTime;
		// Example: timeLeft 75.4 gives minutes 1 and seconds 15.4. The clamp to 59 keeps a value
		// like 59.7 from showing as 60 once formatted with two digits.
		minutes = Mathf.Floor(timeLeft / 60);
		seconds = timeLeft % 60;
		if(seconds > 59)
			seconds = 59;
		// minutes goes negative only after timeLeft drops below zero, which stops the countdown;
		// the progress below is still computed in this frame.
		if(minutes < 0){
			timerStop = true;
			minutes = 0;
			seconds = 0;
		}

		float fprogress;

		// Progress runs from 0 on a full clock to 1 at zero: with totalSeconds 30 and timeLeft 12,
		// 1 - 12/30 = 0.6.
		fprogress = 1.0f / totalSeconds;
		fprogress *= timeLeft;
		fprogress = 1 - fprogress;

		btheadercontrol.TimerBarCountdown(fprogress);

		// Truncating to int gives 1 once progress reaches 1, meaning the time is used up; the flag
		// blocks repeat calls until gameDone resets it.
		if(!boolTriggerDoneTime && (int)fprogress == 1){
			boolTriggerDoneTime = true;
			gameDone();
		}
	}

	void gameDone(){

		//check if game is allready done 
		if(Constants.intGameType(HelperData.data.strNowGameTypeSaved) != 4){
			HelperData.data.Load();
			// Time ran out on a non-match item, so it is reported through questionDone as a wrong
			// answer, which moves on to the next item, and the clock restarts. A match item
			// running out of time ends the whole round instead.
			var questionDone =new Dictionary<int,object>();
			questionDone.Add(0,Constants.intGameType(HelperData.data.strNowGameTypeSaved));
			questionDone.Add(1,false);

			EventManager.TriggerEvent ("questionDone", questionDone);
			StartTimer(totalSeconds);
			boolTriggerDoneTime = false;
		}else{
			SaveScore();
			animateHidePanel(0, (done) => {return; });
		}
	}

	void OnEnable() {
		EventManager.StartListening("questionDone", questionDone);
		EventManager.StartListening("playGameSound", playGameSound);
		EventManager.StartListening("playPianoSounds", playPianoSounds);
		EventManager.StartListening("StartTimerFirstTime", StartTimerFirstTime);

	}

	void OnDisable() {
		EventManager.StopListening("questionDone", questionDone);
		EventManager.StopListening("playGameSound", playGameSound);
		EventManager.StopListening("playPianoSounds", playPianoSounds);
		EventManager.StopListening("StartTimerFirstTime", StartTimerFirstTime);
	}

	void AllGamesDataSetup(){

		// Only the list for the saved game type gets filled; the other three stay empty, so the
		// merge loops below add just that type.
		Dictionary<int,TB_Match> DMatch = new Dictionary<int,TB_Match>();
		Dictionary<int,TB_Anagram> DAnagram = new Dictionary<int,TB_Anagram>();
		Dictionary<int,TB_Quiz> DQuiz = new Dictionary<int,TB_Quiz>();
		Dictionary<int,TB_Spelling> DSpelling = new Dictionary<int,TB_Spelling>();

		//Setup	

		HelperData.data.Load(); 
		Debug.Log("========Level: " + HelperData.data.intLevels);
		intNowLevel = HelperData.data.intLevels; 

		btheadercontrol.textlevel.text = "Level: " + intNowLevel.ToString();

		DataService ds = new DataService (Constants.DbName());


		switch(HelperData.data.strNowGameTypeSaved) {
		case "BtnMatch":
			var matchs = ds.GetMatchSet().ToArray();
			for(int i = 0; i < matchs.Length; i++){
				DMatch[i] =matchs[i];
			}
			btheadercontrol.textlevel.color = Constants.ColorWhite;
			btheadercontrol.textNowQNumber.color = Constants.ColorWhite;
			break;
		case "BtnTwister":
			
			var spellings = ds.GetSpellingSets(intNowLevel).ToArray();
			for(int i = 0; i < spellings.Length; i++){
				DSpelling[i] =spellings[i];
			}
			
			break;
		case "BtnAmuser":
			var anags = ds.GetAnagrams(intNowLevel).ToArray();
			for(int i = 0; i < anags.Length; i++){
				DAnagram[i] =anags[i];
			}
			
			break;
		case "BtnAmuserPhoto":

			var anagsp = ds.GetAnagramsPhoto(intNowLevel).ToArray();
			for(int i = 0; i < anagsp.Length; i++){
				DAnagram[i] =anagsp[i];
			}
			
			
			break;
		case "BtnTeaser":
			var quizzes = ds.GetQuizzes(intNowLevel).ToArray();
			
			for(int i = 0; i < quizzes.Length; i++){
				DQuiz[i] =quizzes[i];
			}
			
			break;
		default:
			print("Incorrect intelligence level.");
			break;
		}




		// Each merge loop appends its items after those already merged, which keeps keys at 0 to
		// Count-1. totalSeconds ends as the value of the last type that had items, and stays
		// unchanged if none were loaded.
		for(int i = 0;i<DQuiz.Count;i++){
			DictGamesHolder.Add(i,DQuiz[i]);
			DictTypes.Add(i,1);
			totalSeconds = 30;
		}

		int intGameTotal = DictGamesHolder.Count;

		for(int i = 0;i<DAnagram.Count;i++){
			int j = i + intGameTotal;
			DictGamesHolder.Add(j,DAnagram[i]);
			DictTypes.Add(j,2);
			totalSeconds = 60;
		}

		intGameTotal = DictGamesHolder.Count;

		for(int i = 0;i<DSpelling.Count;i++){
			int j = i + intGameTotal;
			DictGamesHolder.Add(j,DSpelling[i]);
			DictTypes.Add(j,3);
			totalSeconds = 5;
		}

		intGameTotal = DictGamesHolder.Count;

		for(int i = 0;i<DMatch.Count;i++){
			int j = i + intGameTotal;
			DictGamesHolder.Add(j,DMatch[i]);
			DictTypes.Add(j,4);
			totalSeconds = 25;
		}

		//Shuffle the games

		for(int i = 0; i < DictGamesHolder.Count; i++){
			// Fisher-Yates shuffle: slot i swaps with a random slot from i to the end (the int
			// version of Random.Range excludes the maximum), and the type code moves with its
			// item.
			object temp = DictGamesHolder[i];	
			int randomIndex = Random.Range(i, DictGamesHolder.Count);
			DictGamesHolder[i] = DictGamesHolder[randomIndex];	
			DictGamesHolder[randomIndex] = temp;

			int temp1 = DictTypes[i];	
			DictTypes[i] = DictTypes[randomIndex];	
			DictTypes[randomIndex] = temp1;
		}


		//Now shorten for number of questions

		int intGamesCount = DictGamesHolder.Count;

		for(int i = 0; i < intGamesCount;i++){
		
			// Keys above the question count are removed, so keys 0 through that count remain: with
			// a count of 10 and 25 items, 11 stay. Removing from the top keeps the remaining keys
			// contiguous for NextGame.
			if(i > Constants.intNumberOfQuestions(HelperData.data.strNowGameTypeSaved)){
				DictGamesHolder.Remove(i);
				DictTypes.Remove(i);
			}
		}

		Debug.Log("DictGamesHolder: " + DictGamesHolder.Count);

		// This shows the first item; the countdown starts only when the StartTimerFirstTime event
		// arrives or gameDone restarts it.
		NextGame();
	}

	void StartTimerFirstTime(object value) {
		StartTimer(totalSeconds);
	}

	void questionDone(object value) {

		//get the data 
		var dict = value as Dictionary<int,object>;
		//get score here to save in the scores
		int intGameType = (int)dict[0];
		// The payload is a dictionary with the type code at key 0 and whether the answer was right
		// at key 1.
		bool boolCorrect = (bool)dict[1];

		if(boolCorrect){
			score = Constants.FixedScoreForQuestion(intGameType) + score;
		}

		// Match items go straight to the next item with no fade, so the match panel stays active.
		// Other types fade their panel out and continue only when the fade reports done.
		if(intGameType != 4) {
			animateHidePanel(intGameType, (done) => {
				if(done) {
					NextGame();
				}
			});
		} else {
			NextGame();
		}


	}

	void NextGame() {


		// intNowGame is the index of the item about to be shown, so the label counts from 1 and
		// the bar shows finished items: with 10 items, the third gives "3 of 10" and 0.2.
		btheadercontrol.textNowQNumber.text = (intNowGame + 1) + " of " + DictGamesHolder.Count;

		float progress = intNowGame/ (float)DictGamesHolder.Count;
		btheadercontrol.LevelBar(progress);

		if(intNowGame < DictGamesHolder.Count){
			//show the next game.
			if(DictTypes[intNowGame] == 1){
				
				Constants.nowQuiz = DictGamesHolder[intNowGame] as TB_Quiz;
				animateShowPanel(1);
			} 
			if(DictTypes[intNowGame] == 2){
				
				Constants.nowAnag = DictGamesHolder[intNowGame] as TB_Anagram;
				animateShowPanel(2);
			} 
			if(DictTypes[intNowGame] == 3){

				Constants.nowSpelling = DictGamesHolder[intNowGame] as TB_Spelling;
				animateShowPanel(3);
			} 
			if(DictTypes[intNowGame] == 4){
				
				Constants.nowMatch = DictGamesHolder[intNowGame] as TB_Match;
				animateShowPanel(4);
			} 
			if(DictTypes[intNowGame] == 5){
				
				Constants.nowAnag = DictGamesHolder[intNowGame] as TB_Anagram;
				animateShowPanel(2);
			} 
			// The index advances only after the panel is shown, so the next call picks the
			// following key.
			intNowGame++;
		}else{
			Debug.Log("Done From NEXT");
			SaveScore();
			animateHidePanel(0, (done) => {return; });
		}
	}

	void SaveScore() {
		DataService ds = new DataService (Constants.DbName());
		// The stored best for this type and level goes into HelperData as the previous score, next
		// to this round's score, whether or not it is beaten.
		int intReturn = ds.GetScore(Constants.strNowGameType(),intNowLevel);
		HelperData.data.Load();

		HelperData.data.intTempPreviousScore = intReturn;
		HelperData.data.intTempNowScore = score;
		HelperData.data.Save();

		bool boolUnlock = false;

		// Only a strictly higher score is written, and the level is unlocked only when that new
		// score also reaches the unlock threshold.
		if(score > intReturn){
			ds.UpdateScore(Constants.strNowGameType(),intNowLevel,score);

			if(score >= Constants.intUnlockScore()){
				ds.UpdateUnlock(Constants.strNowGameType(),intNowLevel,1);
				boolUnlock = true;
			}
		}


		Debug.Log ("***  SAVE GAME ***"
				+ System.Environment.NewLine + "game Type: " + Constants.strNowGameType() + " " + Constants.intGameType(HelperData.data.strNowGameTypeSaved) + System.Environment.NewLine + "Level: " + intNowLevel + System.Environment.NewLine + "Score: " + score + System.Environment.NewLine + "Previous Score: " + intReturn 
				+ System.Environment.NewLine + "Unlock Level: " + boolUnlock);

	}

	public void exitGames() {

		HelperData.data.intToScreenLevelNo = 3;//needed here temp
		HelperData.data.Save();
		SceneManager.LoadScene("SceneMain");

	}

	/*
	 * Animate the panels with fade out
	 */

	void animateHidePanel(int intGameType, System.Action<bool> callback) {
		StartCoroutine(doFadeOut(getNowPanel(intGameType), (done) => {
			if(done) {
				callback(true);
			}
		}));
	}

	IEnumerator doFadeOut(GameObject obj, System.Action<bool> callback) {

		CanvasGroup cg = obj.gameObject.GetComponent<CanvasGroup>();
		while (cg.alpha > 0) {
			// Alpha drops by deltaTime/0.25 each frame; at 60 frames a second that is about 0.067,
			// so the fade from 1 to 0 takes about 15 frames.
			cg.alpha -= Time.deltaTime / 0.25f; //this makes the fade 0.25 seconds long
			yield return null;
		}

		// Only an object named Panel_Main loads the result scene; any other panel is just
		// deactivated, with its alpha left at or below 0 for the next fade-in.
		if(obj.gameObject.name == "Panel_Main"){
			HelperData.data.boolMainScore = false;
			HelperData.data.Save();
			SceneManager.LoadScene("SceneResult");//back this is the screen to to
		}else{
			obj.gameObject.SetActive(false);
		}

		yield return null;
		callback(true);
	}

	/*
	 * End of Animate the panels with fade in
	 */

	/*
	 * Animate the panels with fade in
	 */
	void animateShowPanel(int intGameType) {

		getNowPanel(intGameType).gameObject.SetActive(true);
		switch(intGameType) {
		case 1:
			EventManager.TriggerEvent("startQuizGame", 0);
			break;
		case 2:
			EventManager.TriggerEvent("startAnagramGame", 0);
			break;
		case 3:
			EventManager.TriggerEvent("startSpellingGame", 0);
			break;
		case 4:
			EventManager.TriggerEvent("startMatchGame", 0);
			break;
		default:
			print("Incorrect intelligence level.");
			break;

		}
		StartCoroutine("doFadeIn", getNowPanel(intGameType));

	}


	IEnumerator doFadeIn(GameObject obj) {


		CanvasGroup cg = obj.gameObject.GetComponent<CanvasGroup>();
		while (cg.alpha < 1) {
			cg.alpha += Time.deltaTime / 0.25f; //this makes the fade 0.25 seconds long
			yield return null;
		}

		obj.gameObject.SetActive(true);
		
		yield return null;

	}
	/*
	 * End Animate the panels with fade
	 */


	/*timerBar
	 * Timer paths...
	 */

	IEnumerator updateCoroutine()
	{
		// Refreshes the clock text five times a second while the timer runs: minutes 1 and seconds
		// 5.3 show as 1:05.
		while(!timerStop)
		{
			string stringTimeLeft =  string.Format("{0:0}:{1:00}", minutes, seconds);
			btheadercontrol.TimerTextCountdown(stringTimeLeft);
			yield return new WaitForSeconds(.2f);
		}
	}

	void StartTimer(float from)//in Seconds
	{
		// With the timer setting off, the countdown never starts and the timer view is hidden
		// instead.
		if(HelperData.data.boolTimer){
			timerStop = false;
			timeLeft = from;


			StartCoroutine(updateCoroutine());
		}else{
			btheadercontrol.ViewTimerShow(HelperData.data.boolTimer);
		}
	}

	void playGameSound(object value) {

		if(HelperData.data.boolSounds) {

			string strAsset = "";
			AudioClip audioClip;
			Dictionary<int,object> dict = value as Dictionary<int,object>;

			// Chooses SoundCorrect or SoundWrong from the bool at key 1, and loads the clip from
			// Resources on every call.
			if((bool)dict[1]){
				strAsset = "SoundCorrect";
			}else{
				strAsset = "SoundWrong";
			}

			var asset = "Sounds/GameAudios/" + strAsset;
			audioClip = Resources.Load(asset, typeof(AudioClip)) as AudioClip;
			audioSouce.clip = audioClip;

			audioSouce.Play();
		}

	}

	void playPianoSounds(object value) {
		HelperData.data.Load();
		if(HelperData.data.boolSounds) {
			//play some piano sounds
			string strAsset = 1.ToString();
			Dictionary<int,object> dict = value as Dictionary<int,object>;

			bool boolCorrect = false;
			// Unlike playGameSound, this payload marks a right answer with the int 1 at key 0.
			if((int)dict[0] == 1){
				boolCorrect = true;
			}

			// A right answer plays the current note and then steps up; a wrong answer steps down
			// and then plays, wrapping within 1 to 10. Counter 10 with a right answer plays
			// piano10 and resets to 1; counter 1 with a wrong answer moves to 10 and plays
			// piano10.
			if(boolCorrect){
				if(intpianoSounds < 10){
					strAsset = intpianoSounds.ToString();
					intpianoSounds += 1;
				}else{
					strAsset = intpianoSounds.ToString();
					intpianoSounds = 1;
				}  
			}else{
				if(intpianoSounds > 1){
					intpianoSounds -= 1;
					strAsset = intpianoSounds.ToString();
				}else{
					intpianoSounds = 10;
					strAsset = intpianoSounds.ToString();
				}  
			}

			var asset = "Sounds/GameAudios/piano" + strAsset;
			AudioClip audioClip = Resources.Load(asset, typeof(AudioClip)) as AudioClip;
			audioSouce.clip = audioClip;

			audioSouce.Play();
		}
	}

	GameObject getNowPanel(int intGameType) {

		// Code 0 means this controller's own object; an unknown code prints a message and falls
		// back to Panel_Quiz.
		GameObject panel = Panel_Quiz;
		switch(intGameType) {
		case 0:
			panel = this.gameObject;
			break;
		case 1:
			panel = Panel_Quiz;
			break;
		case 2:
			panel = Panel_Anagram;
			break;
		case 3:
			panel = Panel_Spelling;
			break;
		case 4:
			panel = Panel_Match;
			break;
		default:
			print("Incorrect intelligence level.");
			break;

		}

		return panel;
	}

}//end of class
