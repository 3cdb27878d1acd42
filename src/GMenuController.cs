using UnityEngine;
using UnityEngine.UI;//Check This Against the Current Sercion of unity
using System.Globalization;//Date Time Converter

public class GMenuController : MonoBehaviour
{

	private Button btnBack;
	public GameObject btnGameObject;

	void Start()
	{
		HelperData.data.Load();
		// Sets an absolute y of -32, so running it again does not move the button further.
		if(!HelperData.data.boolBought){//user has not bought DC pro, so move the tiles down
			btnGameObject.GetComponent<RectTransform>().localPosition=new Vector2(btnGameObject.transform.localPosition.x, -32f);
		}
	}

	void Update()
	{
	}

	void OnEnable()
	{
		EventManager.StartListening("PremiumUnlocked", setupHeaderView);
	}

	void OnDisable()
	{
		EventManager.StopListening("PremiumUnlocked", setupHeaderView);
	}

	/// <summary>
	/// Runs on the PremiumUnlocked event with the same check as Start. When bought, the button is
	/// not moved back.
	/// </summary>
	void setupHeaderView(object nil){
		HelperData.data.Load();
		if(!HelperData.data.boolBought){//user has not bought DC pro, so move the tiles down
			btnGameObject.GetComponent<RectTransform>().localPosition=new Vector2(btnGameObject.transform.localPosition.x, -32f);
		}
	} 

}//end of class
