/*
 * Drives a scrollable list of achievement items. InitAchiListMenu builds the list on its first
 * call, wiring the top bar's add buttons, restoring the saved scroll position and creating one
 * prefab per shown achievement; later calls refresh each item instead. Either way it then shows
 * the menu and subscribes to IT_Gesture drag events. Drags move the item parent vertically between
 * two limit markers, and the final position is saved to PlayerPrefs for the next opening.
 * Unfinished achievements are kept ahead of finished ones.
 */
using System;
using System.Collections;
using UnityEngine;

public class achiListMenu : MonoBehaviour {

	public delegate void closeAchiListMenuHandleEvent ();
	/// <summary>
	/// Raised by CloseBtnPress after the menu hides.
	/// </summary>
	public event closeAchiListMenuHandleEvent closeAchiListMenuEvent;
	
	public GameObject topAddGemBtnAndAddPowerBtnObj;
	public GameObject commonBgObj;
	
	public GameObject achiListMenuObj;
	public GameObject achiItemsParentObj;
	public GameObject topLimitPosObj_list;
	public GameObject downLimitPosObj_list;
	public GameObject closeBtnObj;	
	public bool hasInitAchiListSign;
	
	
	/// <summary>
	/// Indexed by achievement id minus one when built; PutAllFinishAchiItemsToListEnd reorders it,
	/// so afterwards an index no longer matches an id and the null slots sit at the end.
	/// </summary>
	private GameObject[] achiItemArr;
	private string achiItemBg1 = "ui_ty_ls13";
	private string achiItemBg2 = "ui_ty_ls13";

	/*for touch*/
	public Camera theCamera;
	private Vector3 hitPoint;
	private Vector3 touchDownPos;
	/// <summary>
	/// Counters pairing StartTouch with EndTouch: the gesture handlers are subscribed exactly while
	/// startTouch_num exceeds endTouch_num.
	/// </summary>
	private int startTouch_num;
	private int endTouch_num;
	private float touchDownTime;
	private bool isLastDragingToTop;
	
	/// <summary>
	/// Cleared during a drag so the close and shop buttons ignore presses that end a drag; set
	/// again when the drag ends or a quick tap lands on the close button.
	/// </summary>
	private bool isAllowTapCloseBtnInPcBtn;
	
	private Vector3 firstAchiItemLocalPos;
	private Vector3 lastStoreListLocalPos;
	
	private float disHeight_items;
	///////////////////////////////////////////////////////////////////////
    /* system event */
	///////////////////////////////////////////////////////////////////////
	void OnDestroy(){
		// Drops the static IT_Gesture subscriptions so they do not outlive this object.
		EndTouch();
	}
	
	///////////////////////////////////////////////////////////////
	/* init and update the achiListMenu */
	///////////////////////////////////////////////////////////////
	public void InitAchiListMenu(){
		if(hasInitAchiListSign == false){
			hasInitAchiListSign = true;	
			
			if(ScreenScale.Instance.scaleType == ScreenScale.ScaleType.ThreeAndFour)
				achiListMenuObj.transform.localPosition = new Vector3(0f,-30,-2f);
			else achiListMenuObj.transform.localPosition = new Vector3(0f,0,-2f);
			
			
			
			if(topAddGemBtnAndAddPowerBtnObj != null)
			{
				topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI>().addGemAction = new Action(AddGemBtnPress);
				topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI>().addPowerAction = new Action(AddPowerBtnPress);
				// The nutrient button reuses AddGemBtnPress, so it opens the IAP shop page.
				topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI>().addNutrientAction = new Action(AddGemBtnPress);
			}

			InitVabs();
			CreateAchiList();
		}
		else{
			UpdateAchiList();
		}
		
		if(topAddGemBtnAndAddPowerBtnObj != null) 
		{
			topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI>().UpdateGem();
			topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI>().UpdateNutrient();
		}
		
		ShowAchiListMenuOrNot(true);
		isAllowTapCloseBtnInPcBtn = true;
		StartTouch();
	}
	
	void AddGemBtnPress(){
		if(!isAllowTapCloseBtnInPcBtn) return;
		
		EndTouch();
		ShowAchiListMenuOrNot(false);
		
		mainMenu.Instance.SetBigLvSceneStateShowShopAddIapPage();
	}
	
	void AddPowerBtnPress(){
		if(!isAllowTapCloseBtnInPcBtn) return;
		
		EndTouch();
		ShowAchiListMenuOrNot(false);
		
		
		mainMenu.Instance.SetBigLvSceneStateShowShopAddPowerPage();
	}
	
