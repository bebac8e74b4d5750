/*
 * Runs the front end outside actual levels: a title screen, a scrollable level map (BigLv), a shop
 * and a pre-level ready screen, switched by toggling GameObjects. The current scene and the map's
 * sub-state are cached in fields and written through GameDate setters, so the next load of this
 * scene can restore them in InitSelf. Start calls InitSelf, which wires the child menus' events to
 * the state-setter methods here. Update then polls every frame: the back key, the idle-ad timer,
 * staged server downloads, the player-flag animation, tutorials and one-time popups. Most button
 * handlers share one guard and act only on the map in the Normal state, then switch state; child
 * menus return through SetBigLvSceneStateNormal. Network callbacks mostly just record results in
 * fields, and Update acts on those fields on a later frame.
 */
using UnityEngine;

/// <summary>
/// Singleton-style controller: the constructor stores the instance in a static field that Instance
/// returns. Most GameObject fields are scene references set in the Inspector and are dereferenced
/// without null checks, so a missing reference throws as soon as the matching screen or button is
/// used.
/// </summary>
public class mainMenu : MonoBehaviour
{
    public GameObject dailyBtn;

    public GameObject mainMenuSceneObj;
    public GameObject bgObj_showWhenLoading;
    public GameObject startBtnObjInMainMenuScene;
    public GameObject settingBtnObjInMainMenuScene;
    public GameObject moreBtnObjInMainMenuScene;
    public GameObject vipBtnObjInMainMenuScene;
    public GameObject yiXinLabelObjInMainMenuScene;
    public GameObject mainMenuSpineAniObj;
    public GameObject lianXiKeFuBtnObjInMainMenuScene;

    public GameObject lianXiKeFuMenuObjInMainMenu;

    public GameObject mainMenuCoverAndroid;
    public GameObject mainMenuCoverIos;
    public GameObject mainMenuCoverAndroid360;

    public GameObject bigSelectSceneObj;
    public GameObject bigLvBtnsParentObj;
    public GameObject lianXiKeFuMenuObj;
    public GameObject lianXiKeFuBtnObj;
    public GameObject shopSceneObj_android;
    public GameObject shopSceneObj_ios;
    public GameObject shopBtnObj;
    public GameObject addGemBtnObj;
    public GameObject addNutrientBtnObj;
    public GameObject totalNutrientNumObj;
    public GameObject gameReadySceneObj;
    public GameObject playerFlagObj;
    public GameObject regisBtnObjInBigLvScene;
    public GameObject registDockObj;
    public GameObject settingMenuObj;
    public GameObject settingBtnObj;
    public GameObject tiYanBagMenuObj;
    public GameObject tiYanBagOpenBtnObj;
    public GameObject achiMenuObj;
    public GameObject achiBtnObj;
    public GameObject achiCompleteCheckObj;
    public GameObject pcUpMenuObj;
    public GameObject pcUpgradeBtnObj;
    public GameObject announcementBtnObj;
    public GameObject growTaskBtnObj;
    public GameObject mailMenuObj;
    public GameObject mailBtnObj;
    public GameObject beiBaoBtnObj;
    public GameObject showVideoAdBtnObj;
    public GameObject mysteryShopBtnObj;
    public GameObject turnTableBtnObj;
    public GameObject activitysMenuObj;
    public GameObject activityBtnObj;
    public GameObject drawerMenuObj;
    public GameObject drawerBtnObj;
    public GameObject backToMainMenuBtnOnlyShowForIos;
    public GameObject pcTiYanLiBaoMenuObj;
    public GameObject pcTiYanLiBaoBtnObj;

    public Transform anchorTopObj;
    public Transform anchorBottomObj;
    public Transform anchorLeftObj;
    public Transform anchorRightObj;
    public Transform screenAnchorTopTrans;
    public Transform screenAnchorDownTrans;

    public GameObject addPowerBtnObj;
    public GameObject oreAndTreasureMenuObj;
    public GameObject mjBoxBtn;
    /// <summary>
    /// Created on demand from the pcCanUpgradeTipMenuPfb resource by InitPcCanUpgradeTipMenu, then
    /// kept and reactivated on later shows rather than instantiated again.
    /// </summary>
    private GameObject pcCanUpgradeTipMenuObj;
    public GameObject gemGetBtn; // 获取宝石按钮
    public GameObject limitTimePropLiBaoBtn; // 限时道具礼包按钮
    /// <summary>
    /// Created on demand by InitBuDanMenu and reused afterwards. Update also reads whether it is
    /// active so the upgrade tip is not opened on top of it.
    /// </summary>
    private GameObject buDanMenuObj;

    public AudioClip clickS;
    public AudioClip cancelS;
    public AudioClip popUpS;
    public AudioClip openNewLevelS;
	public AudioClip c_potatoS1;
	public AudioClip c_radishS1;
	public AudioClip c_onionS1;
	public AudioClip c_mushroomS1;
	public AudioClip c_peaS1;
	public AudioClip c_eggplantS1;
	public AudioClip c_pepperS1;

    public GameObject QuitApp;
	public GameObject NetError;//NetConnectTips
    public GameObject NetWithNoResponseError;//wait too long for response

	private Transform myTrans;
    
    /// <summary>
    /// Stays false until Start has finished InitSelf. Update and most button handlers return
    /// immediately while it is false, so input during setup is ignored.
    /// </summary>
    private bool hasInitSelf;

    /// <summary>
    /// One-time setup flags: the map buttons, the shop page and the ready screen are each fully
    /// initialised once; later shows only refresh them.
    /// </summary>
    private bool hasInitBigSelectScene;
    private bool hasInitShopScene;
    private bool hasInitGameReadyScene;

    /// <summary>
    /// Request flags for the shop page. The top-bar handlers set one of them before calling
    /// ShopBtnPress, and ShowShopScene or InitShopScene reads and clears it: prop picks page 2,
    /// power page 3, gem page 1.
    /// </summary>
    private bool isTapRTAddPropBtn;
    private bool isTapRTAddGemBtn;
    private bool isTapRTAddPowerBtn;

    /// <summary>
    /// isNeedMovePlayerFlag is set by InitBigSelectScene when a newly opened level should be
    /// revealed by animating the flag. hasCheckMapPosForMovingFlag becomes true once the map has
    /// been scrolled to the level. Update waits for both before it starts the animation.
    /// </summary>
    private bool isNeedMovePlayerFlag;
    private bool hasCheckMapPosForMovingFlag;

    /// <summary>
    /// Set at the end of CheckShowBtnsWhenShowBigSelectScene. From then on Update calls
    /// CheckIsShowTutorial every frame while the map is the current scene.
    /// </summary>
    private bool ResetBtnsPosOverWhenShowBigSelectScene;

    /// <summary>
    /// Static, so other scripts can read it. True from the moment InitBigSelectScene decides to
    /// animate the flag until AutoTapBigLvBtnPress clears it. While it is true, level taps, the
    /// back key and most buttons are ignored.
    /// </summary>
    static public bool isPlayerFlagMoving;

    /// <summary>
    /// One-based number of the level button the flag starts from, clamped to at least 1. Update
    /// reads btnsArr[fromBigLvNo - 1], so 1 maps to the first button.
    /// </summary>
    private int fromBigLvNo;

    public GameObject firstAppearAdditiveLvBtnObj;

    /// <summary>
    /// Level buttons indexed from 0, so level n sits at n - 1. InitSelf allocates one slot per
    /// stage; InitBigSelectScene replaces the array with the one MapScrollControl.InitLevelBtns
    /// returns.
    /// </summary>
    [HideInInspector]
    public GameObject[] btnsArr;

    /// <summary>
    /// True when Start found no object named Control1stMainMenu and created it. That selects the
    /// retrying download path in DownLoadServiceMsgs and leaves the activity info pending until
    /// TActivityManager reports in.
    /// </summary>
    private bool isFirstTimeLaunchAppForUpdatWebVersionFromService;

    /// <summary>
    /// Besides the values noted, 2 means Update has already consumed state 1 and called
    /// DownLoadServiceMsgs. Start and CheckLoaclServiceVersionResponse are the places that set it
    /// to 1.
    /// </summary>
    private int isStartCreateMapSceneState; // 0仍没有响应或响应出错,1检测到新版本且已经接收到服务器读取文件
    /// <summary>
    /// One-shot flag: red-point badges are refreshed once, after the downloads finish and the map
    /// exists.
    /// </summary>
    private bool hasInitAllRedPointSigns;

    /// <summary>
    /// The pair hasAskMsgForAllAcitivitySign and hasAskLoginDaysSign make the first two stages of
    /// Update's download chain run once each. The first stage creates the activity manager after
    /// the mail list arrives; the second shows the activity button and asks for login days once
    /// activity info is also in.
    /// </summary>
    private bool hasAskMsgForAllAcitivitySign;
    private bool hasAskLoginDaysSign;
    /// <summary>
    /// Cleared when the login-days request goes out and set by GetLoginAwardUserLoginStateOk.
    /// ActivityBtnPress refuses to open the activity list while it is false.
    /// </summary>
    private bool hasDownloadInfoSign_loginDayNum_loginAwardActivity;
    private bool hasDownloadInfoSign_announcement; // 公告已经下载
    private bool hasDownloadInfoSign_mail; // 邮件已经下载
    private bool hasDownloadInfoSign_activity; // 活动已经下载

    /// <summary>
    /// Guards DownLoadServiceMsgs so the requests go out once, even though the method reschedules
    /// itself with Invoke while it waits for the network.
    /// </summary>
    private bool isDownLoadServiceMsgDone;
    private bool isNetVersionCheckOver;

    public GameObject tActivityManagerObj;

    /// <summary>
    /// The Control1stMainMenu object that CheckIsCreateServiceObj finds or creates.
    /// CreateTActivityManagerAndAskList parents the activity manager prefab under it.
    /// </summary>
    private GameObject serviceObj;

    /// <summary>
    /// Reply to a one-day login-award claim, filled in by GetResponseForNetAward and handed to the
    /// activity menu by Update.
    /// </summary>
    private string loginAwardActivityResponseAwardId = string.Empty;
    /// <summary>
    /// Claim progress: 0 idle, 1 request sent, 2 reply stored, 3 no-network error. Update turns 2
    /// or 3 into a call on the activity menu and resets it to 0, so each reply is delivered once.
    /// </summary>
    private int WaitStateForResponseForGetOneDayLoginAward;
    private int loginAwardActivityResponseState;


    private bool hasAskMsgForAnnounceSign;


    /// <summary>
    /// Cached copies of the scene and map sub-state. Most writes also go through GameDate setters,
    /// so a later load of this scene restores them through InitSelf.
    /// </summary>
    private GameDate.SceneName currSceneIndex;
    private GameDate.SceneName lastSceneIndex;
    private GameDate.BigLvShowState currBigLvState;

    private static mainMenu inst;

    /// <summary>
    /// Allows one idle-time ad. Update clears it after the ad fires, and only
    /// backToMainMenuBtnPress_onlyShowForIos sets it back to true.
    /// </summary>
    public bool blnAD = true;

    /// <summary>
    /// Random daily-challenge level, also saved under the PlayerPrefs key dailyRandonLevel when it
    /// is re-rolled.
    /// </summary>
    public int dailyRandomLevel;

    /// <summary>
    /// Runs when Unity creates the component and records it as the shared instance. A second
    /// mainMenu would replace the reference.
    /// </summary>
    mainMenu()
    {
        inst = this;
    }

    public static mainMenu Instance
    {
        get
        {
            return inst;
        }
    }

    /// <summary>
    /// Shows an ad only after more than six levels have been passed. For example, with 6 passed
    /// nothing happens and with 7 passed advertise(0) is called.
    /// </summary>
    private void AD()
    {
        if (GameDate.GetHasPassedBigLvNums() > 6)
        {
			PlatformInterface.getInstance().advertise(0);
        }
    }

    /// <summary>
    /// Sets both timestamps to now, which restarts Update's 12-second idle-ad countdown. It is
    /// called whenever the map returns to its Normal state.
    /// </summary>
    public void ReSetLastTimeForAd()
    {
        lastTime = Time.time;
        currentTime = lastTime;
    }

    /// <summary>
    /// Keeps the player updating while the app is unfocused, where the platform allows it, so flags
    /// set by network callbacks are still processed by Update.
    /// </summary>
    void Awake()
    {
        Application.runInBackground = true;
    }

    /// <summary>
    /// currentTime marks the last countdown reset; lastTime is the most recent frame time seen
    /// while the map was idle.
    /// </summary>
    private float currentTime;
    private float lastTime;

    void Update()
    {
        // Nothing runs until Start has finished InitSelf.
        if (!hasInitSelf)
        {
            return;
        }

        // The idle-ad check runs only on frames with no touch while the plain map is showing.
        // Touches do not reset the countdown; only ReSetLastTimeForAd does. For example, reset at
        // t=100 and an untouched frame at t=112 gives a difference of 12, so the ad fires and
        // blnAD turns false, which stops any repeat.
        if (Input.touchCount == 0 && currSceneIndex == GameDate.SceneName.BigLv && currBigLvState == GameDate.BigLvShowState.Normal)
        {
            lastTime = Time.time;
            if (lastTime - currentTime >= 12f && blnAD)
            {
                currentTime = lastTime;
                blnAD = false;
                AD();
                // Ends this frame's Update early, so back-key handling and everything below wait
                // for the next frame.
                return;
            }
        }

        // In Unity, Escape is also what the Android back button reports, so this is the device
        // back-key path.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The back key does nothing while the reward dock is open, the sign menu is the map
            // state, or any tutorial is showing.
            if ((registDock.instance != null && registDock.instance.RewardDock.activeSelf) ||
                currBigLvState == GameDate.BigLvShowState.SignMenu || tutorialPfb.isShowingTutorial)
            {
                return;
            }

            // On the plain map with no flag animation and no blocking popup, back returns to the
            // title screen and may show an ad.
            if (currSceneIndex == GameDate.SceneName.BigLv && currBigLvState == GameDate.BigLvShowState.Normal && !isPlayerFlagMoving 
                && !randomYfBagGetMenu.isShowingRandomYfBagGetMenu && !NetError.activeSelf
			    && !NetWithNoResponseError.activeSelf)
            {
                PlaySoundOfCancelS();
                HideBigMenuScene();
                ShowMainMenuScene();

                AD();
            }
            else
            {
                // On the title screen with no overlay open, back either hands exiting to the
                // platform's own exit flow or shows the QuitApp confirmation.
                if (currSceneIndex == GameDate.SceneName.Main && QuitApp != null && QuitApp.activeSelf == false &&
                    (settingMenuObj == null || (settingMenuObj != null && settingMenuObj.activeSelf == false)) &&
                    !vipInputRewardControl.isShowingVipInputRewardMenuSign && (registDock.instance == null ||
                        (registDock.instance != null
                         && registDock.instance.GetIsShowingRegistMachineForRegist() == false))
                    && !lianXiKeFuMenuObjInMainMenu.activeSelf)
                {
                    if (PlatformInterface.getInstance().isChannelExit())
                    {
                        PlatformInterface.getInstance().channelExit();
                    }
                    else
                    {
                        QuitApp.SetActive(true);
                    }
                }
            }
        }
        else if (Input.GetKeyDown(KeyCode.Home))
        {
        }

        // Moves from state 1 to 2 before calling, so the download kick-off happens once even
        // though Update runs every frame.
        if (isStartCreateMapSceneState == 1)
        {
            isStartCreateMapSceneState = 2;

            DownLoadServiceMsgs();
        }

        // Starts the flag animation only after InitBigSelectScene asked for it and the map has
        // been scrolled into place. The flag is snapped to the starting button, and
        // ShowPlayerFlagMoveAni runs 0.5 s later. For example, fromBigLvNo 6 places it above
        // btnsArr[5].
        if (isNeedMovePlayerFlag && hasCheckMapPosForMovingFlag)
        {
            isNeedMovePlayerFlag = false;

            SetFlagIcon();

            Vector3 playerFlagPos = btnsArr[fromBigLvNo - 1].transform.position;
            playerFlagPos = GetPlayerFlagPosBy(playerFlagPos);
            playerFlagObj.transform.position = playerFlagPos;

            Invoke("ShowPlayerFlagMoveAni", 0.5f);
        }

        // Tutorials are checked every frame once the map buttons are laid out. CheckIsShowTutorial
        // itself does nothing while one is already showing.
        if (currSceneIndex == GameDate.SceneName.BigLv && hasInitBigSelectScene && ResetBtnsPosOverWhenShowBigSelectScene)
        {
            CheckIsShowTutorial();
        }

        // Once no tutorial is showing, this undoes the z offsets tutorials applied to level
        // buttons. It compares a button's z with the next button's and copies the next one's z,
        // handling only the first mismatch per frame. It also keeps the flag 3 units in front of
        // button 1. The pairs checked are 1-2 through 7-8, 10-11 and 17-18, so btnsArr must have
        // at least 19 entries.
        if (!tutorialPfb.isShowingTutorial && hasInitBigSelectScene)
        {
            if ((btnsArr[1] != null) && (btnsArr[1].transform.position.z != btnsArr[2].transform.position.z))
            {
                btnsArr[1].transform.position = new Vector3(btnsArr[1].transform.position.x,
                    btnsArr[1].transform.position.y, btnsArr[2].transform.position.z);

                if (playerFlagObj != null)
                {
                    playerFlagObj.transform.position = new Vector3(playerFlagObj.transform.position.x, playerFlagObj.transform.position.y, btnsArr[1].transform.position.z - 3);
                }
            }
            else if ((btnsArr[2] != null) && (btnsArr[2].transform.position.z != btnsArr[3].transform.position.z))
            {
                btnsArr[2].transform.position = new Vector3(btnsArr[2].transform.position.x,
                    btnsArr[2].transform.position.y, btnsArr[3].transform.position.z);

                if (playerFlagObj != null)
                {
                    playerFlagObj.transform.position = new Vector3(playerFlagObj.transform.position.x, playerFlagObj.transform.position.y, btnsArr[1].transform.position.z - 3);
                }
            }
            else if ((btnsArr[3] != null) && (btnsArr[3].transform.position.z != btnsArr[4].transform.position.z))
            {
                btnsArr[3].transform.position = new Vector3(btnsArr[3].transform.position.x,
                    btnsArr[3].transform.position.y, btnsArr[4].transform.position.z);

                if (playerFlagObj != null)
                {
                    playerFlagObj.transform.position = new Vector3(playerFlagObj.transform.position.x, playerFlagObj.transform.position.y, btnsArr[1].transform.position.z - 3);
                }
            }
            else if ((btnsArr[4] != null) && (btnsArr[4].transform.position.z != btnsArr[5].transform.position.z))
            {
                btnsArr[4].transform.position = new Vector3(btnsArr[4].transform.position.x,
                    btnsArr[4].transform.position.y, btnsArr[5].transform.position.z);

                if (playerFlagObj != null)
                {
                    playerFlagObj.transform.position = new Vector3(playerFlagObj.transform.position.x, playerFlagObj.transform.position.y, btnsArr[1].transform.position.z - 3);
                }
            }
            else if ((btnsArr[5] != null) && (btnsArr[5].transform.position.z != btnsArr[6].transform.position.z))
            {
                btnsArr[5].transform.position = new Vector3(btnsArr[5].transform.position.x,
                    btnsArr[5].transform.position.y, btnsArr[6].transform.position.z);

                if (playerFlagObj != null)
                {
                    playerFlagObj.transform.position = new Vector3(playerFlagObj.transform.position.x, playerFlagObj.transform.position.y, btnsArr[1].transform.position.z - 3);
                }
            }
            else if ((btnsArr[6] != null) && (btnsArr[6].transform.position.z != btnsArr[7].transform.position.z))
            {
                btnsArr[6].transform.position = new Vector3(btnsArr[6].transform.position.x,
                    btnsArr[6].transform.position.y, btnsArr[7].transform.position.z);

                if (playerFlagObj != null)
                {
                    playerFlagObj.transform.position = new Vector3(playerFlagObj.transform.position.x, playerFlagObj.transform.position.y, btnsArr[1].transform.position.z - 3);
                }
            }
            else if ((btnsArr[7] != null) && (btnsArr[7].transform.position.z != btnsArr[8].transform.position.z))
            {
                btnsArr[7].transform.position = new Vector3(btnsArr[7].transform.position.x,
                    btnsArr[7].transform.position.y, btnsArr[8].transform.position.z);

                if (playerFlagObj != null)
                {
                    playerFlagObj.transform.position = new Vector3(playerFlagObj.transform.position.x, playerFlagObj.transform.position.y, btnsArr[1].transform.position.z - 3);
                }
            }
            else if ((btnsArr[10] != null) && (btnsArr[10].transform.position.z != btnsArr[11].transform.position.z))
            {
                btnsArr[10].transform.position = new Vector3(btnsArr[10].transform.position.x,
                    btnsArr[10].transform.position.y, btnsArr[11].transform.position.z);

                if (playerFlagObj != null)
                {
                    playerFlagObj.transform.position = new Vector3(playerFlagObj.transform.position.x, playerFlagObj.transform.position.y, btnsArr[1].transform.position.z - 3);
                }
            }
            else if ((btnsArr[17] != null) && (btnsArr[17].transform.position.z != btnsArr[18].transform.position.z))
            {
                btnsArr[17].transform.position = new Vector3(btnsArr[17].transform.position.x,
                    btnsArr[17].transform.position.y, btnsArr[18].transform.position.z);

                if (playerFlagObj != null)
                {
                    playerFlagObj.transform.position = new Vector3(playerFlagObj.transform.position.x, playerFlagObj.transform.position.y, btnsArr[1].transform.position.z - 3);
                }
            }
        }

        // Staged server-data chain, at most one stage per frame because of the else-if. Once the
        // mail list is in, the mail button is shown and the activity manager is created. Once
        // activity info is also in, the activity button is refreshed and login days are requested.
        // The announcement stage shows its button once that download is flagged.
        if (hasInitBigSelectScene && hasDownloadInfoSign_mail && !hasAskMsgForAllAcitivitySign)
        {
            hasAskMsgForAllAcitivitySign = true;

            CheckIsShowMailBtn();
            CreateTActivityManagerAndAskList();
        }
        else if (hasInitBigSelectScene && hasDownloadInfoSign_mail && hasDownloadInfoSign_activity && !hasAskLoginDaysSign)
        {
            hasAskLoginDaysSign = true;

            ToShowActivitysBtn();

            AskLoginDaysForLoginAwardActivity();
        }
        else if (hasInitBigSelectScene && hasDownloadInfoSign_mail && hasDownloadInfoSign_activity && !hasAskMsgForAnnounceSign)
        {
        }
        else if (hasInitBigSelectScene && hasDownloadInfoSign_mail && hasDownloadInfoSign_activity &&
                 hasDownloadInfoSign_announcement)
        {
            CheckIsShowAnnouncementBtn();
        }

