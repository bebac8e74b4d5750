/*
 * Drives the ready panel shown before a level starts. InitGameReadyScene reads the level, power
 * cost, targets, step or time limit and selected character from GameDate and LevelMapData, and
 * fills the panel's labels, stars and character spine. Button handlers switch between the ready
 * menu, the character choose menu, the low-power tip, the buy-to-max menu and the low-gem menu by
 * toggling GameObjects, and raise the public events to leave toward the shop, the upgrade menu,
 * the add-power menu or the game. Those events need subscribers before the handlers run. Once init
 * has finished, Update asks CheckIsShowTutorial to create an early-level tutorial, open the
 * special bag or play a one-off spine presentation. Starting a level sets _isStart, which blocks
 * most other buttons, and tweens a drop icon onto the power icon before gameStartBtnEvent fires.
 */
using UnityEngine;
using DG.Tweening;

public class gameReadyScene : MonoBehaviour
{
	/// <summary>
	/// Joined with one digit from 0 to 9 to name the sprite for a seconds digit in InitStepPart; a
	/// low digit of 7 gives "number20_7".
	/// </summary>
	private const string NUM_SPRITE_PREFIX = "number20_";
	
	/// <summary>
	/// Normal while the ready menu is the top panel. ChoosePcBtnPress sets ShowPcChooseMenu and
	/// both choose-menu close paths set Normal again. Update runs tutorial checks only in Normal.
	/// </summary>
	public GameReadyShowState grShowState =GameReadyShowState.Normal;
	/// <summary>
	/// NoShow has the same underlying value as Normal, so a comparison against either one matches
	/// the same state.
	/// </summary>
	public enum GameReadyShowState
	{
		Normal,
		ShowPcChooseMenu,
		NoShow = Normal	// no child menu over the ready menu: mainMenu's back key closes it from here
	}
	
	public GameObject readyMenuObj;
	public GameObject pcChooseMenuObj;
	public GameObject lessPowerTipMenuObj;
	public GameObject closeGameReadyMenuBtnObj;
	public GameObject closePcChooseMenuBtnObj;
	public GameObject topAddGemBtnAndAddPowerBtnObj;
	public GameObject commonBgObj;
	
	//different signs' label
	public GameObject bigLvLabelObj;//0000 to 9999
	
	public GameObject normalLevel;
	public GameObject starNumPartObj;
	public GameObject starObj_left;
	public GameObject starObj_middle;
	public GameObject starObj_right;
	public GameObject dailyLevel;
	public GameObject bigLvTopNumLabelObj;//0到10
	public GameObject roleWordLabelObj;
	public GameObject needPowerTextObj;
	public GameObject needPowerNumObj;
	public GameObject targetPartObj;
	public GameObject tapChangePcPartObj;
	public GameObject stepOrTimeLabelSptObj;
	public GameObject stepNumsObj;
	public GameObject timeNumsObj;
	public GameObject minuteTimeNumsObj;
	public GameObject secondTimeNumsObj_high;
	public GameObject secondTimeNumsObj_low;
	public GameObject topStarRewardPartObj;
	public GameObject selectPcLvObj;
	public GameObject selectPcNameObj;
	public GameObject unlockPcNumsLabelObj;
	
	public GameObject startGameBtnObj;
	public GameObject goToUpgradeMenuBtnObj;
	public GameObject pcUpToTopBtnObj_gameReadyMenu;
	public GameObject buySpecialBagBtnObj;
	
	public GameObject goToShopBtnObjInLessPowerMenu;
	public GameObject cancelBtnObjInLessPowerMenu;
	
	/// <summary>
	/// InitPcBoneAniArr places one spine instance per character type under this object.
	/// </summary>
	public GameObject pcBoneAniParentObj;	
	public GameObject dropIcoObj;
	public GameObject powerIcoObj;
	
	//逻列表
	private GameObject[] selectPcBoneAniObjArr;
	
	private GameObject pcUnlockSuccessMenuObj;
	
	public Camera mainCamera;
	public Camera cameraForDragPcList;
	
	/// <summary>
	/// Set true by InitGameReadyScene and UpdateSelectPcLvDsp, and false when leaving for the
	/// add-power menu or closing. Other code reads it through IsGameReadySceneShowing.
	/// </summary>
	private bool isShowingSelf = false;
	/// <summary>
	/// Set only by GoToPcUpgradeMenuBtnPress and cleared by init and UpdateSelectPcLvDsp, so a
	/// reader can tell whether the upgrade menu was opened from this panel.
	/// </summary>
	public bool isFromGameReadySceneToPcUpgradeMenu = false;
	
	/// <summary>
	/// Created on demand by ShowFourRectSpine, and destroyed and nulled by
	/// CloseFourRectSpineBtnPress. Init and UpdateSelectPcLvDsp also set it to null, so the next
	/// ShowFourRectSpine instantiates a new one.
	/// </summary>
	private GameObject fourRectSpineObj = null;
	public GameObject closeFourRectSpineBtnObj;
	public GameObject greyBgForFourRectSpine;
	//检测是否弹出过
	bool hasShownFourRectSpineSign = false;
	//0到3
	int fourRectSpinePlayIndex;
	/// <summary>
	/// Filled with four clip durations each time InitGameReadyScene runs.
	/// </summary>
	private float[] fourRectSpineClipTimesArr;
	
	//4.0升级
	public GameObject buyPcUpToTopLvMenuObj;
	public GameObject gemPriceParentObjForBuyUpToTop;
	public GameObject gemPriceNumObjForBuyUpToTop;
	public GameObject pcUpToTopIapPriceObj;
	
	public GameObject lessGemMenuObj;
	
	
	
	/// <summary>
	/// Assigned in the constructor, so Instance returns the most recently constructed component.
	/// </summary>
	private static gameReadyScene inst;
	
	/// <summary>
	/// Zero means the panel has never been initialised, which makes InitGameReadyScene run its
	/// one-time wiring. Init then stores the current level index here, and InitTargetsPart uses it
	/// as the level number for GameTargetDate.
	/// </summary>
	public int lastShowBigLvNo = 0;
	private LevelType seltLvType;
	/// <summary>
	/// Set when the choose menu closes, so that the next InitTargetsPart refreshes targets for the
	/// unchanged level instead of skipping them. InitTargetsPart clears it once used.
	/// </summary>
	private bool isUpdateChoosePcSign = false;
	/// <summary>
	/// False for the whole of InitGameReadyScene and true at its end; Update runs tutorial checks
	/// only while it is true.
	/// </summary>
	private bool hasFinishInitFun= false;
	
	/// <summary>
	/// Start and end positions of the drop icon tween. The end takes the power icon's local
	/// position with z reduced by one, so the icon draws in front of it.
	/// </summary>
	private Vector3 oriLocalPosForDropIco;
	private Vector3 toLocalPosForDropIco;
	public AudioClip dropHeartS;
	
	/// <summary>
	/// Lit and dark star sprites use different scales for the side stars and the middle star.
	/// InitStarNumPart pairs each sprite name with its matching scale.
	/// </summary>
	private string starSptName_ligh = "ui_star02c";
	private string starSptName_dark = "ui_star01b";
	private Vector3 starSptScale_side_light = new Vector3(0.45f, 0.45f, 1);
	private Vector3 starSptScale_side_dark = new Vector3(0.6f, 0.6f, 1);
	private Vector3 starSptScale_middle_light = new Vector3(0.5f, 0.5f, 1);
	private Vector3 starSptScale_middle_dark = new Vector3(0.65f, 0.65f, 1);
	
	//关卡开始按钮是否已经点击
	public bool hasTapStartBtn = false;
	
	/// <summary>
	/// Tutorial instance created by CheckIsShowTutorial or CheckIsShowLessPowerTutorial;
	/// CloseTutorial closes it and nulls the reference.
	/// </summary>
	private GameObject tutorialObj = null;
	/// <summary>
	/// Once true, Update stops calling CheckIsShowTutorial. It is set by the bag branch, by the
	/// fallback branch and by a successful start, and reset by each init.
	/// </summary>
	private bool hasShownTutorialForTapIapBtnWhenBigLvX6 = false;//显示是否超值礼包，最左下角的
	private Vector3 oriStepOrTimeLabelLocalPos;
	
