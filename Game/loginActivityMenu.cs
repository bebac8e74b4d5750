/*
 * Builds and runs the login-reward page of the activity list. InitSelf runs SetVabs once; SetVabs
 * reads the shared login activity from activitysListMenuManager, fills the description and
 * open-time texts and spawns one row per available day into the scroll area. A row tap comes back
 * through GetOneDayLoginAward, which asks the manager to request that award.
 * GetResponseForNetAward and GetNetErrorResponseForNetAward hide this menu and open a reward,
 * error-tip or network-error window, and each window's close handler shows the menu again.
 * StartTouch and EndTouch attach and detach the IT_Gesture drag handlers that scroll
 * loginRewardPartObj between the list limit objects.
 */
using UnityEngine;

public class loginActivityMenu : MonoBehaviour
{

	public tk2dUILayout loginActivityRewardItemPfb;
	public tk2dUIScrollableArea loginActivityMenuScrollbal;
	public GameObject titleAndInfosPartObj;
	public GameObject infoTextObj;
	public GameObject openTimeTextObj;
	public GameObject loginRewardPartObj;
	
	public GameObject topLimitPosObj_showRect;
	public GameObject downLimitPosObj_showRect;

	/// <summary>
	/// One slot per login day, with index equal to day number minus one. A slot stays null when
	/// GetAward returns nothing for that day, yet later code indexes it directly by day.
	/// </summary>
	private GameObject[] lRewardItemsObjArr;

	private GameObject getRewardMenuObj;
	private GameObject errorTipMenuObj;
	private Transform myTrans;
	/// <summary>
	/// Makes InitSelf spawn the rows only on its first call; later calls keep the existing rows.
	/// </summary>
	private bool hasInit = false;
	private Vector3 firstItemLocalPos;
	private float disHeight_eachItem; 

	public void InitSelf ()
	{
		if ( !hasInit ) {
			myTrans = transform;
			hasInit = true;
			
			// Seven slots means SetVabs asks for days 1 through 7 and GetTheDayNoByAwardId
			// searches the same days.
			lRewardItemsObjArr = new GameObject[7];
			firstItemLocalPos = new Vector3 ( 0, 0, 0 ); 
			disHeight_eachItem = 114f;
			SetVabs ();
		}
	}

	/// <summary>
	/// IT_Gesture events are reached through the class, so the handlers are detached here to stop
	/// them calling into a destroyed menu.
	/// </summary>
	void OnDestroy ()
	{
		EndTouch ();
	}

	public void EndTouchWhenClose ()
	{
		EndTouch ();
	}

