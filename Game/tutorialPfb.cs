/*
 * Drives a single on-screen tutorial step. InitOneTutorial stores the step type, camera, tip-menu
 * position and finger target, builds the finger animation and points the overlay buttons at the
 * camera, then hands off to ShowOneTutorial. ShowOneTutorial switches on the step type to set the
 * grey background, the OK buttons, the pointing finger, the static close flag and the tip menu,
 * often marking the step finished and reporting a teach point as well. Presses on the background
 * or OK button re-run the step, raise an event, or call CloseTutorial. CloseTutorial sets the type
 * to None, so ShowOneTutorial tears the overlay down and destroys this GameObject.
 */
using UnityEngine;
using System.Text;

public class tutorialPfb : MonoBehaviour
{
    public GameObject tipMenuObjForImg, tipMenuObjForText, tipMenuObjForUnlockLuoBo, imgObjForImg;
    public GameObject roleWordObj;
    public GameObject tipSptObjForImg, tipSptObjForText;
    public GameObject greyBgObj;
    public GameObject okBtnObjForImg, okBtnObjForText;
    public GameObject fingerObj;

    /// <summary>
    /// Step currently displayed; ShowOneTutorial branches on it, and setting it to None makes the
    /// next ShowOneTutorial call dismiss the overlay.
    /// </summary>
    public tutorialData.TutorialType currTutorialType;

    /// <summary>
    /// Spine finger instance, created once in InitFingerAniObj and parented under fingerObj;
    /// ShowFingerMoveAniOrNot dereferences it, so it must exist before any step is shown or closed.
    /// </summary>
    private GameObject fingerSpineAniObj;
    /// <summary>
    /// Both are copied from InitOneTutorial's arguments: tipMenuPos supplies the x and y of the tip
    /// menu, and targetPos is the point the finger aims at.
    /// </summary>
    private Vector3 tipMenuPos, targetPos;
    /// <summary>
    /// oriFingerPos is targetPos moved 1 unit lower in z; SetFingerTargetPos writes it and
    /// ShowFingerMoveAniOrNot applies it.
    /// </summary>
    private Vector3 oriFingerPos, moveEndFingerPos;
    private Transform myTrans;
    private Camera btnAnchorCamera;
    /// <summary>
    /// Layout mode from tutorialData for the current type: 0 hides every tip menu and OK button, 1
    /// uses the image tip menu with its OK button, and any other value uses the text tip menu with
    /// no OK button.
    /// </summary>
    private int isShowTipMenuForImg;

    public AudioClip c_radishS1;

    /// <summary>
    /// Static, so all instances share it: true from InitOneTutorial until the None step runs.
    /// </summary>
    public static bool isShowingTutorial = false;
    /// <summary>
    /// Set by each shown step; true only for the two BigLv2 steps, the activity-button step, the
    /// buy-power tip and the Lv13 step.
    /// </summary>
    public static bool IsShowingCanCloseTutorial = false;
    StringBuilder contentText = new StringBuilder();


    //the event
    public delegate void updateTotalGemHandleEvent();
    public event updateTotalGemHandleEvent updateTotalGemEvent;

    public delegate void finallyTutorial();
    public event finallyTutorial finallyTutorialEvent;

    public delegate void dailyLevelTutorial();
    public event dailyLevelTutorial dailyLevelTutorialEvent;

    void Destroy()
    {
        tutorialPfb.isShowingTutorial = false;
    }

    /// <summary>
    /// Must run before CloseTutorial or any button handler, since myTrans, the camera and the
    /// finger instance are set only here. The layout mode is read before ShowOneTutorial so that
    /// ShowOneTip and ShowTipMenu pick the right menus.
    /// </summary>
    public void InitOneTutorial(tutorialData.TutorialType oneTutorialType, Camera theCamera, Vector3 theTipMenuPos, Vector3 theFingerTargetPos)
    {
        tutorialPfb.isShowingTutorial = true;
        myTrans = transform;
        myTrans.name = "tutorialPfb";
        currTutorialType = oneTutorialType;
        btnAnchorCamera = theCamera;
        tipMenuPos = theTipMenuPos;
        targetPos = theFingerTargetPos;
        isShowTipMenuForImg = tutorialData.GetIsShowTipMenuForImgSign(currTutorialType);
        InitFingerAniObj();
        SetBtnsAnchorCamera();
        ShowOneTutorial();
    }

