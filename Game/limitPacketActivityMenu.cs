/*
 * Builds a scrollable page of limited-time packets from the activity held by
 * activitysListMenuManager, then handles buying them. InitSelf runs once: it subscribes to the
 * iapControl object's purchase events, and SetVabs fills the description and open-time texts and
 * spawns one prefab per packet, each wired to ToBuyOneLmtPacket. A tap is dropped when its item is
 * outside the visible rect and sent to a warning menu when a prop would pass its cap. Otherwise it
 * starts a purchase whose product number and packet id wait in fields until BuyIapSuccess or
 * BuyIapFail compares them with iapControl's current product. On success the page hides, shows a
 * reward menu and stores the rewards; closing any child menu restores the page, and a separate
 * drag path scrolls packetItemsPartObj between limit markers.
 */
using UnityEngine;

public class limitPacketActivityMenu : MonoBehaviour {
	
	public tk2dUIScrollableArea limitPackActivityMenuScrollableArea;
	public tk2dUILayout limitTimePacketItemPfb;

	public GameObject titleAndInfosPartObj;
	public GameObject infoTextObj;
	public GameObject openTimeTextObj;
	public GameObject packetItemsPartObj;
	/// <summary>
	/// World-space markers bounding the visible strip; CheckTapItemIsOutOfItemsShowRect tests item
	/// edges against their y values.
	/// </summary>
	public GameObject topLimitPosObj_showRect; 		
	public GameObject downLimitPosObj_showRect;    
    
	/// <summary>
	/// Slot i holds the spawned object for packet number i+1, and stays null when GetPacketItem
	/// returned null for that number.
	/// </summary>
	private GameObject[] lmtPacketItemsObjArr;

	/// <summary>
	/// Created lazily by ToShowGetAwardMenu and destroyed by CloseGetRewardMenu, so each purchase
	/// builds a new one.
	/// </summary>
	private GameObject getRewardMenuObj;
	
	private Transform myTrans;
	/// <summary>
	/// Keeps InitSelf to one run, so events are subscribed and items spawned only once per
	/// component.
	/// </summary>
	private bool hasInit;
	
	private int lmtPacketListCount;
	private Vector3 firstItemLocalPos;
    /// <summary>
    /// disHeight_eachItem raises the top list limit for each packet past four; itemHeight gives the
    /// half-height used for tap bounds.
    /// </summary>
    private float disHeight_eachItem;
	private float itemHeight;
	


	/// <summary>
	/// Must run before any tap or drag handler, since it sets myTrans, iapControlObj, the item
	/// array and the scroll limits.
	/// </summary>
	public void InitSelf () 
	{	
		if(!hasInit)
		{	
			myTrans = transform;
			hasInit = true;
		
			// Reset first so iapControlObj stays null when no object named iapControl exists.
			iapControlObj = null;		
			InitIapControlPart();

			// These values must be set before SetVabs, which reads disHeight_eachItem to move the
			// top list limit.
			firstItemLocalPos = new Vector3(0, 0, 0);			
			disHeight_eachItem = 129;
			itemHeight = 120;			
			
			SetVabs();					
		}	
	}
		
	/// <summary>
	/// Looks iapControl up by name again and removes both handlers, so purchase results after
	/// destruction don't reach this page.
	/// </summary>
	void OnDestroy()
	{
		if(GameObject.Find("iapControl") != null)
		{
			iapControlObj = GameObject.Find("iapControl");
			iapControlObj.GetComponent<iapControl>().iapSuccessEvent -= BuyIapSuccess;
			iapControlObj.GetComponent<iapControl>().iapFailEvent -= BuyIapFail;				
		}
	}
	
	
	/// <summary>
	/// Upper bound for packetItemsPartObj's y while dragging; SetVabs raises it when there are more
	/// than four packets.
	/// </summary>
	public GameObject topLimitPosObj_list; 			// use to scroll limit, check lmtPacketListCount
	public GameObject downLimitPosObj_list;    	   
	
	public Camera theCamera; 				   		// use tounch detect 
	