	private void SetVabs ()
	{
		string mDeStr = activitysListMenuManager.Instance.theLoginActivity.Des;
		TActivityBean.TTime startTime = activitysListMenuManager.Instance.theLoginActivity.STime;
		TActivityBean.TTime endTime = activitysListMenuManager.Instance.theLoginActivity.ETime;
		int gotDaysCount = activitysListMenuManager.Instance.theLoginActivity.LoginData;
		
		if ( titleAndInfosPartObj != null ) {
			titleAndInfosPartObj.SetActive ( true );
		}
		
		if ( infoTextObj != null ) {
			GameDate.SetOneTextMesh ( infoTextObj.GetComponent<TextMesh> (), mDeStr, 29 );
		}
		
		// Time fields go through GetFormatTime, while year, month and day are plain ToString, so a
		// month of 3 prints as 3.
		if ( openTimeTextObj ) {
			string constStr;
			constStr = startTime._year.ToString () + "." + startTime._month.ToString () + "." + startTime._day.ToString () + " " + GameDate.GetFormatTime ( startTime._hour ) + ":" + GameDate.GetFormatTime ( startTime._minute ) + ":" + GameDate.GetFormatTime ( startTime._second );
			constStr += "--";
			constStr += endTime._year.ToString () + "." + endTime._month.ToString () + "." + endTime._day.ToString () + " " + GameDate.GetFormatTime ( endTime._hour ) + ":" + GameDate.GetFormatTime ( endTime._minute ) + ":" + GameDate.GetFormatTime ( endTime._second );
			openTimeTextObj.GetComponent<TextMesh> ().text = constStr;
		}
		
		loginRewardPartObj.SetActive ( true );
		float currPosY = 0;
		float itemHei = 0;
		// Rows start at the prefab's own local y and step down 114 units each, with x fixed at
		// -33.
		currPosY = loginActivityRewardItemPfb.transform.localPosition.y;
		itemHei = (loginActivityRewardItemPfb.GetMaxBounds () - loginActivityRewardItemPfb.GetMinBounds ()).y;

		for ( int i = 0; i < lRewardItemsObjArr.Length; i++ ) {
			LoginAward currLRewardOneData = activitysListMenuManager.Instance.theLoginActivity.GetAward ( i + 1 );
			if ( currLRewardOneData != null ) {
				// int.Parse throws on a non-numeric ID. The row's day number is i + 1. The row
				// hands it back on tap, where it is used as the day for GetAward
				// and, minus one, as the slot index.
				int oneDayAwardId = int.Parse ( currLRewardOneData.AwardID );
				LoginAward.Award[] awardsArr = currLRewardOneData.Awards;
				bool hasGetSign = currLRewardOneData.State;

				tk2dUILayout itemClone = (tk2dUILayout)Instantiate ( this.loginActivityRewardItemPfb );
				itemClone.gameObject.SetActive ( true );
				itemClone.transform.parent = loginActivityMenuScrollbal.ContentLayoutContainer.transform;
				itemClone.transform.localPosition = new Vector3 ( -33, currPosY, 0 );
				currPosY -= 114;

				// A tap on the row's button calls GetOneDayLoginAward with that row's day number;
				// theCamera is handed to the row as its button camera.
				itemClone.gameObject.GetComponent<loginActivityRewardItemPfb> ().tapGetOndDayLoginAwardBtnEvent += GetOneDayLoginAward;
				itemClone.gameObject.GetComponent<loginActivityRewardItemPfb> ().InitOneItemForLoginAward ( gotDaysCount, i + 1, awardsArr, hasGetSign, theCamera );

				lRewardItemsObjArr [i] = itemClone.gameObject;
			}
		}

		// Skipped days do not advance currPosY, so rows stay packed. With the prefab at y 0 and
		// all seven days present, currPosY ends at -798 and the scroll length is 798.
		loginActivityMenuScrollbal.ContentLength = Mathf.Abs(currPosY);
	}

	private void GetOneDayLoginAward (int dayNo)
	{
		// A tap on a row lying wholly outside the visible window is ignored, so no request is sent
		// for it.
		bool isOutOFDragRect = CheckTapItemIsOutOfItemsShowRect ( dayNo );
		if ( isOutOFDragRect ) {
			return;
		}
		LoginAward theAward = activitysListMenuManager.Instance.theLoginActivity.GetAward ( dayNo );
		// Nothing changes locally here; the row is updated only when GetResponseForNetAward runs
		// with the result.
		activitysListMenuManager.Instance.SendMsgForGetOneLoginAward ( theAward.AwardID );
	}

	public void GetResponseForNetAward (int state, string awardID)
	{
		// The activity is reloaded first, so the day lookup and the reward menu read fresh data
		// rather than the copy the rows were built from.
		activitysListMenuManager.Instance.theLoginActivity = mainMenu.Instance.tActivityManagerObj.GetComponent<TActivityManager> ().GetLoginAwardActivity ();
		
		// The answer carries only the award ID, so it is mapped back to a day and from there to
		// the row slot.
		int currDayNo = GetTheDayNoByAwardId ( awardID );
		int itemObjIndex = currDayNo - 1;
		lRewardItemsObjArr [itemObjIndex].GetComponent<loginActivityRewardItemPfb> ().UpdateGetAwardBtnState ( state );
		
		// If another page is showing, the login page is brought back before the result window
		// opens over it.
		if ( activitysListMenuManager.Instance.currListShowingPageState != AListShowState.ShowActivityPage_login ) {
			activitysListMenuManager.Instance.ShowOneAcPage ( TActivityType.LoginAward );
		}
		// State 1 is a successful claim. Any other value opens the error tip menu and is passed to
		// its InitSelf.
		if ( state == 1 ) {
			BuriedPoint.CollectActivityLianXuDengLuHuoDongPoint ( currDayNo );

			GameDate.CheckIsStoreBuriedPointForOneActive(3);
			ToShowGetAwardMenu ( currDayNo );
		} else {
			activitysListMenuManager.Instance.currLoginPageShowState = LoginPageShowState.ShowErrorTipMenuForCantGetOneDayLoginAward;
			activitysListMenuManager.Instance.PlayWindowSound ();
			gameObject.SetActive ( false );
			activitysListMenuManager.Instance.HidePageBtnsAndArrowBtns ();
			// Created from Resources once and reused while it exists, in front of this menu at z
			// -10. Its cancel event is wired only on creation, so CloseErrorTipMenu is not added
			// twice.
			if ( errorTipMenuObj == null ) {
				errorTipMenuObj = Instantiate ( Resources.Load ( "errorTipMenuPfb" ) ) as GameObject;
				errorTipMenuObj.transform.parent = myTrans.parent;
				errorTipMenuObj.transform.localPosition = new Vector3 ( myTrans.localPosition.x, myTrans.localPosition.y, -10 );
				errorTipMenuObj.GetComponent<errorTipMenu> ().theBtnViewCamera = activitysListMenuManager.Instance.closeListMenuBtnObj.GetComponent<tk2dButton> ().viewCamera;
				errorTipMenuObj.GetComponent<errorTipMenu> ().playCancelSoundEvent += CloseErrorTipMenu;
			}
			errorTipMenuObj.SetActive ( true );
			errorTipMenuObj.GetComponent<errorTipMenu> ().InitSelf ( state );
		}
	}

