/*
 * Runs the lose screen shown when a level is failed. On Start it pauses the play managers and
 * records the loss. It then builds its parts (the randomYfBagGetMenu prefab, the gift bag, the cry
 * animation, the achievement checker and the recommended hero) and starts their effects. When the
 * checker's popup closes, CloseMenu opens the add-steps board. From there the buttons either
 * return to the level through BuySuccess, which reactivates the managers and destroys this board,
 * or leave for the loading scene to replay, upgrade or close. SpriteManage stays locked while the
 * board is enabled, and OnDestroy releases it.
 */
using UnityEngine;
using Tools;
using System;

public class LoseBoard : MonoBehaviour
{
    // 回退步骤图标 左上角
    public TopUI currTopUI;

    // 关闭按钮
    public GameObject closeButton;

    // 升级主角按钮
    public GameObject updateButton;

    // 重玩按钮
    public GameObject tryOneceButton;

    // 增加步数按钮(很多步 1元)
    public GameObject stepAddButton;

    // 批量增加步数面板（ios）
    public GameObject stepPlusBoard;

    // 推荐某种主角Obj
    public GameObject roleBoard;

    // 摇奖机
    private GameObject yangfenMachine;

    //大地图数字关卡Node
    public GameObject levelNumDock;
    //数字<100
    public tk2dSprite levelNum01;
    //数字<1000
    public tk2dSprite levelNum02;
    //数字<10000
    public tk2dSprite levelNum03;


    // 动画效果
    private GameObject cryAnimation;
    // 动画锚点
    public Transform animationDock;
    // 动画3D锚点
    public Transform animation3DDock;

    // 文字
    public tk2dSprite heroTitle;
    // 图片
    public tk2dSprite heroImg;

    //增加步数的icon
    public tk2dSprite addStepSprite;
    //增加步数 板子的标题
    public tk2dSprite title_plusBoard;
    //增加步数 板子的描述
    public tk2dSprite textSprite_plusBoard;


    // 礼包的按钮
    public Transform GiftBagButton;
    // 礼包
    public GameObject giftsBag;

    // ios平台所要显示或使用的物件（存放的有增加步数按钮及价格图标）
    // 增购餐券购买按钮
    public GameObject buyButton_ios;
    // 安卓广告增加5餐券购买按钮
    public GameObject buyButton_android;
    // 放弃按钮
    public GameObject cancelButton;
    // 广告按钮
    public GameObject advertiseButton;

    //特殊礼包菜单
    private GameObject buySpecialBagMenuObj = null;
    //检查成就Obj
    private GameObject achiCheckObj = null;
    //相机变量
    private GameObject cameraObj;
    //各个Anchor放置位置
    public GameObject[] cameraAnchorObjArr;
    //卡牌显示价格，由10（餐券）组成，共2位数字显示
    public tk2dSprite[] priceNums;
    // 是否是多步数提示
    private bool isAddFiveTutorial = false;

    // 钻石购买菜单
    private GameObject iapGemBagsBuyMenuObj;

    // 复活价格
    private int fuhuoPrice;

    #region 界面提示信息处理

    /// <summary>
    /// Set from the constructor, so Instance returns the LoseBoard whose constructor ran last;
    /// nothing shown here clears it again.
    /// </summary>
    private static LoseBoard inst;

    private LoseBoard()
    {
        inst = this;
    }

    public static LoseBoard Instance
    {
        get { return inst; }
    }