	void ShowTopUIInAchiListMenu(bool isShow){
		if(topAddGemBtnAndAddPowerBtnObj != null){
			topAddGemBtnAndAddPowerBtnObj.SetActive(isShow);	
		}		
	}
	
	void ShowCommonBgInAchiListMenu(bool isShow){
		if(commonBgObj != null){
			commonBgObj.SetActive(isShow);
		}
	}
	
	void ShowCloseBtnInAchiListMenu(bool isShow){
		if(closeBtnObj != null){
			closeBtnObj.SetActive(isShow);
		}
	}
	
	void InitVabs(){
		firstAchiItemLocalPos = new Vector3(0f,0f,0f);
		disHeight_items = 140;
		lastStoreListLocalPos = GetLastStoreListObjLocalPos();
	}
	
	/// <summary>
	/// All three values at -1 mean nothing is saved, and the list starts at the down limit. A saved
	/// y outside the markers is replaced by that marker's whole local position, not only its y.
	/// </summary>
	private Vector3 GetLastStoreListObjLocalPos(){
		float posX = PlayerPrefs.GetFloat("lastStoreAchiListObjLocalPosX_dx",-1f);
		float posY = PlayerPrefs.GetFloat("lastStoreAchiListObjLocalPosY_dx", -1f);
		float posZ = PlayerPrefs.GetFloat("lastStoreAchiListObjLocalPosZ_dx", -1f);
		
		Vector3 theLocalPos = new Vector3(posX,posY,posZ);
		
		if(theLocalPos.x == -1 && theLocalPos.y == -1 && theLocalPos.z == -1){
			theLocalPos = downLimitPosObj_list.transform.localPosition;	
		}
		else if(theLocalPos.y < downLimitPosObj_list.transform.localPosition.y){
			theLocalPos = downLimitPosObj_list.transform.localPosition;
		}
		else if(theLocalPos.y > topLimitPosObj_list.transform.localPosition.y){
			theLocalPos = topLimitPosObj_list.transform.localPosition;
		}
		
		return theLocalPos;
	}
	
	private void SetLastStoreListObjLocalPos(Vector3 localPos){
		PlayerPrefs.SetFloat("lastStoreAchiListObjLocalPosX_dx",localPos.x);
		PlayerPrefs.SetFloat("lastStoreAchiListObjLocalPosY_dx", localPos.y);
		PlayerPrefs.SetFloat("lastStoreAchiListObjLocalPosZ_dx", localPos.z);
	}	
	
	/// <summary>
	/// Achievement ids 1, 14, 16, 18 and 19 get no item and leave a null slot; shown items are
	/// stacked 140 units apart downward, so the fifth shown item sits at y = -560.
	/// </summary>
	private void CreateAchiList(){
		int num = GameDate.achievementNums;
		achiItemArr = new GameObject[num];
		
		int num_id = 0;
		for(int i=0; i<num; i++){
			int achiId = i + 1;
			if(achiId == 1
				|| achiId == 18
				|| achiId == 19
				|| achiId == 14
				|| achiId == 16)		
			{
				achiItemArr[i] = null;
			}else{
				GameObject achiItemObj = GameObject.Instantiate(Resources.Load("achiItemPfb_byw")) as GameObject;
				achiItemObj.transform.parent = achiItemsParentObj.transform;
				achiItemObj.transform.localPosition = new Vector3(firstAchiItemLocalPos.x,firstAchiItemLocalPos.y + num_id*disHeight_items * (-1f),firstAchiItemLocalPos.z);
				
				string theStrBg = achiItemBg1;
				if((num_id %2) == 0){
					theStrBg = achiItemBg1;
				}else{
					theStrBg = achiItemBg2;
				}
				achiItemObj.GetComponent<tk2dSlicedSprite>().spriteId = achiItemObj.GetComponent<tk2dSlicedSprite>().GetSpriteIdByName(theStrBg);
				
				achiItemObj.GetComponent<achiItemPfbInListMenu>().InitSelf(achiId);
				
				achiItemArr[i] = achiItemObj;
				
				num_id++;
			}
		}

		achiItemsParentObj.transform.localPosition = lastStoreListLocalPos;
		
		PutAllFinishAchiItemsToListEnd();
	}
	