	public void EndTouchWhenClose()
	{		
	}
	
	
	#region -------------- init json vab --------------------
	/// <summary>
	/// The count is read before the array is sized and the limit moved, because both depend on it.
	/// </summary>
	private void SetVabs()
	{
		string des = activitysListMenuManager.Instance.theLmtPacketActivity.Des;
		
		TActivityBean.TTime sTime = activitysListMenuManager.Instance.theLmtPacketActivity.STime;
		TActivityBean.TTime eTime = activitysListMenuManager.Instance.theLmtPacketActivity.ETime;
		
		
		lmtPacketListCount = activitysListMenuManager.Instance.theLmtPacketActivity.GetPackerListCount();
		lmtPacketItemsObjArr = new GameObject[lmtPacketListCount];
		
		
		// Example: with 6 packets the top limit's y becomes the down limit's y plus 2*129 = 258,
		// giving the list 258 units of travel.
		if(lmtPacketListCount > 4)
		{
			topLimitPosObj_list.transform.position = new Vector3(topLimitPosObj_list.transform.position.x, downLimitPosObj_list.transform.position.y + (lmtPacketListCount-4)*disHeight_eachItem, topLimitPosObj_list.transform.position.z);
		}
		
		
		//title&infos
		if(titleAndInfosPartObj != null)
		{
			titleAndInfosPartObj.SetActive(true);
		}
		
		if(infoTextObj != null)
		{
			GameDate.SetOneTextMesh(infoTextObj.GetComponent<TextMesh>(), des, 29);
		}
		
		// time
		if(openTimeTextObj)
		{
			// Year, month and day are written unpadded, while hour, minute and second go through
			// GameDate.GetFormatTime; start and end halves are joined by "--".
			string timeStr = sTime._year.ToString() + "."
					+ sTime._month.ToString() + "."
						+ sTime._day.ToString() + " "
						+ GameDate.GetFormatTime(sTime._hour) + ":"
						+ GameDate.GetFormatTime(sTime._minute) + ":"
						+ GameDate.GetFormatTime(sTime._second);
			timeStr += "--" + eTime._year.ToString() + "."
					+ eTime._month.ToString() + "."
						+ eTime._day.ToString() + " "
						+ GameDate.GetFormatTime(eTime._hour) + ":"
						+ GameDate.GetFormatTime(eTime._minute) + ":"
						+ GameDate.GetFormatTime(eTime._second);
			openTimeTextObj.GetComponent<TextMesh>().text = timeStr;
		}
		
		
		//init items
		packetItemsPartObj.SetActive(true);
		
		
		// Items start at the prefab's own local y and step 140 lower each; ContentLength takes the
		// final y's magnitude. Example: prefab y 0, three packets give items at 0, -140, -280 and
		// length 420. Null packets are skipped without advancing y.
		float tmpItemLocalPosY = limitTimePacketItemPfb.transform.localPosition.y;
        for(int i = 0; i < lmtPacketItemsObjArr.Length; i++)
		{			
			
			LimitPacket onessss = activitysListMenuManager.Instance.theLmtPacketActivity.GetPacketItem(i+1);
			
			
			if(onessss != null)
			{
				
				int id = onessss.Id;
				int rmb = onessss.RMB;
				LimitPacket.LPacketItem[] lPacketItemArr = onessss.ItemList;
				
				// The clone is parented under the scroll container before its localPosition is
				// set, so x 7 and the y are relative to that container.
				tk2dUILayout tmpSpwanedObj = (tk2dUILayout)Instantiate(limitTimePacketItemPfb);
				
				tmpSpwanedObj.gameObject.SetActive(true);				
				tmpSpwanedObj.transform.parent = limitPackActivityMenuScrollableArea.ContentLayoutContainer.transform;
				// The tap event is subscribed before the item is initialised, so every built item
				// already reports taps here.
				tmpSpwanedObj.gameObject.GetComponent<limitTimePacketItemPfb>().tapBuyOneLmtPacketItemBtnEvent += ToBuyOneLmtPacket;
				tmpSpwanedObj.gameObject.GetComponent<limitTimePacketItemPfb>().InitOneItemForLimitPacket(id, rmb, lPacketItemArr, theCamera);				
				tmpSpwanedObj.transform.localPosition = new Vector3(7, tmpItemLocalPosY, 0);
		
				lmtPacketItemsObjArr[i] = tmpSpwanedObj.gameObject;
		
				tmpItemLocalPosY -= 140;
			}
		}
		
		
		limitPackActivityMenuScrollableArea.ContentLength = Mathf.Abs(tmpItemLocalPosY);
		
	}
	#endregion
	

	
	#region -------------------------tap buy,   if buy iap success, open getRewardMenu  ------------------
	