    // Use this for initialization
#endregion
    void Start()
    {
        // The add-steps board starts hidden and is opened only by CloseMenu; while it is inactive,
        // SetAnchorCamera skips binding its buttons.
        stepPlusBoard.SetActive(false);
        levelNumDock.SetActive(false);
        // Stops the idle timer and hides the failure and hero managers while the board is up;
        // BuySuccess turns both managers back on when play resumes.
        SpriteManage.Instance.StopTimerForIdle();
        FailureManage.Instance.gameObject.SetActive(false);
        // The setup calls below depend on their order: giftsBag and cryAnimation must be
        // instantiated before CreateRecommendVegetables moves the animation and before the Play
        // methods use them, and ResetButtons must hide the upgrade button before
        // PlayAimationButtons checks whether it is active.
        HeroManage.Instance.gameObject.SetActive(false);

        // 设置摄像机位置
        transform.position = new Vector3(transform.position.x, transform.position.y, -200);

        //通知失败成就管理类,本局未通过
        GameDate.SetCurrGameResultForAchiCheck(false);

        //加载摇奖机
        CreateYangFenMAchine();
        //创建礼包
        CreateGiftBox();
        // 设置摄像机
        SetAnchorCamera();
        // 创建动画
        CreateCryAnimation();
        //创建成就物件
        CreateAchievement();
        // 设置显示必备按钮
        ResetButtons();
        // 重置增加步数按钮
        ResetAddStepButton();

        // 创建推荐主角
        CreateRecommendVegetables();




        // 保存本关迷失埋点
        SaveBuriedPointForLose();
        // 播放礼包效果
        PlayGiftEffect();
        // 播放动画
        PlayCryAnimation();
        // 播放音效
        PlayBGSound();
        //播放按钮动画
        PlayAimationButtons();

        //备份按钮位置
        saveButtonPos = stepAddButton.transform.localPosition;

        // Skipped when bigLevelIndex is -1; otherwise the recover-power time is stored only once
        // the infinite-power time left has reached zero or below.
        if (GameDate.bigLevelIndex != -1)
        {
            if (GameDate.GetLastUsefulTimeForInfinitePower() <= 0)
            {
                GameDate.SetStoreWholeTimeForLastRecoverPowerInGameReadyScene();
            }
        }


        // FindChild returns null when there is no child of that name, so the gift button is
        // reactivated only if it exists.
        if (transform.FindChild("GiftBagButton"))
        {
            transform.FindChild("GiftBagButton").gameObject.SetActive(true);
        }
    }

    // 创建摇奖机器
    private void CreateYangFenMAchine()
    {
        // Instantiated with no parent at world z -210, so it is not destroyed along with the
        // board; OnDestroy removes it explicitly.
        yangfenMachine = Instantiate(Resources.Load("randomYfBagGetMenu")) as GameObject;
        yangfenMachine.transform.position = new Vector3(0, 0, -210);
        yangfenMachine.name = "randomYfBagGetMenu";
    }

    // 创建礼包
    private void CreateGiftBox()
    {
        // Replaces the prefab reference in giftsBag with the spawned copy, so PlayGiftEffect and
        // StopGiftEffect toggle the copy that sits under GiftBagButton.
        giftsBag = (GameObject)Instantiate(giftsBag, Vector3.zero, Quaternion.identity);
        giftsBag.transform.parent = GiftBagButton;
        giftsBag.transform.localPosition = new Vector3(0, 0, -1);

    }

    //创建成就物件
    private void CreateAchievement()
    {
        // Pushes the achievement counts and creates the checker popup; the checker's close event
        // drives CloseMenu, which opens the add-steps board.
        UpdateAchievement();
    }

    // 创建动画
    private void CreateCryAnimation()
    {

        // Placed under animationDock. CreateRecommendVegetables later drops it to local y -150
        // when the recommended hero is already unlocked, and PlayCryAnimation starts it.
        cryAnimation = Instantiate(Resources.Load("spinePrefabs/UI_lose")) as GameObject;
        cryAnimation.transform.parent = animationDock;
        cryAnimation.transform.localPosition = new Vector3(0, 0, -1);
    }

    // 保存迷失埋点集合
    private void SaveBuriedPointForLose()
    {
        BuriedPoint.CollectStageLosePoint(GameDate.bigLevelIndex);
    }