    /// <summary>
    /// The prefab is loaded from Resources and instantiated only when no instance exists yet, so
    /// repeated InitOneTutorial calls on the same object reuse it; the looping finger01 animation
    /// is restarted on every call.
    /// </summary>
    void InitFingerAniObj()
    {
        if (fingerSpineAniObj == null)
        {
            fingerSpineAniObj = Instantiate(Resources.Load("spinePrefabs/PC_Teach")) as GameObject;
            fingerSpineAniObj.SetActive(true);
            fingerSpineAniObj.transform.parent = fingerObj.transform;
            fingerSpineAniObj.transform.localPosition = new Vector3(0, 0, 0);
        }
        fingerSpineAniObj.GetComponent<SpineAnimation>().Play("finger01", true, true);

    }

    /// <summary>
    /// The grey background and both OK buttons get the camera passed to InitOneTutorial as their
    /// view camera.
    /// </summary>
    void SetBtnsAnchorCamera()
    {
        greyBgObj.GetComponent<tk2dButton>().viewCamera = btnAnchorCamera;
        okBtnObjForImg.GetComponent<tk2dButton>().viewCamera = btnAnchorCamera;
        okBtnObjForText.GetComponent<tk2dButton>().viewCamera = btnAnchorCamera;
    }

    void SetOkBtnPos()
    {
        if (isShowTipMenuForImg == 0)
        {
            return;
        }
        if (isShowTipMenuForImg == 1)
        {
        }

        ;
    }

    /// <summary>
    /// Switches to the None step, which clears both static flags, hides the menus, background and
    /// finger, and destroys this GameObject.
    /// </summary>
    public void CloseTutorial()
    {
        currTutorialType = tutorialData.TutorialType.None;
        ShowOneTutorial();
    }

    /// <summary>
    /// When tutorialData returns null tip text this returns without touching any menu, so whatever
    /// was visible stays. The image menu receives its text with 17 and the text menu with 14
    /// through GameDate.SetOneTextMesh; both are placed at tipMenuPos x and y, with z taken from
    /// the grey background.
    /// </summary>
    void ShowTipMenu()
    {
        string tipText = tutorialData.GetTutorialTipSptName(currTutorialType);
        if (tipText == null)
        {
            return;
        }
        if (isShowTipMenuForImg == 0)
        {
            tipMenuObjForImg.SetActive(false);
            tipMenuObjForText.SetActive(false);
            tipMenuObjForUnlockLuoBo.SetActive(false);
        }
        else if (isShowTipMenuForImg == 1)
        {
            // The image menu is switched on only when its text object carries a TextMesh, but
            // roleWordObj is toggled either way.
            if (tipSptObjForImg != null && tipSptObjForImg.GetComponent<TextMesh>() != null)
            {
                tipMenuObjForImg.SetActive(true);
                tipMenuObjForText.SetActive(false);
                tipMenuObjForUnlockLuoBo.SetActive(false);
                // Placed 0.2 lower in z than the grey background.
                tipMenuObjForImg.transform.position = new Vector3(tipMenuPos.x, tipMenuPos.y, greyBgObj.transform.position.z - 0.2f);
                
                GameDate.SetOneTextMesh(tipSptObjForImg.GetComponent<TextMesh>(), tipText, 17);
            }
            if (currTutorialType == tutorialData.TutorialType.ShowTipForHowToUpgradePc)
            {
                roleWordObj.SetActive(false);
            }
            else
            {
                roleWordObj.SetActive(true);
            }
        }
        else if (tipSptObjForText != null && tipSptObjForText.GetComponent<TextMesh>() != null)
        {
            tipMenuObjForImg.SetActive(false);
            tipMenuObjForText.SetActive(true);
            tipMenuObjForUnlockLuoBo.SetActive(false);
            GameDate.SetOneTextMesh(tipSptObjForText.GetComponent<TextMesh>(), tipText, 14);
            // The YfEnough tip sits 2.2 below the background's z instead of the 0.2 used by other
            // text tips.
            if (currTutorialType == tutorialData.TutorialType.YfEnoughTipInPcUpgradeMenu)
            {
                tipMenuObjForText.transform.position = new Vector3(tipMenuPos.x, tipMenuPos.y, greyBgObj.transform.position.z - 2.2f);
            }
            else
            {
                tipMenuObjForText.transform.position = new Vector3(tipMenuPos.x, tipMenuPos.y, greyBgObj.transform.position.z - 0.2f);
            }
        }
    }