        // Refreshes every red-point badge once, the first frame all service data counts as
        // downloaded while the map exists.
        if (hasInitBigSelectScene && this.HasDownLoadAllServiceMsg() && !hasInitAllRedPointSigns)
        {
            hasInitAllRedPointSigns = true;

            GetComponent<redPointSignControl>().UpdateAllRedPointSigns();
        }


        // wait for response from net for get one day login award
        if (WaitStateForResponseForGetOneDayLoginAward == 2)
        {
            WaitStateForResponseForGetOneDayLoginAward = 0;

            this.activitysMenuObj.GetComponent<activitysListMenuManager>().GetResponseMsgForGetOneDayLoginAwardEvent(this.loginAwardActivityResponseState, this.loginAwardActivityResponseAwardId);
        }
        else if (WaitStateForResponseForGetOneDayLoginAward == 3)
        {
            WaitStateForResponseForGetOneDayLoginAward = 0;

            this.activitysMenuObj.GetComponent<activitysListMenuManager>().GetNetErrorResponseMsgForGetOneDayLoginAward();
        }



        // Automatic popups on the idle plain map once more than one level is passed. A pending
        // purchase from GetFirstIapNoInBuDanIapNosString comes first, with -1 meaning none.
        // Otherwise the upgrade tip is shown once per first open when any vegetable can be
        // upgraded. Opening either menu moves the state off Normal, which stops this block from
        // firing again the next frame.
        if (hasInitBigSelectScene && HasDownLoadAllServiceMsg() && !isNeedMovePlayerFlag &&
            !isPlayerFlagMoving && !tutorialPfb.isShowingTutorial && currSceneIndex == GameDate.SceneName.BigLv &&
            currBigLvState == GameDate.BigLvShowState.Normal && !randomYfBagGetMenu.isShowingRandomYfBagGetMenu &&
            !NetError.activeSelf &&
            !NetWithNoResponseError.activeSelf && GameDate.GetHasPassedBigLvNums() > 1)
        {
            int firstIapNoForBuDan = GameDate.GetFirstIapNoInBuDanIapNosString();
            if (firstIapNoForBuDan != -1)
            {
                ShowBuDanMenu(firstIapNoForBuDan);
            }
            else
            {
                if (ScreenScale.Instance.isFirstOpenApp &&
                    GameDate.HasAnyYfEnoughToUpgradePc() && (buDanMenuObj == null || (buDanMenuObj != null && buDanMenuObj.activeSelf == false)))
                {
                    ScreenScale.Instance.isFirstOpenApp = false;

                    ShowPcCanUpgradeTipMenu();
                }
                else
                {
                    // isFirstOpenApp is cleared even when no tip was shown, so the tip is offered
                    // only on the first qualifying frame.
                    if (ScreenScale.Instance.isFirstOpenApp)
                    {
                        ScreenScale.Instance.isFirstOpenApp = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Chooses at most one tutorial by the number of the next level to play, which is passed levels
    /// + 1. Each branch runs only until its tutorial is marked finished. The prefab-based branches
    /// bring the target button forward in z and place the tutorial just behind it. They hook gem
    /// updates, pass the camera and two positions, and push the flag back to local z -16.
    /// </summary>
    private void CheckIsShowTutorial()
    {
        if (currBigLvState == GameDate.BigLvShowState.Normal && !tutorialPfb.isShowingTutorial)
        {
            // Example: with 3 levels passed the value is 4, which selects the gem-bag tutorial
            // below, provided gemGetBtn is visible.
            int hasPassedBigLvNums = GameDate.GetHasPassedBigLvNums() + 1;
            if (hasPassedBigLvNums == 1 && !tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToOpenGameReadyMenuForBigLv1))
            {
                // Level 1 has no overlay. The step is marked done and ToNextBtnPress, called while
                // on the map, opens the ready screen for level 1 directly.
                tutorialData.SetHasFinishOneTutorialSign(tutorialData.TutorialType.ToOpenGameReadyMenuForBigLv1);
                GameDate.bigLevelIndex = 1;
                ToNextBtnPress();
            }
            else if (btnsArr[1] != null && hasPassedBigLvNums == 2 && !tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapBigLv2Btn))
            {
                var theTutorialClone = Instantiate(Resources.Load("tutorialPfb")) as GameObject;
                theTutorialClone.transform.parent = btnsArr[1].transform.parent;
                // Brings level 2's button 5 units in front of the shop button's z so it is drawn
                // above the tutorial mask. The z-restore chain in Update and TapLvBtn's flow put
                // it back later.
                btnsArr[1].transform.position = new Vector3(btnsArr[1].transform.position.x, btnsArr[1].transform.position.y, shopBtnObj.transform.position.z - 5);
                theTutorialClone.transform.localPosition = new Vector3(btnsArr[1].transform.localPosition.x, btnsArr[1].transform.localPosition.y, btnsArr[1].transform.localPosition.z + 1);
                Vector3 hidePos = Vector3.zero;
                Vector3 tutorialFramePos = btnsArr[1].transform.position + new Vector3(0, 0, -5);
                Camera theviewCamera = shopBtnObj.GetComponent<tk2dButton>().viewCamera;

                theTutorialClone.GetComponent<tutorialPfb>().updateTotalGemEvent += UpdateAllShowGemObjs;

                // The level-button branches pass hidePos (zero) first and the frame position
                // second. The menu-button branches pass the frame position first and the hide
                // position second.
                theTutorialClone.GetComponent<tutorialPfb>().InitOneTutorial(tutorialData.TutorialType.ToTapBigLv2Btn, theviewCamera, hidePos, tutorialFramePos);
                playerFlagObj.transform.localPosition = new Vector3(playerFlagObj.transform.localPosition.x, playerFlagObj.transform.localPosition.y, -16);
            }
            else if (hasPassedBigLvNums == 3 && !tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapPcUpgradeBtnInMapWhenGetEnoughYfAndPassBigLv3))
            {
                var theTutorialClone = Instantiate(Resources.Load("tutorialPfb")) as GameObject;
                theTutorialClone.transform.parent = pcUpgradeBtnObj.transform.parent;
                // The menu-button branches pull their target 10 units forward. The tap handler for
                // that button restores the shop button's z when the tutorial is closed.
                pcUpgradeBtnObj.transform.position = new Vector3(pcUpgradeBtnObj.transform.position.x, pcUpgradeBtnObj.transform.position.y, pcUpgradeBtnObj.transform.position.z - 10);
                theTutorialClone.transform.localPosition = new Vector3(pcUpgradeBtnObj.transform.localPosition.x, pcUpgradeBtnObj.transform.localPosition.y, pcUpgradeBtnObj.transform.localPosition.z + 1);
                Vector3 tutorialFramePos = new Vector3(anchorTopObj.transform.position.x, pcUpgradeBtnObj.transform.position.y + 200, 0);
                Vector3 hidePos = pcUpgradeBtnObj.transform.position + new Vector3(0, 0, -2);
                Camera theviewCamera = shopBtnObj.GetComponent<tk2dButton>().viewCamera;

                theTutorialClone.GetComponent<tutorialPfb>().updateTotalGemEvent += UpdateAllShowGemObjs;

                theTutorialClone.GetComponent<tutorialPfb>().InitOneTutorial(tutorialData.TutorialType.ToTapPcUpgradeBtnInMapWhenGetEnoughYfAndPassBigLv3, theviewCamera, tutorialFramePos, hidePos);
                playerFlagObj.transform.localPosition = new Vector3(playerFlagObj.transform.localPosition.x, playerFlagObj.transform.localPosition.y, -16);
            }
            else if (hasPassedBigLvNums == 4 && !tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapGemLiBaoBtnWhenPassBigLv3) && gemGetBtn != null && gemGetBtn.activeSelf)
            {
                var theTutorialClone = Instantiate(Resources.Load("tutorialPfb")) as GameObject;
                theTutorialClone.transform.parent = gemGetBtn.transform.parent;
                gemGetBtn.transform.position = new Vector3(gemGetBtn.transform.position.x, gemGetBtn.transform.position.y, gemGetBtn.transform.position.z - 10);
                theTutorialClone.transform.localPosition = new Vector3(gemGetBtn.transform.localPosition.x, gemGetBtn.transform.localPosition.y, gemGetBtn.transform.localPosition.z + 1);
                Vector3 tutorialFramePos = new Vector3(anchorTopObj.transform.position.x, gemGetBtn.transform.position.y - 200, 0);
                Vector3 hidePos = gemGetBtn.transform.position + new Vector3(0, 0, -2);
                Camera theviewCamera = shopBtnObj.GetComponent<tk2dButton>().viewCamera;

                theTutorialClone.GetComponent<tutorialPfb>().updateTotalGemEvent += UpdateAllShowGemObjs;

                theTutorialClone.GetComponent<tutorialPfb>().InitOneTutorial(tutorialData.TutorialType.ToTapGemLiBaoBtnWhenPassBigLv3, theviewCamera, tutorialFramePos, hidePos);
                playerFlagObj.transform.localPosition = new Vector3(playerFlagObj.transform.localPosition.x, playerFlagObj.transform.localPosition.y, -16);
            }
            else if (btnsArr[3] != null && IsWaitToShowTutorialForToTapBigLv4Btn())
            {
                var theTutorialClone = Instantiate(Resources.Load("tutorialPfb")) as GameObject;
                theTutorialClone.transform.parent = btnsArr[3].transform.parent;
                btnsArr[3].transform.position = new Vector3(btnsArr[3].transform.position.x, btnsArr[3].transform.position.y, shopBtnObj.transform.position.z - 5);
                theTutorialClone.transform.localPosition = new Vector3(btnsArr[3].transform.localPosition.x, btnsArr[3].transform.localPosition.y, btnsArr[3].transform.localPosition.z + 1);
                Vector3 hidePos = Vector3.zero;
                Vector3 tutorialFramePos = btnsArr[3].transform.position + new Vector3(0, 0, -5);
                Camera theviewCamera = shopBtnObj.GetComponent<tk2dButton>().viewCamera;

                theTutorialClone.GetComponent<tutorialPfb>().updateTotalGemEvent += UpdateAllShowGemObjs;

                theTutorialClone.GetComponent<tutorialPfb>().InitOneTutorial(tutorialData.TutorialType.ToTapBigLv4Btn, theviewCamera, hidePos, tutorialFramePos);
                playerFlagObj.transform.localPosition = new Vector3(playerFlagObj.transform.localPosition.x, playerFlagObj.transform.localPosition.y, -16);
            }
            else if (hasPassedBigLvNums == 11 && !tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapActivityBtnWhenPassBigLv10) && activityBtnObj != null && activityBtnObj.activeSelf)
            {
                var theTutorialClone = Instantiate(Resources.Load("tutorialPfb")) as GameObject;
                theTutorialClone.transform.parent = activityBtnObj.transform.parent;
                activityBtnObj.transform.position = new Vector3(activityBtnObj.transform.position.x, activityBtnObj.transform.position.y, activityBtnObj.transform.position.z - 10);
                theTutorialClone.transform.localPosition = new Vector3(activityBtnObj.transform.localPosition.x,
                    activityBtnObj.transform.localPosition.y, activityBtnObj.transform.localPosition.z + 1);
                Vector3 tutorialFramePos = new Vector3(anchorTopObj.transform.position.x, activityBtnObj.transform.position.y - 200, 0);
                Vector3 hidePos = activityBtnObj.transform.position + new Vector3(0, 0, -2);
                Camera theviewCamera = shopBtnObj.GetComponent<tk2dButton>().viewCamera;

                theTutorialClone.GetComponent<tutorialPfb>().updateTotalGemEvent += UpdateAllShowGemObjs;

                theTutorialClone.GetComponent<tutorialPfb>().InitOneTutorial(tutorialData.TutorialType.ToTapActivityBtnWhenPassBigLv10, theviewCamera, tutorialFramePos, hidePos);
                playerFlagObj.transform.localPosition = new Vector3(playerFlagObj.transform.localPosition.x, playerFlagObj.transform.localPosition.y, -16);
            }
            else if (hasPassedBigLvNums == 5 && !tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapMysteryBoxBtnWhenPassBigLv20) && mjBoxBtn != null)
            {
                // The mystery-box, bag and additive-level branches first force their button
                // visible, so the tutorial can be drawn around it even if layout had hidden it.
                if (!mjBoxBtn.activeSelf)
                    mjBoxBtn.SetActive(true);

                var theTutorialClone = Instantiate(Resources.Load("tutorialPfb")) as GameObject;
                theTutorialClone.transform.parent = mjBoxBtn.transform;
                mjBoxBtn.transform.position = new Vector3(mjBoxBtn.transform.position.x, mjBoxBtn.transform.position.y, mjBoxBtn.transform.position.z - 10);
                // Its tap handler raises targetScale back to 1.1 when this tutorial closes.
                mjBoxBtn.GetComponent<tk2dButton>().targetScale = 1f;
                theTutorialClone.transform.position = new Vector3(anchorTopObj.transform.position.x, mjBoxBtn.transform.position.y, mjBoxBtn.transform.position.z + 1);
                Vector3 tutorialFramePos = new Vector3(anchorTopObj.transform.position.x, mjBoxBtn.transform.position.y - 200, 0);
                Vector3 hidePos = mjBoxBtn.transform.position + new Vector3(0, 0, -2);
                Camera theviewCamera = shopBtnObj.GetComponent<tk2dButton>().viewCamera;

                theTutorialClone.GetComponent<tutorialPfb>().updateTotalGemEvent += UpdateAllShowGemObjs;

                theTutorialClone.GetComponent<tutorialPfb>().InitOneTutorial(tutorialData.TutorialType.ToTapMysteryBoxBtnWhenPassBigLv20, theviewCamera, tutorialFramePos, hidePos);
                playerFlagObj.transform.localPosition = new Vector3(playerFlagObj.transform.localPosition.x, playerFlagObj.transform.localPosition.y, -16);
            }
            else if (hasPassedBigLvNums == 23 && !tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapBeiBaoBtnForExchangePiecePropWhenPassBigLv22) && beiBaoBtnObj != null)
            {
                if (!beiBaoBtnObj.activeSelf)
                    beiBaoBtnObj.SetActive(true);

                var theTutorialClone = Instantiate(Resources.Load("tutorialPfb")) as GameObject;
                theTutorialClone.transform.parent = beiBaoBtnObj.transform.parent;
                beiBaoBtnObj.transform.position = new Vector3(beiBaoBtnObj.transform.position.x, beiBaoBtnObj.transform.position.y, beiBaoBtnObj.transform.position.z - 10);
                theTutorialClone.transform.localPosition = new Vector3(beiBaoBtnObj.transform.localPosition.x, beiBaoBtnObj.transform.localPosition.y, beiBaoBtnObj.transform.localPosition.z + 1);
                Vector3 tutorialFramePos = new Vector3(anchorTopObj.transform.position.x, beiBaoBtnObj.transform.position.y + 200, 0);
                Vector3 hidePos = beiBaoBtnObj.transform.position + new Vector3(0, 0, -2);
                Camera theviewCamera = shopBtnObj.GetComponent<tk2dButton>().viewCamera;

                theTutorialClone.GetComponent<tutorialPfb>().updateTotalGemEvent += UpdateAllShowGemObjs;

                theTutorialClone.GetComponent<tutorialPfb>().InitOneTutorial(tutorialData.TutorialType.ToTapBeiBaoBtnForExchangePiecePropWhenPassBigLv22, theviewCamera, tutorialFramePos, hidePos);
                playerFlagObj.transform.localPosition = new Vector3(playerFlagObj.transform.localPosition.x, playerFlagObj.transform.localPosition.y, -16);
            }
            else if (hasPassedBigLvNums == 14 && !tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToShowAppearAdditiveLvBtnWhenPassBigLv13) && firstAppearAdditiveLvBtnObj != null)
            {
                if (!firstAppearAdditiveLvBtnObj.activeSelf)
                    firstAppearAdditiveLvBtnObj.SetActive(true);

                var theTutorialClone = Instantiate(Resources.Load("tutorialPfb")) as GameObject;
                theTutorialClone.transform.parent = firstAppearAdditiveLvBtnObj.transform.parent;
                firstAppearAdditiveLvBtnObj.transform.position = new Vector3(firstAppearAdditiveLvBtnObj.transform.position.x, firstAppearAdditiveLvBtnObj.transform.position.y, firstAppearAdditiveLvBtnObj.transform.position.z - 20);
                theTutorialClone.transform.position = new Vector3(anchorTopObj.transform.position.x, firstAppearAdditiveLvBtnObj.transform.position.y, firstAppearAdditiveLvBtnObj.transform.position.z + 1);
                Vector3 tutorialFramePos = new Vector3(anchorTopObj.transform.position.x, firstAppearAdditiveLvBtnObj.transform.position.y + 200, 0);
                Vector3 hidePos = firstAppearAdditiveLvBtnObj.transform.position + new Vector3(0, 0, -5);
                Camera theviewCamera = shopBtnObj.GetComponent<tk2dButton>().viewCamera;

                theTutorialClone.GetComponent<tutorialPfb>().updateTotalGemEvent += UpdateAllShowGemObjs;

                theTutorialClone.GetComponent<tutorialPfb>().InitOneTutorial(tutorialData.TutorialType.ToShowAppearAdditiveLvBtnWhenPassBigLv13, theviewCamera, tutorialFramePos, hidePos);
            }
			else if(hasPassedBigLvNums == 21 && !PlayerPrefs.HasKey("tutorialcsf_staritembag"))
			{
				PlayerPrefs.SetInt("tutorialcsf_staritembag", 1);
                currBigLvState = GameDate.BigLvShowState.buyLimitTimePropLiBaoMenu;
                GameDate.SetCurrBigLvShowState(currBigLvState);
				StarItemBagMenu.StartStarItemBagMenu(delegate()
				{   //显示关卡		               
		            SetBigLvSceneStateNormal();
		        });
			}
        }
    }


    /// <summary>
    /// Plays the c_radishS1 clip by calling PlaySoundOfUnlockOnePc with type 3.
    /// </summary>
    private void ToPlaySoundOfUnlockNewPlayer()
    {
        PlaySoundOfUnlockOnePc(3);
    }

    /// <summary>
    /// Looks the overlay up by its object name and closes it only while a tutorial is flagged as
    /// showing.
    /// </summary>
    private void CloseTutorialForUnlockNewPlayer()
    {
        if (tutorialPfb.isShowingTutorial && GameObject.Find("tutorialPfbForUnlockNewPlayer") != null)
        {
            var theTutorialClone = GameObject.Find("tutorialPfbForUnlockNewPlayer");
            theTutorialClone.GetComponent<tutorialPfb>().CloseTutorial();
        }
    }

    /// <summary>
    /// Deletes every PlayerPrefs key, which wipes all progress and settings stored there.
    /// </summary>
    private void TempDeleteBtnPress()
    {
        CloseTutorialForCanClose();

        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Marks seven vegetable map types unlocked. It completes three level achievements by setting
    /// each current count to the count needed, then setting its complete sign.
    /// </summary>
    private void TempUnlockPcBtnPress()
    {
        CloseTutorialForCanClose();

        GameDate.SetIsOnePcUnlock(LevelMapType.Luobo);
        GameDate.SetIsOnePcUnlock(LevelMapType.Mogu);
        GameDate.SetIsOnePcUnlock(LevelMapType.Qiezi);
        GameDate.SetIsOnePcUnlock(LevelMapType.Lajiao);

        GameDate.SetOneAchiCurrNum(GameDate.AchievementIdName.CompleteLv20, GameDate.GetOneAchiCompleteNeedNum(GameDate.GetOneAchiIdByEnumName(GameDate.AchievementIdName.CompleteLv20)));
        GameDate.SetOneAchiCurrNum(GameDate.AchievementIdName.CompleteLv40, GameDate.GetOneAchiCompleteNeedNum(GameDate.GetOneAchiIdByEnumName(GameDate.AchievementIdName.CompleteLv40)));
        GameDate.SetOneAchiCurrNum(GameDate.AchievementIdName.CompleteLv60, GameDate.GetOneAchiCompleteNeedNum(GameDate.GetOneAchiIdByEnumName(GameDate.AchievementIdName.CompleteLv60)));
        GameDate.SetOneAchiCompleteSign(GameDate.GetOneAchiIdByEnumName(GameDate.AchievementIdName.CompleteLv20));
        GameDate.SetOneAchiCompleteSign(GameDate.GetOneAchiIdByEnumName(GameDate.AchievementIdName.CompleteLv40));
        GameDate.SetOneAchiCompleteSign(GameDate.GetOneAchiIdByEnumName(GameDate.AchievementIdName.CompleteLv60));
        
        GameDate.SetIsOnePcUnlock(LevelMapType.Wandou);
        GameDate.SetIsOnePcUnlock(LevelMapType.Tudou);
        GameDate.SetIsOnePcUnlock(LevelMapType.Yangcong);
    }

    /// <summary>
    /// Jumps progress to the end: every stage counts as passed, power is full, gems are set to
    /// their cap and all tutorials are finished. It then destroys the existing level buttons and
    /// rebuilds the map through InitBigSelectScene.
    /// </summary>
    private void FullPowerBtnPress()
    {
        CloseTutorialForCanClose();

        // Writes the passed-level count straight into PlayerPrefs, under the key
        // hasPassedBigLvNums_dx.
        PlayerPrefs.SetInt("hasPassedBigLvNums_dx", LevelMapData.Instance.GetStageCount());

        GameDate.SetNextWaitToPassLevelIndex(LevelMapData.Instance.GetStageCount());

        GameDate.SetCurrPower(GameDate.MaxPower);

        BagControls.setBagData(PropBaseDataClass.PropID.gemStone, PropBaseDataClass.Instance.getPropData(0)._limitOwn);

        tutorialData.SetAllTutorialFinishForTest();

        for (int ii = 0; ii < LevelMapData.Instance.GetStageCount(); ii++)
        {
            Destroy(btnsArr[ii]);
            btnsArr[ii] = null;
        }

        ShowTotalGemNumInBigLvScene();

        InitBigSelectScene();
    }

    /// <summary>
    /// Setup order matters. The loading background covers the screen and the service object is
    /// found or created. Flags are reset before InitSelf builds the screens, and hasInitSelf opens
    /// Update and the handlers only after everything is wired.
    /// </summary>
    void Start()
    {
        // Only one touch is registered at a time, so two simultaneous taps cannot trigger two menu
        // transitions.
        Input.multiTouchEnabled = false;

        hasInitSelf = false;
        bgObj_showWhenLoading.SetActive(true);

		CrossSceneBGM.instance.InitBGM();

        announcementBtnObj.SetActive(false);
        growTaskBtnObj.SetActive(false);

        isFirstTimeLaunchAppForUpdatWebVersionFromService = CheckIsCreateServiceObj();
        // First launch: activity info stays pending until TActivityManager reports in, and the
        // title screen is forced. Both paths set state 1, so Update starts the downloads on its
        // first active frame.
        if (isFirstTimeLaunchAppForUpdatWebVersionFromService == true)
        {
            this.hasDownloadInfoSign_activity = false;

            this.isNetVersionCheckOver = true;

            isStartCreateMapSceneState = 1;

            currSceneIndex = GameDate.SceneName.Main;
        }
        else
        {
            // On a later load the activity info counts as present, and the scene saved through
            // GameDate is restored.
            this.hasDownloadInfoSign_activity = true;

            this.isNetVersionCheckOver = true;

            isStartCreateMapSceneState = 1;

            currSceneIndex = GameDate.GetCurrentSceneIndex();
        }

        hasInitAllRedPointSigns = false;
        this.hasDownloadInfoSign_loginDayNum_loginAwardActivity = false;
        hasDownloadInfoSign_mail = false;

        hasAskMsgForAllAcitivitySign = false;
        hasAskMsgForAnnounceSign = false;
        hasDownloadInfoSign_announcement = false;

        InitSelf();

        bgObj_showWhenLoading.SetActive(false);

        hasInitSelf = true;
    }

    private void waitForNetVersionCheck()
    {
        if (isStartCreateMapSceneState == 0)
        {
        }
    }

    /// <summary>
    /// Builds the screens. It requests a UUID if the version check succeeded and one is needed,
    /// sizes btnsArr and loads the saved scene and map state. It subscribes every child menu's
    /// events to the handlers here. Then it restores the saved screen and map sub-state. These
    /// subscriptions happen once per Start; nothing here removes them.
    /// </summary>
    private void InitSelf()
    {
        if (TVersion.NetSuccess && TUuid.Check())
        {
            TUuid.NetUUID();
        }

        myTrans = transform;

        btnsArr = new GameObject[LevelMapData.Instance.GetStageCount()];

        lastSceneIndex = GameDate.GetLastSceneIndex();
        currBigLvState = GameDate.GetCurrBigLvShowState();

        // The register dock reports back three ways: closing into the map continues through
        // ToNextBtnPress, closing with its button returns the map to Normal, and gem or prop
        // changes refresh the displayed counts.
        registDockObj.GetComponent<registDock>().closeRegistMenuToShowBigLvSceneEvent += ToNextBtnPress;
        registDockObj.GetComponent<registDock>().closeRegistMenuBtnEvent += SetBigLvSceneStateNormal;
        registDockObj.GetComponent<registDock>().updateTotalGemAndPropsEvent += UpdateAllShowGemObjs;

        oreAndTreasureMenuObj.GetComponent<OreAndTreasueMenu>().setBigLvStateNormalEvent += SetBigLvSceneStateNormal;
        oreAndTreasureMenuObj.GetComponent<OreAndTreasueMenu>().setBigLvStateShopEvent += SetBigLvSceneStateShowShopAddIapPage;
        oreAndTreasureMenuObj.GetComponent<OreAndTreasueMenu>().setBigLvStateGetOreEvent += SetBigLvSceneStateGetOre;
        oreAndTreasureMenuObj.GetComponent<OreAndTreasueMenu>().setBigLvStateGetTreasureEvent += SetBigLvSceneStateGetTreasure;

        oreAndTreasureMenuObj.GetComponent<OreAndTreasueMenu>().updateTotalGemEvent += UpdateAllShowGemObjs;
        oreAndTreasureMenuObj.GetComponent<OreAndTreasueMenu>().closeChildMenuPlaySoundEvent += PlaySoundOfCancelS;
        oreAndTreasureMenuObj.GetComponent<OreAndTreasueMenu>().showChildMenuPlaySoundEvent += PlaySoundOfWindowS;

        // The ore and treasure data is initialised once here, before any of its menus can be
        // opened from the map.
        oreAndTreasureMenuObj.GetComponent<OreAndTreasueControl>().InitOreAndTreasure();

        gameReadySceneObj.GetComponent<gameReadyScene>().closGameReadyMenuBtnEvent += FromGameReadyToBigLvSceneStateNormal;
        gameReadySceneObj.GetComponent<gameReadyScene>().closeGameReadyMenuToShopEvent += SetGameReadySceneStateToBigLvShowShop;
        gameReadySceneObj.GetComponent<gameReadyScene>().closeGameReadyMenuToPcUpgradeEvent += SetGameReadySceneStateToBigLvShowPcUpgrade;
        gameReadySceneObj.GetComponent<gameReadyScene>().showAddPowerMenuEvent += FromGameReadyToBigLvSceneStateAddPower;
        gameReadySceneObj.GetComponent<gameReadyScene>().gameStartBtnEvent += ToNextBtnPress;
        gameReadySceneObj.GetComponent<gameReadyScene>().closeChildMenuPlaySoundEvent += PlaySoundOfCancelS;
        gameReadySceneObj.GetComponent<gameReadyScene>().openChildMenuPlaySoundEvent += PlaySoundOfWindowS;
        gameReadySceneObj.GetComponent<gameReadyScene>().updateTotalGemEvent += UpdateAllShowGemObjs;

        // Closing the shop is treated like the device back key, which takes the player from the
        // shop to the map.
        shopSceneObj_android.GetComponent<shopMenu>().closeMenuPlaySoundEvent += BackBtnPressOnDevice;
        shopSceneObj_android.GetComponent<shopMenu>().updateTotalGemEvent += UpdateAllShowGemObjs;
        shopSceneObj_android.GetComponent<shopMenu>().playWindowSoundEvent += PlaySoundOfWindowS;
        shopSceneObj_android.GetComponent<shopMenu>().playCancelSoundEvent += PlaySoundOfCancelS;
        shopSceneObj_android.GetComponent<shopMenu>().closeShopToTurnTableSceneEvent += SetShopSceneToTurnTableScene;

        achiMenuObj.GetComponent<achiListMenu>().closeAchiListMenuEvent += SetBigLvSceneStateNormal;

        achiCompleteCheckObj.GetComponent<achiCheckObj>().closePopupAchiCompleteMenuEvent += PlaySoundOfCancelS;
        achiCompleteCheckObj.GetComponent<achiCheckObj>().updateTotalGemAndPropsEvent += UpdateAllShowGemObjs;

        pcUpMenuObj.GetComponent<pcUpgradeMenu_new>().closePcUpgradeMenuEvent += SetBigLvSceneStateNormal;
        pcUpMenuObj.GetComponent<pcUpgradeMenu_new>().closeChildMenuEvent += PlaySoundOfCancelS;
        pcUpMenuObj.GetComponent<pcUpgradeMenu_new>().updateTotalGemsEvent += UpdateAllShowGemObjs;
        pcUpMenuObj.GetComponent<pcUpgradeMenu_new>().GoToShopEvent += SetBigLvSceneStateShowShopAddIapPage;
        pcUpMenuObj.GetComponent<pcUpgradeMenu_new>().GoToGameReadyMenuEvent += SetBigLvSceneStateShowGameReadyMenu;
        pcUpMenuObj.GetComponent<pcUpgradeMenu_new>().playWindowSoundEvent += PlaySoundOfWindowS;

        if (mailMenuObj != null)
        {
            mailMenuObj.GetComponent<mailListMenu>().closeMailListMenuEvent += SetBigLvSceneStateNormal;
            mailMenuObj.GetComponent<mailListMenu>().closeMailListMenuToShopAddPowerPageEvent += SetBigLvSceneStateShowShopAddPowerPage;
            mailMenuObj.GetComponent<mailListMenu>().closeMailListMenuToShopAddIapPageEvent += SetBigLvSceneStateShowShopAddIapPage;
            mailMenuObj.GetComponent<mailListMenu>().GetMailListFinishedEvent += GetMailListOver;

            mailMenuObj.GetComponent<mailListMenu>().playCancelSoundEvent += PlaySoundOfCancelS;
            mailMenuObj.GetComponent<mailListMenu>().updateTotalGemEvent += UpdateAllShowGemObjs;
            mailMenuObj.GetComponent<mailListMenu>().playWindowSoundEvent += PlaySoundOfWindowS;
        }

        if (activitysMenuObj != null)
        {
            activitysMenuObj.GetComponent<activitysListMenuManager>().closeListMenuEvent += SetBigLvSceneStateNormal;
            activitysMenuObj.GetComponent<activitysListMenuManager>().playCancelSoundEvent += PlaySoundOfCancelS;
            activitysMenuObj.GetComponent<activitysListMenuManager>().updateTotalGemEvent += UpdateAllShowGemObjs;
            activitysMenuObj.GetComponent<activitysListMenuManager>().playWindowSoundEvent += PlaySoundOfWindowS;
            activitysMenuObj.GetComponent<activitysListMenuManager>().closeSelfMenuAndShowShopSceneEvent += SetBigLvSceneStateShowShopAddIapPage;
            activitysMenuObj.GetComponent<activitysListMenuManager>().sendMsgForGetOneDayLoginAwardEvent += this.AskGetOneDayLoginAwardActivityAward;
        }

        bool isAutoCheckShowGetRewardMenu = false;

        // Game is included, so returning from a level through JumpToGame, which saves Game as the
        // current scene, lands on the map.
        if (currSceneIndex == GameDate.SceneName.BigLv || currSceneIndex == GameDate.SceneName.Shop || currSceneIndex == GameDate.SceneName.GameReady || currSceneIndex == GameDate.SceneName.Game)
        {
            // ShowBigSelectScene overwrites currSceneIndex with BigLv, so the original value is
            // kept to restore Shop or GameReady afterwards.
            GameDate.SceneName originLastSceneIndexInGame = currSceneIndex;

            ShowBigSelectScene();
            HideMainMenuScene();

            if (originLastSceneIndexInGame == GameDate.SceneName.Shop || originLastSceneIndexInGame == GameDate.SceneName.GameReady)
            {
                currSceneIndex = originLastSceneIndexInGame;
            }

            // Restores the map sub-state that was saved. AddPowerMenu is left as it is. Ore and
            // treasure menus reset to Normal. Sign, setting, achievement, upgrade and lianXiKeFu
            // states reopen their menus, and anything else falls back to Normal.
            if (currBigLvState == GameDate.BigLvShowState.AddPowerMenu)
            {
                
            }
            else if (currBigLvState == GameDate.BigLvShowState.GetOreMenu || currBigLvState == GameDate.BigLvShowState.GetTreasureMenu)
            {
                currBigLvState = GameDate.BigLvShowState.Normal;
                GameDate.SetCurrBigLvShowState(currBigLvState);
                ReSetLastTimeForAd();
                isAutoCheckShowGetRewardMenu = true;
            }
            else if (currBigLvState == GameDate.BigLvShowState.SignMenu)
            {
                registDockObj.GetComponent<registDock>().CheckIsShowRegistMenuInBigLvScene();
            }
            else if (currBigLvState == GameDate.BigLvShowState.SettingMenu)
            {
                SettingBtnPress();
            }
            else if (currBigLvState == GameDate.BigLvShowState.PieceExchange)
            {
            }
            else if (currBigLvState == GameDate.BigLvShowState.Achievement)
            {
                InitAchievementMenu();
            }
            else if (currBigLvState == GameDate.BigLvShowState.PcUpgrade || GameDate.IsTryPlayLvByLockPcByLvNo(GameDate.bigLevelIndex))
            {
                currBigLvState = GameDate.BigLvShowState.PcUpgrade;
                GameDate.SetCurrBigLvShowState(currBigLvState);
                SetIsAllowDrag(false);
                InitPcUpgradeMenu();
            }
            else if (currBigLvState == GameDate.BigLvShowState.lianXiKeFu)
            {
                LianXiKeFuBtnPress();
            }
            else if (currBigLvState == GameDate.BigLvShowState.growTask)
            {
            }
            else
            {
                currBigLvState = GameDate.BigLvShowState.Normal;
                GameDate.SetCurrBigLvShowState(currBigLvState);
                ReSetLastTimeForAd();
                isAutoCheckShowGetRewardMenu = true;
            }

            // Decides which surface is finally visible: the ready screen over a partly hidden map,
            // the shop, or the bare map.
            if (currSceneIndex == GameDate.SceneName.GameReady)
            {
                ShowGameReadyScene();
                HideShopScene();
                HideBigMenuScene();
            }
            else if (currSceneIndex == GameDate.SceneName.Shop)
            {
                ShowShopScene();
                // With the shop open, the flag passed to SetIsAllowDrag below is false.
                isAutoCheckShowGetRewardMenu = false;
            }
            else
            {
                HideShopScene();
            }
        }
        else
        {
            HideBigMenuScene();
            HideShopScene();
            ShowMainMenuScene();
            isAutoCheckShowGetRewardMenu = true;
        }

        InitDraggingControl();
        InitDraggingControlAvoidBtns();

        SetIsAllowDrag(isAutoCheckShowGetRewardMenu);

        // Loads bag and prop counts from PlayerPrefs after the screens are built.
        BagControls.InitBagPropDataForPlayerPrefas();
    }

    /// <summary>
    /// One-shot handler that unsubscribes itself. It moves state 0 to 1 so Update starts the
    /// downloads, and marks the version check as over.
    /// </summary>
    private void CheckLoaclServiceVersionResponse()
    {
        TLoacleFileMananger.Response -= CheckLoaclServiceVersionResponse;

        if (this.isStartCreateMapSceneState == 0)
        {
            this.isStartCreateMapSceneState = 1;
        }

        this.isNetVersionCheckOver = true;
    }

    /// <summary>
    /// Issues the one-time service requests. On a first launch it waits for a successful version
    /// check and retries every 5 s until it has one. If TUuid.Check reports a UUID is still needed,
    /// it requests one and retries 5 s later. On later loads it returns if the network check
    /// failed, and no retry is scheduled.
    /// </summary>
    private void DownLoadServiceMsgs()
    {
        if (isFirstTimeLaunchAppForUpdatWebVersionFromService == true)
        {
            if (TVersion.NetSuccess && this.isNetVersionCheckOver)
            {
            }
            else
            {
                Invoke("DownLoadServiceMsgs", 5.0f);
                return;
            }

            if (TUuid.Check())
            {
                TUuid.NetUUID();
                Invoke("DownLoadServiceMsgs", 5.0f);
                return;
            }
        }
        else
        {
            if (TVersion.NetSuccess == false)
            {
                return;
            }
        }

        // From here on the requests go out once per component lifetime.
        if (isDownLoadServiceMsgDone == true)
            return;
        isDownLoadServiceMsgDone = true;

        // Asks whether activity 2's data was updated, with NeedClearActivityData handling the
        // answer. It then starts the mail list download, whose finish event reaches
        // GetMailListOver through InitSelf's subscription.
        TUpdateActivity.NetIsNeedUpdateActivity(2);
        TUpdateActivity.UpdateActivityResponse += this.NeedClearActivityData;

        mailMenuObj.GetComponent<mailListMenu>().InitTMailManagerResponse();
        mailMenuObj.GetComponent<mailListMenu>().AskServiceToGetMailList();
    }

    /// <summary>
    /// One-shot handler. When activity 2 reports state 1, it sets GameDate.isNeedClearAcitve01,
    /// which GetAllActivityInfosOver consumes to reset that activity's local counters.
    /// </summary>
    private void NeedClearActivityData(int aid, int astate)
    {
        TUpdateActivity.UpdateActivityResponse -= this.NeedClearActivityData;

        if (aid == 2 && astate == 1)
        {
            Debug.LogWarning("从服务器这边确认蔬菜奇缘活动数据已更新，需要清除本地计算数据");

            GameDate.isNeedClearAcitve01 = true;
        }
    }

    /// <summary>
    /// Marks the mail list as downloaded. Update's chain and MailBtnPress both wait for this flag.
    /// </summary>
    private void GetMailListOver()
    {
        hasDownloadInfoSign_mail = true;
    }

    /// <summary>
    /// Finds or creates the persistent service object by name and reports which happened. The
    /// activity-finished handler is subscribed before Instantiate, so it is in place even if the
    /// prefab's own startup raises the event immediately. The created object gets the exact name
    /// that later Find calls use.
    /// </summary>
    private bool CheckIsCreateServiceObj()
    {
        if (GameObject.Find("Control1stMainMenu") == null)
        {
            TActivityManager.InitFinishResponse += GetAllActivityInfosOver;   
            serviceObj = Instantiate(Resources.Load("Control1stMainMenu")) as GameObject;
            serviceObj.name = "Control1stMainMenu";
            serviceObj.transform.name = "Control1stMainMenu";
            serviceObj.transform.parent = null;
            serviceObj.transform.localPosition = Vector3.zero;

            return true;
        }
        else
        {
            serviceObj = GameObject.Find("Control1stMainMenu");

            return false;
        }
    }

    /// <summary>
    /// Find-or-create by name, so repeated calls reuse one activity manager parented under
    /// serviceObj. It relies on serviceObj having been set by CheckIsCreateServiceObj in Start.
    /// </summary>
    private void CreateTActivityManagerAndAskList()
    {
        if (GameObject.Find("TActivityManagerPfb") == null)
        {
            tActivityManagerObj = Instantiate(Resources.Load("TActivityManagerPfb")) as GameObject;
            tActivityManagerObj.name = "TActivityManagerPfb";
            tActivityManagerObj.transform.name = "TActivityManagerPfb";
            tActivityManagerObj.transform.parent = serviceObj.transform;
            tActivityManagerObj.transform.localPosition = Vector3.zero;
        }
        else
        {
            tActivityManagerObj = GameObject.Find("TActivityManagerPfb");
        }
    }

    private void AskAnnouncement()
    {
    }

    private void GetResponseForAnnounce()
    {
    }

    /// <summary>
    /// Service data counts as complete when the announcement is in, or when both mail and activity
    /// are in. Example: mail true, activity false and no announcement give false.
    /// </summary>
    bool HasDownLoadAllServiceMsg()
    {
        bool isAllDownloadDone = false;
        if (hasDownloadInfoSign_announcement == true || (
            hasDownloadInfoSign_mail == true && hasDownloadInfoSign_activity == true))
        {
            isAllDownloadDone = true;
        }
        return isAllDownloadDone;
    }

    /// <summary>
    /// Runs when TActivityManager finishes loading. If activity 2 reported an update, it resets
    /// activity 01's local data: free tries back to the maximum, today stored, exchange signs
    /// cleared, the daily-mission start date saved and fake coins reset. It then unsubscribes and
    /// marks activity info as present.
    /// </summary>
    private void GetAllActivityInfosOver()
    {
        if (GameDate.isNeedClearAcitve01 == true)
        {
            GameDate.SetActive01Times(GameDate.MaxFreeTimesForActive01);

            GameDate.StoreTodayForPlayDayForActive01();

            GameDate.ResetAllRewardExchangeHasTakenSignForActive01();

            DailyMissionActivity tActive01 = TActivityManager.Instance.GetDailyMissionActivity();

            GameDate.StoreCurrOpenTimeForActive01(tActive01.STime._year, tActive01.STime._month, tActive01.STime._day);

            GameDate.ResetTotalFakeCoins01();

            GameDate.ResetFakeCoin01ForOnce();

            GameDate.isNeedClearAcitve01 = false;

            Debug.LogWarning("已经清除活动的本地计算数据");
        }

        TActivityManager.InitFinishResponse -= GetAllActivityInfosOver;

        ToShowActivitysBtn();
        
    }

    /// <summary>
    /// Marks activity info as downloaded and refreshes the activity button for the current scene.
    /// </summary>
    private void ToShowActivitysBtn()
    {
        this.hasDownloadInfoSign_activity = true;

        CheckIsShowActivityBtn();
    }

    /// <summary>
    /// Subscribes before sending and clears the login-days flag, so ActivityBtnPress blocks the
    /// activity list until GetLoginAwardUserLoginStateOk answers.
    /// </summary>
    private void AskLoginDaysForLoginAwardActivity()
    {
        TLoginAward.LoginResponse += GetLoginAwardUserLoginStateOk;

        this.hasDownloadInfoSign_loginDayNum_loginAwardActivity = false;
        TLoginAward.NetLoginUser();
    }

    /// <summary>
    /// One-shot: it unsubscribes itself, so a later request must subscribe again.
    /// </summary>
    private void GetLoginAwardUserLoginStateOk()
    {
        TLoginAward.LoginResponse -= GetLoginAwardUserLoginStateOk;

        this.hasDownloadInfoSign_loginDayNum_loginAwardActivity = true;
    }

    /// <summary>
    /// Called by the activity menu to claim one day's login award. Both the reply and the
    /// no-network handler are subscribed, and whichever fires first removes both. Each request
    /// therefore yields exactly one state change, to 2 or 3, for Update to deliver.
    /// </summary>
    private void AskGetOneDayLoginAwardActivityAward(string oneDayAwardId)
    {
        this.WaitStateForResponseForGetOneDayLoginAward = 1;

        TLoginAward.Response += GetResponseForNetAward;
        TLoginAward.GetRewardErrorWithNoNetResponse += GetRewardResponseForNetError;

        TLoginAward.NetAward(oneDayAwardId);
    }

    /// <summary>
    /// Stores the reply and sets state 2. The activity menu is told on the next Update rather than
    /// from inside the callback.
    /// </summary>
    private void GetResponseForNetAward(int state, string awardID)
    {
        TLoginAward.Response -= GetResponseForNetAward;
        TLoginAward.GetRewardErrorWithNoNetResponse -= GetRewardResponseForNetError;

        this.loginAwardActivityResponseState = state;
        this.loginAwardActivityResponseAwardId = awardID;

        this.WaitStateForResponseForGetOneDayLoginAward = 2;
    }

    /// <summary>
    /// Sets state 3, so Update shows the menu's network-error response.
    /// </summary>
    private void GetRewardResponseForNetError()
    {
        TLoginAward.Response -= GetResponseForNetAward;
        TLoginAward.GetRewardErrorWithNoNetResponse -= GetRewardResponseForNetError;

        this.WaitStateForResponseForGetOneDayLoginAward = 3;
    }

    private void InitDraggingControl()
    {

    }

    private void InitDraggingControlAvoidBtns()
    {

    }

    private void SetIsAllowDrag(bool isAllowDrag)
    {

    }

    /// <summary>
    /// Each rect getter returns a Vector4 built from the button's world position plus fixed
    /// offsets, with z and w as sizes. For the power button the rect is 56 by 56, with x 148 units
    /// left of the button and y 28 above it.
    /// </summary>
    Vector4 GetPowerBtnRect()
    {
        Vector4 btnRect = new Vector4(
            addPowerBtnObj.transform.position.x - 148f,
            addPowerBtnObj.transform.position.y + 28f,
            56f,
            56f);

        return btnRect;
    }

    Vector4 GetAddGemBtnRect()
    {
        Vector4 btnRect = new Vector4(
            addGemBtnObj.transform.position.x - 148f,
            addGemBtnObj.transform.position.y + 25f,
            56f,
            56f);

        return btnRect;
    }

    /// <summary>
    /// Mirror of the gem rect on the other side: the x offset is 148 to the right instead of the
    /// left.
    /// </summary>
    Vector4 GetAddNutrientBtnRect()
    {
        Vector4 btnRect = new Vector4(
            addNutrientBtnObj.transform.position.x + 148f,
            addNutrientBtnObj.transform.position.y + 26f,
            56f,
            56f);

        return btnRect;
    }

    Vector4 GetSignBtnRect()
    {
        Vector4 btnRect = new Vector4(
            regisBtnObjInBigLvScene.transform.position.x - 43f,
            regisBtnObjInBigLvScene.transform.position.y + 49.5f,
            86f,
            99f);

        return btnRect;
    }

    /// <summary>
    /// Here the x and y offsets are half the sizes: a 67 by 90 rect gives x - 33.5 and y + 45,
    /// centring the size on the button.
    /// </summary>
    Vector4 GetSettingBtnRect()
    {
        Vector4 btnRect = new Vector4(
            settingBtnObj.transform.position.x - 33.5f,
            settingBtnObj.transform.position.y + 45f,
            67f,
            90f);

        return btnRect;
    }

    Vector4 GetAchieveBtnRect()
    {
        Vector4 btnRect = new Vector4(
            achiBtnObj.transform.position.x - 38.5f,
            achiBtnObj.transform.position.y + 48f,
            77f,
            96f);

        return btnRect;
    }

    /// <summary>
    /// The 118 by 118 square getters follow the same half-size pattern, with x - 59 and y + 59.
    /// </summary>
    Vector4 GetPcBtnRect()
    {
        Vector4 btnRect = new Vector4(
            pcUpgradeBtnObj.transform.position.x - 59f,
            pcUpgradeBtnObj.transform.position.y + 59f,
            118f, 118f);

        return btnRect;
    }

    Vector4 GetShopBtnRect()
    {
        Vector4 btnRect = new Vector4(
            shopBtnObj.transform.position.x - 59f,
            shopBtnObj.transform.position.y + 59f,
            118f, 118f);

        return btnRect;
    }

    Vector4 GetAnnouncementBtnRect()
    {
        Vector4 btnRect = new Vector4(
            announcementBtnObj.transform.position.x - 47f,
            announcementBtnObj.transform.position.y + 55f,
            94f, 110f);

        return btnRect;
    }

    Vector4 GetGrowTaskBtnRect()
    {
        Vector4 btnRect = new Vector4(
            growTaskBtnObj.transform.position.x - 59.5f,
            growTaskBtnObj.transform.position.y + 54f,
            119f, 108f);

        return btnRect;
    }

    Vector4 GetMailBtnRect()
    {
        Vector4 btnRect = new Vector4(
            mailBtnObj.transform.position.x - 59f,
            mailBtnObj.transform.position.y + 59f,
            118f, 118f);

        return btnRect;
    }

    Vector4 GetBeiBaoBtnRect()
    {
        Vector4 btnRect = new Vector4(
            beiBaoBtnObj.transform.position.x - 59f,
            beiBaoBtnObj.transform.position.y + 59f,
            118f, 118f);

        return btnRect;
    }

    Vector4 GetShowVideoAdBtnRect()
    {
        Vector4 btnRect = new Vector4(
            showVideoAdBtnObj.transform.position.x - 59f,
            showVideoAdBtnObj.transform.position.y + 60f,
            118f, 120f);

        return btnRect;
    }

    Vector4 GetMysteryShopBtnRect()
    {
        Vector4 btnRect = new Vector4(
            mysteryShopBtnObj.transform.position.x - 59f,
            mysteryShopBtnObj.transform.position.y + 59f,
            118f, 118f);

        return btnRect;
    }

    Vector4 GetTurnTableBtnRect()
    {
        Vector4 btnRect = new Vector4(
            turnTableBtnObj.transform.position.x - 59f,
            turnTableBtnObj.transform.position.y + 59f,
            118f, 118f);

        return btnRect;
    }

    Vector4 GetActivityBtnRect()
    {
        Vector4 btnRect = new Vector4(
            activityBtnObj.transform.position.x - 59f,
            activityBtnObj.transform.position.y + 59f,
            118f, 118f);

        return btnRect;
    }

    Vector4 GetDrawerBtnRect()
    {
        Vector4 btnRect = new Vector4(
            drawerBtnObj.transform.position.x - 40f,
            drawerBtnObj.transform.position.y + 36.5f,
            80f, 73f);

        return btnRect;
    }

    Vector4 GetLianXiKeFuBtnRect()
    {
        Vector4 btnRect = new Vector4(
            lianXiKeFuBtnObj.transform.position.x - 59f,
            lianXiKeFuBtnObj.transform.position.y + 59f,
            118f, 118f);

        return btnRect;
    }

    Vector4 GetTiYanLiBaoBtnRect()
    {
        Vector4 btnRect = new Vector4(
            tiYanBagOpenBtnObj.transform.position.x - 52.5f,
            tiYanBagOpenBtnObj.transform.position.y + 50f,
            105f,
            100f);

        return btnRect;
    }

    Vector4 GetPcTiYanLiBaoBtnRect()
    {
        Vector4 btnRect = new Vector4(
            pcTiYanLiBaoBtnObj.transform.position.x - 52.5f,
            pcTiYanLiBaoBtnObj.transform.position.y + 50f,
            105f,
            100f);

        return btnRect;
    }

    Vector4 GetDailyChallengeBtnRect()
    {
        Vector4 btnRect = new Vector4(
            0,
            0,
            0, 
            0);

        return btnRect;
    }

    Vector4 GetMJBoxBtnRect()
    {
        Vector4 btnRect = new Vector4(
            mjBoxBtn.transform.position.x - 59f,
            mjBoxBtn.transform.position.y + 59f,
            118f, 118f);

        return btnRect;
    }

    Vector4 GetBackToMainMenuBtnForIosRect()
    {
        Vector4 btnRect = Vector4.zero;

        btnRect = Vector4.zero;

        return btnRect;
    }

    /// <summary>
    /// Shows the title screen. The scene is saved as Main with Launch as the previous one, every
    /// map-only button is hidden and the cover animation starts. The title buttons stay hidden for
    /// 1.2 s, until ShowStartBtnAndChangeSpineAniForMainMenuScene reveals them.
    /// </summary>
    void ShowMainMenuScene()
    {
        currSceneIndex = GameDate.SceneName.Main;
        lastSceneIndex = GameDate.SceneName.Launch;
        GameDate.SetCurrentSceneIndex(currSceneIndex);
        GameDate.SetLastSceneIndex(lastSceneIndex);

        shopBtnObj.SetActive(false);
        lianXiKeFuBtnObj.SetActive(false);
        tiYanBagOpenBtnObj.SetActive(false);
        pcTiYanLiBaoBtnObj.SetActive(false);
        dailyBtn.SetActive(false);
        mjBoxBtn.SetActive(false);
        backToMainMenuBtnOnlyShowForIos.SetActive(false);
        drawerMenuObj.SetActive(false);
        pcUpgradeBtnObj.SetActive(false);
        growTaskBtnObj.SetActive(false);
        beiBaoBtnObj.SetActive(false);
        showVideoAdBtnObj.SetActive(false);
        mysteryShopBtnObj.SetActive(false);
        turnTableBtnObj.SetActive(false);
        activityBtnObj.SetActive(false);
        addPowerBtnObj.SetActive(false);
        addGemBtnObj.SetActive(false);
        addNutrientBtnObj.SetActive(false);
        gemGetBtn.SetActive(false);
        limitTimePropLiBaoBtn.SetActive(false);
        mainMenuSceneObj.SetActive(true);

        mainMenuCoverAndroid360.SetActive(true);
        startBtnObjInMainMenuScene.SetActive(false);
        settingBtnObjInMainMenuScene.SetActive(false);
        lianXiKeFuBtnObjInMainMenuScene.SetActive(false);
        vipBtnObjInMainMenuScene.SetActive(false);
        yiXinLabelObjInMainMenuScene.SetActive(false);
        moreBtnObjInMainMenuScene.SetActive(false);
        if (mainMenuCoverAndroid360 != null)
        {
            mainMenuCoverAndroid360.GetComponent<SpineAnimation>().Play("event1", true, false);
        }
        Invoke("ShowStartBtnAndChangeSpineAniForMainMenuScene", 1.2f);
    }

    /// <summary>
    /// Reveals the title buttons after the intro delay. Settings, contact and the label depend on
    /// CorSpecification reporting a non-NULL state for their function codes. The more-games and VIP
    /// buttons follow the platform interface. The spine then switches to looping event2.
    /// </summary>
    private void ShowStartBtnAndChangeSpineAniForMainMenuScene()
    {
        startBtnObjInMainMenuScene.SetActive(true);

        if (CorSpecification.Instance.GetCorObjectState(CorSpecification.FunctionCodeType.ABOUT) !=
            CorSpecification.CorType.NULL)
        {
            settingBtnObjInMainMenuScene.SetActive(true);
        }
        else
        {
            settingBtnObjInMainMenuScene.SetActive(false);
        }
        if (CorSpecification.Instance.GetCorObjectState(CorSpecification.FunctionCodeType.CONNECTUS) !=
            CorSpecification.CorType.NULL)
        {
            lianXiKeFuBtnObjInMainMenuScene.SetActive(true);
        }
        else
        {
            lianXiKeFuBtnObjInMainMenuScene.SetActive(false);
        }

        bool isMoreGame = PlatformInterface.getInstance().isMoreGame();
        moreBtnObjInMainMenuScene.SetActive(isMoreGame);

        if (PlatformInterface.getInstance().isRewardEnable()) {
            vipBtnObjInMainMenuScene.SetActive(true);
        }
        else
        {
            vipBtnObjInMainMenuScene.SetActive(false);
        }

        if (CorSpecification.Instance.GetCorObjectState(CorSpecification.FunctionCodeType.SLOGO) !=
            CorSpecification.CorType.NULL)
        {
            yiXinLabelObjInMainMenuScene.SetActive(true);
        }
        else
        {
            yiXinLabelObjInMainMenuScene.SetActive(false);
        }

        if (mainMenuSpineAniObj != null)
        {
            mainMenuSpineAniObj.GetComponent<SpineAnimation>().Play("event2", true, true);
        }
    }

    /// <summary>
    /// Records Main as the previous scene before hiding the title root, so HideMainMenuScene must
    /// follow the scene change rather than precede it.
    /// </summary>
    void HideMainMenuScene()
    {
        lastSceneIndex = GameDate.SceneName.Main;
        GameDate.SetLastSceneIndex(lastSceneIndex);

        mainMenuSceneObj.SetActive(false);
    }

    /// <summary>
    /// Start button on the title screen. Any open tutorial that can be closed is closed first. It
    /// then ignores taps before init, outside Main, or while an overlay is open. If the register
    /// dock opens its menu, the tap stops here; the dock's close event later resumes through
    /// ToNextBtnPress.
    /// </summary>
    void StartBtnPress()
    {
        CloseTutorialForCanClose();
        if (!hasInitSelf)
        {
            return;
        }

        if (currSceneIndex != GameDate.SceneName.Main || (QuitApp != null && QuitApp.activeSelf)
            || (settingMenuObj != null && settingMenuObj.activeSelf) ||
            vipInputRewardControl.isShowingVipInputRewardMenuSign
            || (registDock.instance != null && registDock.instance.GetIsShowingRegistMachineForRegist())
            || lianXiKeFuMenuObjInMainMenu.activeSelf
            )
        {
            return;
        }

        if (!registDockObj.GetComponent<registDock>().CheckIsShowRegistMenuInMainScene())
        {
            ToNextBtnPress();
        }
    }

    /// <summary>
    /// Before its tutorial is done, the upgrade button appears only when the next level is 3, that
    /// is with exactly 2 passed. Afterwards it is always shown.
    /// </summary>
    bool IsAllowShowPcUpgradeBtn()
    {
        bool isAllowShow = false;

        int passNums = GameDate.GetHasPassedBigLvNums() + 1;

        if (tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapPcUpgradeBtnInMapWhenGetEnoughYfAndPassBigLv3) == false)
        {
            if (passNums == 3)
            {
                isAllowShow = true;
            }
        }
        else
        {
            isAllowShow = true;
        }

        return isAllowShow;
    }

    /// <summary>
    /// Shown from 22 passed levels on, since 22 + 1 &gt; 22.
    /// </summary>
    bool IsAllowShowBeiBaoBtn()
    {
        bool isAllowShow = false;

        int passNums = GameDate.GetHasPassedBigLvNums() + 1;

        if (passNums > 22)
        {
            isAllowShow = true;
        }

        return isAllowShow;
    }

    /// <summary>
    /// From 3 passed levels on, StarGemBagMenu decides. At exactly 3 passed it is forced visible
    /// until the key tutorialcsf_stargembag1 exists, so the level-4 gem tutorial always finds its
    /// button.
    /// </summary>
    bool IsAllowShowGemGetBtn()
    {
        bool isAllowShow = false;

        int passNums = GameDate.GetHasPassedBigLvNums() + 1;

        if (passNums > 3)
        {
            isAllowShow = StarGemBagMenu.CanShowBtn();

            if (passNums == 4 && PlayerPrefs.HasKey("tutorialcsf_stargembag1") == false)
            {
                isAllowShow = true;
            }
        }

        return isAllowShow;
    }

    /// <summary>
    /// From 20 passed levels on, visibility follows StarItemBagMenu.CanShowBtn.
    /// </summary>
    bool IsAllowShowLimitTimePropLiBaoBtn()
    {
        bool isAllowShow = false;

        int passNums = GameDate.GetHasPassedBigLvNums() + 1;

        if (passNums > 20)
        {
            isAllowShow = IsAllowShowPropExchangeBtn();
        }

        return isAllowShow;
    }

    bool IsAllowShowPropExchangeBtn()
    {
        bool isAllowShow = StarItemBagMenu.CanShowBtn();

        return isAllowShow;
    }

    /// <summary>
    /// Lays out the map's buttons for the current progress. Optional buttons in the right column
    /// are stacked: the first shown one sits at offset (-70, -130) and each later shown one moves
    /// 130 pixels further down. Hidden buttons do not advance the index. Example: activity hidden,
    /// mystery shop shown and mystery box shown put them at (-70, -130) and (-70, -260).
    /// </summary>
    void CheckShowBtnsWhenShowBigSelectScene()
    {
        if (IsAllowShowPcUpgradeBtn())
        {
            pcUpgradeBtnObj.SetActive(true);
        }
        else
        {
            pcUpgradeBtnObj.SetActive(false);
        }
        bool isAllowShowPropExchangeBtn = IsAllowShowBeiBaoBtn();
        beiBaoBtnObj.SetActive(isAllowShowPropExchangeBtn);


        shopBtnObj.SetActive(true);
        bool isAllowShowGemGetBtn = IsAllowShowGemGetBtn();
        gemGetBtn.SetActive(isAllowShowGemGetBtn);
        if (IsAllowShowLimitTimePropLiBaoBtn())
        {
            // The limited-time bag moves right to x 180 when the gem button is also shown, and
            // sits at x 70 otherwise.
            float theAnchorXoffValue = isAllowShowGemGetBtn ? 180 : 70;

            limitTimePropLiBaoBtn.SetActive(true);
            limitTimePropLiBaoBtn.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(theAnchorXoffValue, -130);
        }
        else
        {
            limitTimePropLiBaoBtn.SetActive(false);
        }

        Vector2 theFirstAnchorOffV2 = new Vector2(-70, -130);
        float offsetForEveryOneBtn = -130;
        int btnIndexForOffset = 0;

        bool isShowVideoAdBtn = IsAllowShowVideoAdBtn();
        showVideoAdBtnObj.SetActive(isShowVideoAdBtn);
        // The video button is initialised and subscribed once, guarded by its own hasInit flag, so
        // repeated layouts do not add handlers.
        if (showVideoAdBtnObj.GetComponent<videoAdBtnControl>().hasInit == false)
        {
            showVideoAdBtnObj.GetComponent<videoAdBtnControl>().InitSelf(VideoAdBtnShowConditionEnumType.InMap);
            showVideoAdBtnObj.GetComponent<videoAdBtnControl>().ShowVideoAdBtnEvent += VideoAdBtnPress;
        }
        if (isShowVideoAdBtn)
        {
            showVideoAdBtnObj.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(theFirstAnchorOffV2.x, theFirstAnchorOffV2.y + offsetForEveryOneBtn * btnIndexForOffset);
            btnIndexForOffset++;
        }

        bool isShowActivityBtn = IsAllowShowActivityBtn();
        activityBtnObj.SetActive(isShowActivityBtn);
        if (isShowActivityBtn)
        {
            activityBtnObj.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(theFirstAnchorOffV2.x, theFirstAnchorOffV2.y + offsetForEveryOneBtn * btnIndexForOffset);
            btnIndexForOffset++;
        }

        bool isShowMystalShopBtn = CheckIsShowMystalShopBtn();
        mysteryShopBtnObj.SetActive(isShowMystalShopBtn);
        if (isShowMystalShopBtn)
        {
            mysteryShopBtnObj.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(theFirstAnchorOffV2.x, theFirstAnchorOffV2.y + offsetForEveryOneBtn * btnIndexForOffset);
            btnIndexForOffset++;
        }

        turnTableBtnObj.SetActive(false);

        bool isShowMjBoxBtn = CheckIsShowMjBoxBtn();
        mjBoxBtn.SetActive(isShowMjBoxBtn);
        if (isShowMjBoxBtn)
        {
            mjBoxBtn.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(theFirstAnchorOffV2.x, theFirstAnchorOffV2.y + offsetForEveryOneBtn * btnIndexForOffset);
            btnIndexForOffset++;
        }

        bool isShowDailyChallengeBtn = CheckIsShowDailyChallengeBtn();
        dailyBtn.SetActive(isShowDailyChallengeBtn);
        if (isShowDailyChallengeBtn)
        {
            if (isRefreshDailyRandomLevel(1)) 
            {
                int dailyStageNumber = LevelMapData.Instance.GetDailyStageCount() - 0;
                dailyRandomLevel = UnityEngine.Random.Range(-11, -11 - dailyStageNumber);
                while ((dailyRandomLevel == -14 && !TeachManage.IsLevelTeachComplete(40)) ||
                       (dailyRandomLevel == -12 && !TeachManage.IsLevelTeachComplete(27))) {
                    dailyRandomLevel = UnityEngine.Random.Range(-11, -11 - dailyStageNumber);
                }
                UnityEngine.PlayerPrefs.SetInt("dailyRandonLevel", dailyRandomLevel);
            }
            if (isRefreshDailyRandomLevel(0))
            {   //每日挑战未完成 显示
                isShowDailyChallengeBtn = true;
                dailyBtn.SetActive(isShowDailyChallengeBtn);
            }
            else
            {
                isShowDailyChallengeBtn = false;
                dailyBtn.SetActive(isShowDailyChallengeBtn);
            }
            if (UnityEngine.PlayerPrefs.GetInt("DailyLevelisCompleted", 0) == 0)
            {
                isShowDailyChallengeBtn = true;
                dailyBtn.SetActive(isShowDailyChallengeBtn);
            }
            else
            {
                if (isRefreshDailyRandomLevel(0))
                {
                    isShowDailyChallengeBtn = true;
                    dailyBtn.SetActive(isShowDailyChallengeBtn);
                }
                else
                {

                    isShowDailyChallengeBtn = false;
                    dailyBtn.SetActive(isShowDailyChallengeBtn);
                
                }
            }


           
        }
        if (isShowDailyChallengeBtn)
        {
            dailyBtn.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(theFirstAnchorOffV2.x, theFirstAnchorOffV2.y + offsetForEveryOneBtn * btnIndexForOffset);
            btnIndexForOffset++;
        }

        // The tiYan bag button needs the EXPERIENCE function enabled and the bag not yet bought.
        // The pcTiYan button appears only after that bag is bought, and only while Yangcong is
        // still locked.
        if (CorSpecification.Instance.GetCorObjectState(CorSpecification.FunctionCodeType.EXPERIENCE) != CorSpecification.CorType.NULL && GameDate.GetHasBuyTiYanBagSign() == false)
        {
            tiYanBagOpenBtnObj.SetActive(true);
        }
        else
        {
            tiYanBagOpenBtnObj.SetActive(false);
        }

        if (GameDate.GetIsOnePcUnlock(LevelMapType.Yangcong) ||
            GameDate.GetHasBuyTiYanBagSign() == false)
        {
            pcTiYanLiBaoBtnObj.SetActive(false);
        }
        else
        {
            pcTiYanLiBaoBtnObj.SetActive(true);
        }

        CheckIsShowMailBtn();
        regisBtnObjInBigLvScene.SetActive(true);
        achiBtnObj.SetActive(true);

        if (CorSpecification.Instance.GetCorObjectState(CorSpecification.FunctionCodeType.ABOUT) !=
            CorSpecification.CorType.NULL)
        {
            settingBtnObj.SetActive(true);
        }
        else
        {
            settingBtnObj.SetActive(false);
        }
        if (CorSpecification.Instance.GetCorObjectState(CorSpecification.FunctionCodeType.CONNECTUS) !=
            CorSpecification.CorType.NULL)
        {
            lianXiKeFuBtnObj.SetActive(true);
        }
        else
        {
            lianXiKeFuBtnObj.SetActive(false);
        }
        drawerMenuObj.SetActive(true);

        CheckIsShowAnnouncementBtn();
        backToMainMenuBtnOnlyShowForIos.SetActive(false);

        // Signals Update that buttons are in place, which enables the per-frame tutorial check.
        ResetBtnsPosOverWhenShowBigSelectScene = true;
    }

    /// <summary>
    /// Opens the star gem bag. If a tutorial pulled this button forward, its z goes back to the
    /// shop button's and the tutorial is closed. The map enters gemGetMenu, and the bag's callback
    /// returns it to Normal.
    /// </summary>
    void GemGetBtnPress()
    {
        CloseTutorialForCanClose();
        if (!hasInitSelf || isPlayerFlagMoving
            || randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            Debug.Log("now dragging.isallowTapBtn is false,not allow tap pcBtn!!!");
            return;
        }

        if (currSceneIndex != GameDate.SceneName.BigLv || currBigLvState != GameDate.BigLvShowState.Normal)
        {
            return;
        }

        if (tutorialPfb.isShowingTutorial && gemGetBtn != null)
        {
            if (gemGetBtn.transform.position.z != shopBtnObj.transform.position.z)
            {
                gemGetBtn.transform.position = new Vector3(gemGetBtn.transform.position.x, gemGetBtn.transform.position.y, shopBtnObj.transform.position.z);

                CloseTutorial();
            }
        }

        currBigLvState = GameDate.BigLvShowState.gemGetMenu;
        GameDate.SetCurrBigLvShowState(currBigLvState);
        SetIsAllowDrag(false);
        StarGemBagMenu.StartStarGemBagMenu(delegate ()
		{   //显示关卡		               
		    SetBigLvSceneStateNormal();
		});
    }

    /// <summary>
    /// Same pattern as the gem bag, for the limited-time item bag, without the tutorial restore.
    /// </summary>
    void limitTimePropLiBaoBtnPress()
    {
        CloseTutorialForCanClose();
        if (!hasInitSelf || isPlayerFlagMoving
            || randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            Debug.Log("now dragging.isallowTapBtn is false,not allow tap pcBtn!!!");
            return;
        }

        if (currSceneIndex != GameDate.SceneName.BigLv || currBigLvState != GameDate.BigLvShowState.Normal)
        {
            return;
        }

        currBigLvState = GameDate.BigLvShowState.buyLimitTimePropLiBaoMenu;
        GameDate.SetCurrBigLvShowState(currBigLvState);
        SetIsAllowDrag(false);
        StarItemBagMenu.StartStarItemBagMenu(delegate ()
		{   //显示关卡		               
		    SetBigLvSceneStateNormal();
		});
    }

    /// <summary>
    /// The announcement button simply mirrors whether the announcement download flag is set.
    /// </summary>
    void CheckIsShowAnnouncementBtn()
    {
        announcementBtnObj.SetActive(hasDownloadInfoSign_announcement);
    }

    /// <summary>
    /// Shows the mail button, but only while the map is the current scene.
    /// </summary>
    void CheckIsShowMailBtn()
    {
        if (currSceneIndex != GameDate.SceneName.BigLv)
            return;

        if (currSceneIndex == GameDate.SceneName.GameReady)
        {
            mailBtnObj.SetActive(true);
        }
        else
        {
            mailBtnObj.SetActive(true);
        }
    }

    /// <summary>
    /// True only with an activity manager, at least 10 passed levels and at least one of the four
    /// activities whose start and end times contain now.
    /// </summary>
    bool IsAllowShowActivityBtn()
    {
        if (tActivityManagerObj == null)
            return false;

        LoginAwardActivity tActive00 = tActivityManagerObj.GetComponent<TActivityManager>().GetLoginAwardActivity();
        DailyMissionActivity tActive01 = tActivityManagerObj.GetComponent<TActivityManager>().GetDailyMissionActivity();
        LimitPacketManager tActive03 = tActivityManagerObj.GetComponent<TActivityManager>().GetLimitPacketActivity();
        LimitShopMarketActivity tActive06 = tActivityManagerObj.GetComponent<TActivityManager>().GetLimitShopMarketActivity();

        bool isActive00Ok = GameDate.IsNowTimeInOpenTime(tActive00.STime, tActive00.ETime);
        bool isActive01Ok = GameDate.IsNowTimeInOpenTime(tActive01.STime, tActive01.ETime);
        bool isActive03Ok = GameDate.IsNowTimeInOpenTime(tActive03.STime, tActive03.ETime);
        bool isActive06Ok = GameDate.IsNowTimeInOpenTime(tActive06.STime, tActive06.ETime);
        
        if (GameDate.GetHasPassedBigLvNums() < 10)
            return false;

        if (!isActive00Ok && !isActive01Ok && !isActive03Ok && !isActive06Ok)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Button-setting version of the check above, used when activity data arrives. When the button
    /// becomes visible, a full layout runs 0.01 s later so the stacked column offsets account for
    /// it.
    /// </summary>
    void CheckIsShowActivityBtn()
    {
        if (activityBtnObj == null)
            return;

        if (currSceneIndex != GameDate.SceneName.BigLv)
            return;

        if (currSceneIndex == GameDate.SceneName.BigLv && tActivityManagerObj == null)
        {
            activityBtnObj.SetActive(false);
            return;
        }

        if (GameDate.GetHasPassedBigLvNums() < 10)
        {
            activityBtnObj.SetActive(false);
            return;
        }

        LoginAwardActivity tActive00 = tActivityManagerObj.GetComponent<TActivityManager>().GetLoginAwardActivity();
        DailyMissionActivity tActive01 = tActivityManagerObj.GetComponent<TActivityManager>().GetDailyMissionActivity();
        LimitPacketManager tActive03 = tActivityManagerObj.GetComponent<TActivityManager>().GetLimitPacketActivity();
        LimitShopMarketActivity tActive06 = tActivityManagerObj.GetComponent<TActivityManager>().GetLimitShopMarketActivity();

        bool isActive00Ok = GameDate.IsNowTimeInOpenTime(tActive00.STime, tActive00.ETime);
        bool isActive01Ok = GameDate.IsNowTimeInOpenTime(tActive01.STime, tActive01.ETime);
        bool isActive03Ok = GameDate.IsNowTimeInOpenTime(tActive03.STime, tActive03.ETime);
        bool isActive06Ok = GameDate.IsNowTimeInOpenTime(tActive06.STime, tActive06.ETime);

        if (!isActive00Ok && !isActive01Ok && !isActive03Ok && !isActive06Ok)
        {
            activityBtnObj.SetActive(false);
        }
        else
        {
            activityBtnObj.SetActive(true);

            Invoke("CheckShowBtnsWhenShowBigSelectScene", 0.01f);
        }
    }

    bool IsAllowShowVideoAdBtn()
    {
        bool isAllow = false;

        isAllow = false;

        return isAllow;
    }

    /// <summary>
    /// The mystery shop needs the activity manager, at least 10 passed levels and activity 07's
    /// open window containing now.
    /// </summary>
    bool CheckIsShowMystalShopBtn()
    {
        if (tActivityManagerObj == null)
            return false;

        SecretShopMarketActivity tActive07 = tActivityManagerObj.GetComponent<TActivityManager>().GetSecretShopActivity();

        bool isActive07Ok = GameDate.IsNowTimeInOpenTime(tActive07.STime, tActive07.ETime);

        if (GameDate.GetHasPassedBigLvNums() < 10)
            return false;

        if (!isActive07Ok)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The mystery-box button appears from 4 passed levels on.
    /// </summary>
    bool CheckIsShowMjBoxBtn()
    {
        if (GameDate.GetHasPassedBigLvNums() < 4)
            return false;

        return true;
    }

    bool CheckIsShowDailyChallengeBtn()
    {
        return false;
    }

    /// <summary>
    /// Scrolls the map to the next level, converted to a zero-based index, then lets Update start a
    /// pending flag animation. Example: next level 7 scrolls to index 6.
    /// </summary>
    void CheckIsNeedResetMapForMovingFlag()
    {
        int currStageIndex = GameDate.GetNextWaitToPassLevelIndex() - 1;

        bigSelectSceneObj.GetComponent<MapScrollControl>().MoveMapToLevel(currStageIndex);

        hasCheckMapPosForMovingFlag = true;
    }

    /// <summary>
    /// Enables the top-bar power, gem and nutrient buttons and sets their z to 0, 0 and -1.
    /// </summary>
    private void SetAddPowerBtnAndAddGemBtnPosZ(bool isShowingGameReadyScene)
    {
        addPowerBtnObj.SetActive(true);
        addGemBtnObj.SetActive(true);
        addNutrientBtnObj.SetActive(true);
        if (isShowingGameReadyScene == false)
        {
            addPowerBtnObj.transform.position = new Vector3(addPowerBtnObj.transform.position.x, addPowerBtnObj.transform.position.y, 0);
            addGemBtnObj.transform.position = new Vector3(addGemBtnObj.transform.position.x, addGemBtnObj.transform.position.y, 0);
            addNutrientBtnObj.transform.position = new Vector3(addNutrientBtnObj.transform.position.x, addNutrientBtnObj.transform.position.y, -1);
        }
        else
        {
            addPowerBtnObj.transform.position = new Vector3(addPowerBtnObj.transform.position.x, addPowerBtnObj.transform.position.y, 0);
            addGemBtnObj.transform.position = new Vector3(addGemBtnObj.transform.position.x, addGemBtnObj.transform.position.y, 0);
            addNutrientBtnObj.transform.position = new Vector3(addNutrientBtnObj.transform.position.x, addNutrientBtnObj.transform.position.y, -1);
        }
    }

    /// <summary>
    /// Shows the map. The scene is saved as BigLv and buttons and nutrients are refreshed. On the
    /// first show the gem count is drawn from scratch and the level buttons are built; later shows
    /// only update the count.
    /// </summary>
    void ShowBigSelectScene()
    {
        currSceneIndex = GameDate.SceneName.BigLv;
        GameDate.SetCurrentSceneIndex(currSceneIndex);

        CheckShowBtnsWhenShowBigSelectScene();
        SetAddPowerBtnAndAddGemBtnPosZ(false);
        UpdateTotalNutrientInBigLvScene();

        if (hasInitBigSelectScene == false)
        {
            ShowTotalGemNumInBigLvScene();
            hasInitBigSelectScene = true;
            InitBigSelectScene();
        }
        else
        {
            UpdateTotalGemNumInBigLvScene();
        }

        ActiveBigSelectScene();
    }

    /// <summary>
    /// Builds the level buttons and places the player flag. A newly passed level is detected when
    /// the passed count equals the next-level index and it is not the last stage. That index is
    /// then advanced and, if the open-new-level animation is pending, either the flag is set to
    /// move or, on tutorial levels, only a sound plays.
    /// </summary>
    void InitBigSelectScene()
    {
        Camera theViewCamera = GameObject.Find("tk2dCamera").transform.GetComponent<tk2dCamera>().camera;

        int currBtnIndex = GameDate.GetNextWaitToPassLevelIndex();

        isNeedMovePlayerFlag = false;
        isPlayerFlagMoving = false;

        bool isShowAutoTipForOpenNewLv = false;

        if (GameDate.GetHasPassedBigLvNums() == currBtnIndex && currBtnIndex != LevelMapData.Instance.GetStageCount())
        {
            if (GameDate.GetIsNeedShowAutoAniForOpenNewLv() == true)
            {
                // These next-level numbers have their own tutorials, so the flag is not animated
                // there. The tutorial presents the new level instead, and the opening sound is
                // played right away.
                if (((currBtnIndex + 1) == 2 && tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapBigLv2Btn) == false) ||
                    ((currBtnIndex + 1) == 3 && tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapPcUpgradeBtnInMapWhenGetEnoughYfAndPassBigLv3) == false) ||
                    ((currBtnIndex + 1) == 4 && tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapBigLv4Btn) == false) ||
                    ((currBtnIndex + 1) == 14 && tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToShowAppearAdditiveLvBtnWhenPassBigLv13) == false) ||
                    ((currBtnIndex + 1) == 5 && tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapMysteryBoxBtnWhenPassBigLv20) == false) ||
                    ((currBtnIndex + 1) == 23 && tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapBeiBaoBtnForExchangePiecePropWhenPassBigLv22) == false) ||
                    (((currBtnIndex + 1) == 26 && tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapDailyChallengeBtnWhenPassBigLv25) == false)))
                {
                    isNeedMovePlayerFlag = false;
                    isShowAutoTipForOpenNewLv = true;
                    PlaySoundOfOpenNewLevel();
                }
                else
                {
                    isNeedMovePlayerFlag = true;
                    isPlayerFlagMoving = true;
                }

                GameDate.SetIsNeedShowAutoAniForOpenNewLvInBigLv();
            }

            currBtnIndex++;
            // Example: 6 passed with next index 6 and no tutorial at level 7 means the flag will
            // move. The next index becomes 7 and fromBigLvNo becomes 6, so the flag travels from
            // btnsArr[5] to btnsArr[6].
            GameDate.SetNextWaitToPassLevelIndex(currBtnIndex);
        }

        fromBigLvNo = (currBtnIndex - 1 <= 0) ? (1) : (currBtnIndex - 1);

        MapScrollControl tempMapScrollControl = bigSelectSceneObj.GetComponent<MapScrollControl>();
        tempMapScrollControl.GetComponent<MapScrollControl>().tapOneBtnEvent += TapLvBtn;

        tempMapScrollControl.InitMap();
        // MapScrollControl creates the level buttons for this camera and returns them; btnsArr is
        // replaced with that array.
        btnsArr = tempMapScrollControl.InitLevelBtns(theViewCamera);
        tempMapScrollControl.UpdateMapLock();

        if (isNeedMovePlayerFlag == false)
        {
            SetFlagIcon();

            // Without animation the flag sits directly above the next level's button. The index is
            // clamped so next level 1 uses index 0 and values past the end use the last button.
            Vector3 playerFlagPos = btnsArr[Mathf.Clamp(currBtnIndex - 1, 0, btnsArr.Length - 1)].transform.position;
            playerFlagPos = GetPlayerFlagPosBy(playerFlagPos);
            playerFlagObj.transform.position = playerFlagPos;

            CheckIsNeedResetMapForMovingFlag();
        }
        else
        {
            CheckIsNeedResetMapForMovingFlag();
        }
    }

    /// <summary>
    /// Places the flag 60 units above a button and 3 units nearer in z.
    /// </summary>
    Vector3 GetPlayerFlagPosBy(Vector3 oneBigLvBtnPos)
    {
        Vector3 playerFlagPos = new Vector3(oneBigLvBtnPos.x, oneBigLvBtnPos.y + 60f, oneBigLvBtnPos.z - 3);

        return playerFlagPos;
    }

    /// <summary>
    /// Animates the flag to the next level's button over 1.8 s. The target is converted into the
    /// flag parent's local space because iTween is told to move locally. If the next level is past
    /// GetMaxLockLevel, the animation is skipped and the flag counts as stopped.
    /// </summary>
    void ShowPlayerFlagMoveAni()
    {
        int toStageIndex = GameDate.GetNextWaitToPassLevelIndex();
        if (toStageIndex > GameDate.GetMaxLockLevel())
        {
            isPlayerFlagMoving = false;
            return;
        }
        toStageIndex--;

        Vector3 playerFlagPos = btnsArr[toStageIndex].transform.position;
        playerFlagPos = GetPlayerFlagPosBy(playerFlagPos);
        playerFlagPos = playerFlagObj.transform.parent.InverseTransformPoint(playerFlagPos);
        iTween.MoveTo(playerFlagObj, iTween.Hash("position", playerFlagPos, "time", 1.8f, "easetype", "linear", "islocal", true));

        // 2 s later, slightly after the 1.8 s move ends, AutoTapBigLvBtnPress clears
        // isPlayerFlagMoving and input is accepted again.
        Invoke("AutoTapBigLvBtnPress", 2.0f);
    }

    void AutoTapBigLvBtnPress()
    {
        CloseTutorialForCanClose();
        
        PlaySoundOfOpenNewLevel();

        isPlayerFlagMoving = false;
    }

    /// <summary>
    /// Sound calls are gated by GameDate.IsSound, so clips are skipped while sound is off.
    /// </summary>
    private void PlaySoundOfOpenNewLevel()
    {
        if (GameDate.IsSound())
        {
            GameDate.PlaySound(gameObject.audio, openNewLevelS);
        }
    }

    void ActiveBigSelectScene()
    {
        bigSelectSceneObj.SetActive(true);

        SetIsAllowDrag(true);
    }

    /// <summary>
    /// Records BigLv as the previous scene. When the ready screen is now current, it hides only the
    /// level buttons and the map03 objects, keeping the map as the ready screen's backdrop.
    /// Otherwise the whole map is hidden. Callers must set GameReady before calling it to get the
    /// backdrop.
    /// </summary>
    void HideBigMenuScene()
    {
        lastSceneIndex = GameDate.SceneName.BigLv;
        GameDate.SetLastSceneIndex(lastSceneIndex);

        if (currSceneIndex == GameDate.SceneName.GameReady)
        {
            bigLvBtnsParentObj.SetActive(false);
            bigSelectSceneObj.GetComponent<MapScrollControl>().SetMap03MaObjsShowOrNot(false);
        }

        else
        {
            bigSelectSceneObj.SetActive(false);
        }

        SetIsAllowDrag(false);
    }

    /// <summary>
    /// Handler for MapScrollControl's level-tap event. Taps are ignored during the flag animation
    /// or the random bag popup, and on locked levels unless they are additive levels. Otherwise the
    /// tapped level becomes bigLevelIndex and the ready screen opens.
    /// </summary>
    public void TapLvBtn(int btnIndex)
    {
        if (isPlayerFlagMoving || randomYfBagGetMenu.isShowingRandomYfBagGetMenu)
        {
            return;
        }

        if (btnIndex > GameDate.GetMaxLockLevel() && GameDate.IsAdditiveLvByLvNo(btnIndex) == false)
            return;

        if (currSceneIndex == GameDate.SceneName.BigLv)
        {
            GameDate.bigLevelIndex = btnIndex;
        }
        else
        {
            return;
        }

        ResetFirstAppearAdditiveLvBtnPos();

        CloseTutorial();

        ToNextBtnPress();
    }

    /// <summary>
    /// Finds the overlay by the name tutorialPfb and closes it.
    /// </summary>
    private void CloseTutorial()
    {
        if (tutorialPfb.isShowingTutorial && GameObject.Find("tutorialPfb") != null)
        {
            var theTutorialClone = GameObject.Find("tutorialPfb");
            theTutorialClone.GetComponent<tutorialPfb>().CloseTutorial();
        }
    }

    /// <summary>
    /// Closes only tutorials marked as closable. It also puts the activity button back at the shop
    /// button's z in case a tutorial pulled it forward. Most handlers call it first, so a tap
    /// elsewhere dismisses such a tutorial.
    /// </summary>
    private void CloseTutorialForCanClose()
    {
        if (tutorialPfb.IsShowingCanCloseTutorial)
        {
            CloseTutorial();
        }

        if (activityBtnObj.transform.position.z != shopBtnObj.transform.position.z)
        {
            activityBtnObj.transform.position = new Vector3(activityBtnObj.transform.position.x,
                activityBtnObj.transform.position.y, shopBtnObj.transform.position.z);
        }
    }

    /// <summary>
    /// Typical map-button flow shared by many handlers: dismiss a closable tutorial, and refuse
    /// taps before init, during flag animation, under the random bag popup or while waiting for the
    /// level-4 tutorial. Act only on the plain map. Then record the new sub-state, which GameDate
    /// also saves, and open the menu.
    /// </summary>
    void LianXiKeFuBtnPress()
    {
        CloseTutorialForCanClose();
        if (!hasInitSelf || isPlayerFlagMoving
            || randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            return;
        }

        if (currSceneIndex != GameDate.SceneName.BigLv || currBigLvState != GameDate.BigLvShowState.Normal)
        {
            return;
        }

        currBigLvState = GameDate.BigLvShowState.lianXiKeFu;
        GameDate.SetCurrBigLvShowState(currBigLvState);
        SetIsAllowDrag(false);
        ShowLianXiKeFuMenu();
    }

    void ShowLianXiKeFuMenu()
    {
        lianXiKeFuMenuObj.SetActive(true);
    }

    /// <summary>
    /// Closing the menu returns the map to Normal, which also replays the cancel sound and
    /// refreshes the buttons.
    /// </summary>
    void CloseLianXiKeFuBtnPress()
    {
        lianXiKeFuMenuObj.SetActive(false);

        SetBigLvSceneStateNormal();
    }

    /// <summary>
    /// If the tiYan bag was already bought, the button is hidden and the cached menu dropped
    /// instead of opening anything.
    /// </summary>
    void TiYanBagOpenBtnPress()
    {
        CloseTutorialForCanClose();
        if (!hasInitSelf || isPlayerFlagMoving
            || randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            return;
        }

        if (GameDate.GetHasBuyTiYanBagSign())
        {
            tiYanBagOpenBtnObj.SetActive(false);
            tiYanBagMenuObj = null;
            return;
        }

        if (currSceneIndex != GameDate.SceneName.BigLv || currBigLvState != GameDate.BigLvShowState.Normal)
        {
            return;
        }

        currBigLvState = GameDate.BigLvShowState.tiYanLiBao;
        GameDate.SetCurrBigLvShowState(currBigLvState);
        SetIsAllowDrag(false);
        ShowTiYanLiBaoMenu();
    }

    /// <summary>
    /// Created on first use from the buyTiYanBagMenuPfb resource. It is positioned at the top
    /// anchor's x, the left anchor's y and z -250, in front of the map. Its events are wired only
    /// at creation, so reopening the cached object adds no duplicate handlers.
    /// </summary>
    void ShowTiYanLiBaoMenu()
    {
        if (tiYanBagMenuObj == null)
        {
            tiYanBagMenuObj = Instantiate(Resources.Load("buyTiYanBagMenuPfb")) as GameObject;
            tiYanBagMenuObj.transform.parent = null;
            tiYanBagMenuObj.name = "buyTiYanBagMenu";
            tiYanBagMenuObj.transform.position = new Vector3(anchorTopObj.transform.position.x,
                                                          anchorLeftObj.transform.position.y, -250);
            
            CorSpecification.CorType tiyanBagCorType =
                CorSpecification.Instance.GetCorObjectState(CorSpecification.FunctionCodeType.EXPERIENCE);

            Camera theViewCamera = shopBtnObj.GetComponent<tk2dButton>().viewCamera;

            tiYanBagMenuObj.GetComponent<buyTiYanBagMenu>().InitTiYanBag(tiyanBagCorType, theViewCamera);
            tiYanBagMenuObj.GetComponent<buyTiYanBagMenu>().closeBuySpecialBagMenuBtnPressEvent += CloseTiYanLiBaoMenuDone;
            tiYanBagMenuObj.GetComponent<buyTiYanBagMenu>().closeMenuPlaySoundEvent += PlaySoundOfCancelS;
            tiYanBagMenuObj.GetComponent<buyTiYanBagMenu>().playWindowSoundEvent += PlaySoundOfWindowS;
            tiYanBagMenuObj.GetComponent<buyTiYanBagMenu>().updateTotalGemEvent += UpdateAllShowGemObjs;
            tiYanBagMenuObj.GetComponent<buyTiYanBagMenu>().closeTiYanMenuBtnToShopEvent += SetBigLvSceneStateShowShopAddIapPage;
        }

        tiYanBagMenuObj.SetActive(true);
    }

    /// <summary>
    /// If the bag is still unbought, the menu is hidden and kept for reuse. Once bought, the
    /// reference is dropped, the button hidden, and the pcTiYan button offered while Yangcong is
    /// still locked.
    /// </summary>
    private void CloseTiYanLiBaoMenuDone()
    {
        if (GameDate.GetHasBuyTiYanBagSign() == false)
        {
            tiYanBagOpenBtnObj.SetActive(true);
            tiYanBagMenuObj.SetActive(false);
        }
        else
        {
            tiYanBagOpenBtnObj.SetActive(false);
            tiYanBagMenuObj = null;

            if (GameDate.GetIsOnePcUnlock(LevelMapType.Yangcong) == false)
            {
                pcTiYanLiBaoBtnObj.SetActive(true);
            }
        }

        SetBigLvSceneStateNormal();
    }

    /// <summary>
    /// If Yangcong is already unlocked, the pcTiYan offer is withdrawn instead of opening.
    /// </summary>
    void PcTiYanLiBaoBtnPress()
    {
        CloseTutorialForCanClose();
        if (!hasInitSelf || isPlayerFlagMoving
            || randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            return;
        }

        if (GameDate.GetIsOnePcUnlock(LevelMapType.Yangcong))
        {
            pcTiYanLiBaoBtnObj.SetActive(false);
            pcTiYanLiBaoMenuObj = null;
            return;
        }

        if (currSceneIndex != GameDate.SceneName.BigLv || currBigLvState != GameDate.BigLvShowState.Normal)
        {
            return;
        }

        currBigLvState = GameDate.BigLvShowState.pcTiYanLiBao;
        GameDate.SetCurrBigLvShowState(currBigLvState);
        SetIsAllowDrag(false);
        ShowPcTiYanLiBaoMenu();
    }

    /// <summary>
    /// Same lazy creation as the tiYan menu, using the buyPcTiYanBagMenuPfb resource.
    /// </summary>
    void ShowPcTiYanLiBaoMenu()
    {
        if (pcTiYanLiBaoMenuObj == null)
        {
            pcTiYanLiBaoMenuObj = Instantiate(Resources.Load("buyPcTiYanBagMenuPfb")) as GameObject;
            pcTiYanLiBaoMenuObj.transform.parent = null;
            pcTiYanLiBaoMenuObj.name = "buyPcTiYanBagMenu";
            pcTiYanLiBaoMenuObj.transform.position = new Vector3(anchorTopObj.transform.position.x,
                                                          anchorLeftObj.transform.position.y, -250);

            Camera theViewCamera = shopBtnObj.GetComponent<tk2dButton>().viewCamera;

            pcTiYanLiBaoMenuObj.GetComponent<buyPcTiYanBagMenu>().InitPcTiYanBag(theViewCamera);
            pcTiYanLiBaoMenuObj.GetComponent<buyPcTiYanBagMenu>().closeSelfMenuBtnPressEvent += ClosePcTiYanLiBaoMenuDone;
            pcTiYanLiBaoMenuObj.GetComponent<buyPcTiYanBagMenu>().closeMenuPlaySoundEvent += PlaySoundOfCancelS;
            pcTiYanLiBaoMenuObj.GetComponent<buyPcTiYanBagMenu>().playWindowSoundEvent += PlaySoundOfWindowS;
        }

        pcTiYanLiBaoMenuObj.SetActive(true);
    }

    /// <summary>
    /// Keeps the menu for reuse while Yangcong is locked. Once unlocked, the reference is dropped
    /// and the button hidden.
    /// </summary>
    private void ClosePcTiYanLiBaoMenuDone()
    {
        if (GameDate.GetIsOnePcUnlock(LevelMapType.Yangcong) == false)
        {
            pcTiYanLiBaoBtnObj.SetActive(true);
            pcTiYanLiBaoMenuObj.SetActive(false);
        }
        else
        {
            pcTiYanLiBaoBtnObj.SetActive(false);
            pcTiYanLiBaoMenuObj = null;
        }

        SetBigLvSceneStateNormal();
    }

    /// <summary>
    /// Opens the shop from the map in any sub-state. The top-bar handlers call it after setting a
    /// page flag.
    /// </summary>
    void ShopBtnPress()
    {
        CloseTutorialForCanClose();
        if (!hasInitSelf || isPlayerFlagMoving
            || randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            return;
        }

        if (currSceneIndex != GameDate.SceneName.BigLv)
        {
            return;
        }

        if (GameDate.IsSound()){
            GameDate.PlaySound(gameObject.audio, clickS);
        }

        ShowShopScene();

        BuriedPoint.YouXiGongNengPoint(5);
    }

    /// <summary>
    /// Switches to the shop and resets the map sub-state to Normal. The first open anchors the shop
    /// at offset 0,0 and initialises it. Later opens pick a page: add-prop gives page 2, an already
    /// active shop or add-power gives page 3, anything else page 1. Example: the gem button sets
    /// isTapRTAddGemBtn, and with the shop closed it reaches page 1 and the flag is cleared.
    /// </summary>
    void ShowShopScene()
    {
        currSceneIndex = GameDate.SceneName.Shop;
        GameDate.SetCurrentSceneIndex(currSceneIndex);
        currBigLvState = GameDate.BigLvShowState.Normal;
        GameDate.SetCurrBigLvShowState(currBigLvState);
        ReSetLastTimeForAd();


        if (hasInitShopScene == false)
        {
            hasInitShopScene = true;
			
			if(ScreenScale.Instance.scaleType == ScreenScale.ScaleType.ThreeAndFour)
			{
				shopSceneObj_android.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(0, 0);
			}else{
				shopSceneObj_android.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(0, 0);
			}
				
            InitShopScene();
        }
        else
        {
            bool isShopPageActive = shopSceneObj_android.activeSelf;

            if (currBigLvState == GameDate.BigLvShowState.Normal && isTapRTAddPropBtn)
            {
                isTapRTAddPropBtn = false;
                shopSceneObj_android.GetComponent<shopMenu>().InitShopMenu(2);
            }
            else if (isShopPageActive || ((currBigLvState == GameDate.BigLvShowState.Normal && isTapRTAddPowerBtn)))
            {
                isTapRTAddPowerBtn = false;
                shopSceneObj_android.GetComponent<shopMenu>().InitShopMenu(3);
            }
            else if (isShopPageActive || (currBigLvState == GameDate.BigLvShowState.AddPowerMenu) || (currBigLvState == GameDate.BigLvShowState.GetOreMenu) || 
                (currBigLvState == GameDate.BigLvShowState.GetTreasureMenu) || (currBigLvState == GameDate.BigLvShowState.Normal && isTapRTAddGemBtn))
            {
                isTapRTAddGemBtn = false;
                shopSceneObj_android.GetComponent<shopMenu>().InitShopMenu(1);
            }
            else
            {
                isTapRTAddGemBtn = false;
                shopSceneObj_android.GetComponent<shopMenu>().InitShopMenu(1);
            }
        }

        SetIsAllowDrag(false);
        ActiveShopScene();
    }

    /// <summary>
    /// Page choice on the very first shop open: add-power gives page 3 and everything else page 1.
    /// A pending add-prop request is also cleared here and lands on page 1.
    /// </summary>
    void InitShopScene()
    {
        if (currBigLvState == GameDate.BigLvShowState.Normal && isTapRTAddPowerBtn)
        {
            isTapRTAddPowerBtn = false;
            shopSceneObj_android.GetComponent<shopMenu>().InitShopMenu(3);
        }
        else if (currBigLvState == GameDate.BigLvShowState.Normal && isTapRTAddGemBtn)
        {
            isTapRTAddGemBtn = false;
            shopSceneObj_android.GetComponent<shopMenu>().InitShopMenu(1);
        }
        else
        {
            isTapRTAddPropBtn = false;
            isTapRTAddGemBtn = false;
            shopSceneObj_android.GetComponent<shopMenu>().InitShopMenu(1);
        }
    }

    void ActiveShopScene()
    {
        shopSceneObj_android.SetActive(true);
    }

    /// <summary>
    /// After hiding the shop, the shop button reappears if the map is current.
    /// </summary>
    void HideShopScene()
    {
        shopSceneObj_android.SetActive(false);

        if (currSceneIndex == GameDate.SceneName.BigLv)
        {
            shopBtnObj.SetActive(true);
        }

        if (currBigLvState == GameDate.BigLvShowState.Normal)
        {
            SetIsAllowDrag(true);
        }
    }

    /// <summary>
    /// Also refused while the QuitApp dialog is open. Opening clears the new-achievement sign,
    /// which is what the badge reads.
    /// </summary>
    void AchiBtnPress()
    {
        CloseTutorialForCanClose();
        if (!hasInitSelf || isPlayerFlagMoving
            || randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            return;
        }

        if (this.QuitApp != null && this.QuitApp.activeSelf || currSceneIndex != GameDate.SceneName.BigLv || 
            (currBigLvState != GameDate.BigLvShowState.Normal && 
            currBigLvState != GameDate.BigLvShowState.Achievement))
        {
            return;
        }

        currBigLvState = GameDate.BigLvShowState.Achievement;
        GameDate.SetCurrBigLvShowState(currBigLvState);
        SetIsAllowDrag(false);
        GameDate.SetIsNewAchievementCompleteSign(false);
        InitAchievementMenu();

        BuriedPoint.YouXiGongNengPoint(15); 
    }

    void InitAchievementMenu()
    {
        achiMenuObj.GetComponent<achiListMenu>().InitAchiListMenu();
    }

    /// <summary>
    /// Opened automatically by Update, not by a button. It uses the usual guards and switches the
    /// map to showPcCanUpgradeTipMenu.
    /// </summary>
    private void ShowPcCanUpgradeTipMenu()
    {
        CloseTutorialForCanClose();
        if (!hasInitSelf || isPlayerFlagMoving
            || randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            return;
        }

        if (currSceneIndex != GameDate.SceneName.BigLv || currBigLvState != GameDate.BigLvShowState.Normal)
        {
            return;
        }

        currBigLvState = GameDate.BigLvShowState.showPcCanUpgradeTipMenu;
        GameDate.SetCurrBigLvShowState(currBigLvState);
        SetIsAllowDrag(false);
        InitPcCanUpgradeTipMenu();
    }

    /// <summary>
    /// Created on first use and reused. Showing it clears isFirstOpenApp so Update never offers it
    /// again this run.
    /// </summary>
    private void InitPcCanUpgradeTipMenu()
    {
        if (pcCanUpgradeTipMenuObj == null)
        {
            pcCanUpgradeTipMenuObj = Instantiate(Resources.Load("pcCanUpgradeTipMenuPfb")) as GameObject;
            pcCanUpgradeTipMenuObj.transform.parent = null;
            pcCanUpgradeTipMenuObj.name = "pcCanUpgradeTipMenu";
            pcCanUpgradeTipMenuObj.transform.position = new Vector3(anchorTopObj.transform.position.x,
                                                          anchorLeftObj.transform.position.y, -250);

            Camera theViewCamera = shopBtnObj.GetComponent<tk2dButton>().viewCamera;

            pcCanUpgradeTipMenuObj.GetComponent<pcCanUpgradeTipMenu>().InitPcCanUpgradeTipMenu(theViewCamera);
            pcCanUpgradeTipMenuObj.GetComponent<pcCanUpgradeTipMenu>().
                closeSelfMenuToPcUpgradeMenuEvent += ClosePcCanUpgradeTipMenuToPcUpgradeMenu;
        }

        pcCanUpgradeTipMenuObj.SetActive(true);
        ScreenScale.Instance.isFirstOpenApp = false;
    }

    /// <summary>
    /// The state is reset to Normal before calling PcUpgradeBtnPress because that handler only acts
    /// from Normal or PcUpgrade.
    /// </summary>
    private void ClosePcCanUpgradeTipMenuToPcUpgradeMenu()
    {
        PlaySoundOfCancelS();

        this.currSceneIndex = GameDate.SceneName.BigLv;
        GameDate.SetCurrentSceneIndex(this.currSceneIndex);
        currBigLvState = GameDate.BigLvShowState.Normal;
        GameDate.SetCurrBigLvShowState(currBigLvState);
        SetIsAllowDrag(true);

        PcUpgradeBtnPress();
    }

    /// <summary>
    /// Shows the pending-purchase menu for the given product number. The state change to
    /// showBuDanMenu keeps Update from calling this again every frame.
    /// </summary>
    private void ShowBuDanMenu(int firstIapNoForBuDan)
    {
        CloseTutorialForCanClose();
        if (!hasInitSelf || isPlayerFlagMoving
            || randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            return;
        }

        if (currSceneIndex != GameDate.SceneName.BigLv || currBigLvState != GameDate.BigLvShowState.Normal)
        {
            return;
        }

        currBigLvState = GameDate.BigLvShowState.showBuDanMenu;
        GameDate.SetCurrBigLvShowState(currBigLvState);
        SetIsAllowDrag(false);
        InitBuDanMenu(firstIapNoForBuDan);
        ScreenScale.Instance.isFirstOpenApp = false;
    }

    /// <summary>
    /// The menu is created once, but re-initialised with the current product number on every show.
    /// The number is cast to iapControl.IapProductNo.
    /// </summary>
    private void InitBuDanMenu(int firstIapNoForBuDan)
    {
        if(buDanMenuObj == null)
        {
            buDanMenuObj = Instantiate(Resources.Load("buDanMenuPfb")) as GameObject;
            buDanMenuObj.transform.parent = null;
            buDanMenuObj.name = "buDanMenu";
            buDanMenuObj.transform.position = new Vector3(anchorTopObj.transform.position.x,
                                                          anchorLeftObj.transform.position.y, -250);

            Camera theViewCamera = shopBtnObj.GetComponent<tk2dButton>().viewCamera;

            buDanMenuObj.GetComponent<buDanMenu>().theBtnViewCamera = theViewCamera;
            buDanMenuObj.GetComponent<buDanMenu>().playCancelSoundEvent += PlaySoundOfCancelS;
            buDanMenuObj.GetComponent<buDanMenu>().checkIsHasNextBuDanIapEvent += CheckIsHasNextBuDanIap;
            buDanMenuObj.GetComponent<buDanMenu>().closeSelfMenuEvent += CloseBuDanMenu;
        }

        buDanMenuObj.GetComponent<buDanMenu>().InitBuDanMenu((iapControl.IapProductNo)firstIapNoForBuDan);
        buDanMenuObj.SetActive(true);
    }

    /// <summary>
    /// Lets the menu ask for the next pending purchase. Update treats -1 from the same GameDate
    /// call as none.
    /// </summary>
    private int CheckIsHasNextBuDanIap()
    {
        return GameDate.GetFirstIapNoInBuDanIapNosString();
    }

    /// <summary>
    /// Returns the map to Normal directly, without the cancel sound or refresh that
    /// SetBigLvSceneStateNormal performs.
    /// </summary>
    private void CloseBuDanMenu()
    {
        this.currSceneIndex = GameDate.SceneName.BigLv;
        GameDate.SetCurrentSceneIndex(this.currSceneIndex);
        currBigLvState = GameDate.BigLvShowState.Normal;
        GameDate.SetCurrBigLvShowState(currBigLvState);
        SetIsAllowDrag(true);
    }

    /// <summary>
    /// Unlike most handlers it skips the level-4 tutorial check. It accepts the PcUpgrade state, so
    /// InitSelf's restore path and the tip-menu path can reopen it. If a tutorial pulled the button
    /// forward, its z is restored and the tutorial closed.
    /// </summary>
    void PcUpgradeBtnPress()
    {
        CloseTutorialForCanClose();
        if (!hasInitSelf || isPlayerFlagMoving
            || randomYfBagGetMenu.isShowingRandomYfBagGetMenu)
        {
            return;
        }

        if (currSceneIndex != GameDate.SceneName.BigLv ||
            (currBigLvState != GameDate.BigLvShowState.Normal
            && currBigLvState != GameDate.BigLvShowState.PcUpgrade))
        {
            return;
        }

        if (tutorialPfb.isShowingTutorial && pcUpgradeBtnObj != null)
        {
            if (pcUpgradeBtnObj.transform.position.z != shopBtnObj.transform.position.z)
            {
                pcUpgradeBtnObj.transform.position = new Vector3(pcUpgradeBtnObj.transform.position.x, 
                    pcUpgradeBtnObj.transform.position.y, shopBtnObj.transform.position.z);

                CloseTutorial();
            }
        }

        currBigLvState = GameDate.BigLvShowState.PcUpgrade;
        GameDate.SetCurrBigLvShowState(currBigLvState);
        SetIsAllowDrag(false);
        InitPcUpgradeMenu();

		BuriedPoint.YouXiGongNengPoint (2);
    }

    void InitPcUpgradeMenu()
    {
        pcUpMenuObj.GetComponent<pcUpgradeMenu_new>().InitPcUpgradeMenu();
    }

    /// <summary>
    /// The add-coin button leads to shop page 2 through isTapRTAddPropBtn, with a lighter guard
    /// than the others.
    /// </summary>
    void AddCoinBtnPress()
    {
        CloseTutorialForCanClose();
        if (!hasInitSelf || isPlayerFlagMoving)
        {
            return;
        }

        isTapRTAddPropBtn = true;
        ShopBtnPress();
    }

    void AddGemBtnPress()
    {
        CloseTutorialForCanClose();
        if (!hasInitSelf || isPlayerFlagMoving
            || randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            return;
        }

        isTapRTAddGemBtn = true;
        ShopBtnPress();
    }

    /// <summary>
    /// The nutrient button behaves exactly like the gem button, so it also opens shop page 1.
    /// </summary>
    void AddNutrientBtnPress()
    {
        AddGemBtnPress();
    }

    void AddPowerBtnPress()
    {
        CloseTutorialForCanClose();
        if (!hasInitSelf || isPlayerFlagMoving
            || randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            return;
        }

        isTapRTAddPowerBtn = true;
        ShopBtnPress();
    }

    /// <summary>
    /// Shows the ready screen. The scene is saved as GameReady and the map-only buttons are hidden
    /// while the top bar stays. The screen is rebuilt on first show, when a different level is
    /// chosen, or in the daily-challenge state; otherwise it only refreshes its vegetable display.
    /// </summary>
    void ShowGameReadyScene()
    {
        this.currSceneIndex = GameDate.SceneName.GameReady;
        GameDate.SetCurrentSceneIndex(currSceneIndex);
        
        shopBtnObj.SetActive(false);
        lianXiKeFuBtnObj.SetActive(false);
        tiYanBagOpenBtnObj.SetActive(false);
        pcTiYanLiBaoBtnObj.SetActive(false);
        dailyBtn.SetActive(false);
        mjBoxBtn.SetActive(false);
        drawerMenuObj.SetActive(false);

        pcUpgradeBtnObj.SetActive(false);

        announcementBtnObj.SetActive(false);
        growTaskBtnObj.SetActive(false);
        mailBtnObj.SetActive(false);
        beiBaoBtnObj.SetActive(false);
        showVideoAdBtnObj.SetActive(false);
        mysteryShopBtnObj.SetActive(false);
        turnTableBtnObj.SetActive(false);
        activityBtnObj.SetActive(false);
        backToMainMenuBtnOnlyShowForIos.SetActive(false);
        gemGetBtn.SetActive(false);
        limitTimePropLiBaoBtn.SetActive(false);
        SetAddPowerBtnAndAddGemBtnPosZ(true);

        if (hasInitGameReadyScene == false || 
            gameReadySceneObj.GetComponent<gameReadyScene>().lastShowBigLvNo != GameDate.bigLevelIndex || 
            GameDate.GetCurrBigLvShowState() == GameDate.BigLvShowState.dayChalleng)
        {
            hasInitGameReadyScene = true;
            InitGameReadyScene();
        }

        ActiveGameReadyScene();
    }

    void InitGameReadyScene()
    {
        gameReadySceneObj.GetComponent<gameReadyScene>().InitGameReadyScene();
    }

    void ActiveGameReadyScene()
    {
        gameReadySceneObj.GetComponent<gameReadyScene>().UpdateSelectPcLvDsp();
        gameReadySceneObj.SetActive(true);
    }

    /// <summary>
    /// Restores the level buttons and map03 objects that HideBigMenuScene hid for the backdrop. It
    /// then refreshes the flag icon from the vegetable currently chosen for play.
    /// </summary>
    void HideGameReadyScene()
    {
        gameReadySceneObj.SetActive(false);

        if (bigLvBtnsParentObj.activeSelf == false)
        {
            bigLvBtnsParentObj.SetActive(true);
            bigSelectSceneObj.GetComponent<MapScrollControl>().SetMap03MaObjsShowOrNot(true);
        }

        SetFlagIcon();
    }

    /// <summary>
    /// Device back key, also used as the shop's close event. Leaving the shop happens first, and
    /// tapOnShopPage keeps the same press from also reaching the map branch below, which would go
    /// on to the title screen. Once the start button is tapped, or a tutorial that cannot be closed
    /// is up, back is ignored. Otherwise the innermost open layer of the current scene is closed.
    /// </summary>
    void BackBtnPressOnDevice()
    {
        bool tapOnShopPage = false;

        if (currSceneIndex == GameDate.SceneName.Shop)
        {
            tapOnShopPage = true;

            PlaySoundOfCancelS();
            
            ShowBigSelectScene();
            currSceneIndex = GameDate.SceneName.BigLv;
            GameDate.SetCurrentSceneIndex(currSceneIndex);

            HideShopScene();
            GameDate.SetCurrentSceneIndex(currSceneIndex);

            if (currSceneIndex == GameDate.SceneName.BigLv)
            {
                shopBtnObj.SetActive(true);
            }

            lastSceneIndex = GameDate.SceneName.Main;
            GameDate.SetLastSceneIndex(lastSceneIndex);
            currBigLvState = GameDate.BigLvShowState.Normal;
            GameDate.SetCurrBigLvShowState(currBigLvState);
            ReSetLastTimeForAd();
            GetComponent<redPointSignControl>().UpdateAllRedPointSigns();
        }

        // After the start button is tapped the level is loading, so back is ignored.
        if (gameReadySceneObj != null && gameReadySceneObj.GetComponent<gameReadyScene>().hasTapStartBtn)
        {
            return;
        }

        if (tutorialPfb.isShowingTutorial && GameObject.Find("tutorialPfb") != null)
        {
            if (tutorialPfb.IsShowingCanCloseTutorial)
            {
                CloseTutorial();
            }
            else
            {
                return;
            }
        }

        if (tutorialPfb.isShowingTutorial || isPlayerFlagMoving)
        {
            return;
        }

        if (tapOnShopPage)
        {

        }
        else if (currSceneIndex == GameDate.SceneName.GameReady)
        {
            PlaySoundOfCancelS();

            // On the ready screen, back closes the innermost layer: the four-rect spine, then the
            // special bag menu, then the screen itself. If the vegetable chooser is open, it
            // closes the chooser.
            gameReadyScene.GameReadyShowState currGRState = gameReadySceneObj.GetComponent<gameReadyScene>().grShowState;

            if (currGRState == gameReadyScene.GameReadyShowState.NoShow)
            {
                if (gameReadySceneObj.GetComponent<gameReadyScene>().CheckIsPlayingFourRectSpine())
                {
                    gameReadySceneObj.GetComponent<gameReadyScene>().CloseFourRectSpineBtnPress();
                }
                else if (buySpecialBagMenu.isShowingBuySpecialBagMenu)
                {
                    if (GameObject.Find("buySpecialBagMenuPfb") != null)
                    {
                        GameObject.Find("buySpecialBagMenuPfb").GetComponent<buySpecialBagMenu>().CloseBtnPress();
                    }
                }
                else
                {
                    ShowBigSelectScene();
                    HideGameReadyScene();
                    lastSceneIndex = GameDate.SceneName.Main;
                    GameDate.SetLastSceneIndex(lastSceneIndex);
                }
            }
            else if (currGRState == gameReadyScene.GameReadyShowState.ShowPcChooseMenu)
            {
                gameReadySceneObj.GetComponent<gameReadyScene>().ClosePcChooseMenuBtnPress();
            }
        }
        else if (currSceneIndex == GameDate.SceneName.BigLv)
        {
            if (currBigLvState == GameDate.BigLvShowState.Normal)
            {
                PlaySoundOfCancelS();

                HideBigMenuScene();
                ShowMainMenuScene();
            }
            else if (currBigLvState == GameDate.BigLvShowState.SignMenu)
            {
                registDockObj.GetComponent<registDock>().CloseRegistMenu();
                SetBigLvSceneStateNormal();
            }
            else if (currBigLvState == GameDate.BigLvShowState.AddPowerMenu)
            {

                SetBigLvSceneStateNormal();

            }
            else if (currBigLvState == GameDate.BigLvShowState.GetOreMenu || 
                currBigLvState == GameDate.BigLvShowState.GetTreasureMenu)
            {
                if (oreAndTreasureMenuObj.GetComponent<OreAndTreasueMenu>().isOpenTMenuObj.activeSelf)
                {
                    oreAndTreasureMenuObj.GetComponent<OreAndTreasueMenu>().CloseToOpenTreasureBtnPress();
                }
                else if (oreAndTreasureMenuObj.GetComponent<OreAndTreasueMenu>().oneValueMenuObj.activeSelf)
                {
                    oreAndTreasureMenuObj.GetComponent<OreAndTreasueMenu>().CloseOneValueBtnPress();
                }
                else if (oreAndTreasureMenuObj.GetComponent<OreAndTreasueMenu>().lessMoneyForTMenuObj.activeSelf)
                {
                    oreAndTreasureMenuObj.GetComponent<OreAndTreasueMenu>().closeLessMenuBtnPress();
                }

                SetBigLvSceneStateNormal();
            }
            else if (currBigLvState == GameDate.BigLvShowState.SettingMenu)
            {
                settingMenuObj.GetComponent<settingPfb>().CloseBtnPress();

                SetBigLvSceneStateNormal();
            }
            else if (currBigLvState == GameDate.BigLvShowState.PieceExchange)
            {
            }
            else if (currBigLvState == GameDate.BigLvShowState.Achievement)
            {
                achiMenuObj.GetComponent<achiListMenu>().CloseBtnPress();
            }
            else if (currBigLvState == GameDate.BigLvShowState.PcUpgrade)
            {
                // The upgrade menu reports which child layer is open as 0 to 4. Each value closes
                // that layer only, so repeated presses unwind one layer at a time.
                int showingChildMenuArg = pcUpMenuObj.GetComponent<pcUpgradeMenu_new>().showingChildMenuState;

                if (showingChildMenuArg == 0)
                {
                    pcUpMenuObj.GetComponent<pcUpgradeMenu_new>().CloseBtnPress();
                }
                else if (showingChildMenuArg == 1)
                {
                    pcUpMenuObj.GetComponent<pcUpgradeMenu_new>().CloseBtnPressInIapSuccessMenu();
                }
                else if (showingChildMenuArg == 2)
                {
                    pcUpMenuObj.GetComponent<pcUpgradeMenu_new>().CloseBtnPressInTopPcLvTipMenu();
                }
                else if (showingChildMenuArg == 3)
                {
                    pcUpMenuObj.GetComponent<pcUpgradeMenu_new>().CloseBtnPressInLessYfTipMenu();
                }
                else if (showingChildMenuArg == 4)
                {
                    pcUpMenuObj.GetComponent<pcUpgradeMenu_new>().CloseBtnPressInLessGemMenu();
                }
            }
            else if (currBigLvState == GameDate.BigLvShowState.lianXiKeFu)
            {
                CloseLianXiKeFuBtnPress();
            }
            else if (currBigLvState == GameDate.BigLvShowState.mail)
            {
                // Same layering for mail: 0 closes the list, 1 a single mail, 2 the reward popup.
                int showingChildMenuArg = mailMenuObj.GetComponent<mailListMenu>().showingChildMenuState;

                if (showingChildMenuArg == 0)
                {
                    mailMenuObj.GetComponent<mailListMenu>().CloseBtnPress();
                }
                else if (showingChildMenuArg == 1)
                {
                    mailMenuObj.GetComponent<mailListMenu>().CloseOneMailMenuByTapBackBtnInDevice();
                }
                else if (showingChildMenuArg == 2)
                {
                    mailMenuObj.GetComponent<mailListMenu>().CloseGetRewardMenu();
                }
            }
            else if (currBigLvState == GameDate.BigLvShowState.activity)
            {
                // For activities, back closes the whole list only when the current page has no
                // sub-popup. On the login page it closes the reward or error popup first.
                AListShowState currAo4MListShowingPageState = activitysMenuObj.GetComponent<activitysListMenuManager>().currListShowingPageState;
                if (currAo4MListShowingPageState == AListShowState.ShowActivityPage_login)
                {
                    LoginPageShowState currLPageShowState = activitysMenuObj.GetComponent<activitysListMenuManager>().currLoginPageShowState;

                    if (currLPageShowState == LoginPageShowState.NoShow)
                    {
                        activitysMenuObj.GetComponent<activitysListMenuManager>().CloseActivitysListMenuBtnPress();
                    }
                    else if (currLPageShowState == LoginPageShowState.ShowGetOneDayLoginRewardMenu)
                    {
                        activitysMenuObj.GetComponent<activitysListMenuManager>().CloseGetLoginRewardMenu();
                    }
                    else if (currLPageShowState == LoginPageShowState.ShowErrorTipMenuForCantGetOneDayLoginAward)
                    {
                        activitysMenuObj.GetComponent<activitysListMenuManager>().CloseErrorTipMenu();
                    }
                }
                else if (currAo4MListShowingPageState == AListShowState.ShowActivityPage_dailyMisson)
                {
                    DailyMissionPageShowState currA01PageShowState = activitysMenuObj.GetComponent<activitysListMenuManager>().currDailyMissionPageShowState;

                    if (currA01PageShowState == DailyMissionPageShowState.NoShow)
                    {
                        activitysMenuObj.GetComponent<activitysListMenuManager>().CloseActivitysListMenuBtnPress();
                    }
                }
                else if (currAo4MListShowingPageState == AListShowState.ShowActivityPage_limitShop)
                {
                    LimitShopPageShowState currLmtShopPageShowState = activitysMenuObj.GetComponent<activitysListMenuManager>().currLmtShopPageShowState;

                    if (currLmtShopPageShowState == LimitShopPageShowState.NoShow)
                    {
                        activitysMenuObj.GetComponent<activitysListMenuManager>().CloseActivitysListMenuBtnPress();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Checks the platform's more-games flag again before forwarding the tap.
    /// </summary>
    void MoreGameBtnPressInMainMenu()
    {
        if (!PlatformInterface.getInstance().isMoreGame()) {
            return;
        }
        PlatformInterface.getInstance().clickMoreGame();
    }

    /// <summary>
    /// Title-screen contact button, blocked by the same overlays that block the start button. It
    /// only activates the menu; CloseLianXiKeFuBtnInMainMenuPress hides it.
    /// </summary>
    void LianXiKeFuBtnInMainMenuPress()
    {
        if (!hasInitSelf || isPlayerFlagMoving)
        {
            return;
        }

        if (currSceneIndex != GameDate.SceneName.Main || (QuitApp != null && QuitApp.activeSelf) ||
            vipInputRewardControl.isShowingVipInputRewardMenuSign ||
            (registDock.instance != null && registDock.instance.GetIsShowingRegistMachineForRegist())
            || lianXiKeFuMenuObjInMainMenu.activeSelf
            )
        {
            return;
        }

        if (currSceneIndex != GameDate.SceneName.Main)
        {
            return;
        }

        lianXiKeFuMenuObjInMainMenu.SetActive(true);
    }

    private void CloseLianXiKeFuBtnInMainMenuPress()
    {
        if (lianXiKeFuMenuObjInMainMenu.activeSelf)
        {
            lianXiKeFuMenuObjInMainMenu.SetActive(false);
        }
    }

    /// <summary>
    /// Title-screen settings. The menu is created from settingPfb_byj on first use. Its close event
    /// clears the reference, so the next press creates a fresh one.
    /// </summary>
    void SettingBtnPressInMainMenu()
    {
        if (!hasInitSelf || isPlayerFlagMoving)
        {
            return;
        }

        if (currSceneIndex != GameDate.SceneName.Main || (QuitApp != null && QuitApp.activeSelf) ||
            vipInputRewardControl.isShowingVipInputRewardMenuSign || 
            (registDock.instance != null && registDock.instance.GetIsShowingRegistMachineForRegist()) 
            || lianXiKeFuMenuObjInMainMenu.activeSelf
            )
        {
            return;
        }

        if (currSceneIndex != GameDate.SceneName.Main)
        {
            return;
        }

        if (settingMenuObj == null)
        {
            settingMenuObj = Instantiate(Resources.Load("settingPfb_byj")) as GameObject;
            settingMenuObj.GetComponent<settingPfb>().InitSetting();
            settingMenuObj.GetComponent<settingPfb>().closSettingMenuBtnEvent += CloseSettingPfbInMainMenuSceneDone;
        }

        settingMenuObj.SetActive(true);
    }

    private void CloseSettingPfbInMainMenuSceneDone()
    {
        settingMenuObj = null;
    }

    /// <summary>
    /// Map settings use the same field and prefab. Here the close event returns the map to Normal
    /// and the reference is kept. The SettingMenu state is accepted so InitSelf can reopen it after
    /// a reload.
    /// </summary>
    void SettingBtnPress()
    {
        CloseTutorialForCanClose();
        if (!hasInitSelf || isPlayerFlagMoving || randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            return;
        }

        if (currSceneIndex != GameDate.SceneName.BigLv ||
            (currBigLvState != GameDate.BigLvShowState.Normal
            && currBigLvState != GameDate.BigLvShowState.SettingMenu))
        {
            return;
        }

        currBigLvState = GameDate.BigLvShowState.SettingMenu;
        GameDate.SetCurrBigLvShowState(currBigLvState);
        SetIsAllowDrag(false);

        if (settingMenuObj == null)
        {
            settingMenuObj = Instantiate(Resources.Load("settingPfb_byj")) as GameObject;
            settingMenuObj.GetComponent<settingPfb>().InitSetting();
            settingMenuObj.GetComponent<settingPfb>().closSettingMenuBtnEvent += SetBigLvSceneStateNormal;
        }
        settingMenuObj.SetActive(true);
    }

    /// <summary>
    /// Toggles the static drawer flag. The checks read scene and state from GameDate rather than
    /// the cached fields, and taps are ignored while the drawer is still animating.
    /// </summary>
    void DrawerBtnPress()
    {
        if (drawerMenu.IsDrawerChangingState || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            return;
        }
        CloseTutorialForCanClose();
        if (!hasInitSelf || isPlayerFlagMoving
            || GameDate.GetCurrentSceneIndex() != GameDate.SceneName.BigLv
            || GameDate.GetCurrBigLvShowState() != GameDate.BigLvShowState.Normal)
        {
            return;
        }
        drawerMenu.IsDrawerShowing = !drawerMenu.IsDrawerShowing;
    }

    void AnnouncementBtnPress()
    {
        CloseTutorialForCanClose();
        if (!hasInitSelf || isPlayerFlagMoving || randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            return;
        }
    }

    void GrowTaskBtnPress()
    {
        CloseTutorialForCanClose();
        if (!hasInitSelf || isPlayerFlagMoving || randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            return;
        }
    }

    /// <summary>
    /// Opens mail only after the network check succeeded and the list is downloaded. A successful
    /// check without mail shows the no-response popup, and a failed check shows the network-error
    /// popup, both with localized text. While either popup is active, Update's back-key path does
    /// nothing.
    /// </summary>
    void MailBtnPress()
    {
        CloseTutorialForCanClose();
        if (this.QuitApp != null && this.QuitApp.activeSelf)
        {
            return;
        }

        if (!hasInitSelf || isPlayerFlagMoving ||
            randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            return;
        }

        if (currSceneIndex != GameDate.SceneName.BigLv ||
            (currBigLvState != GameDate.BigLvShowState.Normal))
        {
            return;
        }

        if (TVersion.NetSuccess)
        {
            CloseTutorialForCanClose();
            if (this.hasDownloadInfoSign_mail == false)
            {
                this.NetWithNoResponseError.SetActive(true);

                this.NetWithNoResponseError.transform.Find("bg_nWNREMenu/noResponseTipWord").GetComponent<TextMesh>().text = mulLanguageTextData.errorTip_netWithNoResponseErrorInMainMenu;

                SetIsAllowDrag(false);
            }
            else
            {
                currBigLvState = GameDate.BigLvShowState.mail;
                GameDate.SetCurrBigLvShowState(currBigLvState);
                SetIsAllowDrag(false);

                if (this.mailMenuObj != null)
                {
                    this.mailMenuObj.GetComponent<mailListMenu>().InitMailListMenu();
                }
            }
        }
        else
        {
            this.NetError.SetActive(true);

            this.NetError.transform.Find("bg_netErrorMenu/lessTipWord").GetComponent<TextMesh>().text =
                mulLanguageTextData.errorTip_netErrorInMainMenu;
            SetIsAllowDrag(false);
        }
    }

    /// <summary>
    /// Every accepted press instantiates a new Bag prefab with parent null. Its close event returns
    /// the map to Normal.
    /// </summary>
    void BagPressed()
    {
        CloseTutorialForCanClose();
        if (!hasInitSelf || isPlayerFlagMoving
            || randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            return;
        }

        if (currSceneIndex != GameDate.SceneName.BigLv ||
            (currBigLvState != GameDate.BigLvShowState.Normal && currBigLvState != GameDate.BigLvShowState.beiBao))
        {
            return;
        }

        if (tutorialPfb.isShowingTutorial && beiBaoBtnObj != null)
        {
            if (beiBaoBtnObj.transform.position.z != shopBtnObj.transform.position.z)
            {
                beiBaoBtnObj.transform.position = new Vector3(beiBaoBtnObj.transform.position.x, 
                    beiBaoBtnObj.transform.position.y, shopBtnObj.transform.position.z);

                CloseTutorial();
            }
        }

        currBigLvState = GameDate.BigLvShowState.beiBao;
        GameDate.SetCurrBigLvShowState(currBigLvState);
        SetIsAllowDrag(false);
        GameObject o = UnityEngine.Object.Instantiate(Resources.Load("Bag/Bag")) as GameObject;
        o.transform.parent=null;
        o.GetComponent<BagControls>().closeMenuBtnEvent += SetBigLvSceneStateNormal;

    }

    /// <summary>
    /// Like the bag, a new mystery-shop instance is created per press, moved to z -20, and reports
    /// closing through SetBigLvSceneStateNormal.
    /// </summary>
    void mysteryShopPressed()
    {
        CloseTutorialForCanClose();
        if (!hasInitSelf || isPlayerFlagMoving
            || randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            return;
        }

        if (currSceneIndex != GameDate.SceneName.BigLv ||
            (currBigLvState != GameDate.BigLvShowState.Normal && currBigLvState != GameDate.BigLvShowState.mysteryShop))
        {
            return;
        }

        currBigLvState = GameDate.BigLvShowState.mysteryShop;
        GameDate.SetCurrBigLvShowState(currBigLvState);
        SetIsAllowDrag(false);
        GameObject o = UnityEngine.Object.Instantiate(Resources.Load("mysteryShop/mysteryShop")) as GameObject;
        o.transform.parent = null;
        o.transform.position = new Vector3(o.transform.position.x, o.transform.position.y,-20f);
        o.GetComponent<mysteryShopControl>().closeMenuBtnEvent += SetBigLvSceneStateNormal;

        BuriedPoint.ClickActivityPoint(3);
        BuriedPoint.CollectActivityPoint(3);
    }

    /// <summary>
    /// Opens the turntable through its static starter. The callback returns the map to Normal.
    /// </summary>
    void TurnTableBtnPress()
    {
        CloseTutorialForCanClose();
        if (!hasInitSelf || isPlayerFlagMoving
            || randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            return;
        }

        if (currSceneIndex != GameDate.SceneName.BigLv ||
            (currBigLvState != GameDate.BigLvShowState.Normal && currBigLvState != GameDate.BigLvShowState.turnTable))
        {
            return;
        }

        currBigLvState = GameDate.BigLvShowState.turnTable;
        GameDate.SetCurrBigLvShowState(currBigLvState);
        SetIsAllowDrag(false);
        Turntable.StartTurntable(delegate()
		{   //显示关卡		               
		    SetBigLvSceneStateNormal();
		});

        BuriedPoint.YouXiGongNengPoint(4);
        BuriedPoint.ClickActivityPoint(4);
        BuriedPoint.CollectActivityPoint(4);
    }

    /// <summary>
    /// Needs both the version and network checks to have succeeded, plus the activity info and the
    /// login-day count. Otherwise it shows the matching error popup.
    /// </summary>
    void ActivityBtnPress()
    {
        CloseTutorialForCanClose();
        if (this.QuitApp != null && this.QuitApp.activeSelf)
        {
            return;
        }

        if (!hasInitSelf || isPlayerFlagMoving
            || randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            return;
        }

        if (currSceneIndex != GameDate.SceneName.BigLv ||
            (currBigLvState != GameDate.BigLvShowState.Normal && currBigLvState != GameDate.BigLvShowState.activity))
        {
            return;
        }

        if (tutorialPfb.isShowingTutorial && activityBtnObj != null)
        {
            if (activityBtnObj.transform.position.z != shopBtnObj.transform.position.z)
            {
                activityBtnObj.transform.position = new Vector3(activityBtnObj.transform.position.x,
                    activityBtnObj.transform.position.y, shopBtnObj.transform.position.z);

                CloseTutorial();
            }
        }

        if (TVersion.VersionSuccess && TVersion.NetSuccess)
        {
            CloseTutorialForCanClose();
            if (this.hasDownloadInfoSign_activity == false || this.hasDownloadInfoSign_loginDayNum_loginAwardActivity == false)
            {
                this.NetWithNoResponseError.SetActive(true);

                this.NetWithNoResponseError.transform.Find("bg_nWNREMenu/noResponseTipWord").GetComponent<TextMesh>().text = mulLanguageTextData.errorTip_netWithNoResponseErrorInMainMenu;

                SetIsAllowDrag(false);
            }
            else
            {
                currBigLvState = GameDate.BigLvShowState.activity;
                GameDate.SetCurrBigLvShowState(currBigLvState);
                SetIsAllowDrag(false);

                if (this.activitysMenuObj != null)
                {
                    this.activitysMenuObj.GetComponent<activitysListMenuManager>().InitSelf();
                }
            }
        }
        else
        {
            this.NetError.SetActive(true);

            this.NetError.transform.Find("bg_netErrorMenu/lessTipWord").GetComponent<TextMesh>().text =
                mulLanguageTextData.errorTip_netErrorInMainMenu;
            SetIsAllowDrag(false);
        }
    }

    /// <summary>
    /// Advances one step: title to map, map to ready screen, ready screen to the level. From the
    /// ready screen it caches Game and saves the map state with GameReady as the previous scene. It
    /// records stats when the chosen level is the next one to pass, then loads the level 0.3 s
    /// later through JumpToGame.
    /// </summary>
    void ToNextBtnPress()
    {
        CloseTutorialForCanClose();
        if (GameDate.IsSound())
            GameDate.PlaySound(gameObject.audio, clickS);

        if (currSceneIndex == GameDate.SceneName.Main)
        {
            currBigLvState = GameDate.BigLvShowState.Normal;
            GameDate.SetCurrBigLvShowState(currBigLvState);
            ReSetLastTimeForAd();
            ShowBigSelectScene();
            HideMainMenuScene();
        }
        else if (currSceneIndex == GameDate.SceneName.BigLv)
        {
            // ShowGameReadyScene runs first so the current scene is already GameReady when
            // HideBigMenuScene checks it, which keeps the map as a backdrop.
            ShowGameReadyScene();
            HideBigMenuScene();
        }
        else if (currSceneIndex == GameDate.SceneName.GameReady)
        {
            currSceneIndex = GameDate.SceneName.Game;
            GameDate.SetCurrBigLvShowState(currBigLvState);

            lastSceneIndex = GameDate.SceneName.GameReady;
            GameDate.SetLastSceneIndex(lastSceneIndex);
            
            if (GameDate.bigLevelIndex > 0 && GameDate.GetNextWaitToPassLevelIndex() == GameDate.bigLevelIndex)
            {
                BuriedPoint.CollectStageDrainPoint(GameDate.bigLevelIndex);
            }

            GameDate.StoreBuriedPointForCollectStageUseVegetablesPoint();
            
            Invoke("JumpToGame", 0.3f);
        }
        
    }

    /// <summary>
    /// Saves Normal, Launch and Game as map state, previous and current scene. When this scene
    /// loads again, InitSelf sees Game and opens the map. It then loads the loading scene
    /// asynchronously, with nowLevel set to mainMenu.
    /// </summary>
    void JumpToGame()
    {
        GameDate.SetCurrBigLvShowState(GameDate.BigLvShowState.Normal);
        GameDate.SetLastSceneIndex(GameDate.SceneName.Launch);
        GameDate.SetCurrentSceneIndex(GameDate.SceneName.Game);

        GameDate.nowLevel = "mainMenu";
        Application.LoadLevelAsync("loading");
    }

    /// <summary>
    /// Common return path for child menus. It acts only from the map or the shop while the map
    /// state is not Normal. If the upgrade menu was entered from the ready screen, it goes back
    /// there. The state is cleared only after that check, so the test sees PcUpgrade. Counts,
    /// layout and red points are then refreshed.
    /// </summary>
    public void SetBigLvSceneStateNormal()
    {
        if (this.currSceneIndex == GameDate.SceneName.BigLv || this.currSceneIndex == GameDate.SceneName.Shop)
        {
            if (this.currBigLvState != GameDate.BigLvShowState.Normal)
            {
                PlaySoundOfCancelS();

                currSceneIndex = GameDate.SceneName.BigLv;
                GameDate.SetCurrentSceneIndex(currSceneIndex);
                ReSetLastTimeForAd();

                SetIsAllowDrag(true);

                if (gameReadyScene.Instance.isFromGameReadySceneToPcUpgradeMenu && currBigLvState == GameDate.BigLvShowState.PcUpgrade)
                {
                    ShowGameReadyScene();
                    HideBigMenuScene();
                }

                currBigLvState = GameDate.BigLvShowState.Normal;
                GameDate.SetCurrBigLvShowState(currBigLvState);

                UpdateTotalGemNumInBigLvScene();
                UpdateTotalNutrientInBigLvScene();
                CheckShowBtnsWhenShowBigSelectScene();
                GetComponent<redPointSignControl>().UpdateAllRedPointSigns();
            }
        }
    }

    /// <summary>
    /// Reloads the saved map state into the cached field, then opens the shop.
    /// </summary>
    void SetBigLvSceneStateShowShop()
    {
        if (currSceneIndex == GameDate.SceneName.BigLv)
        {
            if (currBigLvState == GameDate.BigLvShowState.AddPowerMenu || currBigLvState != GameDate.BigLvShowState.Normal)
            {
                currBigLvState = GameDate.GetCurrBigLvShowState();

                ShopBtnPress();
            }
        }
    }

    /// <summary>
    /// Clears the state first so the shop's page selection sees Normal together with the add-power
    /// flag and opens page 3.
    /// </summary>
    public void SetBigLvSceneStateShowShopAddPowerPage()
    {
        this.currBigLvState = GameDate.BigLvShowState.Normal;

        isTapRTAddPowerBtn = true;
        ShopBtnPress();
    }

    /// <summary>
    /// Same for the gem page: the state is cleared first and the gem flag set, so the shop opens
    /// page 1.
    /// </summary>
    public void SetBigLvSceneStateShowShopAddIapPage()
    {
        this.currBigLvState = GameDate.BigLvShowState.Normal;

        isTapRTAddGemBtn = true;
        ShopBtnPress();
    }

    /// <summary>
    /// Chooses the next unpassed level and calls ToNextBtnPress, which opens the ready screen from
    /// the map.
    /// </summary>
    public void SetBigLvSceneStateShowGameReadyMenu()
    {
        this.currBigLvState = GameDate.BigLvShowState.Normal;

        GameDate.bigLevelIndex = GameDate.GetNextWaitToPassLevelIndex();
        this.ToNextBtnPress();
    }

    /// <summary>
    /// From the ready screen to the shop's gem page. The ready screen is hidden and the map
    /// restored and shown first, because ShopBtnPress only acts while the map is current.
    /// </summary>
    void SetGameReadySceneStateToBigLvShowShop()
    {
        HideGameReadyScene();

        PlaySoundOfCancelS();

        currSceneIndex = GameDate.SceneName.BigLv;
        GameDate.SetCurrentSceneIndex(currSceneIndex);
        currBigLvState = GameDate.BigLvShowState.Normal;
        GameDate.SetCurrBigLvShowState(currBigLvState);
        ReSetLastTimeForAd();

        SetIsAllowDrag(true);

        ShowBigSelectScene();

        isTapRTAddGemBtn = true;
        ShopBtnPress();
    }

    /// <summary>
    /// Same hand-off to the upgrade menu. The map must be current and in Normal before
    /// PcUpgradeBtnPress accepts it.
    /// </summary>
    void SetGameReadySceneStateToBigLvShowPcUpgrade()
    {
        HideGameReadyScene();

        if (GameDate.IsSound())
        {
            GameDate.PlaySound(gameObject.audio, clickS);
        }

        currSceneIndex = GameDate.SceneName.BigLv;
        GameDate.SetCurrentSceneIndex(currSceneIndex);
        currBigLvState = GameDate.BigLvShowState.Normal;
        GameDate.SetCurrBigLvShowState(currBigLvState);
        ReSetLastTimeForAd();

        SetIsAllowDrag(true);

        ShowBigSelectScene();

        PcUpgradeBtnPress();
    }

    /// <summary>
    /// Entered from the ore and treasure menu. The change applies only from the plain map, so a
    /// second open request is ignored.
    /// </summary>
    private void SetBigLvSceneStateGetOre()
    {
        if (currSceneIndex == GameDate.SceneName.BigLv)
        {
            if (currBigLvState == GameDate.BigLvShowState.Normal)
            {
                if (GameDate.IsSound())
                {
                    GameDate.PlaySound(gameObject.audio, clickS);
                }

                currBigLvState = GameDate.BigLvShowState.GetOreMenu;
                GameDate.SetCurrBigLvShowState(currBigLvState);

                SetIsAllowDrag(false);
            }
        }
    }

    private void SetBigLvSceneStateGetTreasure()
    {
        if (currSceneIndex == GameDate.SceneName.BigLv)
        {
            if (currBigLvState == GameDate.BigLvShowState.Normal)
            {
                if (GameDate.IsSound())
                {
                    GameDate.PlaySound(gameObject.audio, clickS);
                }

                currBigLvState = GameDate.BigLvShowState.GetTreasureMenu;
                GameDate.SetCurrBigLvShowState(currBigLvState);

                SetIsAllowDrag(false);
            }
        }
    }

    /// <summary>
    /// Closing the shop through the back-key path leaves the map in Normal, which the turntable
    /// handler requires.
    /// </summary>
    private void SetShopSceneToTurnTableScene()
    {
        BackBtnPressOnDevice();
        TurnTableBtnPress();
    }

    /// <summary>
    /// ShowBigSelectScene sets the scene back to BigLv, so the scene is not assigned before it.
    /// </summary>
    void FromGameReadyToBigLvSceneStateNormal()
    {

        HideGameReadyScene();

        PlaySoundOfCancelS();

        currBigLvState = GameDate.BigLvShowState.Normal;
        GameDate.SetCurrBigLvShowState(currBigLvState);
        ReSetLastTimeForAd();

        SetIsAllowDrag(true);

        ShowBigSelectScene();
    }

    /// <summary>
    /// Back to the map in Normal, then the add-power path opens shop page 3.
    /// </summary>
    void FromGameReadyToBigLvSceneStateAddPower()
    {
        HideGameReadyScene();

        currSceneIndex = GameDate.SceneName.BigLv;
        GameDate.SetCurrentSceneIndex(currSceneIndex);
        currBigLvState = GameDate.BigLvShowState.Normal;
        GameDate.SetCurrBigLvShowState(currBigLvState);
        ReSetLastTimeForAd();

        SetIsAllowDrag(false);

        ShowBigSelectScene();

        AddPowerBtnPress();
    }

    /// <summary>
    /// Register button on the map. The state switches to SignMenu so the back key and Update treat
    /// the dock as open.
    /// </summary>
    void RegistBtnPress()
    {
        CloseTutorialForCanClose();
        if (!hasInitSelf || isPlayerFlagMoving
            || randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            return;
        }

        if (currSceneIndex != GameDate.SceneName.BigLv ||
            (currBigLvState != GameDate.BigLvShowState.Normal))
        {
            return;
        }

        currBigLvState = GameDate.BigLvShowState.SignMenu;
        GameDate.SetCurrBigLvShowState(currBigLvState);
        SetIsAllowDrag(false);
        registDockObj.GetComponent<registDock>().CheckIsShowRegistMenuInBigLvScene();

        BuriedPoint.YouXiGongNengPoint(6);
    }

    /// <summary>
    /// Hides this button and re-arms the one-time idle ad.
    /// </summary>
    void backToMainMenuBtnPress_onlyShowForIos()
    {
        CloseTutorialForCanClose();
        if (!hasInitSelf || isPlayerFlagMoving || randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            return;
        }

        if (backToMainMenuBtnOnlyShowForIos.activeSelf)
        {
			blnAD = true;
            backToMainMenuBtnOnlyShowForIos.SetActive(false);
        }
    }

    /// <summary>
    /// First-show gem display, using the raw bag count; later refreshes go through the capped
    /// update below.
    /// </summary>
    private void ShowTotalGemNumInBigLvScene()
    {
        int gemNum = BagControls.getBagData(PropBaseDataClass.PropID.gemStone);
        addGemBtnObj.GetComponent<numsAndIcoDsp>().SetIcoAndNumObj(false, false, true, false, gemNum);
    }

    /// <summary>
    /// Shows the gem count capped at the gem's ownership limit from prop data 0. Example: with a
    /// limit of 999 and 1200 held, 999 is shown.
    /// </summary>
    private void UpdateTotalGemNumInBigLvScene()
    {
        int gemNum = BagControls.getBagData(PropBaseDataClass.PropID.gemStone);

        int maxOwnedValue = PropBaseDataClass.Instance.getPropData(0)._limitOwn;

        gemNum = gemNum > maxOwnedValue ? maxOwnedValue : gemNum;

        addGemBtnObj.GetComponent<numsAndIcoDsp>().UpdateNumsObj(gemNum);
    }

    public void UpdateAllShowGemObjs()
    {
        UpdateTotalGemNumInBigLvScene();
    }

    /// <summary>
    /// Same cap logic for nutrients, using the limit of prop data 100.
    /// </summary>
    public void UpdateTotalNutrientInBigLvScene()
    {
        int nutrientNum = BagControls.getBagData(PropBaseDataClass.PropID.allYf);

        int maxOwnedValue = PropBaseDataClass.Instance.getPropData(100)._limitOwn;

        nutrientNum = nutrientNum > maxOwnedValue ? maxOwnedValue : nutrientNum;

        totalNutrientNumObj.GetComponent<numsDsp>().SetNumsArr(nutrientNum);
    }

    public void PlaySoundOfCancelS()
    {
        if (GameDate.IsSound())
        {
            GameDate.PlaySound(audio, cancelS);
        }
    }

    private void PlaySoundOfWindowS()
    {
        if (GameDate.IsSound())
        {
            GameDate.PlaySound(audio, popUpS);
        }
    }

    /// <summary>
    /// Maps vegetable types 2 to 8 to their unlock clips. Any other type plays nothing.
    /// </summary>
    public void PlaySoundOfUnlockOnePc(int pcType)
    {
        if (!GameDate.IsSound())
        {
            return;
        }

        if (pcType == 2)
        {
            GameDate.PlaySound(audio, c_potatoS1);
        }
        else if (pcType == 3)
        {
            GameDate.PlaySound(audio, c_radishS1);
        }
        else if (pcType == 4)
        {
            GameDate.PlaySound(audio, c_onionS1);
        }
        else if (pcType == 5)
        {
            GameDate.PlaySound(audio, c_mushroomS1);
        }
        else if (pcType == 6)
        {
            GameDate.PlaySound(audio, c_peaS1);
        }
        else if (pcType == 7)
        {
            GameDate.PlaySound(audio, c_eggplantS1);
        }
        else if (pcType == 8)
        {
            GameDate.PlaySound(audio, c_pepperS1);
        }
    }
	
	/// <summary>
	/// True only in the window after exactly 3 passed levels, when the gem tutorial and its bag key
	/// are done but the level-4 tutorial is not. Most button handlers refuse taps during this
	/// window, and CheckIsShowTutorial opens the level-4 tutorial.
	/// </summary>
	private bool IsWaitToShowTutorialForToTapBigLv4Btn()
    {
        if (GameDate.GetHasPassedBigLvNums() == 3 && tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapGemLiBaoBtnWhenPassBigLv3) &&
            PlayerPrefs.HasKey("tutorialcsf_stargembag1") && tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapBigLv4Btn) == false)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Builds the sprite name from the prefix icon_tx and a suffix chosen by the vegetable in use.
    /// Example: type 3 gives icon_tx07. Unknown types return early and leave the current sprite
    /// unchanged.
    /// </summary>
    private void SetFlagIcon()
    {
        tk2dSprite iconObj = playerFlagObj.GetComponent<tk2dSprite>();

        int useIndex = GameDate.GetUsePcTypeInGame();
        string iconName = "icon_tx";

        switch (useIndex)
        {
            case 1:
                iconName = iconName + "04";
                break;
            case 2:
                iconName = iconName + "05";
                break;
            case 3:
                iconName = iconName + "07";
                break;
            case 4:
                iconName = iconName + "08";
                break;
            case 5:
                iconName = iconName + "10";
                break;
            case 6:
                iconName = iconName + "06";
                break;
            case 7:
                iconName = iconName + "09";
                break;
            case 8:
                iconName = iconName + "11";
                break;
            default:
                {
                    return;
                }
        }

        iconObj.SetSprite(iconName);
    }

	/// <summary>
	/// Starts the daily challenge from the plain map. The dayChalleng state makes
	/// ShowGameReadyScene rebuild the ready screen through ToNextBtnPress.
	/// </summary>
	private void dayChallenge()
	{
		CloseTutorialForCanClose();
		if (!hasInitSelf || isPlayerFlagMoving
			|| randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
		{
			return;
		}

		if (currSceneIndex != GameDate.SceneName.BigLv ||
			(currBigLvState != GameDate.BigLvShowState.Normal))
		{
			return;
		}

		currBigLvState = GameDate.BigLvShowState.dayChalleng;
		GameDate.SetCurrBigLvShowState(currBigLvState);
		SetIsAllowDrag(false);
		GameDate.BigLvShowState currBigLvState0 = GameDate.GetCurrBigLvShowState();
		GameDate.SetCurrBigLvShowState(GameDate.BigLvShowState.dayChalleng);
		ToNextBtnPress();
	}

    /// <summary>
    /// If a tutorial pulled the box button forward and set targetScale to 1, both are restored: z
    /// back to the shop's and scale to 1.1. The daily box callback returns the map to Normal.
    /// </summary>
    private void mjBoxBtnPress()
    {
        CloseTutorialForCanClose();
        if (!hasInitSelf || isPlayerFlagMoving
            || randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            return;
        }

        if (currSceneIndex != GameDate.SceneName.BigLv ||
            (currBigLvState != GameDate.BigLvShowState.Normal))
        {
            return;
        }

        if (tutorialPfb.isShowingTutorial && mjBoxBtn != null)
        {
            if (mjBoxBtn.transform.position.z != shopBtnObj.transform.position.z)
            {
                mjBoxBtn.transform.position = new Vector3(mjBoxBtn.transform.position.x,
                    mjBoxBtn.transform.position.y, shopBtnObj.transform.position.z);

                mjBoxBtn.GetComponent<tk2dButton>().targetScale = 1.1f;
                CloseTutorial();
            }
        }

        currBigLvState = GameDate.BigLvShowState.mjBox;
        GameDate.SetCurrBigLvShowState(currBigLvState);
        SetIsAllowDrag(false);
        DailyTreasureBox.StartDailyTreasureBox(delegate()
		{   //显示关卡		               
		    SetBigLvSceneStateNormal();
		});
    }
    #region Test
    /// <summary>
    /// The key is today's date string plus the event name. The first call for an event on a given
    /// day stores 100 and returns true; later calls that day return false.
    /// </summary>
    private bool CheckDailyCanUpdate(string eventname)
    {   
        System.DateTime nowtime = System.DateTime.Now;
        string timestr = nowtime.Date.ToString();
        if (UnityEngine.PlayerPrefs.GetInt(timestr+eventname) != 100)
        {
            UnityEngine.PlayerPrefs.SetInt(timestr+eventname, 100);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Mode 0 compares now with dailyLevelTime and writes it only when the key is missing. Mode 1
    /// uses dailyLevelTime_Radom and rewrites it with now on every call, so each call compares
    /// against the previous call. Both return true on first use and when a later day of the same
    /// month, or a later month, is seen. Example: stored 3 March and now 5 March give true.
    /// </summary>
    private bool isRefreshDailyRandomLevel(int isShow=0)
    {   //频繁调用，导致一个月每天可以刷新多次！ 设置两个判断 一个表示每日挑战，一个表示刷新关卡
        if (isShow == 0)
        {
            System.DateTime nowtime = System.DateTime.Now;
            if (!UnityEngine.PlayerPrefs.HasKey("dailyLevelTime"))
            {
                UnityEngine.PlayerPrefs.SetString("dailyLevelTime",nowtime.ToString());
                return true;
            }
            System.DateTime timestr = System.DateTime.Parse(UnityEngine.PlayerPrefs.GetString("dailyLevelTime"));
            if (nowtime.Month == timestr.Month)
            {
                if (nowtime.Day == timestr.Day)
                {
                    return false;
                }
                else if (nowtime.Day != timestr.Day && nowtime.Day - timestr.Day >= 1)
                {
                    return true;
                }
            }
            else if (nowtime.Month != timestr.Month && nowtime.Month - timestr.Month >= 1)
            {
                return true;
            }
        }
        else if(isShow==1)
        {
            System.DateTime nowtime = System.DateTime.Now;
            if (!UnityEngine.PlayerPrefs.HasKey("dailyLevelTime_Radom"))
            {
                UnityEngine.PlayerPrefs.SetString("dailyLevelTime_Radom", nowtime.ToString());
                return true;
            }
            System.DateTime timestr = System.DateTime.Parse(UnityEngine.PlayerPrefs.GetString("dailyLevelTime_Radom"));
            if (nowtime.Month == timestr.Month)
            {
                if (nowtime.Day == timestr.Day)
                {
                    UnityEngine.PlayerPrefs.SetString("dailyLevelTime_Radom", System.DateTime.Now.ToString());
                    return false;
                }
                else if (nowtime.Day != timestr.Day && nowtime.Day - timestr.Day >= 1)
                {
                    UnityEngine.PlayerPrefs.SetString("dailyLevelTime_Radom", System.DateTime.Now.ToString());
                    return true;
                }
            }
            else if (nowtime.Month != timestr.Month && nowtime.Month - timestr.Month >= 1)
            {
                UnityEngine.PlayerPrefs.SetString("dailyLevelTime_Radom", System.DateTime.Now.ToString());
                return true;
            }
            UnityEngine.PlayerPrefs.SetString("dailyLevelTime_Radom", System.DateTime.Now.ToString());
        }
        return false;
    }
    #endregion
    /// <summary>
    /// Puts the additive-level button back on the same z as the first level button after its
    /// tutorial brought it 20 units forward. It needs btnsArr[0] to exist.
    /// </summary>
    public void ResetFirstAppearAdditiveLvBtnPos()
    {
        if (firstAppearAdditiveLvBtnObj != null)
        {
            if (firstAppearAdditiveLvBtnObj.transform.position.z != btnsArr[0].transform.position.z)
            {
                firstAppearAdditiveLvBtnObj.transform.position = new Vector3(firstAppearAdditiveLvBtnObj.transform.position.x,
                                                                        firstAppearAdditiveLvBtnObj.transform.position.y, btnsArr[0].transform.position.z);
            }
        }
    }

    /// <summary>
    /// Mutes game audio, asks the platform for a rewarded ad, then polls the shared result every
    /// 0.1 s.
    /// </summary>
    private void VideoAdBtnPress(VideoAdBtnShowConditionEnumType conditionType)
    {
        CloseTutorialForCanClose();

        if (!hasInitSelf || isPlayerFlagMoving ||
            randomYfBagGetMenu.isShowingRandomYfBagGetMenu || IsWaitToShowTutorialForToTapBigLv4Btn())
        {
            return;
        }

        if (currSceneIndex != GameDate.SceneName.BigLv ||
            (currBigLvState != GameDate.BigLvShowState.Normal))
        {
            return;
        }

        GameDate.CloseAdsAudio();

        PlatformInterface.getInstance().advertisement();

        InvokeRepeating("waitAdvertisementResult", 0f, 0.1f);
    }

    /// <summary>
    /// Polled until the platform reports an outcome. Either outcome restores audio, starts the
    /// button's cooldown, stops polling and resets the shared result to None, so a stale value is
    /// not read by the next ad. Success also adds 3 gems, refreshes the count and shows the reward
    /// popup.
    /// </summary>
    private void waitAdvertisementResult()
    {
        if (unityPlatformMessageHandle.AdvertisementResultType == unityPlatformMessageHandle.UnityPlatformAdvertisementResultType.Success)
        {
            GameDate.OpenAdsAudio();

            showVideoAdBtnObj.GetComponent<videoAdBtnControl>().OpenAndStoreCdTime();

            CancelInvoke("waitAdvertisementResult");

            unityPlatformMessageHandle.AdvertisementResultType = unityPlatformMessageHandle.UnityPlatformAdvertisementResultType.None;

            BagControls.updateBagData(PropBaseDataClass.PropID.gemStone, 3);

            this.UpdateTotalGemNumInBigLvScene();

            this.ToShowGetRewardMenu(iapControl.iapGemRewardIcoName, 3);
        }
        else if (unityPlatformMessageHandle.AdvertisementResultType == unityPlatformMessageHandle.UnityPlatformAdvertisementResultType.Fail)
        {
            GameDate.OpenAdsAudio();

            showVideoAdBtnObj.GetComponent<videoAdBtnControl>().OpenAndStoreCdTime();

            CancelInvoke("waitAdvertisementResult");

            unityPlatformMessageHandle.AdvertisementResultType = unityPlatformMessageHandle.UnityPlatformAdvertisementResultType.None;
        }
    }

    /// <summary>
    /// Creates a new reward popup on each call, placed where the NetError popup sits and under the
    /// same parent, then fills in the icon and count.
    /// </summary>
    private void ToShowGetRewardMenu(string icoName, int rewardNums)
    {
        PlaySoundOfWindowS();
        GameObject propSuccessBuyObj = Instantiate(Resources.Load("propBuySuccessMenuPfb")) as GameObject;
        propSuccessBuyObj.transform.parent = NetError.transform.parent;
        propSuccessBuyObj.transform.position = NetError.transform.position;
        Camera theViewCamera = shopBtnObj.GetComponent<tk2dButton>().viewCamera;
        propSuccessBuyObj.GetComponent<propBuySuccessMenu>().theBtnViewCamera = theViewCamera;
        propSuccessBuyObj.GetComponent<propBuySuccessMenu>().playCancelSoundEvent += PlaySoundOfCancelS;
        propSuccessBuyObj.SetActive(true);
        propSuccessBuyObj.GetComponent<propBuySuccessMenu>().InitPropSuccessMenu(icoName, rewardNums);
    }
}
