/*
 * Builds and runs the limited-time shop page. SetVabs reads the current shop activity from
 * activitysListMenuManager.Instance, fills the description and open-time text, and stacks one row
 * per shop entry from the prefab. A tap on a row's buy button goes to ToBuyOneLmtShopItem, which
 * ignores rows outside the visible rect and reads the price shown on that row.
 * CheckAndBuyTheLmtShopItem then opens a not-enough-gems menu or an over-max menu, or it deducts
 * gems and opens the reward menu, which grants the items. Each child menu hides this page and the
 * manager's page buttons, and CloseChildMenu restores them. Drag scrolling attaches to IT_Gesture
 * events in StartTouch and detaches in EndTouch, and paired counters keep these calls balanced.
 */
using UnityEngine;
using System;

using DG.Tweening;
using PathologicalGames;



public class limitShopActivityMenu : MonoBehaviour
{
	public tk2dUILayout propBuyItemPfb;
	public tk2dUIScrollableArea limitShopActivityMenuScrollArea;
	public GameObject titleAndInfosPartObj;
	public GameObject infoTextObj;
	public GameObject openTimeTextObj;
	public GameObject lmtShopItemsPartObj;
	/// <summary>
	/// The visible window for rows. A tapped row is ignored unless part of it lies between the
	/// lower and upper of these two world y values.
	/// </summary>
	public GameObject topLimitPosObj_showRect;
	public GameObject downLimitPosObj_showRect;
	
	
	GameObject[] lmtPacketItemsObjArr;
	/// <summary>
	/// Rows are stored by list position. A slot stays null when GetShopItem returns null for that
	/// position.
	/// </summary>
	GameObject[] lmtShopItemsObjArr;
	GameObject getRewardMenuObj;
	Transform myTrans;
	
	bool hasInit = false;
	int lmtShopListCount;
	
	Vector3 firstItemLocalPos;
	/// <summary>
	/// The step between row centres (113) is larger than the row height (104), which leaves a gap
	/// between rows.
	/// </summary>
	float disHeight_eachItem;
	float itemHeight;
	/// <summary>
	/// This is static, so every instance shares it. It is true while a drag runs and is cleared 0.7
	/// seconds after the drag ends.
	/// </summary>
	public static bool blnDragging = false;
	
	
	/// <summary>
	/// These are the world y limits for the item container while dragging. OnDraggingEnd also uses
	/// them as the touch bounds.
	/// </summary>
	public GameObject topLimitPosObj_list;
	public GameObject downLimitPosObj_list;
	public Camera theCamera;
	/// <summary>
	/// The world point from the previous drag event, so each OnDragging call moves the list only by
	/// the new delta.
	/// </summary>
	Vector3 hitPoint;
	/// <summary>
	/// The handlers count as attached while startTouch_num is greater than endTouch_num.
	/// </summary>
	int startTouch_num;
	int endTouch_num;
	/// <summary>
	/// ToBuyOneLmtShopItem sets this, and the purchase and reward steps that follow read it.
	/// </summary>
	int theTappedShopItemId;
	
	
	public  void InitSelf()
	{
		// Only the first call sets the layout constants and builds the rows, so a repeat call does
		// not make duplicate rows.
		if(!hasInit)
		{
			myTrans = this.transform;
			hasInit = true;
			
			this.firstItemLocalPos = new Vector3(0.0f, 0.0f, 0.0f);
			this.disHeight_eachItem = 113.0f;
			this.itemHeight = 104.0f;
			
			SetVabs();
		}
	}
	
	
	
	void OnDestroy()
	{
		// The gesture events must be detached here, or IT_Gesture would keep calling handlers on a
		// destroyed object.
		EndTouch();
	}
	
	
	
