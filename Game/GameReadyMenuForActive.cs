/*
 * Drives the pre-game ready screen for one big level and lets the player switch to a character
 * choose menu before starting. InifSelf is the entry point. On its first call it wires the choose
 * menu's events and builds one spine object per character. On every call it resets both panels and
 * refreshes the selected character's display. The start, choose and close handlers share the flag
 * hasTapStartBtn, so once start is pressed the other buttons do nothing until InitSelectPcPart
 * clears it, and results leave through the two public events.
 */
using UnityEngine;

public class GameReadyMenuForActive : MonoBehaviour {

	private const string NUM_SPRITE_PREFIX ="number20_";

	public GameObject readyMenuObj;
	public GameObject pcChooseMenuObj;

	public GameObject tapChangePcPartObj;

	public GameObject stepOrTimeLabelSptObj;
	public GameObject stepNumsObj;
	public GameObject timeNumsObj;

	public GameObject minuteTimeNumsObj;
	public GameObject secondTimeNumsObj_high;
	public GameObject secondTimeNumsObj_low;

	public GameObject choosePcBtnObj;
	public GameObject roleWordLabelObj;

	public GameObject selectPcLvObj;
	public GameObject selectPcNameObj;
	public GameObject unlockPcNumsLabelObj;

	public GameObject startGameBtnObj;


	public GameObject buySpecialBagBtnObj;


	public GameObject pcBoneAniParentObj;
	private GameObject[] selectPcBoneAniObjArr;
	private bool hasTapStartBtn;

	private LevelType seltLvType;


	private bool hasFinishInitFun;
	private int bigLevelIndexForGameReady;

	public delegate void closeGameReadyMenuBtnHandleEvent();
	public event closeGameReadyMenuBtnHandleEvent closeGameReadyMenuBtnEvent;
	public delegate void gameStartBtnHandleEvent();
	public event gameStartBtnHandleEvent gameStartBtnEvent;
	/// <summary>
	/// The hasFinishInitFun guard limits the choose-menu subscriptions and spine creation to the
	/// first call. Later calls only reload level data and refresh the view. InitPcBoneAniArr must
	/// run before InitSelectPcPart, because ShowOnePcBoneAni walks selectPcBoneAniObjArr.
	/// </summary>
	public void InifSelf (int theBigLevelIndexForGameReady) {
		bigLevelIndexForGameReady = theBigLevelIndexForGameReady;
		seltLvType = LevelMapData.Instance.CreateLevelType (bigLevelIndexForGameReady);

		if(hasFinishInitFun==false){
			hasFinishInitFun=true;

			pcChooseMenuObj.GetComponent<pcChooseMenuInGameReady>().closePcChooseMenuEvent += new pcChooseMenuInGameReady.closePcChooseMenuHandleEvent(ClosePcChooseMenuBtnPress);
			pcChooseMenuObj.GetComponent<pcChooseMenuInGameReady>().closePcChooseMenuToShopEvent += new pcChooseMenuInGameReady.closePcChooseMenuToShopHandleEvent(ClosePcChooseMenuAndGameReadyMenuToShopForBuyGem);
			pcChooseMenuObj.GetComponent<pcChooseMenuInGameReady>().closePopupMenuEvent += new pcChooseMenuInGameReady.closePopupMenuHandleEvent(PlaySoundOfCloseMenu);
			pcChooseMenuObj.GetComponent<pcChooseMenuInGameReady>().playWindowSoundEvent += new pcChooseMenuInGameReady.playWindowSoundHandleEvent(PlaySoundOfPopupMenu);
			
			InitPcBoneAniArr();
		}
		
		readyMenuObj.SetActive (true);
		pcChooseMenuObj.SetActive (false);

		InitStepPart ();
		InitSelectPcPart ();
		InitRoleWordLabel();

		SetDragPcListCameraViewRect ();

		InitBuySpecialBagBtn ();

		//测试用，buySpecialBagBtnObj用于上架前测试购买礼包
		buySpecialBagBtnObj.SetActive (true);
	}

	private void SetDragPcListCameraViewRect(){
	}
	