    /// <summary>
    /// Shows only the unlock menu and plays its sound 0.1 s later; Invoke finds
    /// PlaySoundOfUnlockLuoBo by its name string, so renaming that method stops the sound without a
    /// compile error.
    /// </summary>
    void ShowGetLuoBoPcMenu()
    {
        tipMenuObjForImg.SetActive(false);
        tipMenuObjForText.SetActive(false);
        tipMenuObjForUnlockLuoBo.SetActive(true);

        Invoke("PlaySoundOfUnlockLuoBo", 0.1f);
    }

    void PlaySoundOfUnlockLuoBo()
    {
        // Plays through the AudioSource on this GameObject, via the component's audio property.
        GameDate.PlaySound(audio, c_radishS1);
    }

    /// <summary>
    /// The parameter hides the targetPos field. Both branches put the finger 1 unit lower in z than
    /// the target, so a target of (3, 2, 5) gives (3, 2, 4). The listed map-button types also write
    /// 180 into the x component of the finger's local rotation quaternion, keeping y, z and w. The
    /// finger is then shown at that position.
    /// </summary>
    void SetFingerTargetPos(Vector3 targetPos)
    {
        if (currTutorialType == tutorialData.TutorialType.ToTapPcUpgradeBtnInMapWhenGetEnoughYfAndPassBigLv3
            || currTutorialType == tutorialData.TutorialType.ToTapActivityBtnWhenPassBigLv10
            || currTutorialType == tutorialData.TutorialType.ToTapMysteryBoxBtnWhenPassBigLv20
            || currTutorialType == tutorialData.TutorialType.ToTapBeiBaoBtnForExchangePiecePropWhenPassBigLv22
            || currTutorialType == tutorialData.TutorialType.ToTapDailyChallengeBtnWhenPassBigLv25
			|| currTutorialType == tutorialData.TutorialType.ToTapBeiBaoBtnForExchangePiecePropWhenPassBigLv22)
        {
            oriFingerPos = new Vector3(targetPos.x, targetPos.y, targetPos.z - 1.0f);
            fingerObj.transform.localRotation = new Quaternion(180, fingerObj.transform.localRotation.y, fingerObj.transform.localRotation.z, fingerObj.transform.localRotation.w);
        }
        else
        {
            oriFingerPos = new Vector3(targetPos.x, targetPos.y, targetPos.z - 1.0f);
        }
        ShowFingerMoveAniOrNot(true);
    }

    /// <summary>
    /// Shows or hides fingerObj and, only when showing it, moves it to oriFingerPos. If the spine
    /// instance was deactivated it is switched back on and fingerObj's own sprite alpha is set to
    /// 0, leaving the child animation as what is seen. Needs InitFingerAniObj to have run.
    /// </summary>
    void ShowFingerMoveAniOrNot(bool isShowFinger)
    {
        fingerObj.SetActive(isShowFinger);
        if (isShowFinger)
        {
            fingerObj.transform.position = oriFingerPos;
        }
        if (!fingerSpineAniObj.activeSelf)
        {
            fingerSpineAniObj.SetActive(true);
            fingerObj.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
        }
    }

    void PlayFingerMoveAni()
    {
    }