	public void EndTouchWhenClose()
	{
		EndTouch();
	}

	
	
	
	void SetVabs()
	{
		string desc = activitysListMenuManager.Instance.theLmtShopActivity.Des;
		TActivityBean.TTime startTime = activitysListMenuManager.Instance.theLmtShopActivity.STime;
		TActivityBean.TTime endTime = activitysListMenuManager.Instance.theLmtShopActivity.ETime;

		// Shop entries are fetched by 1-based position, so row idx holds entry idx + 1.
		this.lmtShopListCount = activitysListMenuManager.Instance.theLmtShopActivity.GetShopListCount ();
		this.lmtShopItemsObjArr = new GameObject[lmtShopListCount];
		
		// With more than four entries, the top drag limit is raised above the bottom limit. With 6
		// entries it becomes down.y + (6-5)*113 + 40, which is down.y + 153. With four or fewer it
		// is left as it is.
		if(lmtShopListCount > 4)
		{
			this.topLimitPosObj_list.transform.position = new Vector3(this.topLimitPosObj_list.transform.position.x,
			                                                   this.downLimitPosObj_list.transform.position.y + (lmtShopListCount - 5) * this.disHeight_eachItem + 40.0f,
			                                                   this.topLimitPosObj_list.transform.position.z);
		}
	
		
		if(this.titleAndInfosPartObj != null)
		{
			this.titleAndInfosPartObj.SetActive(true);
		}
	
		
		if(this.infoTextObj != null)
		{
			GameDate.SetOneTextMesh(this.infoTextObj.GetComponent<TextMesh>(), desc, 29);
		}

		
		if(this.openTimeTextObj)
		{
			string timeString = startTime._year.ToString() + "." + startTime._month.ToString()  + "." + startTime._day.ToString()  + " "
				+ GameDate.GetFormatTime(startTime._hour) + ":" + GameDate.GetFormatTime(startTime._minute) + ":" + GameDate.GetFormatTime(startTime._second);
			timeString = timeString + "--" + endTime._year.ToString() + "." + endTime._month.ToString()  + "." + endTime._day.ToString()  + " "
				+ GameDate.GetFormatTime(endTime._hour) + ":" + GameDate.GetFormatTime(endTime._minute) + ":" + GameDate.GetFormatTime(endTime._second);
			this.openTimeTextObj.GetComponent<TextMesh>().text = timeString;
		}
		
		
		this.lmtShopItemsPartObj.SetActive(true);
	
		// Rows start at the prefab's own local y and go downward.
		float startY = this.propBuyItemPfb.transform.localPosition.y;
		for(int idx = 0; idx < this.lmtShopItemsObjArr.Length; idx++)
		{
			LimitShopItem oneLmtShopItemBean = activitysListMenuManager.Instance.theLmtShopActivity.GetShopItem(idx + 1);
			
			if(null != oneLmtShopItemBean)
			{
				// An entry with no items ends the whole build. Later rows are not created, and
				// ContentLength is not set.
				if(oneLmtShopItemBean.ItemList == null || oneLmtShopItemBean.ItemList.Length == 0)
				{
					return;
				}
				LimitShopItem.LShopItem[] TItemArr = oneLmtShopItemBean.ItemList;
				// A row shows only the first item's count, id and icon, even when the entry holds
				// several items.
				int itemNum =TItemArr[0].Num;
				int itemOrignPrice = GameDate.GetOneLmtShopItemPropOriPrice(TItemArr[0].Id,itemNum);
				int itemShopId = oneLmtShopItemBean.Id;
				int propId = TItemArr[0].Id;
				//discount
				int itemPrice = 0;
				if(oneLmtShopItemBean.Percent == 100)
				{
					itemPrice = itemOrignPrice;
				}
				else
				{
					// The percent is applied and rounded half away from zero. For example, 50% of
					// 33 gives 16.5, which becomes 17, and 80% of 25 gives 20.
					double tPrice = (oneLmtShopItemBean.Percent) * itemOrignPrice * 0.01d;
					itemPrice = (int)Math.Round(tPrice, 0, MidpointRounding.AwayFromZero);
				}
				//end discount
				
				string thePropSptName = GameDate.GetMailRewardIcoSptName(TItemArr[0].Id, TItemArr[0].Type);
				string finalPropInfoSptName = GameDate.GetOneLmtShopItemPropInfoSptName(TItemArr[0].Type,TItemArr[0].Id);
				
				tk2dUILayout thePropLayout  = Instantiate(propBuyItemPfb) as tk2dUILayout;
				thePropLayout.gameObject.SetActive(true);
				thePropLayout.transform.parent = limitShopActivityMenuScrollArea.ContentLayoutContainer.transform;
				thePropLayout.transform.localPosition = new Vector3(firstItemLocalPos.x + 32.0f, startY, firstItemLocalPos.z);
				thePropLayout.transform.localScale = new Vector3(0.95f, 0.95f, 1.0f);
				// Both buy events lead to the same purchase path. The prop id is ignored.
				thePropLayout.gameObject.GetComponent<propBuyItemPfb>().buyBtnPressEvent += ToBuyOneLmtShopItem;
				thePropLayout.gameObject.GetComponent<propBuyItemPfb>().buyBtnPressWithPropIdEvent += ToBuyOneLmtShopItemWithPropId;
				thePropLayout.gameObject.GetComponent<propBuyItemPfb>().InitSelf(itemNum, itemPrice, thePropSptName, finalPropInfoSptName, itemShopId,propId,this.theCamera);
				startY = startY - this.disHeight_eachItem;
				
				this.lmtShopItemsObjArr[idx] = thePropLayout.gameObject;
			}
		}
		
		// The scroll length is the total distance the rows took up. With the prefab at y 0 and 3
		// rows, startY ends at -339, so the length is 339.
		limitShopActivityMenuScrollArea.ContentLength = Mathf.Abs(startY);
	}
	
	
	
	
	
	
	void ToBuyOneLmtShopItem(int tappedShopItemId)
	{
		// A tap on a row scrolled out of the visible rect is dropped before any purchase logic
		// runs.
		if(CheckTapItemIsOutOfItemsShowRect(tappedShopItemId))
		{
			return;
		}
		
		LimitShopItem oneLmtShopItemBean = activitysListMenuManager.Instance.theLmtShopActivity.GetShopItem(tappedShopItemId);
		this.theTappedShopItemId = tappedShopItemId;
		
		int theItemPrice = 0;
		
		// The price is taken from the row whose GetThePropNo matches the tapped id. If several
		// rows match, the last one wins.
		for(int idx = 0; idx < this.lmtShopItemsObjArr.Length; idx++)
		{
			if(this.lmtShopItemsObjArr[idx] != null && this.theTappedShopItemId == this.lmtShopItemsObjArr[idx].GetComponent<propBuyItemPfb>().GetThePropNo())
			{
				theItemPrice = this.lmtShopItemsObjArr[idx].GetComponent<propBuyItemPfb>().GetThePropPrice();
			}
		}
	
		CheckAndBuyTheLmtShopItem(theItemPrice);
	}
	
	
	void ToBuyOneLmtShopItemWithPropId(int tappedShopItemId,int tappedShopItemPropId)
	{
		ToBuyOneLmtShopItem (tappedShopItemId);
	}
	
