/*
 * Runs the level-complete screen. Awake binds widgets to the screen camera, shifts anchors and
 * hides everything. Start either shows the try-role panel or records the medal, grants rewards and
 * updates achievements. The achievement popup's close event then calls CloseNineBox, which picks a
 * widget layout and starts StartAnimation. StartAnimation counts the score up on a 0.05 s timer,
 * shows the level number, award slots and medal effects, and reveals a one-time gold reward once
 * the bar reaches gold. The buttons lead to NineBox, sharing, buying the tried hero, the gem shop,
 * or back to the "loading" scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class WinBoard : MonoBehaviour
{

    /// <summary>
    /// Instance is set in the constructor rather than in Awake, so it returns whichever WinBoard
    /// object was constructed most recently.
    /// </summary>
    private WinBoard()
    {
        inst = this;
    }

    /// <summary>
    /// Backing field for Instance; it stays null until a WinBoard has been constructed.
    /// </summary>
    private static WinBoard inst = null;

    public static WinBoard Instance
    {
        get
        {
            return inst;
        }
    }






    // widgets
    public GameObject normal = null;
    /// <summary>
    /// Root of the try-role layout. SetWidgets shows it only for DisplayType.TryRole and hides it
    /// in the Normal and SubLevel layouts.
    /// </summary>
    public GameObject tryPlay = null;
    public GameObject awardDock = null;
    public GameObject awardBoard = null;
    public GameObject levelNumDock = null;
    public TopUI currTopUI = null;

    public GameObject lightEffect = null;
    public GameObject starsEffect = null;

    public GameObject scoreDock = null;
    public GameObject newWord = null;
    public GameObject NextLevelButton = null;
    public GameObject sharelButton = null;
    public GameObject closelButton = null;
    public GameObject buyRoleButton = null;
    public tk2dSprite buyRolePrice = null;

    public GameObject NextLevelButton02 = null;
    public GameObject sharelButton02 = null;

    public GameObject NextLevelButton03 = null;
    public GameObject sharelButton03 = null;
    public GameObject sharelButton04 = null;
	public GameObject shareBoard = null;
	public GameObject noShareBoard = null;
    private GameObject medalAnimation2 = null;
    public Transform animationDock;

    public GameObject numBoard = null;
    public GameObject word01 = null;
    public GameObject word02 = null;
    public tk2dSprite levelNum01 = null;
    public tk2dSprite levelNum02 = null;
    public tk2dSprite levelNum03 = null;
    /// <summary>
    /// DspAward uses two entries: index 0 is shown when there is at least one award and index 1
    /// when the award list is empty.
    /// </summary>
    public Transform[] _NothingTr = null;
    public award award01 = null;
    public award award02 = null;
    public award award03 = null;
    public award award04 = null;

    private GameObject achiCheckObj = null;

    public GameObject downButtonForIos = null;
    public GameObject downButtonForAndroid = null;



    //datas
    private string tryplay_description = "怎么样! 我很历害吧，赶快让我加\n入蔬菜套餐一起探险吧";
    /// <summary>
    /// Rebuilt by SetAward or SetDailyReward in Start. DspAward reads it later to fill the four
    /// award slots.
    /// </summary>
    private List<AwardObj> awardList = new List<AwardObj>();
    private int levelNum = 0;
    /// <summary>
    /// Score currently shown during the count-up. DymicScore raises it by _times per tick and caps
    /// it at ScoreManage.Instance.NowScore.
    /// </summary>
    private int _num;
    /// <summary>
    /// Step added per count-up tick, equal to NowScore / TIMES with integer division. For example,
    /// 1234 / 50 = 24.
    /// </summary>
    private int _times;

    private Camera screenCamera = null;

    private float totalLong;
    private float nowLong;


    public GameObject tryRoleRoot;
    private GameObject tryRole;
    public tk2dSprite rolename;
    public TextMesh description;

    private enum DisplayType
    {
        Empty = 0,
        Normal,
        Daily,
        TryRole,
        SubLevel,
    }

    /// <summary>
    /// Divisor that turns the final score into a per-tick increment, so the count-up takes roughly
    /// TIMES ticks of 0.05 s each.
    /// </summary>
    const int TIMES = 50;
    const string scoreNumNameFre = "num_n11_n";
    /// <summary>
    /// Prefix for digit sprites: DspLeveNum appends a single digit 0-9 to it.
    /// </summary>
    const string levelNumNamePre = "number22_";
    public tk2dSprite[] scoreNumArr = null;

    public StarBarEnd bar;

    public award samsungReward01 = null;
    public award samsungReward02 = null;
    public GameObject[] cameraAnchorObjArr = null;

    /// <summary>
    /// Close button local position captured in Start. ResetButtonPos restores it after
    /// GetButtonPosForTeach has moved the button's z.
    /// </summary>
    private Vector3 saveButtonPos;
    public delegate void CloseButtonPressDelegate();
    public event CloseButtonPressDelegate CloseButtonPressEvent;

    /// <summary>
    /// Set by SetSamsungReward only when the first reward prop was actually granted.
    /// ShowSamsungReward reveals the widget only if this is true.
    /// </summary>
    private bool isSamsungReward = false;
    /// <summary>
    /// Latch that makes ShowSamsungReward reveal the reward and play the splash at most once per
    /// StartAnimation run.
    /// </summary>
    private bool bRewardShow = false;

    private GameObject iapGemBagsBuyMenuObj = null;
    #region for IAP menu event
   
    private static iapGemBuyMenuPfb.playWindowSoundHandleEvent PlaySoundWindowEvent = null;
    private static iapGemBuyMenuPfb.playCancelSoundHandleEvent PlaySoundCancelEvent = null;
    #endregion
    /// <summary>
    /// Order matters. The camera must be bound before anchor offsets are adjusted, and every panel
    /// is hidden until CloseNineBox chooses a layout.
    /// </summary>
    void Awake()
    {
        SetAnchorCamera();
        // Offsets are added to the anchors' current values, so calling this a second time would
        // shift elements 0, 3, 4 and 9 again.
        AjustWidgetsPos();
        InitScoreNum();
        SetWidgets(DisplayType.Empty);
    }

    // Use this for initialization
    void Start()
    {
        // Stops and hides the gameplay managers so only the win board stays visible. Their data,
        // such as step count and hero type, is still read later.
        SpriteManage.Instance.StopTimerForIdle();
        SpriteManage.Instance.gameObject.SetActive(false);
        FailureManage.Instance.gameObject.SetActive(false);
        HeroManage.Instance.gameObject.SetActive(false);
        CreateEffect();

        levelNum = GameDate.bigLevelIndex;
        //埋点
        BuriedPoint.CollectStageWinPoint(levelNum);

        // Levels with bigLevelIndex from 10001 to 19999 take the try-role branch. It shows the
        // hero in a looping skill pose with a buy button, then returns early, so no medal, reward,
        // achievement or score count-up is set up.
        if (GameDate.bigLevelIndex > 10000 && GameDate.bigLevelIndex <= 19999)
        {
            SetWidgets(DisplayType.TryRole);
            // Loads the prefab whose name equals the current hero type and parents it under
            // tryRoleRoot at a fixed offset and scale.
            tryRole = (GameObject)Instantiate(Resources.Load("3D/Prefab/" + HeroManage.Instance.HeroType.ToString()));
            if (tryRole != null)
            {
                tryRole.transform.parent = tryRoleRoot.transform;
                tryRole.transform.localPosition = new Vector3(0, 20, 0);
                tryRole.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                tryRole.GetComponent<HeroAnimatorControl>().RepeatSkill02(true);
                tryRole.GetComponent<HeroAnimatorControl>().PlaySkill2();
            }
            // Both branches call GameDate.PlayOver. This branch also clears the "tryPlayLevel"
            // preference and routes the top bar's add-gem action to ShowIAPShop.
            GameDate.PlayOver();
            PlayerPrefs.SetInt("tryPlayLevel", 0);
            currTopUI.addGemAction = ShowIAPShop;
            currTopUI.UpdateGem();
            return;
        }

        // Medal state and bonus reward are decided before the award list is built. Every award
        // source writes into the bag right away, before anything is displayed.
        SetLevelSign();
        SetSamsungReward();
        if (LevelMapData.Instance.StateType == StageType.Daily)
        {
            SetDailyReward();
        }
        else
        {
            SetAward();
        }

        // The win result must be set before UpdateAchievement runs, because UpdateAchievement
        // creates the achievement checker.
        GameDate.SetCurrGameResultForAchiCheck(true);

        _num = 0;
        // Example: NowScore 1234 gives _times 24. _num then reaches 1224 on the 51st tick, is
        // capped to 1234 on the 52nd, and the count-up stops.
        _times = ScoreManage.Instance.NowScore / TIMES;

        GameDate.SetHasPassedBigLvNums();

        UpdateAchievement();
        GameDate.PlayOver();

        // When the level index is not -1 and no infinite-power time is left, the current time is
        // stored for the power recovery timer.
        if (GameDate.bigLevelIndex != -1 && GameDate.GetLastUsefulTimeForInfinitePower() <= 0)
        {
            GameDate.SetStoreWholeTimeForLastRecoverPowerInGameReadyScene();
        }

        // Saved here and not in the try-role branch, so ResetButtonPos restores this position only
        // after a normal win.
        saveButtonPos = closelButton.transform.localPosition;

        // Kept hidden until CloseNineBox calls SetWidgets, which decides whether the award dock
        // and level number appear.
        awardDock.SetActive(false);
        levelNumDock.SetActive(false);

        samsungReward01.gameObject.SetActive(false);

        ManageShareButton();
    }

    /// <summary>
    /// Reached only through CloseNineBox. It starts the timed parts of the screen: the score
    /// count-up, the medal animation, particles and sounds.
    /// </summary>
    private void StartAnimation()
    {
        int[] samsungScore = ScoreManage.Instance.SamsungScrores;
        int total = ScoreManage.Instance.TotalScore;

        // Star thresholds are given as fractions of SamsungScrores[0]. For example, [0]=3000,
        // [1]=2000, [2]=1000 gives 0.333, 0.667 and 1.
        bar.SetStarPercent((float)samsungScore[2] / samsungScore[0], (float)samsungScore[1] / samsungScore[0], (float)samsungScore[0] / samsungScore[0]);
        // Calls DymicScore every 0.05 s, starting immediately. DymicScore cancels this timer
        // itself once the final score is reached.
        InvokeRepeating("DymicScore", 0.0f, 0.05f);
        DspLeveNum();

        DspAward();

        SoundManage.Instance.PlaySound("U_winS3");
        CreateSpineAnimation();
        // The medal animation is created just above, and DspAnimation runs on a 0.01 s delay to
        // play it.
        Invoke("DspAnimation", 0.01f);

        CreateBuriedPointData();

        // Both reward widgets start hidden, and the latch is cleared so ShowSamsungReward can
        // reveal the first one once during the count-up.
        samsungReward01.gameObject.SetActive(false);
        samsungReward02.gameObject.SetActive(false);
        bRewardShow = false;
    }

    /// <summary>
    /// Plays the "RobertFind" teach, and falls back to "RobertFindAgain" only when
    /// CheckAndPlayTeach returns null for the first.
    /// </summary>
    private void CreateTeach()
    {
        if (TeachManage.Instance.CheckAndPlayTeach("RobertFind") == null)
        {
            TeachManage.Instance.CheckAndPlayTeach("RobertFindAgain");
        }
    }

    /// <summary>
    /// Sets the name and price sprites for three hero types. Any other hero type leaves both
    /// sprites unchanged.
    /// </summary>
    private void SetRoleNameSprite()
    {
        if (HeroManage.Instance.HeroType == LevelMapType.Qiezi)
        {
            rolename.SetSprite("word_name07");
            buyRolePrice.SetSprite("word_an76");
        }
        else if (HeroManage.Instance.HeroType == LevelMapType.Mogu)
        {
            rolename.SetSprite("word_name05");
            buyRolePrice.SetSprite("word_an77");
        }
        else if (HeroManage.Instance.HeroType == LevelMapType.Lajiao)
        {
            rolename.SetSprite("word_name08");
            buyRolePrice.SetSprite("word_an75");
        }
    }

    /// <summary>
    /// Turns one layout choice into widget visibility. SubLevel matches Normal except that it hides
    /// the level number. Daily leaves normal and tryPlay unchanged. TryRole hides the next-level
    /// button and fills in the hero's name, price and description.
    /// </summary>
    private void SetWidgets(DisplayType type)
    {
        if (type == DisplayType.Empty)
        {
            awardBoard.SetActive(false);
            bar.gameObject.SetActive(false);
            levelNumDock.SetActive(false);
            normal.SetActive(false);
        }
        else if (type == DisplayType.Normal)
        {
            awardBoard.SetActive(true);
            bar.gameObject.SetActive(true);
            normal.SetActive(true);
            tryPlay.SetActive(false);
            awardDock.SetActive(true);
            levelNumDock.SetActive(true);
            SetNextLvlButtonVisible(true);
        }
        else if (type == DisplayType.SubLevel)
        {
            awardBoard.SetActive(true);
            awardDock.SetActive(true);
            bar.gameObject.SetActive(true);
            normal.SetActive(true);
            tryPlay.SetActive(false);
            awardDock.SetActive(true);
            SetNextLvlButtonVisible(true);
            levelNumDock.SetActive(false);
        }
        else if (type == DisplayType.Daily)
        {
            levelNumDock.SetActive(false);
            bar.gameObject.SetActive(true);
            SetNextLvlButtonVisible(true);
            awardBoard.SetActive(true);
            awardDock.SetActive(true);
        }
        else if (type == DisplayType.TryRole)
        {
            tryPlay.SetActive(true);
            normal.SetActive(false);
            buyRoleButton.SetActive(true);
            awardBoard.SetActive(true);
            awardDock.SetActive(false);
            levelNumDock.SetActive(false);
            SetNextLvlButtonVisible(false);
            SetRoleNameSprite();
            description.text = tryplay_description.ToString();
        }
    }

    /// <summary>
    /// Fixed pixel tweaks to camera anchors. Indices 0, 3, 4 and 9 are shifted relative to their
    /// current y and have x reset to 0, while index 8 and levelNumDock are set to absolute offsets.
    /// </summary>
    private void AjustWidgetsPos()
    {
        cameraAnchorObjArr[0].GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(0, cameraAnchorObjArr[0].GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels.y + 50);
        cameraAnchorObjArr[3].GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(0, cameraAnchorObjArr[3].GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels.y + 50);
        cameraAnchorObjArr[4].GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(0, cameraAnchorObjArr[4].GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels.y - 25);
        cameraAnchorObjArr[9].GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(0, cameraAnchorObjArr[9].GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels.y + 60);
        cameraAnchorObjArr[8].GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(0, 100);
        levelNumDock.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(-10, 275);
    }

    /// <summary>
    /// Hands the level index to NineBox with CloseButtonPress as its callback, so finishing NineBox
    /// goes through the same exit path as the close button.
    /// </summary>
    private void CreateNineBox()
    {
        NineBox.StartNineBox(levelNum, CloseButtonPress);
    }

    /// <summary>
    /// Subscribed to the achievement popup's close event in UpdateAchievement, which makes this
    /// method the entry point into StartAnimation after a normal win.
    /// </summary>
    private void CloseNineBox()
    {
        if (normal.activeSelf)
        {
            awardDock.SetActive(true);
        }

        // Stage type picks the layout: Daily, Addtive (which maps to SubLevel), and Normal for
        // every other type.
        if (LevelMapData.Instance.StateType == StageType.Daily)
        {
            SetWidgets(DisplayType.Daily);
        }
        else if (LevelMapData.Instance.StateType == StageType.Addtive)
        {
            SetWidgets(DisplayType.SubLevel);
        }
        else
        {
            SetWidgets(DisplayType.Normal);
        }
        CreateTeach();
        StartAnimation();
    }

    #region effect
    /// <summary>
    /// Replaces the prefab references in these fields with scene instances parented under
    /// animationDock. Calling this again would clone those instances.
    /// </summary>
    private void CreateEffect()
    {
        lightEffect = (GameObject)Instantiate(lightEffect);
        lightEffect.transform.parent = animationDock;
        lightEffect.transform.localPosition = new Vector3(3, 68.3f, 1);

        starsEffect = (GameObject)Instantiate(starsEffect);
        starsEffect.transform.parent = animationDock;
        starsEffect.transform.localPosition = new Vector3(0, 0, 1);
    }
    #endregion

    #region SpineAnimation
    /// <summary>
    /// Loads the medal prefab under animationDock; DspAnimation later picks the clip on it that
    /// matches the medal.
    /// </summary>
    private void CreateSpineAnimation()
    {
        medalAnimation2 = (GameObject)Instantiate(Resources.Load("spinePrefabs/UI_Medal"));
        medalAnimation2.transform.parent = animationDock;
        medalAnimation2.transform.localPosition = new Vector3(0, 0, 0);
    }
    #endregion

    
    /// <summary>
    /// Logs the win step count. A revive-clear event is also logged when the step dock is active
    /// and reliveNum is above zero.
    /// </summary>
    private void CreateBuriedPointData()
    {
        BuriedPoint.CollectStageWinStepsPoint(levelNum, FailureManage.Instance.GetStepNum());
        if (stepDock.Instance.gameObject.activeSelf && stepDock.Instance.reliveNum > 0)
        {
            BuriedPoint.CollectReviveClearStagePoint(levelNum);
        }
    }

    #region for share manage is android or ios
	/// <summary>
	/// When the platform allows sharing, the share board and the Android download button are shown.
	/// Otherwise only the no-share board appears and the download buttons are left as they are.
	/// </summary>
	private void ManageShareButton()
	{
        if (PlatformInterface.getInstance().isShareEnable())
		{
			shareBoard.SetActive(true);
            noShareBoard.SetActive(false);

            downButtonForAndroid.SetActive(true);
            downButtonForIos.SetActive(false);
        }
		else
		{
			shareBoard.SetActive(false);
            noShareBoard.SetActive(true);
        }
	}
    #endregion

    #region set next button/share button pos
    /// <summary>
    /// Showing or hiding the second next-level button also moves the second share button: x is -185
    /// next to it, and -90 when it is alone.
    /// </summary>
    private void SetNextLvlButtonVisible(bool bVisible)
    {
        NextLevelButton02.gameObject.SetActive(bVisible);
        Vector3 pos = sharelButton02.transform.localPosition;
        pos.x = bVisible ? -185 : -90;
        sharelButton02.transform.localPosition = pos;
    }
    #endregion

    /// <summary>
    /// Binds every tk2d button and camera anchor to the screen camera of the object tagged
    /// MainCamera. CloseMenu runs this again before opening NineBox.
    /// </summary>
    private void SetAnchorCamera()
    {
        GameObject MainCameraObj = GameObject.FindGameObjectWithTag("MainCamera");
        screenCamera = MainCameraObj.GetComponent<tk2dCamera>().ScreenCamera;
        NextLevelButton03.GetComponent<tk2dButton>().viewCamera = screenCamera;
        sharelButton03.GetComponent<tk2dButton>().viewCamera = screenCamera;
        sharelButton04.GetComponent<tk2dButton>().viewCamera = screenCamera;
        NextLevelButton02.GetComponent<tk2dButton>().viewCamera = screenCamera;
        sharelButton02.GetComponent<tk2dButton>().viewCamera = screenCamera;
        NextLevelButton.GetComponent<tk2dButton>().viewCamera = screenCamera;
        sharelButton.GetComponent<tk2dButton>().viewCamera = screenCamera;
        closelButton.GetComponent<tk2dButton>().viewCamera = screenCamera;

        for (int i = 0; i < cameraAnchorObjArr.Length; i++)
        {
            cameraAnchorObjArr[i].GetComponent<tk2dCameraAnchor>().AnchorCamera = screenCamera;
        }
    }

    /// <summary>
    /// One award entry: a prop id and the amount granted.
    /// </summary>
    private class AwardObj
    {
        public PropBaseDataClass.PropID type;
        public int num;
    }

    /// <summary>
    /// A daily stage always grants exactly 10 gems. They are written to the bag here and listed so
    /// DspAward can show them.
    /// </summary>
    private void SetDailyReward()
    {
        awardList.Clear();

        AwardObj obj = new AwardObj();
        obj.type = PropBaseDataClass.PropID.gemStone;
        obj.num = 10;
        awardList.Add(obj);
        BagControls.updateBagData(PropBaseDataClass.PropID.gemStone, 10);
    }

    /// <summary>
    /// Adds one entry for each of seven reward sources whose amount is above zero, in a fixed
    /// order, and then adds every entry to the bag. An empty list is allowed and makes DspAward
    /// show the "nothing" marker.
    /// </summary>
    private void SetAward()
    {
        awardList.Clear();

        if (JInnangManage.Instance.GetGemStone() > 0)
        {
            AwardObj obj = new AwardObj();
            obj.type = PropBaseDataClass.PropID.gemStone;
            obj.num = JInnangManage.Instance.GetGemStone();
            awardList.Add(obj);
        }

        if (JInnangManage.Instance.GetTotalYF() > 0)
        {
            AwardObj obj = new AwardObj();
            obj.type = PropBaseDataClass.PropID.allYf;
            obj.num = JInnangManage.Instance.GetTotalYF();
            awardList.Add(obj);
        }

        if (JInnangManage.Instance.GetBombPiece() > 0)
        {
            AwardObj obj = new AwardObj();
            obj.type = PropBaseDataClass.PropID.bombSP;
            obj.num = JInnangManage.Instance.GetBombPiece();
            awardList.Add(obj);
        }

        if (JInnangManage.Instance.GetRadarPiece() > 0)
        {
            AwardObj obj = new AwardObj();
            obj.type = PropBaseDataClass.PropID.raderSP;
            obj.num = JInnangManage.Instance.GetRadarPiece();
            awardList.Add(obj);
        }

        if (JInnangManage.Instance.GetExchangePiece() > 0)
        {
            AwardObj obj = new AwardObj();
            obj.type = PropBaseDataClass.PropID.changePositionSP;
            obj.num = JInnangManage.Instance.GetExchangePiece();
            awardList.Add(obj);
        }

        if (JInnangManage.Instance.GetAddStepPiece() > 0)
        {
            AwardObj obj = new AwardObj();
            obj.type = PropBaseDataClass.PropID.stepNumSP;
            obj.num = JInnangManage.Instance.GetAddStepPiece();
            awardList.Add(obj);
        }

        if (JInnangManage.Instance.GetTorchPiece() > 0)
        {
            AwardObj obj = new AwardObj();
            obj.type = PropBaseDataClass.PropID.torchSP;
            obj.num = JInnangManage.Instance.GetTorchPiece();
            awardList.Add(obj);
        }

        for (int i = 0; i < awardList.Count; i++)
        {
            BagControls.updateBagData(awardList[i].type, awardList[i].num);
        }
    }

    /// <summary>
    /// Fills award slots in list order. Only four slots exist, so a fifth or later entry skips
    /// every slot and only logs a warning.
    /// </summary>
    private void DspAward()
    {
        award01.gameObject.SetActive(false);
        award02.gameObject.SetActive(false);
        award03.gameObject.SetActive(false);
        award04.gameObject.SetActive(false);

        if (awardList.Count == 0)
        {
            _NothingTr[0].gameObject.SetActive(false);
            _NothingTr[1].gameObject.SetActive(true);
        }
        else
        {
            _NothingTr[0].gameObject.SetActive(true);
            _NothingTr[1].gameObject.SetActive(false);
        }

        for (int i = 0; i < awardList.Count; i++)
        {
            switch (i)
            {
                case 0:
                    award01.gameObject.SetActive(true);
                    award01.SetAward(awardList[i].type, awardList[i].num);
                    break;
                case 1:
                    award02.gameObject.SetActive(true);
                    award02.SetAward(awardList[i].type, awardList[i].num);
                    break;
                case 2:
                    award03.gameObject.SetActive(true);
                    award03.SetAward(awardList[i].type, awardList[i].num);
                    break;
                case 3:
                    award04.gameObject.SetActive(true);
                    award04.SetAward(awardList[i].type, awardList[i].num);
                    break;
                default:
                    Debug.LogWarning("i error " + i);
                    break;
            }
        }
    }

    //设置星星标识牌
    private void SetLevelSign()
    {
        // Maps the bar's star type to the saved level sign and sends analytics with a medal index:
        // 0 copper, 1 silver, 2 gold. A NULL star type saves LOCK and sends no analytics.
        if (ScoreManage.Instance.bar.StarType == StarBarGaming.StarTypeE.Copper)
        {
            GameDate.SetCurrBigLvStateSign(GameBigLvStateEnum.COPPER);

            //埋点
            BuriedPoint.CollectTongPaiPoint(levelNum);
            BuriedPoint.CollectTongGuanJiangPaiPoint(levelNum, 0);
        }
        else if (ScoreManage.Instance.bar.StarType == StarBarGaming.StarTypeE.Silver)
        {
            GameDate.SetCurrBigLvStateSign(GameBigLvStateEnum.SILVER);

            //埋点
            BuriedPoint.CollectYinPaiPoint(levelNum);
            BuriedPoint.CollectTongGuanJiangPaiPoint(levelNum, 1);
        }
        else if (ScoreManage.Instance.bar.StarType == StarBarGaming.StarTypeE.Glod)
        {
            GameDate.SetCurrBigLvStateSign(GameBigLvStateEnum.GOLD);

            //埋点
            BuriedPoint.CollectJinPaiPoint(levelNum);
            BuriedPoint.CollectTongGuanJiangPaiPoint(levelNum, 2);
        }
        else if (ScoreManage.Instance.bar.StarType == StarBarGaming.StarTypeE.NULL)
        {
            GameDate.SetCurrBigLvStateSign(GameBigLvStateEnum.LOCK);
        }
    }

    #region Animation Control
    /// <summary>
    /// Picks the one-shot medal clip by star type and plays no clip for NULL. Light particles start
    /// now, the star sound plays at 0.5 s and the star particles at 1 s.
    /// </summary>
    private void DspAnimation()
    {
        if (ScoreManage.Instance.bar.StarType == StarBarGaming.StarTypeE.Copper)
        {
            medalAnimation2.GetComponent<SpineAnimation>().Play("copperOnce", false, true);
        }
        else if (ScoreManage.Instance.bar.StarType == StarBarGaming.StarTypeE.Silver)
        {
            medalAnimation2.GetComponent<SpineAnimation>().Play("silverOnce", false, true);
        }
        else if (ScoreManage.Instance.bar.StarType == StarBarGaming.StarTypeE.Glod)
        {
            medalAnimation2.GetComponent<SpineAnimation>().Play("goldenOnce", false, true);
        }

        PlayEffectLight();
        Invoke("PlayEffectStars", 1.0f);
        Invoke("PlayStarsSound", 0.5f);
    }

    private void PlayEffectLight()
    {
        lightEffect.GetComponentInChildren<ParticleSystem>().Play();
    }

    private void PlayEffectStars()
    {
        starsEffect.GetComponentInChildren<ParticleSystem>().Play();
    }

    /// <summary>
    /// The sound follows the medal: copper plays one star, silver two and gold three. NULL plays
    /// nothing.
    /// </summary>
    private void PlayStarsSound()
    {
        if (ScoreManage.Instance.bar.StarType == StarBarGaming.StarTypeE.Copper)
        {
            SoundManage.Instance.PlaySound("U_onestar");
        }
        else if (ScoreManage.Instance.bar.StarType == StarBarGaming.StarTypeE.Silver)
        {
            SoundManage.Instance.PlaySound("U_twostar");
        }
        else if (ScoreManage.Instance.bar.StarType == StarBarGaming.StarTypeE.Glod)
        {
            SoundManage.Instance.PlaySound("U_threestar");
        }
    }
    #endregion



    #region Process levelnum display
    /// <summary>
    /// Does nothing when the level number dock is hidden, which is the case in the SubLevel, Daily
    /// and TryRole layouts.
    /// </summary>
    private void DspLeveNum()
    {
        if (levelNumDock.activeSelf == false)
        {
            return;
        }

        levelNum01.gameObject.SetActive(false);
        levelNum02.gameObject.SetActive(false);
        levelNum03.gameObject.SetActive(false);
        // Uses one to three digit sprites, centred by fixed x positions. A level of 0 or below
        // leaves all three hidden.
        if (levelNum > 0 && levelNum < 10)
        {
            levelNum01.gameObject.SetActive(true);
            levelNum01.transform.localPosition = new Vector3(9, 0, -1);
            levelNum01.SetSprite(levelNumNamePre + levelNum.ToString());
        }
        else if (levelNum >= 10 && levelNum < 100)
        {
            levelNum01.gameObject.SetActive(true);
            levelNum02.gameObject.SetActive(true);
            levelNum01.transform.localPosition = new Vector3(-6.5f, 0, -1);
            levelNum02.transform.localPosition = new Vector3(26.5f, 0, -1);
            // Example: level 37 shows "3" at x -6.5 and "7" at x 26.5.
            levelNum01.SetSprite(levelNumNamePre + (levelNum / 10).ToString());
            levelNum02.spriteId = levelNum02.GetSpriteIdByName(levelNumNamePre + (levelNum % 10).ToString());
        }
        else if (levelNum >= 100)
        {
            levelNum01.gameObject.SetActive(true);
            levelNum02.gameObject.SetActive(true);
            levelNum03.gameObject.SetActive(true);
            levelNum01.transform.localPosition = new Vector3(-21, 0, -1);
            levelNum02.transform.localPosition = new Vector3(9, 0, -1);
            levelNum03.transform.localPosition = new Vector3(39, 0, -1);
            // Example: level 123 shows 1, 2 and 3 at x -21, 9 and 39.
            levelNum01.SetSprite(levelNumNamePre + (levelNum / 100).ToString());
            levelNum02.SetSprite(levelNumNamePre + (levelNum / 10 % 10).ToString());
            levelNum03.SetSprite(levelNumNamePre + (levelNum % 10).ToString());
        }
    }
    /// <summary>
    /// Runs before the award list is built. Only on a gold finish for a level with no stored flag
    /// does it store the flag and give the first prop of that level's reward set.
    /// </summary>
    private void SetSamsungReward()
    {
        isSamsungReward = false;
        if (HasSamsungReward() == false && ScoreManage.Instance.bar.StarType == StarBarGaming.StarTypeE.Glod)
        {
            // Written before anything is granted, so a level's flag is set on its first gold
            // finish and later gold finishes find it and skip the grant.
            WriteSamsungReward();
            int id = LevelMapData.Instance.getSamsungRewardId(levelNum);
            int count = SamsungRewardBaseData.Instance.getSamsungRewardPropCount(id);
            int i = 0;
            foreach (SamsungRewardProp iter in SamsungRewardBaseData.Instance.getSamsungRewardProp(id))
            {
                if (i < count)
                {
                    int propId = iter.id;
                    int propNum = iter.num;
                    string url = GameDate.GetPropSptName(propId);
                    // Only index 0 is shown and added to the bag, and only when the prop count is
                    // at least one. Later props just advance the counter.
                    if (i == 0)
                    {
                        samsungReward01.SetAward((PropBaseDataClass.PropID)propId, propNum);
                        BagControls.updateBagData((PropBaseDataClass.PropID)propId, propNum);
                        isSamsungReward = true;
                    }
                }
                ++i;
            }
        }
    }

    /// <summary>
    /// Called from DymicScore while the bar shows gold. The latch ensures only the first qualifying
    /// call reveals the reward and plays a splash slightly in front of it.
    /// </summary>
    void ShowSamsungReward()
    {
        if (bRewardShow)
        {
            return;
        }
        if (isSamsungReward && nowLong >= totalLong)
        {
            samsungReward01.gameObject.SetActive(true);
            Vector3 pos = samsungReward01.transform.position;
            pos.z -= 20;
            EffectManage.Instance.PlaySplash(pos);
            bRewardShow = true;
        }
    }
    /// <summary>
    /// Example: level 12 uses the key "isSamsungReward_12". Only the key's presence matters, not
    /// its stored value.
    /// </summary>
    private bool HasSamsungReward()
    {
        string keyName = "isSamsungReward_" + levelNum;
        return PlayerPrefs.HasKey(keyName);
    }

    private void WriteSamsungReward()
    {
        string keyName = "isSamsungReward_" + levelNum;
        PlayerPrefs.SetInt(keyName, 1);
    }
    #endregion

    #region 显示分数
    /// <summary>
    /// One count-up tick. It also updates the digits, their anchor offset and the bar's progress,
    /// and it reveals the gold reward once the bar reaches gold.
    /// </summary>
    private void DymicScore()
    {
        // Adds _times and caps the result at the final score. Example: 1224 + 24 = 1248 becomes
        // 1234.
        _num = (_num += _times) > ScoreManage.Instance.NowScore ? ScoreManage.Instance.NowScore : _num;
        DspScore(_num);
        AjustScorePositionByCount(_num);
        bar.SetProgress(_num, ScoreManage.Instance.TotalScore);

        if (bar.StarType == StarBarEnd.StarTypeE.Glod)
        {
            ShowSamsungReward();
        }

        // On the tick that reaches the final score, the repeating invoke is cancelled and the
        // new-high-score check runs.
        if (_num >= ScoreManage.Instance.NowScore)
        {
            CancelInvoke("DymicScore");
            DspNewHightScoreWord(_num);
        }
    }
    #endregion

    #region InitScoreNum

    /// <summary>
    /// Starts with every score digit and the "new" mark hidden, before the count-up shows any of
    /// them.
    /// </summary>
    void InitScoreNum()
    {
        for (int i = 0; i < scoreNumArr.Length; i++)
        {
            scoreNumArr[i].gameObject.SetActive(false);
        }
        newWord.SetActive(false);
    }


    #endregion

    #region 数字显示
    private void DspScore(int num)
    {
        CommonMethods.DspNumTk2d(num, scoreNumArr, true, false);
    }
    #endregion


    #region 调整分数显示位置
    /// <summary>
    /// Shifts the score dock left as the number gets longer, and places the "new" mark 55 units to
    /// the right of the last digit. Example: 1234 has 4 digits, so the offset x is 120 - 4*20 = 40.
    /// Negative numbers return without changes.
    /// </summary>
    private void AjustScorePositionByCount(int num)
    {
        string str = num.ToString();
        if (num < 0)
        {
            return;
        }
        float offsetX = 120 - str.Length * 20;
        scoreDock.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(offsetX, scoreDock.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels.y);
        ExMethods.SetPositionX(newWord.transform, scoreNumArr[str.Length - 1].transform.position.x + 55);
    }
    #endregion

    #region New Hight Score Display
    /// <summary>
    /// Only a strictly higher score counts. Equal to the stored best shows nothing and saves
    /// nothing.
    /// </summary>
    private void DspNewHightScoreWord(int num)
    {
        if (num > LevelMapScore.GetHightScore())
        {
            // Each active digit takes over as parent, so the "new" mark ends up attached to the
            // last active digit in the array.
            for (int i = 0; i < scoreNumArr.Length; i++)
            {
                if (scoreNumArr[i].gameObject.activeSelf)
                {
                    newWord.transform.parent = scoreNumArr[i].gameObject.transform;
                    newWord.transform.localPosition = new Vector3(43, 54, 1);
                }
            }
            newWord.SetActive(true);
            // The new best is saved only after the count-up has finished.
            LevelMapScore.SetHightScore(num);
        }
    }
    #endregion




    //For AchiCheckObj
    private void UpdateAchievement()
    {
        // Kill and item-use counters go through UpdateOneAchiCurrNum. The level index and the two
        // step counts go through SetOneAchiCurrNum.
        GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.FanQie100, AchievementManage.Instance.killFanqieNum);
        GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.FanQie500, AchievementManage.Instance.killFanqieNum);
        GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.FanQie1000, AchievementManage.Instance.killFanqieNum);

        GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.TuDou100, AchievementManage.Instance.killTudouNum);
        GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.TuDou500, AchievementManage.Instance.killTudouNum);
        GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.TuDou1000, AchievementManage.Instance.killTudouNum);

        GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.LuoBo100, AchievementManage.Instance.killLouboNum);
        GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.LuoBo500, AchievementManage.Instance.killLouboNum);
        GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.LuoBo1000, AchievementManage.Instance.killLouboNum);

        GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.YangCong100, AchievementManage.Instance.killYangcongNum);
        GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.YangCong500, AchievementManage.Instance.killYangcongNum);
        GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.YangCong1000, AchievementManage.Instance.killYangcongNum);

        GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.UseLeiDaOnce, AchievementManage.Instance.useRadarNum);

        GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.UseBombOnce, AchievementManage.Instance.useBombNum);

        GameDate.SetOneAchiCurrNum(GameDate.AchievementIdName.CompleteLv20, GameDate.bigLevelIndex);
        GameDate.SetOneAchiCurrNum(GameDate.AchievementIdName.CompleteLv40, GameDate.bigLevelIndex);
        GameDate.SetOneAchiCurrNum(GameDate.AchievementIdName.CompleteLv60, GameDate.bigLevelIndex);

        GameDate.SetOneAchiCurrNum(GameDate.AchievementIdName.CompleteLvWithLessLine3, AchievementManage.Instance.stepNum);
        GameDate.SetOneAchiCurrNum(GameDate.AchievementIdName.CompleteLvLeftLineZero, FailureManage.Instance.GetStepNum());

        // The checker is anchored to the tk2d screen camera and pushed 200 units toward the viewer
        // so it draws above the board.
        achiCheckObj = (GameObject)Instantiate(Resources.Load("achiCheckObj_byw"));
        achiCheckObj.GetComponent<tk2dCameraAnchor>().AnchorCamera = tk2dCamera.Instance.ScreenCamera;
        var sc = achiCheckObj.GetComponent<achiCheckObj>();
        // This subscription is the only shown link to CloseNineBox, so a normal win moves on to
        // StartAnimation only when the checker raises this event.
        sc.closePopupAchiCompleteMenuEvent += CloseNineBox;
        sc.updateTotalGemAndPropsEvent += NotingTodo;
        sc.CheckAndShowCompleteAchiMenu(GameDate.AchievementIdName.CompleteLv20);
        achiCheckObj.transform.Translate(new Vector3(0, 0, -200));
    }

    /// <summary>
    /// Rebinds the screen camera and then opens NineBox.
    /// </summary>
    private void CloseMenu()
    {
        SetAnchorCamera();
        CreateNineBox();
    }

    private void NotingTodo()
    {

    }
    /// <summary>
    /// Creates the gem shop once and reuses it. The close handler destroys it, and Unity's null
    /// comparison treats a destroyed object as null, so the next call builds a new shop.
    /// </summary>
    private void ShowIAPShop()
    {
        if (iapGemBagsBuyMenuObj == null)
        {
            iapGemBagsBuyMenuObj = (GameObject)Instantiate(Resources.Load("iapGemBuyMenuPfb"));
            iapGemBagsBuyMenuObj.transform.parent = null;
            iapGemBagsBuyMenuObj.transform.position = new Vector3(0, 0, transform.position.z - 300.0f);
            iapGemBagsBuyMenuObj.GetComponent<iapGemBuyMenuPfb>().InitSelf(Camera.main);
            // Closing the shop refreshes the top bar's gem count before the object is destroyed.
            iapGemBagsBuyMenuObj.GetComponent<iapGemBuyMenuPfb>().closeMenuPlaySoundEvent += delegate ()
            {
                currTopUI.UpdateGem();
                Destroy(iapGemBagsBuyMenuObj);
            };
            iapGemBagsBuyMenuObj.GetComponent<iapGemBuyMenuPfb>().updateTotalGemEvent += delegate ()
            {
                currTopUI.UpdateGem();
            };
            iapGemBagsBuyMenuObj.GetComponent<iapGemBuyMenuPfb>().playWindowSoundEvent += delegate ()
            {
            };
            iapGemBagsBuyMenuObj.GetComponent<iapGemBuyMenuPfb>().playCancelSoundEvent += delegate ()
            {
            };
        }
        iapGemBagsBuyMenuObj.SetActive(true);
    }
    /// <summary>
    /// Works only after a try-role win, because tryRole stays null otherwise. Example: 120 gems
    /// against a price of 100 leaves 20, unlocks the hero, opens the success menu and hides the buy
    /// button. With fewer gems than the price, the shop opens instead.
    /// </summary>
    private void BuyHeroButtonPress()
    {
        if (tryRole != null)
        {
            int propNum = BagControls.getBagData(PropBaseDataClass.PropID.gemStone);
            int priceOneTime = GameDate.GetOnePcGemPrice((int)HeroManage.Instance.HeroType);
            if (propNum >= priceOneTime)
            {
                propNum -= priceOneTime;
                BagControls.setBagData(PropBaseDataClass.PropID.gemStone, propNum);
                currTopUI.UpdateGem();
                GameDate.SetIsOnePcUnlock(HeroManage.Instance.HeroType);
                GameObject pcUnlockSuccessMenuPfb_obj = (GameObject)Instantiate(Resources.Load("pcUnlockSuccessMenuPfb"));
                pcUnlockSuccessMenuPfb_obj.transform.parent = tryRoleRoot.transform;
                pcUnlockSuccessMenuPfb_obj.transform.localPosition = new Vector3(0, 0, -100);
                pcUnlockSuccessMenuPfb_obj.GetComponent<pcUnlockSuccessMenu>().playCancelSoundEvent += PlaySoundCancel;
                pcUnlockSuccessMenuPfb_obj.GetComponent<pcUnlockSuccessMenu>().InitPcUnlockSuccessMenu(screenCamera, PcUnlockType.OnePcUnlock, (int)HeroManage.Instance.HeroType, null);
                buyRoleButton.SetActive(false);
            }
            else
            {
                ShowIAPShop();
            }
        }
    }

    public void PlaySoundCancel()
    {
    }
    /// <summary>
    /// Opens NineBox, then unloads unused assets and forces a garbage collection.
    /// </summary>
    private void NextButtonPress()
    {
        CreateNineBox();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Ignored while any of the checker's three popups is open. Otherwise it shares with empty
    /// arguments.
    /// </summary>
    private void ShareButtonPress()
    {
        if (achiCheckObj != null)
        {
            var sc = achiCheckObj.GetComponent<achiCheckObj>();
            if (sc.achiCompleteMenuObj.activeSelf || sc.achiRewardMenuObj.activeSelf || sc.shareRewardMenuObj.activeSelf)
            {
                return;
            }
        }

        PlatformInterface.getInstance().share(string.Empty, string.Empty);
    }

    /// <summary>
    /// Shares with "dialog" as the first argument; the friends variant below passes "circle".
    /// </summary>
    private void ShareButtonPressForIosWeixin()
    {
        PlatformInterface.getInstance().share("dialog", string.Empty);
    }

    private void ShareButtonPressForIosFriends()
    {
        PlatformInterface.getInstance().share("circle", string.Empty);
    }

    /// <summary>
    /// Also ignored while an achievement popup is open. Otherwise it raises CloseButtonPressEvent,
    /// sets nowLevel to "main" and loads the "loading" scene. NineBox uses this same method as its
    /// callback.
    /// </summary>
    private void CloseButtonPress()
    {
        if (achiCheckObj != null)
        {
            var sc = achiCheckObj.GetComponent<achiCheckObj>();
            if (sc.achiCompleteMenuObj.activeSelf || sc.achiRewardMenuObj.activeSelf || sc.shareRewardMenuObj.activeSelf)
            {
                return;
            }
        }

        if (CloseButtonPressEvent != null)
        {
            CloseButtonPressEvent();
        }
        GameDate.nowLevel = "main";
        Application.LoadLevel("loading");
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    #region for teach
    /// <summary>
    /// For the teach overlay: moves the close button 10 units in front of the teach board's black
    /// background and returns its world position through pos.
    /// </summary>
    public void GetButtonPosForTeach(ref Vector3 pos)
    {
        ExMethods.SetPositionZ(closelButton.transform, ExMethods.GetPositionZ(TeachBoardSmall.Instance.BlackBG.transform) - 10);
        pos.x = closelButton.transform.position.x;
        pos.y = closelButton.transform.position.y;
        pos.z = closelButton.transform.position.z;
    }
    /// <summary>
    /// Undoes GetButtonPosForTeach by restoring the local position saved in Start.
    /// </summary>
    public void ResetButtonPos()
    {
        closelButton.transform.localPosition = saveButtonPos;
    }
    #endregion
}
