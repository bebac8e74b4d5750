/*
 * Shows one day of the login reward list: its day number sprite, up to awardsIcoArr.Length reward
 * icons with amounts, and a claim button that is hidden once the day is claimed and enabled only
 * when enough days are logged. A tap raises tapGetOndDayLoginAwardBtnEvent with the day, and
 * UpdateGetAwardBtnState redraws the button from the server's answer.
 */
using UnityEngine;

public class loginActivityRewardItemPfb : MonoBehaviour
{

	public GameObject dayNoObj;
	public GameObject getAwardBtnBgObj;
	public GameObject hasGetSptObj;
	public GameObject[] awardsIcoArr;
	public GameObject[] awardsNumArr;
	public GameObject[] awardsNumArrForTextmesh;

	private bool hasGetAwardSign;
	private bool canTapBtnSign;
	private int oneDayNo;

	public delegate void tapGetOndDayLoginAwardBtnHandleEvent (int theDayNo);
	public event tapGetOndDayLoginAwardBtnHandleEvent tapGetOndDayLoginAwardBtnEvent;

	public void InitOneItemForLoginAward (int hasLoginDays, int dayNo, LoginAward.Award[] awardsArr, bool hasGetRewardSign, Camera theBtnCamera)
	{
		oneDayNo = dayNo;
		hasGetAwardSign = hasGetRewardSign;
		// With 3 days logged, day 3 is claimable and day 4 is not.
		canTapBtnSign = (hasLoginDays >= dayNo && !hasGetAwardSign) ? true : false;
		getAwardBtnBgObj.GetComponent<tk2dButton>().viewCamera = theBtnCamera;

		InitDayNo ();
		InitGetAwardPart ( awardsArr );
	}
	
	private void InitDayNo ()
	{
		if ( dayNoObj != null ) {
			string numSptName = GameDate.GetNumberSptName ( dayNoObj, oneDayNo );
			dayNoObj.GetComponent<tk2dSprite>().spriteId = dayNoObj.GetComponent<tk2dSprite>().GetSpriteIdByName(numSptName);
		}
	}
	
	private void InitGetAwardPart (LoginAward.Award[] awardsArr)
	{
		InitGetAwardBtn ();
		// The button is set before this check, so a day with no awards still gets the right button
		// while its icons stay as in the prefab.
		if ( awardsArr==null || awardsArr.Length == 0 ) {
			return;
		}
		for ( int i = 0; i < awardsIcoArr.Length; i++ ) {
			// Icons beyond the award count are hidden, and awards beyond the icon count are not
			// shown; awardsNumArr shares the icon index.
			if ( i < awardsArr.Length ) {
				int awardType = awardsArr [i].Type;
				int awardID = awardsArr [i].Id;
				int awardOneNum = awardsArr [i].Num;
				string iconSptname = GameDate.GetMailRewardIcoSptName ( awardID, awardType );
				awardsIcoArr [i].SetActive ( true );
				awardsIcoArr [i].GetComponent<tk2dSprite>().spriteId = awardsIcoArr [i].GetComponent<tk2dSprite>().GetSpriteIdByName(iconSptname);
				awardsNumArr [i].GetComponent<numsDsp> ().SetNumsArrFromHighToLow ( awardOneNum, false );

			} else {
				awardsIcoArr [i].SetActive ( false );
			}
		}
	}
	
	private void InitGetAwardBtn ()
	{
		if ( hasGetAwardSign == true ) {
			hasGetSptObj.SetActive ( true );
			getAwardBtnBgObj.SetActive ( false );
		} else {
			hasGetSptObj.SetActive ( false );
			getAwardBtnBgObj.SetActive ( true );
			if ( canTapBtnSign == true ) {
				getAwardBtnBgObj.GetComponent<tk2dButton>().enabled = true;
				getAwardBtnBgObj.GetComponent<tk2dSlicedSprite>().spriteId = getAwardBtnBgObj.GetComponent<tk2dSlicedSprite>().GetSpriteIdByName("bt_ty17");
			} else {
				getAwardBtnBgObj.GetComponent<tk2dButton>().enabled = false;
				getAwardBtnBgObj.GetComponent<tk2dSlicedSprite>().spriteId = getAwardBtnBgObj.GetComponent<tk2dSlicedSprite>().GetSpriteIdByName("bt_ty03");
			}
		}
	}
	
	private void GetAwardBtnPress ()
	{
		tapGetOndDayLoginAwardBtnEvent ( oneDayNo );
	}

	public void UpdateGetAwardBtnState (int askGetAwardFeedBackState)
	{
		// States 1 and -3 mark the day claimed, and -1, -2 and -4 leave it unclaimed. All five
		// disable the button; any other state keeps the current flags before the redraw.
		if ( askGetAwardFeedBackState == 1 ) {
			hasGetAwardSign = true;
			canTapBtnSign = false;
		} else if ( askGetAwardFeedBackState == -1 ) {
			hasGetAwardSign = false;
			canTapBtnSign = false;
		} else if ( askGetAwardFeedBackState == -2 ) {
			hasGetAwardSign = false;
			canTapBtnSign = false;
		} else if ( askGetAwardFeedBackState == -3 ) {
			hasGetAwardSign = true;
			canTapBtnSign = false;
		} else if ( askGetAwardFeedBackState == -4 ) {
			hasGetAwardSign = false;
			canTapBtnSign = false;
		}
		InitGetAwardBtn ();
	}
}
