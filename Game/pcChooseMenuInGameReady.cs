/*
 * Runs a paged, horizontally draggable menu for choosing which pc to play before a game, and for
 * buying a pc's top level with gems. InitPcChooseMenu does its setup on the first call: it
 * measures the page width, wires every pcBtnInPcChooseMenu button's events to the handlers here,
 * and computes the drag limits. Later calls only refresh which pc is marked as chosen. Button taps
 * reach the handlers, which mark the chosen pc, open the lock tip menu or open the upgrade menu,
 * unless a tutorial step or an open popup blocks them. The four isShowing flags gate both the taps
 * and the drags. Dragging listens to IT_Gesture only between StartTouch and EndTouch: theMoveTrans
 * follows the finger, tweens to a page on release, then snaps to it.
 */
using UnityEngine;


public class pcChooseMenuInGameReady : MonoBehaviour {
    /// <summary>
    /// Raised with no null check by ClosePcChooseMenuBtnPress, so it needs a subscriber before the
    /// close button handler runs.
    /// </summary>
    public delegate void closePcChooseMenuHandleEvent();
    public event closePcChooseMenuHandleEvent closePcChooseMenuEvent;

    /// <summary>
    /// Raised only by OkBtnPressInLessMenu, after the less-money menu has been hidden.
    /// </summary>
    public delegate void closePcChooseMenuToShopHandleEvent();
    public event closePcChooseMenuToShopHandleEvent closePcChooseMenuToShopEvent;

    /// <summary>
    /// Raised by CloseLockPcTipMenu, CancelBtnPressInLessMenu and CloseBtnPressInUpToTopM, each
    /// time a child popup closes.
    /// </summary>
    public delegate void closePopupMenuHandleEvent();
    public event closePopupMenuHandleEvent closePopupMenuEvent;

    /// <summary>
    /// Raised through PlaySoundOfPopupChildMenu, both for the lock tip menu and when the upgrade
    /// menu opens.
    /// </summary>
    public delegate void playWindowSoundHandleEvent();
    public event playWindowSoundHandleEvent playWindowSoundEvent;

    public GameObject currDotObj;
    public GameObject[] dotArr;
    public GameObject closeBtnObj;
    public GameObject pcLockTipMenuObj;
    public GameObject lessMoneyMenuObj;
    /// <summary>
    /// Page anchors: the x gap between the first two gives the page width, and the count gives the
    /// number of pages.
    /// </summary>
    public GameObject[] pcListArr;
    /// <summary>
    /// Button i holds pc type i + 1 and must exist for every i below GameDate.PcNums; entries 0 and
    /// 2 are also compared in the tutorial checks.
    /// </summary>
    public GameObject[] pcArr;
    /// <summary>
    /// The parent that drags and tweens move; on page 1 its x is expected to match
    /// page1RightLimitX.
    /// </summary>
    public Transform theMoveTrans;
    /// <summary>
    /// Indexed by pc type minus 1, so type 1 plays element 0.
    /// </summary>
    public AudioClip[] pcVoiceArr;
    /// <summary>
    /// One spine instance per pc, created in InitPcArrs; the upgrade sound object is parented under
    /// the matching entry.
    /// </summary>
    GameObject[] pcBoneAniObjArr;

    /// <summary>
    /// Static, so one value is shared by every instance. Drag start clears it; drag release sets it
    /// again, and so does a short tap on a button.
    /// </summary>
    public static bool isAllowTapBtnInPcBtn = true;

    bool hasInitSign = false;
    bool isAllowPlayPcVoice = false;
    /// <summary>
    /// Copied from GameDate.PcNums on the first init only. It bounds the button loops, and it turns
    /// off dragging when it is at most maxPcNumEachPage.
    /// </summary>
    int canShowPcNums = 0;
    /// <summary>
    /// While any of these four flags is true, selection, the popup handlers and the drag handlers
    /// all return early.
    /// </summary>
    bool isShowingPcLockTipMenu = false;
    bool isShowingLessMoneyMenuOrBuyPcSuccessMenu = false;
    /// <summary>
    /// Public, and cleared in this class only by InitPcChooseMenu.
    /// </summary>
    public bool isShowingIapGemBagsBuyMenuSign = false;

    bool isShowingUpPcLvToTopMenu = false;
    public GameObject buyPcUpToTopLvMenuObj;
    public GameObject gemPriceParentObjForBuyUpToTop;
    public GameObject gemPriceNumObjForBuyUpToTop;
    public GameObject pcUpToTopIapPriceObj;
    /// <summary>
    /// Pc type kept from opening the upgrade menu until its OK press; set back to -1 once the
    /// purchase goes through.
    /// </summary>
    int waitToUpToTopPcType = -1;