	/* 未动作检测 - start*/
	private float updateTime = 1f;
	private float lastTime_update;
	/// <summary>
	/// Idle limit in seconds. IsAllowCountTime compares countTime_nothingTap against it before
	/// requesting a video ad.
	/// </summary>
	private float WaitTime_nothingTap = 12f;
	private float countTime_nothingTap = 0f;
	/* 未动作检测 - end*/
	
	/* timer - Start */
	public bool _isStart = false;
	/* timer - End */
	
	private bool blnFirstShowFourRectSpine;
	
	/// <summary>
	/// Registers this component as the shared instance at construction time, before any Awake or
	/// Start.
	/// </summary>
	gameReadyScene()
	{
		inst = this;
	}
	
	/// <summary>
	/// Minimum number of seconds between two idle video ads. GetSecondsForCdTime seeds a missing
	/// timestamp 2 × 300 = 600 seconds in the past, so the first check already falls outside the
	/// cooldown.
	/// </summary>
	private static int CdIntervalTime_afterShowVideoAd =300;// 5 mins
	
	public static gameReadyScene Instance
	{
		get	{
			return inst;
		}
	}
	
	public GameObject mySelfObj(){
		return this.gameObject;
	}
	
	public bool IsGameReadySceneShowing(){
		return isShowingSelf;
	}
	
	// Update is called once per frame
	void Update () {
		//判断引导
		if(hasFinishInitFun && grShowState == GameReadyShowState.Normal && (!hasShownTutorialForTapIapBtnWhenBigLvX6) && GameDate.GetCurrBigLvShowState() != GameDate.BigLvShowState.dayChalleng )
		{
			// Branches of CheckIsShowTutorial that create a level tutorial leave the one-shot flag
			// unset. While that tutorial shows, tutorialPfb.isShowingTutorial keeps the check from
			// creating another one.
			CheckIsShowTutorial();
		}else if(hasFinishInitFun && GameDate.GetCurrBigLvShowState() != GameDate.BigLvShowState.dayChalleng )
		{
		}
		
	}
	
	//关卡选择介绍教学
	private void gotoDailyLevelTutorial()
	{
		// Raised through dailyLevelTutorialEvent, which init wires up. Shows the finger, brings
		// the start button to z -12 so it sits in front of the tutorial layer, moves the finger
		// onto it and swaps the board text.
		fingerObj.SetActive (true);
		startGameBtnObj.transform.localPosition = new Vector3(startGameBtnObj.transform.localPosition.x,startGameBtnObj.transform.localPosition.y,-12f);
		if(fingerObj != null)
		{
			fingerObj.transform.localPosition = new Vector3(75,-369,-12);
		}
		if(textShow !=null)
		{
			//点击开始按钮关卡教学显示开始按钮，不显示娜前面那个!
			textShow.transform.GetChild (1).gameObject.SetActive(false);
			textShow.transform.localPosition = new Vector3(0,-158,-205);
			GameDate.SetOneTextMesh(textShow.transform.GetChild (0).GetChild (0).GetComponent<TextMesh>(), teachWord.meiRiTiaoZhanKaiShi_121,14);
		}
	}
	/// <summary>
	/// Set only by the daily challenge tutorial in init. StartGameBtnPress treats a non-null finger
	/// as the sign that the daily tutorial was shown and marks it finished.
	/// </summary>
	private GameObject fingerObj;
	private GameObject textShow;
	
	/// <summary>
	/// Must complete before Update does any tutorial work, since hasFinishInitFun is cleared here
	/// and set again only at the end. In daily challenge mode bigLevelIndex is overwritten before
	/// the Init* calls, so every label, target and step value describes the daily level.
	/// </summary>
	public void InitGameReadyScene()
	{
		//每日挑战教弘
		int nowLv = GameDate.GetHasPassedBigLvNums()+1;
		// nowLv is the first unpassed level; 25 passed levels give 26, which starts the daily
		// rules tutorial if its PlayerPrefs key is still 0 and the panel is in daily challenge
		// mode.
		if( nowLv == 26 &&PlayerPrefs.GetInt("isStartDailyLevelTutorial",0) == 0 && GameDate.GetCurrBigLvShowState()==GameDate.BigLvShowState.dayChalleng)
		{
			///一开始教育
			GameObject tutorialObj = Instantiate(Resources.Load("tutorialPfb")) as GameObject;
			// This tutorialObj is a local that hides the field of the same name; later steps reach
			// this instance only through fingerObj and textShow.
			tutorialObj.GetComponent<tutorialPfb>().dailyLevelTutorialEvent += gotoDailyLevelTutorial;
			tutorialObj.transform.parent = this.gameObject.transform;
			tutorialObj.transform.localPosition =new Vector3(320,580,-12f);
			tutorialObj.name = "tutorialPfb";
			fingerObj =(tutorialObj.transform.Find("finger")).gameObject;
			textShow =  tutorialObj.transform.Find("TeachBoardSmall").gameObject;
			//点击开始按钮关卡教学显示开始按钮，不显示娜前面那个!
			textShow.transform.GetChild (1).gameObject.SetActive(false);
			textShow.SetActive(true);
			textShow.transform.localPosition = new Vector3(0,59,-163);
			GameObject spinTS=(GameObject)Instantiate(Resources.Load("spinePrefabs/PC_Teach"));
			spinTS.SetActive(true);
			spinTS.transform.parent = fingerObj.transform;
			spinTS.transform.localPosition = new Vector3(0f,0,0);
			spinTS.GetComponent<SpineAnimation>().Play("finger01",true,true);
			GameDate.SetOneTextMesh(textShow.transform.GetChild (0).GetChild (0).GetComponent<TextMesh>(), teachWord.meiRiTiaoZhanGuiZeJieShao_120,14);
			fingerObj.transform.localPosition = new Vector3(18,-100,-196);
			// The finger stays hidden until the tutorial raises dailyLevelTutorialEvent and
			// gotoDailyLevelTutorial shows it.
			fingerObj.SetActive(false);
		}
		
		
		isFromGameReadySceneToPcUpgradeMenu = false;
		hasFinishInitFun= false;
		
		isShowingSelf = true;
		hasShownTutorialForTapIapBtnWhenBigLvX6 = false;
		
		
		hasShownFourRectSpineSign =false;
		fourRectSpinePlayIndex = -1;
		fourRectSpineClipTimesArr = new float[]{1.0f, 1.84f, 1.95f, 1.91f};
		
		grShowState = GameReadyShowState.Normal;
		
		fourRectSpineObj =null;
		
		if(GameDate.GetCurrBigLvShowState()== GameDate.BigLvShowState.dayChalleng)
		{
			// The stored daily level index, or 0 if the key is missing, becomes bigLevelIndex for
			// the rest of init.
			int _lvInt =PlayerPrefs.GetInt("dailyRandonLevel",0);
			seltLvType = LevelMapData.Instance.CreateLevelType(_lvInt);
			GameDate.bigLevelIndex = _lvInt;
		}else{
			seltLvType = LevelMapData.Instance.CreateLevelType(GameDate.bigLevelIndex);
		}
		
		// Runs only on the first init. It subscribes to the choose menu's events, builds the
		// character spines and fixes the drop icon positions, so repeated shows do not add
		// duplicate handlers.
		if(lastShowBigLvNo == 0)
		{
			pcChooseMenuObj.GetComponent<pcChooseMenuInGameReady>().closePcChooseMenuEvent += ClosePcChooseMenuBtnPress;
			pcChooseMenuObj.GetComponent<pcChooseMenuInGameReady>().closePcChooseMenuToShopEvent += ClosePcChooseMenuAndGameReadyMenuToShopForBuyGem;
			pcChooseMenuObj.GetComponent<pcChooseMenuInGameReady>().closePopupMenuEvent+=PlaySoundOfCloseMenu;
			pcChooseMenuObj.GetComponent<pcChooseMenuInGameReady>().playWindowSoundEvent += PlaySoundOfPopupMenu;
			
			InitPcBoneAniArr();
			
			// The drop icon starts above the visible area at (300, 1000, -1) and waits there for
			// the start tween.
			oriLocalPosForDropIco = new Vector3(300f, 1000f, -1f);
			toLocalPosForDropIco = new Vector3(powerIcoObj.transform.localPosition.x, powerIcoObj.transform.localPosition.y, powerIcoObj.transform.localPosition.z-1);
			dropIcoObj.transform.localPosition = oriLocalPosForDropIco;
			
			if(topAddGemBtnAndAddPowerBtnObj != null)
			{
				topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI>().addGemAction = AddGemBtnPress;
				topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI>().addPowerAction = AddPowerBtnPress;
				// The nutrient button calls the same handler as the gem button, so both open the
				// shop.
				topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI>().addNutrientAction = AddGemBtnPress;
			}
		}
		
		buySpecialBagBtnObj.SetActive(true);
		
		ShowOrHideCommonBg(true);
		hasTapStartBtn = false;
		// Stored after the one-time check above, so lastShowBigLvNo stays 0 during that check on a
		// first show.
		lastShowBigLvNo = GameDate.bigLevelIndex;
		// Ready menu shown and choose menu hidden before the Init* calls, which fill the visible
		// panel.
		ShowGameReadyMenuOrNot(true);
		ShowPcChooseMenuOrNot(false);
		
		closeFourRectSpineBtnObj.SetActive(false);
		greyBgForFourRectSpine.SetActive(false);
		
		//4.0teshugou
		buyPcUpToTopLvMenuObj.SetActive(false);
		lessGemMenuObj.SetActive(false);
		
		InitBigLvNo();
	
		InitRoleWordLabel();
		
		InitTargetsPart();
		
		InitTopStarRewardsPart();
		
		InitStepPart();
		
		InitSelectPcPart();
		
		InitBuySpecialBagBtn();
		
		SetDragPcListCameraViewRect();

		// Applied after InitSelectPcPart, so this sets the final visibility of the
		// change-character part: hidden for the first three levels and shown from level 4.
		if(nowLv <= 3)
		{
			tapChangePcPartObj.SetActive(false);
		}else{
			tapChangePcPartObj.SetActive(true);
		}
		// Update may now run tutorial checks on the next frame.
		hasFinishInitFun = true;
		
		/* 未动作检测 - start*/
		lastTime_update =  Time.time;
		/* 未动作检测 - end*/
	}
	