	/// <summary>
	/// Checks run in order: visibility, then prop cap, then purchase; only the last changes the
	/// purchase fields.
	/// </summary>
	private void ToBuyOneLmtPacket(int tappedPacketItemId)
	{		
		if(CheckTapItemIsOutOfItemsShowRect(tappedPacketItemId))
        {
            return;
        }

		// Returns -1 when no item would pass its cap, otherwise the id of the first item that
		// would, which the warning menu receives.
		int lmtPacketItemIdToBuyInLoopLevel = (IsPropWillMoreThanMaxNum(tappedPacketItemId));
		if(lmtPacketItemIdToBuyInLoopLevel != -1)
		{
			ShowWillMoreThanMaxPropNumMenu(lmtPacketItemIdToBuyInLoopLevel);
			return;
		}
				
		
		
		// The product number and packet id are stored before BuyIap so the result handlers can
		// match the product and know which packet to grant.
		LimitPacket onePacketObj = activitysListMenuManager.Instance.theLmtPacketActivity.GetPacketItem(tappedPacketItemId);
		theIapNo = GameDate.GetIapNoForOneLmtTimePacketByPrice(onePacketObj.RMB);
		theTappedPacketItemId = tappedPacketItemId;
		iapControlObj.GetComponent<iapControl>().BuyIap(theIapNo);
	}
	
	
	/// <summary>
	/// Stops at the first item that GameDate reports would pass its cap and returns that item's id,
	/// or -1.
	/// </summary>
	private int IsPropWillMoreThanMaxNum(int theLmtPacketItemId)
	{
		int canBuy_lmtPacketItemId = -1;
		
		LimitPacket onesss = activitysListMenuManager.Instance.theLmtPacketActivity.GetPacketItem (theLmtPacketItemId);
		
		LimitPacket.LPacketItem[] lPacketItemArr = onesss.ItemList;
		for(int j=0; j < lPacketItemArr.Length; j++)
		{
			int oneItemId = lPacketItemArr[j].Id;
			int oneItemNum = lPacketItemArr[j].Num;
			if(GameDate.CheckOnePropWillMoreThanMaxNumOrNotForActivity(oneItemId, oneItemNum))
			{
				canBuy_lmtPacketItemId = oneItemId;
				break;
			}
		}
		
		
		return canBuy_lmtPacketItemId;
	}
	
	/// <summary>
	/// Records the warning state in the manager, hides this page and its page buttons, then asks
	/// the manager to show the warning; CloseWillMoreThanMaxPropMenuDone reverses this through
	/// CloseChildMenu.
	/// </summary>
	private void ShowWillMoreThanMaxPropNumMenu(int willMoreThanMaxPropId)
	{	
		activitysListMenuManager.Instance.currLmtPacketPageShowState = LimitPacketPageShowState.ShowWillMoreThanMaxPropNumMenu;			
        activitysListMenuManager.Instance.PlayWindowSound();
		
		gameObject.SetActive(false);		//this packet page obj hide to deactive
		
		activitysListMenuManager.Instance.HidePageBtnsAndArrowBtns();
		
		// show willMoreThanMaxNum menu
		activitysListMenuManager.Instance.ShowWillMoreThanMaxPropNumMenu(willMoreThanMaxPropId);
	}
	
	public void CloseWillMoreThanMaxPropMenuDone()
	{
		CloseChildMenu();
	}
	
	// ------------------------- iapControl---------
	private GameObject iapControlObj;
	/// <summary>
	/// Set together in ToBuyOneLmtPacket and read by BuyIapSuccess and BuyIapFail.
	/// </summary>
	private iapControl.IapProductNo theIapNo;
	private int theTappedPacketItemId;
	