    /// <summary>
    /// World x distance of one page; for example, anchors at x 0 and 768 give 768.
    /// </summary>
    float moveEachPageDisX;
    /// <summary>
    /// page1RightLimitX is the first anchor's x. pageEndLeftLimitX lies one page width further left
    /// for each extra anchor; for example, 3 anchors, 0 and 768 give -1536.
    /// </summary>
    float page1RightLimitX;
    float pageEndLeftLimitX;
    /// <summary>
    /// pcArr[0]'s x at first init, before any drag, used as the page 1 reference in
    /// CheckCurrPageAfterDrag.
    /// </summary>
    float pcArr0PosXInFirstPage;
    int maxPcNumEachPage = 6;
    public Camera theCamera;
    /// <summary>
    /// Last world point seen during a drag; each OnDragging step moves by the difference from it.
    /// </summary>
    Vector3 hitPoint;
    /// <summary>
    /// touchDownPos and touchDownTime are captured at drag start so IsTouchBtnsRect can tell a tap
    /// from a swipe.
    /// </summary>
    Vector3 touchDownPos;
    float touchDownTime;
    /// <summary>
    /// Grows by 0.3 s for each tween started on release, and is used as the delay before the page
    /// snap.
    /// </summary>
    float resetPosWaitTime;
    /// <summary>
    /// startTouch_num above endTouch_num means the gesture handlers are subscribed; keeping the two
    /// counters paired stops double subscription.
    /// </summary>
    int startTouch_num = 0;
    int endTouch_num = 0;
    int showingPageNo;
    /// <summary>
    /// Direction of the last drag step that moved, used when the release point equals the last
    /// point.
    /// </summary>
    bool isLastDragingToLeft = false;

    GameObject tutorialObj = null;
    /// <summary>
    /// CheckIsShowTutorial sets this to 3, and the handlers test that value together with
    /// tutorialObj.
    /// </summary>
    int showTutorialState = 0;

    void OnDestroy() {
        
    }

    public void InitPcChooseMenu() {
        // Kept false through setup, so a re-opened menu refreshes the selection without playing a
        // voice.
        isAllowPlayPcVoice = false;

        if (!hasInitSign) {
            hasInitSign = true;
            // Fixed at the first init; later changes to GameDate.PcNums are not picked up here.
            canShowPcNums = GameDate.PcNums;
            showingPageNo = 1;

            if (pcListArr != null && pcListArr.Length >= 2) {
                moveEachPageDisX = pcListArr[1].transform.position.x - pcListArr[0].transform.position.x;
            }
            else {
                // Fallback width when there are fewer than two page anchors.
                moveEachPageDisX = 768f;
            }

            // Recorded before any drag moves the list, so it is the page 1 position.
            pcArr0PosXInFirstPage = pcArr[0].transform.position.x;

            InitPcArrs();

            page1RightLimitX = pcListArr[0].transform.position.x;
            // Needs pcListArr to have at least one element, and moveEachPageDisX to be set first.
            pageEndLeftLimitX = page1RightLimitX - (pcListArr.Length - 1) * moveEachPageDisX;

            SetCurrDotPos();

            InitDrag();
        }
        else {
            // On re-entry only the chosen marks are refreshed, with the voice still off.
            UpdateChoosePcPart();
        }

        // From here on, selection changes play the pc's voice.
        isAllowPlayPcVoice = true;
        // Cleared so that a menu closed while a popup was open does not reopen blocked.
        isShowingPcLockTipMenu = false;
        isShowingLessMoneyMenuOrBuyPcSuccessMenu = false;
        isShowingUpPcLvToTopMenu = false;
        isShowingIapGemBagsBuyMenuSign = false;

        lessMoneyMenuObj.SetActive(false);

        // Re-enabled because the lock tip handlers turn it off.
        closeBtnObj.GetComponent<tk2dButton>().enabled = true;

        resetPosWaitTime = 0f;

        CheckIsShowTutorial();
    }

    /// <summary>
    /// Hides the current-page dot and the first two dots.
    /// </summary>
    void SetCurrDotPos() {
        currDotObj.SetActive(false);
        dotArr[0].SetActive(false);
        dotArr[1].SetActive(false);
    }

    void CheckIsShowTutorial() {
        showTutorialState = 3;
    }

    private void UpdateFun() {
        mainMenu.Instance.UpdateAllShowGemObjs();
    }

    /// <summary>
    /// Closes the tutorial only if one is showing and tutorialObj is set, then drops the reference
    /// so it is not closed twice.
    /// </summary>
    void CloseTutorial() {
        if (tutorialPfb.isShowingTutorial && tutorialObj != null) {
            tutorialObj.GetComponent<tutorialPfb>().CloseTutorial();
            tutorialObj = null;
        }
    }