	/// <summary>
	/// Items still unfinished after the check are re-initialised from their id, while finished ones
	/// are only updated; the list is then re-sorted because an item may have just finished.
	/// </summary>
	private void UpdateAchiList(){
		int num = GameDate.achievementNums;
		
		if(achiItemArr != null){
			for(int i=0; i<num; i++){
				if(achiItemArr[i] != null){
					achiItemArr[i].GetComponent<achiItemPfbInListMenu>().CheckOneAchiIsFinish();
					
					if(achiItemArr[i].GetComponent<achiItemPfbInListMenu>().hasFinishSelfAchi == false){
						int theAchiId = achiItemArr[i].GetComponent<achiItemPfbInListMenu>().GetTheAchiId();
						achiItemArr[i].GetComponent<achiItemPfbInListMenu>().InitSelf(theAchiId);
					}else{
						achiItemArr[i].GetComponent<achiItemPfbInListMenu>().UpdateOneAchiItem();
					}
				}
			}
			
			PutAllFinishAchiItemsToListEnd();
		}else{

		}
	}
	
	/// <summary>
	/// A stable partition: unfinished items first in their current order, then finished items and
	/// null slots. Rows are then reassigned from the top so only non-null entries take space; with
	/// 20 achievements and 5 nulls, 15 rows run from y = 0 to y = -1960.
	/// </summary>
	private void PutAllFinishAchiItemsToListEnd(){
		int num = GameDate.achievementNums;
		
		ArrayList notFinishAchiItemArr = new ArrayList();
		ArrayList finishAchiItemArr = new ArrayList();
		for(int i=0; i<num; i++){
			if(achiItemArr[i] == null){
				finishAchiItemArr.Add(achiItemArr[i]);
			}else if(achiItemArr[i].GetComponent<achiItemPfbInListMenu>().hasFinishSelfAchi == false){
				notFinishAchiItemArr.Add(achiItemArr[i]);
			}else{	
				finishAchiItemArr.Add(achiItemArr[i]);
			}
		}
		
		int notFinishNum = notFinishAchiItemArr.Count;
		int finishNum = finishAchiItemArr.Count;
		
		//sort.
		int sortIndex = 0;
		foreach(GameObject achiItemObj in notFinishAchiItemArr){
			achiItemArr[sortIndex] = achiItemObj;
			sortIndex++;
		}
		
		foreach(GameObject achiItemObj in finishAchiItemArr){
			achiItemArr[sortIndex] = achiItemObj;
			sortIndex++;
		}
		
		notFinishAchiItemArr.Clear();
		finishAchiItemArr.Clear();
		
		//position.
		int notFinish_posIndex = 0;
		for(int i=0; i<num; i++){
			if(achiItemArr[i] == null){
				continue;
			}
			
			achiItemArr[i].transform.parent = achiItemsParentObj.transform;
			achiItemArr[i].transform.localPosition = new Vector3(firstAchiItemLocalPos.x,firstAchiItemLocalPos.y + notFinish_posIndex*disHeight_items * (-1f),firstAchiItemLocalPos.z);

			string theStrBg = achiItemBg1;
			if((notFinish_posIndex %2) == 0){
				theStrBg = achiItemBg1;
			}else{
				theStrBg = achiItemBg2;
			}
			achiItemArr[i].GetComponent<tk2dSlicedSprite>().spriteId = achiItemArr[i].GetComponent<tk2dSlicedSprite>().GetSpriteIdByName(theStrBg);
			
			notFinish_posIndex++;
		}
	}
	
	private void ShowAchiListMenuOrNot(bool isShow){
		achiListMenuObj.SetActive(isShow);
		
		ShowTopUIInAchiListMenu(isShow);
		ShowCommonBgInAchiListMenu(isShow);
		ShowCloseBtnInAchiListMenu(isShow);
    }
	
	public void CloseBtnPress(){	
		if(!isAllowTapCloseBtnInPcBtn) return;
		
		EndTouch();
		ShowAchiListMenuOrNot(false);
        closeAchiListMenuEvent();
	}

    ///////////////////////////////////////////////////////////////////////
    /* Touch event */
    ///////////////////////////////////////////////////////////////////////
    public void StartTouch()
    {
        // Ignores a second StartTouch while already subscribed, so handlers are never added twice.
        if (startTouch_num > endTouch_num) return;

        startTouch_num++;

        IT_Gesture.onDraggingStartE += OnDraggingStart;
        IT_Gesture.onDraggingE += OnDragging;
        IT_Gesture.onDraggingEndE += OnDraggingEnd;
    }

    public void EndTouch()
    {
        // EndTouch likewise returns when not subscribed, so repeated calls from OnDestroy and the
        // close paths have no effect.
        if (endTouch_num >= startTouch_num) return;

        endTouch_num++;

        IT_Gesture.onDraggingStartE -= OnDraggingStart;
        IT_Gesture.onDraggingE -= OnDragging;
        IT_Gesture.onDraggingEndE -= OnDraggingEnd;
    }