    /// <summary>
    /// Three tip types close at once. Otherwise, while GameDate reports the daily-challenge
    /// big-level state, the fourth child is hidden and dailyLevelTutorialEvent is raised. Because
    /// that check comes before the Lv13 check, the Lv13 step is not closed here while in that
    /// state. Any other type ignores the press.
    /// </summary>
    void GreyBgBtnPress()
    {
        if (currTutorialType == tutorialData.TutorialType.YfEnoughTipInPcUpgradeMenu)
        {
            CloseTutorial();
        }
        else if (currTutorialType == tutorialData.TutorialType.ShowTipForFanQieUpgradeSuccess)
        {
            CloseTutorial();
        }
        else if (currTutorialType == tutorialData.TutorialType.ShowTipForBuyIapPowerInBuyPowerMenu)
        {
            CloseTutorial();
        }
        else if(GameDate.GetCurrBigLvShowState() == GameDate.BigLvShowState.dayChalleng)
        {
            // GetChild(3) depends on the prefab's child order; reordering the children changes
            // which object gets hidden.
            transform.GetChild(3).gameObject.SetActive(false);
            dailyLevelTutorialEvent();
        }
        else if (currTutorialType == tutorialData.TutorialType.ToShowAppearAdditiveLvBtnWhenPassBigLv13)
        {
            // The main menu's additive-level button position is reset before the overlay closes.
            mainMenu.Instance.ResetFirstAppearAdditiveLvBtnPos();
            CloseTutorial();
        }
    }

    /// <summary>
    /// For the upgrade-PC tip this only sets the type to None, leaving teardown to the next
    /// ShowOneTutorial call. Otherwise the current step is re-run unless
    /// BagControls.bagTutorialIndex is 5; at 5 the fourth child is hidden and finallyTutorialEvent
    /// is raised.
    /// </summary>
    void OkBtnPress()
    {
        if (currTutorialType == tutorialData.TutorialType.ShowTipForHowToUpgradePc)
        {
            currTutorialType = tutorialData.TutorialType.None;
        }
        else if (BagControls.bagTutorialIndex != 5)
        {
            ShowOneTutorial();
        }
        else
        {
            transform.GetChild(3).gameObject.SetActive(false);
            finallyTutorialEvent();
        }
    }