    /// <summary>
    /// Button event wiring and spine creation happen only when the button's own hasInitSign is
    /// still false, so handlers are not added twice. InitPcBtn runs for every pc.
    /// </summary>
    void InitPcArrs() {
        pcBoneAniObjArr = new GameObject[GameDate.PcNums];

        for (int i = 0; i < GameDate.PcNums; i++) {
            // Pc types start at 1, so button 0 is type 1.
            int thePcType = i + 1;
            pcArr[i].SetActive(true);

            if (!pcArr[i].GetComponent<pcBtnInPcChooseMenu>().hasInitSign) {
                pcArr[i].GetComponent<pcBtnInPcChooseMenu>().chooseOnePcEvent += UpdateChoosePcPart;
                pcArr[i].GetComponent<pcBtnInPcChooseMenu>().chooseOnePcLockForAchiUnCompleteEvent += ShowLockPcTipMenuForUncompleteAchievement;
                pcArr[i].GetComponent<pcBtnInPcChooseMenu>().chooseOnePcLockForIapEvent += ShowLockPcTipMenuForIap;
                pcArr[i].GetComponent<pcBtnInPcChooseMenu>().chooseOnePcLockForTutorialEvent += ShowLockPcTipMenuForTutorial;
                pcArr[i].GetComponent<pcBtnInPcChooseMenu>().ChooseOnePcToTopLvEvent += ShowIsUpPcLvToTopMenu;

                pcBoneAniObjArr[i] = Instantiate(GameDate.GetPcSpineFromLoadSpinePfb(i)) as GameObject;
            }

            // Receives the spine made above for this index.
            pcArr[i].GetComponent<pcBtnInPcChooseMenu>().InitPcBtn(thePcType, pcBoneAniObjArr[i]);
        }
    }

    void UpdateChoosePcPart() {
        // While a tutorial is showing and pcArr[2]'s z differs from pcArr[0]'s, only a selection
        // of pc 3 gets through. Pc 3 then gets 260 added to its local z, and the tutorial closes.
        if (tutorialPfb.isShowingTutorial && pcArr[2] != null) {
            if (pcArr[2].transform.localPosition.z != pcArr[0].transform.localPosition.z) {
                Debug.Log("Tap pc=" + GameDate.GetUsePcTypeInGame().ToString());

                if (GameDate.GetUsePcTypeInGame() != 3) {
                    return;
                }

                pcArr[2].transform.localPosition += new Vector3(0f, 0f, 260f);

                CloseTutorial();
                showTutorialState = 2;
                CheckIsShowTutorial();
            }
        }

        // During tutorial state 3, with a tutorial object present, the selection is forced back to
        // pc 3 and nothing else updates.
        if (tutorialPfb.isShowingTutorial && tutorialObj != null && showTutorialState == 3) {
            GameDate.SetUsePcTypeInGame(3);
            return;
        }

        // Selection is ignored while any popup is open.
        if (isShowingPcLockTipMenu || isShowingLessMoneyMenuOrBuyPcSuccessMenu || isShowingUpPcLvToTopMenu || isShowingIapGemBagsBuyMenuSign) {
            return;
        }

        int usePcType = GameDate.GetUsePcTypeInGame();

        if (isAllowPlayPcVoice) {
            // The voice is played 0.1 s later and reads the pc type chosen at that moment.
            Invoke("PlayVoiceForOnePc", 0.1f);
        }

        // Exactly the buttons whose thePcType equals the chosen type are marked as chosen; the
        // rest are unmarked.
        for (int i = 0; i < canShowPcNums; i++) {
            bool isUsePc = false;

            if (pcArr[i].GetComponent<pcBtnInPcChooseMenu>().thePcType == usePcType) {
                isUsePc = true;
            }
            else {
                isUsePc = false;
            }

            pcArr[i].GetComponent<pcBtnInPcChooseMenu>().SetPcStateChooseOrNot(isUsePc);
        }
    }

    /// <summary>
    /// Called by the lock tip menu after a pc is unlocked, so each button re-reads its lock state.
    /// </summary>
    void UpdatePcsStateAfterUnlockOneIapPc() {
        for (int i = 0; i < canShowPcNums; i++) {
            pcArr[i].GetComponent<pcBtnInPcChooseMenu>().UpdatePcStateLockOrNot();
        }
    }