	/// <summary>
	/// The menu, its close button and the top bar are toggled together. Showing also refreshes the
	/// gem and nutrient counts and the common background.
	/// </summary>
	private void ShowGameReadyMenuOrNot(bool isShow)
	{
		readyMenuObj.SetActive(isShow);
		closeGameReadyMenuBtnObj.SetActive(isShow);
		if(topAddGemBtnAndAddPowerBtnObj != null)
		{
			topAddGemBtnAndAddPowerBtnObj.SetActive(isShow);
		}
		if(isShow)
		{
			UpdateTotalGemLabel();
			ShowOrHideCommonBg(true);
		}
	}
	
	/// <summary>
	/// Ignored once a level start is under way. showAddPowerMenuEvent needs a subscriber.
	/// </summary>
	private void AddPowerBtnPress()
	{
		if(this._isStart)
		{
			return;
		}
		CloseTutorialForCanClose();
		ShowGameReadyMenuOrNot(true);
		showAddPowerMenuEvent();
	}
	
	
	/// <summary>
	/// Ignored once a level start is under way. Restores the ready menu, then leaves through the
	/// shop event.
	/// </summary>
	private void AddGemBtnPress()
	{
		if(this._isStart)
		{
			return;
		}
		CloseTutorialForCanClose();
		ShowGameReadyMenuOrNot(true);
		CloseGameReadyMenuToShopScene();
	}
	
	
	
	private void SetDragPcListCameraViewRect()
	{
	}
	
	/// <summary>
	/// Brings the panel back without a full init: the ready menu returns, the choose menu is
	/// hidden, and the character level and gem count are refreshed.
	/// </summary>
	public void UpdateSelectPcLvDsp()
	{
		isShowingSelf = true;
		fourRectSpineObj = null;
		ShowGameReadyMenuOrNot(true);
		ShowPcChooseMenuOrNot(false);
		InitSelectPcPart();
		UpdateTotalGemLabel();
		
		isFromGameReadySceneToPcUpgradeMenu = false;
	}
	