	void CheckAndBuyTheLmtShopItem(int payPrice)
	{
		int currGemNum = BagControls.getBagData(PropBaseDataClass.PropID.gemStone);

		if(currGemNum >= payPrice)
		{
			// The over-max check runs only when there are enough gems, and it runs before any gems
			// are deducted.
			int willMoreThanMaxPropId = IsPropWillMoreThanMaxNum(this.theTappedShopItemId);
			if(willMoreThanMaxPropId != -1)
			{
				ShowWillMoreThanMaxPropNumMenu(willMoreThanMaxPropId);
			}
			else
			{
				// Gems are deducted here. The items themselves are granted later, in
				// InitRewardsInGetRwardMenu.
				currGemNum = currGemNum - payPrice;
                BagControls.setBagData(PropBaseDataClass.PropID.gemStone, currGemNum);
				activitysListMenuManager.Instance.UpdateTotalGem();
				
				GameDate.CheckIsStoreBuriedPointForOneActive(5);
				
				ToShowGetAwardMenu(this.theTappedShopItemId);
			}
		}
		else
		{
			ShowLessMoneyMenu();
		}
	}
	
	/// <summary>
	/// Returns the id of the first prop in the entry that would go over its maximum, or -1 if none
	/// would.
	/// </summary>
	int IsPropWillMoreThanMaxNum(int theLmtShopItemId)
	{
		int returnVal = -1;
		
		LimitShopItem oneLmtShopItemBean = activitysListMenuManager.Instance.theLmtShopActivity.GetShopItem(theLmtShopItemId);
		LimitShopItem.LShopItem[] TItemArr = oneLmtShopItemBean.ItemList;
		
		for(int idx = 0; idx < TItemArr.Length; idx++)
		{
			int tPropId = TItemArr[idx].Id;
			int tPropNum = TItemArr[idx].Num;
			
			
			if(GameDate.CheckOnePropWillMoreThanMaxNumOrNotForActivity(tPropId, tPropNum))
			{
				returnVal = tPropId;
				
				break;
			}
		}
		
		return returnVal;
	}
	
	
	