    void PlayVoiceForOnePc() {
        // Pc type minus 1 gives the clip index; type 3 uses pcVoiceArr[2].
        int thePcIdInPfbArr = GameDate.GetUsePcTypeInGame() - 1;

        GameDate.PlaySound(audio, pcVoiceArr[thePcIdInPfbArr]);
    }

    /// <summary>
    /// The three lock tip handlers share these steps: the tutorial gate, the popup gate, setting
    /// the flag and disabling the close button, and showing their tip variant. Their pcLockTipMenu
    /// events are wired once, guarded by the tip menu's hasInitSelf, by whichever handler runs
    /// first.
    /// </summary>
    void ShowLockPcTipMenuForTutorial(int tapPcType) {
        if (tutorialPfb.isShowingTutorial && pcArr[2] != null && pcArr[2].transform.localPosition.z != pcArr[0].transform.localPosition.z) {
            if (GameDate.GetUsePcTypeInGame() != 3) {
                return;
            }
        }
        else if (tutorialPfb.isShowingTutorial && tutorialObj != null) {
            if (showTutorialState == 3) {
                return;
            }
        }

        if (isShowingPcLockTipMenu || isShowingLessMoneyMenuOrBuyPcSuccessMenu || isShowingUpPcLvToTopMenu || isShowingIapGemBagsBuyMenuSign) {
            return;
        }
        isShowingPcLockTipMenu = true;

        closeBtnObj.GetComponent<tk2dButton>().enabled = !isShowingPcLockTipMenu;

        // Only this tutorial variant gives the tip menu the close button's view camera.
        pcLockTipMenuObj.GetComponent<pcLockTipMenu>().anchorCamera = closeBtnObj.GetComponent<tk2dButton>().viewCamera;

        pcLockTipMenuObj.GetComponent<pcLockTipMenu>().ShowPcLockForTutorialUnCompleteTipMenu(tapPcType);

        // Event subscriptions are added only on the first tip shown, so handlers are not
        // registered twice.
        if (pcLockTipMenuObj.GetComponent<pcLockTipMenu>().hasInitSelf != true) {
            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().hasInitSelf = true;

            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().InitIapControlPart();

            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().playWindowSoundEvent += PlaySoundOfPopupChildMenu;
            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().closePopupMenuEvent += CloseLockPcTipMenu;
            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().UpdatePcStateAfterUnlockOnePcEvent += UpdatePcsStateAfterUnlockOneIapPc;
            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().ShowLessMoneyMenuEvent += ShowLessMoneyMenu;
            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().ClosePcLockTipMenuToOpenBuySuccessMenuDoneEvent += CloseLockPcTipMenuButOpenOtherMenuDown;
            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().CloseLessMoneyMenuOrBuyPcSuccessMenuDoneEvent += CloseLessMoneyMenuOrBuyPcSuccessMenuDone;
        }
    }

    /// <summary>
    /// Same flow as ShowLockPcTipMenuForTutorial, but shows the achievement tip and does not set
    /// anchorCamera.
    /// </summary>
    void ShowLockPcTipMenuForUncompleteAchievement(int tapPcType) {
        if (tutorialPfb.isShowingTutorial && pcArr[2] != null && pcArr[2].transform.localPosition.z != pcArr[0].transform.localPosition.z) {
            if (GameDate.GetUsePcTypeInGame() != 3) {
                return;
            }
        }
        else if (tutorialPfb.isShowingTutorial && tutorialObj != null) {
            if (showTutorialState == 3) {
                return;
            }
        }

        if (isShowingPcLockTipMenu || isShowingLessMoneyMenuOrBuyPcSuccessMenu || isShowingUpPcLvToTopMenu || isShowingIapGemBagsBuyMenuSign) {
            return;
        }
        isShowingPcLockTipMenu = true;

        closeBtnObj.GetComponent<tk2dButton>().enabled = !isShowingPcLockTipMenu;

        pcLockTipMenuObj.GetComponent<pcLockTipMenu>().ShowPcLockForAchiUnCompleteTipMenu(tapPcType);

        if (pcLockTipMenuObj.GetComponent<pcLockTipMenu>().hasInitSelf != true) {
            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().hasInitSelf = true;

            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().InitIapControlPart();

            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().playWindowSoundEvent += PlaySoundOfPopupChildMenu;
            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().closePopupMenuEvent += CloseLockPcTipMenu;
            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().UpdatePcStateAfterUnlockOnePcEvent += UpdatePcsStateAfterUnlockOneIapPc;
            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().ShowLessMoneyMenuEvent += ShowLessMoneyMenu;
            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().ClosePcLockTipMenuToOpenBuySuccessMenuDoneEvent += CloseLockPcTipMenuButOpenOtherMenuDown;
            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().CloseLessMoneyMenuOrBuyPcSuccessMenuDoneEvent += CloseLessMoneyMenuOrBuyPcSuccessMenuDone;
        }
    }

