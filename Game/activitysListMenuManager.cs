/*
 * Drives an activity list menu with one page per activity: login award, daily mission, limited
 * packet and limited shop. InitSelf fetches the four activity objects from the TActivityManager
 * once. It then builds page buttons for the activities whose open window includes now, and opens a
 * page through ShowOneAcPage. Each availability check also keeps the shortest positive time until
 * an activity ends, and Update uses that time to hide expired buttons and rebuild the list. Child
 * page menus report through the public sub-state fields, which gate page switching and the
 * pop-ups; closing resets them, and outside listeners hear through events.
 */
using System.Collections;
using TCheat;
using UnityEngine;

public class activitysListMenuManager : MonoBehaviour
{
    // need set in unity editor
    public GameObject[] notChooseLable = null;
    /// <summary>
    /// Selected-tab highlights switched by mutexGameObject, as chosen in ShowOneAcPage: index 0
    /// limited packet, 1 daily mission, 2 login award, 3 limited shop.
    /// </summary>
    public GameObject[] chooseLable = null;
    /// <summary>
    /// Hidden when the list closes and shown again by InitSelf on every call after the first.
    /// </summary>
    public GameObject pageBtnParentObj = null;
    /// <summary>
    /// Must carry a tk2dCamera; its camera is handed to each page button when that button is set
    /// up.
    /// </summary>
    public GameObject pageCameraObj = null;
    public GameObject loginPageMenuObj = null;
    public GameObject dailyMissionPageMenuObj = null;
    public GameObject lmtPacketPageMenuObj = null;
    public GameObject lmtShopPageMenuObj = null;
    public GameObject closeListMenuBtnObj = null;
    public GameObject lessMoneyMenuForGemObj = null;

    /// <summary>
    /// Backdrop, mask, top bar and back button are shown together in InitSelf. They are hidden
    /// together when the list closes and when the top bar sends the player to the shop.
    /// </summary>
    public GameObject BG = null;
    public GameObject Mask = null;
    public GameObject ToupUI = null;
    public GameObject btnBack = null;

    /// <summary>
    /// Pop-ups opened only through the guarded Show methods below, each needing the matching page
    /// and sub-state.
    /// </summary>
    public GameObject willMoreThanMaxNumMenuObj = null;
    public GameObject willMoreThanTextObj = null;
    public GameObject NetWithNoResponseErrorObj = null;

    // for child menu
    public AListShowState currListShowingPageState;
    /// <summary>
    /// These sub-states are set by the child page menus. Any value other than Normal on the page
    /// now showing blocks page switching and the timed activity check, and decides which pop-up may
    /// open. Each is reset to Normal when its page opens and when the list closes.
    /// </summary>
    public LoginPageShowState currLoginPageShowState;
    public DailyMissionPageShowState currDailyMissionPageShowState;
    public LimitPacketPageShowState currLmtPacketPageShowState;
    public LimitShopPageShowState currLmtShopPageShowState;

    /// <summary>
    /// Set by the first InitSelf so the activity lookups run once.
    /// </summary>
    private bool hasInitSelf = false;
    /// <summary>
    /// Gates the timed check in Update; true from InitSelf until CloseActivitysListMenu.
    /// </summary>
    private bool isShowingSelf = false;
    /// <summary>
    /// Page buttons now listed, stored as GameObjects in activity-number order on the first build;
    /// later rebuilds append to the end. Null until the first CheckAndShowInTimePageBtn. The first
    /// entry is the default page.
    /// </summary>
    private ArrayList acPageBtnArrList = null;
    private Vector3 firstPageBtnLocalPos;
    private float disWidth_pageBtn;
    /// <summary>
    /// Time.time of the last button rebuild; the timer in Update counts from here.
    /// </summary>
    private float lastCheckBtnExistTime = 0f;
    /// <summary>
    /// Polling interval, compared directly with differences of Time.time. Zero means no positive
    /// end distance has been seen yet, so Update does not poll.
    /// </summary>
    private float disTimeForCheckBtnExist = 0f;

    // self
    private static activitysListMenuManager inst = null;

    /// <summary>
    /// Fetched once in InitSelf. The availability checks read STime and ETime from these, so
    /// InitSelf must run before any check.
    /// </summary>
    public LoginAwardActivity theLoginActivity = null;

    public DailyMissionActivity theDailMissionActivity = null;

    public LimitPacketManager theLmtPacketActivity = null;

    public LimitShopMarketActivity theLmtShopActivity = null;

    /// <summary>
    /// The events below are raised by direct invocation, so a handler must be attached before the
    /// matching method runs.
    /// </summary>
    public delegate void closeListMenuHandleEvent();

    public event closeListMenuHandleEvent closeListMenuEvent;

    public delegate void playCancelSoundHandleEvent();

    public event playCancelSoundHandleEvent playCancelSoundEvent;

    public delegate void updateTotalGemHandleEvent();

    public event updateTotalGemHandleEvent updateTotalGemEvent;

    public delegate void playWindowSoundHandleEvent();

    public event playWindowSoundHandleEvent playWindowSoundEvent;

    public delegate void closeSelfMenuAndShowShopSceneHandleEvent();

    public delegate void sendMsgForGetOneDayLoginAwardHandleEvent(string oneAwardId);

    public event closeSelfMenuAndShowShopSceneHandleEvent closeSelfMenuAndShowShopSceneEvent;
    public event sendMsgForGetOneDayLoginAwardHandleEvent sendMsgForGetOneDayLoginAwardEvent;

    /// <summary>
    /// Returns the object recorded by the constructor, that is the last one constructed, or null
    /// before any.
    /// </summary>
    public static activitysListMenuManager Instance
    {
        get { return inst; }
    }