	/// <summary>
	/// Puts the panels back in their default state, then raises the close event through
	/// CloseGameReadyBtnPress, which is skipped once start has been tapped. Finally it asks the
	/// activity manager to switch to the shop.
	/// </summary>
	private void ClosePcChooseMenuAndGameReadyMenuToShopForBuyGem(){
		//为了体验流畅，优先关闭readyMenu在关闭pcChooseMenu
		pcChooseMenuObj.SetActive (false);
		readyMenuObj.SetActive (true);
		
		CloseGameReadyBtnPress ();
		
		activitysListMenuManager.Instance.CloseActivityListMenuAndShowShopScene();
	}
	
	/// <summary>
	/// Builds one spine object for each index 0..PcNums-1 under pcBoneAniParentObj. The position
	/// lookup takes the 1-based number i+1, matching the 1-based character types used by
	/// ShowOnePcBoneAni.
	/// </summary>
	private void InitPcBoneAniArr(){
		int pcNums = GameDate.PcNums;
		selectPcBoneAniObjArr = new GameObject[pcNums];
		for (int i=0; i<pcNums; i++) {
			selectPcBoneAniObjArr[i] = Instantiate(GameDate.GetPcSpineFromLoadSpinePfb(i)) as GameObject;
			selectPcBoneAniObjArr[i].transform.parent = pcBoneAniParentObj.transform;
			
			Vector3 tempPos = GameDate.GetOnePcBoneAniLocalPosInGameReadyMenu(i+1);
			
			selectPcBoneAniObjArr[i].transform.transform.localPosition = tempPos;
		}
	}

	private void InitStepPart () {
		stepOrTimeLabelSptObj.SetActive (false);
	}

	public void InitSelectPcPart () {
		// Clearing the flag here re-enables the start, choose and close buttons each time the
		// panel is refreshed.
		hasTapStartBtn = false;

		//当完成首次升级pc的提示步骤后，再出现pc头像和pc的升级按钮
		if(tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapPcUpgradeBtnInMapWhenGetEnoughYfAndPassBigLv3)==false){
			choosePcBtnObj.SetActive(false);

		}else{	
			choosePcBtnObj.SetActive(true);
		}

		int seltPcType = GameDate.GetUsePcTypeInGame ();
		ShowOnePcBoneAni (seltPcType);

		int seltPcLv=GameDate.GetOnePcLv (seltPcType);
		selectPcLvObj.transform.parent.gameObject.SetActive(true);
		selectPcLvObj.GetComponent<numsDsp>().SetNumsArrFromHighToLow (seltPcLv, false);

		string pcName=GameDate.GetPcNameStrInPcChooseMenu(seltPcType);

		selectPcNameObj.GetComponent<TextMesh>().text = pcName;

		int unlockPcNums = GameDate.GetUnlockPcNums ();
		unlockPcNumsLabelObj.GetComponent<numsDsp> ().SetNumsArr (unlockPcNums);