	public void CloseErrorTipMenu ()
	{
		activitysListMenuManager.Instance.currLoginPageShowState = LoginPageShowState.Normal;
		activitysListMenuManager.Instance.PlayCancelSound ();
		gameObject.SetActive ( true );
		activitysListMenuManager.Instance.ShowPageBtnsAndArrowBtns ();
		
		if ( errorTipMenuObj != null ) {
			errorTipMenuObj.SetActive ( false );
			// After Destroy, Unity's overloaded null check makes errorTipMenuObj compare equal to
			// null, so the next error builds and wires a fresh menu.
			Destroy ( errorTipMenuObj );
		}
	}

	public void GetNetErrorResponseForNetAward ()
	{
		// Same refresh and page switch as a normal answer, but no row is touched because no state
		// came back; the manager shows its own error window.
		activitysListMenuManager.Instance.theLoginActivity = mainMenu.Instance.tActivityManagerObj.GetComponent<TActivityManager> ().GetLoginAwardActivity ();
		if ( activitysListMenuManager.Instance.currListShowingPageState != AListShowState.ShowActivityPage_login ) {
			activitysListMenuManager.Instance.ShowOneAcPage ( TActivityType.LoginAward );
		}
		activitysListMenuManager.Instance.currLoginPageShowState = LoginPageShowState.ShowNetWithNoResponseError;
		activitysListMenuManager.Instance.PlayWindowSound ();
		gameObject.SetActive ( false );
		activitysListMenuManager.Instance.HidePageBtnsAndArrowBtns ();
		activitysListMenuManager.Instance.ShowNetWithNoResponseErrorMenu ();
	}

	public void CloseNetErrorMenuDone ()
	{
		activitysListMenuManager.Instance.currLoginPageShowState = LoginPageShowState.Normal;
		activitysListMenuManager.Instance.PlayCancelSound ();
		gameObject.SetActive ( true );
		activitysListMenuManager.Instance.ShowPageBtnsAndArrowBtns ();
	}

	private int GetTheDayNoByAwardId (string awardID)
	{
		// Falls back to day 1 when no day in 1..7 has a matching AwardID; IDs compare as strings.
		int theDayNo = 1;
		for ( int i = 1; i <= lRewardItemsObjArr.Length; i++ ) {
			LoginAward mLoginAwardForOneDay = activitysListMenuManager.Instance.theLoginActivity.GetAward ( i );
			if ( mLoginAwardForOneDay.AwardID.Equals ( awardID ) ) {
				theDayNo = i;
				break;
			}
		}
		return theDayNo;
	}

