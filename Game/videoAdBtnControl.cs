/*
 * Enforces a 300-second cooldown on a video ad button. The time of last use is saved in
 * PlayerPrefs under a key chosen by the condition type, so each type cools down on its own and the
 * cooldown survives restarts. While the countdown is visible, Update re-checks once per second,
 * greying and disabling the button and drawing the remaining mm:ss with four digit sprites until
 * the interval has passed. A press only raises ShowVideoAdBtnEvent; the cooldown starts when
 * OpenAndStoreCdTime is called.
 */
using UnityEngine;

public class videoAdBtnControl : MonoBehaviour {

	// 频率 （秒）
	private static int CdIntervalTime = 300;
	public GameObject freeGetLabelObj, cdTimePartObj, videoSignObj;
	public GameObject[] timeNumsArr;
	
	private VideoAdBtnShowConditionEnumType theConditionType;
	private float lastTime;
	private float updateTime = 1.0f;
	
	public bool hasInit;
	
	public delegate void ShowVideoAdBtnHandleEvent(VideoAdBtnShowConditionEnumType conditionType);
	public event ShowVideoAdBtnHandleEvent ShowVideoAdBtnEvent;
	
	/// <summary>
	/// Runs only after InitSelf and only while the countdown is shown. Once UpdateCdTimePart hides
	/// the countdown, checks stop until OpenAndStoreCdTime shows it again.
	/// </summary>
	void Update () {
		if (hasInit) {
			if (Time.time - lastTime >= updateTime) {
				if (cdTimePartObj.activeSelf) {
					lastTime = Time.time;
					UpdateCdTimePart();
				}
			}
		}
	}
	
	/// <summary>
	/// Only the first call counts. The condition type must be set before UpdateCdTimePart because
	/// it picks the PlayerPrefs key.
	/// </summary>
	public void InitSelf(VideoAdBtnShowConditionEnumType conditionEnumType_showVideoAdBtn) {
		if (hasInit) {
			return;
		}
		theConditionType = conditionEnumType_showVideoAdBtn;
		UpdateCdTimePart();
		hasInit = true;

		lastTime = Time.time;
	}
	
	/// <summary>
	/// Saves the current local time as year,month,day,hour,minute,second and shows the full
	/// countdown right away, which is 300 s drawn as 05:00.
	/// </summary>
	public void OpenAndStoreCdTime() {
		System.DateTime currDateTime = System.DateTime.Now; 
		string currDateTime_string = currDateTime.Year + "," + currDateTime.Month + "," + currDateTime.Day + "," + currDateTime.Hour + "," + currDateTime.Minute + "," + currDateTime.Second;
		string theName_storeLastShowTime = GetStoreLastShowVideoAdTimeName();
		PlayerPrefs.SetString(theName_storeLastShowTime, currDateTime_string);

		lastTime = Time.time;

		cdTimePartObj.SetActive(true);
		ShowTimeForCdRecover();
	}
	
	/// <summary>
	/// Splits the remaining seconds into minute tens, minute units, second tens and second units.
	/// For example, 185 gives 0, 3, 0, 5, drawn as 03:05 with sprites num02_n0, num02_n3, num02_n0
	/// and num02_n5. Expects between 0 and 300 seconds remaining.
	/// </summary>
	void ShowTimeForCdRecover() {
		int int_remainderTime = CdIntervalTime - (int)GetSecondsForCdTime();
		int figNum02 = int_remainderTime / 60 / 10;
		int figNum04 = (int_remainderTime / 60) % 10;
		int figNum09 = (int_remainderTime - (figNum02 * 10 + figNum04) * 60) / 10;
		int figNum11 = int_remainderTime - (figNum02 * 10 + figNum04) * 60 - figNum09 * 10;
		string spt_name_Num02 = "num02_n"+figNum02;
		string spt_name_Num04 =  "num02_n"+figNum04;
		string spt_name_Num09 =  "num02_n"+figNum09;
		string spt_name_Num11 = "num02_n"+figNum11;
		timeNumsArr[0].GetComponent<tk2dSprite>().spriteId = timeNumsArr[0].GetComponent<tk2dSprite>().GetSpriteIdByName(spt_name_Num02);
		timeNumsArr[1].GetComponent<tk2dSprite>().spriteId = timeNumsArr[1].GetComponent<tk2dSprite>().GetSpriteIdByName(spt_name_Num04);
		timeNumsArr[2].GetComponent<tk2dSprite>().spriteId = timeNumsArr[2].GetComponent<tk2dSprite>().GetSpriteIdByName(spt_name_Num09);
		timeNumsArr[3].GetComponent<tk2dSprite>().spriteId = timeNumsArr[3].GetComponent<tk2dSprite>().GetSpriteIdByName(spt_name_Num11);
	}
	