		// The role word label's parent is hidden only when the selected character is at the
		// maximum level.
		if (seltPcLv == GameDate.PcMaxLv) {
			roleWordLabelObj.transform.parent.gameObject.SetActive(false);
		}else{
			roleWordLabelObj.transform.parent.gameObject.SetActive(true);
		}
	}

	private void InitRoleWordLabel(){
		GameDate.SetOneTextMesh (roleWordLabelObj.GetComponent<TextMesh> (), mulLanguageTextData.roleWordStr_inGameReadyMenu, 6);
	}

	/// <summary>
	/// Character types are 1-based: type 3 activates element 2 and hides every other one. A type
	/// outside 1..PcNums leaves all of them hidden.
	/// </summary>
	private void ShowOnePcBoneAni (int thePcType) {
		int seltInd = thePcType - 1;
		for (int i=0; i<selectPcBoneAniObjArr.Length; i++) {
			if (i == seltInd) {
				selectPcBoneAniObjArr [i].SetActive (true);
			} else {
				selectPcBoneAniObjArr [i].SetActive (false);
			}
		}
	}

	private void InitBuySpecialBagBtn(){
		buySpecialBagBtnObj.GetComponent<IapBag> ().InitBuySpecialBagBtn (1);
		buySpecialBagBtnObj.GetComponent<IapBag> ().closeBuySpecialBagMenuDoneEvent += new IapBag.closeBuySpecialBagMenuDoneHandleEvent (CloseBuySpecialBagMenuDone);
		buySpecialBagBtnObj.GetComponent<IapBag> ().closeMenuPlaySoundEvent += new IapBag.closeMenuPlaySoundHandleEvent (PlaySoundOfCloseMenu);
		buySpecialBagBtnObj.GetComponent<IapBag> ().playWindowSoundEvent += new IapBag.playWindowSoundHandleEvent (PlaySoundOfPopupMenu);
		
		buySpecialBagBtnObj.GetComponent<IapBag> ().updateTotalGemEvent += new IapBag.updateTotalGemHandleEvent( UpdateTotalGemLabel);
	}

	/// <summary>
	/// Makes this menu's own object active again once the bag menu reports that it has closed.
	/// </summary>
	private void CloseBuySpecialBagMenuDone(){
		transform.gameObject.SetActive (true);
		
		//为了解决在游戏前面点击购买专属礼包，进入游戏后再返回不会立即刷新专属礼包按钮的钻石数量
		activitysListMenuManager.Instance.GetComponent<activitysListMenuManager>().UpdateTotalGem ();
	}

	private void PlaySoundOfCloseMenu(){
		activitysListMenuManager.Instance.PlayCancelSound ();

		// Every close sound also refreshes the activity manager's gem total.
		activitysListMenuManager.Instance.UpdateTotalGem ();
	}

	private void PlaySoundOfPopupMenu(){
		activitysListMenuManager.Instance.PlayWindowSound ();
	}
	
	private void ChoosePcBtnPress () {
		//设置hasTapStartBtn=true是因为在GamePlayingMenu中点击开始按钮->帮助按钮->开始按钮->点击关闭按钮时GameReadyMenu会取消自身显示
		if (hasTapStartBtn) {
			return;
		}

		//当完成首次升级pc的提示步骤后，再出现pc头像和pc的升级按钮
		if(tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapPcUpgradeBtnInMapWhenGetEnoughYfAndPassBigLv3)==false){
			return;
		}

		// The choose menu is activated before InitPcChooseMenu runs on it.
		readyMenuObj.SetActive (false);
		pcChooseMenuObj.SetActive (true);

		pcChooseMenuObj.GetComponent<pcChooseMenuInGameReady> ().InitPcChooseMenu ();
	} 

	public void ClosePcChooseMenuBtnPress () {
		PlaySoundOfCloseMenu();

		pcChooseMenuObj.SetActive (false);
		readyMenuObj.SetActive (true);


		// Re-reads the in-use character from GameDate so the choice made in the choose menu is
		// shown, and also clears hasTapStartBtn.
		InitSelectPcPart ();

		activitysListMenuManager.Instance.UpdateTotalGem ();
	}




	private void StartGameBtnPress () {
		//与ChoosePcBtnPress功能相同
		if (hasTapStartBtn) {
			return;
		}
		// Set before the delayed call, so repeated presses during the 0.1 second wait do nothing.
		hasTapStartBtn = true;

		//在执行切换到游戏场景之前，先让开始按钮做出按下去的动作
		Invoke ("JumpToGame", 0.1f);
	}

	/// <summary>
	/// Invoke finds this method by its string name, so renaming it breaks the start path. Raising
	/// the event with no subscriber throws a NullReferenceException.
	/// </summary>
	private void JumpToGame () {
		gameStartBtnEvent ();
	}

	private void CloseGameReadyBtnPress () {
		if (hasTapStartBtn) {
			return;
		}

		// Like gameStartBtnEvent, this event is raised without a null check and needs a
		// subscriber.
		closeGameReadyMenuBtnEvent ();
	}

	private void UpdateTotalGemLabel(){
		activitysListMenuManager.Instance.UpdateTotalGem ();
	}
}