    /// <summary>
    /// Ends the less-money or success popup state and gives back the close button.
    /// </summary>
    void CloseLessMoneyMenuOrBuyPcSuccessMenuDone() {
        isShowingLessMoneyMenuOrBuyPcSuccessMenu = false;

        closeBtnObj.GetComponent<tk2dButton>().enabled = true;
    }

    /// <summary>
    /// The tip menu hands over to a follow-up popup, so one flag swaps for the other and the close
    /// button stays disabled.
    /// </summary>
    void CloseLockPcTipMenuButOpenOtherMenuDown() {
        isShowingPcLockTipMenu = false;
        isShowingLessMoneyMenuOrBuyPcSuccessMenu = true;

        closeBtnObj.GetComponent<tk2dButton>().enabled = false;
    }

    /// <summary>
    /// Clears both popup flags, re-enables closing, and tells listeners a popup closed.
    /// </summary>
    void CloseLockPcTipMenu() {
        isShowingPcLockTipMenu = false;
        isShowingLessMoneyMenuOrBuyPcSuccessMenu = false;

        closeBtnObj.GetComponent<tk2dButton>().enabled = !isShowingPcLockTipMenu;

        closePopupMenuEvent();
    }

    /// <summary>
    /// Same flow as the other lock tip handlers, showing the purchase tip.
    /// </summary>
    void ShowLockPcTipMenuForIap(int tapPcType) {
        if (tutorialPfb.isShowingTutorial && pcArr[2] != null && pcArr[2].transform.localPosition.z != pcArr[0].transform.localPosition.z) {
            if (GameDate.GetUsePcTypeInGame() != 3) {
                return;
            }
        }
        else if (tutorialPfb.isShowingTutorial && tutorialObj != null) {
            if (showTutorialState == 3) {
                return;
            }
        }

        if (isShowingPcLockTipMenu || isShowingLessMoneyMenuOrBuyPcSuccessMenu || isShowingUpPcLvToTopMenu || isShowingIapGemBagsBuyMenuSign) {
            return;
        }
        isShowingPcLockTipMenu = true;

        closeBtnObj.GetComponent<tk2dButton>().enabled = !isShowingPcLockTipMenu;

        pcLockTipMenuObj.GetComponent<pcLockTipMenu>().ShowPcLockForIapTipMenu(tapPcType);

        if (pcLockTipMenuObj.GetComponent<pcLockTipMenu>().hasInitSelf != true) {
            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().hasInitSelf = true;

            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().InitIapControlPart();

            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().playWindowSoundEvent += PlaySoundOfPopupChildMenu;
            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().closePopupMenuEvent += CloseLockPcTipMenu;
            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().UpdatePcStateAfterUnlockOnePcEvent += UpdatePcsStateAfterUnlockOneIapPc;
            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().ShowLessMoneyMenuEvent += ShowLessMoneyMenu;
            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().ClosePcLockTipMenuToOpenBuySuccessMenuDoneEvent += CloseLockPcTipMenuButOpenOtherMenuDown;
            pcLockTipMenuObj.GetComponent<pcLockTipMenu>().CloseLessMoneyMenuOrBuyPcSuccessMenuDoneEvent += CloseLessMoneyMenuOrBuyPcSuccessMenuDone;
        }
    }

    void PlaySoundOfPopupChildMenu() {
        playWindowSoundEvent();
    }

    void ClosePcChooseMenuBtnPress() {
        // In tutorial state 3, closing moves the close button 5 along local z and ends the
        // tutorial before the menu closes.
        if (tutorialPfb.isShowingTutorial && tutorialObj != null) {
            if (showTutorialState == 3) {
                closeBtnObj.transform.localPosition += new Vector3(0f, 0f, 5f);
                CloseTutorial();
            }
        }
        closePcChooseMenuEvent();
    }

    /// <summary>
    /// Only activates the object; no flag changes here.
    /// </summary>
    void ShowLessMoneyMenu() {
        lessMoneyMenuObj.SetActive(true);
    }

    /// <summary>
    /// Cancel raises the popup-closed event, clears the popup state and hides the menu.
    /// </summary>
    void CancelBtnPressInLessMenu() {
        closePopupMenuEvent();

        CloseLessMoneyMenuOrBuyPcSuccessMenuDone();

        lessMoneyMenuObj.SetActive(false);
    }

    /// <summary>
    /// OK clears the popup state and hides the menu before raising the event to go to the shop.
    /// </summary>
    void OkBtnPressInLessMenu() {
        CloseLessMoneyMenuOrBuyPcSuccessMenuDone();

        lessMoneyMenuObj.SetActive(false);

        closePcChooseMenuToShopEvent();
    }

