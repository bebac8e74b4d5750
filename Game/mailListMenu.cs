/*
 * Drives the mail popup. It builds one item prefab per entry in TMailManager._Mails, sends open
 * and claim requests to the server, and then shows the single-mail view or a reward window. While
 * a reply is pending, askLookMailState or askGetRewardState is 1. The response handler sets it to
 * 2, and Update makes the panel switch on the next frame and sets it back to 0. A 5-second
 * WaitResetAskMsgState timer clears a state that is stuck at 1. showingChildMenuState records
 * which panel is up, and the drag handlers scroll the list only while it is 0.
 * InitTMailManagerResponse must be called before replies can arrive.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Cryption;

public partial class mailListMenu : MonoBehaviour {
	public GameObject mailListMenuObj;
	public GameObject mailItemsParentObj;
	public GameObject getAllMailBtnObj;
	/// <summary>
	/// Upper and lower bounds for scrolling mailItemsParentObj. ResetTopLimitPos moves the top
	/// bound to match the mail count, and IsOutOfDragRange allows 20 units past either bound.
	/// </summary>
	public GameObject topLimitPosObj_list;
	public GameObject downLimitPosObj_list;
	public GameObject topAddGemBtnAndAddPowerBtnObj;
	public GameObject closeBtnObj;
	public GameObject commonBgObj;
	public GameObject oneMailMenuObj;
	public GameObject willMoreThanMaxNumMenuObj;
	public GameObject willMoreThanTextObj;
	/// <summary>
	/// The band between this object and downOutTapMailItemRectLmtObj is where item titles are shown
	/// and taps are accepted. InitVabs positions both objects.
	/// </summary>
	public GameObject upOutTapMailItemRectLmtObj;
	public GameObject downOutTapMailItemRectLmtObj;
	/// <summary>
	/// Instantiated lazily by ShowGetRewardMenu. Each InitMailListMenu sets it back to null, so the
	/// first reward claimed after reopening creates a new instance.
	/// </summary>
	private GameObject getRewardMenuObj;
	
	/*main menu states: no open or open*/
	public bool hasInitMailListSign;
	/// <summary>
	/// 0 means the list is showing, 1 the single-mail view, and 2 the reward menu. OnDraggingStart,
	/// OnDragging and OnDraggingEnd ignore input unless this is 0.
	/// </summary>
	public int showingChildMenuState;
	
	//记录所有信息邮件item列表. record all mail item arr
	private ArrayList mailItemArrList;
	
	/// <summary>
	/// Raised by GetMailListResponseFromService after the server answers a list request started
	/// with AskServiceToGetMailList.
	/// </summary>
	public delegate void GetMailListFinishedHandleEvent();
	public event GetMailListFinishedHandleEvent GetMailListFinishedEvent;
	public delegate void closeMailListMenuHandleEvent();
	public event closeMailListMenuHandleEvent closeMailListMenuEvent;
	public delegate void closeMailListMenuToShopAddIapPageHandleEvent();
	public event closeMailListMenuHandleEvent closeMailListMenuToShopAddIapPageEvent;
	public delegate void closeMailListMenuToShopAddPowerPageHandleEvent();
	public event closeMailListMenuHandleEvent closeMailListMenuToShopAddPowerPageEvent;
	public delegate void playCancelSoundHandleEvent();
	public event playCancelSoundHandleEvent playCancelSoundEvent;
	public delegate void updateTotalGemHandleEvent();
	public event updateTotalGemHandleEvent updateTotalGemEvent;
	public delegate void playWindowSoundHandleEvent();
	public event playWindowSoundHandleEvent playWindowSoundEvent;
	
	
	/// <summary>
	/// The response handlers only set a state to 2, and the switch between panels happens here. The
	/// look state is checked first, so if both states are 2 in the same frame, the reward menu
	/// opens one frame later.
	/// </summary>
	private void Update() {
		if (askLookMailState == 2) {
			askLookMailState = 0;
			showingChildMenuState = 1;
			ShowMailListMenuOrNot(false);
			ShowOneMailMenuOrNot(true);
			ShowWillMoreThanMaxPropNumMenuOrNot(false);
			
			playWindowSoundEvent();
			
			oneMailMenuObj.GetComponent<mailContextForOne>().InitSelf(tapMailId);
		} else if (askGetRewardState == 2) {
			askGetRewardState = 0;
			
			ShowGetRewardMenu();
		}
	}
	
	
	/// <summary>
	/// Called each time the menu opens. The first call builds the item objects and wires up the
	/// callbacks. Later calls go to UpdateMailList instead, which removes mails that are finished
	/// or no longer in the manager.
	/// </summary>
	public void InitMailListMenu() {
		if (!hasInitMailListSign) {
			hasInitMailListSign = true;
			InitVabs();
			CreateMailList();
			
			// These subscriptions sit inside the first-time guard, so reopening the menu never
			// adds duplicate handlers.
			oneMailMenuObj.GetComponent<mailContextForOne>().toGetTheMailRewardEvent += AskServiceToGetOneMailReward;
			oneMailMenuObj.GetComponent<mailContextForOne>().CloseOneMailMenuEvent += CloseOneMailMenu;
			
			
			if (topAddGemBtnAndAddPowerBtnObj != null) {
				topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI>().addGemAction = AddGemBtnPress;
				topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI>().addPowerAction = AddPowerBtnPress;
				topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI>().addNutrientAction = AddGemBtnPress;
			}
		} else {
			UpdateMailList();
		}
		
		// Clears any request state left over from the last time the menu was open, so that taps
		// are not blocked by a stale 1.
		askLookMailState = 0;
		askGetRewardState = 0;
		haveReadMailNumForReadAllMailCondition = 0;
		
		showingChildMenuState = 0;
		
		getRewardMenuObj = null;
		
		ShowMailListMenuOrNot(true);
		ShowOneMailMenuOrNot(false);
		ShowCommonBgInMailListMenu(true);
		ShowWillMoreThanMaxPropNumMenuOrNot(false);
		
		// Allows the close button again and subscribes the drag gestures. StartTouch does nothing
		// if touch is already active.
		isAllowTapCloseBtnInMailBtn = true;
		StartTouch();
	}
	
	private void ShowCommonBgInMailListMenu(bool isShow) {
		if (commonBgObj != null) {
			commonBgObj.SetActive(isShow);
		}
	}
	
	private void ShowTopUIInMailListMenu(bool isShow) {
		if (topAddGemBtnAndAddPowerBtnObj != null) {
			topAddGemBtnAndAddPowerBtnObj.SetActive(isShow);
		}
	}
	
	private void ShowCloseBtnInMailListMenu(bool isShow) {
		if (closeBtnObj != null) {
			closeBtnObj.SetActive(isShow);
		}
	}
	
	/// <summary>
	/// Sets the item layout: the first item sits at y 165 and rows are 110 apart. With
	/// showMaxMailNums at 6, the tap band runs from down limit +220 (165 + 55) to down limit -495
	/// (165 - 660).
	/// </summary>
	private void InitVabs() {
		//get disHeight_items
		firstMailItemLocalPos = new Vector3(0f, 165f, 0f);
		if (ScreenScale.Instance.scaleType == ScreenScale.ScaleType.ThreeAndFour) {
			firstMailItemLocalPos = new Vector3(0f, 165f, 0f); 
		} else {
			firstMailItemLocalPos = new Vector3(0f, 165f, 0f);
		}
		disHeight_items = 110f;
		
		//set showMaxMailNums
		showMaxMailNums = 6;
		//set outTapMailItemRectLmtObj
		upOutTapMailItemRectLmtObj.transform.localPosition = downLimitPosObj_list.transform.localPosition + new Vector3(0f, firstMailItemLocalPos.y + 0.5f * disHeight_items, 0f);
		downOutTapMailItemRectLmtObj.transform.localPosition = downLimitPosObj_list.transform.localPosition + new Vector3(0f, firstMailItemLocalPos.y - showMaxMailNums * disHeight_items, 0f);
		
		//set lastStoreListLocalPos
		lastStoreListLocalPos = GetLastStoreListObjLocalPos();
	}
	
	/// <summary>
	/// Reads the saved scroll position. When all three values are still at their -1 default,
	/// nothing was saved, so the down limit is used. Otherwise y is clamped between the down and
	/// top limit objects. On the first open, the top limit has not yet been recomputed by
	/// ResetTopLimitPos when this runs.
	/// </summary>
	private Vector3 GetLastStoreListObjLocalPos() {
		var x = PlayerPrefs.GetFloat("lastStoreMailListObjLocalPosX_dx", -1f);
		var y = PlayerPrefs.GetFloat("lastStoreMailListObjLocalPosY_dx", -1f);
		var z = PlayerPrefs.GetFloat("lastStoreMailListObjLocalPosZ_dx_dx", -1f);
		var localPos = new Vector3(x, y, z);
		
		if (localPos.x == -1f && localPos.y == -1f && localPos.z == -1f) {
			localPos = downLimitPosObj_list.transform.localPosition;
		} else if (localPos.y < downLimitPosObj_list.transform.localPosition.y) {
			localPos = downLimitPosObj_list.transform.localPosition;
		} else if (localPos.y > topLimitPosObj_list.transform.localPosition.y) {
			localPos = topLimitPosObj_list.transform.localPosition;
		}
		return localPos;
	}
	
	/// <summary>
	/// Written at the end of every drag and by UpdateMailList. The z key uses a different suffix
	/// from x and y, and GetLastStoreListObjLocalPos reads the same keys.
	/// </summary>
	private void SetLastStoreListObjLocalPos(Vector3 localPos) {
		PlayerPrefs.SetFloat("lastStoreMailListObjLocalPosX_dx", localPos.x);
		PlayerPrefs.SetFloat("lastStoreMailListObjLocalPosY_dx", localPos.y);
		PlayerPrefs.SetFloat("lastStoreMailListObjLocalPosZ_dx_dx", localPos.z);
	}
	
	/// <summary>
	/// Fewer than 6 mails gives a top limit one row (110) above the down limit. With 10 mails it is
	/// (10 - 6 + 1.5) * 110 = 605 above.
	/// </summary>
	private void ResetTopLimitPos() {
		if (TMailManager._Mails == null || TMailManager._Mails.Count < showMaxMailNums) {
			topLimitPosObj_list.transform.localPosition = downLimitPosObj_list.transform.localPosition + new Vector3(0f, 1f * disHeight_items, 0f);
		} else {
			topLimitPosObj_list.transform.localPosition = downLimitPosObj_list.transform.localPosition + new Vector3(0f, (TMailManager._Mails.Count - showMaxMailNums + 1.5f) * disHeight_items, 0f);
		}
	}
	
	/// <summary>
	/// A null mail table returns without touching the get-all button. An empty table hides that
	/// button, and mailItemArrList stays null, so UpdateMailList and the drag handlers return
	/// early. Each item is placed one row below the last: index 2 lands at 165 - 220 = -55.
	/// </summary>
	private void CreateMailList() {
		if (TMailManager._Mails == null) {
			return;
		}
		
		if (TMailManager._Mails.Count == 0) {
			CheckIsShowGetAllMailBtn();
			return;
		}
		
		ResetTopLimitPos();
		
		mailItemArrList = new ArrayList();
		
		var objIndex = 0;
		foreach (var mailId_tMail in TMailManager._Mails) {
			var mailId = mailId_tMail.Key;
			var tMail = mailId_tMail.Value;
			var newMailItem = Instantiate(Resources.Load("mailItemPfb")) as GameObject;
			newMailItem.transform.parent = mailItemsParentObj.transform;
			newMailItem.transform.localPosition = new Vector3(firstMailItemLocalPos.x, firstMailItemLocalPos.y + objIndex * disHeight_items * -1, firstMailItemLocalPos.z);
			newMailItem.GetComponent<mailItemPfbInListMenu>().InitSelf(mailId, tMail._title);
			newMailItem.GetComponent<mailItemPfbInListMenu>().toOpenTheMailEvent += AskServiceToLookOneMail;
			
			mailItemArrList.Add(newMailItem);
			
			objIndex++;
		}
		
		// Restores the saved scroll and then hides the titles of items that fall outside the tap
		// band.
		mailItemsParentObj.transform.localPosition = lastStoreListLocalPos;
		CheckAllMailItemPosToHideTitle(0f);
	}
	
	/// <summary>
	/// The first pass hides mails that are gone from the manager, and mails that are read and have
	/// no reward or whose reward was claimed. It also repacks the remaining items so they leave no
	/// gaps.
	/// </summary>
	private void UpdateMailList() {
		if (mailItemArrList == null || mailItemArrList.Count == 0) {
			return;
		}
		
		isShowingAllMailSign = false;
		
		var showingObjCount = 0;
		var unShowingObjCount = 0;
		foreach (GameObject mailItemObj in mailItemArrList) {
			var mailId = mailItemObj.GetComponent<mailItemPfbInListMenu>().GetTheMailId();
			if (TMailManager._Mails.ContainsKey(mailId)) {
				// A mail stays listed while it is unread, or while it carries items whose reward
				// has not been claimed.
				if (TMailManager._Mails[mailId]._isRead == 1 && (!TMailManager._Mails[mailId]._isHaveItem || TMailManager._Mails[mailId]._isGet == 1)) {
					unShowingObjCount++;
					mailItemObj.SetActive(false);
				} else {
					mailItemObj.transform.localPosition = new Vector3(firstMailItemLocalPos.x, firstMailItemLocalPos.y + showingObjCount * disHeight_items * -1, firstMailItemLocalPos.z);
					showingObjCount++;
				}
				
				mailItemObj.GetComponent<mailItemPfbInListMenu>().CheckIsShowWaitReadOrGetRewardSign();
			} else {
				unShowingObjCount++;
				mailItemObj.SetActive(false);
			}
		}
		// Walks backward so that removing from the ArrayList does not shift entries that have not
		// been visited yet. The loop stops once the hidden count found above has been removed.
		// Hidden mails are also deleted from TMailManager.
		var tmpArrLen = mailItemArrList.Count;
		var removedObjCount = 0;
		for (var i = tmpArrLen - 1; i >= 0; i--) {
			var mailItemObj = (GameObject)mailItemArrList[i];
			var thisMailId = mailItemObj.GetComponent<mailItemPfbInListMenu>().GetTheMailId();
			if (!mailItemObj.activeSelf) {
				if (TMailManager._Mails.ContainsKey(thisMailId)) {
					TMailManager.RemoveMailById(thisMailId);
					
					mailItemArrList.Remove(mailItemObj);
					Destroy(mailItemObj);
				} else {
					mailItemArrList.Remove(mailItemObj);
					Destroy(mailItemObj);
				}
				
				removedObjCount++;
				
				if (removedObjCount == unShowingObjCount) {
					break;
				}
			}
		}
		
		ResetTopLimitPos();
		
		// After pruning, the list always snaps to the down limit, and that position is saved as
		// the new scroll position.
		mailItemsParentObj.transform.localPosition = downLimitPosObj_list.transform.localPosition;
		//alway set to downLimitPoint
		SetLastStoreListObjLocalPos(mailItemsParentObj.transform.localPosition);
		
		CheckIsShowGetAllMailBtn();
	}
	
	/// <summary>
	/// Showing the list also refreshes the gem and nutrient counters in the top bar.
	/// </summary>
	private void ShowMailListMenuOrNot(bool isShow) {
		ShowTopUIInMailListMenu(isShow);
		ShowCloseBtnInMailListMenu(isShow);
		
		mailListMenuObj.SetActive(isShow);
		
		if (isShow) {
			UpdateTotalGemNums();
			UpdateTotalNutrientNums();
		}
	}
	
	private void ShowOneMailMenuOrNot(bool isShow) {
		oneMailMenuObj.SetActive(isShow);
	}
	
	private void ShowWillMoreThanMaxPropNumMenuOrNot(bool isShow) {
		willMoreThanMaxNumMenuObj.SetActive(isShow);
	}
	
	private void CheckIsShowGetAllMailBtn() {
		if (TMailManager._Mails == null) {
			getAllMailBtnObj.SetActive(false);
			return;
		}
		
		if (TMailManager._Mails.Count == 0) {
			getAllMailBtnObj.SetActive(false);
		} else {
			getAllMailBtnObj.SetActive(true);
		}
	}
	
	/// <summary>
	/// Ignored while a drag is in progress (isAllowTapCloseBtnInMailBtn is false) or while a look
	/// or reward reply is pending. EndTouch unsubscribes the gesture handlers before the panels
	/// hide.
	/// </summary>
	public void CloseBtnPress() {
		if (!isAllowTapCloseBtnInMailBtn || askLookMailState == 1 || askGetRewardState == 1) {
			return;
		}
		showingChildMenuState = 0;
		EndTouch();
		
		ShowMailListMenuOrNot(false);
		ShowOneMailMenuOrNot(false);
		ShowCommonBgInMailListMenu(false);
		ShowWillMoreThanMaxPropNumMenuOrNot(false);
		
		closeMailListMenuEvent();
	}
	
	/// <summary>
	/// Starts reading all mails in sequence from list index 0. CloseOneMailMenu then opens each
	/// next item in turn while isShowingAllMailSign stays set.
	/// </summary>
	private void GetAllMailBtnPress() {
		if (!isAllowTapCloseBtnInMailBtn || askLookMailState == 1 || askGetRewardState == 1) {
			return;
		}
		if (mailItemArrList == null || mailItemArrList.Count == 0) {
			return;
		}
		
		isShowingAllMailSign = true;
		
		haveReadMailNumForReadAllMailCondition = 0;
		tapMailId = ((GameObject)mailItemArrList[haveReadMailNumForReadAllMailCondition]).GetComponent<mailItemPfbInListMenu>().GetTheMailId();
		
		AskServiceToLookOneMail(tapMailId);
	}
	
	/// <summary>
	/// Clears the read-all flag first, so the device back button returns to the list instead of
	/// opening the next mail.
	/// </summary>
	public void CloseOneMailMenuByTapBackBtnInDevice() {
		if (askLookMailState == 1 || askGetRewardState == 1) {
			return;
		}
		
		if (isShowingAllMailSign) {
			isShowingAllMailSign = false;
		}
		CloseOneMailMenu();
	}
	
	/// <summary>
	/// In read-all mode, each close moves to the next index. With 3 items, the third close makes
	/// the index 3, which equals the count, so the flag is cleared and the recursive call takes the
	/// normal path back to the list.
	/// </summary>
	private void CloseOneMailMenu() {
		if (askLookMailState == 1 || askGetRewardState == 1) {
			return;
		}
		
		if (isShowingAllMailSign) {
			haveReadMailNumForReadAllMailCondition++;
			
			if (haveReadMailNumForReadAllMailCondition == mailItemArrList.Count) {
				isShowingAllMailSign = false;
				
				CloseOneMailMenu();
			} else {
				tapMailId = ((GameObject)mailItemArrList[haveReadMailNumForReadAllMailCondition]).GetComponent<mailItemPfbInListMenu>().GetTheMailId();
				AskServiceToLookOneMail(tapMailId);
			}
		} else {
			playCancelSoundEvent();
			
			showingChildMenuState = 0;
			askLookMailState = 0;
			ShowOneMailMenuOrNot(false);
			ShowMailListMenuOrNot(true);
			UpdateMailList();
		}
	}
	
	/// <summary>
	/// Sets showingChildMenuState to 2 so the list cannot be dragged. The reward menu is created
	/// next to the single-mail view and uses the close button's tk2dButton camera. Its cancel-sound
	/// event closes it through CloseGetRewardMenu.
	/// </summary>
	private void ShowGetRewardMenu() {
		ShowOneMailMenuOrNot(false);
		showingChildMenuState = 2;
		
		playWindowSoundEvent();
		
		if (getRewardMenuObj == null) {
			getRewardMenuObj = Instantiate(Resources.Load("getRewardsMenuPfb")) as GameObject;
			getRewardMenuObj.transform.parent = oneMailMenuObj.transform.parent;
			getRewardMenuObj.transform.position = oneMailMenuObj.transform.position;
			getRewardMenuObj.GetComponent<getRwardsMenu>().theBtnViewCamera = closeBtnObj.GetComponent<tk2dButton>().camera;
			getRewardMenuObj.GetComponent<getRwardsMenu>().playCancelSoundEvent += CloseGetRewardMenu;
		}
		getRewardMenuObj.SetActive(true);
		getRewardMenuObj.GetComponent<getRwardsMenu>().InitGetRewardMenu();
		
		InitRewardsInGetRwardMenu();
	}
	
	/// <summary>
	/// Shows at most as many rewards as the menu has icon slots. Only the items that are shown are
	/// passed to GameDate.AddAndStoreReward, because the loop breaks at the first item past the
	/// slot count. The gem counter and updateTotalGemEvent are refreshed only when at least one of
	/// those items is a gem.
	/// </summary>
	private void InitRewardsInGetRwardMenu() {
		var hadRewardGem = false;
		var showMaxRewardNums = getRewardMenuObj.GetComponent<getRwardsMenu>().GetIcoArrLen();
		
		var haveShowRewardCount = 0;
		foreach (var itemId in TMailManager._Mails[tapMailId]._items.Keys) {
			if (haveShowRewardCount < showMaxRewardNums) {
				var thisItemId = itemId;
				var getItem_theTMailItem = TMailManager._Mails[tapMailId]._items[thisItemId];
				var thisItemType = getItem_theTMailItem.Type;
				var thisItemNum = getItem_theTMailItem.Num;
				
				var thisSptName = GameDate.GetMailRewardIcoSptName(thisItemId, thisItemType);
				getRewardMenuObj.GetComponent<getRwardsMenu>().ShowIcoAndNums(haveShowRewardCount, thisSptName, thisItemNum);
				haveShowRewardCount++;
				
				GameDate.AddAndStoreReward(thisItemId, thisItemNum);
				if (!hadRewardGem && GameDate.CheckOneRewardIsGem(thisItemId)) {
					hadRewardGem = true;
				}
			} else {
				break;
			}
		}
		
		getRewardMenuObj.GetComponent<getRwardsMenu>().ResetShowingIapIcoObjPos(haveShowRewardCount);
		
		if (hadRewardGem) {
			UpdateTotalGemNums();
			updateTotalGemEvent();
		}
		
		UpdateTotalNutrientNums();
	}
	
	/// <summary>
	/// Running UpdateMailList here removes the mail whose reward was just claimed, because it is
	/// now read and claimed.
	/// </summary>
	public void CloseGetRewardMenu() {
		askGetRewardState = 0;
		showingChildMenuState = 0;
		getRewardMenuObj.SetActive(false);
		
		playCancelSoundEvent();
		
		UpdateMailList();
		
		ShowMailListMenuOrNot(true);
	}
	
	private void UpdateTotalGemNums() {
		if (topAddGemBtnAndAddPowerBtnObj != null) {
			topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI>().UpdateGem();
		}
	}
	
	private void UpdateTotalNutrientNums() {
		if (topAddGemBtnAndAddPowerBtnObj != null) {
			topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI>().UpdateNutrient();
		}
	}
	
	private void AddPowerBtnPress() {
		CloseBtnPress();
		closeMailListMenuToShopAddPowerPageEvent();
	}
	
	private void AddGemBtnPress() {
		CloseBtnPress();
		closeMailListMenuToShopAddIapPageEvent();
	}
	
	/// <summary>
	/// Removes this object's handlers from the static TMailManager events so that they are not
	/// called after it is destroyed.
	/// </summary>
	void OnDestroy() {
		oneMailMenuObj.GetComponent<mailContextForOne>().toGetTheMailRewardEvent -= AskServiceToGetOneMailReward;
		
		TMailManager.LookMailResponse -= LookMaillReponseFromService;
		TMailManager.GetMailItemResponse -= GetMaillRewardReponseFromService;
		
		EndTouch();
	}
	
	
	
	
	#region service and data
	/// <summary>
	/// The ShowMailsResponse handler unsubscribes itself after its first reply, while the other two
	/// stay subscribed. Calling this again therefore adds second copies of the look and reward
	/// handlers.
	/// </summary>
	public void InitTMailManagerResponse() {
		TMailManager.ShowMailsResponse += GetMailListResponseFromService;//getMailList
		TMailManager.LookMailResponse += LookMaillReponseFromService;//read mail
		TMailManager.GetMailItemResponse += GetMaillRewardReponseFromService;//getMaillReward
	}
	
	//send get mail list message
	private void ToAskGetMailList() {
		// While TUuid.Check() is true, this calls NetUUID and retries itself every 5 seconds.
		// Invoke looks the method up by its string name, so renaming it breaks the retry.
		if (TUuid.Check()) {
			TUuid.NetUUID();
			Invoke("ToAskGetMailList", 5f);
		} else {
			TMailManager.NetShowMails();
		}
	}
	
	//send look mail message
	private void ToAskLookMail() {
		if (TUuid.Check()) {
			TUuid.NetUUID();
			Invoke("ToAskLookMail", 5f);
		} else {
			TMailManager.NetLookMail(tapMailId);
		}
	}
	
	//send get mail reward message
	private void ToAskGetMailReward() {
		if (TUuid.Check()) {
			TUuid.NetUUID();
			Invoke("ToAskGetMailReward", 5f);
		} else {
			TMailManager.NetGetMail(tapMailId);
		}
	}
	
	public void AskServiceToGetMailList() {
		ToAskGetMailList();
	}
	
	//receive get mail list message
	private void GetMailListResponseFromService() {
		TMailManager.ShowMailsResponse -= GetMailListResponseFromService;
		
		GetMailListFinishedEvent();
	}
	#endregion
	
	
	#region read one mail
	/// <summary>
	/// Taps on items scrolled outside the tap band, and taps while a look request is pending, are
	/// ignored. An unread mail is sent to the server with a 5-second timeout. An already read mail
	/// calls the response handler directly, so Update opens it on the next frame without any
	/// network call.
	/// </summary>
	private void AskServiceToLookOneMail(long theTapMailId) {
		if (IsMailItemBtnOutOfShowRange(theTapMailId)) {
			return;
		}
		
		if (askLookMailState == 1) {
			return;
		}
		
		tapMailId = theTapMailId;
		
		if (TMailManager.GetMailById(tapMailId)._isRead == 0) {
			askLookMailState = 1;
			
			Invoke("WaitResetAskMsgState", 5f);
			
			ToAskLookMail();
		} else {
			LookMaillReponseFromService();
		}
	}
	
	//receive look mail response
	private void LookMaillReponseFromService() {
		// The state only becomes 2 if the manager now marks the mail as read. Otherwise it stays 1
		// until WaitResetAskMsgState clears it.
		if (TMailManager.GetMailById(tapMailId)._isRead == 1) {
			askLookMailState = 2;
		}
	}
	#endregion
	
	
	#region get one mail reward
	/// <summary>
	/// Does nothing for a mail whose reward is already claimed. If any item would go over its
	/// maximum, the warning panel is shown in place of the request.
	/// </summary>
	private void AskServiceToGetOneMailReward(long theTapMailId) {
		if (askGetRewardState == 1) {
			return;
		}
		
		tapMailId = theTapMailId;
		
		if (TMailManager.GetMailById(tapMailId)._isGet == 0) {
			var willMoreThanMaxPropId = IsPropWillMoreThanMaxNum(tapMailId);
			if (willMoreThanMaxPropId != -1) {
				ShowWillMoreThanMaxPropNumMenu(willMoreThanMaxPropId);
			} else {
				askGetRewardState = 1;
			
				Invoke("WaitResetAskMsgState", 5f);
				
				ToAskGetMailReward();
			}
		}
	}
	
	/// <summary>
	/// Returns the id of the first item that GameDate reports would exceed its maximum, or -1 when
	/// none would.
	/// </summary>
	private int IsPropWillMoreThanMaxNum(long theTapMailId) {
		var willMoreThanMaxPropId = -1;
		foreach (var itemId in TMailManager._Mails[theTapMailId]._items.Keys) {
			var thisItemId = itemId;
			var getItem_theTMailItem = TMailManager._Mails[theTapMailId]._items[thisItemId];
			var thisItemNum = getItem_theTMailItem.Num;
			
			if (GameDate.CheckOnePropWillMoreThanMaxNumOrNotForActivity(thisItemId, thisItemNum)) {
				willMoreThanMaxPropId = thisItemId;
				break;
			}
		}
		return willMoreThanMaxPropId;
	}
	
	private void ShowWillMoreThanMaxPropNumMenu(int willMoreThanMaxPropId) {
		ShowOneMailMenuOrNot(false);
		ShowWillMoreThanMaxPropNumMenuOrNot(true);
		
		var showText = GameDate.GetOnePropWillMoreThanMaxNumTextForActivity(willMoreThanMaxPropId);
		// The split index is six characters before the end of the text. A text shorter than six
		// characters gives a negative index.
		var secondLineStartIndex = showText.Length - 6;
		GameDate.SetOneTextMesh(willMoreThanTextObj.GetComponent<TextMesh>(), showText, secondLineStartIndex);
	}
	
	/// <summary>
	/// Returns from the warning panel to the single-mail view without sending a request.
	/// </summary>
	private void CloseWillMoreThanMenuBtnPress() {
		ShowOneMailMenuOrNot(true);
		ShowWillMoreThanMaxPropNumMenuOrNot(false);
	}
	
	//receive get mail rewards response
	private void GetMaillRewardReponseFromService() {
		// Sets the state to 2 only once the manager shows the reward as claimed, and Update then
		// opens the reward menu.
		if (TMailManager.GetMailById(tapMailId)._isGet == 1) {
			askGetRewardState = 2;
		}
	}
	
	/// <summary>
	/// Timeout for a pending request. Only a state of 1 is cleared, so a 2 that Update has not yet
	/// handled is kept. The look state is checked first.
	/// </summary>
	private void WaitResetAskMsgState() {
		if (askLookMailState == 1) {
			askLookMailState = 0;
		} else if (askGetRewardState == 1) {
			askGetRewardState = 0;
		}
	}
	#endregion
}