    void OnDraggingStart(DragInfo dragInfo)
    {
        if (endTouch_num >= startTouch_num) return;

        isAllowTapCloseBtnInPcBtn = false;

        // The start point seeds hitPoint, and together with touchDownTime it lets IsTouchBtnsRect
        // tell a tap from a drag.
        hitPoint = theCamera.ScreenToWorldPoint((Vector3)dragInfo.pos);
        touchDownPos = hitPoint;
        touchDownTime = Time.time;
    }

    void OnDragging(DragInfo dragInfo)
    {
        if (endTouch_num >= startTouch_num) return;

        Vector3 currPnt = theCamera.ScreenToWorldPoint((Vector3)dragInfo.pos);


        // Moves the list by the y change since the previous event, then advances hitPoint, so each
        // event applies only its own step.
        if (currPnt.y > hitPoint.y)
        {
            //to top.
            illsMoveDirY(currPnt.y - hitPoint.y);
        }
        else if (currPnt.y < hitPoint.y)
        {
            //to bottom.
            illsMoveDirY(currPnt.y - hitPoint.y);
        }
        else
        {

        }

        hitPoint = currPnt;
    }

    /// <summary>
    /// A quick tap ending inside the close-button box returns early, leaving the position unsaved
    /// and the flag as IsTouchBtnsRect set it. Any other end applies the last step, saves the local
    /// position and re-allows the buttons.
    /// </summary>
    void OnDraggingEnd(DragInfo dragInfo)
    {		
        Vector3 currPnt = theCamera.ScreenToWorldPoint((Vector3)dragInfo.pos);
		
		if(currPnt.y > hitPoint.y){
			//to top.
			if(IsTouchBtnsRect(currPnt))
				return;
			illsMoveDirY(currPnt.y - hitPoint.y);
		}else if(currPnt.y < hitPoint.y){
			//to bottom.
			if(IsTouchBtnsRect(currPnt))
				return;
			illsMoveDirY(currPnt.y - hitPoint.y);
		}
		else{

		}
		
		SetLastStoreListObjLocalPos(achiItemsParentObj.transform.localPosition);

        isAllowTapCloseBtnInPcBtn = true;
    }

    private void illsMoveDirY(float dragDisY){
        //判定是否边界.
        if (IsOutOfDragRange(dragDisY)) {
            return;
        }

        achiItemsParentObj.transform.position = new Vector3(achiItemsParentObj.transform.position.x,
            achiItemsParentObj.transform.position.y + dragDisY, achiItemsParentObj.transform.position.z
        );
    }

    private bool IsOutOfDragRange(float moveDisY) {
        // Limits are compared in world space, with 20 units of slack past each marker.
        if (achiItemsParentObj.transform.position.y + moveDisY > (topLimitPosObj_list.transform.position.y + 20)
            || achiItemsParentObj.transform.position.y + moveDisY < (downLimitPosObj_list.transform.position.y - 20)
            ) {
            return true;
        }
        return false;
    }
	
	/// <summary>
	/// Uses a 58 by 58 box centred on the close button; inside it a touch counts as a tap only if
	/// it lasted at most 0.6 seconds and moved no more than 20 units on each axis. A slower or
	/// longer touch clears isAllowTapCloseBtnInPcBtn, though OnDraggingEnd then sets it again.
	/// </summary>
	private bool IsTouchBtnsRect(Vector3 currPnt){
		bool isTouchBtns = false;
		
		float btnRect_W = 58;
		float btnRect_H = 58;
		float btnRect_X1 = closeBtnObj.transform.position.x - btnRect_W * 0.5f;
		float btnRect_Y1 = closeBtnObj.transform.position.y + btnRect_H * 0.5f;
		if(currPnt.x >= btnRect_X1 && (currPnt.x <= (btnRect_X1 + btnRect_W) && currPnt.y >= (btnRect_Y1 - btnRect_H) && currPnt.y <= btnRect_Y1)){
			if((Time.time - touchDownTime) <= 0.6f
				&& Mathf.Abs((currPnt.x - touchDownPos.x)) <= 20f
				&& Mathf.Abs((currPnt.y - touchDownPos.y)) <= 20f		
				){
				isTouchBtns = true;
				isAllowTapCloseBtnInPcBtn = true;
			}
			else{
				isAllowTapCloseBtnInPcBtn = false;
			}
		}
		
		return isTouchBtns;
	}
}