    // 设置按钮状态
    private void ResetButtons()
    {
        // 判断是否显示升级按钮
        if (!(tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapPcUpgradeBtnInMapWhenGetEnoughYfAndPassBigLv3)))
        {
            // The upgrade button stays only after the map upgrade tutorial has been finished;
            // hiding it also moves the replay button into its place.
            HideUpGradeButton();
        }
    }

    //计算获得餐券增加步数的价格
    private int GetPrice()
    {

        // The price starts at 10 and rises by 5 for every 30 levels. It is then multiplied by
        // AddStepNum and capped at 200. Additive indexes are shifted down by 20000, and any result
        // at or below 0 counts as level 1. Example: index 65, not Additive, AddStepNum 3 gives
        // 65/30 = 2, so 10 + 10 = 20, and 20 × 3 = 60. With AddStepNum 12 the result would be 240,
        // which is cut to 200.
        int levelNum = GameDate.bigLevelIndex;
        if (LevelMapData.Instance.StateType == StageType.Addtive)
        {
            levelNum = levelNum - 20000;
        }

        if (levelNum <= 0)
        {
            levelNum = 1;
        }

        // levelNum / 30 is integer division done before the float conversion, so levels 1 to 29
        // all cost the base 10.
        float price = 10 + (levelNum / 30) * 5;

        price = price * GameManage.Instance.AddStepNum();

        price = Mathf.Min(200, price);

        return (int)price;

    }


    //iap商店vs 故乡订餐
    void ShowIAPShop()
    {
        // Created lazily. The close handler destroys it, and a destroyed Unity object compares
        // equal to null, so the next call builds a fresh menu with fresh handlers.
        if (iapGemBagsBuyMenuObj == null)
        {
            iapGemBagsBuyMenuObj = Instantiate(Resources.Load("iapGemBuyMenuPfb")) as GameObject;
            iapGemBagsBuyMenuObj.transform.parent = null; //如果脚本加在物体下面 会出现给物体双倍大小子物体缩放参数
            iapGemBagsBuyMenuObj.transform.position = new Vector3(0, 0, transform.position.z - 300);
            iapGemBagsBuyMenuObj.GetComponent<iapGemBuyMenuPfb>().InitSelf(Camera.main);
            iapGemBagsBuyMenuObj.GetComponent<iapGemBuyMenuPfb>().closeMenuPlaySoundEvent += () =>
            {
                currTopUI.UpdateGem();
                Destroy(iapGemBagsBuyMenuObj);
            };
            iapGemBagsBuyMenuObj.GetComponent<iapGemBuyMenuPfb>().updateTotalGemEvent += () =>
            {
                // 更新总钻石
                currTopUI.UpdateGem();
            };
            iapGemBagsBuyMenuObj.GetComponent<iapGemBuyMenuPfb>().playWindowSoundEvent += () =>
            {
            };
            iapGemBagsBuyMenuObj.GetComponent<iapGemBuyMenuPfb>().playCancelSoundEvent += () =>
            {
            };

        }

        iapGemBagsBuyMenuObj.SetActive(true);
    }

    // 重置增加步数按钮（int -> 餐券）
    private void ResetAddStepButton()
    {
        // Everything here is skipped when no GameManage instance exists, leaving the plus-board
        // sprites and the TopUI gem action as they are in the scene.
        if (GameManage.Instance != null)
        {
            GameManage.Instance.AddStepSave();
			
            bool isStep = true;
            // When the level's end type is Times, the plus board gets the alternate title and
            // description sprites (word_bt71, word_pt89) instead of the step ones.
            if (FailureManage.Instance.EndType() == LevelEndType.Times)
            {
                // 步数改次数
                isStep = false;
            }

            title_plusBoard.spriteId = title_plusBoard.GetSpriteIdByName(isStep ? "word_bt06" : "word_bt71");
            textSprite_plusBoard.spriteId = textSprite_plusBoard.GetSpriteIdByName(isStep ? "word_pt79" : "word_pt89");

            // The Android buy button is shown and the iOS one hidden regardless of platform;
            // TopUI's add-gem action then opens ShowIAPShop.
            buyButton_android.SetActive(true);
            buyButton_ios.SetActive(false);

            currTopUI.addGemAction = ShowIAPShop;
            currTopUI.UpdateGem();
        }
    }

    // 播放动画
    private void PlayCryAnimation()
    {
        // Loops "cry" first; after 2 s, Invoke calls PlayAnimationLoop, which switches to "cry2".
        cryAnimation.GetComponent<SpineAnimation>().Play("cry", true);
        // 过一定时间进行循环
        Invoke("PlayAnimationLoop", 2f);
    }

    // 播放背景音效
    private void PlayBGSound()
    {
        // 播放挫败音效
        SoundManage.Instance.PlaySound("U_failS1");
    }

    // 教学
    private void PlayTutorial()
    {

    }

    // 界面处理
    #region

    // 是否是开启升级
    #region 判断当前游戏状态

    // 去掉升级按钮
    private void HideUpGradeButton()
    {
        // Moves the replay button to (-9, 65) to take the space the hidden upgrade button leaves.
        updateButton.SetActive(false);

        tryOneceButton.transform.SetLocalPositionXY(-9, 65);
    }

    #endregion

    #region 创建主角

    // 创建推荐主角
    private void CreateRecommendVegetables()
    {

        // 获得随机主角
        String mName;
        String nName;
        // The recommended hero for this level and stage type decides which 3D model, object name
        // and title/image sprites are used.
        LevelMapType heroType = (LevelMapType)LevelMapData.Instance.GetRemmondHero(GameDate.bigLevelIndex, LevelMapData.Instance.StateType);

        // 当前已经解锁则返回
        if (GameDate.GetIsOnePcUnlock(heroType))
        {
            // An unlocked hero needs no recommendation: the role board is hidden, the cry
            // animation drops to local y -150, and no 3D model is created.
            roleBoard.SetActive(false);
            cryAnimation.transform.localPosition = new Vector3(0, -150, -1);
            return;
        }
        else
        {
            roleBoard.SetActive(true);
            cryAnimation.transform.localPosition = new Vector3(0, 0, -1);
        }

        // Each of the eight hero types maps to its ModelPath prefab, an object name and matching
        // word_name/Role sprites. Any other value falls back to M_FANQIE, names the object
        // ErrorHero and leaves the sprites unchanged.
        switch (heroType)
        {
            case LevelMapType.Fanqie:
                mName = ModelPath.M_FANQIE;
                nName = "FanqieHero";
                heroTitle.SetSprite("word_name01");
                heroImg.SetSprite("Role_1");
                break;
            case LevelMapType.Tudou:
                mName = ModelPath.M_TUDOU;
                nName = "TudouHero";
                heroTitle.SetSprite("word_name02");
                heroImg.SetSprite("Role_2");
                break;
            case LevelMapType.Luobo:
                mName = ModelPath.M_LUOBO;
                nName = "LuoboHero";
                heroTitle.SetSprite("word_name03");
                heroImg.SetSprite("Role_3");
                break;
            case LevelMapType.Yangcong:
                mName = ModelPath.M_YANGCONG;
                nName = "YangcongHero";
                heroTitle.SetSprite("word_name04");
                heroImg.SetSprite("Role_4");
                break;
            case LevelMapType.Mogu:
                mName = ModelPath.M_MOGU;
                nName = "MoguHero";
                heroTitle.SetSprite("word_name05");
                heroImg.SetSprite("Role_5");
                break;
            case LevelMapType.Wandou:
                mName = ModelPath.M_WANDOU;
                nName = "WandouHero";
                heroTitle.SetSprite("word_name06");
                heroImg.SetSprite("Role_6");
                break;
            case LevelMapType.Qiezi:
                mName = ModelPath.M_QIEZI;
                nName = "QieziHero";
                heroTitle.SetSprite("word_name07");
                heroImg.SetSprite("Role_7");
                break;
            case LevelMapType.Lajiao:
                mName = ModelPath.M_LAJIAO;
                nName = "LajiaoHero";
                heroTitle.SetSprite("word_name08");
                heroImg.SetSprite("Role_8");
                break;
            default:
                mName = ModelPath.M_FANQIE;
                nName = "ErrorHero";
                break;
        }

        // 创建主角
        GameObject heroObj = Instantiate(Resources.Load(mName)) as GameObject;
        // The model is parented to animation3DDock at local z -60.
        heroObj.transform.parent = animation3DDock;
        heroObj.transform.localPosition = new Vector3(0, 0, -60f);
        heroObj.name = nName;
    }

    #endregion
    #endregion

    // 设置锚点相机
    private void SetAnchorCamera()
    {
        // 获得相机
        GameObject cameraObject = GameObject.FindGameObjectWithTag("MainCamera");
        // Every button and anchor is bound to the ScreenCamera of the tk2dCamera on the object
        // tagged MainCamera.
        Camera cam2d = cameraObject.GetComponent<tk2dCamera>().ScreenCamera;

        // 相应到大地图按钮设置
        updateButton.GetComponent<tk2dButton>().viewCamera = cam2d;
        tryOneceButton.GetComponent<tk2dButton>().viewCamera = cam2d;
        closeButton.GetComponent<tk2dButton>().viewCamera = cam2d;

        // cameraAnchorObjArr needs at least three entries, since indexes 1 and 2 are adjusted
        // after this loop.
        for (int i = 0; i < cameraAnchorObjArr.Length; i++)
        {
            cameraAnchorObjArr[i].GetComponent<tk2dCameraAnchor>().AnchorCamera = cam2d;
        }
        
        //动态调整餐券摄像机锚点
        cameraAnchorObjArr[2].GetComponent<tk2dCameraAnchor>().
            AnchorOffsetPixels = 
                new Vector2(0,
                cameraAnchorObjArr[2].GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels.y + 30);
        // Anchor 1 is set to a fixed (0, 100). Anchor 2's Y offset, set just above, adds 30 to its
        // current value, so each call from Start and CloseMenu moves it another 30.
        cameraAnchorObjArr[1].GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(0, 100);

        // Only true after CloseMenu has activated the plus board, which is why CloseMenu calls
        // this method a second time.
        if (stepPlusBoard.activeSelf)
        {
            foreach (tk2dButton each in stepPlusBoard.transform.GetComponentsInChildren<tk2dButton>())
            {
                each.viewCamera = cam2d;
            }
        }

    }

    //播放主界面的按钮动画
    private void PlayAimationButtons()
    {
        // Skips the upgrade button when ResetButtons has hidden it.
        if (updateButton.activeSelf)
        {
            updateButton.animation.Play();
        }
        stepAddButton.animation.Play();
    }

    void OnEnable()
    {
        // Locks SpriteManage every time the board becomes active, including reactivation through
        // ShowLoseBoard; OnDestroy unlocks it and restarts touch.
        SpriteManage.Instance.Lock();
    }

    void OnDestroy()
    {
        // Besides unlocking, this destroys yangfenMachine, which was created without a parent and
        // so is not removed with the board.
        SpriteManage.Instance.UnLock();
        SpriteManage.Instance.StartTouch();
        // 摇奖机销毁动态加载
        DestroyImmediate(yangfenMachine);

    }

    public void RecommendBoardOver()
    {
        // Runs the achievement update again, which instantiates a new checker and replaces the
        // achiCheckObj reference.
        UpdateAchievement();
    }

    //更新成就
    private void UpdateAchievement()
    {
        // 累计击杀
        GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.FanQie100, AchievementManage.Instance.killFanqieNum);
        // Each kill counter feeds all three tiers of its achievement (100, 500 and 1000).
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


        // Each call instantiates a new checker. Its close event opens the plus board through
        // CloseMenu, and its gem/prop update goes to the empty NotingTodo. It then checks
        // CompleteLv20 and is shifted by -50 on z.
        this.achiCheckObj = Instantiate(Resources.Load("achiCheckObj_byw")) as GameObject;
        achiCheckObj.GetComponent<tk2dCameraAnchor>().AnchorCamera = tk2dCamera.Instance.ScreenCamera;
        achiCheckObj.GetComponent<achiCheckObj>().closePopupAchiCompleteMenuEvent += CloseMenu;
        achiCheckObj.GetComponent<achiCheckObj>().updateTotalGemAndPropsEvent += NotingTodo;
        achiCheckObj.GetComponent<achiCheckObj>().CheckAndShowCompleteAchiMenu(GameDate.AchievementIdName.CompleteLv20);
        achiCheckObj.transform.Translate(new Vector3(0, 0, -50));
    }

    //检查成就后要显示的菜单
    void CloseMenu()
    {
        // Runs when the achievement popup closes. It opens the plus board with the ad button
        // hidden and spreads the cancel and Android buy buttons to x -110 and 110. It then rebinds
        // cameras so the newly active board buttons use the screen camera.
        stepPlusBoard.SetActive(true);
        advertiseButton.SetActive(false);
        cancelButton.transform.SetLocalPositionX(-110);
        buyButton_android.transform.SetLocalPositionX(110);
        SetAnchorCamera();

        //大地图数字关卡
        if (LevelMapData.Instance.StateType == StageType.Daily || LevelMapData.Instance.StateType == StageType.Addtive)
        {
            // Daily and Additive stages show no map level number; every other stage shows it
            // through DspLeveNum.
            levelNumDock.SetActive(false);
        }
        else
        {
            levelNumDock.SetActive(true);
            DspLeveNum();
        }
        //触发教程
        PlayTutorial();
    }

    //空方法
    void NotingTodo()
    { }

    // 循环动画
    void PlayAnimationLoop()
    {
        // Reached through Invoke 2 s after PlayCryAnimation.
        cryAnimation.GetComponent<SpineAnimation>().Play("cry2", true, true);
    }

    // 开启礼包效果
    void PlayGiftEffect()
    {
        giftsBag.SetActive(true);
    }

    // 关闭礼包效果
    void StopGiftEffect()
    {
        giftsBag.SetActive(false);
    }

    // 增加步数成功
    void BuySuccess(GameObject obj = null)
    {
        // 返回游戏（失败重玩）
        GameManage.Instance.LoseGoBakByAddStep();
        // 打开游戏管理（基础对象）
        SpriteManage.Instance.gameObject.SetActive(true);
        // These steps undo what Start switched off: the sprite manager resumes play, and the
        // tools, failure tracking (with bGameOver cleared) and hero manager come back.
        SpriteManage.Instance.BeginPlay();
        // 打开按扭
        ToolsManage.Instance.EnableToolsButton();
        // 打开失败类型
        FailureManage.Instance.gameObject.SetActive(true);
        // The board destroys itself last. Destroy takes effect after the frame, so callers such as
        // getAdvertisementResult still run their remaining lines, and OnDestroy then unlocks
        // SpriteManage.
        FailureManage.Instance.bGameOver = false;
        // 打开主角面板
        HeroManage.Instance.gameObject.SetActive(true);
        //关闭成就菜单
        Destroy(this.achiCheckObj);

        // 删除失败板块
        Destroy(gameObject);
    }

    // 购买IAP失败
    void BuyIapForStepsNumFail()
    {
        //不进行操作
    }

    //刷广告
    void AdvertisementBtnClcked()
    {
        // Ad audio is closed here and reopened in getAdvertisementResult on either outcome.
        GameDate.CloseAdsAudio();

        // The result arrives later through the shared
        // unityPlatformMessageHandle.AdvertisementResultType, so it is polled every 0.1 s starting
        // at once.
        PlatformInterface.getInstance().advertisement();
        //开启定时器判断是否模拟点击完毕
        InvokeRepeating("getAdvertisementResult", 0, 0.1f);
    }
    //获取广告结果
    void getAdvertisementResult()
    {
        // Any value other than Success or Fail keeps the poll running. Both outcomes stop the poll
        // and reset the shared result to None, so a later ad does not read a stale value.
        if (unityPlatformMessageHandle.AdvertisementResultType == unityPlatformMessageHandle.UnityPlatformAdvertisementResultType.Success)
        {
            GameDate.OpenAdsAudio();
            //关闭定时器
            CancelInvoke("getAdvertisementResult");
            //增加步数
            BuySuccess();
            // After BuySuccess resumes play, BuyPopByTools is moved to local z -400 and the ad
            // reward is recorded as buried points.
            BuyPopByTools.Instance.gameObject.transform.SetLocalPositionZ(-400);
            //保存点击广告的埋点
            BuriedPoint.CollectPriceItemPoint(5);
            BuriedPoint.CollectGemItemPoint(2);
            BuriedPoint.CollectLoseBoradPoint(0);
            unityPlatformMessageHandle.AdvertisementResultType = unityPlatformMessageHandle.UnityPlatformAdvertisementResultType.None;
        }
        else if (unityPlatformMessageHandle.AdvertisementResultType == unityPlatformMessageHandle.UnityPlatformAdvertisementResultType.Fail)
        {
            GameDate.OpenAdsAudio();
            //关闭定时器
            CancelInvoke("getAdvertisementResult");
			
            unityPlatformMessageHandle.AdvertisementResultType = unityPlatformMessageHandle.UnityPlatformAdvertisementResultType.None;
        }
    }

    // 增加步数（64）
    void AddStepButtonPress()
    {
        /// 获取成就的状态
        if (this.achiCheckObj != null)
        {
            // Like every press handler here, it returns early while any of the checker's three
            // popups (complete, reward or share) is showing.
            achiCheckObj objTemp = this.achiCheckObj.GetComponent<achiCheckObj>();
            if (objTemp.achiCompleteMenuObj.activeSelf || objTemp.achiRewardMenuObj.activeSelf || objTemp.shareRewardMenuObj.activeSelf)
                return;
        }

        // The buy pop receives BuySuccess as its success callback; Buy5Steps then starts the
        // purchase of the same type.
        BuyPopByTools.Instance.DisplayBuyPop(BuySuccess, BuyPopByTools.BuyType.Add5Steps);
        BuyPopByTools.Instance.Buy5Steps(BuyPopByTools.BuyType.Add5Steps);
    }

    // 重玩按钮(63)
    void TryPlayButtonPress()
    {
        /// 获取成就的状态
        if (this.achiCheckObj != null)
        {
            achiCheckObj objTemp = this.achiCheckObj.GetComponent<achiCheckObj>();
            if (objTemp.achiCompleteMenuObj.activeSelf || objTemp.achiRewardMenuObj.activeSelf || objTemp.shareRewardMenuObj.activeSelf)
                return;
        }

        // A RePlay object is created before the scene change. The game then goes through the
        // loading scene with nowLevel set to "main", and unused assets are unloaded and a
        // collection forced, as in the other scene-leaving handlers.
        GameObject playObj = new GameObject("RePlay");
        playObj.AddComponent<RePlay>();


        GameDate.WaitToGameReadyInPlayOver();
        // Lose-board buried points use 0 for the ad, 1 for replay, 2 for close, 3 for upgrade and
        // 4 for the gift button.
        BuriedPoint.CollectLoseBoradPoint(1);
        GameDate.nowLevel = "main";
        Application.LoadLevel("loading");

        // 开始重新游戏
        Resources.UnloadUnusedAssets();

        System.GC.Collect();
    }

    // 升级主角(62)
    void UpHeroButtonPress()
    {
        /// 获取成就的状态
        if (this.achiCheckObj != null)
        {
            achiCheckObj objTemp = this.achiCheckObj.GetComponent<achiCheckObj>();
            if (objTemp.achiCompleteMenuObj.activeSelf || objTemp.achiRewardMenuObj.activeSelf || objTemp.shareRewardMenuObj.activeSelf)
                return;
        }
  
        // Unlike replay and close, this sets the map show state to PcUpgrade and loads the loading
        // scene asynchronously.
        GameDate.WaitToPcUpgradeInPlayOver();
        BuriedPoint.CollectLoseBoradPoint(3);
        //改为显示升级菜单  

        GameDate.SetCurrBigLvShowState(GameDate.BigLvShowState.PcUpgrade);
        GameDate.nowLevel = "main";
        Application.LoadLevelAsync("loading");

        // 开始重新游戏
        Resources.UnloadUnusedAssets();

        System.GC.Collect();
    }

    // 批量增加步数板子的关闭面板按钮事件
    void StepPlusBoardCloseButtonPress()
    {
        // Only hides the plus board; the rest of the lose board stays as it is.
        stepPlusBoard.SetActive(false);
    }

    // 关闭按钮(61)
    void CloseButtonPress()
    {
        /// 获取成就的状态
        if (this.achiCheckObj != null)
        {
            achiCheckObj objTemp = this.achiCheckObj.GetComponent<achiCheckObj>();
            if (objTemp.achiCompleteMenuObj.activeSelf || objTemp.achiRewardMenuObj.activeSelf || objTemp.shareRewardMenuObj.activeSelf)
                return;
        }
        // Close ends the session through GameDate.PlayOver instead of the wait-to-ready or
        // wait-to-upgrade states.
        GameDate.PlayOver();
        BuriedPoint.CollectLoseBoradPoint(2);
        GameDate.nowLevel = "main";
        Application.LoadLevel("loading");
        // 释放，重新载入
        Resources.UnloadUnusedAssets();

        System.GC.Collect();
    }

    // 礼包按钮
    void GiftButtonPress()
    {
        /// 获取成就的状态
        if (this.achiCheckObj != null)
        {
            achiCheckObj objTemp = this.achiCheckObj.GetComponent<achiCheckObj>();
            if (objTemp.achiCompleteMenuObj.activeSelf || objTemp.achiRewardMenuObj.activeSelf || objTemp.shareRewardMenuObj.activeSelf)
                return;
        }
        #region 判断若第一次点击，则加载特殊礼包菜单并保存其引用
        // Built on the first press. It is placed relative to the board at local z -210, then
        // unparented so it keeps that world position outside the board's hierarchy. A
        // tk2dCameraAnchor then centres it on the main camera.
        if (buySpecialBagMenuObj == null)
        {
            //加载特殊礼包菜单
            buySpecialBagMenuObj = Instantiate(Resources.Load("buySpecialBagMenuPfb")) as GameObject;
            buySpecialBagMenuObj.transform.parent = gameObject.transform;
            buySpecialBagMenuObj.transform.localPosition = new Vector3(0, 0, -210);
            buySpecialBagMenuObj.transform.parent = null;
            tk2dCameraAnchor tca = buySpecialBagMenuObj.AddComponent<tk2dCameraAnchor>();
			tca.AnchorPoint = tk2dBaseSprite.Anchor.MiddleCenter;
            tca.AnchorCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        }
        #endregion
		
        // On every press the menu is initialised with 2 and the screen camera and its handlers are
        // subscribed; its close-button event restores the board and gift effect through
        // CloseBuySpecialBagMenu.
        buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().InitSpecialBag(2, tk2dCamera.Instance.ScreenCamera, null);

        //为特殊礼包菜单设置回调
        buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().closeMenuPlaySoundEvent += PlaySoundOfCloseMenu;
        buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().playWindowSoundEvent += PlaySoundOfPopupWindowMenu;
        buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().updateTotalGemEvent += UpdateTotalGemLabel;

        buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().closeBuySpecialBagMenuBtnPressEvent += CloseBuySpecialBagMenu;
        //需要关闭礼包效果
        StopGiftEffect();
        BuriedPoint.CollectLoseBoradPoint(4);
    }

    //隐藏主界面
    void HideLoseBoard()
    {
        // Deactivating runs no OnDestroy, so SpriteManage stays locked; reactivating through
        // ShowLoseBoard runs OnEnable, which locks it again.
        gameObject.SetActive(false);
    }

    //显示主界面
    void ShowLoseBoard()
    {
        gameObject.SetActive(true);
    }

    //关闭礼包菜单
    void CloseBuySpecialBagMenu()
    {
        ShowLoseBoard();
        //开启礼包效果
        PlayGiftEffect();
    }

    #region 礼包菜单的回调方法
    void PlaySoundOfCloseMenu()
    {
    }

    void PlaySoundOfPopupWindowMenu()
    {
    }

    void UpdateTotalGemLabel()
    {
    }
    #endregion
    //主界面大地图数字关卡Num

    void DspLeveNum()
    {
        // Hides all three digit sprites, then shows one, two or three sprites named number22_
        // followed by a digit, centred by position. For 7, one digit sits at x 0. For 47, "4" sits
        // at -19.5 and "7" at 19.5. For 385, "3", "8" and "5" sit at -35, 0 and 35. A level at or
        // below 0 shows nothing.
        int i = GameDate.bigLevelIndex;
        string levelString = "number22_";
        levelNum01.gameObject.SetActive(false);
        levelNum02.gameObject.SetActive(false);
        levelNum03.gameObject.SetActive(false);
        if (i > 0 && i < 10)
        {
            //关卡为一位数时
            levelNum01.gameObject.SetActive(true);
            levelNum01.transform.localPosition = new Vector3(0, 0, -1);
            levelNum01.SetSprite(levelString + i.ToString());
        }
        else if (i >= 10 && i < 100)
        {
            //关卡为两位数时
            levelNum01.gameObject.SetActive(true);
            levelNum02.gameObject.SetActive(true);
            levelNum01.transform.localPosition = new Vector3(-19.5f, 0, -1);
            levelNum02.transform.localPosition = new Vector3(19.5f, 0, -1);
            levelNum01.SetSprite(levelString + (i / 10).ToString());
            levelNum02.spriteId = levelNum02.GetSpriteIdByName(levelString + (i % 10).ToString());
        }
        else if (i >= 100)
        {
            //关卡为三位数级以上时
            levelNum01.gameObject.SetActive(true);
            levelNum02.gameObject.SetActive(true);
            levelNum03.gameObject.SetActive(true);
            levelNum01.transform.localPosition = new Vector3(-35f, 0, -1);
            levelNum02.transform.localPosition = new Vector3(0f, 0, -1);
            levelNum03.transform.localPosition = new Vector3(35f, 0, -1);
            levelNum01.SetSprite(levelString + (i / 100).ToString());
            levelNum02.SetSprite(levelString + ((i / 10) % 10).ToString());
            levelNum03.SetSprite(levelString + ((i % 10)).ToString());
        }
    }

    /// <summary>
    /// Used for teaching. It sets the add-step button's world z to 10 less than TeachBoardSmall's
    /// BlackBG z, then returns the button's world position through pos with y raised by 30.
    /// </summary>
    public void GetButtonPosForTeach(ref Vector3 pos)
    {
        // 设置成就板子中按钮的Z轴深度
        stepAddButton.transform.SetPositionZ( TeachBoardSmall.Instance.BlackBG.transform.GetPositionZ() - 10);
        pos.x = stepAddButton.transform.position.x;
        pos.y = stepAddButton.transform.position.y + 30;
        pos.z = stepAddButton.transform.position.z;
    }

    /// <summary>
    /// stepAddButton's local position, captured at the end of Start before any teaching change.
    /// </summary>
    private Vector3 saveButtonPos;

    // 重置加速按钮
    public void ResetButtonPos()
    {
        // Restores the saved local position, which also undoes the z change made by
        // GetButtonPosForTeach.
        stepAddButton.transform.localPosition = saveButtonPos;
    }
}