    /// <summary>
    /// Passes the same tutorial and popup gates as the lock tip handlers. It then keeps the tapped
    /// type and shows the gem price, hiding the purchase price object.
    /// </summary>
    void ShowIsUpPcLvToTopMenu(int tapPcType) {
        if (tutorialPfb.isShowingTutorial && pcArr[2] != null && pcArr[2].transform.localPosition.z != pcArr[0].transform.localPosition.z) {
            if (GameDate.GetUsePcTypeInGame() != 3) {
                return;
            }
        }
        else if (tutorialPfb.isShowingTutorial && tutorialObj != null) {
            if (showTutorialState == 3) {
                return;
            }
        }

        if (isShowingPcLockTipMenu || isShowingLessMoneyMenuOrBuyPcSuccessMenu || isShowingUpPcLvToTopMenu || isShowingIapGemBagsBuyMenuSign) {
            return;
        }
        PlaySoundOfPopupChildMenu();

        waitToUpToTopPcType = tapPcType;

        isShowingUpPcLvToTopMenu = true;

        buyPcUpToTopLvMenuObj.SetActive(true);
        gemPriceParentObjForBuyUpToTop.SetActive(true);
        pcUpToTopIapPriceObj.SetActive(false);

        gemPriceNumObjForBuyUpToTop.GetComponent<TextMesh>().text = GameDate.gemPrice_pcUpToTop.ToString();
    }

    /// <summary>
    /// With enough gems, the price is paid and the pc goes to GameDate.PcMaxLv; for example, 100
    /// gems and a price of 30 leave 70. Otherwise the menu closes and the less-money menu opens.
    /// </summary>
    void OkBtnPressInUpToTopM() {
        int gemNum = BagControls.getBagData(PropBaseDataClass.PropID.gemStone);

        if (gemNum >= GameDate.gemPrice_pcUpToTop) {
            gemNum -= GameDate.gemPrice_pcUpToTop;
            BagControls.setBagData(PropBaseDataClass.PropID.gemStone, gemNum);
            gameReadyScene.Instance.UpdateTotalGemLabel();

            int usePcType = waitToUpToTopPcType;
            // Reset so a later OK does not reuse this type.
            waitToUpToTopPcType = -1;

            LevelMapType thePcEnumType = GameDate.GetOnePcEnumType(usePcType);
            int upLv = GameDate.PcMaxLv;

            GameDate.SetOnePcLv(usePcType, upLv);

            GameDate.StoreBuriedPointForCollectVegetablesLevelUpPoint(thePcEnumType, upLv);

            // Closing here also raises closePopupMenuEvent before the effects play.
            CloseBtnPressInUpToTopM();

            int thePcIdInPfbArr = usePcType - 1;
            pcArr[thePcIdInPfbArr].GetComponent<pcBtnInPcChooseMenu>().ShowPcUpToTopLvSpine();

            GameObject upLvAudioObj = Instantiate(Resources.Load("PC_Yijianmanji_n01")) as GameObject;
            // The sound object goes under the spine of the upgraded pc, which is found from its
            // enum type minus 1.
            upLvAudioObj.transform.parent = pcBoneAniObjArr[GameDate.GetOnePcType(thePcEnumType) - 1].transform;
            upLvAudioObj.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            upLvAudioObj.transform.localPosition = new Vector3(0f, 0f, 70f);

            // Removed after 4 s.
            Destroy(upLvAudioObj.gameObject, 4f);
        }
        else {
            CloseBtnPressInUpToTopM();

            ShowLessMoneyMenu();
        }
    }

    /// <summary>
    /// Clears the upgrade flag, hides the menu and raises the popup-closed event.
    /// </summary>
    void CloseBtnPressInUpToTopM() {
        isShowingUpPcLvToTopMenu = false;
        buyPcUpToTopLvMenuObj.SetActive(false);

        closePopupMenuEvent();
    }

    void InitDrag() {
        isAllowTapBtnInPcBtn = true;
    }

    /// <summary>
    /// Subscribes only when no earlier StartTouch is still unpaired and the pcs do not fit on one
    /// page; with 6 pcs and a page size of 6, nothing subscribes.
    /// </summary>
    public void StartTouch() {
        if (startTouch_num > endTouch_num) {
            return;
        }
        if (canShowPcNums <= maxPcNumEachPage) {
            return;
        }
        startTouch_num++;

        IT_Gesture.onDraggingStartE += OnDraggingStart;
        IT_Gesture.onDraggingE += OnDragging;
        IT_Gesture.onDraggingEndE += OnDraggingEnd;

    }