	void ShowWillMoreThanMaxPropNumMenu(int willMoreThanMaxPropId)
	{
		// The page is hidden and the manager shows the child menu. When that menu closes, the
		// manager is expected to call CloseWillMoreThanMaxPropMenuDone.
		activitysListMenuManager.Instance.currLmtShopPageShowState = LimitShopPageShowState.ShowWillMoreThanMaxPropNumMenu;
		activitysListMenuManager.Instance.PlayWindowSound();
		
		this.gameObject.SetActive(false);
		activitysListMenuManager.Instance.HidePageBtnsAndArrowBtns();
		
		activitysListMenuManager.Instance.ShowWillMoreThanMaxPropNumMenu(willMoreThanMaxPropId);
	}
	
	//callBack function
	public void CloseWillMoreThanMaxPropMenuDone()
	{
		CloseChildMenu();
	}
	
	
	
	void ShowLessMoneyMenu()
	{
		activitysListMenuManager.Instance.currLmtShopPageShowState = LimitShopPageShowState.ShowLessMoneyMenu;
		activitysListMenuManager.Instance.PlayWindowSound();
		
		this.gameObject.SetActive(false);
		activitysListMenuManager.Instance.HidePageBtnsAndArrowBtns();
		
		activitysListMenuManager.Instance.ShowLessMoneyMenu();
	}
	
	//callBack function
	public void CloseLessMoneyMenuDone()
	{
		CloseChildMenu();
	}
	
	
	
	void ToShowGetAwardMenu(int itemId)
	{
		activitysListMenuManager.Instance.currLmtShopPageShowState = LimitShopPageShowState.ShowGetLmtBagMenu;
		activitysListMenuManager.Instance.PlayWindowSound();
		
		this.gameObject.SetActive(false);
		activitysListMenuManager.Instance.HidePageBtnsAndArrowBtns();
	
		if(this.getRewardMenuObj == null)
		{
			// The reward menu is created on first use. It is placed under this page's parent at
			// the same x and y, with z at -85.
			this.getRewardMenuObj = Instantiate(Resources.Load("getRewardsMenuPfb")) as GameObject;
			this.getRewardMenuObj.transform.parent = myTrans.parent;
			this.getRewardMenuObj.transform.localPosition = new Vector3(myTrans.localPosition.x,
			                                                       myTrans.localPosition.y,
			                                                       -8.5f	* 10.0f);
			
			this.getRewardMenuObj.GetComponent<getRwardsMenu>().theBtnViewCamera = activitysListMenuManager.Instance.pageCameraObj.GetComponent<Camera>();
			// The reward menu's cancel sound event is also its close signal, so it leads to
			// CloseGetRewardMenu.
			getRewardMenuObj.GetComponent<getRwardsMenu>().playCancelSoundEvent += CloseGetRewardMenu;
		}
		
		this.getRewardMenuObj.SetActive(true);
		this.getRewardMenuObj.GetComponent<getRwardsMenu>().InitGetRewardMenu();
		
		
		LimitShopItem oneLmtTimeShopItem = activitysListMenuManager.Instance.theLmtShopActivity.GetShopItem(itemId);
		InitRewardsInGetRwardMenu(oneLmtTimeShopItem);
	}
	
	
	
	
	
