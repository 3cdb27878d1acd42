/*
 * Shows a row of up to five answer squares in the header. setAnswerSquaresWith has to run first:
 * it resets all five squares to gray, records how many are in use, and chooses which squares and
 * filler squares are visible. Each animateAnswerSquare call then turns the next square green or
 * red with a punch-scale bounce, and calls past the recorded count do nothing.
 */
using UnityEngine;
using UnityEngine.UI;//Check This Against the Current Sercion of unity
using System.Collections;

public class HeaderController : MonoBehaviour
{

		[SerializeField]
	public Text textscore;

		[SerializeField]
	public Text textlevel;

	[SerializeField]
	public GameObject squarefake1;

	[SerializeField]
	public GameObject squarefake2;

	[SerializeField]
	public GameObject square1;

	[SerializeField]
	public GameObject square2;

	[SerializeField]
	public GameObject square3;

	[SerializeField]
	public GameObject square4;

	[SerializeField]
	public GameObject square5;

	[SerializeField]
	public GameObject squarefake3;

	[SerializeField]
	public GameObject squarefake4;

	/// <summary>
	/// The 1-based index of the square the next answer will color, reset to 1 by setStart.
	/// </summary>
	private int nextSquare;
	private int numberofSqures;
	void Start()
	{
		
	}

	void Update()
	{
	}



	void setStart() {
		nextSquare = 1;
		square1.GetComponent<Image>().color = Constants.ColorGray;
		square2.GetComponent<Image>().color = Constants.ColorGray;
		square3.GetComponent<Image>().color = Constants.ColorGray;
		square4.GetComponent<Image>().color = Constants.ColorGray;
		square5.GetComponent<Image>().color = Constants.ColorGray;
	}

	public void DoPulse( GameObject gameobject, bool correct)
	{
		Hashtable args = new Hashtable();
		// Punch-scales by (1, 2.15, 0) over 2 seconds, while the color below is set at once.
		args.Add("amount", new Vector3(1,2.15F,0));
		args.Add("time", 2F);
		iTween.PunchScale (gameobject, args);

		if(correct){

			gameobject.GetComponent<Image>().color = Constants.ColorGreen;

		}else{

			gameobject.GetComponent<Image>().color = Constants.ColorRed;

		}
	}

	public void animateAnswerSquare(bool correct) {

		// Before setAnswerSquaresWith runs, both counters are 0, so a first call passes this
		// check, falls to the default case and pulses square1; later calls return here.
		if(nextSquare > numberofSqures){//do nothing
			return;
		}

		GameObject square;

		switch(nextSquare){
		case 1:
			square = square1;
			break;
		case 2:
			square = square2;
			break;
		case 3:
			square = square3;
			break;
		case 4:
			square = square4;
			break;
		case 5:
			square = square5;
			break;			
		default:
			square = square1;
			break;
		}

		nextSquare++;
		DoPulse(square, correct);
	}

	public void setAnswerSquaresWith(int noSqures) {
		setStart();
		numberofSqures = noSqures;
		switch(noSqures){
		// Case 1 leaves the four filler squares as they were, cases 2 to 4 show all of them, and
		// case 5 hides the middle two.
		case 1:
			square1.gameObject.SetActive(true);
			square2.gameObject.SetActive(false);
			square3.gameObject.SetActive(false);
			square4.gameObject.SetActive(false);
			square5.gameObject.SetActive(false);

			break;
		case 2:
			square1.gameObject.SetActive(true);
			square2.gameObject.SetActive(true);
			square3.gameObject.SetActive(false);
			square4.gameObject.SetActive(false);
			square5.gameObject.SetActive(false);
			squarefake1.gameObject.SetActive(true);
			squarefake2.gameObject.SetActive(true);
			squarefake3.gameObject.SetActive(true);
			squarefake4.gameObject.SetActive(true);

			break;
		case 3:
			square1.gameObject.SetActive(true);
			square2.gameObject.SetActive(true);
			square3.gameObject.SetActive(true);
			square4.gameObject.SetActive(false);
			square5.gameObject.SetActive(false);
			squarefake1.gameObject.SetActive(true);
			squarefake2.gameObject.SetActive(true);
			squarefake3.gameObject.SetActive(true);
			squarefake4.gameObject.SetActive(true);
			break;
		case 4:
			square1.gameObject.SetActive(true);
			square2.gameObject.SetActive(true);
			square3.gameObject.SetActive(true);
			square4.gameObject.SetActive(true);
			square5.gameObject.SetActive(false);
			squarefake1.gameObject.SetActive(true);
			squarefake2.gameObject.SetActive(true);
			squarefake3.gameObject.SetActive(true);
			squarefake4.gameObject.SetActive(true);
			break;
		case 5:
			square1.gameObject.SetActive(true);
			square2.gameObject.SetActive(true);
			square3.gameObject.SetActive(true);
			square4.gameObject.SetActive(true);
			square5.gameObject.SetActive(true);
			squarefake1.gameObject.SetActive(true);
			squarefake2.gameObject.SetActive(false);
			squarefake3.gameObject.SetActive(false);
			squarefake4.gameObject.SetActive(true);
			break;			
		// Any other count, such as 0 or 7, shows the five-square layout but keeps the given count.
		// With 0 nothing ever pulses, and with 7 the sixth and seventh answers fall to the default
		// case and pulse square1 again.
		default:
			print("Incorrect intelligence level.");
			square1.gameObject.SetActive(true);
			square2.gameObject.SetActive(true);
			square3.gameObject.SetActive(true);
			square4.gameObject.SetActive(true);
			square5.gameObject.SetActive(true);
			squarefake1.gameObject.SetActive(true);
			squarefake2.gameObject.SetActive(false);
			squarefake3.gameObject.SetActive(false);
			squarefake4.gameObject.SetActive(true);
			break;
			
		}
	}

}