	private void InitIapControlPart()
	{
		if(GameObject.Find("iapControl") != null)
		{
			iapControlObj = GameObject.Find ("iapControl");
			iapControlObj.GetComponent<iapControl>().iapSuccessEvent += BuyIapSuccess;
			iapControlObj.GetComponent<iapControl>().iapFailEvent += BuyIapFail;			
		}
		else
		{
			iapControlObj = null;			
		}
	}	
	
	/// <summary>
	/// Reacts only to the four limited-time bag products; a product other than theIapNo logs and
	/// returns, a matching one only logs, so the page stays as it is.
	/// </summary>
	private void BuyIapFail()
	{	
		if(	iapControl.theIapProductNoInIapControl == iapControl.IapProductNo.Rmb3Bag_limitTimeBagActivity 
		   ||	iapControl.theIapProductNoInIapControl == iapControl.IapProductNo.Rmb20Bag_limitTimeBagActivity 
			||	iapControl.theIapProductNoInIapControl == iapControl.IapProductNo.Rmb1Bag_ios_limitTimeBagActivity 
			||	iapControl.theIapProductNoInIapControl == iapControl.IapProductNo.Rmb3Bag_ios_limitTimeBagActivity 
			)	
		{			
			if(theIapNo != iapControl.theIapProductNoInIapControl)
			{
				Debug.Log("Error!!! tap PacketItemId's iapNo=" + theIapNo.ToString() + ",but buyFailIapNo=" + iapControl.theIapProductNoInIapControl.ToString());
				return;
			}
			
			Debug.Log ("BUY IAP fail for " + theIapNo.ToString());
		}
		else
		{
			Debug.Log ("!!!! not show failMenu for buy lmtPacket, curr buy iap=" + iapControl.theIapProductNoInIapControl);
		}		
	}

	
	
	/// <summary>
	/// Needs one of the four bag products and iapControl.isWaittingAddIapReward, plus a match with
	/// theIapNo, before any reward is granted.
	/// </summary>
	private void BuyIapSuccess()
	{		
		if(	((iapControl.theIapProductNoInIapControl == iapControl.IapProductNo.Rmb3Bag_limitTimeBagActivity
		   ||	iapControl.theIapProductNoInIapControl == iapControl.IapProductNo.Rmb20Bag_limitTimeBagActivity 
			||	iapControl.theIapProductNoInIapControl == iapControl.IapProductNo.Rmb1Bag_ios_limitTimeBagActivity
			||	iapControl.theIapProductNoInIapControl == iapControl.IapProductNo.Rmb3Bag_ios_limitTimeBagActivity
		) 
		   && iapControl.isWaittingAddIapReward)			 
		   )
		{
			if(theIapNo != iapControl.theIapProductNoInIapControl)
			{
				Debug.Log("Error!!! tap PacketItemId's iapNo=" + theIapNo.ToString() + ",but buySuccessIapNo=" + iapControl.theIapProductNoInIapControl.ToString());
				return;
			}
			
			Debug.Log ("SHOW BUY IAP Success!!!  theIapNo="+theIapNo.ToString()+", thePacketItemId="+theTappedPacketItemId);
			
			GameDate.CheckIsStoreBuriedPointForOneActive(4);		//4— xianShiNaHaoLiBuriedPoint_isNeedBuriedPoint
			
			// go to show getRewardMenu
			ToShowGetAwardMenu(theTappedPacketItemId);	
		}
		else
		{
			Debug.Log ("!!!! not show successMenu for buy lmtPacket, curr buy iap=" + iapControl.theIapProductNoInIapControl);
		}	
	}
	
	
	