    /// <summary>
    /// Runs when Unity creates the component and stores it as the shared instance.
    /// </summary>
    private activitysListMenuManager()
    {
        inst = this;
    }

    // Use this for initialization
    void Start()
    {
        // Routes the top bar's add-gem, add-power and add-nutrient actions to the handlers below;
        // ToupUI must carry a TopUI component.
        ToupUI.GetComponent<TopUI>().addGemAction += addGems;
        ToupUI.GetComponent<TopUI>().addPowerAction += addPower;
        ToupUI.GetComponent<TopUI>().addNutrientAction += addNutrient;

    }

    /// <summary>
    /// Hides all four pages, the backdrop, back button, top bar and mask, then asks mainMenu to
    /// switch the level scene to the shop's purchase page.
    /// </summary>
    private void addGems()
    {
        loginPageMenuObj.SetActive(false);
        dailyMissionPageMenuObj.SetActive(false);
        lmtPacketPageMenuObj.SetActive(false);
        lmtShopPageMenuObj.SetActive(false);
        BG.SetActive(false);
        btnBack.SetActive(false);
        ToupUI.SetActive(false);
        Mask.SetActive(false);
        mainMenu.Instance.SetBigLvSceneStateShowShopAddIapPage();
    }

    /// <summary>
    /// Same hiding as addGems, but opens the shop's power page.
    /// </summary>
    private void addPower()
    {
        loginPageMenuObj.SetActive(false);
        dailyMissionPageMenuObj.SetActive(false);
        lmtPacketPageMenuObj.SetActive(false);
        lmtShopPageMenuObj.SetActive(false);
        BG.SetActive(false);
        btnBack.SetActive(false);
        ToupUI.SetActive(false);
        Mask.SetActive(false);
        mainMenu.Instance.SetBigLvSceneStateShowShopAddPowerPage();
    }

    /// <summary>
    /// Same hiding as addGems and, like it, opens the shop's purchase page.
    /// </summary>
    private void addNutrient()
    {
        loginPageMenuObj.SetActive(false);
        dailyMissionPageMenuObj.SetActive(false);
        lmtPacketPageMenuObj.SetActive(false);
        lmtShopPageMenuObj.SetActive(false);
        BG.SetActive(false);
        btnBack.SetActive(false);
        ToupUI.SetActive(false);
        Mask.SetActive(false);
        mainMenu.Instance.SetBigLvSceneStateShowShopAddIapPage();
    }
    // Update is called once per frame
    void Update()
    {
        // Polls only while the menu is showing and an interval is known. Example: a last rebuild
        // at Time.time 100 with an interval of 120 triggers the check on the first frame at or
        // after 220. If CheckIsCloseAnyActivity returns early, the time stamp is not refreshed, so
        // the check repeats each frame until it gets through.
        if (isShowingSelf)
        {
            if (disTimeForCheckBtnExist > 0)
            {
                if (Time.time - lastCheckBtnExistTime >= disTimeForCheckBtnExist)
                {
                    CheckIsCloseAnyActivity();
                }
            }
        }
    }

    /// <summary>
    /// Opens the list menu. The first call also caches the four activity objects from the
    /// TActivityManager on mainMenu.Instance.tActivityManagerObj. Later calls only show again the
    /// page-button parent that closing hid.
    /// </summary>
    public void InitSelf()
    {
        Debug.Log("activity list menu initSelf()...");
        if (!hasInitSelf)
        {
            Debug.Log("activity list menu initSelf()...1");
            hasInitSelf = true;

            InitVabs();
            theLoginActivity = mainMenu.Instance.tActivityManagerObj.GetComponent<TActivityManager>().GetLoginAwardActivity();
            theDailMissionActivity = mainMenu.Instance.tActivityManagerObj.GetComponent<TActivityManager>().GetDailyMissionActivity();
            theLmtPacketActivity = mainMenu.Instance.tActivityManagerObj.GetComponent<TActivityManager>().GetLimitPacketActivity();
            theLmtShopActivity = mainMenu.Instance.tActivityManagerObj.GetComponent<TActivityManager>().GetLimitShopMarketActivity();

        }
        else
        {
            Debug.Log("activity list menu initSelf()...2");
            pageBtnParentObj.SetActive(true);
        }

        // Reset to None before the button pass. Otherwise ShowOneAcPage could take the requested
        // page as already showing and skip opening it. With the state at None, the pass opens the
        // first listed button's page.
        currListShowingPageState = AListShowState.None;

        lessMoneyMenuForGemObj.SetActive(false);
        willMoreThanMaxNumMenuObj.SetActive(false);
        NetWithNoResponseErrorObj.SetActive(false);
        BG.SetActive(true);
        Mask.SetActive(true);
        ToupUI.SetActive(true);
        btnBack.SetActive(true);
        // Builds or refreshes the page buttons and opens a page; it needs the activity objects
        // fetched above.
        CheckAndShowInTimePageBtn();
        UpdateTotalGem();
        isShowingSelf = true;
    }

    private void InitVabs()
    {
        firstPageBtnLocalPos = new Vector3(-180f, 10f, -0.2f);
        disWidth_pageBtn = 120f;
    }

    /// <summary>
    /// Closes the menu first, then tells the listener through closeListMenuEvent.
    /// </summary>
    public void CloseActivitysListMenuBtnPress()
    {
        CloseActivitysListMenu();
        closeListMenuEvent();
    }