	/// <summary>
	/// Finds the row for the id by scanning the 1-based entries, and falls back to row 0 if there
	/// is no match. A row is out of view when its top is at or below the lower limit, or its bottom
	/// is at or above the upper limit. A centre y of 100 with height 104 gives a top of 152 and a
	/// bottom of 48.
	/// </summary>
	bool CheckTapItemIsOutOfItemsShowRect(int itemId)
	{
		bool returnVal = false;
		
		int itemIdx = 0;
		for(int j = 0;j<this.lmtShopListCount;j++)
		{
			LimitShopItem oneLmtShopItemBean = activitysListMenuManager.Instance.theLmtShopActivity.GetShopItem(j+1);
			if(oneLmtShopItemBean.Id == itemId)
			{
				itemIdx = j;
				break;
			}
		}

		Vector3 itemPos = this.lmtShopItemsObjArr[itemIdx].transform.position;
		float itemTopPos = itemPos.y + this.itemHeight * 0.5f;
		float itemDownPos = itemPos.y - this.itemHeight * 0.5f;
		if(itemTopPos <= this.downLimitPosObj_showRect.transform.position.y || itemDownPos >= this.topLimitPosObj_showRect.transform.position.y)
		{
			returnVal = true;
		}
		return returnVal;
	}
	
	
	//多个道具显示的显示界面
	void InitRewardsInGetRwardMenu(LimitShopItem oneLmtTimeShopItem)
	{
		// This is set when any granted reward counts as a gem, so the gem total is refreshed once
		// after the loop.
		bool needUpMd = false;

		if(oneLmtTimeShopItem != null)
		{
			LimitShopItem.LShopItem[] TItemArr = oneLmtTimeShopItem.ItemList;
			
			int needShowAwardIcoNum =  this.getRewardMenuObj.GetComponent<getRwardsMenu>().GetIcoArrLen();
			// Only as many items as the reward menu has icons are shown and granted. Any items
			// past that are skipped by the break.
			for(int j = 0;j < TItemArr.Length; j++)
			{
				if(j < needShowAwardIcoNum)
				{
					int propType = TItemArr[j].Type;
					int propId = TItemArr[j].Id;
					int propNum = TItemArr[j].Num;
					string propIcoSptName = GameDate.GetMailRewardIcoSptName(propId, propType);
					this.getRewardMenuObj.GetComponent<getRwardsMenu>().ShowIcoAndNums(j,propIcoSptName,propNum);
					// Granting happens inside this display loop, so a skipped item is never added.
					GameDate.AddAndStoreReward(propId, propNum);
					
					// Two specific prop ids also add their count to the matching achievement
					// counters.
					if(propId == 401)
					{
						GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.BuyLeiDa100, propNum);
					}
					else if(propId == 402)
					{
						GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.BuyBomb100, propNum);
					}
					
					
					if(!needUpMd )
					{
						if(GameDate.CheckOneRewardIsGem(propId))
						{
							needUpMd = true;
						}
					}
					
					//add buried point for buying props with gems
					GameDate.StoreBuriedPointForBuyPropsWithGems(propType, propId, propNum);
					//end add buried point for buying props with gems
				}
				else
				{
					break;
				}
			}
			
