using UnityEngine;
using UnityEngine.UI;//Check This Against the Current Sercion of unity
using System.Globalization;//Date Time Converter

/// <summary>
/// Header bar showing level, question number, countdown and level progress. For users without the
/// premium purchase it is pushed down from where it starts.
/// </summary>
public class BTHeaderController : MonoBehaviour
{
	[SerializeField]
	public Text textscore;
	[SerializeField]
	public Text textlevel;
	[SerializeField]
	public Text textNowQNumber;
	[SerializeField]
	public Image imgLoading;
	[SerializeField]
	public Text textRemaing;
	[SerializeField]
	public GameObject TimerView;
	[SerializeField]
	public Image imgLevelBar;
	[SerializeField]
	public GameObject HeaderView;

	private float fltOriginalY;
	private float fltGoToY;

	void Start()
	{
		// Taken before the first shift, so every later shift is measured from the start position
		// and repeated calls do not add up.
		fltOriginalY = HeaderView.transform.position.y;//save this value for later
		setupHeaderView(null);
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

	[SerializeField]
	public Canvas canvas;

	public void TimerBarCountdown(float fltRemaining){
		imgLoading.fillAmount = fltRemaining;
	}

	public void TimerTextCountdown(string strRemaining){
		textRemaing.text = strRemaining;
	}

	public void LevelBar(float fltRemaining){
		imgLevelBar.fillAmount = fltRemaining;
	}

	public void ViewTimerShow(bool TimerShow){
		TimerView.SetActive(TimerShow);
	}

	void setupHeaderView(object nil){
		HelperData.data.Load();
		if(!HelperData.data.boolBought){//user has not bought DC pro, so move the tiles down
			float fltScale = canvas.scaleFactor;//get the game scale first

			RectTransform rt = (RectTransform)HeaderView.transform;
			float fltHeight = rt.rect.height;

			// Example: height 160 at scale 1.5 is 240 pixels, over 200, so the shift is 160/1.15,
			// about 139, instead of 80.
			fltGoToY = fltOriginalY - (fltHeight/2);
			if((fltHeight * fltScale) > 200){//check for pixibly images only 
				fltGoToY = fltOriginalY - (fltHeight/1.15f);
			}

			HeaderView.transform.position = new Vector2(HeaderView.transform.position.x, fltGoToY);
		}
	} 

}//end of class
