/*
 * Drives a pc upgrade screen: a pageable list of pc buttons, an upgrade child menu for the
 * selected pc, a power skill info child menu, and popups for locked pcs, missing yf, missing gems
 * and paid shortcuts. InitPcUpgradeMenu builds instances and subscriptions on its first call only,
 * and on every call resets visibility and popup flags. Level and yf values for the upgrade child
 * menu are cached by InitVabsForPcUpgradeChildMenu, so they must be re-read after any change to
 * level or yf. Nearly every handler first checks IsAnyPopupMenuShowing, whether
 * theDragAnchorCamera's object is active (standing for the main list being shown) and the tutorial
 * step. A guided tutorial advances as a state machine, partly polled from Update and partly
 * stepped by button handlers, while IT_Gesture drags page the list between fixed page positions.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class pcUpgradeMenu_new : MonoBehaviour
{
	#region Private Fields
	/// <summary>
	/// Page indicator that SetCurrDotPos moves onto one of dotArr; only x and y are copied, so it
	/// keeps its own z.
	/// </summary>
	public GameObject currDotObj;
	/// <summary>
	/// One marker per page, indexed from zero while showingPageNo starts at one, so it needs an
	/// entry for every page number that can be reached.
	/// </summary>
	public GameObject[] dotArr;
	
	/// <summary>
	/// Shared popup for every locked-pc tip. Its pcLockTipMenu events are wired to this class once,
	/// by whichever ShowLockPcTipMenu method runs first, and purchase success menus are parented
	/// under it.
	/// </summary>
	public GameObject pcLockTipMenuObj;
	public GameObject lessMoneyMenuForBuyPcObj;
	
	
	public GameObject pcBoneAniParentObjForUpPart;
	public GameObject pcBoneAniParentObjForUpgradeChildMenu;

	/// <summary>
	/// Spine instances built once at init and indexed by pc type minus one: this array feeds the
	/// list buttons, and the two below are shown one at a time in the skill and upgrade child
	/// menus.
	/// </summary>
	GameObject[] pcBoneAniObjArr;
	GameObject[] selectPcBoneAniObjArr_skillMenu;
	GameObject[] selectPcBoneAniObjArr_upgradeChildMenu;
	
	//for pc skill
	GameObject[] pcSkillBoneAniObjArr;
	
	
	public GameObject iapSuccessMenuObjForUpgradePcToTop;
	
	
	public GameObject buyIapForUpToTopMenuObj;
	public GameObject pcUpToTopPriceObj;
	public GameObject gemPriceParentObjForBuyUpToTop;
	public GameObject gemPriceNumObjForBuyUpToTop;
	
	
	public GameObject topPcLvTipMenuObj;
	
	
	public GameObject lessYfTipMenuObj;
	public GameObject needGemNumObjInLessYfTipMenu;
	
	
	public GameObject lessGemMenuObj;
	

	public GameObject pcGemBagBuyMenuObj;
	/// <summary>
	/// Gem cost of the bundle that unlocks Mogu, Qiezi and Lajiao together in
	/// OkBtnPressInPcGemBuyMenu; e.g. holding 300 gems leaves 32 after the purchase.
	/// </summary>
	int pcGemBagPrice = 268;
	
	
	/// <summary>
	/// List pages: the x gap between the first two sets moveEachPageDisX, and the first one's x
	/// sets page1RightLimitX.
	/// </summary>
	public GameObject[] pcListArr;
	/// <summary>
	/// List buttons indexed by pc type minus one; the finger hint, the tutorial overlays and
	/// IsTouchBtnsRect all read positions from them.
	/// </summary>
	public GameObject[] pcArr;
	
	public GameObject closeBtnObj;
	
	public GameObject pcGemBagBtnObj;
	public GameObject pcGemBagPriceLabelObj;
	
	public GameObject greyBgObjForPcListMenu;
	
		#region Sound Fields
	/// <summary>
	/// Three clips per pc type, stored one after another; PlayVoiceForOnePc picks from entries
	/// (type - 1) * 3 through (type - 1) * 3 + 2.
	/// </summary>
	public AudioClip[] pcVoiceArr;
	public AudioClip buyS;
	public AudioClip lockS;
	public AudioClip levelUpS;
		#endregion
		
		
		
	public GameObject topAddGemBtnAndAddPowerBtnObj;
	
	public GameObject bgObj;
	/// <summary>
	/// Holds a prefab until InitAndShowBgEffect replaces it with its own instance, which is why
	/// that method may run only once.
	/// </summary>
	public GameObject bgEffect;
	
	/// <summary>
	/// Created lazily by ToShowOnePcCanUpgradeFinger and then reused: only reparented to another
	/// list button, hidden or shown.
	/// </summary>
	GameObject fingerSpineAniObj_tipPcCanUpgrade;
	
	public GameObject closePowerSkillMenuBtnObj;
	
	public GameObject powerSkillInfoMenuObj;
	public GameObject seltPcPowerSkillIcoSptObj;
	public GameObject seltPcIcoNameSptObjInGame;
	
	public GameObject lockSptObjInUpPart;
	public GameObject greySptObjInUpPart;
	
	/// <summary>
	/// Holds a prefab until InitEffectForPcLvUpgrade replaces it with its own instance; the
	/// hasInitSign guard keeps that replacement to a single run.
	/// </summary>
	public GameObject upgradePcLvEffect;
	
	public GameObject closePcUpgradeChildMenuBtnObj;
	public GameObject pcUpgradeChildMenuObj;
	public GameObject duiHuaObj;
	
	public GameObject lvPartObj;
	public GameObject currLvPercentObj;
	/// <summary>
	/// Paired level bar markers; UpdateLvPart shows exactly one of each pair, choosing by the fixed
	/// thresholds 1, 5, 10, 15 and 20 rather than by GameDate.PcMaxLv.
	/// </summary>
	public GameObject unReachSign_lv1;
	public GameObject reachSign_lv1;
	public GameObject unReachSign_lv5;
	public GameObject reachSign_lv5;
	public GameObject unReachSign_lv10;
	public GameObject reachSign_lv10;
	public GameObject unReachSign_lv15;
	public GameObject reachSign_lv15;
	public GameObject unReachSign_lv20;
	public GameObject reachSign_lv20;
	
	
	public GameObject yfPartObj;
	public GameObject seltPcIcoObjInPercentPart;
	
	
	public GameObject upgradePcBtnObj;
	
	
	public GameObject needGemToUpgradePartObj;
	public GameObject needGemObj_toUpgradePc;
	
	
	public GameObject topLvSignBgObj;
	public GameObject upToTopBtnObj;
	public GameObject upToTopBoneAniObj;
	
	public GameObject cleanPcElementSptObj;
	public GameObject cleanScoreNumObj;
	
	public GameObject killSkillIcoObj;
	
	//for select pc power skill info
	public GameObject seltPcCurrLvObj;
	/// <summary>
	/// numsDsp label for the yf needed for the next level; its parent and grandparent also place
	/// tutorial overlays and are shifted on z while the tutorial runs.
	/// </summary>
	public GameObject seltPcToNextLvNeedYfsNumsObj;
	public GameObject seltPcToNextLvNeedYfNumsObj;

	public GameObject seltPcCurrLvSkillInfoSptObj;
	public GameObject seltPcNextLvSkillInfoSptObj;

	public GameObject seltPcPowerSkillPartObj;
	public GameObject seltPcPowerSkillNameSptObj;
	public GameObject seltPcPowerSkillTextObj;
	
	public GameObject seltPcNameLabelObj;
	
	//for iap
	GameObject iapControlObj;
	
	#endregion
	
	#region Private Fields		//other fields
	
	/// <summary>
	/// Guards the one-time build in InitPcUpgradeMenu; the tutorial poll in Update waits for it.
	/// </summary>
	bool hasInitSign = false;
	
	/// <summary>
	/// Cleared again at the start of every InitPcUpgradeMenu and set only by
	/// UpdatePcAndAllowPlayPcVoice after its refresh, so opening the menu itself plays no voice.
	/// </summary>
	bool isAllowPlayPcVoice = false;	//默认为false，在初始化menu之后再置为true；
	
	/// <summary>
	/// Both flags feed SetBtnsStateForLockPcTipMenuIsShow, which disables the close, upgrade and
	/// gem bag buttons while either is true; the first one also makes IsAnyPopupMenuShowing report
	/// a popup.
	/// </summary>
	public bool isShowingPcLockTipMenu = false;
	
	public bool isShowingLessMoneyMenuOrBuyPcSuccessMenu = false;
	
	/// <summary>
	/// False while UpdatePcUpgradeMenu refreshes the list and from the first build until that
	/// refresh, so Update does not poll the tutorial against a half-built list.
	/// </summary>
	bool isUpdateAllPcPartOk = false;
	
	/// <summary>
	/// Working copy of the selection; most entry points re-read it from
	/// GameDate.GetLastStoreSeltPcEnumTypeInPcUpgradeMenu before use, so the stored value is the
	/// one that counts.
	/// </summary>
	LevelMapType seltPcEnumType;
	/// <summary>
	/// Set to GameDate.PcNums; bounds the loops over pcArr, and when it is at most
	/// maxPcNumEachPage, StartTouch and EndTouch do nothing.
	/// </summary>
	int canShowPcNums;
	int lineLen_maxPercent;
	float lineMinLen;
	float lineHeight;
	
	/// <summary>
	/// Which popup is over the menus: 0 none, 2 top level tip, 3 yf shortfall tip, 4 gem shortfall,
	/// 5 buy up-to-top, 6 gem bag; 1 is set and cleared at once in
	/// ShowMenuForBuyIapSuccessOfUpgradePcToTop. Update polls the tutorial only while it is 0.
	/// </summary>
	public int showingChildMenuState;
	/// <summary>
	/// Remembers what opened the gem shortfall popup: CloseBtnPressInLessGemMenu returns to the
	/// main list only for ForPcGemBagBuyMenu and to the upgrade child menu otherwise, Null
	/// included.
	/// </summary>
	lessGemMenuForWhichMenuType showLessGemMenuForMenuType;
	#endregion
	
	#region PUBLIC Fields
		#region Event Delegates
	/// <summary>
	/// These events are raised without a null check, so each needs a subscriber before the paths
	/// that raise it run, or the call throws.
	/// </summary>
	public delegate void closePcUpgradeMenuHandleEvent();
	public event closePcUpgradeMenuHandleEvent closePcUpgradeMenuEvent;

	public delegate void closeChildMenuHandleEvent();
	public event closeChildMenuHandleEvent closeChildMenuEvent;
	
	public delegate void updateTotalGemsHandleEvent();
	public event updateTotalGemsHandleEvent updateTotalGemsEvent;
	
	public delegate void GoToShopHandleEvent();
	public event GoToShopHandleEvent GoToShopEvent;
	
	public delegate void GoToGameReadyMenuHandleEvent();
	public event GoToGameReadyMenuHandleEvent GoToGameReadyMenuEvent;

	public delegate void playWindowSoundHandleEvent();
	public event playWindowSoundHandleEvent playWindowSoundEvent;

		#endregion
	/// <summary>
	/// Cleared when a drag starts and set again when it ends or when IsTouchBtnsRect counts the
	/// release as a tap; as a static it is shared by every instance.
	/// </summary>
	public static bool isAllowTapBtnInPcUpgradeMenu = true;
	static pcUpgradeMenu_new inst;
	public static pcUpgradeMenu_new Instance{
		get{
			return inst;
		}
	}
	
	private pcUpgradeMenu_new()
	{
		inst = this;
	}
	#endregion
	
	#region Unity Methods
	/// <summary>
	/// Removes the drag and purchase subscriptions added by StartTouch and InitIapControlPart; if
	/// no object named iapControl is active, GameObject.Find returns null and the purchase part is
	/// skipped.
	/// </summary>
	private void OnDestroy() {
		EndTouch();
		if (GameObject.Find("iapControl") != null) {
			iapControlObj = GameObject.Find("iapControl");
			iapControlObj.GetComponent<iapControl>().iapSuccessEvent -= BuyIapSuccess;
			iapControlObj.GetComponent<iapControl>().iapFailEvent -= BuyIapFail;
		}
	}

	void Start () {
	}
	
	/// <summary>
	/// Each frame it polls the tutorial steps that wait for a tutorial prefab to close, and pulses
	/// the upgrade button while the cached yf covers the next level.
	/// </summary>
	void Update () {
			// Polling needs the one-time build, no popup state and a finished list refresh; the
			// listed states are the ones that advance when a tutorial closes, the rest are stepped
			// by button handlers.
			if(hasInitSign && showingChildMenuState==0 && isUpdateAllPcPartOk){
				if(tutorialShowStateForUpgradeFanQie == TutorialShowState.HasntShowTutorial || 
					tutorialShowStateForUpgradeFanQie == TutorialShowState.WaitTapAnyPlaceToCloseTutorialForYfEnoughTipInPcUpgradeChildMenu || 
					tutorialShowStateForUpgradeFanQie == TutorialShowState.ShowingTutorialForPcUpgradeSuccess || 
					tutorialShowStateForUpgradeFanQie == TutorialShowState.ShowingTutorialForHowToUseYfToUpgradePc || 
					tutorialShowStateForUpgradeFanQie == TutorialShowState.WaitTapCloseBtnForPcUpgradeChildMenu){
					CheckIsShowTutorial();
				}
			}
			
			if(pcUpgradeChildMenuObj.activeSelf){
				// At most every 0.2 s it tweens the button toward the other of scale 1 and 1.2
				// over 0.19 s: at 1 it targets 1.2, and on the next tick, now above 1, it targets
				// 1. The values compared are the ones cached by InitVabsForPcUpgradeChildMenu.
				if(seltPcCurrLv < GameDate.PcMaxLv && seltPcCurrYfNums >= seltPcToNextLvNeedYfNums && Time.time - lastScaleUpgradePcBtnTime >= 0.2f){
					lastScaleUpgradePcBtnTime = Time.time;
					Vector3 targetScale = upgradePcBtnObj.transform.localScale.x>1? new Vector3(1f,1f,1f) : new Vector3(1.2f,1.2f,1);
					iTween.ScaleTo(upgradePcBtnObj, iTween.Hash("scale", targetScale,
		                                        "time", 0.19f,
		                                       "easetype", "linear"));
				}
				else if(seltPcCurrYfNums < seltPcToNextLvNeedYfNums){
					// When yf falls short the button snaps back to scale 1, so it does not stay
					// enlarged mid-pulse.
					if(upgradePcBtnObj.transform.localScale.x != 1f){
						upgradePcBtnObj.transform.localScale = new Vector3(1f,1f,1f);
					}
				}
			}
	}
	#endregion
	
	#region Private Methods
	
	/// <summary>
	/// Shared gate for nearly every handler: true while the lock tip flag is set, any popup object
	/// is active, or an active object named tryToPlayScreen exists anywhere, since GameObject.Find
	/// returns only active objects. The lock tip is checked through its flag, not its object.
	/// </summary>
	public bool IsAnyPopupMenuShowing(){
		if(isShowingPcLockTipMenu){
			return true;
		}
		else if(lessMoneyMenuForBuyPcObj.activeSelf){
			return true;
		}
		else if(iapSuccessMenuObjForUpgradePcToTop.activeSelf){
			return true;
		}
		else if(buyIapForUpToTopMenuObj.activeSelf){
			return true;
		}
		else if(topPcLvTipMenuObj.activeSelf){
			return true;
		}
		else if(lessYfTipMenuObj.activeSelf){
			return true;
		}
		else if(lessGemMenuObj.activeSelf){
			return true;
		}
		else if(pcGemBagBuyMenuObj.activeSelf){
			return true;
		}
		else if(GameObject.Find("tryToPlayScreen") != null){
			return true;
		}
		else{
			return false;
		}
	}
	
	/// <summary>
	/// Time of the last pulse step in Update; gating on it keeps a single scale tween running at a
	/// time.
	/// </summary>
	float lastScaleUpgradePcBtnTime;
	/// <summary>
	/// Steps of the guided upgrade tutorial in the order they are reached; each branch of
	/// CheckIsShowTutorial opens one tutorial prefab or moves to the next step, and
	/// NoNeedShowTutorial ends the sequence.
	/// </summary>
	enum TutorialShowState{
		HasntShowTutorial = -1,
		WaitTapFanQieUpgradBtnInPcUpgradeMainMenu = 0,
		WaitTapAnyPlaceToCloseTutorialForYfEnoughTipInPcUpgradeChildMenu,
		ShowingTutorialForWaitTapUpgradeBtnForFanQie,
		ShowingTutorialForPcUpgradeSuccess,
		ShowingTutorialForHowToUseYfToUpgradePc,
		WaitTapCloseBtnForPcUpgradeChildMenu,
		WaitTapCloseBtnForPcUpgradeMainMenu,
		
		WaitTapOneLockPcForShiWan,
		NoNeedShowTutorial,
	}
	/// <summary>
	/// Set to HasntShowTutorial only during the first build, so once any open ends in
	/// NoNeedShowTutorial the guided sequence does not restart while this component lives.
	/// </summary>
	TutorialShowState tutorialShowStateForUpgradeFanQie;
	
	enum lessGemMenuForWhichMenuType{
		ForPcUpgradeChildeMenu = 0,
		ForPcGemBagBuyMenu,
		Null,
	}
	
	/// <summary>
	/// Runs only while no tutorial prefab is showing. The first branch whose step, visible menu and
	/// tutorialData finished flags match either opens a tutorial prefab and advances the step, or
	/// only advances it; if none matches, the step becomes NoNeedShowTutorial, e.g. when the step
	/// waits on the child menu but the child menu was closed.
	/// </summary>
	void CheckIsShowTutorial(){
		if(tutorialPfb.isShowingTutorial == false)
		{
			int hasPassedBigLvNums = GameDate.GetHasPassedBigLvNums();
			// Entry step: only when pc type 1 is below max level, exactly two big levels are
			// passed, the main list is shown and this tutorial was never finished. The close
			// button is disabled so the list cannot be left mid-step.
			if(GameDate.GetOnePcLv(1) < GameDate.PcMaxLv && hasPassedBigLvNums==2 && tutorialShowStateForUpgradeFanQie==TutorialShowState.HasntShowTutorial && theDragAnchorCamera.gameObject.activeSelf && tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapFanQieUpgradeBtnInPcUpgradeMainMenu)== false)
			{
				closeBtnObj.GetComponent<tk2dButton>().enabled = false;
				
				tutorialShowStateForUpgradeFanQie = TutorialShowState.WaitTapFanQieUpgradBtnInPcUpgradeMainMenu;
				tutorialObj = Instantiate(Resources.Load("tutorialPfb")) as GameObject;
				tutorialObj.transform.parent = pcLockTipMenuObj.transform.parent;
				// Shifted by -2 on z; TapOnePcUpgradeOrSeeBtnDown adds the 2 back when this step
				// is completed.
				pcArr[0].transform.localPosition += new Vector3(0f,0f,-2f);
				tutorialObj.transform.localPosition = new Vector3(pcLockTipMenuObj.transform.localPosition.x, pcLockTipMenuObj.transform.localPosition.y, pcLockTipMenuObj.transform.localPosition.z - 5f);
				
				// The overlay anchors on the lock tip menu's position, and the ring marks a point
				// 20 units below the first list button.
				Vector3 tutorialObjLastPos = new Vector3(pcLockTipMenuObj.transform.position.x, pcLockTipMenuObj.transform.position.y, 0f);
				Vector3 ringSptPos = pcArr[0].transform.position + new Vector3(0f,-20f,-2f);
				Camera theAnchorCamera = closeBtnObj.GetComponent<tk2dButton>().viewCamera;
				
				tutorialObj.GetComponent<tutorialPfb>().updateTotalGemEvent += UpdateTotalGemLabelInBigSelectScene;
				
				tutorialObj.GetComponent<tutorialPfb>().InitOneTutorial(tutorialData.TutorialType.ToTapFanQieUpgradeBtnInPcUpgradeMainMenu, theAnchorCamera, tutorialObjLastPos, ringSptPos);
			}
			else if(pcUpgradeChildMenuObj.activeSelf==true && tutorialShowStateForUpgradeFanQie==TutorialShowState.WaitTapFanQieUpgradBtnInPcUpgradeMainMenu && tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.YfEnoughTipInPcUpgradeMenu)==false)
			{
				if(tutorialPfb.isShowingTutorial==false || tutorialObj==null){
					// Second step, reached once the Fanqie tap has opened the child menu: every
					// child menu button is disabled and the level and yf groups move by -320 on z;
					// UpgradeBtnPress and the how-to step later add 320 back to them.
					tutorialShowStateForUpgradeFanQie = TutorialShowState.WaitTapAnyPlaceToCloseTutorialForYfEnoughTipInPcUpgradeChildMenu;
					
					closePcUpgradeChildMenuBtnObj.GetComponent<tk2dButton>().enabled = false;
					upgradePcBtnObj.GetComponent<tk2dButton>().enabled = false;
					upToTopBtnObj.GetComponent<tk2dButton>().enabled = false;
					
					tutorialObj = Instantiate(Resources.Load("tutorialPfb")) as GameObject;
					tutorialObj.transform.parent = seltPcToNextLvNeedYfsNumsObj.transform.parent.parent;
					seltPcToNextLvNeedYfsNumsObj.transform.parent.parent.localPosition += new Vector3(0f, 0f, -320f);
					seltPcCurrLvObj.transform.parent.parent.localPosition += new Vector3(0f, 0f, -320f);
					tutorialObj.transform.localPosition = new Vector3(0f, 0f, 1f);
					
					Vector3 tutorialObjLastPos = new Vector3(seltPcCurrLvObj.transform.position.x, seltPcToNextLvNeedYfsNumsObj.transform.position.y + 150f, -2f);
					Vector3 ringSptPos = seltPcToNextLvNeedYfsNumsObj.transform.position + new Vector3(40f,0f,0f);
					Camera theAnchorCamera = upPartAnchorCamera;
					
					tutorialObj.GetComponent<tutorialPfb>().updateTotalGemEvent += UpdateTotalGemLabelInBigSelectScene;
					
					tutorialObj.GetComponent<tutorialPfb>().InitOneTutorial(tutorialData.TutorialType.YfEnoughTipInPcUpgradeMenu, theAnchorCamera, tutorialObjLastPos, ringSptPos);
				}
			}
			else if(pcUpgradeChildMenuObj.activeSelf==true && tutorialShowStateForUpgradeFanQie==TutorialShowState.WaitTapAnyPlaceToCloseTutorialForYfEnoughTipInPcUpgradeChildMenu && tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.YfEnoughTipInPcUpgradeMenu)==false && tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapFanQieUpgradeBtnInPcUpgradeChildMenu)==false)
			{
				if(tutorialPfb.isShowingTutorial==false || tutorialObj==null)
				{
					// Third step: only the upgrade button is re-enabled and shifted by -320 on z,
					// which UpgradeBtnPress reverses when it is tapped in this step.
					tutorialShowStateForUpgradeFanQie = TutorialShowState.ShowingTutorialForWaitTapUpgradeBtnForFanQie;
					upgradePcBtnObj.GetComponent<tk2dButton>().enabled = true;
					
					tutorialObj = Instantiate(Resources.Load("tutorialPfb")) as GameObject;
					tutorialObj.transform.parent = upgradePcBtnObj.transform.parent;
					upgradePcBtnObj.transform.localPosition += new Vector3(0f, 0f, -320f);
					tutorialObj.transform.localPosition = new Vector3(upgradePcBtnObj.transform.localPosition.x, upgradePcBtnObj.transform.localPosition.y, upgradePcBtnObj.transform.localPosition.z + 1f);
					
					Vector3 tutorialObjLastPos = new Vector3(seltPcCurrLvObj.transform.position.x, seltPcCurrLvObj.transform.position.y, -2f);
					Vector3 ringSptPos = upgradePcBtnObj.transform.position + new Vector3(0f,-20f,-2f);
					Camera theAnchorCamera = upPartAnchorCamera;
					
					tutorialObj.GetComponent<tutorialPfb>().updateTotalGemEvent += UpdateTotalGemLabelInBigSelectScene;

					tutorialObj.GetComponent<tutorialPfb>().InitOneTutorial(tutorialData.TutorialType.ToTapFanQieUpgradeBtnInPcUpgradeChildMenu, theAnchorCamera, tutorialObjLastPos, ringSptPos);
				}
			}
			else if(pcUpgradeChildMenuObj.activeSelf==true && tutorialShowStateForUpgradeFanQie==TutorialShowState.ShowingTutorialForPcUpgradeSuccess)
			{
				// Fourth step, set by UpgradeBtnPress: the success tip is shown once. The z
				// restore runs only while the button still sits below -100, so a button already
				// moved back by UpgradeBtnPress is not moved twice; once the tip is finished, the
				// next poll moves on to the how-to step.
				if(tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ShowTipForFanQieUpgradeSuccess)==false){
					if(tutorialPfb.isShowingTutorial==false || tutorialObj==null)
					{
						upgradePcBtnObj.GetComponent<tk2dButton>().enabled = false;
						upToTopBtnObj.GetComponent<tk2dButton>().enabled = false;
						if(upgradePcBtnObj.transform.localPosition.z < -100f){
							upgradePcBtnObj.transform.localPosition += new Vector3(0f, 0f, 320f);
						}
						
						tutorialObj = Instantiate(Resources.Load("tutorialPfb")) as GameObject;
						tutorialObj.transform.parent = seltPcToNextLvNeedYfsNumsObj.transform.parent;
						tutorialObj.transform.localPosition = new Vector3(upgradePcBtnObj.transform.localPosition.x, upgradePcBtnObj.transform.localPosition.y, seltPcToNextLvNeedYfsNumsObj.transform.localPosition.z - 6f);
						
						Vector3 tutorialObjLastPos = new Vector3(seltPcCurrLvObj.transform.position.x, seltPcToNextLvNeedYfsNumsObj.transform.position.y + 150f, -5f);
						Vector3 ringSptPos = Vector3.zero;
						Camera theAnchorCamera = upPartAnchorCamera;
						
						tutorialObj.GetComponent<tutorialPfb>().updateTotalGemEvent += UpdateTotalGemLabelInBigSelectScene;
						
						tutorialObj.GetComponent<tutorialPfb>().InitOneTutorial(tutorialData.TutorialType.ShowTipForFanQieUpgradeSuccess, theAnchorCamera, tutorialObjLastPos, ringSptPos);
					}
				}
				else{
					if(tutorialPfb.isShowingTutorial==false || tutorialObj==null){
						tutorialShowStateForUpgradeFanQie = TutorialShowState.ShowingTutorialForHowToUseYfToUpgradePc;
					}
				}
			}
			else if(pcUpgradeChildMenuObj.activeSelf==true && tutorialShowStateForUpgradeFanQie== TutorialShowState.ShowingTutorialForHowToUseYfToUpgradePc){
				// Fifth step: the how-to tip opens with every child menu button disabled, after
				// the level group gets its 320 back on z; once that tip is finished, the next poll
				// waits for the child menu close button.
				if(tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ShowTipForFanQieUpgradeSuccess) && tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ShowTipForHowToUpgradePc)==false){
					if(tutorialPfb.isShowingTutorial==false || tutorialObj==null){
						closePcUpgradeChildMenuBtnObj.GetComponent<tk2dButton>().enabled = false;
						upgradePcBtnObj.GetComponent<tk2dButton>().enabled = false;
						upToTopBtnObj.GetComponent<tk2dButton>().enabled = false;

						seltPcCurrLvObj.transform.parent.parent.localPosition += new Vector3(0f, 0f, 320f);
						
						tutorialObj = Instantiate(Resources.Load("tutorialPfb")) as GameObject;
						tutorialObj.transform.parent = pcUpgradeChildMenuObj.transform;
						
						tutorialObj.transform.localPosition = new Vector3(0f, 0f, -5f-220f);
						
						Vector3 tutorialObjLastPos = new Vector3(pcUpgradeChildMenuObj.transform.position.x, pcUpgradeChildMenuObj.transform.position.y, 0f);
						Vector3 ringSptPos = Vector3.zero;
						Camera theAnchorCamera = upPartAnchorCamera;
						tutorialObj.GetComponent<tutorialPfb>().updateTotalGemEvent += UpdateTotalGemLabelInBigSelectScene;
						tutorialObj.GetComponent<tutorialPfb>().InitOneTutorial(tutorialData.TutorialType.ShowTipForHowToUpgradePc, theAnchorCamera, tutorialObjLastPos, ringSptPos);
					}
				}
				else if(tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ShowTipForHowToUpgradePc)){
					if(tutorialPfb.isShowingTutorial==false || tutorialObj==null){
						tutorialShowStateForUpgradeFanQie = TutorialShowState.WaitTapCloseBtnForPcUpgradeChildMenu;
					}
				}
			}
			else if(pcUpgradeChildMenuObj.activeSelf==true && tutorialShowStateForUpgradeFanQie== TutorialShowState.WaitTapCloseBtnForPcUpgradeChildMenu){
				// Sixth step: only the child menu close button is enabled and shifted by -2 on z;
				// ClosePcUpgradeChildBtnPress undoes the shift and moves to the main close step.
				if(tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ShowTipForHowToUpgradePc) && tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapClosePcUpgradeChildMenuBtn)==false){
					if(tutorialPfb.isShowingTutorial==false || tutorialObj==null){
						closePcUpgradeChildMenuBtnObj.GetComponent<tk2dButton>().enabled = true;
						upToTopBtnObj.GetComponent<tk2dButton>().enabled = false;
						upgradePcBtnObj.GetComponent<tk2dButton>().enabled = false;
						
						tutorialObj = Instantiate(Resources.Load("tutorialPfb")) as GameObject;
						tutorialObj.transform.parent = seltPcToNextLvNeedYfsNumsObj.transform.parent;
						closePcUpgradeChildMenuBtnObj.transform.localPosition += new Vector3(0f, 0f, -2f);
						tutorialObj.transform.localPosition = new Vector3(upgradePcBtnObj.transform.localPosition.x, upgradePcBtnObj.transform.localPosition.y, seltPcToNextLvNeedYfsNumsObj.transform.localPosition.z - 6f);
						
						
						Vector3 tutorialObjLastPos = Vector3.zero;
						Vector3 ringSptPos = closePcUpgradeChildMenuBtnObj.transform.position + new Vector3(0f,-20f,-2f);
						Camera theAnchorCamera = closePcUpgradeChildMenuBtnObj.GetComponent<tk2dButton>().viewCamera;
						tutorialObj.GetComponent<tutorialPfb>().updateTotalGemEvent += UpdateTotalGemLabelInBigSelectScene;
						tutorialObj.GetComponent<tutorialPfb>().InitOneTutorial(tutorialData.TutorialType.ToTapClosePcUpgradeChildMenuBtn, theAnchorCamera, tutorialObjLastPos, ringSptPos);
					}
				}
			}
			else if(theDragAnchorCamera.gameObject.activeSelf == true && tutorialShowStateForUpgradeFanQie== TutorialShowState.WaitTapCloseBtnForPcUpgradeMainMenu){
				// Last step, reached directly from ClosePcUpgradeChildBtnPress because Update does
				// not poll it: shows the grey backdrop, re-enables the buttons disabled earlier
				// and puts the upgrade button back on the up-to-top button's z. CloseBtnPress ends
				// the sequence.
				if(tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapClosePcUpgradeChildMenuBtn) && tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapCloseBtnInPcUpgradeMenu)==false){
					if(tutorialPfb.isShowingTutorial==false || tutorialObj==null){
						greyBgObjForPcListMenu.SetActive(true);
						
						closeBtnObj.GetComponent<tk2dButton>().enabled = true;
						
						upToTopBtnObj.GetComponent<tk2dButton>().enabled = true;
						upgradePcBtnObj.GetComponent<tk2dButton>().enabled = true;
						
						upgradePcBtnObj.transform.localPosition = new Vector3(upgradePcBtnObj.transform.localPosition.x, upgradePcBtnObj.transform.localPosition.y, upToTopBtnObj.transform.localPosition.z);
						
						tutorialObj = Instantiate(Resources.Load("tutorialPfb")) as GameObject;
						tutorialObj.transform.parent = greyBgObjForPcListMenu.transform;
						closeBtnObj.transform.localPosition += new Vector3(0f, 0f, -2f);
						tutorialObj.transform.localPosition = new Vector3(0f, 0f, -5f);
						
						Vector3 tutorialObjLastPos = new Vector3(greyBgObjForPcListMenu.transform.position.x, pcArr[2].GetComponent<pcBtnInPcUpgradeMenu_new>().transform.position.y, -6f);
						Vector3 ringSptPos = closeBtnObj.transform.position + new Vector3(50f,50f,-2f);
						Camera theAnchorCamera = closeBtnObj.GetComponent<tk2dButton>().viewCamera;
						tutorialObj.GetComponent<tutorialPfb>().updateTotalGemEvent += UpdateTotalGemLabelInBigSelectScene;
						tutorialObj.GetComponent<tutorialPfb>().InitOneTutorial(tutorialData.TutorialType.ToTapCloseBtnInPcUpgradeMenu, theAnchorCamera, tutorialObjLastPos, ringSptPos);
					}
				}
			}
			else{
				// Any other combination ends the sequence for this component, e.g.
				// HasntShowTutorial on an open where the entry step's level conditions fail.
				tutorialShowStateForUpgradeFanQie = TutorialShowState.NoNeedShowTutorial;
			}
		}
	}
	
		
	/// <summary>
	/// Closes the current tutorial only while GameDate reports the ShiWan tap tutorial as pending.
	/// </summary>
	public void CloseTutorialForPcShiWan(){
		if(GameDate.CheckIsWaitTutorialForTapOnePcShiWanBtnInPcUpgradeMenu()){
			CloseTutorial();
		}
	}
	
	/// <summary>
	/// On the first build only, jumps the list to page 2 while that tutorial is pending and snaps
	/// the list and the dot to match.
	/// </summary>
	void CheckIsWaitToShowTutorialForPcShiWan(){
		if(GameDate.CheckIsWaitTutorialForTapOnePcShiWanBtnInPcUpgradeMenu()){
			showingPageNo = 2;
			ResetPcListPos();
			SetCurrDotPos();
		}
	}
	
	/// <summary>
	/// Closes the prefab through its own component and drops the reference, which the tutorialObj
	/// null checks elsewhere read as no tutorial; nothing happens unless the static flag and the
	/// reference are both set.
	/// </summary>
	void CloseTutorial(){
		if(tutorialPfb.isShowingTutorial && tutorialObj!=null){
			tutorialObj.GetComponent<tutorialPfb>().CloseTutorial();
			tutorialObj = null;
		}
	}
	
	/// <summary>
	/// Opens the menu. The hasInitSign block runs on the first call only and builds instances,
	/// subscriptions, page limits and the tutorial shortcut; the rest runs on every call, hiding
	/// every child menu and popup, clearing the popup flags, refreshing the list after 0.1 s and
	/// registering the drag handlers.
	/// </summary>
	public void InitPcUpgradeMenu(){
		isAllowPlayPcVoice = false;
		if(topAddGemBtnAndAddPowerBtnObj!=null){
			topAddGemBtnAndAddPowerBtnObj.SetActive(true);
		}
		
		if(hasInitSign == false){
			hasInitSign = true;
			isUpdateAllPcPartOk = false;
					
			// Cached here and used by every show and hide path, so those paths need this first
			// call to have run.
			myTrans = transform;
			
			iapControlObj = null;
			InitIapControlPart();
			
			InitAndShowBgEffect();
			
			InitEffectForPcLvUpgrade();
			
			if(topAddGemBtnAndAddPowerBtnObj!=null){
				// TopUI callbacks: the gem and nutrient buttons both lead to the shop, the power
				// button to the add power page.
				topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI>().addGemAction = ShowIapPageBtnPress;
				topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI>().addPowerAction = ShowAddPowerPageBtnPress;
				topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI>().addNutrientAction = ShowIapPageBtnPress;
			}
			
			
			seltPcEnumType = GameDate.GetLastStoreSeltPcEnumTypeInPcUpgradeMenu();
			tutorialShowStateForUpgradeFanQie = TutorialShowState.HasntShowTutorial;
			
			canShowPcNums = GameDate.PcNums;
			showingPageNo = 1;
			
			lineLen_maxPercent = 127;
			lineMinLen = 10f;
			lineHeight = 16f;
			
			// Page width is the x gap between the first two list pages, e.g. pages at 0 and 768
			// give 768; with fewer than two pages the fixed 768 is used.
			if(pcListArr!=null && pcListArr.Length>=2){
				moveEachPageDisX = pcListArr[1].transform.position.x - pcListArr[0].transform.position.x;}
			else{
				moveEachPageDisX = 768f;
			}
			
			// Tutorial shortcut: when pc type 1 is below max, the next level to play has index 3
			// and the yf tip tutorial was never finished, Fanqie is forced as the selection and
			// stored, and any yf shortfall is passed to GameDate.UpdateOneYangFenTotalNums, e.g.
			// 20 held against 50 needed passes 30.
			if(GameDate.GetOnePcLv(1) < GameDate.PcMaxLv && GameDate.GetNextWaitToPassLevelIndex()==3 && tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.YfEnoughTipInPcUpgradeMenu)==false && tutorialShowStateForUpgradeFanQie==TutorialShowState.HasntShowTutorial){
				seltPcEnumType = LevelMapType.Fanqie;
				int seltPcType = GameDate.GetOnePcType(seltPcEnumType);
				GameDate.SetLastStoreSeltPcEnumTypeInPcUpgradeMenu(seltPcType);
				
				if(GameDate.GetOnePcCurrYangFen(seltPcEnumType) < GameDate.GetOnePcUpToNextLvNeedYangFen(seltPcEnumType)){
					int needYfNum = GameDate.GetOnePcUpToNextLvNeedYangFen(seltPcEnumType) - GameDate.GetOnePcCurrYangFen(seltPcEnumType);
					GameDate.UpdateOneYangFenTotalNums(VTYangFenType.FanqieYF, needYfNum);
					mainMenu.Instance.UpdateTotalNutrientInBigLvScene();
				}
			}
			
			greyBgObjForPcListMenu.SetActive(false);
			
			
			// Instances and list buttons come first; the page limits below must be set before
			// CheckIsWaitToShowTutorialForPcShiWan, which snaps the list through ResetPcListPos.
			InitPcBoneAniArrForUpPart();
			InitPcArrs();
		
			// Page 1 puts the list at the first page's x, and the last page lies (pages - 1)
			// widths to the left, e.g. 3 pages of 768 starting at 0 give a left limit of -1536.
			page1RightLimitX = pcListArr[0].transform.position.x;
			pageEndLeftLimitX = page1RightLimitX - (pcListArr.Length - 1)*moveEachPageDisX;
			
			SetCurrDotPos();
			
			InitDrag();
			
			CheckIsWaitToShowTutorialForPcShiWan();
		}
		
		// From here on runs on every open: the main list is shown and every child menu and popup
		// is hidden.
		myTrans.gameObject.SetActive(true);

		if(topAddGemBtnAndAddPowerBtnObj!=null){
			UpdateAllShowGemObjs();
			UpdateAllNutrientObjs();
		}

		ShowOrHidePcUpgradeMainMenu(true);
		
		ShowOrHidePowerSkillInfoChildMenu(false);
		ShowOrHidePcUpgradeChildMenu(false);
		
		iapSuccessMenuObjForUpgradePcToTop.SetActive(false);
		buyIapForUpToTopMenuObj.SetActive(false);
		topPcLvTipMenuObj.SetActive(false);
		lessYfTipMenuObj.SetActive(false);
		lessGemMenuObj.SetActive(false);
		pcGemBagBuyMenuObj.SetActive(false);
			
		
		showingChildMenuState = 0;
		showLessGemMenuForMenuType = lessGemMenuForWhichMenuType.Null;
		isShowingPcLockTipMenu = false;
		isShowingLessMoneyMenuOrBuyPcSuccessMenu = false;
		
		// With both flags just cleared, this re-enables the buttons that popups had disabled.
		SetBtnsStateForLockPcTipMenuIsShow(isShowingPcLockTipMenu,isShowingLessMoneyMenuOrBuyPcSuccessMenu);
		
		// The delayed refresh runs while isAllowPlayPcVoice is still false, so opening plays no
		// voice, and only afterwards are voices allowed.
		Invoke("UpdatePcAndAllowPlayPcVoice", 0.1f);
		
		StartTouch();
	}
	
	/// <summary>
	/// Page numbers start at one, so page 2 uses dotArr[1].
	/// </summary>
	private void SetCurrDotPos(){				            	
		int dotObjIndex = showingPageNo-1;
		currDotObj.transform.position = new Vector3(dotArr[dotObjIndex].transform.position.x, dotArr[dotObjIndex].transform.position.y, currDotObj.transform.position.z);
	}
	
	/// <summary>
	/// Finds the purchase controller by object name; when none is found iapControlObj stays null,
	/// and the IAP branch of ToBuyLockPc needs it. Runs once, so each handler is added once and
	/// removed in OnDestroy.
	/// </summary>
	void InitIapControlPart(){
		if(GameObject.Find("iapControl") != null){
			iapControlObj = GameObject.Find("iapControl");
			iapControlObj.GetComponent<iapControl>().iapSuccessEvent += BuyIapSuccess;
			iapControlObj.GetComponent<iapControl>().iapFailEvent += BuyIapFail;
		}
		else{
			iapControlObj = null;
		}
	}
	
	void UpdatePcAndAllowPlayPcVoice(){
		UpdatePcUpgradeMenu();
		isAllowPlayPcVoice = true;
		ShowOrHidePcUpgradeMainMenu(true);
	}

	/// <summary>
	/// Enables the close, upgrade and gem bag buttons only when neither a lock tip nor a purchase
	/// result popup is up; inactive objects are left alone, so a button shown later keeps whatever
	/// state it had.
	/// </summary>
	void SetBtnsStateForLockPcTipMenuIsShow(bool isShowLockPcTipMenu, bool isShowLessMoneyMenuForBuyPcOrShowBuyPcSuccessMenu){
		bool isUnlock = GameDate.GetIsOnePcUnlock(seltPcEnumType);
		bool isEnabled = ( isShowLockPcTipMenu || isShowLessMoneyMenuForBuyPcOrShowBuyPcSuccessMenu )?false:true;
		
		if(closeBtnObj.activeSelf){
			closeBtnObj.GetComponent<tk2dButton>().enabled = isEnabled;
		}
		if(closePcUpgradeChildMenuBtnObj.activeSelf){
			closePcUpgradeChildMenuBtnObj.GetComponent<tk2dButton>().enabled = isEnabled;
		}
		if(closePowerSkillMenuBtnObj.activeSelf){
			closePowerSkillMenuBtnObj.GetComponent<tk2dButton>().enabled = isEnabled;
		}
		
		if(pcUpgradeChildMenuObj.activeSelf){
			upgradePcBtnObj.GetComponent<tk2dButton>().enabled = isEnabled;
			upToTopBtnObj.GetComponent<tk2dButton>().enabled = isEnabled;
		}
		
		
		if(pcGemBagBtnObj.activeSelf){
			pcGemBagBtnObj.GetComponent<tk2dButton>().enabled = isEnabled;
		}
	}
	
	
	/// <summary>
	/// Builds two spine instances per pc index i, for pc type i + 1: one for the skill menu, raised
	/// 90 units above its game ready menu position, and one for the upgrade child menu, which also
	/// gets a 200 by 200 box collider centered 50 up and a tk2dButton that sends PlayHH to that
	/// instance when tapped through the background camera.
	/// </summary>
	void InitPcBoneAniArrForUpPart(){
		int pcNums = GameDate.PcNums;
		selectPcBoneAniObjArr_skillMenu = new GameObject[pcNums];
		selectPcBoneAniObjArr_upgradeChildMenu = new GameObject[pcNums];

		Camera tk2dCameraForPcUpMenuBg = transform.FindChild("tk2dCameraForPcUpMenuBg").GetComponent<Camera>();
		for(int i = 0; i<pcNums; i++){
			selectPcBoneAniObjArr_skillMenu[i] = Instantiate(GameDate.GetPcSpineFromLoadSpinePfb(i)) as GameObject;
			selectPcBoneAniObjArr_skillMenu[i].transform.parent = pcBoneAniParentObjForUpPart.transform;
			Vector3 localPos_selectPcBoneAniObj = new Vector3(0,90,0) + GameDate.GetOnePcBoneAniLocalPosInGameReadyMenu(i+1);
			selectPcBoneAniObjArr_skillMenu[i].transform.transform.localPosition = localPos_selectPcBoneAniObj;


			//初始化角色动画
			selectPcBoneAniObjArr_upgradeChildMenu[i] = Instantiate(GameDate.GetPcSpineFromLoadSpinePfb(i)) as GameObject;
			selectPcBoneAniObjArr_upgradeChildMenu[i].name = GameDate.GetPcNameFromLoadSpinePfb(i);
			//在升级子菜单中添加碰撞挨边
			BoxCollider colider = selectPcBoneAniObjArr_upgradeChildMenu[i].AddComponent<BoxCollider>();
			colider.center = new Vector3(0,50,0);
			colider.size = new Vector3(200,200,10);
			tk2dButton button = selectPcBoneAniObjArr_upgradeChildMenu[i].AddComponent<tk2dButton>();
			button.viewCamera = tk2dCameraForPcUpMenuBg;
			button.targetScale = 1;
			button.pressedWaitTime = 0.1f;
			button.targetObject = selectPcBoneAniObjArr_upgradeChildMenu[i];
			button.messageName = "PlayHH";

			selectPcBoneAniObjArr_upgradeChildMenu[i].transform.parent = pcBoneAniParentObjForUpgradeChildMenu.transform;
			Vector3 localPos_selectPcBoneAniObj_upgradeChildMenu = GameDate.GetOnePcBoneAniLocalPosInGameReadyMenu(i+1);
			selectPcBoneAniObjArr_upgradeChildMenu[i].transform.transform.localPosition = localPos_selectPcBoneAniObj_upgradeChildMenu;
		}
	}

	/// <summary>
	/// Gives each list button its pc type i + 1 and spine; event wiring and spine creation are
	/// skipped for buttons whose own hasInitSign is already set, so handlers are not added twice.
	/// </summary>
	void InitPcArrs(){
		pcBoneAniObjArr = new GameObject[GameDate.PcNums];
		
		for(int i=0; i<GameDate.PcNums; i++){
			int j = i+1;
			pcArr[i].SetActive(true);
			if(pcArr[i].GetComponent<pcBtnInPcUpgradeMenu_new>().hasInitSign==false){
				pcArr[i].GetComponent<pcBtnInPcUpgradeMenu_new>().playLockPcSoundEvent += PlaySoundOfLockS;
				pcArr[i].GetComponent<pcBtnInPcUpgradeMenu_new>().TapOnePcUpgradeOrSeeBtnEvent += TapOnePcUpgradeOrSeeBtnDown;
				pcArr[i].GetComponent<pcBtnInPcUpgradeMenu_new>().TapOnePcPowerSkillBtnEvent += TapOnePcPowerSkillInfoBtnDown;
				pcBoneAniObjArr[i] = Instantiate(GameDate.GetPcSpineFromLoadSpinePfb(i)) as GameObject;
			}
			
			pcArr[i].GetComponent<pcBtnInPcUpgradeMenu_new>().InitPcBtn(j, pcBoneAniObjArr[i]);
		}
	}
	
	/// <summary>
	/// List button tap. While a tutorial prefab is up it accepts only the entry step, and then only
	/// when the stored selection is Fanqie; the popup check is skipped while a tutorial shows, so
	/// the guided tap gets through.
	/// </summary>
	void TapOnePcUpgradeOrSeeBtnDown(){
		if(tutorialPfb.isShowingTutorial && tutorialObj != null){
			if(tutorialShowStateForUpgradeFanQie != TutorialShowState.WaitTapFanQieUpgradBtnInPcUpgradeMainMenu && tutorialShowStateForUpgradeFanQie != TutorialShowState.NoNeedShowTutorial){
				return;
			}
			
			LevelMapType lastStoreSeltPcEnumType = GameDate.GetLastStoreSeltPcEnumTypeInPcUpgradeMenu();
			if((int)tutorialShowStateForUpgradeFanQie==(int)TutorialShowState.WaitTapFanQieUpgradBtnInPcUpgradeMainMenu && lastStoreSeltPcEnumType!=LevelMapType.Fanqie){
				return;
			}
		}
		
		if((tutorialPfb.isShowingTutorial == false && IsAnyPopupMenuShowing()) || !theDragAnchorCamera.gameObject.activeSelf){
			return;
		}
		
		// The selection is read from GameDate, since the event carries no arguments.
		seltPcEnumType = GameDate.GetLastStoreSeltPcEnumTypeInPcUpgradeMenu();
		
		int seltPcType = GameDate.GetOnePcType(seltPcEnumType);
		
		bool isUnlock = GameDate.GetIsOnePcUnlock(seltPcEnumType);
		// Unlocked: a voice after 0.1 s and the upgrade child menu; locked: the purchase or tip
		// route in ToBuyLockPc.
		if(isUnlock){
			if(isAllowPlayPcVoice && isUnlock){
				Invoke("PlayVoiceForOnePc", 0.1f);
			}
			OpenPcUpgradeChildMenu();
			// Completing the entry step: the first button's z shift is undone, the tutorial
			// closed, and CheckIsShowTutorial called at once so the next step opens over the child
			// menu.
			if(tutorialPfb.isShowingTutorial && tutorialObj!=null){
				LevelMapType lastStoreSeltPcEnumType = GameDate.GetLastStoreSeltPcEnumTypeInPcUpgradeMenu();
				if((int)tutorialShowStateForUpgradeFanQie==(int)TutorialShowState.WaitTapFanQieUpgradBtnInPcUpgradeMainMenu && lastStoreSeltPcEnumType==LevelMapType.Fanqie){
					pcArr[0].transform.localPosition += new Vector3(0f,0f,2f);
					CloseTutorial();
					CheckIsShowTutorial();
				}
			}
		}
		else{
			ToBuyLockPc(seltPcEnumType);
		}
	}
	
	/// <summary>
	/// Opens the skill info menu for locked pcs as well, where a lock and grey sprite stand in for
	/// the spine; any tutorial step other than NoNeedShowTutorial blocks it.
	/// </summary>
	void TapOnePcPowerSkillInfoBtnDown(){
		if(tutorialPfb.isShowingTutorial && tutorialObj != null){
			if(tutorialShowStateForUpgradeFanQie != TutorialShowState.NoNeedShowTutorial){
				return;
			}
		}
		
		if(IsAnyPopupMenuShowing() || !theDragAnchorCamera.gameObject.activeSelf){
			return;
		}
		
		seltPcEnumType = GameDate.GetLastStoreSeltPcEnumTypeInPcUpgradeMenu();
		
		
		bool isUnlock = GameDate.GetIsOnePcUnlock(seltPcEnumType);
		if(isAllowPlayPcVoice && isUnlock){
			Invoke("PlayVoiceForOnePc", 0.1f);
		}
		
		OpenPowerSkillChildMenu();
	}
	
	/// <summary>
	/// Refreshes the list highlight and plays the level effect on the selected pc's child menu
	/// spine, index type - 1, destroyed after 3.5 s. Skipped while a tutorial or popup shows, which
	/// also skips the effect after an upgrade made then; isUpdateAllPcPartOk brackets the work for
	/// Update.
	/// </summary>
	void UpdatePcUpgradeMenu(){
		if(tutorialPfb.isShowingTutorial){
			return;
		}
		if(IsAnyPopupMenuShowing()){
			return;
		}
		isUpdateAllPcPartOk = false;
		seltPcEnumType = GameDate.GetLastStoreSeltPcEnumTypeInPcUpgradeMenu();
		bool isUnlock = GameDate.GetIsOnePcUnlock(seltPcEnumType);
		if(isAllowPlayPcVoice && isUnlock){
			Invoke("PlayVoiceForOnePc", 0.1f);
		}

		GameObject upgradeSuccessEffect = Instantiate(Resources.Load("UI_Levelup_n01")) as GameObject;
		upgradeSuccessEffect.transform.parent = selectPcBoneAniObjArr_upgradeChildMenu[GameDate.GetOnePcType(seltPcEnumType)-1].transform;
		upgradeSuccessEffect.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		upgradeSuccessEffect.transform.localPosition = new Vector3(0f, 20f, 10f);
		Destroy(upgradeSuccessEffect.gameObject, 3.5f);
		
		UpdateAllPcPart();
		
		isUpdateAllPcPartOk = true;
	}
	
	/// <summary>
	/// Random.Range with int bounds excludes the upper one, so the offset is 0, 1 or 2; e.g. type 2
	/// plays entry 3, 4 or 5. It reads seltPcEnumType when it fires, 0.1 s after being scheduled.
	/// </summary>
	void PlayVoiceForOnePc(){
		int seltPcType = GameDate.GetOnePcType(seltPcEnumType);
		int indexForPcAllPowerSkillVoiceAtPcVoiceArr = (seltPcType-1)*3;
		int j = indexForPcAllPowerSkillVoiceAtPcVoiceArr + UnityEngine.Random.Range(0,3);
		GameDate.PlaySound(audio, pcVoiceArr[j]);
	}
	
	/// <summary>
	/// Routes a locked pc by how it is obtained: achievement and tutorial locks open the tip menu,
	/// gem and IAP locks buy at once. The IAP branch only starts the purchase; its result comes
	/// back through BuyIapSuccess or BuyIapFail.
	/// </summary>
	void ToBuyLockPc(LevelMapType seltPcEnumType){
		GameDate.PcLockStateAndGetWay tempPcLockL = GameDate.GetPcLockStateAndGetWay(seltPcEnumType);
		int seltPcType = GameDate.GetOnePcType(seltPcEnumType);
		if(tempPcLockL.theGetWayForPc == PcGetWayType.LockByAchievementWithPrice){
			ShowLockPcTipMenuForUncompleteAchievement(seltPcType);
		}
		else if(tempPcLockL.theGetWayForPc == PcGetWayType.LockByTutorial){
			ShowLockPcTipMenuForTutorial(seltPcType);
		}
		else if(tempPcLockL.theGetWayForPc == PcGetWayType.LockByGem || tempPcLockL.theGetWayForPc == PcGetWayType.LockByIap){
			if(tutorialPfb.isShowingTutorial && tutorialShowStateForUpgradeFanQie != TutorialShowState.NoNeedShowTutorial){
				return;
			}
			if(IsAnyPopupMenuShowing() || !theDragAnchorCamera.gameObject.activeSelf){
				return;
			}
			
			
			if(tempPcLockL.theGetWayForPc == PcGetWayType.LockByIap){
				iapControl.IapProductNo iapProductNo = GameDate.GetUnlockPcIapNoBySeltPcEnumType(seltPcEnumType);
				iapControlObj.GetComponent<iapControl>().BuyIap(iapProductNo);
			}
			else if(tempPcLockL.theGetWayForPc == PcGetWayType.LockByGem){
				// Gem purchase: the price is deducted and the success menu shown, e.g. 500 gems
				// against a price of 300 stores 200; any shortfall opens the less-money popup and
				// nothing is deducted.
				int nowHasGemNum = BagControls.getBagData(PropBaseDataClass.PropID.gemStone);
				if(nowHasGemNum >= tempPcLockL.thePriceForPc){
					nowHasGemNum -= tempPcLockL.thePriceForPc;
					BagControls.setBagData(PropBaseDataClass.PropID.gemStone, nowHasGemNum);
					mainMenu.Instance.UpdateAllShowGemObjs();
					
					UpdateAllShowGemObjs();
					ShowBuyIapOrGemPcSuccessMenu(false);
				}
				else{
					ShowLessMoneyMenuForBuyPc();
				}
			}
		}
	}
	
	/// <summary>
	/// Same routing as ToBuyLockPc, except that gem and IAP locks open the IAP tip menu instead of
	/// buying at once.
	/// </summary>
	void CheckShowLockPcTip(LevelMapType seltPcEnumType){
		bool isUnlock = GameDate.GetIsOnePcUnlock(seltPcEnumType);
		int seltPcType = GameDate.GetOnePcType(seltPcEnumType);

		GameDate.PcLockStateAndGetWay tempPcLockL = GameDate.GetPcLockStateAndGetWay(seltPcEnumType);
		if(tempPcLockL.theGetWayForPc == PcGetWayType.LockByAchievementWithPrice){
			ShowLockPcTipMenuForUncompleteAchievement(seltPcType);
		}
		else if(tempPcLockL.theGetWayForPc == PcGetWayType.LockByTutorial){
			ShowLockPcTipMenuForTutorial(seltPcType);
		}
		else if(tempPcLockL.theGetWayForPc == PcGetWayType.LockByGem || tempPcLockL.theGetWayForPc == PcGetWayType.LockByIap){
			ShowLockPcTipMenuForIap(seltPcType);
		}
	}

	/// <summary>
	/// Marks as chosen exactly the buttons whose pc type equals the selection and clears the rest.
	/// </summary>
	void UpdateAllPcPart(){
		int seltPcType = GameDate.GetOnePcType(seltPcEnumType);
		for (int i = 0; i < canShowPcNums; i++) {
			bool isEqualPcType = pcArr[i].GetComponent<pcBtnInPcUpgradeMenu_new>().thePcType == seltPcType?true:false;
			pcArr[i].GetComponent<pcBtnInPcUpgradeMenu_new>().SetPcStateChooseOrNot(isEqualPcType);
		}
	}

	/// <summary>
	/// Refreshes each button's lock state after an unlock; skipped while the main list is hidden,
	/// so CloseLessMoneyMenuOrBuyPcSuccessMenuDone shows the list before calling it.
	/// </summary>
	void UpdatePcsStateAfterUnlockOneIapPc(){
		if(!theDragAnchorCamera.gameObject.activeSelf){
			return;
		}
		for (int i = 0; i < canShowPcNums; i++) {
			pcArr[i].GetComponent<pcBtnInPcUpgradeMenu_new>().UpdatePcStateLockOrNot();
		}
	}
	
	/// <summary>
	/// The three ShowLockPcTipMenu methods share one shape: gate on tutorial, popups and list
	/// visibility, set the lock tip flag and disable buttons, fill the shared tip with one variant,
	/// wire its events the first time, then hide the main list. Only this variant also sets the
	/// tip's anchor camera.
	/// </summary>
	void ShowLockPcTipMenuForTutorial(int tapPcType){
		if(tutorialPfb.isShowingTutorial && tutorialShowStateForUpgradeFanQie != TutorialShowState.NoNeedShowTutorial){
			return;
		}
		
		if(IsAnyPopupMenuShowing() || !theDragAnchorCamera.gameObject.activeSelf){
			return;
		}
		
		isShowingPcLockTipMenu = true;
		SetBtnsStateForLockPcTipMenuIsShow(isShowingPcLockTipMenu, isShowingLessMoneyMenuOrBuyPcSuccessMenu);

		pcLockTipMenuObj.GetComponent<pcLockTipMenu>().anchorCamera = closeBtnObj.GetComponent<tk2dButton>().viewCamera;
		pcLockTipMenuObj.GetComponent<pcLockTipMenu>().ShowPcLockForTutorialUnCompleteTipMenu(tapPcType);
		
		// hasInitSelf lives on the tip menu, so whichever variant runs first does the wiring and
		// each handler is added once in total.
		if(pcLockTipMenuObj.GetComponent<pcLockTipMenu>().hasInitSelf==false){
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().hasInitSelf = true;
			
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().InitIapControlPart();
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().playWindowSoundEvent += PlaySoundOfPopupChildMenu;
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().closePopupMenuEvent += CloseLockPcTipMenu;
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().UpdatePcStateAfterUnlockOnePcEvent += UpdatePcsStateAfterUnlockOneIapPc;
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().ShowLessMoneyMenuEvent += ShowLessMoneyMenuForBuyPc;
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().ClosePcLockTipMenuToOpenBuySuccessMenuDoneEvent += CloseLockPcTipMenuButOpenOtherMenuDown;
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().CloseLessMoneyMenuOrBuyPcSuccessMenuDoneEvent += CloseLessMoneyMenuOrBuyPcSuccessMenuDone;
		}
		
		ShowOrHidePcUpgradeMainMenu(false);
	}
	
	void ShowLockPcTipMenuForUncompleteAchievement(int tapPcType){
		if(tutorialPfb.isShowingTutorial && tutorialShowStateForUpgradeFanQie != TutorialShowState.NoNeedShowTutorial){
			return;
		}
		
		if(IsAnyPopupMenuShowing() || !theDragAnchorCamera.gameObject.activeSelf){
			return;
		}
		
		isShowingPcLockTipMenu = true;
		SetBtnsStateForLockPcTipMenuIsShow(isShowingPcLockTipMenu, isShowingLessMoneyMenuOrBuyPcSuccessMenu);
		
		pcLockTipMenuObj.GetComponent<pcLockTipMenu>().ShowPcLockForAchiUnCompleteTipMenu(tapPcType);
		
		if(pcLockTipMenuObj.GetComponent<pcLockTipMenu>().hasInitSelf==false){
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().hasInitSelf = true;
			
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().InitIapControlPart();
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().playWindowSoundEvent += PlaySoundOfPopupChildMenu;
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().closePopupMenuEvent += CloseLockPcTipMenu;
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().UpdatePcStateAfterUnlockOnePcEvent += UpdatePcsStateAfterUnlockOneIapPc;
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().ShowLessMoneyMenuEvent += ShowLessMoneyMenuForBuyPc;
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().ClosePcLockTipMenuToOpenBuySuccessMenuDoneEvent += CloseLockPcTipMenuButOpenOtherMenuDown;
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().CloseLessMoneyMenuOrBuyPcSuccessMenuDoneEvent += CloseLessMoneyMenuOrBuyPcSuccessMenuDone;
			
		}
		
		ShowOrHidePcUpgradeMainMenu(false);
		
	}
	
	/// <summary>
	/// Also raised by the tip menu's ShowLessMoneyMenuEvent; it leaves showingChildMenuState
	/// unchanged, so the popup is seen only through its active object in IsAnyPopupMenuShowing.
	/// </summary>
	void ShowLessMoneyMenuForBuyPc(){
		ShowOrHidePcUpgradeMainMenu(false);	
		lessMoneyMenuForBuyPcObj.SetActive(true);	
	}

	/// <summary>
	/// Cancel returns to the main list. Ok further below leaves for the shop; the list it shows
	/// through CloseLessMoneyMenuOrBuyPcSuccessMenuDone is hidden again by the calls that follow.
	/// </summary>
	void CancelBtnPressInLessMenu(){
		CloseLessMoneyMenuOrBuyPcSuccessMenuDone();
		lessMoneyMenuForBuyPcObj.SetActive(false);
		showingChildMenuState = 0;
		ShowOrHidePcUpgradeMainMenu(true);
	}

	void OkBtnPressInLessMenu(){
		CloseLessMoneyMenuOrBuyPcSuccessMenuDone();
		lessMoneyMenuForBuyPcObj.SetActive(false);
		showingChildMenuState = 0;
		ShowOrHidePcUpgradeMainMenu(false);
		ShowOrHidePowerSkillInfoChildMenu(false);
		ShowOrHidePcUpgradeChildMenu(false);
		myTrans.gameObject.SetActive(false);
		GameDate.SetCurrBigLvShowState(GameDate.BigLvShowState.Normal);
		GoToShopEvent();
	}	
		
	void PlaySoundOfCancel(){
		mainMenu.Instance.PlaySoundOfCancelS();
	}
	
	void ShowLockPcTipMenuForIap(int tapPcType){
		if(tutorialPfb.isShowingTutorial && tutorialShowStateForUpgradeFanQie != TutorialShowState.NoNeedShowTutorial){
			return;
		}
		
		if(IsAnyPopupMenuShowing() || !theDragAnchorCamera.gameObject.activeSelf){
			return;
		}
		
		isShowingPcLockTipMenu = true;
		SetBtnsStateForLockPcTipMenuIsShow(isShowingPcLockTipMenu, isShowingLessMoneyMenuOrBuyPcSuccessMenu);

		pcLockTipMenuObj.GetComponent<pcLockTipMenu>().ShowPcLockForIapTipMenu(tapPcType);
		
		if(pcLockTipMenuObj.GetComponent<pcLockTipMenu>().hasInitSelf==false){
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().hasInitSelf = true;
			
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().InitIapControlPart();
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().playWindowSoundEvent += PlaySoundOfPopupChildMenu;
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().closePopupMenuEvent += CloseLockPcTipMenu;
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().UpdatePcStateAfterUnlockOnePcEvent += UpdatePcsStateAfterUnlockOneIapPc;
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().ShowLessMoneyMenuEvent += ShowLessMoneyMenuForBuyPc;
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().ClosePcLockTipMenuToOpenBuySuccessMenuDoneEvent += CloseLockPcTipMenuButOpenOtherMenuDown;
			pcLockTipMenuObj.GetComponent<pcLockTipMenu>().CloseLessMoneyMenuOrBuyPcSuccessMenuDoneEvent += CloseLessMoneyMenuOrBuyPcSuccessMenuDone;
		}
		
		ShowOrHidePcUpgradeMainMenu(false);
	}
	
	void PlaySoundOfPopupChildMenu(){
		playWindowSoundEvent();
	}
	
	/// <summary>
	/// Close callback of the less-money and unlock success popups: shows the list first so
	/// UpdatePcsStateAfterUnlockOneIapPc is not skipped, then clears the flag and re-enables
	/// buttons.
	/// </summary>
	void CloseLessMoneyMenuOrBuyPcSuccessMenuDone(){
		ShowOrHidePcUpgradeMainMenu(true);
		isShowingLessMoneyMenuOrBuyPcSuccessMenu = false;
		SetBtnsStateForLockPcTipMenuIsShow(isShowingPcLockTipMenu, isShowingLessMoneyMenuOrBuyPcSuccessMenu);
		UpdatePcsStateAfterUnlockOneIapPc();
	}
	
	/// <summary>
	/// Handover from the lock tip to the purchase success popup: the lock tip flag is swapped for
	/// the purchase result flag, so buttons stay disabled while the list stays hidden.
	/// </summary>
	void CloseLockPcTipMenuButOpenOtherMenuDown(){
		ShowOrHidePcUpgradeMainMenu(false);
		isShowingPcLockTipMenu = false;
		isShowingLessMoneyMenuOrBuyPcSuccessMenu = true;
		SetBtnsStateForLockPcTipMenuIsShow(isShowingPcLockTipMenu, isShowingLessMoneyMenuOrBuyPcSuccessMenu);
	}
	
	/// <summary>
	/// Lock tip closed without a purchase: shows the list, clears the flag and raises
	/// closeChildMenuEvent.
	/// </summary>
	void CloseLockPcTipMenu(){
		ShowOrHidePcUpgradeMainMenu(true);
		isShowingPcLockTipMenu = false;
		SetBtnsStateForLockPcTipMenuIsShow(isShowingPcLockTipMenu, isShowingLessMoneyMenuOrBuyPcSuccessMenu);
		closeChildMenuEvent();
	}

	/// <summary>
	/// Closes the whole menu. During a tutorial only the final close step or NoNeedShowTutorial
	/// passes; drag handlers are released, a waiting final step has its -2 z shift undone and its
	/// tutorial closed, and the step becomes NoNeedShowTutorial so the sequence does not return on
	/// a later open.
	/// </summary>
	public void CloseBtnPress(){
		if(tutorialPfb.isShowingTutorial && tutorialObj != null){
			if(tutorialShowStateForUpgradeFanQie != TutorialShowState.WaitTapCloseBtnForPcUpgradeMainMenu && tutorialShowStateForUpgradeFanQie != TutorialShowState.NoNeedShowTutorial){
				return;
			}
		}
		
		if(IsAnyPopupMenuShowing()){
			return;
		}
		EndTouch();
		closePcUpgradeMenuEvent();
		if(tutorialShowStateForUpgradeFanQie==TutorialShowState.WaitTapCloseBtnForPcUpgradeMainMenu){
			closeBtnObj.transform.localPosition += new Vector3(0f, 0f, 2f);
			CloseTutorial();
		}
		
		tutorialShowStateForUpgradeFanQie = TutorialShowState.NoNeedShowTutorial;
		greyBgObjForPcListMenu.SetActive(false);
		ShowOrHidePcUpgradeMainMenu(false);
		ShowOrHidePowerSkillInfoChildMenu(false);
		ShowOrHidePcUpgradeChildMenu(false);
		myTrans.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The bundle is offered only while Mogu, Qiezi and Lajiao are all still locked; unlocking any
	/// one of them removes the button.
	/// </summary>
	void CheckIsShowPcGemBagBtn(){
		if(GameDate.GetIsOnePcUnlock(LevelMapType.Mogu)==false && GameDate.GetIsOnePcUnlock(LevelMapType.Qiezi)==false && GameDate.GetIsOnePcUnlock(LevelMapType.Lajiao)==false){
			pcGemBagBtnObj.SetActive(true);	
		}
		else{
			pcGemBagBtnObj.SetActive(false);	
		}
	}
	
	/// <summary>
	/// Opens the bundle popup with state 6; ignored while the button is hidden, a tutorial prefab
	/// is up, a popup shows or the list is hidden.
	/// </summary>
	void PcGemBagBtnPress(){
		if(pcGemBagBtnObj.activeSelf==false){
			return;
		}
		
		if(tutorialPfb.isShowingTutorial && tutorialObj != null){
			return;
		}
		
		if(IsAnyPopupMenuShowing() || !theDragAnchorCamera.gameObject.activeSelf){
			return;
		}
		
		ShowOrHidePcUpgradeMainMenu(false);
		
		showingChildMenuState = 6;
		pcGemBagBuyMenuObj.SetActive(true);
	}
	
	void CancelBtnPressInPcGemBuyMenu(){
		showingChildMenuState = 0;
		pcGemBagBuyMenuObj.SetActive(false);
		
		ShowOrHidePcUpgradeMainMenu(true);
	}
	
	/// <summary>
	/// On success it deducts pcGemBagPrice, unlocks the three pcs, records one point each and opens
	/// the three-pc unlock menu, whose close callback ShowThreePcUnlockMenuOver restores the list;
	/// the state stays 6 until then. Short of gems, it swaps to the gem shortfall popup, state 4,
	/// which returns to the main list when closed.
	/// </summary>
	void OkBtnPressInPcGemBuyMenu(){
		int nowXuanZhuanLiZuanTotalNums = BagControls.getBagData(PropBaseDataClass.PropID.gemStone);
		if(nowXuanZhuanLiZuanTotalNums >= pcGemBagPrice){
			nowXuanZhuanLiZuanTotalNums -= pcGemBagPrice;
			BagControls.setBagData(PropBaseDataClass.PropID.gemStone, nowXuanZhuanLiZuanTotalNums);
			
			//Update Up part
			UpdateAllShowGemObjs();
			
			GameDate.SetIsOnePcUnlock(LevelMapType.Mogu);
			GameDate.SetIsOnePcUnlock(LevelMapType.Qiezi);
			GameDate.SetIsOnePcUnlock(LevelMapType.Lajiao);
			
			BuriedPoint.CollectGemItemPoint(BuriedPoint.theGemItemBuyType.buy_mogu);
			BuriedPoint.CollectGemItemPoint(BuriedPoint.theGemItemBuyType.buy_qiezi);
			BuriedPoint.CollectGemItemPoint(BuriedPoint.theGemItemBuyType.buy_lajiao);
			
			pcGemBagBuyMenuObj.SetActive(false);
			
			GameObject newEffectMenuObj = Instantiate(Resources.Load("pcUnlockSuccessMenuPfb")) as GameObject;
			newEffectMenuObj.transform.parent = pcGemBagBuyMenuObj.transform.parent;
			newEffectMenuObj.transform.localPosition = pcGemBagBuyMenuObj.transform.localPosition;
			
			newEffectMenuObj.GetComponent<pcUnlockSuccessMenu>().playCancelSoundEvent += PlaySoundOfCancel;
			newEffectMenuObj.GetComponent<pcUnlockSuccessMenu>().InitPcUnlockSuccessMenu(pcGemBagBtnObj.GetComponent<tk2dButton>().viewCamera, PcUnlockType.threePcsUnlock, 5,ShowThreePcUnlockMenuOver);
		}
		else{
			pcGemBagBuyMenuObj.SetActive(false);
			
			showingChildMenuState = 4;
			
			showLessGemMenuForMenuType = lessGemMenuForWhichMenuType.ForPcGemBagBuyMenu;
			lessGemMenuObj.SetActive(true);
		}
	}
	
	/// <summary>
	/// Showing the list here also hides the gem bag button, since the three pcs are now unlocked.
	/// </summary>
	void ShowThreePcUnlockMenuOver(){
		showingChildMenuState = 0;
		ShowOrHidePcUpgradeMainMenu(true);
		UpdateAllPcPart();
	}
	
	/// <summary>
	/// Uses seltPcEnumType as the caller left it, without re-reading GameDate.
	/// </summary>
	void OpenPowerSkillChildMenu(){
		ShowOrHidePcUpgradeMainMenu(false);
		ShowOrHidePowerSkillInfoChildMenu(true);
		int seltPcType = GameDate.GetOnePcType(seltPcEnumType);
		
		InitVabsForPowerSkillInfoChildMenu(seltPcType);
	}
	
	/// <summary>
	/// Fills the skill menu from GameDate lookups keyed by pc type, setting tk2d sprites by name,
	/// then shows only the selected pc's spine, index type - 1, playing its skill animation; a
	/// locked pc keeps the spine hidden and shows the lock and grey sprite. The lock check reads
	/// seltPcEnumType while the lookups use the parameter, so both must name the same pc.
	/// </summary>
	void InitVabsForPowerSkillInfoChildMenu(int selectPcType){
		string sptName = GameDate.GetPcPowerSkillIcoSptInGameForPcListInPcUpgradeMenu(selectPcType);
		seltPcPowerSkillIcoSptObj.GetComponent<tk2dSprite>().spriteId = seltPcPowerSkillIcoSptObj.GetComponent<tk2dSprite>().GetSpriteIdByName(sptName);
		
		sptName = GameDate.GetPcPowerSkillNameSptForPcListInPcUpgradeMenu(selectPcType);
		seltPcPowerSkillNameSptObj.GetComponent<tk2dSprite>().spriteId = seltPcPowerSkillNameSptObj.GetComponent<tk2dSprite>().GetSpriteIdByName(sptName);
		
		string textStr = GameDate.GetPcPowerSkillTextStrForPcListInPcUpgradeMenu(selectPcType);
		GameDate.SetOneTextMesh(seltPcPowerSkillTextObj.GetComponent<TextMesh>(), textStr,17);

		//修改右上description内容
		sptName = GameDate.GetPcNameSptForPcListInPcUpgradeMenu(selectPcType);
		seltPcNameLabelObj.GetComponent<tk2dSprite>().spriteId = seltPcNameLabelObj.GetComponent<tk2dSprite>().GetSpriteIdByName(sptName);
		
		sptName = GameDate.GetPcIcoNameSptInGameForPcListInPcUpgradeMenu(selectPcType);
		seltPcIcoNameSptObjInGame.GetComponent<tk2dSprite>().spriteId = seltPcIcoNameSptObjInGame.GetComponent<tk2dSprite>().GetSpriteIdByName(sptName);

		bool isUnlock = GameDate.GetIsOnePcUnlock(seltPcEnumType);
		
		int pcNums = GameDate.PcNums;

		for(int i=0; i<pcNums; i++){
			if(i==selectPcType-1){
				if(isUnlock == false){
					selectPcBoneAniObjArr_skillMenu[i].SetActive(false);
					
					lockSptObjInUpPart.SetActive(true);
					greySptObjInUpPart.SetActive(true);
					string theSptName_newUpPart = GameDate.GetPcSptInShopAndReady(selectPcType);
					greySptObjInUpPart.GetComponent<tk2dSprite>().spriteId = greySptObjInUpPart.GetComponent<tk2dSprite>().GetSpriteIdByName(theSptName_newUpPart);
				}
				else{
					selectPcBoneAniObjArr_skillMenu[i].SetActive(true);

					//准备动画
					selectPcBoneAniObjArr_skillMenu[i].GetComponent<HeroAnimatorControl>().PlaySkill1();
					
					
					lockSptObjInUpPart.SetActive(false);
					greySptObjInUpPart.SetActive(false);
				}
			}
			else{
				selectPcBoneAniObjArr_skillMenu[i].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Back from the skill menu to the list; ignored while a popup shows or when the skill menu is
	/// already hidden.
	/// </summary>
	void ClosePowerSkillBtnPress(){
		if(IsAnyPopupMenuShowing()){
			return;
		}
		if(powerSkillInfoMenuObj.activeSelf==false){
			return;
		}
		
		if(powerSkillInfoMenuObj.activeSelf == false){
			return;
		}
		
		ShowOrHidePowerSkillInfoChildMenu(false);
		ShowOrHidePcUpgradeMainMenu(true);
	}
	
	/// <summary>
	/// Shows and fills the child menu, starting with the skill part hidden so the level and yf
	/// parts are what the player sees.
	/// </summary>
	void OpenPcUpgradeChildMenu(){
		if(IsAnyPopupMenuShowing() || !theDragAnchorCamera.gameObject.activeSelf){
			return;
		}
		ShowOrHidePcUpgradeMainMenu(false);
		ShowOrHidePcUpgradeChildMenu(true);
		
		InitVabsForPcUpgradeChildMenu();
		seltPcPowerSkillPartObj.SetActive(false);
	}
	
	/// <summary>
	/// Copies the selected pc's level and yf from GameDate into seltPcCurrLv, seltPcCurrYfNums and
	/// seltPcToNextLvNeedYfNums, which Update, UpgradeBtnPress and UpgradePcLv read later, so it
	/// must rerun after any change to them. At max level the yf part and upgrade button give way to
	/// the top level sign.
	/// </summary>
	void InitVabsForPcUpgradeChildMenu(){
		int seltPcType = GameDate.GetOnePcType(seltPcEnumType);
		
		string pcYfSptName = GameDate.GetOnePcYfSptName(seltPcEnumType);
		seltPcIcoObjInPercentPart.GetComponent<tk2dSprite>().spriteId = seltPcIcoObjInPercentPart.GetComponent<tk2dSprite>().GetSpriteIdByName(pcYfSptName);
		
		
		seltPcCurrLv = GameDate.GetOnePcLv(seltPcType);
		if(seltPcCurrLv >= GameDate.PcMaxLv){
			yfPartObj.SetActive(false);
			upgradePcBtnObj.SetActive(false);
			topLvSignBgObj.SetActive(true);
		}
		else{
			yfPartObj.SetActive(true);
			upgradePcBtnObj.SetActive(true);
			topLvSignBgObj.SetActive(false);
		}
		seltPcCurrLvObj.GetComponent<numsDsp>().SetNumsArrFromHighToLow(seltPcCurrLv, false);
		
		
		
		seltPcToNextLvNeedYfsNumsObj.SetActive(true);
		seltPcCurrYfNums = GameDate.GetOnePcCurrYangFen(seltPcEnumType);
		seltPcToNextLvNeedYfNums = GameDate.GetOnePcUpToNextLvNeedYangFen(seltPcEnumType);
		seltPcToNextLvNeedYfsNumsObj.GetComponent<numsDsp>().SetNumsArr(seltPcToNextLvNeedYfNums);
		
		// The gem cost is computed only when yf falls short; otherwise needGemNumsForLessYf keeps
		// its previous value, and ShowLessYfTipMenu and OkBtnPressInLessYfTipMenu read it.
		if(seltPcCurrYfNums >= seltPcToNextLvNeedYfNums){
			needGemToUpgradePartObj.SetActive(false);
		}
		else{
			needGemToUpgradePartObj.SetActive(true);
			
			needGemNumsForLessYf = GameDate.GetNeedGemNumForLessPcYfToUpgradePc(seltPcEnumType, seltPcCurrYfNums, seltPcToNextLvNeedYfNums);
			needGemObj_toUpgradePc.GetComponent<numsDsp>().SetNumsArr(needGemNumsForLessYf);
		}
		
		string sptName = GameDate.GetPcElementSptNameInPcUpgradeMenu(seltPcType);
		cleanPcElementSptObj.GetComponent<tk2dSprite>().spriteId = cleanPcElementSptObj.GetComponent<tk2dSprite>().GetSpriteIdByName(sptName);
		
		int thepcCleanScorePerSec = GameDate.GetPcCleanScoreNum(seltPcType, seltPcCurrLv);
		cleanScoreNumObj.GetComponent<numsDsp>().SetNumsArrFromHighToLow(thepcCleanScorePerSec, false);
		
		string theSptName = GameDate.GetPcPowerSkillIcoSptInGameForPcListInPcUpgradeMenu(seltPcType);
		killSkillIcoObj.GetComponent<tk2dSprite>().spriteId = killSkillIcoObj.GetComponent<tk2dSprite>().GetSpriteIdByName(theSptName);
		
		// The skill part is active while its name and text are set and hidden again afterwards, so
		// it starts hidden yet already filled for PowerSkillInfoBtnPressInPcUpgradeChildMenu.
		seltPcPowerSkillPartObj.SetActive(true);
		
		sptName = GameDate.GetPcPowerSkillNameSptForPcListInPcUpgradeMenu(seltPcType);
		seltPcPowerSkillNameSptObj.GetComponent<tk2dSprite>().spriteId = seltPcPowerSkillNameSptObj.GetComponent<tk2dSprite>().GetSpriteIdByName(sptName);
		
		string textStr = GameDate.GetPcPowerSkillTextStrForPcListInPcUpgradeMenu(seltPcType);
		GameDate.SetOneTextMesh(seltPcPowerSkillTextObj.GetComponent<TextMesh>(), textStr,17);
		seltPcPowerSkillPartObj.SetActive(false);
		
		
		//修改右上description内容
		sptName = GameDate.GetPcNameSptForPcListInPcUpgradeMenu(seltPcType);
		seltPcNameLabelObj.GetComponent<tk2dSprite>().spriteId = seltPcNameLabelObj.GetComponent<tk2dSprite>().GetSpriteIdByName(sptName);
		
		bool isUnlock = GameDate.GetIsOnePcUnlock(seltPcEnumType);
		int pcNums = GameDate.PcNums;
		// Only the selected pc's spine, index type - 1, is shown and animated, and only when that
		// pc is unlocked.
		for(int i=0; i<pcNums; i++){
			if(i==seltPcType-1){
				if(isUnlock == false){
					selectPcBoneAniObjArr_upgradeChildMenu[i].SetActive(false);				
				}
				else{
					selectPcBoneAniObjArr_upgradeChildMenu[i].SetActive(true);

					//加载动画
					selectPcBoneAniObjArr_upgradeChildMenu[i].GetComponent<HeroAnimatorControl>().PlaySkill1();
				}
			}
			else{
				selectPcBoneAniObjArr_upgradeChildMenu[i].SetActive(false);
			}
		}
		
		UpdateLvPart();
	}
	
	/// <summary>
	/// Level bar: a locked pc shows every marker unreached plus the dialogue; an unlocked one gets
	/// a clipped bar and per-threshold markers.
	/// </summary>
	void UpdateLvPart(){
		lvPartObj.SetActive(true);
		bool isUnlock = GameDate.GetIsOnePcUnlock(seltPcEnumType);
		if(isUnlock == false){
			duiHuaObj.transform.parent.gameObject.SetActive(true);
			GameDate.SetOneTextMesh(duiHuaObj.GetComponent<TextMesh>(), mulLanguageTextData.roleWordStr_inGameReadyMenu,6);
			currLvPercentObj.SetActive(false);
			
			
			unReachSign_lv1.SetActive(true);
			unReachSign_lv5.SetActive(true);
			unReachSign_lv10.SetActive(true);
			unReachSign_lv15.SetActive(true);
			unReachSign_lv20.SetActive(true);
			
			reachSign_lv1.SetActive(false);
			reachSign_lv5.SetActive(false);
			reachSign_lv10.SetActive(false);
			reachSign_lv15.SetActive(false);
			reachSign_lv20.SetActive(false);
		}
		else{
			currLvPercentObj.SetActive(true);
			// Clip x runs from -1 at level 0 to 0 at max: level 5 of 20 gives -1 + 0.25 = -0.75;
			// the factors 100 and 0.01 cancel out.
			float perRate =  (-1f) + (100 * (float)seltPcCurrLv/GameDate.PcMaxLv) * (0.01f);
			Rect tempClipRect = currLvPercentObj.GetComponent<tk2dClippedSprite>().ClipRect;
			currLvPercentObj.GetComponent<tk2dClippedSprite>().ClipRect = new Rect(perRate, tempClipRect.y, tempClipRect.width, tempClipRect.height);
			
			
			//进度条信号显示
			unReachSign_lv1.SetActive(false);
			unReachSign_lv5.SetActive(false);
			unReachSign_lv10.SetActive(false);
			unReachSign_lv15.SetActive(false);
			unReachSign_lv20.SetActive(false);
			
			reachSign_lv1.SetActive(true);
			reachSign_lv5.SetActive(false);
			reachSign_lv10.SetActive(false);
			reachSign_lv15.SetActive(false);
			reachSign_lv20.SetActive(false);
			
			
			// Level 1 counts as reached for every unlocked pc, the others by threshold, e.g. level
			// 12 reaches 5 and 10 but not 15 or 20.
			if(seltPcCurrLv >= 5){
				reachSign_lv5.SetActive(true);
			}
			else{
				unReachSign_lv5.SetActive(true);
			}
			
			
			if(seltPcCurrLv >= 10){
				reachSign_lv10.SetActive(true);
			}
			else{
				unReachSign_lv10.SetActive(true);
			}
			
			
			if(seltPcCurrLv >= 15){
				reachSign_lv15.SetActive(true);
			}
			else{
				unReachSign_lv15.SetActive(true);
			}
			
			//对话
			if(seltPcCurrLv >= 20){
				// From level 20 the dialogue hides; below it the same text as for a locked pc is
				// shown.
				duiHuaObj.transform.parent.gameObject.SetActive(false);
				reachSign_lv20.SetActive(true);
			}
			else{
				duiHuaObj.transform.parent.gameObject.SetActive(true);
				GameDate.SetOneTextMesh(duiHuaObj.GetComponent<TextMesh>(), mulLanguageTextData.roleWordStr_inGameReadyMenu,6);
				unReachSign_lv20.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Back from the child menu to the list. During a tutorial only the child close step or
	/// NoNeedShowTutorial passes; in that step the -2 z shift is undone and the step moves to the
	/// main close step, polled at once because Update does not poll it.
	/// </summary>
	void ClosePcUpgradeChildBtnPress(){
		if(tutorialPfb.isShowingTutorial && tutorialObj != null){
			if(tutorialShowStateForUpgradeFanQie != TutorialShowState.WaitTapCloseBtnForPcUpgradeChildMenu && tutorialShowStateForUpgradeFanQie != TutorialShowState.NoNeedShowTutorial){
				return;
			}
		}
		
		if(IsAnyPopupMenuShowing()){
			return;
		}
		if(pcUpgradeChildMenuObj.activeSelf==false){
			return;
		}
		
		if(pcUpgradeChildMenuObj.activeSelf == false){
			return;
		}
		
		ShowOrHidePcUpgradeChildMenu(false);
		ShowOrHidePcUpgradeMainMenu(true);


		if(tutorialPfb.isShowingTutorial && tutorialObj!=null && tutorialShowStateForUpgradeFanQie==TutorialShowState.WaitTapCloseBtnForPcUpgradeChildMenu){
			closePcUpgradeChildMenuBtnObj.transform.localPosition += new Vector3(0f, 0f, 2f);
			CloseTutorial();
			
			tutorialShowStateForUpgradeFanQie = TutorialShowState.WaitTapCloseBtnForPcUpgradeMainMenu;
			CheckIsShowTutorial();
		}
	}
	
	/// <summary>
	/// Toggles between the skill part and the level and yf parts, reapplying the max level rule to
	/// the yf part, upgrade button and top sign when switching back.
	/// </summary>
	void PowerSkillInfoBtnPressInPcUpgradeChildMenu(){
		if(tutorialPfb.isShowingTutorial && tutorialObj != null){
			if(tutorialShowStateForUpgradeFanQie != TutorialShowState.ShowingTutorialForWaitTapUpgradeBtnForFanQie && tutorialShowStateForUpgradeFanQie != TutorialShowState.NoNeedShowTutorial){
				return;
			}
		}
		
		if(IsAnyPopupMenuShowing() || !pcUpgradeChildMenuObj.activeSelf){
			return;
		}
		
		
		
		if(seltPcPowerSkillPartObj.activeSelf==false){
			seltPcPowerSkillPartObj.SetActive(true);
			
			lvPartObj.SetActive(false);
			yfPartObj.SetActive(false);
			upgradePcBtnObj.SetActive(false);
			topLvSignBgObj.SetActive(false);
		}
		else{
			seltPcPowerSkillPartObj.SetActive(false);
			
			lvPartObj.SetActive(true);
			if(seltPcCurrLv >= GameDate.PcMaxLv){
				yfPartObj.SetActive(false);
				upgradePcBtnObj.SetActive(false);
				topLvSignBgObj.SetActive(true);
			}
			else{
				yfPartObj.SetActive(true);
				upgradePcBtnObj.SetActive(true);
				topLvSignBgObj.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// The level is re-read from GameDate, but yf is compared with the values cached by
	/// InitVabsForPcUpgradeChildMenu. At max level the top level tip opens, state 2; with enough yf
	/// the pc levels up; otherwise the yf shortfall tip opens.
	/// </summary>
	void UpgradeBtnPress(){
		if(tutorialPfb.isShowingTutorial && tutorialObj != null){
			if(tutorialShowStateForUpgradeFanQie != TutorialShowState.ShowingTutorialForWaitTapUpgradeBtnForFanQie && tutorialShowStateForUpgradeFanQie != TutorialShowState.NoNeedShowTutorial){
				return;
			}
		}
		
		if(IsAnyPopupMenuShowing() || !pcUpgradeChildMenuObj.activeSelf){
			return;
		}		
		
		int seltPcType = GameDate.GetOnePcType(seltPcEnumType);
		seltPcCurrLv = GameDate.GetOnePcLv(seltPcType);
		
		if(seltPcCurrLv == GameDate.PcMaxLv){
			ShowOrHidePcUpgradeChildMenu(false);			
			showingChildMenuState = 2;
			topPcLvTipMenuObj.SetActive(true);
		}
		else if(seltPcCurrYfNums>=seltPcToNextLvNeedYfNums){
			UpgradePcLv();			
		}
		else{
			ShowLessYfTipMenu();
		}
		

		// Completing the upgrade button step: both -320 z shifts from earlier steps are undone
		// before moving to the success step and polling at once.
		if(tutorialPfb.isShowingTutorial && tutorialObj!=null && tutorialShowStateForUpgradeFanQie==TutorialShowState.ShowingTutorialForWaitTapUpgradeBtnForFanQie){
			upgradePcBtnObj.transform.localPosition += new Vector3(0f, 0f, 320f);
			seltPcToNextLvNeedYfsNumsObj.transform.parent.parent.localPosition += new Vector3(0f, 0f, 320f);
			CloseTutorial();
	
			tutorialShowStateForUpgradeFanQie = TutorialShowState.ShowingTutorialForPcUpgradeSuccess;
			CheckIsShowTutorial();
		}
	}
	
	/// <summary>
	/// The new level is saved before the yf cost is taken and the displays refreshed;
	/// InitVabsForPcUpgradeChildMenu must come after the save because it reads GameDate. E.g. level
	/// 3 with 100 yf needed saves level 4 and passes -100 to UpdateOnePcCurrYangFen.
	/// </summary>
	void UpgradePcLv(){
		PlaySoundOfLevelUpS();
		int seltPcType = GameDate.GetOnePcType(seltPcEnumType);
		seltPcCurrLv++;
		
		GameDate.SetOnePcLv(seltPcType, seltPcCurrLv);
		GameDate.StoreBuriedPointForCollectVegetablesLevelUpPoint(seltPcEnumType, seltPcCurrLv);
		GameDate.UpdateOnePcCurrYangFen(seltPcEnumType, seltPcToNextLvNeedYfNums * (-1));
		mainMenu.Instance.UpdateTotalNutrientInBigLvScene();
		ShowEffectForPcLvUpgrade(seltPcCurrLv);

		
		UpdatePcUpgradeMenu();
		InitVabsForPcUpgradeChildMenu();
		
		UpdateAllNutrientObjs();
		BuriedPoint.YouXiGongNengPoint(BuriedPoint.theYouxigongnengPointType.PanZi_DengJi);
	}
	
	/// <summary>
	/// Opens the gem purchase for max level, state 5, or the top level tip, state 2, when the
	/// cached level is already max.
	/// </summary>
	void UpToTopBtnPress(){
		if(tutorialPfb.isShowingTutorial && tutorialObj != null){
			if(tutorialShowStateForUpgradeFanQie != TutorialShowState.NoNeedShowTutorial){
				return;
			}
		}
		
		if(IsAnyPopupMenuShowing() || !pcUpgradeChildMenuObj.activeSelf){
			return;
		}		
		
		if(seltPcCurrLv == GameDate.PcMaxLv){
			ShowOrHidePcUpgradeChildMenu(false);
			
			showingChildMenuState = 2;
			topPcLvTipMenuObj.SetActive(true);
		}
		else{
			ShowMenuForBuyIapOfUpToTopPcLv();
		}
	}
	
	/// <summary>
	/// Leaves for the game ready menu, raising GoToGameReadyMenuEvent before hiding both menus and
	/// this object.
	/// </summary>
	void GetMoreYfBtnPress(){
		if(tutorialPfb.isShowingTutorial && tutorialObj != null){
			if(tutorialShowStateForUpgradeFanQie != TutorialShowState.NoNeedShowTutorial){
				return;
			}
		}
		
		if(IsAnyPopupMenuShowing() || !pcUpgradeChildMenuObj.activeSelf){
			return;
		}		
		
		GameDate.SetCurrBigLvShowState(GameDate.BigLvShowState.Normal);
		GoToGameReadyMenuEvent();
		
		ShowOrHidePcUpgradeChildMenu(false);
		ShowOrHidePcUpgradeMainMenu(false);
		myTrans.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Replaces the prefab reference with an instance parented to the background at z -1, anchored
	/// to the upper camera, and starts each of its particle systems; a null reference skips all of
	/// it.
	/// </summary>
	void InitAndShowBgEffect(){
		if(bgEffect != null){
			bgEffect = Instantiate(bgEffect, Vector3.zero, Quaternion.identity)as GameObject;
			bgEffect.transform.parent = bgObj.transform;
			bgEffect.transform.localPosition = new Vector3(0f, 0f, -1f);
			bgEffect.GetComponent<tk2dCameraAnchor>().AnchorCamera = upPartAnchorCamera;
			ParticleSystem[] ps = bgEffect.GetComponentsInChildren<ParticleSystem>();

			for (int i = 0; i < ps.Length; i++)
			{
				ps[i].Play();
			}
		}
	}
	
	/// <summary>
	/// Same replacement as InitAndShowBgEffect but without a null check, so upgradePcLvEffect must
	/// be assigned.
	/// </summary>
	void InitEffectForPcLvUpgrade(){
		upgradePcLvEffect = Instantiate(upgradePcLvEffect, Vector3.zero, Quaternion.identity) as GameObject;
		upgradePcLvEffect.transform.parent = seltPcCurrLvObj.transform;
	}
	
	/// <summary>
	/// Plays every particle system under the effect, now parented to the level number, and stops
	/// them through StopEffectForPcLvUpgrade after 1 s.
	/// </summary>
	void ShowEffectForPcLvUpgrade(int pcLvAfterUpgrade){
		upgradePcLvEffect.transform.parent = seltPcCurrLvObj.transform;
		upgradePcLvEffect.transform.localPosition = new Vector3(0f, 0f, 0.01f);
		
		ParticleSystem[] ps = upgradePcLvEffect.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < ps.Length; i++)
		{
			ps[i].Play();
		}
		Invoke("StopEffectForPcLvUpgrade", 1f);
	}
	
	void StopEffectForPcLvUpgrade(){
		ParticleSystem[] ps = upgradePcLvEffect.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < ps.Length; i++)
		{
			ps[i].Stop();
		}
	}
	
	/// <summary>
	/// Ignores every product but the max level and Lajiao unlock purchases; only a failed max level
	/// purchase needs work, closing its popup and returning to the child menu.
	/// </summary>
	void BuyIapFail(){
		if(iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.UpToTopPcLv && iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.UnlockLaJiao){
			return;
		}
		if(iapControl.theIapProductNoInIapControl == iapControl.IapProductNo.UpToTopPcLv){
			CloseBtnPressInUpToTopM();
		}
	}

	/// <summary>
	/// Acts only on the same two products and only while iapControl reports a reward still waiting:
	/// max level closes its popup and levels to max, the Lajiao unlock opens the success menu,
	/// which also grants the reward.
	/// </summary>
	void BuyIapSuccess(){
		if(iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.UpToTopPcLv && iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.UnlockLaJiao){
			return;
		}
		
		if(iapControl.isWaittingAddIapReward==false){
			return;
		}
		
		if(iapControl.theIapProductNoInIapControl == iapControl.IapProductNo.UpToTopPcLv){
			CloseBtnPressInUpToTopM();
			BuyIapSuccessForUpgradeToTop();
		}
		else if(iapControl.theIapProductNoInIapControl == iapControl.IapProductNo.UnlockLaJiao){
			ShowBuyIapOrGemPcSuccessMenu(true);
		}
	}
	
	/// <summary>
	/// Shared end of a pc purchase: swaps to the purchase result flag, opens a success menu under
	/// the lock tip whose close callback is CloseLessMoneyMenuOrBuyPcSuccessMenuDone, grants the
	/// IAP reward only when isIapUnlockPc is true because the gem path has already paid, saves the
	/// unlock and plays its sound after 0.1 s.
	/// </summary>
	void ShowBuyIapOrGemPcSuccessMenu(bool isIapUnlockPc){
		PlaySoundOfPopupChildMenu();
		ShowOrHidePcUpgradeMainMenu(false);
		
		isShowingPcLockTipMenu = false;
		isShowingLessMoneyMenuOrBuyPcSuccessMenu = true;
		SetBtnsStateForLockPcTipMenuIsShow(isShowingPcLockTipMenu, isShowingLessMoneyMenuOrBuyPcSuccessMenu);
		
		GameObject newEffectMenuObj = Instantiate(Resources.Load("pcUnlockSuccessMenuPfb")) as GameObject;
		newEffectMenuObj.transform.parent = pcLockTipMenuObj.transform;
		newEffectMenuObj.transform.localPosition = new Vector3(0f, 0f, -1f);
		
		newEffectMenuObj.GetComponent<pcUnlockSuccessMenu>().playCancelSoundEvent += PlaySoundOfCancel;
		Camera anchorCam = closeBtnObj.GetComponent<tk2dButton>().viewCamera;
		int seltPcType = GameDate.GetOnePcType(seltPcEnumType);
		newEffectMenuObj.GetComponent<pcUnlockSuccessMenu>().InitPcUnlockSuccessMenu(anchorCam, PcUnlockType.OnePcUnlock, seltPcType,CloseLessMoneyMenuOrBuyPcSuccessMenuDone);
		if(isIapUnlockPc){
			iapControl.AddRewardForOneIap(iapControl.theIapProductNoInIapControl);
		}
		GameDate.SetIsOnePcUnlock(seltPcEnumType);
		
		Invoke("ToPlayUnlockPcSound", 0.1f);
		// One purchase point per pc type; types not listed record none.
		if(seltPcEnumType == LevelMapType.Luobo){
			BuriedPoint.CollectGemItemPoint(BuriedPoint.theGemItemBuyType.buy_huluobo);
		}
		else if(seltPcEnumType == LevelMapType.Tudou){
			BuriedPoint.CollectGemItemPoint(BuriedPoint.theGemItemBuyType.buy_tudou);
		}
		else if(seltPcEnumType == LevelMapType.Yangcong){
			BuriedPoint.CollectGemItemPoint(BuriedPoint.theGemItemBuyType.buy_yangcong);
		}
		else if(seltPcEnumType == LevelMapType.Wandou){
			BuriedPoint.CollectGemItemPoint(BuriedPoint.theGemItemBuyType.buy_wandou);
		}
		else if(seltPcEnumType == LevelMapType.Mogu){
			BuriedPoint.CollectGemItemPoint(BuriedPoint.theGemItemBuyType.buy_mogu);
		}
		else if(seltPcEnumType == LevelMapType.Qiezi){
			BuriedPoint.CollectGemItemPoint(BuriedPoint.theGemItemBuyType.buy_qiezi);
		}
		else if(seltPcEnumType == LevelMapType.Lajiao){
			BuriedPoint.CollectGemItemPoint(BuriedPoint.theGemItemBuyType.buy_lajiao);
		}
	}

	void ToPlayUnlockPcSound(){
		if(mainMenu.Instance != null){
			int seltPcType = GameDate.GetOnePcType(seltPcEnumType);
			mainMenu.Instance.PlaySoundOfUnlockOnePc(seltPcType);
		}
	}

	/// <summary>
	/// Saves max level for the selected pc, then refreshes the list and the cached child menu
	/// values before the success effect.
	/// </summary>
	void BuyIapSuccessForUpgradeToTop(){
		int seltPcType = GameDate.GetOnePcType(seltPcEnumType);
		seltPcCurrLv = GameDate.PcMaxLv;
		GameDate.SetOnePcLv(seltPcType, seltPcCurrLv);
		GameDate.StoreBuriedPointForCollectVegetablesLevelUpPoint(seltPcEnumType, seltPcCurrLv);
		UpdatePcUpgradeMenu();
		InitVabsForPcUpgradeChildMenu();
		
		ShowMenuForBuyIapSuccessOfUpgradePcToTop();
	}
	
	/// <summary>
	/// Plays the max level effect on the selected pc's child menu spine for 4 s; closing the top
	/// level tip right away clears the state and reopens the child menu.
	/// </summary>
	void ShowMenuForBuyIapSuccessOfUpgradePcToTop(){
		GameObject theEffect = Instantiate(Resources.Load("PC_Yijianmanji_n01")) as GameObject;
		theEffect.transform.parent = selectPcBoneAniObjArr_upgradeChildMenu[GameDate.GetOnePcType(seltPcEnumType)-1].transform;
		theEffect.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		theEffect.transform.localPosition = new Vector3(0f, 0f, 70f);
		Destroy(theEffect.gameObject, 4f);

		ShowOrHidePcUpgradeChildMenu(false);
		showingChildMenuState = 1;
		CloseBtnPressInTopPcLvTipMenu();
	}
	
	/// <summary>
	/// Opens the yf shortfall tip, state 3, with the gem cost computed earlier by
	/// InitVabsForPcUpgradeChildMenu.
	/// </summary>
	void ShowLessYfTipMenu(){
		ShowOrHidePcUpgradeChildMenu(false);
		showingChildMenuState = 3;
		lessYfTipMenuObj.SetActive(true);
		
		needGemNumObjInLessYfTipMenu.GetComponent<TextMesh>().text = needGemNumsForLessYf.ToString();
	}
	
	public void CloseBtnPressInTopPcLvTipMenu(){
		showingChildMenuState = 0;
		topPcLvTipMenuObj.SetActive(false);
		ShowOrHidePcUpgradeChildMenu(true);
	}
	
	public void CloseBtnPressInIapSuccessMenu(){
		showingChildMenuState = 0;
		iapSuccessMenuObjForUpgradePcToTop.SetActive(false);
		ShowOrHidePcUpgradeChildMenu(true);
		ShowEffectForPcLvUpgrade(seltPcCurrLv);
	}

	void SetPcListPos(bool isShowChildMenu){	
	}

	void PlaySoundOfBuyS(){
		GameDate.PlaySound(audio, buyS);
	}
	
	void PlaySoundOfLockS(){
		GameDate.PlaySound(audio, lockS);
	}
	void PlaySoundOfLevelUpS(){
		GameDate.PlaySound(audio, levelUpS);
	}
	
	/// <summary>
	/// The purchase popup is set up for gems: the IAP price is hidden and
	/// GameDate.gemPrice_pcUpToTop is shown.
	/// </summary>
	void ShowMenuForBuyIapOfUpToTopPcLv(){
		ShowOrHidePcUpgradeChildMenu(false);
		
		showingChildMenuState = 5;
		buyIapForUpToTopMenuObj.SetActive(true);
		
		pcUpToTopPriceObj.SetActive(false);
		
		gemPriceParentObjForBuyUpToTop.SetActive(true);
		gemPriceNumObjForBuyUpToTop.GetComponent<TextMesh>().text = GameDate.gemPrice_pcUpToTop.ToString();
	}
	
	/// <summary>
	/// Closing the popup first returns to the child menu with state 0; then enough gems level the
	/// pc to max, and too few open the gem shortfall popup, state 4, which returns to the child
	/// menu when closed.
	/// </summary>
	void OkBtnPressInUpToTopM(){
		CloseBtnPressInUpToTopM();
		
		int nowXuanZhuanLiZuanTotalNums = BagControls.getBagData(PropBaseDataClass.PropID.gemStone);
		if(nowXuanZhuanLiZuanTotalNums >= GameDate.gemPrice_pcUpToTop){
			PlaySoundOfBuyS();
			nowXuanZhuanLiZuanTotalNums -= GameDate.gemPrice_pcUpToTop;
			BagControls.setBagData(PropBaseDataClass.PropID.gemStone, nowXuanZhuanLiZuanTotalNums);
			UpdateAllShowGemObjs();
			
			BuyIapSuccessForUpgradeToTop();
		}
		else{
			showingChildMenuState = 4;
			
			showLessGemMenuForMenuType = lessGemMenuForWhichMenuType.ForPcUpgradeChildeMenu;
			lessGemMenuObj.SetActive(true);
		}
	}
	
	void CloseBtnPressInUpToTopM(){
		showingChildMenuState = 0;
		buyIapForUpToTopMenuObj.SetActive(false);
		ShowOrHidePcUpgradeChildMenu(true);
	}
	
	/// <summary>
	/// Pays needGemNumsForLessYf, e.g. 40 out of 100 gems stores 60, then closes the tip, which
	/// reopens the child menu, before UpgradePcLv levels up and refreshes it. Short of gems, the
	/// tip is swapped for the gem shortfall popup.
	/// </summary>
	void OkBtnPressInLessYfTipMenu(){
		int nowXuanZhuanLiZuanTotalNums = BagControls.getBagData(PropBaseDataClass.PropID.gemStone);
		if(nowXuanZhuanLiZuanTotalNums >= needGemNumsForLessYf){
			PlaySoundOfBuyS();
			nowXuanZhuanLiZuanTotalNums -= needGemNumsForLessYf;
			BagControls.setBagData(PropBaseDataClass.PropID.gemStone, nowXuanZhuanLiZuanTotalNums);
			BuriedPoint.CollectGemItemPoint(BuriedPoint.theGemItemBuyType.buy_mubao);
			
			//Update Up part
			UpdateAllShowGemObjs();
			
			CloseBtnPressInLessYfTipMenu();
			UpgradePcLv();
		}
		else{
			showingChildMenuState = 4;
			showLessGemMenuForMenuType = lessGemMenuForWhichMenuType.ForPcUpgradeChildeMenu;
			lessGemMenuObj.SetActive(true);
			
			lessYfTipMenuObj.SetActive(false);
		}
	}
	
	void UpdateTotalGemLabelInBigSelectScene(){
		UpdateAllShowGemObjs();
	}
	
	public void CloseBtnPressInLessYfTipMenu(){
		showingChildMenuState = 0;
		lessYfTipMenuObj.SetActive(false);
		ShowOrHidePcUpgradeChildMenu(true);
	}
	
	/// <summary>
	/// Leaves for the shop and ends the tutorial sequence; the menu restored by
	/// CloseBtnPressInLessGemMenu is hidden again by the calls that follow.
	/// </summary>
	void GotoShopBtnPressInLessGemMenu(){
		tutorialShowStateForUpgradeFanQie = TutorialShowState.NoNeedShowTutorial;
		
		GameDate.SetCurrBigLvShowState(GameDate.BigLvShowState.Normal);
		GoToShopEvent();
		CloseBtnPressInLessGemMenu();
		ShowOrHidePcUpgradeMainMenu(false);
		ShowOrHidePowerSkillInfoChildMenu(false);
		ShowOrHidePcUpgradeChildMenu(false);

		myTrans.gameObject.SetActive(false);
	}
	
	public void CloseBtnPressInLessGemMenu(){
		showingChildMenuState = 0;
		lessGemMenuObj.SetActive(false);
		
		if(showLessGemMenuForMenuType == lessGemMenuForWhichMenuType.ForPcGemBagBuyMenu){
			ShowOrHidePcUpgradeMainMenu(true);
		}
		else{
			ShowOrHidePcUpgradeChildMenu(true);
		}
		
	}

	/// <summary>
	/// The main list counts as shown while theDragAnchorCamera's object is active, which is what
	/// the handlers test. Showing rechecks the gem bag button and the hint finger and toggles the
	/// background off and on, rerunning its OnDisable and OnEnable; hiding always hides the gem bag
	/// button. The close button follows isShow.
	/// </summary>
	void ShowOrHidePcUpgradeMainMenu(bool isShow){
		if(isShow){
			if(theDragAnchorCamera.gameObject.activeSelf == false){
				theDragAnchorCamera.gameObject.SetActive(true);
			}

			CheckIsShowPcGemBagBtn();
			
			
			if(CheckIsShowPcCanUpgradeTipFinger()){
				ToShowOnePcCanUpgradeFinger();
			}
			else{
				ToHideOnePcCanUpgradeFiner();
			}
			
			
			bgObj.SetActive(false);
			bgObj.SetActive(true);
		}else{
			
			if(theDragAnchorCamera.gameObject.activeSelf){
				theDragAnchorCamera.gameObject.SetActive(false);
			}
			pcGemBagBtnObj.SetActive(false);
		}
		
		closeBtnObj.SetActive(isShow);
	}
	
	/// <summary>
	/// The background is toggled off and on only when the skill menu was hidden before this call.
	/// </summary>
	void ShowOrHidePowerSkillInfoChildMenu(bool isShow){
		if(isShow){
			if(powerSkillInfoMenuObj.activeSelf == false){
				powerSkillInfoMenuObj.SetActive(true);
				bgObj.SetActive(false);
				bgObj.SetActive(true);
			}
		}else{
			if(powerSkillInfoMenuObj.activeSelf){
				powerSkillInfoMenuObj.SetActive(false);
			}
		}
		
		closePowerSkillMenuBtnObj.SetActive(isShow);
	}

	/// <summary>
	/// Unlike the skill menu, the background is toggled on every show, even when the child menu was
	/// already open.
	/// </summary>
	void ShowOrHidePcUpgradeChildMenu(bool isShow){
		if(isShow){
			if(pcUpgradeChildMenuObj.activeSelf == false){
				pcUpgradeChildMenuObj.SetActive(true);
			}
			bgObj.SetActive(false);
			bgObj.SetActive(true);
		}else{
			if(pcUpgradeChildMenuObj.activeSelf){
				pcUpgradeChildMenuObj.SetActive(false);
			}
		}
	}
	#endregion
	
	#region drag pc list part
	void InitDrag(){
		isAllowTapBtnInPcUpgradeMenu = true;
	}
	
	/// <summary>
	/// Counters pair the subscriptions: StartTouch adds the three handlers only while starts do not
	/// exceed ends, and EndTouch removes them only while ends are below starts; e.g. from 0 and 0
	/// one StartTouch subscribes, a second is ignored, and one EndTouch brings both to 1. With
	/// canShowPcNums at most maxPcNumEachPage, neither does anything.
	/// </summary>
	public void StartTouch(){
		if(startTouch_num > endTouch_num || canShowPcNums <= maxPcNumEachPage){
			return;
		}
		startTouch_num++;
		IT_Gesture.onDraggingStartE += OnDraggingStart;
		IT_Gesture.onDraggingE += OnDragging;
		IT_Gesture.onDraggingEndE += OnDraggingEnd;
	}

	public void EndTouch(){
		if(endTouch_num >= startTouch_num || canShowPcNums <= maxPcNumEachPage){
			return;
		}
		endTouch_num++;
		IT_Gesture.onDraggingStartE -= OnDraggingStart;
		IT_Gesture.onDraggingE -= OnDragging;
		IT_Gesture.onDraggingEndE -= OnDraggingEnd;
	}
	
	/// <summary>
	/// Records the press point and time for IsTouchBtnsRect, resets the snap delay and blocks
	/// button taps until the drag ends.
	/// </summary>
	void OnDraggingStart(DragInfo dragInfo){		
		if(endTouch_num >= startTouch_num || !theDragAnchorCamera.gameObject.activeSelf || IsAnyPopupMenuShowing() || (tutorialObj!=null && tutorialPfb.isShowingTutorial)){
			return;
		}
		isAllowTapBtnInPcUpgradeMenu = false;
		isLastDragingToLeft = false;
		hitPoint = theDragAnchorCamera.ScreenToWorldPoint(dragInfo.pos);
		touchDownPos = hitPoint;
		touchDownTime = Time.time;
		resetPosWaitTime = 0;
	}
	
	/// <summary>
	/// Moves the list by the x change since the last event, unless that would leave the range, and
	/// remembers the direction for a release with no final movement.
	/// </summary>
	void OnDragging(DragInfo dragInfo){
		if(endTouch_num >= startTouch_num || !theDragAnchorCamera.gameObject.activeSelf || IsAnyPopupMenuShowing() || (tutorialObj!=null && tutorialPfb.isShowingTutorial)){
			return;
		}
		Vector3 currPnt = theDragAnchorCamera.ScreenToWorldPoint(dragInfo.pos);
		if(currPnt.x < hitPoint.x){
			illsMoveDirX(currPnt.x - hitPoint.x);
			isLastDragingToLeft = true;
		}
		else if(currPnt.x > hitPoint.x){
			illsMoveDirX(currPnt.x - hitPoint.x);
			isLastDragingToLeft = false;
		}
		else{
			//do nothing
		}
		
		hitPoint = currPnt;
	}

	/// <summary>
	/// Compares the release with the last drag point, not the press point. A release that
	/// IsTouchBtnsRect counts as a tap keeps the list in place; otherwise leftward movement pages
	/// forward (1) and rightward backward (2), and CheckAndShowLeftRightArrow snaps to a whole page
	/// after the tween time gathered in resetPosWaitTime.
	/// </summary>
	void OnDraggingEnd(DragInfo dragInfo){
		if(!theDragAnchorCamera.gameObject.activeSelf || IsAnyPopupMenuShowing() || (tutorialObj!=null && tutorialPfb.isShowingTutorial)){
			return;
		}
		Vector3 currPnt = theDragAnchorCamera.ScreenToWorldPoint(dragInfo.pos);
		if(currPnt.x < hitPoint.x){
			if(IsTouchBtnsRect(currPnt)){
				isAllowTapBtnInPcUpgradeMenu = true;
				return;
			}
			
			GetiTweenMove(1);
		}
		else if(currPnt.x > hitPoint.x){
			if(IsTouchBtnsRect(currPnt)){
				isAllowTapBtnInPcUpgradeMenu = true;
				return;
			}
			
			GetiTweenMove(2);
		}
		else{
			if(isLastDragingToLeft){
				if(IsTouchBtnsRect(currPnt)){
					isAllowTapBtnInPcUpgradeMenu = true;
					return;
				}
				
				GetiTweenMove(1);
			}
			else{
				if(IsTouchBtnsRect(currPnt)){
					isAllowTapBtnInPcUpgradeMenu = true;
					return;
				}
				
				GetiTweenMove(2);}
		}
		
		
		isAllowTapBtnInPcUpgradeMenu = true;
		Invoke("CheckAndShowLeftRightArrow", resetPosWaitTime);
	}

	/// <summary>
	/// A step that would pass a limit is dropped whole rather than clamped.
	/// </summary>
	void illsMoveDirX (float dragDisX){
		if(IsOutOfDragRange(dragDisX)){
			return;
		}
		
		theMoveTrans.position = new Vector3(theMoveTrans.position.x + dragDisX, theMoveTrans.position.y, theMoveTrans.position.z);
	}

	/// <summary>
	/// moveTime is added to the snap delay only when the tween actually starts.
	/// </summary>
	bool illiTweenMove(float moveDisX){
		if(IsOutOfDragRange(moveDisX)){
			return false;
		}
		
		resetPosWaitTime += moveTime;
		iTween.MoveBy(theMoveTrans.gameObject, iTween.Hash("x", moveDisX, "easetype", "easeOutQuad", "time", moveTime));
		
		return true;
	}
	
	
	/// <summary>
	/// Target x of the neighbouring page: forward is page1RightLimitX - showingPageNo * width,
	/// backward page1RightLimitX - (showingPageNo - 2) * width. E.g. limit 0, width 768, page 1:
	/// forward gives -768, backward 768, which lies outside the range and is refused by
	/// illiTweenMove. An accepted move is followed by a MoveTo to the same x, adding another
	/// moveTime.
	/// </summary>
	void GetiTweenMove(int moveDir){
		if(IsOutOfDragRange(moveDir)){
			return;
		}
		
		float disX = 0f;
		float toPosX = 0f;
		
		if(moveDir == 1){
			float posX = page1RightLimitX - showingPageNo*moveEachPageDisX;
			disX = posX - theMoveTrans.position.x;
			toPosX = posX;
		}
		else{
			float posX = page1RightLimitX - (showingPageNo-2)*moveEachPageDisX;
			disX = posX - theMoveTrans.position.x;
			toPosX = posX;
		}
		
		
		if(illiTweenMove(disX)){
			resetPosWaitTime += moveTime;
			iTween.MoveTo(theMoveTrans.gameObject, iTween.Hash("x", toPosX, "easetype", "linear", "time", moveTime));
		}
	}
	
	/// <summary>
	/// Allows 20 units past either limit, e.g. limits 0 and -1536 accept targets from 20 down to
	/// -1556.
	/// </summary>
	bool IsOutOfDragRange(float moveDisX){
		if(theMoveTrans.position.x + moveDisX > page1RightLimitX + 20f || theMoveTrans.position.x + moveDisX < pageEndLeftLimitX - 20f){
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Hit test against a 164 by 165 box centered on each list button; a hit counts as a tap only
	/// within 0.6 s of the press and within 20 units of it on both axes. A hit that misses those
	/// limits blocks taps, but a later button that passes still returns true.
	/// </summary>
	bool IsTouchBtnsRect(Vector3 currPnt){
		bool theBool = false;
		for (int i = 0; i < canShowPcNums; i++) {
			float btnWidth = 164f;
			float btnHeigth = 165;
			
			float btnPntX = pcArr[i].transform.position.x - btnWidth*0.5f;
			float btnPntY = pcArr[i].transform.position.y + btnHeigth*0.5f;
			
			if(currPnt.x >= btnPntX && currPnt.x <= btnPntX + btnWidth && currPnt.y <= btnPntY && currPnt.y >= btnPntY - btnHeigth){
				if(Time.time - touchDownTime <= 0.6f && Mathf.Abs(currPnt.x - touchDownPos.x)<=20f && Mathf.Abs(currPnt.y - touchDownPos.y)<=20f){
					theBool = true;
					isAllowTapBtnInPcUpgradeMenu = true;
					break;
				}
				else{
					isAllowTapBtnInPcUpgradeMenu = false;
				}
			}
		}
		
		return theBool;
	}
	
	void allowTapBtnAgain(){
		isAllowTapBtnInPcUpgradeMenu = true;
	}

	/// <summary>
	/// Works out the page from the list position after the tween, moves the dot and snaps the list
	/// exactly onto that page.
	/// </summary>
	void CheckAndShowLeftRightArrow(){
		CheckCurrPageAfterDrag();
		if(showingPageNo == 1){
			SetCurrDotPos();
		}
		else{
			SetCurrDotPos();
		}
		ResetPcListPos();
	}
	
	/// <summary>
	/// Positive x of the first button means page 1; otherwise whole widths from page1RightLimitX,
	/// truncated, plus one, e.g. limit 0, x -800 and width 768 give 800 / 768 = 1, so page 2.
	/// </summary>
	void CheckCurrPageAfterDrag(){
		if(pcArr[0].transform.position.x > 0){
			showingPageNo = 1;
		}
		else{
			float disX = Mathf.Abs(page1RightLimitX - pcArr[0].transform.position.x);
			showingPageNo = ((int)disX)/((int)moveEachPageDisX)+1;
		}
	}
	
	/// <summary>
	/// E.g. page 2 with limit 0 and width 768 puts the list at x -768.
	/// </summary>
	void ResetPcListPos(){
		float x = page1RightLimitX - (showingPageNo-1)*moveEachPageDisX;
		theMoveTrans.position = new Vector3(x, theMoveTrans.position.y, theMoveTrans.position.z);
	}
	
	
	bool CheckIsShowPcCanUpgradeTipFinger(){
		bool theBool = false;
		
		if(theDragAnchorCamera.gameObject.activeSelf && IsAnyPopupMenuShowing()==false && GameDate.GetHasPassedBigLvNums() > GameDate.theBigLvNo_finishMostTutorial && GameDate.HasAnyYfEnoughToUpgradePc()){
			theBool = false;
		}
		
		return theBool;
	}
	
	/// <summary>
	/// Finds the first pc type from 1 to PcNums, by casting the type number to VTYangFenType, that
	/// is unlocked, below max level and holding at least one yf and at least the next level's
	/// amount. The finger goes on that button and the list jumps to its page: indices below 4 are
	/// page 1, the rest page 2, e.g. index 5 gives page 2. With no such pc the finger is hidden.
	/// </summary>
	void ToShowOnePcCanUpgradeFinger(){
		int pcIndex = -1;
		for(int i=1; i<=GameDate.PcNums; i++){
			VTYangFenType pcYfType = (VTYangFenType)i;
			LevelMapType pcEnumType = GameDate.GetOnePcEnumTypeByYfType(pcYfType);
			int pcCurrYfNums = GameDate.GetOnePcCurrYangFen(pcEnumType);
			int pcUpgradeToNextLvNeedYfNums = GameDate.GetOnePcUpToNextLvNeedYangFen(pcEnumType);
			int pcCurrLv = GameDate.GetOnePcLv(i);
			if(GameDate.GetIsOnePcUnlock(pcEnumType) && pcCurrYfNums > 0 && pcCurrYfNums >= pcUpgradeToNextLvNeedYfNums && pcCurrLv < GameDate.PcMaxLv){
				pcIndex = i-1;
				break;
			}
		}	
		
		if(pcIndex > -1){
			if(fingerSpineAniObj_tipPcCanUpgrade == null){
				fingerSpineAniObj_tipPcCanUpgrade = Instantiate(Resources.Load("spinePrefabs/PC_Teach")) as GameObject;
			}
			fingerSpineAniObj_tipPcCanUpgrade.SetActive(true);
			fingerSpineAniObj_tipPcCanUpgrade.transform.parent = pcArr[pcIndex].transform;
			fingerSpineAniObj_tipPcCanUpgrade.transform.localPosition = new Vector3(0f,0f,-10f);
			fingerSpineAniObj_tipPcCanUpgrade.SetActive(true);
			
			fingerSpineAniObj_tipPcCanUpgrade.GetComponent<SpineAnimation>().Play("finger01", true, true);
			
			showingPageNo = pcIndex<4?1:2;
			ResetPcListPos();
			SetCurrDotPos();
		}
		else{
			ToHideOnePcCanUpgradeFiner();
		}
	}

	void ToHideOnePcCanUpgradeFiner(){
		if(fingerSpineAniObj_tipPcCanUpgrade != null){
			fingerSpineAniObj_tipPcCanUpgrade.SetActive(false);
		}
	}
	#endregion

	/// <summary>
	/// Top bar gem and nutrient buttons: close every menu and this object, then raise
	/// GoToShopEvent; blocked by popups or a showing tutorial.
	/// </summary>
	void ShowIapPageBtnPress(){
		
		if(IsAnyPopupMenuShowing() || (tutorialObj!=null && tutorialPfb.isShowingTutorial)){
			return;
		}
		
		showingChildMenuState = 0;
		ShowOrHidePcUpgradeMainMenu(false);
		ShowOrHidePowerSkillInfoChildMenu(false);
		ShowOrHidePcUpgradeChildMenu(false);
		myTrans.gameObject.SetActive(false);
		GameDate.SetCurrBigLvShowState(GameDate.BigLvShowState.Normal);
		GoToShopEvent();
	}
	
	/// <summary>
	/// Same exit as ShowIapPageBtnPress, but to the add power page through mainMenu.
	/// </summary>
	void ShowAddPowerPageBtnPress(){
		if(IsAnyPopupMenuShowing() || (tutorialObj!=null && tutorialPfb.isShowingTutorial)){
			return;
		}
		
		showingChildMenuState = 0;
		ShowOrHidePcUpgradeMainMenu(false);
		ShowOrHidePowerSkillInfoChildMenu(false);
		ShowOrHidePcUpgradeChildMenu(false);
		myTrans.gameObject.SetActive(false);
		GameDate.SetCurrBigLvShowState(GameDate.BigLvShowState.Normal);
		mainMenu.Instance.SetBigLvSceneStateShowShopAddPowerPage();
	}
	
		/// <summary>
		/// Refreshes the top bar when present and raises updateTotalGemsEvent, which needs a
		/// subscriber.
		/// </summary>
		void UpdateAllShowGemObjs(){
		if(topAddGemBtnAndAddPowerBtnObj!=null){
			topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI>().UpdateGem();
		}
		updateTotalGemsEvent();
	}

		void UpdateAllNutrientObjs(){
			mainMenu.Instance.UpdateTotalNutrientInBigLvScene();
			if(topAddGemBtnAndAddPowerBtnObj!=null){
				topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI>().UpdateNutrient();
			}
		}

	#region class fields
	/// <summary>
	/// Page capacity; with at most this many pcs the drag handlers are never registered.
	/// </summary>
	int maxPcNumEachPage = 6;
	
	/// <summary>
	/// Duration in seconds of each snap tween.
	/// </summary>
	const float moveTime = 0.3f;
		
	float moveEachPageDisX;
	float page1RightLimitX;
	float pageEndLeftLimitX;
	
	/// <summary>
	/// Its object's active state doubles as the main list's visibility flag; it also converts drag
	/// screen points to world positions.
	/// </summary>
	public Camera theDragAnchorCamera;
	public Camera upPartAnchorCamera;
	
	/// <summary>
	/// The transform that drags move and snaps place.
	/// </summary>
	public Transform theMoveTrans;
	
	/// <summary>
	/// Last drag point; each drag step moves by the x difference from it.
	/// </summary>
	Vector3 hitPoint;
	
	Vector3 touchDownPos;
	float touchDownTime;
	
	/// <summary>
	/// Tween time gathered before CheckAndShowLeftRightArrow snaps the list.
	/// </summary>
	float resetPosWaitTime;
	
	int startTouch_num;
	int endTouch_num;
	
	/// <summary>
	/// Current page, starting at one.
	/// </summary>
	int showingPageNo;
	bool isLastDragingToLeft;
	#endregion
	
	Transform myTrans;
	/// <summary>
	/// Copies from GameDate made by InitVabsForPcUpgradeChildMenu; UpgradePcLv increments the level
	/// copy before saving it.
	/// </summary>
	int seltPcCurrLv;
	int seltPcCurrYfNums;
	int seltPcToNextLvNeedYfNums;

	int needGemNumsForLessYf;
	#region tutorial part
	/// <summary>
	/// Current tutorial prefab; null means none, and each step that opens a new one replaces it.
	/// </summary>
	GameObject tutorialObj;
	#endregion
}