	/// <summary>
	/// Checked in priority order: the start tutorials for levels 1, 2 and 4, then the special bag,
	/// then the fallback that may play the four-rect presentation. Nothing happens while another
	/// tutorial is showing.
	/// </summary>
	private void CheckIsShowTutorial()
	{
		if(GameDate.GetCurrBigLvShowState() ==GameDate.BigLvShowState.dayChalleng)
			return;
		
		if(! tutorialPfb.isShowingTutorial )
		{
			int nextPassLvIndex = GameDate.GetNextWaitToPassLevelIndex();
			// Each level tutorial needs bigLevelIndex to equal the next unpassed level, so it
			// shows only when the player opens the frontier level and the tutorial is not marked
			// finished.
			if(GameDate.bigLevelIndex== 1 && nextPassLvIndex == 1 && !tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapStartBtnInGameReadyForBigLv1Start))
			{
				//create tutorialObj
				tutorialObj = Instantiate(Resources.Load("tutorialPfb")) as GameObject;
				tutorialObj.transform.parent = startGameBtnObj.transform.parent;
				// The start button moves 200 units toward the camera so it sits above the tutorial
				// layer, and the tutorial goes one unit behind it. CloseTutorial moves the button
				// back when its world z is below -100.
				startGameBtnObj.transform.localPosition += new Vector3(0,0,-200);
				tutorialObj.transform.localPosition = new Vector3(startGameBtnObj.transform.localPosition.x, startGameBtnObj.transform.localPosition.y,startGameBtnObj.transform.localPosition.z+1);
			
				// The finger target sits 400 above the start button for level 1; levels 2 and 4
				// use 280.
				Vector3 targetPos = new Vector3(targetPartObj.transform.position.x, startGameBtnObj.transform.position.y+400, 0);
				Vector3 finger2DparentPos = startGameBtnObj.transform.position + new Vector3(0f, 0f, -2f);
				Camera finger2Dcam = startGameBtnObj.GetComponent<tk2dButton>().viewCamera;
				tutorialObj.GetComponent<tutorialPfb>().updateTotalGemEvent += UpdateTotalGemLabel;
				tutorialObj.GetComponent<tutorialPfb>().InitOneTutorial(  tutorialData.TutorialType.ToTapStartBtnInGameReadyForBigLv1Start , finger2Dcam, targetPos, finger2DparentPos );
			}else if(GameDate.bigLevelIndex== 2 && nextPassLvIndex == 2 && !tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapStartBtnInGameReadyForBigLv2Start))
			{
				//create tutorialObj
				tutorialObj = Instantiate(Resources.Load("tutorialPfb")) as GameObject;
				tutorialObj.transform.parent = startGameBtnObj.transform.parent;
				startGameBtnObj.transform.localPosition += new Vector3(0,0,-200);
				tutorialObj.transform.localPosition = new Vector3(startGameBtnObj.transform.localPosition.x, startGameBtnObj.transform.localPosition.y,startGameBtnObj.transform.localPosition.z+1);
				
				Vector3 targetPos = new Vector3(targetPartObj.transform.position.x, startGameBtnObj.transform.position.y+280, 0);
				Vector3 finger2DparentPos = startGameBtnObj.transform.position + new Vector3(0f, 0f, -2f);
				Camera finger2Dcam = startGameBtnObj.GetComponent<tk2dButton>().viewCamera;
				tutorialObj.GetComponent<tutorialPfb>().updateTotalGemEvent += UpdateTotalGemLabel;
				tutorialObj.GetComponent<tutorialPfb>().InitOneTutorial(  tutorialData.TutorialType.ToTapStartBtnInGameReadyForBigLv2Start , finger2Dcam, targetPos, finger2DparentPos );
			}
			else if(GameDate.bigLevelIndex== 4 && nextPassLvIndex == 4 && !tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapStartBtnInGameReadyForBigLv4Start))
			{
				// Entering the level 4 start tutorial also marks the tutorial for tapping the
				// level 4 button as finished.
				tutorialData.SetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapBigLv4Btn);
				//create tutorialObj
				tutorialObj = Instantiate(Resources.Load("tutorialPfb")) as GameObject;
				tutorialObj.transform.parent = startGameBtnObj.transform.parent;
				startGameBtnObj.transform.localPosition += new Vector3(0,0,-200);
				tutorialObj.transform.localPosition = new Vector3(startGameBtnObj.transform.localPosition.x, startGameBtnObj.transform.localPosition.y,startGameBtnObj.transform.localPosition.z+1);
				
				Vector3 targetPos = new Vector3(targetPartObj.transform.position.x, startGameBtnObj.transform.position.y+280, 0);
				Vector3 finger2DparentPos = startGameBtnObj.transform.position + new Vector3(0f, 0f, -2f);
				Camera finger2Dcam = startGameBtnObj.GetComponent<tk2dButton>().viewCamera;
				tutorialObj.GetComponent<tutorialPfb>().updateTotalGemEvent += UpdateTotalGemLabel;
				tutorialObj.GetComponent<tutorialPfb>().InitOneTutorial(  tutorialData.TutorialType.ToTapStartBtnInGameReadyForBigLv4Start , finger2Dcam, targetPos, finger2DparentPos );
			}
			else if ((!IsWaitToShowFourRectSpine()) && (!hasShownTutorialForTapIapBtnWhenBigLvX6) && GameDate.GetIsShowIapSpecialBagForChaoZhi() && !tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapIapBagBtnInGameReadyForBigLvX6)
				&& buySpecialBagBtnObj.activeSelf)
			{
				// Setting the flag first means the bag opens at most once per init. The play
				// counter reset happens before the bag opens.
				hasShownTutorialForTapIapBtnWhenBigLvX6  = true;
				
				GameDate.ResetPlayNormalGameTotalTimesForShowIapSpeicalBagForChaoZhi();
				//直接打开专用超值礼包
				buySpecialBagBtnObj.GetComponent<IapBag>().OpenIapBagBtnPress();
				
			
			}else{
				// The fallback also sets the flag, so Update stops checking after one pass even
				// when no presentation is due.
				hasShownTutorialForTapIapBtnWhenBigLvX6 = true;
				if(IsWaitToShowFourRectSpine())
				{
					//教学关之一弹出四矩形存储奖励以及相关引导
					ShowFourRectSpine();
				}
			}
		}
	}
	
	private bool IsWaitToShowFourRectSpine()
	{
		int nextPassLvIndex = GameDate.GetNextWaitToPassLevelIndex();
		// True only while level index 13 is the frontier level, the persisted flag is unset and
		// the presentation has not been shown since the last init.
		if((GameDate.bigLevelIndex== 13 && nextPassLvIndex == 13)
			&& (!GameDate.GetHasPlayFourRectSpineSignForBigLv14())
			&& (!hasShownFourRectSpineSign))
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Runs when the low-power tip opens. The tutorial appears only if power is below 1 and it has
	/// not been finished before.
	/// </summary>
	private void CheckIsShowLessPowerTutorial()
	{
		if(! tutorialPfb.isShowingTutorial && (GameDate.GetCurrPower() < 1) && !tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapGoShopBtnInGameReadyForLessPower))
		{
			// The cancel button is disabled so the tutorial can only be left through the shop
			// button. ShowAddPowerMenuBtnPress uses that disabled state to detect this tutorial
			// and undo it.
			cancelBtnObjInLessPowerMenu.GetComponent<tk2dButton>().enabled = false;
			
			//create tutorialObj
			tutorialObj = Instantiate(Resources.Load("tutorialPfb")) as GameObject;
			tutorialObj.transform.parent = goToShopBtnObjInLessPowerMenu.transform.parent;
			// The shop button is moved 5 units toward the camera above the tutorial layer;
			// ShowAddPowerMenuBtnPress adds the 5 back.
			goToShopBtnObjInLessPowerMenu.transform.localPosition += new Vector3(0,0,-5f);
			tutorialObj.transform.localPosition = new Vector3(goToShopBtnObjInLessPowerMenu.transform.localPosition.x, goToShopBtnObjInLessPowerMenu.transform.localPosition.y,goToShopBtnObjInLessPowerMenu.transform.localPosition.z+1);
			
			Vector3 targetPos = new Vector3(goToShopBtnObjInLessPowerMenu.transform.position.x, goToShopBtnObjInLessPowerMenu.transform.position.y-200, 0);
			Vector3 finger2DparentPos = goToShopBtnObjInLessPowerMenu.transform.position + new Vector3(0f, 0f, -2f);
			Camera finger2Dcam = goToShopBtnObjInLessPowerMenu.GetComponent<tk2dButton>().viewCamera;
			tutorialObj.GetComponent<tutorialPfb>().updateTotalGemEvent += UpdateTotalGemLabel;
			tutorialObj.GetComponent<tutorialPfb>().InitOneTutorial(tutorialData.TutorialType.ToTapGoShopBtnInGameReadyForLessPower, finger2Dcam, targetPos, finger2DparentPos );
		}
	}
	
	private void CloseTutorial()
	{
		if(tutorialPfb.isShowingTutorial && tutorialObj!= null)
		{
			tutorialObj.GetComponent<tutorialPfb>().CloseTutorial();
			tutorialObj = null;
		}
		// A world z below -100 is taken to mean the start button still carries the -200 offset
		// from a level tutorial, so the offset is reversed.
		if(startGameBtnObj.transform.position.z<-100f)
		{
			startGameBtnObj.transform.localPosition += new Vector3(0,0,200);
		}
	}
	
	/// <summary>
	/// Closes the tutorial only when tutorialPfb reports that the current one may be closed.
	/// </summary>
	private void CloseTutorialForCanClose()
	{
		if(tutorialPfb.IsShowingCanCloseTutorial)
		{
			CloseTutorial();
		}
	}
	
	/// <summary>
	/// Slot i holds the spine for character type i + 1, which ShowOnePcBoneAni and
	/// OkBtnPressInUpToTopM depend on. Positions come from GameDate using that 1-based type.
	/// </summary>
	private void InitPcBoneAniArr()
	{
		int pcNums = GameDate.PcNums;
		selectPcBoneAniObjArr = new GameObject[pcNums];
		for(int tempint =0; tempint<pcNums; tempint++)
		{
			selectPcBoneAniObjArr[tempint] =Instantiate(GameDate.GetPcSpineFromLoadSpinePfb(tempint)) as GameObject;
			selectPcBoneAniObjArr[tempint].transform.parent = pcBoneAniParentObj.transform;
			Vector3 tempLocalPos = GameDate.GetOnePcBoneAniLocalPosInGameReadyMenu(tempint+1);
			selectPcBoneAniObjArr[tempint].transform.transform.localPosition = tempLocalPos;
		}
	}
	
	/// <summary>
	/// In daily challenge mode the normal number and stars are hidden. Indexes from 20000 to 29999
	/// also hide the number. Otherwise the number is shown and the stars are filled.
	/// </summary>
	private void InitBigLvNo()
	{	
		if(GameDate.GetCurrBigLvShowState()!= GameDate.BigLvShowState.dayChalleng)
		{
			dailyLevel.SetActive(false);
			if(GameDate.bigLevelIndex >=20000 && GameDate.bigLevelIndex <30000)
			{
				normalLevel.SetActive(false);
			}else{
				normalLevel.SetActive(true);
				int bigLvNoStrLength = GameDate.bigLevelIndex.ToString().Length;
				bigLvLabelObj.GetComponent<numsDsp>().SetNumsArrFromHighToLow(GameDate.bigLevelIndex, false);
								
				// Shifts the number 20 units left per extra digit: 7 stays at 0, 123 has three
				// digits and goes to -40, and four or more digits go to -60.
				float newPosX = (bigLvNoStrLength == 1)? 0 :((bigLvNoStrLength == 2)? (-20f) :((bigLvNoStrLength == 3)? (-40f) : (-60f)) );
				bigLvLabelObj.transform.localPosition = new Vector3(newPosX, bigLvLabelObj.transform.localPosition.y,-0.1f);
			}
			starNumPartObj.SetActive(true);
			InitStarNumPart();
		}else{
			dailyLevel.SetActive(true);
			normalLevel.SetActive(false);
			starNumPartObj.SetActive(false);
		}
	}
	
	/// <summary>
	/// One star lights only the middle, two light both sides with a dark middle, and three light
	/// all three.
	/// </summary>
	private void InitStarNumPart()
	{
		int starNum = GameDate.GetOneBigLvStarNum(GameDate.bigLevelIndex);
		switch(starNum)
		{
		case 0:
			starObj_left.GetComponent<tk2dSprite>().SetSprite(starSptName_dark);
			starObj_left.GetComponent<tk2dSprite>().scale = starSptScale_side_dark;
			starObj_middle.GetComponent<tk2dSprite>().SetSprite(starSptName_dark);
			starObj_middle.GetComponent<tk2dSprite>().scale = starSptScale_middle_dark;
			starObj_right.GetComponent<tk2dSprite>().SetSprite(starSptName_dark);
			starObj_right.GetComponent<tk2dSprite>().scale = starSptScale_side_dark;
			break;
			
		case 1:
			starObj_left.GetComponent<tk2dSprite>().SetSprite(starSptName_dark);
			starObj_left.GetComponent<tk2dSprite>().scale = starSptScale_side_dark;
			starObj_middle.GetComponent<tk2dSprite>().SetSprite(starSptName_ligh);
			starObj_middle.GetComponent<tk2dSprite>().scale = starSptScale_middle_light;
			starObj_right.GetComponent<tk2dSprite>().SetSprite(starSptName_dark);
			starObj_right.GetComponent<tk2dSprite>().scale = starSptScale_side_dark;
			break;
		case 2:
			starObj_left.GetComponent<tk2dSprite>().SetSprite(starSptName_ligh);
			starObj_left.GetComponent<tk2dSprite>().scale = starSptScale_side_light;
			starObj_middle.GetComponent<tk2dSprite>().SetSprite(starSptName_dark);
			starObj_middle.GetComponent<tk2dSprite>().scale = starSptScale_middle_dark;
			starObj_right.GetComponent<tk2dSprite>().SetSprite(starSptName_ligh);
			starObj_right.GetComponent<tk2dSprite>().scale = starSptScale_side_light;
			break;
		case 3:
			starObj_left.GetComponent<tk2dSprite>().SetSprite(starSptName_ligh);
			starObj_left.GetComponent<tk2dSprite>().scale = starSptScale_side_light;
			starObj_middle.GetComponent<tk2dSprite>().SetSprite(starSptName_ligh);
			starObj_middle.GetComponent<tk2dSprite>().scale = starSptScale_middle_light;
			starObj_right.GetComponent<tk2dSprite>().SetSprite(starSptName_ligh);
			starObj_right.GetComponent<tk2dSprite>().scale = starSptScale_side_light;
			break;
			
		// Any count outside 0 to 3 only logs a warning, so the stars keep the sprites from the
		// previous level.
		default:
			Debug.LogWarning("wrong starNum=" + starNum + ", for bigLvNo" + GameDate.bigLevelIndex);
			break;
		}
	}
	
	private void InitRoleWordLabel()
	{
		GameDate.SetOneTextMesh (roleWordLabelObj.GetComponent<TextMesh>(), mulLanguageTextData.roleWordStr_inGameReadyMenu, 6);
		needPowerTextObj.GetComponent<TextMesh>().text = mulLanguageTextData.needPowerTextStr_inGameReadyMenu;
		
		// The power cost comes from GameDate for the level being played and is shown as plain
		// text.
		int subPowerNums = GameDate.GetSubPowerNumInGameByThePlayingBigLvNo();
		needPowerNumObj.GetComponent<TextMesh>().text = subPowerNums.ToString();
	}
	
	private void InitTargetsPart()
	{
		// The target panel is rebuilt when it was never initialised or shows a different level.
		// Otherwise it is only refreshed after the choose menu closes.
		if(this.targetPartObj.GetComponent<targetPartInGameReady>().hasInit == false || this.targetPartObj.GetComponent<targetPartInGameReady>().currBigLvNo != GameDate.bigLevelIndex)
		{
			GameTargetDate.GetLevelTargets(lastShowBigLvNo);
			
			this.targetPartObj.GetComponent<targetPartInGameReady>().InitSelf();
		}else{
			if(isUpdateChoosePcSign == true)
			{
				isUpdateChoosePcSign = false;
				GameTargetDate.UpdateLevelTargets(lastShowBigLvNo);
				
				this.targetPartObj.GetComponent<targetPartInGameReady>().UpdateTargets();
			}
		}
	}
	
	/// <summary>
	/// Hides the step or time label when the star reward part exists. InitStepPart runs right after
	/// in init and shows it again.
	/// </summary>
	private void InitTopStarRewardsPart()
	{
		
		if(topStarRewardPartObj == null) return;
		
		this.stepOrTimeLabelSptObj.SetActive(false);
	}
	
	
	private LevelEndData theLvEndDate;
	private void InitStepPart()
	{
		this.stepOrTimeLabelSptObj.SetActive(true);
		theLvEndDate = LevelMapData.Instance.CreateEndByLevel( GameDate.bigLevelIndex);
		
			this.stepOrTimeLabelSptObj.SetActive(true);
		
		// The label sprite is looked up by name from the level's end type.
		string stepOrTimeSptName = GameDate.GetStepOrTimeSptNameInGameReady(theLvEndDate.type);
		stepOrTimeLabelSptObj.GetComponent<tk2dSprite>().spriteId = stepOrTimeLabelSptObj.GetComponent<tk2dSprite>().GetSpriteIdByName(stepOrTimeSptName);
		
		int tempNum = theLvEndDate.num;
		if(theLvEndDate.type == LevelEndType.Times)
		{
			timeNumsObj.SetActive(true);
			stepNumsObj.SetActive(false);
			
			// A time limit of 125 seconds gives minute 2 and second 5, so the high digit is 0 and
			// the low digit is 5. The clamp keeps the high digit between 0 and 5.
			int minute = tempNum/60;
			int second = tempNum%60;
			minuteTimeNumsObj.GetComponent<numsDsp>().SetNumsArr(minute);
			secondTimeNumsObj_high.GetComponent<tk2dSprite>().SetSprite(NUM_SPRITE_PREFIX + Mathf.Clamp((second/10), 0, 5).ToString());
			secondTimeNumsObj_low.GetComponent<tk2dSprite>().SetSprite(NUM_SPRITE_PREFIX + (second%10).ToString());
		}else{
			timeNumsObj.SetActive(false);
			stepNumsObj.SetActive(true);
			stepNumsObj.GetComponent<numsDsp>().SetNumsArrFromHighToLow(tempNum, false);
		}
		
	}
	
	private void InitSelectPcPart()
	{
		int usedPcType = GameDate.GetUsePcTypeInGame();
		int selectPc_lv = GameDate.GetOnePcLv(usedPcType);
		
		// Until the upgrade tutorial is finished, the change part, the max-level button and the
		// upgrade button are all hidden. Both buttons are hidden in the other branch too.
		if(!tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapPcUpgradeBtnInMapWhenGetEnoughYfAndPassBigLv3) )
		{
			tapChangePcPartObj.SetActive(false);
			pcUpToTopBtnObj_gameReadyMenu.SetActive(false);
			goToUpgradeMenuBtnObj.SetActive(false);
		}else{
			
			// After that tutorial, the change part is only ever hidden here, for levels up to 3.
			// It is shown only by init.
			if(tapChangePcPartObj.activeSelf)
			{
				int _nowLevel=GameDate.GetHasPassedBigLvNums() + 1;
				if(_nowLevel <= 3)
				{
					tapChangePcPartObj.SetActive(false);
				}
			}
			pcUpToTopBtnObj_gameReadyMenu.SetActive(false);
			goToUpgradeMenuBtnObj.SetActive(false);
		}
		
		ShowOnePcBoneAni(usedPcType);
		
		//show pc lv
		selectPcLvObj.transform.parent.gameObject.SetActive(true);
		selectPcLvObj.GetComponent<numsDsp>().SetNumsArrFromHighToLow(selectPc_lv, false);
		selectPcNameObj.SetActive(false);
		
		//show unlock pc nums
		int unlockPcNums = GameDate.GetUnlockPcNums();
		unlockPcNumsLabelObj.GetComponent<numsDsp>().SetNumsArr(unlockPcNums);
		
		// The role word bubble is hidden once the selected character is at max level.
		if(selectPc_lv == GameDate.PcMaxLv)
		{
			roleWordLabelObj.transform.parent.gameObject.SetActive(false);
		}else{
			roleWordLabelObj.transform.parent.gameObject.SetActive(true);
		}
	}
	
	private void ShowOnePcBoneAni(int thePcType)
	{
		// Types are 1-based while array slots are 0-based. A type outside 1 to the array length
		// leaves every spine hidden.
		int theIndex = thePcType -1;
		for(int tempi=0; tempi<selectPcBoneAniObjArr.Length; tempi++)
		{
			if(tempi == theIndex)
			{
				selectPcBoneAniObjArr[tempi].SetActive(true);
			}else{
				selectPcBoneAniObjArr[tempi].SetActive(false);
			}
		}
		
		
	}
	
	private void InitBuySpecialBagBtn()
	{
		buySpecialBagBtnObj.GetComponent<IapBag>().InitBuySpecialBagBtn(1);
		// Each handler is removed before it is added, so repeated inits leave one subscription
		// each. Removing a delegate that was never added does nothing in C#.
		buySpecialBagBtnObj.GetComponent<IapBag>().closeBuySpecialBagMenuDoneEvent -= CloseBuySpecialBagMenuDone;
		buySpecialBagBtnObj.GetComponent<IapBag>().closeMenuPlaySoundEvent -= PlaySoundOfCloseMenu;
		buySpecialBagBtnObj.GetComponent<IapBag>().playWindowSoundEvent -= PlaySoundOfPopupMenu;
		buySpecialBagBtnObj.GetComponent<IapBag>().updateTotalGemEvent -= this.UpdateTotalGemLabel;
		buySpecialBagBtnObj.GetComponent<IapBag>().closeBuySpecialBagMenuDoneEvent += CloseBuySpecialBagMenuDone;
		buySpecialBagBtnObj.GetComponent<IapBag>().closeMenuPlaySoundEvent += PlaySoundOfCloseMenu;
		buySpecialBagBtnObj.GetComponent<IapBag>().playWindowSoundEvent += PlaySoundOfPopupMenu;
		buySpecialBagBtnObj.GetComponent<IapBag>().updateTotalGemEvent += this.UpdateTotalGemLabel;
	}
	
	/// <summary>
	/// Runs when the bag menu closes. It reactivates this object and restarts the idle count.
	/// </summary>
	private void CloseBuySpecialBagMenuDone()
	{
		this.gameObject.SetActive(true);
		/* 未动作检测 - start*/
		countTime_nothingTap = 0f;
		/* 未动作检测 - end*/
	}
	
	public delegate void closGameReadyMenuBtnHandleEvent();
	public delegate void closeGameReadyMenuToShopHandleEvent();
	public delegate void closeGameReadyMenuToPcUpgradeHandleEvent();
	/// <summary>
	/// Raised to leave toward closing, the shop or the upgrade menu. The owner must subscribe
	/// before the buttons fire, because they are invoked directly.
	/// </summary>
	public event closGameReadyMenuBtnHandleEvent closGameReadyMenuBtnEvent;
	public event closeGameReadyMenuToShopHandleEvent closeGameReadyMenuToShopEvent;
	public event closeGameReadyMenuToShopHandleEvent closeGameReadyMenuToPcUpgradeEvent;
	
	public delegate void showAddPowerMenuHandleEvent();
	public event showAddPowerMenuHandleEvent showAddPowerMenuEvent;
	
	public delegate void gameStartBtnHandleEvent();
	public event gameStartBtnHandleEvent gameStartBtnEvent;
	
	public delegate void closeChildMenuPlaySoundHandleEvent();
	public delegate void openChildMenuPlaySoundHandleEvent();
	public event closeChildMenuPlaySoundHandleEvent closeChildMenuPlaySoundEvent;
	public event openChildMenuPlaySoundHandleEvent openChildMenuPlaySoundEvent;
	
	public delegate void updateTotalGemHandleEvent();
	public event updateTotalGemHandleEvent updateTotalGemEvent;
	
	/// <summary>
	/// Child menus report their open and close sounds here, and these pass them on to this panel's
	/// own sound events.
	/// </summary>
	private void PlaySoundOfCloseMenu()
	{
		closeChildMenuPlaySoundEvent();
	}
	
	private void PlaySoundOfPopupMenu()
	{
		openChildMenuPlaySoundEvent();
	}
	
	private void ChoosePcBtnPress()
	{
		if(this._isStart)
		{
			return;
		}
		//close tutorial
		CloseTutorialForCanClose();
		
		// The state is set before the choose menu is built, so Update skips tutorial checks while
		// that menu is open.
		grShowState = GameReadyShowState.ShowPcChooseMenu;
		
		ShowPcChooseMenuOrNot(true);
		ShowGameReadyMenuOrNot(false);
		pcChooseMenuObj.GetComponent<pcChooseMenuInGameReady>().InitPcChooseMenu();
		
		BuriedPoint.YouXiGongNengPoint(8);
	}
	
	public void ClosePcChooseMenuBtnPress()
	{
		//close tutorial
		CloseTutorialForCanClose();
		
		closeChildMenuPlaySoundEvent();
		
		ShowPcChooseMenuOrNot(false);
		ShowGameReadyMenuOrNot(true);
		grShowState = GameReadyShowState.Normal;
		// Setting this before InitTargetsPart makes it refresh the targets for the character just
		// chosen. The tutorial check then runs with the ready menu visible again.
		isUpdateChoosePcSign = true;
		
		InitSelectPcPart();
		InitTargetsPart();
		
		CheckIsShowTutorial();
	}
	
	/// <summary>
	/// The choose menu and its close button are always shown or hidden together.
	/// </summary>
	private void ShowPcChooseMenuOrNot(bool isShow)
	{
		pcChooseMenuObj.SetActive(isShow);
		closePcChooseMenuBtnObj.SetActive(isShow);
	}
	
	
	
	private void StartGameBtnPress()
	{
		// The finger is reset to inactive but not to null, so every later start marks the daily
		// challenge tutorial finished again.
		if(fingerObj!= null)
		{
			fingerObj.SetActive(false);
			tutorialData.SetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapDailyChallengeBtnWhenPassBigLv25);
		}
		if(textShow != null)
		{
			textShow.SetActive(false);
		}
		//防止点击开始按钮后立刻点击关闭按钮
		if(this.hasTapStartBtn)
		{
			// Blocks a second tap, and a close tap, after a start has been accepted.
			return;
		}
		//begin game
		int nowPowerNums = GameDate.GetCurrPower();
		// Power is short if it is below 1 or below the cost; with 3 power and a cost of 5 the
		// low-power tip opens instead.
		int nowNeedSubPowerNums = GameDate.GetSubPowerNumInGameByThePlayingBigLvNo();
		
		//体力不足
		if((nowPowerNums< 1) || (nowPowerNums < nowNeedSubPowerNums)  )
		{
			CloseTutorialForCanClose();
			lessPowerTipMenuObj.SetActive(true);
			CheckIsShowLessPowerTutorial();
		}else{
			
			
			if(this.hasTapStartBtn == false)
			{
				
				if(_isStart == false) _isStart =true;
				this.hasTapStartBtn = true;

				//开始游戏计数
				if(GameDate.GetHasPassedBigLvNums() >6)
				{
					// Plays are counted only after more than six levels have been passed.
					GameDate.PlayTimes ++;
				}
				
				// Set so that Update stops tutorial checks while the start animation runs.
				hasShownTutorialForTapIapBtnWhenBigLvX6 = true;
				
				CloseTutorial();
				PlaySoundOfDropHeart();
				// The drop icon moves onto the power icon over 1.2 seconds with an in-out quint
				// ease. JumpToGame runs when it arrives, so the game starts only after the
				// animation.
				dropIcoObj.transform.DOLocalMove(toLocalPosForDropIco, 1.2f).SetEase(Ease.InOutQuint).OnComplete(JumpToGame);
	
				// The saved 1 or 0 records whether this start came from the daily challenge panel.
				if(GameDate.GetCurrBigLvShowState()==GameDate.BigLvShowState.dayChalleng)
				{
					PlayerPrefs.SetInt("DailyLevelisStart",1);
				}else{
					PlayerPrefs.SetInt("DailyLevelisStart",0);
				}
			}
		}
	}
	
	private void GoToPcUpgradeMenuBtnPress()
	{
		if(_isStart)
		{
			return;
		}
		BuriedPoint.YouXiGongNengPoint(7);
		// Marks the trip before the event fires, so whoever handles
		// closeGameReadyMenuToPcUpgradeEvent can read it.
		isFromGameReadySceneToPcUpgradeMenu = true;
		ShowOrHideCommonBg(false);
		closeGameReadyMenuToPcUpgradeEvent();
	}
	
	private void PlaySoundOfDropHeart()
	{
		GameDate.PlaySound(this.GetComponent<AudioSource>(), dropHeartS);
	}
	
	private void PlaySoundOfLuobo()
	{
		if(mainMenu.Instance)
		{
			mainMenu.Instance.PlaySoundOfUnlockOnePc(3);
		}
	}
	
	
	/// <summary>
	/// Tween completion callback; gameStartBtnEvent needs a subscriber.
	/// </summary>
	private void JumpToGame()
	{
		gameStartBtnEvent();
	}
	
	
	/// <summary>
	/// Plays the close sound through the event, then hides only the tip, leaving the ready menu as
	/// it was.
	/// </summary>
	private void CloseLessPowerTipMenuBtnPress()
	{
		closeChildMenuPlaySoundEvent();
		
		lessPowerTipMenuObj.SetActive(false);
	}
	
	private void ShowAddPowerMenuBtnPress()
	{
		// A disabled cancel button while a tutorial shows means the low-power tutorial is active.
		// The shop button's z offset and the cancel button are restored before the tutorial
		// closes.
		if(tutorialPfb.isShowingTutorial && tutorialObj!= null &&(!cancelBtnObjInLessPowerMenu.GetComponent<tk2dButton>().enabled))
		{
			goToShopBtnObjInLessPowerMenu.transform.localPosition += new Vector3(0,0,5f);
			cancelBtnObjInLessPowerMenu.GetComponent<tk2dButton>().enabled = true;
			//close tutorial
			CloseTutorial();
		}
		// The panel counts as no longer showing once it hands over to the add-power menu.
		isShowingSelf = false;
		lessPowerTipMenuObj.SetActive(false);
		showAddPowerMenuEvent();
	}
	
	//4.0pc升级
	private void UpToTopBtnPress()
	{
		if(_isStart)
		{
			return;
		}
		//close tutorial
		CloseTutorialForCanClose();
		
		// A character already at max level gets its button hidden; below max, the purchase menu
		// opens.
		int usedPcType = GameDate.GetUsePcTypeInGame();
		int selectPc_lv = GameDate.GetOnePcLv(usedPcType);
		if(selectPc_lv >= GameDate.PcMaxLv)
		{
            pcUpToTopBtnObj_gameReadyMenu.SetActive(false);
		}else{
			ShowMenuForBuyPcUpToTopLv();
		}
	}
	
	
	
	//4.0pc升级
	private void ShowMenuForBuyPcUpToTopLv()
	{
		// The ready menu is hidden while the purchase menu is open. The price is shown in gems,
		// and the store price object stays hidden.
		ShowGameReadyMenuOrNot(false);
		buyPcUpToTopLvMenuObj.SetActive(true);
		gemPriceParentObjForBuyUpToTop.SetActive(true);
        pcUpToTopIapPriceObj.SetActive(false);

        gemPriceNumObjForBuyUpToTop.GetComponent<TextMesh>().text = GameDate.gemPrice_pcUpToTop.ToString();
	}
	
	private void OkBtnPressInUpToTopM()
	{
		//local gem
		int gemNums = BagControls.getBagData(PropBaseDataClass.PropID.gemStone);
		// With 120 gems and a price of 100, 20 gems are saved back. The character is then set
		// straight to max level.
		if(gemNums >= GameDate.gemPrice_pcUpToTop)
		{
			gemNums = gemNums - GameDate.gemPrice_pcUpToTop;
			
			BagControls.setBagData(PropBaseDataClass.PropID.gemStone, gemNums);
			
			UpdateTotalGemLabel();
			
			int usedPcType = GameDate.GetUsePcTypeInGame();
			LevelMapType selTypePc = GameDate.GetOnePcEnumType(usedPcType);
			int maxLv = GameDate.PcMaxLv;
			GameDate.SetOnePcLv(usedPcType, maxLv);
			
			//统计蔬菜升级埋点数据
			GameDate.StoreBuriedPointForCollectVegetablesLevelUpPoint(selTypePc, maxLv);
			
			GameObject yjmj = Instantiate(Resources.Load("PC_Yijianmanji_n01")) as GameObject;
			// The effect is parented to the character's spine through the 1-based type minus one,
			// matching the layout of selectPcBoneAniObjArr.
			yjmj.transform.parent = selectPcBoneAniObjArr[GameDate.GetOnePcType(selTypePc)-1].transform;
			yjmj.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
			yjmj.transform.localPosition = new Vector3(0f, 0f, 70f);
			// The effect destroys itself after 4 seconds.
			Destroy(yjmj.gameObject, 4f);
			
			CloseBtnPressInUpToTopM();
		}else{
			CloseBtnPressInUpToTopM();
			ShowGameReadyMenuOrNot(false);
			lessGemMenuObj.SetActive(true);
		}
	}
	
	private void CloseBtnPressInUpToTopM()
	{
		CloseTutorialForCanClose();
		closeChildMenuPlaySoundEvent();
		buyPcUpToTopLvMenuObj.SetActive(false);
		ShowGameReadyMenuOrNot(true);
		// Refreshes the character section so a new max level shows at once, and hides the role
		// word bubble.
		InitSelectPcPart();
	}
	
	private void GotoShopBtnPressInLessGemMenu()
	{
		// The level show state is reset to Normal before leaving for the shop.
		GameDate.SetCurrBigLvShowState(GameDate.BigLvShowState.Normal);
		CloseBtnPressInLessGemMenu();
		ShowGameReadyMenuOrNot(true);
		CloseGameReadyMenuToShopScene();
	}
	
	public void CloseBtnPressInLessGemMenu()
	{
		lessGemMenuObj.SetActive(false);
		ShowGameReadyMenuOrNot(true);
	}
	

	
	private void CloseGameReadyBtnPress()
	{
		if(_isStart)
		{
			return;
		}
		//close tutorial
		CloseTutorialForCanClose();
		
		// Closing is refused while the level 4 or level 1 start tutorial is showing for the
		// frontier level. That check comes after any closable tutorial has already been closed.
		if(GameDate.bigLevelIndex== 4 && GameDate.GetNextWaitToPassLevelIndex() == 4 && (!tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapStartBtnInGameReadyForBigLv4Start))&&tutorialPfb.isShowingTutorial)
		{
			return;
		}else if (GameDate.bigLevelIndex== 1 && GameDate.GetNextWaitToPassLevelIndex() == 1 && (!tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapStartBtnInGameReadyForBigLv1Start)) && tutorialPfb.isShowingTutorial)
		{
			return;
		}
		// The panel and common background are marked hidden before closGameReadyMenuBtnEvent
		// fires.
		isShowingSelf = false;
		ShowOrHideCommonBg(false);
		closGameReadyMenuBtnEvent();
	}
	
	private void ClosePcChooseMenuAndGameReadyMenuToShopForBuyGem()
	{
		//close tutorial
		CloseTutorialForCanClose();
		
		ShowPcChooseMenuOrNot(false);
		ShowGameReadyMenuOrNot(true);
		grShowState = GameReadyShowState.Normal;
		// Marks the targets for refresh, because a character may have been picked before the
		// player went to the shop.
		isUpdateChoosePcSign = true;
		
		CloseGameReadyMenuToShopScene();
	}
	
	
	/// <summary>
	/// Hides the common background before raising the shop event; the event needs a subscriber.
	/// </summary>
	private void CloseGameReadyMenuToShopScene()
	{
		ShowOrHideCommonBg(false);
		closeGameReadyMenuToShopEvent();
	}
	
	private void ShowOrHideCommonBg(bool isShow)
	{
		if(commonBgObj!= null)
		{
			commonBgObj.SetActive(isShow);
		}	
	}
	
	public void UpdateTotalGemLabel()
	{
		if(topAddGemBtnAndAddPowerBtnObj != null)
		{
			topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI>().UpdateGem();
		}
		// Tutorials and the special bag also call this through their events. updateTotalGemEvent
		// needs a subscriber, and nutrient counts refresh after it.
		updateTotalGemEvent();
		
		UpdateTotalNutrientNums();
	}
	
	private void UpdateTotalNutrientNums()
	{	
		if(topAddGemBtnAndAddPowerBtnObj != null)
		{
			topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI>().UpdateNutrient();
		}
		
	}
	
	
	//四矩形存储奖励、心龙功能一
	private void ShowFourRectSpine()
	{
		// Sets the presentation index to 0, which CheckIsPlayingFourRectSpine counts as playing
		// until the close button sets it to 4. The session flag stops IsWaitToShowFourRectSpine
		// from requesting it again.
		blnFirstShowFourRectSpine = true;
		
		hasShownFourRectSpineSign = true;
		fourRectSpinePlayIndex = 0;
		
		// Created under the ready menu at z -250, in front of the menu, and scaled by 1.4 on x and
		// y.
		if(fourRectSpineObj == null)
		{
			fourRectSpineObj = Instantiate(Resources.Load("spinePrefabs/IL_Start03")) as GameObject;
			fourRectSpineObj.transform.parent = readyMenuObj.transform;
			fourRectSpineObj.transform.localPosition = new Vector3(0,35f,-250f);
			fourRectSpineObj.transform.localScale = new Vector3(1.4f,1.4f,1f);
		
			// When game sound is off, the spine's AudioSource is disabled so the clip plays
			// silently.
			if(! GameDate.IsSound() && fourRectSpineObj.audio != null) fourRectSpineObj.audio.enabled = false;
		}
			
		fourRectSpineObj.SetActive(true);
		
		greyBgForFourRectSpine.SetActive(true);
		// The grey background and close button are reparented under the spine so they draw with
		// it. The close button stays hidden until clip "st1" finishes and its callback runs.
		greyBgForFourRectSpine.transform.parent = fourRectSpineObj.transform;
		greyBgForFourRectSpine.transform.localPosition = new Vector3(0,0,0.1f);
		
		closeFourRectSpineBtnObj.transform.parent = fourRectSpineObj.transform;
		closeFourRectSpineBtnObj.transform.localPosition = new Vector3(0,-300,-1f);
		closeFourRectSpineBtnObj.SetActive(false);
	
		
		//播放第一段动画
		fourRectSpineObj.GetComponent<SpineAnimation>().PlayCallBackAction("st1", NextClipForFourRectSpine,false,false,false);
	}
	
	private void NextClipForFourRectSpine()
	{
		
		// The index jumps from 0 straight to 3, the last value that still counts as playing, and
		// the close button appears.
		fourRectSpinePlayIndex = 3 ;
		ShowCloseBtnInFourRectSpine();
	}
	
	private void ShowCloseBtnInFourRectSpine()
	{
	
		closeFourRectSpineBtnObj.SetActive(true);
		// The close button uses the start button's camera for input, since it now sits under the
		// spine object.
		closeFourRectSpineBtnObj.GetComponent<tk2dButton>().viewCamera = startGameBtnObj.GetComponent<tk2dButton>().viewCamera;
	}
	
	//判断四矩形教学是否正确播放
	public bool CheckIsPlayingFourRectSpine()
	{
		// Indexes 0 to 3 count as playing; -1 (not started) and 4 (closed) do not.
		if(fourRectSpinePlayIndex > -1 && fourRectSpinePlayIndex <4)
			return true;
		else
			return false;
		
	}
	
	public void CloseFourRectSpineBtnPress()
	{
		// The animation is stopped only if the first clip has not finished yet.
		if(fourRectSpinePlayIndex != 3) fourRectSpineObj.GetComponent<SpineAnimation>().Stop();
		if(GameDate.IsSound())PlaySoundOfCloseMenu();
		
		fourRectSpinePlayIndex = 4;
		
		// The background and close button go back under this transform before the spine is
		// destroyed; Unity destroys children along with their parent.
		greyBgForFourRectSpine.transform.parent = this.transform;
		greyBgForFourRectSpine.SetActive(false);
		
		closeFourRectSpineBtnObj.transform.parent = this.transform;
		closeFourRectSpineBtnObj.SetActive(false);
		
		Destroy(fourRectSpineObj);
		fourRectSpineObj = null;
		
		// Sets the persisted flag, so IsWaitToShowFourRectSpine stays false on later visits.
		GameDate.SetHasPlayFourRectSpineSignForBigLv14();
	}
	
	
	private void AD()
	{
        // Asks the platform layer for an ad with argument 0.
        PlatformInterface.getInstance().advertise(0);
    }
    /// <summary>
    /// Returns the seconds since the last idle ad time stored in PlayerPrefs. Stored at 10:00:00
    /// and read at 10:03:20, it returns 200.
    /// </summary>
    private double GetSecondsForCdTime()
    {
        double resultTime = 0;
        string keyTemp = "lastShowVideoAdTime_inGameReadyScene_dx";
        if(!PlayerPrefs.HasKey(keyTemp))
        {
            // With no stored time, the value written is now minus 600 seconds, so the first call
            // returns about 600.
            System.DateTime twoIntervalTimeBeforeNow = System.DateTime.Now.AddSeconds(-2*CdIntervalTime_afterShowVideoAd);
            string timeStr =twoIntervalTimeBeforeNow.Year + "," + twoIntervalTimeBeforeNow.Month + "," + twoIntervalTimeBeforeNow.Day + ","
                + twoIntervalTimeBeforeNow.Hour + "," + twoIntervalTimeBeforeNow.Minute + "," + twoIntervalTimeBeforeNow.Second;
            PlayerPrefs.SetString(keyTemp, timeStr);
        }

        // The stored value is local time as six comma-separated integers, year, month, day, hour,
        // minute and second, in the same layout StoreCdTime writes.
        string[] dateStrTemp = (PlayerPrefs.GetString(keyTemp)).Split(',');
        System.DateTime dateTemp = new System.DateTime(int.Parse(dateStrTemp[0]),
                                                       int.Parse(dateStrTemp[1]),
                                                       int.Parse(dateStrTemp[2]),
                                                       int.Parse(dateStrTemp[3]),
                                                       int.Parse(dateStrTemp[4]),
                                                       int.Parse(dateStrTemp[5]));
        System.TimeSpan ts = System.DateTime.Now - dateTemp;
        resultTime = ts.TotalSeconds;
        return resultTime;
    }

    /// <summary>
    /// In cooldown from 0 to 300 seconds inclusive: 200 returns true and 301 returns false. A
    /// negative value, where the stored time is later than now, counts as out of cooldown.
    /// </summary>
    private bool IsInCdTime_afterShowVideoAd()
    {
        bool resultBln = false;

        int configSeconds = (int)GetSecondsForCdTime();
        if (configSeconds < 0 || (configSeconds > CdIntervalTime_afterShowVideoAd))
        { //不在时间范围内
            resultBln = false;
        }
        else
        {   //在规定时间内
            resultBln = true;
        }

        return resultBln;
    }

    /// <summary>
    /// Saves the current local time in the six-field layout that GetSecondsForCdTime parses.
    /// </summary>
    private void StoreCdTime()
    {
        System.DateTime temp = System.DateTime.Now;
        string timeStr = temp.Year + "," + temp.Month + "," + temp.Day + ","
            + temp.Hour + "," + temp.Minute + "," + temp.Second;
        PlayerPrefs.SetString("lastShowVideoAdTime_inGameReadyScene_dx", timeStr);
    }

    /// <summary>
    /// Counts as idle only while the ready menu is the top panel: the object is active, no tutorial
    /// shows, the choose menu and low-power tip are closed, and start has not been tapped.
    /// </summary>
    private void IsAllowCountTime()
    {
        if (
            (this.gameObject.activeSelf)
            && readyMenuObj.activeSelf && !tutorialPfb.isShowingTutorial && !pcChooseMenuObj.activeSelf && !lessPowerTipMenuObj.activeSelf && !hasTapStartBtn
            )
        {
            // After 12 idle seconds outside the cooldown, the count is reset and the time saved
            // before the ad is requested.
            if (countTime_nothingTap >= WaitTime_nothingTap && ! IsInCdTime_afterShowVideoAd())
            {
                countTime_nothingTap = 0f;
                StoreCdTime();
                AD();
            }
        }else
        {
            // Any other state resets the count, so only one unbroken idle stretch reaches the
            // limit.
            countTime_nothingTap = 0f;
        }
    }
}