	private void ToShowGetAwardMenu (int dayNo)
	{
		activitysListMenuManager.Instance.currLoginPageShowState = LoginPageShowState.ShowGetOneDayLoginRewardMenu;
		activitysListMenuManager.Instance.PlayWindowSound ();
		gameObject.SetActive ( false );
		activitysListMenuManager.Instance.HidePageBtnsAndArrowBtns ();
		// Created lazily like the error tip, at z -85, with the manager's page camera as its
		// button camera.
		if ( getRewardMenuObj == null ) {
			getRewardMenuObj = Instantiate ( Resources.Load ( "getRewardsMenuPfb" ) ) as GameObject;
			getRewardMenuObj.transform.parent = myTrans.parent;
			getRewardMenuObj.transform.localPosition = new Vector3 ( myTrans.localPosition.x, myTrans.localPosition.y, -85 );
			getRewardMenuObj.GetComponent<getRwardsMenu> ().theBtnViewCamera = activitysListMenuManager.Instance.pageCameraObj.GetComponent<Camera> ();
			getRewardMenuObj.GetComponent<getRwardsMenu> ().playCancelSoundEvent += CloseGetRewardMenu;
		}
		getRewardMenuObj.SetActive ( true );
		getRewardMenuObj.GetComponent<getRwardsMenu> ().InitGetRewardMenu ();
		
		// Read from the reloaded activity, so the rewards shown are those of the day just claimed.
		LoginAward mLoginAwardForOneDay = activitysListMenuManager.Instance.theLoginActivity.GetAward ( dayNo );
		InitRewardsInGetRwardMenu ( mLoginAwardForOneDay );
	}

	private bool CheckTapItemIsOutOfItemsShowRect (int dayNo)
	{
		bool isOut = false;
		
		int itemObjIndex = dayNo - 1;

		Vector3 currPnt = lRewardItemsObjArr [itemObjIndex].transform.position;
		// A fixed row height of 105 is used, not the measured bounds, and a partly visible row
		// counts as inside. With the row centred at world y 100, its edges are 152.5 and 47.5; if
		// the lower limit sits at 160, the top edge is not above it and the tap is dropped.
		float itemHei = 105;
		float topValue = currPnt.y + itemHei * 0.5f;
		float downValue = currPnt.y - itemHei * 0.5f;

		if ( topValue <= downLimitPosObj_showRect.transform.position.y || downValue >= topLimitPosObj_showRect.transform.position.y ) {
			isOut = true;
		}
		
		return isOut;
	}

	private void InitRewardsInGetRwardMenu (LoginAward oneDayLoginAward)
	{
		bool hasGemSign = false;
		if ( oneDayLoginAward != null ) {
			LoginAward.Award[] awardsArr = oneDayLoginAward.Awards;
			// Only as many awards as the menu has icon slots are shown and passed to
			// AddAndStoreReward; the loop stops at the first award past that count.
			int iconsArrAmount = getRewardMenuObj.GetComponent<getRwardsMenu> ().GetIcoArrLen ();
			for ( int i = 0; i < awardsArr.Length; i++ ) {
				if ( i < iconsArrAmount ) {
					int awardType = awardsArr [i].Type;
					int awardID = awardsArr [i].Id;
					int awardOneNum = awardsArr [i].Num;
					string iconSptname = GameDate.GetMailRewardIcoSptName ( awardID, awardType );
					getRewardMenuObj.GetComponent<getRwardsMenu> ().ShowIcoAndNums ( i, iconSptname, awardOneNum );
					
					GameDate.AddAndStoreReward ( awardID, awardOneNum );
					// The gem total is refreshed once at the end if any shown award is a gem.
					if ( hasGemSign == false ) {
						if ( GameDate.CheckOneRewardIsGem ( awardID ) == true ) {
							hasGemSign = true;
						}
					}
				} else {
					break;
				}
			}
			// Receives the full award count, not the number of icons shown.
			getRewardMenuObj.GetComponent<getRwardsMenu> ().ResetShowingIapIcoObjPos ( awardsArr.Length );
		}
		if ( hasGemSign == true ) {
			activitysListMenuManager.Instance.UpdateTotalGem ();
		}
	}

	public void CloseGetRewardMenu ()
	{
		activitysListMenuManager.Instance.currLoginPageShowState = LoginPageShowState.Normal;
		activitysListMenuManager.Instance.PlayCancelSound ();
		gameObject.SetActive ( true );
		activitysListMenuManager.Instance.ShowPageBtnsAndArrowBtns ();

		if ( getRewardMenuObj != null ) {
			getRewardMenuObj.SetActive ( false );
			// As with the error tip, a destroyed menu is rebuilt on the next successful claim.
			Destroy ( getRewardMenuObj );
		}
	}

	public GameObject topLimitPosObj_list;
	public GameObject downLimitPosObj_list;