    private void CloseActivitysListMenu()
    {
        // Stops the Update polling.
        isShowingSelf = false;
        if (loginPageMenuObj != null)
        {
            // The login and limited packet pages are told to end touch handling while still
            // active, before they are deactivated below.
            loginPageMenuObj.GetComponent<loginActivityMenu>().EndTouchWhenClose();
        }

        if (lmtPacketPageMenuObj != null)
        {
            lmtPacketPageMenuObj.GetComponent<limitPacketActivityMenu>().EndTouchWhenClose();
        }

        BG.SetActive(false);
        ToupUI.SetActive(false);
        btnBack.SetActive(false);
        Mask.SetActive(false);
        loginPageMenuObj.SetActive(false);
        dailyMissionPageMenuObj.SetActive(false);
        lmtPacketPageMenuObj.SetActive(false);
        lmtShopPageMenuObj.SetActive(false);
        pageBtnParentObj.SetActive(false);
        // Clearing the page state and every sub-state lets ShowOneAcPage open a page freely the
        // next time the menu opens.
        currListShowingPageState = AListShowState.None;

        // init some page state
        currLoginPageShowState = LoginPageShowState.Normal;
        currDailyMissionPageShowState = DailyMissionPageShowState.Normal;
        currLmtPacketPageShowState = LimitPacketPageShowState.Normal;
        currLmtShopPageShowState = LimitShopPageShowState.Normal;
    }

    /// <summary>
    /// Shows the not-enough-gems pop-up only when the limited shop page is showing and its menu has
    /// set the sub-state to ShowLessMoneyMenu; otherwise it does nothing.
    /// </summary>
    public void ShowLessMoneyMenu()
    {
        if (currListShowingPageState == AListShowState.ShowActivityPage_limitShop
            && currLmtShopPageShowState == LimitShopPageShowState.ShowLessMoneyMenu)
        {
            lessMoneyMenuForGemObj.SetActive(true);
        }
    }

    /// <summary>
    /// Under the same guard, hides the pop-up and reports the close back to the shop page through
    /// CloseLessMoneyMenuDone.
    /// </summary>
    private void CancelBtnPressInLessMenu()
    {
        if (currListShowingPageState == AListShowState.ShowActivityPage_limitShop
            && currLmtShopPageShowState == LimitShopPageShowState.ShowLessMoneyMenu)
        {
            lessMoneyMenuForGemObj.SetActive(false);
            lmtShopPageMenuObj.GetComponent<limitShopActivityMenu>().CloseLessMoneyMenuDone();
        }
    }

    /// <summary>
    /// Confirming leaves the activity list for the shop scene through
    /// CloseActivityListMenuAndShowShopScene.
    /// </summary>
    private void OkBtnPressInLessMenu()
    {
        if (currListShowingPageState == AListShowState.ShowActivityPage_limitShop
            && currLmtShopPageShowState == LimitShopPageShowState.ShowLessMoneyMenu)
        {
            lessMoneyMenuForGemObj.SetActive(false);
            CloseActivityListMenuAndShowShopScene();
        }
    }

    /// <summary>
    /// Opens the over-the-limit pop-up for the limited packet page or the limited shop page,
    /// whichever is showing with the ShowWillMoreThanMaxPropNumMenu sub-state.
    /// </summary>
    public void ShowWillMoreThanMaxPropNumMenu(int propId)
    {
        if ((currListShowingPageState == AListShowState.ShowActivityPage_limitPacket
            && currLmtPacketPageShowState == LimitPacketPageShowState.ShowWillMoreThanMaxPropNumMenu)
            || (currListShowingPageState == AListShowState.ShowActivityPage_limitShop
            && currLmtShopPageShowState == LimitShopPageShowState.ShowWillMoreThanMaxPropNumMenu))
        {
            willMoreThanMaxNumMenuObj.SetActive(true);
            string tempStr = GameDate.GetOnePropWillMoreThanMaxNumTextForActivity(propId);
            // The third argument to SetOneTextMesh is the text length minus six; for a
            // 30-character message it is 24.
            int para = tempStr.Length - 6;
            GameDate.SetOneTextMesh(willMoreThanTextObj.GetComponent<TextMesh>(), tempStr, para);
        }
    }

    /// <summary>
    /// Uses the same guard as the show method. The close is reported only to the page that opened
    /// the pop-up, picked by currListShowingPageState.
    /// </summary>
    private void CloseWillMoreThanMenuBtnPress()
    {
        if ((currListShowingPageState == AListShowState.ShowActivityPage_limitPacket
            && currLmtPacketPageShowState == LimitPacketPageShowState.ShowWillMoreThanMaxPropNumMenu)
            ||(currListShowingPageState == AListShowState.ShowActivityPage_limitShop
            && currLmtShopPageShowState == LimitShopPageShowState.ShowWillMoreThanMaxPropNumMenu))
        {
            willMoreThanMaxNumMenuObj.SetActive(false);
            if (currListShowingPageState == AListShowState.ShowActivityPage_limitPacket)
            {
                lmtPacketPageMenuObj.GetComponent<limitPacketActivityMenu>().CloseWillMoreThanMaxPropMenuDone();
            }
            else if (currListShowingPageState == AListShowState.ShowActivityPage_limitShop)
            {
                lmtShopPageMenuObj.GetComponent<limitShopActivityMenu>().CloseWillMoreThanMaxPropMenuDone();
            }
        }
    }