	/// <summary>
	/// Hides the page first, then loads the reward prefab from Resources if none exists, parents it
	/// beside this page at the same x and y with z -85, and routes its cancel event to
	/// CloseGetRewardMenu.
	/// </summary>
	private void ToShowGetAwardMenu(int itemId)
	{
		activitysListMenuManager.Instance.currLmtPacketPageShowState = LimitPacketPageShowState.ShowGetLmtPacketBagMenu;
        activitysListMenuManager.Instance.PlayWindowSound();
		
		
		//this packet page obj hide to deactive
		gameObject.SetActive(false);
		activitysListMenuManager.Instance.HidePageBtnsAndArrowBtns();
		
		
		// show
		if(getRewardMenuObj == null)
		{
			getRewardMenuObj = Instantiate(Resources.Load ("getRewardsMenuPfb")) as GameObject;
			getRewardMenuObj.transform.parent = myTrans.parent;
			getRewardMenuObj.transform.localPosition = new Vector3(myTrans.localPosition.x, myTrans.localPosition.y, -85);
			getRewardMenuObj.GetComponent<getRwardsMenu>().theBtnViewCamera = activitysListMenuManager.Instance.pageCameraObj.GetComponent<Camera>();			
			getRewardMenuObj.GetComponent<getRwardsMenu>().playCancelSoundEvent += CloseGetRewardMenu;
		}
		
		// Activated and initialised before InitRewardsInGetRwardMenu fills its icons.
		getRewardMenuObj.SetActive(true);
		getRewardMenuObj.GetComponent<getRwardsMenu>().InitGetRewardMenu();
		
        LimitPacket oneLmtTimePacketBag = activitysListMenuManager.Instance.theLmtPacketActivity.GetPacketItem(itemId);
		InitRewardsInGetRwardMenu(oneLmtTimePacketBag);
        
	}
	#endregion
	
	// ------------- tap btn ---------
	private bool CheckTapItemIsOutOfItemsShowRect(int itemId)
	{	
		// Scans packet numbers 1..count for a matching Id; with no match the index stays 0 and the
		// first item is tested. Example: item at y 300 spans 240..360 and is out only if 360 <=
		// bottom marker y or 240 >= top marker y, so partly visible items count as in.
		bool isTapOutOfRect = false;
        int curLmtPacketItemIndex = 0;
        for(int i=0; i < lmtPacketListCount; i++)
        {
            LimitPacket tmpLmtPacketItem = activitysListMenuManager.Instance.theLmtPacketActivity.GetPacketItem(i+1);
            if(tmpLmtPacketItem.Id == itemId)
            {
                curLmtPacketItemIndex = i;
                break;    
            }
        } 
        
		Vector3 tmpPos = lmtPacketItemsObjArr[curLmtPacketItemIndex].transform.position; 
		float thePacketItemTopPosY = tmpPos.y + itemHeight*0.5f;
		float thePacketItemBottomPosY = tmpPos.y - itemHeight*0.5f;
		
		if( thePacketItemTopPosY <= downLimitPosObj_showRect.transform.position.y || thePacketItemBottomPosY >= topLimitPosObj_showRect.transform.position.y)
		{
			isTapOutOfRect = true;
		}			
		
		return isTapOutOfRect;  
	}
	
	/// <summary>
	/// Only the first GetIcoArrLen entries are shown and stored; later entries are neither shown
	/// nor added, though ResetShowingIapIcoObjPos receives the full item count.
	/// </summary>
	private void InitRewardsInGetRwardMenu(LimitPacket oneLmtTimePacketBag)
	{
		
		bool isGemGet_achi_gemTotalNum = false;
		if(oneLmtTimePacketBag != null)
		{
			LimitPacket.LPacketItem[] lPacketItemArr = oneLmtTimePacketBag.ItemList;
			int theIcoArrTotalNum = getRewardMenuObj.GetComponent<getRwardsMenu>().GetIcoArrLen();
			for(int j=0; j < lPacketItemArr.Length; j++)
			{
				if(j < theIcoArrTotalNum)
				{
					int rewardType = lPacketItemArr[j].Type;
					int rewardId = lPacketItemArr[j].Id;
					int rewardNum = lPacketItemArr[j].Num;
					
					string iconSptName = GameDate.GetMailRewardIcoSptName(rewardId, rewardType);
					getRewardMenuObj.GetComponent<getRwardsMenu>().ShowIcoAndNums(j, iconSptName, rewardNum);		
					// Each shown reward is added and stored at once; an id of 401 or 402 also
					// advances the matching purchase achievement by its amount.
					GameDate.AddAndStoreReward(rewardId, rewardNum);	
					
					
					// update and store achi's currNum			
					if(rewardId == 401)
					{
						GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.BuyLeiDa100, rewardNum);
					}
					else if(rewardId == 402)
					{
						GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.BuyBomb100, rewardNum);
					}
					
					
					
					// Remembers whether any reward was a gem, so UpdateTotalGem runs once after
					// the loop rather than per item.
					if(isGemGet_achi_gemTotalNum == false && GameDate.CheckOneRewardIsGem(rewardId))
					{
						isGemGet_achi_gemTotalNum = true;
					}
				}
				else
				{
					break;
				}
			}
			