	/// <summary>
	/// The first use seeds the key with a time 600 s in the past, so the first check finds the
	/// cooldown already over. Returns the seconds since the stored time, which is negative if the
	/// clock was set back.
	/// </summary>
	double GetSecondsForCdTime()
	{
		double tempDopubleValue = 0;
		string theName_storeLastShowTime = GetStoreLastShowVideoAdTimeName();
		if (!PlayerPrefs.HasKey(theName_storeLastShowTime))
		{
			System.DateTime currDateTime = System.DateTime.Now.AddSeconds(-2 * CdIntervalTime); 
			string currDateTime_string = currDateTime.Year + "," + currDateTime.Month + "," + currDateTime.Day + "," + currDateTime.Hour + "," + currDateTime.Minute + "," + currDateTime.Second;
			PlayerPrefs.SetString(theName_storeLastShowTime, currDateTime_string);
		}

		string[] theDateTime_stringArr = PlayerPrefs.GetString(theName_storeLastShowTime).Split(',');
		System.DateTime storedDateTime = new System.DateTime(int.Parse(theDateTime_stringArr[0]), int.Parse(theDateTime_stringArr[1]), int.Parse(theDateTime_stringArr[2]), int.Parse(theDateTime_stringArr[3]), int.Parse(theDateTime_stringArr[4]), int.Parse(theDateTime_stringArr[5]));

		System.TimeSpan currTimeSpan = System.DateTime.Now - storedDateTime;
		tempDopubleValue = currTimeSpan.TotalSeconds;
		return tempDopubleValue;
	}
	
	string GetStoreLastShowVideoAdTimeName() {
		string tempString = "";
		if (theConditionType == VideoAdBtnShowConditionEnumType.InMap) {
			tempString = "lastTapShowVideoAdTime_inMap_dx";
		}
		else if (theConditionType == VideoAdBtnShowConditionEnumType.InShop_ios_getGem) {
			tempString = "lastTapShowVideoAdTime_inShopGetGem_dx";
		}
		else if (theConditionType == VideoAdBtnShowConditionEnumType.InShop_ios_getPower) {
			tempString = "lastTapShowVideoAdTime_inShopGetPower_dx";
		}
		else if (theConditionType == VideoAdBtnShowConditionEnumType.InShop_ios_getYf) {
			tempString = "lastTapShowVideoAdTime_inShopGetYf_dx";
		}
		return tempString;
	}
	
	/// <summary>
	/// The local here holds elapsed seconds. Below 0 or above 300 the button is live; otherwise it
	/// is disabled and grey, so 120 s elapsed shows 03:00 left. Exactly 300 still counts as cooling
	/// down and shows 00:00.
	/// </summary>
	void UpdateCdTimePart() {
		int int_remainderTime = (int)GetSecondsForCdTime();
		
		if (int_remainderTime < 0 || int_remainderTime > CdIntervalTime)
		{
			gameObject.GetComponent<tk2dButton>().enabled = true;
			videoSignObj.GetComponent<tk2dSprite>().color = Color.white;
			freeGetLabelObj.SetActive(true);
			cdTimePartObj.SetActive(false);
		} else
		{
			gameObject.GetComponent<tk2dButton>().enabled = false;
			videoSignObj.GetComponent<tk2dSprite>().color = Color.grey;
			freeGetLabelObj.SetActive(false);
			cdTimePartObj.SetActive(true);
			ShowTimeForCdRecover();
		}
	}
	
	/// <summary>
	/// Does not start the cooldown itself, and with no subscribers nothing is raised.
	/// </summary>
	void VideoAdBtnPress() {
		if (ShowVideoAdBtnEvent != null) {
			ShowVideoAdBtnEvent(theConditionType);
		}

	}
}