    /// <summary>
    /// Unsubscribes only when a StartTouch is still unpaired, under the same page-size check.
    /// </summary>
    public void EndTouch() {
        if (endTouch_num >= startTouch_num) {
            return;
        }
        if (canShowPcNums <= maxPcNumEachPage) {
            return;
        }
        endTouch_num++;

        IT_Gesture.onDraggingStartE -= OnDraggingStart;
        IT_Gesture.onDraggingE -= OnDragging;
        IT_Gesture.onDraggingEndE -= OnDraggingEnd;
    }

    void OnDraggingStart(DragInfo dragInfo) {
        // Ignored when handlers are not meant to be active, a popup is open or a tutorial is
        // showing; otherwise taps are blocked and the start point is recorded.
        if (endTouch_num >= startTouch_num || isShowingPcLockTipMenu || isShowingLessMoneyMenuOrBuyPcSuccessMenu || isShowingUpPcLvToTopMenu || isShowingIapGemBagsBuyMenuSign || tutorialPfb.isShowingTutorial) {
            return;
        }
        isAllowTapBtnInPcBtn = false;
        isLastDragingToLeft = false;

        hitPoint = theCamera.ScreenToWorldPoint(dragInfo.pos);
        touchDownPos = hitPoint;
        touchDownTime = Time.time;
        resetPosWaitTime = 0f;
    }

    void OnDragging(DragInfo dragInfo) {
        if (endTouch_num >= startTouch_num || isShowingPcLockTipMenu || isShowingLessMoneyMenuOrBuyPcSuccessMenu || isShowingUpPcLvToTopMenu || isShowingIapGemBagsBuyMenuSign || tutorialPfb.isShowingTutorial) {
            return;
        }
        Vector3 thePnt = theCamera.ScreenToWorldPoint(dragInfo.pos);

        // The list moves by the x change since the last point; when x is unchanged, the stored
        // direction is kept.
        if (thePnt.x < hitPoint.x) {
            illsMoveDirX(thePnt.x - hitPoint.x);
            isLastDragingToLeft = true;
        }
        else if (thePnt.x > hitPoint.x) {
            illsMoveDirX(thePnt.x - hitPoint.x);
            isLastDragingToLeft = false;
        }

        hitPoint = thePnt;
    }

    /// <summary>
    /// The release compares its x with the last drag point, falling back to the last drag direction
    /// when they are equal. Leftward (1) goes to the next page and rightward (2) to the previous
    /// one. A quick tap on a button returns before any tween.
    /// </summary>
    void OnDraggingEnd(DragInfo dragInfo) {
        if (isShowingPcLockTipMenu || isShowingLessMoneyMenuOrBuyPcSuccessMenu || isShowingUpPcLvToTopMenu || isShowingIapGemBagsBuyMenuSign || tutorialPfb.isShowingTutorial) {
            return;
        }

        Vector3 thePnt = theCamera.ScreenToWorldPoint(dragInfo.pos);

        if (thePnt.x < hitPoint.x) {
            if (IsTouchBtnsRect(thePnt)) {
                return;
            }

            GetiTweenMove(1);
        }
        else if (thePnt.x > hitPoint.x) {
            if (IsTouchBtnsRect(thePnt)) {
                return;
            }

            GetiTweenMove(2);
        }
        else {
            if (isLastDragingToLeft) {
                if (IsTouchBtnsRect(thePnt)) {
                    return;
                }

                GetiTweenMove(1);
            }
            else {
                if (IsTouchBtnsRect(thePnt)) {
                    return;
                }

                GetiTweenMove(2);
            }
        }

        isAllowTapBtnInPcBtn = true;

        // The snap waits for the tweens: 0.6 s when both started, 0 when none did.
        Invoke("CheckAndShowLeftRightArrow", resetPosWaitTime);
    }

    /// <summary>
    /// A step that would take the list more than 20 units past either limit is dropped entirely,
    /// not clamped.
    /// </summary>
    void illsMoveDirX(float dragDisX) {
        if (IsOutOfDragRange(dragDisX)) {
            return;
        }

        theMoveTrans.position = new Vector3(theMoveTrans.position.x + dragDisX, theMoveTrans.position.y, theMoveTrans.position.z);
    }

    bool illiTweenMove(float moveDisX) {
        if (IsOutOfDragRange(moveDisX)) {
            return false;
        }

        // The relative tween adds 0.3 s to the snap delay.
        resetPosWaitTime += 0.3f;
        iTween.MoveBy(theMoveTrans.gameObject, iTween.Hash("x", (moveDisX), "easetype", "easeOutQuad", "time", 0.3f));

        return true;
    }