    /// <summary>
    /// Network-error pop-up for the login page, shown only while its sub-state is
    /// ShowNetWithNoResponseError.
    /// </summary>
    public void ShowNetWithNoResponseErrorMenu()
    {
        if (currListShowingPageState == AListShowState.ShowActivityPage_login
            && currLoginPageShowState == LoginPageShowState.ShowNetWithNoResponseError)
        {
            NetWithNoResponseErrorObj.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the error pop-up and reports back to the login page through CloseNetErrorMenuDone.
    /// </summary>
    private void CloseNetWithNoResponseBtnPress()
    {
        if (currListShowingPageState == AListShowState.ShowActivityPage_login
            && currLoginPageShowState == LoginPageShowState.ShowNetWithNoResponseError)
        {
            NetWithNoResponseErrorObj.SetActive(false);
            loginPageMenuObj.GetComponent<loginActivityMenu>().CloseNetErrorMenuDone();
        }
    }

    /// <summary>
    /// Pass-throughs to the login page menu, so outside callers need not look up its component.
    /// </summary>
    public void CloseGetLoginRewardMenu()
    {
        loginPageMenuObj.GetComponent<loginActivityMenu>().CloseGetRewardMenu();
    }

    public void CloseErrorTipMenu()
    {
        loginPageMenuObj.GetComponent<loginActivityMenu>().CloseErrorTipMenu();
    }

    /// <summary>
    /// Login award round trip: the award id goes out through sendMsgForGetOneDayLoginAwardEvent.
    /// The reply, with its state code and award id, or a network failure, comes back through the
    /// two methods below to the login page menu.
    /// </summary>
    public void SendMsgForGetOneLoginAward(string oneDayLoginAwardId)
    {
        sendMsgForGetOneDayLoginAwardEvent(oneDayLoginAwardId);
    }

    public void GetResponseMsgForGetOneDayLoginAwardEvent(int state, string awardID)
    {
        loginPageMenuObj.GetComponent<loginActivityMenu>().GetResponseForNetAward(state, awardID);
    }

    public void GetNetErrorResponseMsgForGetOneDayLoginAward()
    {
        loginPageMenuObj.GetComponent<loginActivityMenu>().GetNetErrorResponseForNetAward();
    }

    public void HidePageBtnsAndArrowBtns()
    {
    }

    /// <summary>
    /// Shows the page camera again and refreshes the gem and nutrient display.
    /// </summary>
    public void ShowPageBtnsAndArrowBtns()
    {
        pageCameraObj.SetActive(true);
        UpdateTotalGem();
    }

    /// <summary>
    /// Sound requests are passed to outside listeners through events.
    /// </summary>
    public void PlayWindowSound()
    {
        playWindowSoundEvent();
    }

    public void PlayCancelSound()
    {
        playCancelSoundEvent();
    }

    /// <summary>
    /// Raises updateTotalGemEvent for listeners first, then redraws the gem and nutrient counts in
    /// the top bar.
    /// </summary>
    public void UpdateTotalGem()
    {
        updateTotalGemEvent();
        ToupUI.GetComponent<TopUI>().UpdateGem();
        ToupUI.GetComponent<TopUI>().UpdateNutrient();
    }

    /// <summary>
    /// Closes the list and sets GameDate's level show state back to Normal, then raises
    /// closeSelfMenuAndShowShopSceneEvent. Until that state is set to activity again, ShowOneAcPage
    /// ignores requests.
    /// </summary>
    public void CloseActivityListMenuAndShowShopScene()
    {
        CloseActivitysListMenu();
        GameDate.SetCurrBigLvShowState(GameDate.BigLvShowState.Normal);
        closeSelfMenuAndShowShopSceneEvent();
    }

    /// <summary>
    /// The first call builds the button list from scratch. Later calls drop deactivated buttons,
    /// add buttons for activities that have opened since, then pick the page to show. Checking
    /// availability also updates the polling interval as a side effect.
    /// </summary>
    private void CheckAndShowInTimePageBtn()
    {
        // Restarts the Update timer.
        lastCheckBtnExistTime = Time.time;
        Camera pageCamera = pageCameraObj.GetComponent<tk2dCamera>().camera;
        if (acPageBtnArrList == null)
        {
            acPageBtnArrList = new ArrayList();
            int showBtnCount = 0;
            // Activity numbers run from 1 to GameDate.MaxActivityNum. The button of an open
            // activity subscribes ShowOneAcPage to its press event and is set up with its type and
            // the page camera; the button of a closed activity is deactivated.
            for (int i = 0; i < GameDate.MaxActivityNum; ++i)
            {
                int activityNo = i + 1;
                TActivityType curtTheActiviType = GetOneActivityType(activityNo);
                if (CheckIsAllowShowOnePageBtn(activityNo))
                {
                    notChooseLable[i].GetComponent<activityPageBtnPfb>().showActivityPageBtnPressEvent += ShowOneAcPage;
                    notChooseLable[i].GetComponent<activityPageBtnPfb>().InitActivityPageBtn(curtTheActiviType, pageCamera);
                    acPageBtnArrList.Add(notChooseLable[i]);
                    ++showBtnCount;
                }
                else
                {
                    notChooseLable[i].SetActive(false);
                    if (IsActivityForLoginAward(activityNo))
                    {
                        continue;
                    }
                    else if (IsActivityForDailyMission(activityNo))
                    {
                        continue;
                    }
                    else if (IsActivityForLmtPacket(activityNo))
                    {
                        continue;
                    }
                    else if (IsActivityForLmtShop(activityNo))
                    {
                        continue;
                    }
                }

            }
        }
        else
        {
            if (acPageBtnArrList == null)
            {
                return;
            }

            // Deactivated buttons are collected first and removed afterwards. Removing from an
            // ArrayList inside a foreach over it would throw InvalidOperationException. Each
            // removed button is destroyed.
            ArrayList removeBtnArrList = new ArrayList();
            foreach (GameObject curtPageBtn in acPageBtnArrList)
            {
                if (!curtPageBtn.activeSelf)
                {
                    removeBtnArrList.Add(curtPageBtn);
                }
            }

            for (int i = 0; i < removeBtnArrList.Count; ++i)
            {

                acPageBtnArrList.Remove(removeBtnArrList[i]);
                Destroy((GameObject)removeBtnArrList[i]);
            }

            int showBtnCount = 0;
            for (int i = 0; i < GameDate.MaxActivityNum; ++i)
            {
                int activityNo = i + 1;
                TActivityType curtTheActiviType = GetOneActivityType(activityNo);
                // A button is added only when its activity is open and no listed button already
                // maps to the same page, so a listed activity is not subscribed a second time.
                bool IsInPageBtnArrList = IsOneActivityInPageBtnArrList(activityNo);
                if (CheckIsAllowShowOnePageBtn(activityNo) && !IsInPageBtnArrList)
                {
                    notChooseLable[i].GetComponent<activityPageBtnPfb>().showActivityPageBtnPressEvent += ShowOneAcPage;
                    notChooseLable[i].GetComponent<activityPageBtnPfb>().InitActivityPageBtn(curtTheActiviType, pageCamera);
                    acPageBtnArrList.Add(notChooseLable[i]);
                    ++showBtnCount;
                }
                else
                {
                    if (IsInPageBtnArrList)
                    {
                        ++showBtnCount;
                    }
                }
            }
        }

        // The default is the first listed button's page; the page already showing wins if its
        // activity is still open. Example: if the limited shop is showing and still open, it is
        // kept, and ShowOneAcPage returns at once because the state is unchanged. If it has
        // closed, the first listed button's page opens.
        if (acPageBtnArrList != null && acPageBtnArrList.Count > 0)
        {
            TActivityType needShowAcPageType = ((GameObject)acPageBtnArrList[0]).GetComponent<activityPageBtnPfb>().GetAcPageType();
            if (currListShowingPageState == AListShowState.ShowActivityPage_login
                && IsAllowShowAcPageBtnForLogin())
            {
                needShowAcPageType = TActivityType.LoginAward;
            }
            else if (currListShowingPageState == AListShowState.ShowActivityPage_dailyMisson
                && IsAllowShowAcPageBtnForDailyMission())
            {
                needShowAcPageType = TActivityType.DailyMisson;
            }
            else if (currListShowingPageState == AListShowState.ShowActivityPage_limitPacket
                && IsAllowShowAcPageBtnForLmtPacket())
            {
                needShowAcPageType = TActivityType.LimitPacket;
            }
            else if (currListShowingPageState == AListShowState.ShowActivityPage_limitShop
                && IsAllowShowAcPageBtnForLmtShop())
            {
                needShowAcPageType = TActivityType.LimitShop;
            }
            ShowOneAcPage(needShowAcPageType);
        }

        CheckIsShowLeftRigthArrowForPageBtns();
    }

    /// <summary>
    /// Maps an activity number to its availability check; a number matching no activity type gives
    /// false. Each check also updates the polling interval.
    /// </summary>
    private bool CheckIsAllowShowOnePageBtn(int activityNo)
    {
        bool res = false;
        if (activityNo == (int)TActivityType.LoginAward)
        {
            res = IsAllowShowAcPageBtnForLogin();
        }
        else if (activityNo == (int)TActivityType.DailyMisson)
        {
            res = IsAllowShowAcPageBtnForDailyMission();
        }
        else if (activityNo == (int)TActivityType.LimitPacket)
        {
            res = IsAllowShowAcPageBtnForLmtPacket();
        }
        else if (activityNo == (int)TActivityType.LimitShop)
        {
            res = IsAllowShowAcPageBtnForLmtShop();
        }
        return res;
    }

    /// <summary>
    /// Numbers 1 to 4 are cast straight to TActivityType; any other number falls back to
    /// LimitPacket. Example: 3 gives (TActivityType)3, while 0 or 5 give LimitPacket.
    /// </summary>
    private TActivityType GetOneActivityType(int activityNo)
    {
        TActivityType res = TActivityType.LimitPacket;
        if (activityNo >= 1 && activityNo < 5)
        {
            res = (TActivityType)activityNo;
        }
        return res;
    }

    /// <summary>
    /// Compares by page state, not by number: the activity number and each listed button's type are
    /// both turned into page states. A number matching no activity defaults to the login page
    /// state. A null or empty list gives false.
    /// </summary>
    private bool IsOneActivityInPageBtnArrList(int activityNo)
    {
        bool res = false;
        AListShowState curtListShowState = AListShowState.ShowActivityPage_login;
        if (IsActivityForLoginAward(activityNo))
        {
            curtListShowState = AListShowState.ShowActivityPage_login;
        }
        else if (IsActivityForDailyMission(activityNo))
        {
            curtListShowState = AListShowState.ShowActivityPage_dailyMisson;
        }
        else if (IsActivityForLmtPacket(activityNo))
        {
            curtListShowState = AListShowState.ShowActivityPage_limitPacket;
        }
        else if (IsActivityForLmtShop(activityNo))
        {
            curtListShowState = AListShowState.ShowActivityPage_limitShop;
        }
        if (acPageBtnArrList == null || acPageBtnArrList.Count == 0)
        {
            return false;
        }
        foreach (GameObject curtPageBtn in acPageBtnArrList)
        {
            TActivityType intThisPageBtnType = curtPageBtn.GetComponent<activityPageBtnPfb>().GetAcPageType();
            AListShowState tempListShowState = GetActivityListPageStateBy(intThisPageBtnType);
            if (tempListShowState == curtListShowState)
            {
                res = true;
                break;
            }
        }

        return res;
    }

    /// <summary>
    /// Each of these tests an activity number against the integer value of one TActivityType
    /// member.
    /// </summary>
    private bool IsActivityForLoginAward(int activityNo)
    {
        return activityNo == (int)TActivityType.LoginAward ? true : false;
    }

    private bool IsActivityForDailyMission(int activityNo)
    {
        return activityNo == (int)TActivityType.DailyMisson ? true : false;
    }

    private bool IsActivityForLmtPacket(int activityNo)
    {
        return activityNo == (int)TActivityType.LimitPacket ? true : false;
    }

    private bool IsActivityForLmtShop(int activityNo)
    {
        return activityNo == (int)TActivityType.LimitShop ? true : false;
    }

    /// <summary>
    /// Every one of these checks also lowers the polling interval. For example, intervals of 300,
    /// 120 and 500 in turn leave it at 120. A zero or negative end distance is ignored.
    /// </summary>
    private bool IsAllowShowAcPageBtnForLogin()
    {
        bool res = false;
        TActivityBean.TTime sTime = theLoginActivity.STime;
        TActivityBean.TTime eTime = theLoginActivity.ETime;

        // The distance is taken before the open-window test, so it can shorten the interval
        // whenever it is positive, whatever the test below returns.
        float tempDisTime = GameDate.GetDisTimeForNowToAcitivyEndTime(sTime, eTime);
        if (tempDisTime > 0f)
        {
            disTimeForCheckBtnExist = (disTimeForCheckBtnExist == 0f) ? tempDisTime : (disTimeForCheckBtnExist > tempDisTime) ? tempDisTime : disTimeForCheckBtnExist;
        }

        ShowLogForTTime(sTime);
        ShowLogForTTime(eTime);

        // Availability depends only on whether now lies in the start-to-end window.
        res = GameDate.IsNowTimeInOpenTime(sTime, eTime);
        return res;
    }

    /// <summary>
    /// Same steps as the login check, applied to the daily mission activity.
    /// </summary>
    private bool IsAllowShowAcPageBtnForDailyMission()
    {
        bool res = false;
        TActivityBean.TTime sTime = theDailMissionActivity.STime;
        TActivityBean.TTime eTime = theDailMissionActivity.ETime;

        float tempDisTime = GameDate.GetDisTimeForNowToAcitivyEndTime(sTime, eTime);
        if (tempDisTime > 0f)
        {
            disTimeForCheckBtnExist = (disTimeForCheckBtnExist == 0f) ? tempDisTime : (disTimeForCheckBtnExist > tempDisTime) ? tempDisTime : disTimeForCheckBtnExist;
        }

        ShowLogForTTime(sTime);
        ShowLogForTTime(eTime);

        res = GameDate.IsNowTimeInOpenTime(sTime, eTime);
        return res;
    }

    private void ShowLogForTTime(TActivityBean.TTime theTime)
    {
    }

    /// <summary>
    /// Same steps as the login check, applied to the limited packet activity.
    /// </summary>
    private bool IsAllowShowAcPageBtnForLmtPacket()
    {
        bool res = false;
        TActivityBean.TTime sTime = theLmtPacketActivity.STime;
        TActivityBean.TTime eTime = theLmtPacketActivity.ETime;

        float tempDisTime = GameDate.GetDisTimeForNowToAcitivyEndTime(sTime, eTime);
        if (tempDisTime > 0f)
        {
            disTimeForCheckBtnExist = (disTimeForCheckBtnExist == 0f) ? tempDisTime : (disTimeForCheckBtnExist > tempDisTime) ? tempDisTime : disTimeForCheckBtnExist;
        }

        ShowLogForTTime(sTime);
        ShowLogForTTime(eTime);

        res = GameDate.IsNowTimeInOpenTime(sTime, eTime);
        return res;
    }

    /// <summary>
    /// Same steps as the login check, applied to the limited shop activity.
    /// </summary>
    private bool IsAllowShowAcPageBtnForLmtShop()
    {
        bool res = false;
        TActivityBean.TTime sTime = theLmtShopActivity.STime;
        TActivityBean.TTime eTime = theLmtShopActivity.ETime;

        float tempDisTime = GameDate.GetDisTimeForNowToAcitivyEndTime(sTime, eTime);
        if (tempDisTime > 0f)
        {
            disTimeForCheckBtnExist = (disTimeForCheckBtnExist == 0f) ? tempDisTime : (disTimeForCheckBtnExist > tempDisTime) ? tempDisTime : disTimeForCheckBtnExist;
        }

        ShowLogForTTime(sTime);
        ShowLogForTTime(eTime);

        res = GameDate.IsNowTimeInOpenTime(sTime, eTime);
        return res;
    }

    /// <summary>
    /// Activates only the element at showIndex and deactivates all others; an index outside the
    /// array deactivates every element. Example: with four highlights and index 2, only element 2
    /// stays active.
    /// </summary>
    private void mutexGameObject(GameObject[] obj, int showIndex)
    {
        for (int i = 0; i < obj.Length; i++)
        {
            if (i == showIndex)
            {
                obj[i].SetActive(true);
            }
            else
            {
                obj[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Entry point for page-button presses and for the button pass. It ignores the request while a
    /// pop-up sub-state is active, when GameDate's level show state is not activity, or when the
    /// current scene is not BigLv. It also ignores a request for the page already showing.
    /// </summary>
    public void ShowOneAcPage(TActivityType theActivityType)
    {
        // No action and sound when current state is child menu.
        if ((IsShowingAnyChildMenuForActivity())
            || (GameDate.GetCurrBigLvShowState() != GameDate.BigLvShowState.activity)
            || (GameDate.GetCurrentSceneIndex() != GameDate.SceneName.BigLv))
        {
            return;
        }

        AListShowState tempNeedShowPageState = GetActivityListPageStateBy(theActivityType);
        // No Action and sounds when currently showing page is the same to current needShow.
        if (tempNeedShowPageState == currListShowingPageState)
        {
            return;
        }

        // Set before SetAllPageBtnTapState, so the button matching the new page is marked active
        // and the rest inactive.
        currListShowingPageState = tempNeedShowPageState;

        SetAllPageBtnTapState();
        // All four pages are hidden before the chosen one is shown, so at most one page stays
        // active after this call.
        loginPageMenuObj.SetActive(false);
        dailyMissionPageMenuObj.SetActive(false);
        lmtPacketPageMenuObj.SetActive(false);
        lmtShopPageMenuObj.SetActive(false);

        if (currListShowingPageState == AListShowState.ShowActivityPage_login)
        {
            // Login branch: records click and collect points with index 1, highlights slot 2,
            // clears the login new-tip flag, then opens the page. The other branches follow the
            // same order with their own indices; the limited packet branch records no points.
            BuriedPoint.ClickActivityPoint(1);
            BuriedPoint.CollectActivityPoint(1);
            mutexGameObject(chooseLable, 2);
            CheckSetShowNewTipState(TActivityType.LoginAward);
            ShowLoginPageMenu();
        }
        else if (currListShowingPageState == AListShowState.ShowActivityPage_dailyMisson)
        {
            BuriedPoint.ClickActivityPoint(0);
            BuriedPoint.CollectActivityPoint(0);
            mutexGameObject(chooseLable, 1);
            CheckSetShowNewTipState(TActivityType.DailyMisson);
            ShowDailyMissionPageMenu();
        }
        else if (currListShowingPageState == AListShowState.ShowActivityPage_limitPacket)
        {
            mutexGameObject(chooseLable, 0);
            CheckSetShowNewTipState(TActivityType.LimitPacket);
            ShowLimitPacketPageMenu();
        }
        else if (currListShowingPageState == AListShowState.ShowActivityPage_limitShop)
        {
            BuriedPoint.ClickActivityPoint(2);
            BuriedPoint.CollectActivityPoint(2);
            mutexGameObject(chooseLable, 3);
            CheckSetShowNewTipState(TActivityType.LimitShop);
            ShowLimitShopPageMenu();
        }

        pageCameraObj.SetActive(true);
    }

    /// <summary>
    /// Sets the page state, resets this page's sub-state to Normal, then activates the page object
    /// before calling its InitSelf, so the page starts in its normal state.
    /// </summary>
    private void ShowLoginPageMenu()
    {
        currListShowingPageState = AListShowState.ShowActivityPage_login;
        currLoginPageShowState = LoginPageShowState.Normal;
        if (loginPageMenuObj != null)
        {
            loginPageMenuObj.SetActive(true);
            loginPageMenuObj.GetComponent<loginActivityMenu>().InitSelf();
        }
    }

    /// <summary>
    /// Same steps as the login page, for the daily mission page.
    /// </summary>
    private void ShowDailyMissionPageMenu()
    {
        currListShowingPageState = AListShowState.ShowActivityPage_dailyMisson;
        currDailyMissionPageShowState = DailyMissionPageShowState.Normal;
        if (dailyMissionPageMenuObj != null)
        {
            dailyMissionPageMenuObj.SetActive(true);
            dailyMissionPageMenuObj.GetComponent<dailyMissionActivityMenu>().InitSelf();
        }
    }

    /// <summary>
    /// Same steps as the login page, for the limited packet page.
    /// </summary>
    private void ShowLimitPacketPageMenu()
    {
        currListShowingPageState = AListShowState.ShowActivityPage_limitPacket;
        currLmtPacketPageShowState = LimitPacketPageShowState.Normal;
        if (lmtPacketPageMenuObj != null)
        {
            lmtPacketPageMenuObj.SetActive(true);
            lmtPacketPageMenuObj.GetComponent<limitPacketActivityMenu>().InitSelf();
        }
    }

    /// <summary>
    /// Same steps as the login page, for the limited shop page.
    /// </summary>
    private void ShowLimitShopPageMenu()
    {
        currListShowingPageState = AListShowState.ShowActivityPage_limitShop;
        currLmtShopPageShowState = LimitShopPageShowState.Normal;
        if (lmtShopPageMenuObj != null)
        {
            lmtShopPageMenuObj.SetActive(true);
            lmtShopPageMenuObj.GetComponent<limitShopActivityMenu>().InitSelf();
        }
    }

    /// <summary>
    /// True when the sub-state of the page now showing is not Normal; with the page state at None
    /// it is false.
    /// </summary>
    private bool IsShowingAnyChildMenuForActivity()
    {
        if ((currListShowingPageState == AListShowState.ShowActivityPage_login)
            && (currLoginPageShowState != LoginPageShowState.Normal))
        {
            return true;
        }
        else if ((currListShowingPageState == AListShowState.ShowActivityPage_dailyMisson)
            && (currDailyMissionPageShowState != DailyMissionPageShowState.Normal))
        {
            return true;
        }
        else if ((currListShowingPageState == AListShowState.ShowActivityPage_limitPacket)
            && (currLmtPacketPageShowState != LimitPacketPageShowState.Normal))
        {
            return true;
        }
        else if ((currListShowingPageState == AListShowState.ShowActivityPage_limitShop)
            && (currLmtShopPageShowState != LimitShopPageShowState.Normal))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Skipped while a pop-up sub-state is active or no button is listed. Otherwise each button
    /// whose activity is no longer open is deactivated. The rebuild that follows removes and
    /// destroys those buttons and picks a page. The checks here also update the polling interval.
    /// </summary>
    private void CheckIsCloseAnyActivity()
    {
        if (IsShowingAnyChildMenuForActivity())
        {
            return;
        }
        if (acPageBtnArrList == null || acPageBtnArrList.Count == 0)
        {
            return;
        }

        foreach (GameObject curtPageBtn in acPageBtnArrList)
        {
            TActivityType intThisPageBtnType = curtPageBtn.GetComponent<activityPageBtnPfb>().GetAcPageType();
            AListShowState tempListShowState = GetActivityListPageStateBy(intThisPageBtnType);
            if ((tempListShowState == AListShowState.ShowActivityPage_login && (!IsAllowShowAcPageBtnForLogin()))
                || (tempListShowState == AListShowState.ShowActivityPage_dailyMisson && (!IsAllowShowAcPageBtnForDailyMission()))
                || (tempListShowState == AListShowState.ShowActivityPage_limitPacket && (!IsAllowShowAcPageBtnForLmtPacket()))
                || (tempListShowState == AListShowState.ShowActivityPage_limitShop && (!IsAllowShowAcPageBtnForLmtShop())))
            {
                curtPageBtn.SetActive(false);
            }
        }

        CheckAndShowInTimePageBtn();
    }

    /// <summary>
    /// Marks the button for currListShowingPageState active and every other listed button inactive.
    /// </summary>
    private void SetAllPageBtnTapState()
    {
        if (acPageBtnArrList == null || acPageBtnArrList.Count == 0)
        {
            return;
        }

        foreach (GameObject curtPageBtn in acPageBtnArrList)
        {
            TActivityType intThisPageBtnType = curtPageBtn.GetComponent<activityPageBtnPfb>().GetAcPageType();
            AListShowState tempListShowState = GetActivityListPageStateBy(intThisPageBtnType);
            if (tempListShowState == currListShowingPageState)
            {
                curtPageBtn.GetComponent<activityPageBtnPfb>().SetBtnActiveState(true);
            }
            else
            {
                curtPageBtn.GetComponent<activityPageBtnPfb>().SetBtnActiveState(false);
            }
        }
    }

    private void CheckIsShowLeftRigthArrowForPageBtns()
    {
        bool needShow = false;
        if (acPageBtnArrList != null && acPageBtnArrList.Count > 5)
        {
            needShow = true;
        }
    }

    /// <summary>
    /// Turns an activity type into a page state; a type matching none of the four gives the login
    /// page state.
    /// </summary>
    private AListShowState GetActivityListPageStateBy(TActivityType theActivityType)
    {
        AListShowState res = AListShowState.ShowActivityPage_login;
        if (theActivityType == TActivityType.LoginAward)
        {
            res = AListShowState.ShowActivityPage_login;
        }
        else if (theActivityType == TActivityType.DailyMisson)
        {
            res = AListShowState.ShowActivityPage_dailyMisson;
        }
        else if (theActivityType == TActivityType.LimitPacket)
        {
            res = AListShowState.ShowActivityPage_limitPacket;
        }
        else if (theActivityType == TActivityType.LimitShop)
        {
            res = AListShowState.ShowActivityPage_limitShop;
        }
        return res;
    }

    /// <summary>
    /// True if any of the four new-tip flags on the ActivityPointControl object is set; false when
    /// that object is not in the scene.
    /// </summary>
    public bool isAnyPageBtnNewTipShowing()
    {
        bool res = false;
        if (IsNewTipCanShow(TActivityType.LoginAward)
            || IsNewTipCanShow(TActivityType.DailyMisson)
            || IsNewTipCanShow(TActivityType.LimitPacket)
            || IsNewTipCanShow(TActivityType.LimitShop))
        {
            res = true;
        }
        return res;
    }

    /// <summary>
    /// Looks the control object up by name on each call. A missing object gives false; an activity
    /// type matching no branch gives true.
    /// </summary>
    public bool IsNewTipCanShow(TActivityType theActivityType)
    {
        if (GameObject.Find("ActivityPointControl") == null)
        {
            return false;
        }
        bool res = true;
        if (theActivityType == TActivityType.LoginAward)
        {
            res = GameObject.Find("ActivityPointControl").GetComponent<ActivityPointControl>().ShowActivityPoint_loginAward;
        }
        else if (theActivityType == TActivityType.DailyMisson)
        {
            res = GameObject.Find("ActivityPointControl").GetComponent<ActivityPointControl>().ShowActivityPoint_dailyMisson;
        }
        else if (theActivityType == TActivityType.LimitPacket)
        {
            res = GameObject.Find("ActivityPointControl").GetComponent<ActivityPointControl>().ShowActivityPoint_limitPacket;
        }
        else if (theActivityType == TActivityType.LimitShop)
        {
            res = GameObject.Find("ActivityPointControl").GetComponent<ActivityPointControl>().ShowActivityPoint_limitShop;
        }
        return res;
    }

    /// <summary>
    /// Opening a page clears that page's new-tip flag; nothing happens when the control object is
    /// missing.
    /// </summary>
    public void CheckSetShowNewTipState(TActivityType theActivityType)
    {
        if (GameObject.Find("ActivityPointControl") == null)
        {
            return;
        }
        if (theActivityType == TActivityType.LoginAward)
        {
            GameObject.Find("ActivityPointControl").GetComponent<ActivityPointControl>().ShowActivityPoint_loginAward = false;
        }
        else if (theActivityType == TActivityType.DailyMisson)
        {
            GameObject.Find("ActivityPointControl").GetComponent<ActivityPointControl>().ShowActivityPoint_dailyMisson = false;
        }
        else if (theActivityType == TActivityType.LimitPacket)
        {
            GameObject.Find("ActivityPointControl").GetComponent<ActivityPointControl>().ShowActivityPoint_limitPacket = false;
        }
        else if (theActivityType == TActivityType.LimitShop)
        {
            GameObject.Find("ActivityPointControl").GetComponent<ActivityPointControl>().ShowActivityPoint_limitShop = false;
        }
    }
}