    /// <summary>
    /// Sets which OK button parents are visible: only mode 1 shows the image OK button, and mode 0
    /// and text mode hide both.
    /// </summary>
    void ShowOneTip()
    {
        if (isShowTipMenuForImg == 0)
        {
            okBtnObjForImg.transform.parent.gameObject.SetActive(false);
            okBtnObjForText.transform.parent.gameObject.SetActive(false);
        }
        else if (isShowTipMenuForImg == 1)
        {
            okBtnObjForImg.transform.parent.gameObject.SetActive(true);
            okBtnObjForText.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            okBtnObjForImg.transform.parent.gameObject.SetActive(false);
            okBtnObjForText.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Mode 0 hides all three menus, mode 1 hides the image and unlock menus but leaves the text
    /// menu, and any other mode hides the text and unlock menus but leaves the image menu.
    /// </summary>
    void CloseAllowTips()
    {
        if (isShowTipMenuForImg == 0)
        {
            tipMenuObjForImg.SetActive(false);
            tipMenuObjForText.SetActive(false);
            tipMenuObjForUnlockLuoBo.SetActive(false);
        }
        else if (isShowTipMenuForImg == 1)
        {
            tipMenuObjForImg.SetActive(false);
            tipMenuObjForUnlockLuoBo.SetActive(false);
        }
        else
        {
            tipMenuObjForText.SetActive(false);
            tipMenuObjForUnlockLuoBo.SetActive(false);
        }
    }

    /// <summary>
    /// Most cases run in this order: an optional teach-point report, marking the step finished,
    /// setting the grey background, setting the OK buttons, placing or hiding the finger, setting
    /// the close flag, then filling the tip menu. A step counts as finished as soon as it is shown,
    /// not when the player acts on it.
    /// </summary>
    void ShowOneTutorial()
    {
        switch(currTutorialType)
        {
            case tutorialData.TutorialType.None:
                {
                    // Teardown ends by destroying the whole tutorial GameObject through myTrans,
                    // which InitOneTutorial must have set.
                    tutorialPfb.isShowingTutorial = false;

                    CloseAllowTips();
                    greyBgObj.SetActive(false);
                    ShowFingerMoveAniOrNot(false);
                    tutorialPfb.IsShowingCanCloseTutorial = false;
                    Destroy(myTrans.gameObject);
                }
                break;
            // This step and ToTapIapBagBtnInGameReadyForBigLvX6 do nothing, so the overlay stays
            // as it was and isShowingTutorial stays true.
            case tutorialData.TutorialType.ToOpenGameReadyMenuForBigLv1:
                {
                }
                break;
            case tutorialData.TutorialType.ToTapStartBtnInGameReadyForBigLv1Start:
                {
					BuriedPoint.CollectTeachPoint (0);
					tutorialData.SetHasFinishOneTutorialSign(currTutorialType);
                    greyBgObj.SetActive(true);
                    ShowOneTip();
                    SetFingerTargetPos(targetPos);
                    tutorialPfb.IsShowingCanCloseTutorial = false;
                    ShowTipMenu();
                }
                break;
            // Both BigLv2 steps share one body; only the teach-point id differs, 6 for the level
            // button and 7 for the start button. The background stays off and the close flag is
            // true.
            case tutorialData.TutorialType.ToTapBigLv2Btn:
            case tutorialData.TutorialType.ToTapStartBtnInGameReadyForBigLv2Start:
                {
					if(currTutorialType == tutorialData.TutorialType.ToTapBigLv2Btn) {
						BuriedPoint.CollectTeachPoint (6);
					}
					if (currTutorialType == tutorialData.TutorialType.ToTapStartBtnInGameReadyForBigLv2Start) {
						BuriedPoint.CollectTeachPoint (7);
					}
					tutorialData.SetHasFinishOneTutorialSign(currTutorialType);
                    greyBgObj.SetActive(false);
                    ShowOneTip();
                    SetFingerTargetPos(targetPos);
                    tutorialPfb.IsShowingCanCloseTutorial = true;
                    ShowTipMenu();
                }
                break;
            // This step and the next three upgrade steps do not mark themselves finished;
            // ShowTipForFanQieUpgradeSuccess marks all four at once.
            case tutorialData.TutorialType.ToTapPcUpgradeBtnInMapWhenGetEnoughYfAndPassBigLv3:
                {
					BuriedPoint.CollectTeachPoint (21);
                    greyBgObj.SetActive(true);
                    ShowOneTip();
                    SetFingerTargetPos(targetPos);
                    tutorialPfb.IsShowingCanCloseTutorial = false;
                    ShowTipMenu();
                }
                break;
            case tutorialData.TutorialType.ToTapFanQieUpgradeBtnInPcUpgradeMainMenu:
                {
                    greyBgObj.SetActive(false);
                    ShowOneTip();
                    SetFingerTargetPos(targetPos);
                    tutorialPfb.IsShowingCanCloseTutorial = false;
                    ShowTipMenu();
                }
                break;
            case tutorialData.TutorialType.YfEnoughTipInPcUpgradeMenu:
                {
					BuriedPoint.CollectTeachPoint (22);
                    greyBgObj.SetActive(true);
                    // Forces the background fully opaque (alpha 1) while keeping its red, green
                    // and blue.
                    greyBgObj.GetComponent<tk2dSlicedSprite>().color = new Color(greyBgObj.GetComponent<tk2dSlicedSprite>().color.r, greyBgObj.GetComponent<tk2dSlicedSprite>().color.g, greyBgObj.GetComponent<tk2dSlicedSprite>().color.b, 1);
                    ShowOneTip();
                    SetFingerTargetPos(targetPos);
                    tutorialPfb.IsShowingCanCloseTutorial = false;
                    ShowTipMenu();
                }
                break;
            case tutorialData.TutorialType.ToTapFanQieUpgradeBtnInPcUpgradeChildMenu:
                {
					BuriedPoint.CollectTeachPoint (23);
                    greyBgObj.SetActive(true);
                    ShowOneTip();
                    SetFingerTargetPos(targetPos);
                    tutorialPfb.IsShowingCanCloseTutorial = false;
                    ShowTipMenu();
                }
                break;
            case tutorialData.TutorialType.ShowTipForFanQieUpgradeSuccess:
                {
					BuriedPoint.CollectTeachPoint (24);
                    // Marks the four earlier upgrade steps finished along with this one; the
                    // finger is hidden because this tip has no target.
                    tutorialData.SetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapPcUpgradeBtnInMapWhenGetEnoughYfAndPassBigLv3);
                    tutorialData.SetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapFanQieUpgradeBtnInPcUpgradeMainMenu);
                    tutorialData.SetHasFinishOneTutorialSign(tutorialData.TutorialType.YfEnoughTipInPcUpgradeMenu);
                    tutorialData.SetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapFanQieUpgradeBtnInPcUpgradeChildMenu);
                    tutorialData.SetHasFinishOneTutorialSign(currTutorialType);

                    greyBgObj.SetActive(true);
                    greyBgObj.GetComponent<tk2dSlicedSprite>().color = new Color(greyBgObj.GetComponent<tk2dSlicedSprite>().color.r, greyBgObj.GetComponent<tk2dSlicedSprite>().color.g, greyBgObj.GetComponent<tk2dSlicedSprite>().color.b, 1);
                    ShowOneTip();
                    ShowFingerMoveAniOrNot(false);
                    tutorialPfb.IsShowingCanCloseTutorial = false;
                    ShowTipMenu();
                }
                break;
            case tutorialData.TutorialType.ShowTipForHowToUpgradePc:
                {
                    BuriedPoint.CollectTeachPoint(25);
                    tutorialData.SetHasFinishOneTutorialSign(currTutorialType);
                    greyBgObj.SetActive(true);
                    ShowOneTip();
                    ShowFingerMoveAniOrNot(false);
                    tutorialPfb.IsShowingCanCloseTutorial = false;
                    ShowTipMenu();

                    // The image tip also swaps imgObjForImg's sprite to the atlas entry that
                    // tutorialData names for this type, after ShowTipMenu has run.
                    string spt_nameInAtlas = tutorialData.GetTutorialImgSptName(currTutorialType);
                    imgObjForImg.GetComponent<tk2dSprite>().spriteId = imgObjForImg.GetComponent<tk2dSprite>().GetSpriteIdByName(spt_nameInAtlas);
                }
                break;
            case tutorialData.TutorialType.ToTapClosePcUpgradeChildMenuBtn:
                {
                    tutorialData.SetHasFinishOneTutorialSign(currTutorialType);
                    greyBgObj.SetActive(false);
                    ShowOneTip();
                    SetFingerTargetPos(targetPos);
                    tutorialPfb.IsShowingCanCloseTutorial = false;
                    ShowTipMenu();
                }
                break;
            case tutorialData.TutorialType.ToTapCloseBtnInPcUpgradeMenu:
                {		
					BuriedPoint.CollectTeachPoint (26);
                    tutorialData.SetHasFinishOneTutorialSign(currTutorialType);
                    greyBgObj.SetActive(false);
                    ShowOneTip();
                    SetFingerTargetPos(targetPos);
                    tutorialPfb.IsShowingCanCloseTutorial = false;
                    ShowTipMenu();
                }
                break;
            case tutorialData.TutorialType.ToTapGemLiBaoBtnWhenPassBigLv3:
                {
                    tutorialData.SetHasFinishOneTutorialSign(currTutorialType);
                    greyBgObj.SetActive(true);
                    ShowOneTip();
                    SetFingerTargetPos(targetPos);
                    tutorialPfb.IsShowingCanCloseTutorial = false;
                    ShowTipMenu();
                }
                break;
            case tutorialData.TutorialType.ToTapBigLv4Btn:
                {
                    BuriedPoint.CollectTeachPoint(27);
                    tutorialData.SetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapBigLv4Btn);
                    greyBgObj.SetActive(true);
                    ShowOneTip();
                    SetFingerTargetPos(targetPos);
                    tutorialPfb.IsShowingCanCloseTutorial = false;
                    ShowTipMenu();
                }
                break;
            case tutorialData.TutorialType.ToTapStartBtnInGameReadyForBigLv4Start:
                {
                    BuriedPoint.CollectTeachPoint(28);
                    tutorialData.SetHasFinishOneTutorialSign(currTutorialType);
                    greyBgObj.SetActive(true);
                    ShowOneTip();
                    SetFingerTargetPos(targetPos);
                    tutorialPfb.IsShowingCanCloseTutorial = false;
                    ShowTipMenu();
                }
                break;
            case tutorialData.TutorialType.ToTapActivityBtnWhenPassBigLv10:
                {
                    tutorialData.SetHasFinishOneTutorialSign(currTutorialType);
                    greyBgObj.SetActive(false);
                    ShowOneTip();
                    SetFingerTargetPos(targetPos);
                    tutorialPfb.IsShowingCanCloseTutorial = true;
                    ShowTipMenu();
                }
                break;
            case tutorialData.TutorialType.ToTapGoShopBtnInGameReadyForLessPower:
                {
                    tutorialData.SetHasFinishOneTutorialSign(currTutorialType);
                    greyBgObj.SetActive(true);
                    ShowOneTip();
                    SetFingerTargetPos(targetPos);
                    tutorialPfb.IsShowingCanCloseTutorial = false;
                    ShowTipMenu();
                }
                break;
            case tutorialData.TutorialType.ShowTipForBuyIapPowerInBuyPowerMenu:
                {
                    tutorialData.SetHasFinishOneTutorialSign(currTutorialType);
                    greyBgObj.SetActive(true);
                    ShowOneTip();
                    ShowFingerMoveAniOrNot(false);
                    tutorialPfb.IsShowingCanCloseTutorial = true;
                    ShowTipMenu();
                }
                break;
            case tutorialData.TutorialType.ToTapIapBagBtnInGameReadyForBigLvX6:
                {
                }
                break;
            case tutorialData.TutorialType.ToTapMysteryBoxBtnWhenPassBigLv20:
                {
                    tutorialData.SetHasFinishOneTutorialSign(currTutorialType);
                    greyBgObj.SetActive(true);
                    ShowOneTip();
                    SetFingerTargetPos(targetPos);
                    tutorialPfb.IsShowingCanCloseTutorial = false;
                    ShowTipMenu();
                }
                break;
            case tutorialData.TutorialType.ToShowLimitTimeStarBagBuyMenuWhenPassBigLv20:
                {
                    tutorialData.SetHasFinishOneTutorialSign(currTutorialType);
                    greyBgObj.SetActive(true);
                    ShowOneTip();
                    SetFingerTargetPos(targetPos);
                    tutorialPfb.IsShowingCanCloseTutorial = false;
                    ShowTipMenu();
                }
                break;
            // The Lv22 and Lv25 steps do not mark themselves finished here.
            case tutorialData.TutorialType.ToTapBeiBaoBtnForExchangePiecePropWhenPassBigLv22:
                {
                    greyBgObj.SetActive(true);
                    ShowOneTip();
                    SetFingerTargetPos(targetPos);
                    tutorialPfb.IsShowingCanCloseTutorial = false;
                    ShowTipMenu();
                }
                break;
            case tutorialData.TutorialType.ToTapDailyChallengeBtnWhenPassBigLv25:
                {
                    greyBgObj.SetActive(true);
                    ShowOneTip();
                    SetFingerTargetPos(targetPos);
                    tutorialPfb.IsShowingCanCloseTutorial = false;
                    ShowTipMenu();
                }
                break;
            case tutorialData.TutorialType.ToShowAppearAdditiveLvBtnWhenPassBigLv13:
                {
                    tutorialData.SetHasFinishOneTutorialSign(currTutorialType);
                    greyBgObj.SetActive(true);
                    ShowOneTip();
                    SetFingerTargetPos(targetPos);
                    tutorialPfb.IsShowingCanCloseTutorial = true;
                    ShowTipMenu();
                }
                break;
            // Unhandled types are only logged; nothing is shown or hidden.
            default:
                {
                    Debug.Log("Error!!! currTutorialType.=" + currTutorialType);
                }
                break;
        }
    }
}