    /// <summary>
    /// Target x for direction 1 is page1RightLimitX - showingPageNo * width; for direction 2 it is
    /// page1RightLimitX - (showingPageNo - 2) * width. For example, with limit 0, width 768 and
    /// page 2, that gives -1536 and 0.
    /// </summary>
    void GetiTweenMove(int moveDir) {
        if (IsOutOfDragRange(moveDir)) {
            return;
        }

        float moveDisX = 0f;
        float endPosX = 0f;

        if (moveDir == 1) {
            float page2XPos = page1RightLimitX - showingPageNo * moveEachPageDisX;
            moveDisX = page2XPos - theMoveTrans.position.x;
            endPosX = page2XPos;
        }
        else {
            float page2XPos = page1RightLimitX - (showingPageNo - 2) * moveEachPageDisX;
            moveDisX = page2XPos - theMoveTrans.position.x;
            endPosX = page2XPos;
        }

        // The absolute MoveTo, which lands exactly on the page x, runs only if the relative tween
        // was accepted by the range check.
        if (illiTweenMove(moveDisX)) {
            resetPosWaitTime += 0.3f;
            iTween.MoveTo(theMoveTrans.gameObject, iTween.Hash("x", (endPosX), "easetype", "linear", "time", 0.3f));
        }
    }

    /// <summary>
    /// True when x + moveDisX leaves the range from pageEndLeftLimitX - 20 to page1RightLimitX +
    /// 20.
    /// </summary>
    bool IsOutOfDragRange(float moveDisX) {
        if (theMoveTrans.position.x + moveDisX > page1RightLimitX + 20f || theMoveTrans.position.x + moveDisX < pageEndLeftLimitX - 20f) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each button is treated as a 164 by 165 rectangle centred on its position; pcBtnBootmLeftY is
    /// its top edge. A point inside counts as a tap if it comes within 0.6 s and 20 units of the
    /// touch-down; otherwise taps stay blocked.
    /// </summary>
    bool IsTouchBtnsRect(Vector3 currPnt) {
        bool flag = false;

        for (int i = 0; i < canShowPcNums; i++) {
            float pcBtnWidth = 164f;
            float pcBtnHeight = 165f;

            float pcBtnBootmLeftX = pcArr[i].transform.position.x - (pcBtnWidth * 0.5f);
            float pcBtnBootmLeftY = pcArr[i].transform.position.y + (pcBtnHeight * 0.5f);

            if (currPnt.x >= pcBtnBootmLeftX && currPnt.x <= pcBtnBootmLeftX + pcBtnWidth && currPnt.y >= pcBtnBootmLeftY - pcBtnHeight && currPnt.y <= pcBtnBootmLeftY) {
                if ((Time.time - touchDownTime) <= 0.6f && (Mathf.Abs(currPnt.x - touchDownPos.x) <= 20f && Mathf.Abs(currPnt.y - touchDownPos.y) <= 20f)) {
                    flag = true;

                    isAllowTapBtnInPcBtn = true;
                    break;
                }
                else {
                    isAllowTapBtnInPcBtn = false;
                }
            }
        }

        return flag;
    }

    /// <summary>
    /// Runs after the tweens: it finds the page, refreshes the dots, and snaps theMoveTrans to the
    /// page's exact x.
    /// </summary>
    void CheckAndShowLeftRightArrow() {
        CheckCurrPageAfterDrag();

        if (showingPageNo == 1) {
            SetCurrDotPos();
        }
        else {
            SetCurrDotPos();
        }

        ResetPcListPos();
    }

    void CheckCurrPageAfterDrag() {
        // pcArr[0] within 40% of a page width of its start means page 1; with width 768, that is
        // anything right of start - 307.2.
        if (pcArr[0].transform.position.x >= pcArr0PosXInFirstPage - moveEachPageDisX * 0.4f) {
            showingPageNo = 1;
        }
        else {
            float tempDis = Mathf.Abs(page1RightLimitX - pcArr[0].transform.position.x);

            // Integer division: a distance of 1600 with width 768 gives 1600 / 768 = 2, so page 3.
            showingPageNo = (int)tempDis / (int)moveEachPageDisX + 1;
        }
    }

    void ResetPcListPos() {
        // Page n sits at page1RightLimitX - (n - 1) * width; page 3 with 0 and 768 gives -1536.
        float pageXPos = page1RightLimitX - (showingPageNo - 1) * moveEachPageDisX;

        theMoveTrans.position = new Vector3(pageXPos, theMoveTrans.position.y, theMoveTrans.position.z);
    }
}
