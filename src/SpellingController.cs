using UnityEngine;using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class SpellingController : MonoBehaviour {

	#region "Publics"
		public Text HintText;		//To display the question spelling
		public GameObject GObjA;	//Gameobject of the button
		public Text TextA;			//The button text
		public Image BGImageA;		//The button colours will change depending on correct or wrong answer
		public GameObject GObjB;	//For button B
		public Text TextB;	
		public Image BGImageB;
	 	public Text TextGameTitle;	//This is the text on top that is Choose the Correct spelling
		
		// Use this for initialization
		void Start () {
			
		}
		
		// Update is called once per frame
		void Update () {   
		}

	#endregion

	#region "intNows"
		private  int      intNowSpelling;   //To loop through dictionary
	#endregion

	#region "Not Publics"

		Dictionary<int, TB_Spelling> DictSpellingSet = new Dictionary<int, TB_Spelling> ();     //Total number of spelling
		Dictionary<int, Text> DictAnsBtns = new Dictionary<int, Text>();	//This is in total 2 buttons with the text it will display
		private string strcorrectBtn = "";			//correct buttons name on inspector
		private bool boolbtnsEnable = true;
						
    #endregion

	#region "Events"
		//These are different events which is where it will loop back to the startgame to restart
		void OnEnable(){
			EventManager.StartListening("startSpellingGame",startGame);
		}

		void OnDisable(){
			EventManager.StopListening("startSpellingGame",startGame);
		}

		//When the game starts, it will show the question, randomize the buttons and start the timer
		void startGame(object obj){			
			TB_Spelling nowSpelling = Constants.nowSpelling;
			DictSpellingSet[0] = nowSpelling;

			BGImageA.GetComponent<Image>().color = Constants.ColorGray;
			BGImageB.GetComponent<Image>().color = Constants.ColorGray;				

			NextSpelling();

			EventManager.TriggerEvent("StartTimerFirstTime", null);

			StartCoroutine(CallEventManager((done) => {
	            if (done){
	              Debug.Log("Enabling");
	              boolbtnsEnable = true;
	            }
	        }));
			
		}

	#endregion

	#region "Buttons"
		//After the button has been clicked it will show the result and submit the answer
		 public void clickedSpellingAnswerBtns(GameObject gameObj){
			if(boolbtnsEnable) {
				boolbtnsEnable = false;
				Dictionary<int, object> DictQuestionDone = new Dictionary<int, object>();     //QuestionDone is the action for this particular question, if you get it correct or not
				DictQuestionDone.Add (0, 3); //0 means action, 3 means spelling game
				
				Image Bg = null;

				if(strcorrectBtn == gameObj.name){		//If correct button name is the game object name
					DictQuestionDone.Add(1, true);
				}else{
					DictQuestionDone.Add(1, false);
				}

				if(gameObj.name == "BtnA"){
					Bg = BGImageA;
				}else{    //If not a it must be B
					Bg = BGImageB;
				}

				//To process if the button clicked is the correct answer or not
				AnswerAnimation(gameObj, Bg, (bool)DictQuestionDone[1]);
				StartCoroutine(CallEventManager((done) => {
		            if (done){
		              Debug.Log("Enabling");
		              boolbtnsEnable = true;
		              EventManager.TriggerEvent("questionDone",DictQuestionDone);
		            }
		        }));
				EventManager.TriggerEvent("playGameSound",DictQuestionDone);

			}

		}
	#endregion

	#region "Methods"

		//To set new question and answers to the buttons, once one set completed
		void NextSpelling(){
			SetSpelling();
		}

		//It will hold the next timing interval until it refresh again
		IEnumerator CallEventManager(System.Action<bool> callback)
	    {
	        yield return new WaitForSeconds(0.85f);
	        callback(true);
	    }


		//On button clicked then it will check if it is the correct answer
	 	void AnswerAnimation(GameObject gameObj, Image Bg, bool correct){
			 if (correct) {
	                Bg.GetComponent<Image>().color = Constants.ColorGreen;
	            }else{
	                Bg.GetComponent<Image>().color = Constants.ColorRed;
	            }
	            Hashtable iTargs = new Hashtable();

	            if (!correct) {
	                iTargs.Add("amount", new Vector3(10f, 10f, 0f));
	                iTargs.Add("time", 0.5f);
	                iTween.ShakePosition(gameObj, iTargs); //Once click wrongly, the button will shake once
	            } else {
	                iTargs.Add("amount", new Vector3(0.5f, 0.0f, 0.0f));
	                iTargs.Add("time", 0.7f);
	                iTween.PunchScale(gameObj, iTargs); //The scale will increase slightly
	            }
		}

		//This is to set the spelling question into the buttons and to randomize which button holds the correct answer
		void SetSpelling() {
			HelperData.data.Load();            //Load in the player information first
			TextGameTitle.text = "Select the correct spelling";      //The question banner text
			string ansStr = "";

			string strans = DictSpellingSet[intNowSpelling].ans;
			switch (strans) {     //a or b which is the right one
			    case "A":
			       ansStr = DictSpellingSet[intNowSpelling].a;
			        break;
			    case "B":
			        ansStr = DictSpellingSet[intNowSpelling].b;
			        break;
			    default:
			        print("Incorrect intelligence level.");
			        break;
			}	

			DictAnsBtns.Clear();
			DictAnsBtns.Add(0, TextA);              //As we already know the name of the button which is TextA and TextB, we can call it.
			DictAnsBtns.Add(1, TextB);			
			for (int t = 0; t < DictAnsBtns.Count; t++) {
			    Text tmp = DictAnsBtns[t];
			    int r = Random.Range(t, DictAnsBtns.Count);
			    DictAnsBtns[t] = DictAnsBtns[r];
			    DictAnsBtns[r] = tmp;              //Randomise the 2 buttons, so everytime you click correct answer will randomized 
			}

			DictAnsBtns[0].GetComponent<Text>().text = DictSpellingSet[intNowSpelling].a.ToString();
			DictAnsBtns[1].GetComponent<Text>().text = DictSpellingSet[intNowSpelling].b.ToString();

			if (ansStr == DictSpellingSet[intNowSpelling].a.ToString()) {
			    strcorrectBtn = DictAnsBtns[0].name;          //If the button A is the correct answer, retrieve the button name

			} else {
			    strcorrectBtn = DictAnsBtns[1].name;          //Else B
			}

		}
	#endregion
}