	private Vector3 hitPoint;
	/// <summary>
	/// Handlers are attached exactly while startTouch_num exceeds endTouch_num, and OnDraggingStart
	/// and OnDragging check the same condition.
	/// </summary>
	private int startTouch_num = 0;
	private int endTouch_num = 0;

	public Camera theCamera;
	
	public void StartTouch ()
	{
		// A second StartTouch before EndTouch returns here, so handlers are never subscribed
		// twice. EndTouch likewise returns when nothing is open, so extra calls from OnDestroy or
		// EndTouchWhenClose have no effect.
		if ( startTouch_num > endTouch_num ) {//to avoid event handle multytime
			return;
		}
		startTouch_num++;
		IT_Gesture.onDraggingStartE += OnDraggingStart;
		IT_Gesture.onDraggingE += OnDragging;
		IT_Gesture.onDraggingEndE += OnDraggingEnd;
	}

	public void EndTouch ()
	{
		if ( endTouch_num >= startTouch_num ) {//to avoid event handle multytime
			return;
		}
		endTouch_num++;
		IT_Gesture.onDraggingStartE -= OnDraggingStart;
		IT_Gesture.onDraggingE -= OnDragging;
		IT_Gesture.onDraggingEndE -= OnDraggingEnd;
	}
	
	
	private void OnDraggingStart ( DragInfo dragInfo )
	{
		if ( endTouch_num >= startTouch_num ) {//to avoid event handle multytime
			return;
		}
		// hitPoint holds the world point of the last processed drag position, and each step moves
		// the list by the y change since then.
		hitPoint = theCamera.ScreenToWorldPoint ( dragInfo.pos );
	}	
	
	private void OnDragging ( DragInfo dragInfo )
	{
		if ( endTouch_num >= startTouch_num ) {//to avoid event handle multytime
			return;
		}
		Vector3 currPnt = theCamera.ScreenToWorldPoint ( dragInfo.pos );
		// Both directions pass the signed difference, so the list follows the finger; an unchanged
		// y moves nothing, but hitPoint is still updated.
		if ( currPnt.y > hitPoint.y ) {
			illsMoveDirY ( currPnt.y - hitPoint.y );
		} else if ( currPnt.y < hitPoint.y ) {
			illsMoveDirY ( currPnt.y - hitPoint.y );
		} else {

		}
		hitPoint = currPnt;
	}	
	
	
	private void OnDraggingEnd ( DragInfo dragInfo )
	{
		Vector3 currPnt = theCamera.ScreenToWorldPoint ( dragInfo.pos );
		if ( currPnt.y > hitPoint.y ) {
			//and not top out of  top limit
			if ( CheckIsTouchPosOutOfItemsShowRect ( currPnt ) ) {
				return;
			}
			illsMoveDirY ( currPnt.y - hitPoint.y );
		} else if ( currPnt.y < hitPoint.y ) {
			//and not down out of  down limit
			if ( CheckIsTouchPosOutOfItemsShowRect ( currPnt ) ) {
				return;
			}
			illsMoveDirY ( currPnt.y - hitPoint.y );
		} else {

		}
	}

	private void illsMoveDirY (float dragDisY)
	{
		// A step that would leave the range is dropped whole, not clamped. With the part at y 10,
		// the top limit at 0 and the 20-unit margin, +15 (to 25) is refused while +5 (to 15) is
		// applied.
		if ( IsOutOfDragRange ( dragDisY ) ) {
			return;
		}
		loginRewardPartObj.transform.position = new Vector3 ( loginRewardPartObj.transform.position.x, loginRewardPartObj.transform.position.y + dragDisY, loginRewardPartObj.transform.position.z );
	}

	private bool IsOutOfDragRange (float moveDisY)
	{
		if ( loginRewardPartObj.transform.position.y + moveDisY > topLimitPosObj_list.transform.position.y + 20 || loginRewardPartObj.transform.position.y + moveDisY < downLimitPosObj_list.transform.position.y - 20 ) {
			return true;
		}
		return false;

	}

	private bool CheckIsTouchPosOutOfItemsShowRect (Vector3 currPnt)
	{
		bool isOut = false;
		
		
		if ( currPnt.y >= topLimitPosObj_list.transform.position.y || currPnt.y <= downLimitPosObj_list.transform.position.y ) {
			isOut = true;
		}
		
		return isOut;
	}

}