			// The full item count is passed, even when the loop shown fewer items.
			this.getRewardMenuObj.GetComponent<getRwardsMenu>().ResetShowingIapIcoObjPos(TItemArr.Length);
		}
		
		
		if(needUpMd)
		{
			activitysListMenuManager.Instance.UpdateTotalGem();
		}
		
		CheckIsShowAchiCompleteMenu();
	}
	
	
	//callBack function
	public void CloseGetRewardMenu()
	{
		CloseChildMenu();
		// Destroying the object makes the null check in ToShowGetAwardMenu rebuild it on the next
		// purchase.
		if(this.getRewardMenuObj != null)
		{
			this.getRewardMenuObj.SetActive(false);
			Destroy(this.getRewardMenuObj);
		}
	}
	
	
	void CloseChildMenu()
	{
		activitysListMenuManager.Instance.currLmtShopPageShowState = LimitShopPageShowState.Normal;
		activitysListMenuManager.Instance.PlayCancelSound();
		
		this.gameObject.SetActive(true);
		activitysListMenuManager.Instance.ShowPageBtnsAndArrowBtns();
	}
	
	void CheckIsShowAchiCompleteMenu()
	{
		if(achiCheckObj.Instance !=null)
		{
			// Only this one achievement is checked here after a purchase.
			achiCheckObj.Instance.CheckAndShowCompleteAchiMenu(GameDate.AchievementIdName.BuyLeiDa100);
		}
	}
	
	//**********************************************************************************

	
	
	public void StartTouch()
	{
		// If the handlers are already attached, the call returns, so they are never added twice.
		// From (0,0), the first call attaches them and moves to (1,0). A second call returns.
		// EndTouch then moves to (1,1).
		if(this.startTouch_num > this.endTouch_num)
		{
			return;
		}
		
		this.startTouch_num++;
		IT_Gesture.onDraggingStartE += OnDraggingStart;
		IT_Gesture.onDraggingE += OnDragging;
		IT_Gesture.onDraggingEndE += OnDraggingEnd;
	}
	
	public void EndTouch()
	{
		// This returns when the handlers are not attached, so an extra call from close or destroy
		// does nothing.
		if(this.endTouch_num >= this.startTouch_num)
		{
			return;
		}
		
		this.endTouch_num++;
		IT_Gesture.onDraggingStartE -= OnDraggingStart;
		IT_Gesture.onDraggingE -= OnDragging;
		IT_Gesture.onDraggingEndE -= OnDraggingEnd;
	}
	
	
	void OnDraggingStart(DragInfo dragInfo) 
	{ 
		blnDragging = true;

		// blnDragging is set even when the handlers count as detached. Only the hit point update
		// is skipped.
		if(this.endTouch_num >= this.startTouch_num)
		{
			return;
		}
		
		this.hitPoint = this.theCamera.ScreenToWorldPoint(dragInfo.pos);
	}
	void DiableDragging()
	{
		blnDragging = false;
	}
	void OnDragging(DragInfo dragInfo) 
	{ 
		blnDragging = true;

		if(this.endTouch_num >= this.startTouch_num)
		{
			return;
		}
		
		Vector3 currPnt = this.theCamera.ScreenToWorldPoint(dragInfo.pos);

		// Both branches pass the signed delta. When there is no vertical change, no move is made.
		if(currPnt.y > this.hitPoint.y) 
		{
			illsMoveDirY(currPnt.y - this.hitPoint.y);
		}
		else if(currPnt.y < this.hitPoint.y) 
		{
			illsMoveDirY(currPnt.y - this.hitPoint.y);
		}
		else 
		{
		}
		
		// The hit point moves even when illsMoveDirY rejects the move, so the list does not jump
		// once it is back in range.
		this.hitPoint = currPnt;
	}
	
	void OnDraggingEnd(DragInfo dragInfo)
	{
		// The flag is cleared by method name after a delay, so renaming DiableDragging would leave
		// it set.
		Invoke("DiableDragging",0.7f);
		
		Vector3 currPnt = this.theCamera.ScreenToWorldPoint(dragInfo.pos);
		if(currPnt.y > this.hitPoint.y)
		{
			// The final delta is dropped if the finger lifts outside the list limits.
			if(CheckIsTouchPosOutOfItemsShowRect(currPnt))
			{
				return;
			}
			illsMoveDirY(currPnt.y - this.hitPoint.y);
		}
		else if(currPnt.y < this.hitPoint.y) 
		{
			if(CheckIsTouchPosOutOfItemsShowRect(currPnt))
			{
				return;
			}
			illsMoveDirY(currPnt.y - this.hitPoint.y);
		}
		else 
		{
		}
	}
	
	void illsMoveDirY(float dragDisY)
	{
		if(IsOutOfDragRange(dragDisY))
		{
			return;
		}
		
		// The whole item container moves by the drag delta in world y.
		this.lmtShopItemsPartObj.transform.position = new Vector3( this.lmtShopItemsPartObj.transform.position.x, 
		                                                this.lmtShopItemsPartObj.transform.position.y + dragDisY, 
		                                                this.lmtShopItemsPartObj.transform.position.z);
	}
	
	
	bool IsOutOfDragRange(float moveDisY)
	{
		// The container may go 20 units past either list limit before a move is refused.
		if(this.lmtShopItemsPartObj.transform.position.y + moveDisY > this.topLimitPosObj_list.transform.position.y + 20.0f 
		   || this.lmtShopItemsPartObj.transform.position.y + moveDisY < this.downLimitPosObj_list.transform.position.y - 20.0f)
		{
			return true;
		}
		
		return false;
	}
	
	bool CheckIsTouchPosOutOfItemsShowRect(Vector3 currPnt)
	{
		bool returnVal = false;
		
		// A point exactly on a limit counts as outside.
		if(currPnt.y >= this.topLimitPosObj_list.transform.position.y || currPnt.y <= this.downLimitPosObj_list.transform.position.y)
		{
			returnVal = true;
		}
		
		return returnVal;
	}
}
