/*
 * Shows the premium view in its bought state: when HelperData reports a purchase, it hides the
 * offer images and both buttons and shows the premium text. It checks at Start and again on each
 * PremiumUnlocked event.
 */
using UnityEngine;
using UnityEngine.UI;

public class PremiumPopUpView : MonoBehaviour {

	public Image img50,imgoffertext;
	public Button btnBuy,btnOff;
	public Text textUsingPremium;
	// Use this for initialization
	void Start () {
		PremiumUnlockedCheck (null);
	}

	// Update is called once per frame
	void Update () {

	}

	void OnEnable()
	{
		EventManager.StartListening ("PremiumUnlocked", PremiumUnlockedCheck);
	}

	void OnDisable()
	{
		EventManager.StopListening ("PremiumUnlocked", PremiumUnlockedCheck);
	}

	void PremiumUnlockedCheck(object nil)
	{
		HelperData.data.Load ();
		// The not-bought branch only hides the premium text and leaves the offer controls as the
		// scene set them.
		if (HelperData.data.boolBought) {
			img50.gameObject.SetActive (false);
			imgoffertext.gameObject.SetActive (false);
			btnBuy.gameObject.SetActive (false);
			btnOff.gameObject.SetActive (false);
			textUsingPremium.gameObject.SetActive (true);
		} else {
			textUsingPremium.gameObject.SetActive (false);
		}
	}
}