			getRewardMenuObj.GetComponent<getRwardsMenu>().ResetShowingIapIcoObjPos(lPacketItemArr.Length);
			
			
			// buriedPoint
			CallBuriedPointFun(oneLmtTimePacketBag.RMB);
			
			
			
			// check is show complete achi first
			CheckIsShowAchiCompleteMenu ();

		}
		
		
		if(isGemGet_achi_gemTotalNum)
		{
			// achievement get gem money. change top gem num total num
			activitysListMenuManager.Instance.UpdateTotalGem();			
        }
		
	}
	
	/// <summary>
	/// Only the first two entries of iapLmtTimeActivityBagPriceArr record points, with index 0 or 1
	/// passed on; any other price records nothing.
	/// </summary>
	private void CallBuriedPointFun(int oneLmtTimePacketBagRmb)
	{
		if(oneLmtTimePacketBagRmb == iapControl.iapLmtTimeActivityBagPriceArr[0])
		{
			int tmpLastPassLvlIndex = GameDate.GetNextWaitToPassLevelIndex();
			BuriedPoint.CollectIapGameStagePoint(tmpLastPassLvlIndex);
			BuriedPoint.CollectFirstIapGameStagePoint(tmpLastPassLvlIndex);
			BuriedPoint.CollectActivityXianShiNaHaoLiPoint(0);
			
		}
		else if(oneLmtTimePacketBagRmb == iapControl.iapLmtTimeActivityBagPriceArr[1])
		{
			int tmpLastPassLvlIndex = GameDate.GetNextWaitToPassLevelIndex();
			BuriedPoint.CollectIapGameStagePoint(tmpLastPassLvlIndex);
			BuriedPoint.CollectFirstIapGameStagePoint(tmpLastPassLvlIndex);
			BuriedPoint.CollectActivityXianShiNaHaoLiPoint(1);
		}
        
	}

	// closeGetRewardMenu
    public void CloseGetRewardMenu()
    {
        // Restores the page before deactivating and destroying the menu; after Destroy, Unity's ==
        // null check is true, so ToShowGetAwardMenu builds a fresh one.
        CloseChildMenu();
		
		if(getRewardMenuObj != null)
		{
			getRewardMenuObj.SetActive(false);
			Destroy(getRewardMenuObj);
		}		
    }
    
    /// <summary>
    /// Shared by both child menus: sets the state to Normal, plays the cancel sound, reactivates
    /// this page and its page buttons.
    /// </summary>
    private void CloseChildMenu()
    {
        activitysListMenuManager.Instance.currLmtPacketPageShowState = LimitPacketPageShowState.Normal;
        activitysListMenuManager.Instance.PlayCancelSound();
		gameObject.SetActive(true);
        activitysListMenuManager.Instance.ShowPageBtnsAndArrowBtns();
    }
	
	
	// check&showAchiCompleteMenu
	private void CheckIsShowAchiCompleteMenu()
	{
		// Only the BuyLeiDa100 achievement is checked here, and only when achiCheckObj.Instance
		// exists.
		if(achiCheckObj.Instance != null)
		{
			achiCheckObj.Instance.CheckAndShowCompleteAchiMenu(GameDate.AchievementIdName.BuyLeiDa100);
		}
	}	
	 
	
	#region  -----------------touch to scroll part ---------	
	/// <summary>
	/// The counters keep subscriptions paired. Example: 0/0 becomes 1/0 and subscribes; a second
	/// StartTouch returns since 1 &gt; 0; EndTouch makes 1/1 and unsubscribes.
	/// </summary>
	public void StartTouch()
	{				
		if(startTouch_num > endTouch_num)
		{
			return;
		}
		startTouch_num ++;		
		
		IT_Gesture.onDraggingStartE +=  OnDraggingStart; 
		IT_Gesture.onDraggingE += OnDragging; 
		IT_Gesture.onDraggingEndE += OnDraggingEnd;
	}
	
	public void EndTouch()
	{		
		if(endTouch_num >= startTouch_num)
		{
			return;
		}
		endTouch_num ++;
		
		IT_Gesture.onDraggingStartE -=  OnDraggingStart; 
		IT_Gesture.onDraggingE -= OnDragging;
		IT_Gesture.onDraggingEndE -= OnDraggingEnd;	
	}
	
	private Vector3 hitPoint;
	private int startTouch_num;
	private int endTouch_num;
	/// <summary>
	/// Handlers return while no touch is open (ends not behind starts); hitPoint holds the last
	/// world-space touch point.
	/// </summary>
	private void OnDraggingStart(DragInfo dragInfo)
	{
		if(endTouch_num >= startTouch_num)
		{
			return;
		}
		
		
		hitPoint = theCamera.ScreenToWorldPoint(dragInfo.pos);		
	}
	
	private void OnDragging(DragInfo dragInfo)
	{
		if(endTouch_num >= startTouch_num)
		{
			return;
		}
		
		
		// Both branches pass currPnt.y - hitPoint.y, so the sign carries direction; hitPoint is
		// updated each call, keeping moves incremental.
		Vector3 currPnt = theCamera.ScreenToWorldPoint(dragInfo.pos);			
		
		if(currPnt.y > hitPoint.y)
		{
			illsMoveDirY(currPnt.y-hitPoint.y);
		}
		else if(currPnt.y < hitPoint.y)
		{				
			illsMoveDirY(currPnt.y - hitPoint.y);
		}
		else
		{
		}
		hitPoint = currPnt;		
	}
	
	private void OnDraggingEnd (DragInfo dragInfo)
	{		
		// Applies the last delta only when the release point lies strictly between the list limit
		// markers.
		Vector3 currPnt = theCamera.ScreenToWorldPoint(dragInfo.pos);			
		// not move out of first and last item
		if(currPnt.y > hitPoint.y)
		{	
			if(CheckIsTouchPosOutOfItemsShowRect(currPnt))
			{
                return;     
            }
			illsMoveDirY(currPnt.y-hitPoint.y);
		}
		else if(currPnt.y < hitPoint.y)
		{				
			if(CheckIsTouchPosOutOfItemsShowRect(currPnt))
			{
                return;     
            }
			illsMoveDirY(currPnt.y - hitPoint.y);
		}
		else
		{
		}
	}
	
	
	/// <summary>
	/// A move that would leave the range is dropped whole, not clamped. Example: top limit 300,
	/// list at 310: a drag of 15 reaches 325 &gt; 320 and is dropped, a drag of 5 moves it to 315.
	/// </summary>
	private void illsMoveDirY(float dragDisY)
	{
		if(IsOutOfDragRange(dragDisY))
		{
			return;
		}
		
		packetItemsPartObj.transform.position = new Vector3(packetItemsPartObj.transform.position.x, packetItemsPartObj.transform.position.y + dragDisY, packetItemsPartObj.transform.position.z);
	}
	
	private bool IsOutOfDragRange(float moveDisY)
	{
		// Allows 20 units of slack beyond each list limit marker.
		if(packetItemsPartObj.transform.position.y + moveDisY > topLimitPosObj_list.transform.position.y + 20 || packetItemsPartObj.transform.position.y + moveDisY < downLimitPosObj_list.transform.position.y - 20)
		{
			return true;
		}
		
		return false;
	}	
	
	/// <summary>
	/// Compares the touch y with the list limit markers, not the show-rect markers; touches at or
	/// beyond them count as out.
	/// </summary>
	private bool CheckIsTouchPosOutOfItemsShowRect(Vector3 currPnt)
	{
		bool isOutOfRect = false;
		if(currPnt.y >= topLimitPosObj_list.transform.position.y || currPnt.y <= downLimitPosObj_list.transform.position.y)
		{
			isOutOfRect = true;
		}	
		
		return isOutOfRect;
	}
	
	#endregion	
}
