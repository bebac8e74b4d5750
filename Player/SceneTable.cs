// The scene table: for each scene of the game, the root objects the code finds by name or tag or
// relies on as singletons, with their components. Everything else a scene held is a placeholder
// (see stubs/UnityEngine), and no scene layout is re-created.
using System;
using UnityEngine;

public static class SceneTable
{
	public static void Register()
	{
		EngineHost.Scenes["mainMenu"] = MainMenu;
		EngineHost.Scenes["loading"] = Loading;
		EngineHost.Scenes["main"] = Game;
		EngineHost.Scenes["platformTest"] = PlatformTest;
		// prefabs whose script the code relies on without asking for it
		EngineHost.PrefabComponents["TActivityManagerPfb"] = new Type[] { typeof(TActivityManager) };
		EngineHost.PrefabComponents["Control1stMainMenu"] = new Type[] { typeof(TLoacleFileMananger), typeof(TVersion) };
		EngineHost.PrefabComponents["Turntable"] = new Type[] { typeof(AudioSource), typeof(Turntable) }; // the wheel popup's script
		EngineHost.EmptyFields.Add("mainMenu.tActivityManagerObj"); // unset in the scene; CreateTActivityManagerAndAskList sets it, the button checks wait for that
		EngineHost.EmptyFields.Add("mainMenu.btnsArr"); // hidden and unset in the scene (InitSelf builds it); the lock tip's hidden fields are set
		EngineHost.PrefabComponents["StarGemBag"] = new Type[] { typeof(StarGemBagMenu) }; // the star gem bag popup's script
		EngineHost.PrefabComponents["buyStarBagMenuPfb"] = new Type[] { typeof(StarItemBagMenu) }; // the star item bag popup's script
		EngineHost.EmptyFields.Add("mainMenu.tiYanBagMenuObj"); // unset in the scene; the bag menus are made from their prefabs on first open
		EngineHost.EmptyFields.Add("mainMenu.pcTiYanLiBaoMenuObj");
		// the bag prefabs hold one reward icon and count for each reward in iapControl's tables
		buyTiYanBagMenu tiYan = ((GameObject)Resources.Load("buyTiYanBagMenuPfb")).GetComponent<buyTiYanBagMenu>();
		tiYan.propIcoArr = Sized(tiYan.propIcoArr, iapControl.iapTiYanBagRewardIcosNameArr.Length);
		tiYan.propNumArr = Sized(tiYan.propNumArr, iapControl.iapTiYanBagRewardIcosNameArr.Length);
		buyPcTiYanBagMenu pcTiYan = ((GameObject)Resources.Load("buyPcTiYanBagMenuPfb")).GetComponent<buyPcTiYanBagMenu>();
		pcTiYan.rewardIcoArrInUpPart = Sized(pcTiYan.rewardIcoArrInUpPart, iapControl.iapPcTiYanLiBao_yangCongRewardIcosNameArr.Length);
		pcTiYan.rewardIcoArrInList = Sized(pcTiYan.rewardIcoArrInList, iapControl.iapPcTiYanLiBao_yangCongRewardIcosNameArr.Length);
		pcTiYan.rewardNumArrInLis = Sized(pcTiYan.rewardNumArrInLis, iapControl.iapPcTiYanLiBao_yangCongRewardIcosNameArr.Length);
		buySpecialBagMenu spBag = ((GameObject)Resources.Load("buySpecialBagMenuPfb")).GetComponent<buySpecialBagMenu>();
		spBag.propIcoArr_sp1_android = Sized(spBag.propIcoArr_sp1_android, iapControl.iapSpBag1RewardIcosNameArr.Length);
		spBag.propNumArr_sp1_android = Sized(spBag.propNumArr_sp1_android, iapControl.iapSpBag1RewardIcosNameArr.Length);
		spBag.propIcoArr_sp2_android = Sized(spBag.propIcoArr_sp2_android, iapControl.iapSpBag2RewardIcosNameArr.Length);
		spBag.propNumArr_sp2_android = Sized(spBag.propNumArr_sp2_android, iapControl.iapSpBag2RewardIcosNameArr.Length);
		EngineHost.PrefabComponents["DailyTreasureBox"] = new Type[] { typeof(AudioSource), typeof(DailyTreasureBox) }; // the daily chests popup's script
		EngineHost.PrefabComponents["9BoxScreen"] = new Type[] { typeof(AudioSource), typeof(NineBox) }; // the nine-box screen's script
		EngineHost.PrefabComponents["EffectManage"] = new Type[] { typeof(EffectManage) }; // GridsManage makes it; its script is reached by Instance
		// the end and pause boards' scripts (WinBoard is TargetManage.successPan, set in Game)
		EngineHost.PrefabComponents["WinBoard"] = new Type[] { typeof(WinBoard) };
		EngineHost.PrefabComponents["LoseBoard"] = new Type[] { typeof(LoseBoard) };
		EngineHost.PrefabComponents["ActiveEnd"] = new Type[] { typeof(ActiveEnd) };
		EngineHost.PrefabComponents["PopDlgForTime"] = new Type[] { typeof(PopDlgForTime) };
		EngineHost.PrefabComponents["PauseBoard"] = new Type[] { typeof(tk2dCameraAnchor), typeof(PauseBoard) };
		for (int i = 1; i <= 3; i++) EngineHost.PrefabComponents["BG0" + i] = new Type[] { typeof(PlayBG) }; // the level backgrounds' script
		EngineHost.PrefabComponents["tryToPlayScreen"] = new Type[] { typeof(tryToPlayContro) }; // the try-a-plant screen's script
		EngineHost.PrefabComponents["MapUnlock"] = new Type[] { typeof(MapUnlock) }; // the map's lock and its window
		EngineHost.PrefabComponents["MapUnlockWindow"] = new Type[] { typeof(MapUnlockWindow) };
		// the level button prefab's digits: BtnPfb reads the digit font from the first one's sprite
		((GameObject)Resources.Load("btnPfb")).GetComponent<btnPfb>().lvNosArr[0].GetComponent<tk2dSprite>().SetSprite("num0");
		// each OK button of the tutorial overlay sits in a holder of its own, which ShowOneTip shows or hides
		tutorialPfb lesson = ((GameObject)Resources.Load("tutorialPfb")).GetComponent<tutorialPfb>();
		lesson.okBtnObjForImg.transform.parent = new GameObject("okBtnHolderForImg").transform;
		lesson.okBtnObjForImg.transform.parent.parent = lesson.transform;
		lesson.okBtnObjForText.transform.parent = new GameObject("okBtnHolderForText").transform;
		lesson.okBtnObjForText.transform.parent.parent = lesson.transform;
		EngineHost.LayerNames[9] = "VB"; // the vegetables' layer (TudouSkill puts a piece back on layer 9)
		// the skills SpriteManage adds in play point at the pieces they are given, none at first
		EngineHost.EmptyFields.Add("VSkillBase.skillSprite");
		EngineHost.EmptyFields.Add("VSkillBase.skillStartSprite");
		// each plant's model prefab says which plant it animates (its animator reads the plant's effects by it)
		for (LevelMapType t = LevelMapType.Fanqie; t <= LevelMapType.Lajiao; t++)
			((GameObject)Resources.Load("3D/Prefab/" + t.ToString().ToLower())).GetComponent<HeroAnimatorControl>()._type = t;
	}

	static GameObject Root(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	// objects that live across scenes: made by the first scene that needs them
	static void Shared()
	{
		if (GameObject.Find("cross-sceneBGM") == null)	// the menu music's clip
			Root("cross-sceneBGM", typeof(AudioSource), typeof(CrossSceneBGM)).GetComponent<CrossSceneBGM>().bgmMenu = new AudioClip { name = "bgmMenu" };
		if (GameObject.Find("ActivityPointControl") == null)
			UnityEngine.Object.DontDestroyOnLoad(Root("ActivityPointControl", typeof(ActivityPointControl)));
		Root("PlatformMessage", typeof(PlatformMessage));
		Root("iapControl", typeof(iapControl)).tag = "iApControl";
	}

	// a pop-up the scene holds closed (set inactive) under the root object
	static GameObject Closed(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.SetActive(false);
		return go;
	}

	// a prefab's array field as long as the prefab holds it: its first n placeholders, the others removed
	static GameObject[] Sized(GameObject[] arr, int n)
	{
		for (int i = n; i < arr.Length; i++) UnityEngine.Object.DestroyImmediate(arr[i]);
		Array.Resize(ref arr, n);
		return arr;
	}

	// the n elements of an array field whose length the code reads as a count
	static GameObject[] Row(GameObject parent, string name, int n)
	{
		GameObject[] row = new GameObject[n];
		for (int i = 0; i < n; i++)
		{
			row[i] = new GameObject(name);
			row[i].transform.parent = parent.transform;
		}
		return row;
	}

	// a menu's own 2D camera, pixel perfect as the scene's
	static Camera MenuCamera(GameObject go)
	{
		Camera cam = go.AddComponent<Camera>();
		cam.orthographicSize = Screen.height / 2f;
		return cam;
	}

	static GameObject Camera2d()
	{
		GameObject cam = Root("tk2dCamera", typeof(Camera), typeof(tk2dCamera));
		cam.tag = "MainCamera";
		return cam;
	}

	static void MainMenu()
	{
		Camera2d();
		Shared();
		Root("SoundManage", typeof(AudioSource), typeof(SoundManage));
		Root("Gesture", typeof(IT_Gesture));
		GameObject menu = Root("mainMenu", typeof(mainMenu), typeof(redPointSignControl));
		mainMenu m = menu.GetComponent<mainMenu>();
		// the map's add-power button shows power and credits what came back with time
		m.addPowerBtnObj = Child(menu, "addPowerBtnObj", typeof(addPowerBtn));
		// the ready menu is found by name (IapBag) and its script is asked for by mainMenu; closed until a level is opened
		m.gameReadySceneObj = new GameObject("gameReadyScene");
		m.gameReadySceneObj.transform.parent = menu.transform;
		m.gameReadySceneObj.AddComponent<gameReadyScene>();
		m.gameReadySceneObj.SetActive(false);
		// the goal panel has one layout each for 1 to 4 goals, with that many icons and counts
		gameReadyScene ready = m.gameReadySceneObj.GetComponent<gameReadyScene>();
		ready.targetPartObj = new GameObject("targetPartObj");
		ready.targetPartObj.transform.parent = m.gameReadySceneObj.transform;
		targetPartInGameReady goals = ready.targetPartObj.AddComponent<targetPartInGameReady>();
		goals.t1MenuObj = Closed(ready.targetPartObj, "t1MenuObj");
		goals.t2MenuObj = Closed(ready.targetPartObj, "t2MenuObj");
		goals.t3MenuObj = Closed(ready.targetPartObj, "t3MenuObj");
		goals.t4MenuObj = Closed(ready.targetPartObj, "t4MenuObj");
		goals.icoObjArr_t1Menu = Row(goals.t1MenuObj, "ico", 1); goals.numsObjArr_t1Menu = Row(goals.t1MenuObj, "nums", 1);
		goals.icoObjArr_t2Menu = Row(goals.t2MenuObj, "ico", 2); goals.numsObjArr_t2Menu = Row(goals.t2MenuObj, "nums", 2);
		goals.icoObjArr_t3Menu = Row(goals.t3MenuObj, "ico", 3); goals.numsObjArr_t3Menu = Row(goals.t3MenuObj, "nums", 3);
		goals.icoObjArr_t4Menu = Row(goals.t4MenuObj, "ico", 4); goals.numsObjArr_t4Menu = Row(goals.t4MenuObj, "nums", 4);
		// the less-power pop-up is closed; the plant list's lock tip has its script from the start (its Start
		// closes its tips before one is shown); one voice a plant
		ready.lessPowerTipMenuObj = Closed(m.gameReadySceneObj, "lessPowerTipMenuObj");
		ready.pcChooseMenuObj = Child(m.gameReadySceneObj, "pcChooseMenuObj", typeof(pcChooseMenuInGameReady));
		pcChooseMenuInGameReady choose = ready.pcChooseMenuObj.GetComponent<pcChooseMenuInGameReady>();
		choose.pcLockTipMenuObj = Child(ready.pcChooseMenuObj, "pcLockTipMenuObj", typeof(pcLockTipMenu));
		choose.pcVoiceArr = new AudioClip[GameDate.PcNums];
		// the map's scroll area spans the screen (960 high) from its top edge at the screen's top; the map pieces go in
		// its Container. Made after the load, so that no other scroll-area field is filled with this one.
		m.bigSelectSceneObj = Child(menu, "bigSelectSceneObj", typeof(MapScrollControl));
		EngineHost.Post(() => {
			Transform area = m.bigSelectSceneObj.transform.Find("ScrollArea");
			area.localPosition = new Vector3(0f, 480f, 0f);
			area.Find("Container");
			area.GetComponent<tk2dUIScrollableArea>().VisibleAreaLength = 960f;
		});
		// the start screen's pop-ups are closed in the scene (StartBtnPress and the back key wait while one is open)
		m.QuitApp = Closed(menu, "QuitApp");
		m.QuitApp.AddComponent<QuitGame>();	// the quit dialog's buttons (Quit, Cancel)
		m.NetError = Closed(menu, "NetError");
		m.NetWithNoResponseError = Closed(menu, "NetWithNoResponseError");
		// the customer-service menus are closed; the settings menu is not in the scene (made from settingPfb_byj when the field is empty)
		m.lianXiKeFuMenuObjInMainMenu = Closed(menu, "lianXiKeFuMenuObjInMainMenu");
		m.lianXiKeFuMenuObj = Closed(menu, "lianXiKeFuMenuObj");
		EngineHost.EmptyFields.Add("mainMenu.settingMenuObj");
		// the VIP button carries the reward-key script its press (VipBtnPressInMainMenu) goes to
		m.vipBtnObjInMainMenuScene = new GameObject("vipBtnObjInMainMenuScene");
		m.vipBtnObjInMainMenuScene.transform.parent = menu.transform;
		m.vipBtnObjInMainMenuScene.AddComponent<vipInputRewardControl>();
		// the start screen's buttons and covers sit in mainMenuSceneObj, which HideMainMenuScene hides
		m.mainMenuSceneObj = new GameObject("mainMenuSceneObj");
		m.mainMenuSceneObj.transform.parent = menu.transform;
		foreach (string part in new[] { "startBtnObjInMainMenuScene", "settingBtnObjInMainMenuScene", "moreBtnObjInMainMenuScene", "vipBtnObjInMainMenuScene",
			"yiXinLabelObjInMainMenuScene", "mainMenuSpineAniObj", "lianXiKeFuBtnObjInMainMenuScene", "mainMenuCoverAndroid", "mainMenuCoverIos", "mainMenuCoverAndroid360" })
		{
			GameObject go = (GameObject)typeof(mainMenu).GetField(part).GetValue(m) ?? new GameObject(part);
			go.transform.parent = m.mainMenuSceneObj.transform;
			typeof(mainMenu).GetField(part).SetValue(m, go);
		}
		m.mainMenuSpineAniObj.AddComponent<SpineAnimation>();	// wakes with the scene (its spine turns on 1.2 s in, maybe after the screen is hidden)
		// the shop holds one price label / reward digit set for each entry of iapControl's tables
		m.shopSceneObj_android = new GameObject("shopSceneObj_android");
		m.shopSceneObj_android.transform.parent = menu.transform;
		shopMenu shop = m.shopSceneObj_android.AddComponent<shopMenu>();
		shop.gemPriceObj_iapGemArr = new GameObject[iapControl.iapGemPriceSptNameArr.Length];
		shop.specialBagsPriceLabelArr = new GameObject[iapControl.iapSpBagPriceSptNameArr.Length];
		shop.rewardsNumArr_specialBag1 = new GameObject[iapControl.iapSpBag1RewardsNumsArr.Length];
		shop.rewardsNumArr_specialBag2 = new GameObject[iapControl.iapSpBag2RewardsNumsArr.Length];
		// the prop list's visible band, five rows of 125 from the first at y 60 (a press outside it is refused)
		shop.topLimitPosObj_showRect = new GameObject("topLimitPosObj_showRect");
		shop.topLimitPosObj_showRect.transform.parent = m.shopSceneObj_android.transform;
		shop.topLimitPosObj_showRect.transform.localPosition = new Vector3(0f, 120f, 0f);
		shop.downLimitPosObj_showRect = new GameObject("downLimitPosObj_showRect");
		shop.downLimitPosObj_showRect.transform.parent = m.shopSceneObj_android.transform;
		shop.downLimitPosObj_showRect.transform.localPosition = new Vector3(0f, -500f, 0f);
		shop.childMenuInPropPageAnchorCamera = MenuCamera(Closed(m.shopSceneObj_android, "childMenuInPropPageAnchorCamera"));	// the prop pop-up's own camera
		// the plant menu's buy-plant pop-up is closed in the scene (every press waits while it is open); three voices a plant
		m.pcUpMenuObj = new GameObject("pcUpMenuObj");
		m.pcUpMenuObj.transform.parent = menu.transform;
		pcUpgradeMenu_new pcUp = m.pcUpMenuObj.AddComponent<pcUpgradeMenu_new>();
		pcUp.lessMoneyMenuForBuyPcObj = Closed(m.pcUpMenuObj, "lessMoneyMenuForBuyPcObj");
		pcUp.lessYfTipMenuObj = Closed(m.pcUpMenuObj, "lessYfTipMenuObj");
		pcUp.lessGemMenuObj = Closed(m.pcUpMenuObj, "lessGemMenuObj");
		pcUp.theDragAnchorCamera = MenuCamera(Child(m.pcUpMenuObj, "theDragAnchorCamera"));	// its main list's own camera
		pcUp.pcVoiceArr = new AudioClip[GameDate.PcNums * 3];
		// the lock tip's script is in the scene from the start (its Start closes its three tips before any is shown)
		pcUp.pcLockTipMenuObj = new GameObject("pcLockTipMenuObj");
		pcUp.pcLockTipMenuObj.transform.parent = m.pcUpMenuObj.transform;
		pcUp.pcLockTipMenuObj.AddComponent<pcLockTipMenu>();
		m.pcUpMenuObj.SetActive(false);
		// the achievement list's rows sit in the list; the achievement-complete pop-up's camera and menus are closed
		m.achiMenuObj = Child(menu, "achiMenuObj", typeof(achiListMenu));
		achiListMenu achiList = m.achiMenuObj.GetComponent<achiListMenu>();
		achiList.achiListMenuObj = Closed(m.achiMenuObj, "achiListMenuObj");
		achiList.achiItemsParentObj = Child(achiList.achiListMenuObj, "achiItemsParentObj");
		m.achiCompleteCheckObj = Child(menu, "achiCompleteCheckObj", typeof(achiCheckObj));
		achiCheckObj achi = m.achiCompleteCheckObj.GetComponent<achiCheckObj>();
		achi.theAnchorCameraObj = Closed(m.achiCompleteCheckObj, "theAnchorCameraObj");
		foreach (string part in new[] { "achiCompleteMenuObj", "achiRewardMenuObj", "shareRewardMenuObj" })
			typeof(achiCheckObj).GetField(part).SetValue(achi, Closed(achi.theAnchorCameraObj, part));
		// each activity page's visible band (a press on a row outside it is refused): four login rows
		// of 114 and four packets of 140, five shop rows of 113, the first row at y 0
		m.activitysMenuObj = Child(menu, "activitysMenuObj", typeof(activitysListMenuManager));
		activitysListMenuManager acts = m.activitysMenuObj.GetComponent<activitysListMenuManager>();
		acts.loginPageMenuObj = Child(m.activitysMenuObj, "loginPageMenuObj", typeof(loginActivityMenu));
		loginActivityMenu login = acts.loginPageMenuObj.GetComponent<loginActivityMenu>();
		login.topLimitPosObj_showRect = At(acts.loginPageMenuObj, "topLimitPosObj_showRect", 60f);
		login.downLimitPosObj_showRect = At(acts.loginPageMenuObj, "downLimitPosObj_showRect", -400f);
		acts.lmtPacketPageMenuObj = Child(m.activitysMenuObj, "lmtPacketPageMenuObj", typeof(limitPacketActivityMenu));
		limitPacketActivityMenu packets = acts.lmtPacketPageMenuObj.GetComponent<limitPacketActivityMenu>();
		packets.topLimitPosObj_showRect = At(acts.lmtPacketPageMenuObj, "topLimitPosObj_showRect", 60f);
		packets.downLimitPosObj_showRect = At(acts.lmtPacketPageMenuObj, "downLimitPosObj_showRect", -480f);
		acts.lmtShopPageMenuObj = Child(m.activitysMenuObj, "lmtShopPageMenuObj", typeof(limitShopActivityMenu));
		limitShopActivityMenu lmtShop = acts.lmtShopPageMenuObj.GetComponent<limitShopActivityMenu>();
		lmtShop.topLimitPosObj_showRect = At(acts.lmtShopPageMenuObj, "topLimitPosObj_showRect", 60f);
		lmtShop.downLimitPosObj_showRect = At(acts.lmtShopPageMenuObj, "downLimitPosObj_showRect", -510f);
		// the coin exchange holds four rows of each kind, one for each of its buttons (ExchangeBtn1..4Press, OnceGameFakeCoinBtn1..4Press)
		acts.dailyMissionPageMenuObj = Child(m.activitysMenuObj, "dailyMissionPageMenuObj", typeof(dailyMissionActivityMenu));
		GameObject exchange = Child(acts.dailyMissionPageMenuObj, "exchangeMenuObj", typeof(exchangeFakeCoinsMenu));
		acts.dailyMissionPageMenuObj.GetComponent<dailyMissionActivityMenu>().exchangeMenuObj = exchange;
		foreach (System.Reflection.FieldInfo f in typeof(exchangeFakeCoinsMenu).GetFields())
			if (f.FieldType == typeof(GameObject[])) f.SetValue(exchange.GetComponent<exchangeFakeCoinsMenu>(), new GameObject[4]);
		Root("randomYfBagGetMenu", typeof(randomYfBagGetMenu)); // the nutrient-bag machine the shop and the ore menu find by name
	}

	// an empty marker at local height y under parent
	static GameObject At(GameObject parent, string name, float y)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(0f, y, 0f);
		return go;
	}

	static void Loading()
	{
		Camera2d();
		Root("loading", typeof(loading));
	}

	static void Game()
	{
		Camera2d();
		Shared();
		// the tables are loaded by the run's service object, made by mainMenu unless the run starts here
		if (GameObject.Find("Control1stMainMenu") == null) UnityEngine.Object.Instantiate(Resources.Load("Control1stMainMenu")).name = "Control1stMainMenu";
		// a run started in this scene had no map and ready menu: it plays the saved game's next level, with the table's targets and a seeded bag
		if (GameDate.GetCurrentSceneIndex() == GameDate.SceneName.Launch)
		{
			GameDate.bigLevelIndex = GameDate.GetNextWaitToPassLevelIndex();
			BagControls.InitBagPropDataForPlayerPrefas();
			EngineHost.Post(() => GameTargetDate.GetLevelTargets(GameDate.bigLevelIndex));
		}
		Root("Gesture", typeof(IT_Gesture));
		Root("SoundManage", typeof(AudioSource), typeof(SoundManage));
		foreach (string pool in new[] { "Effects", "LinePool", "TouchPanPool", "BoxItem", "DspNum" })
			Root(pool, typeof(PathologicalGames.SpawnPool)).GetComponent<PathologicalGames.SpawnPool>().poolName = pool;
		// the pools the scene filled: box items spawned by the name "yangfen", jumping numbers by the name of JumpNumManage.DspNum
		GameObject dspNum = (GameObject)Resources.Load("DspNum");
		PrefabPool("BoxItem", (GameObject)Resources.Load("yangfen"));
		PrefabPool("DspNum", dspNum);
		Root("JumpNumManage", typeof(JumpNumManage)).GetComponent<JumpNumManage>().DspNum = dspNum;
		Root("GameManage", typeof(GameManage));
		Root("AchievementManage", typeof(AchievementManage));
		Root("TeachManage", typeof(TeachManage));
		// the nice / great / perfect praise of a long link, a sound each
		typeof(LevelExcitation).GetField("_ac", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.SetValue(Root("LevelExcitation", typeof(LevelExcitation)).GetComponent<LevelExcitation>(), new[] { new AudioClip(), new AudioClip(), new AudioClip() });
		Root("LinkSkillFlagManage", typeof(LinkSkillFlagManage));
		Root("HillManage", typeof(HillManage));
		Root("CameraShake", typeof(CameraShake));
		Root("PauseButton", typeof(PauseButton));
		// the bonus bag the opened boxes fly into, found by name and by Instance
		Root("jinnang", typeof(tk2dCameraAnchor), typeof(jinnang), typeof(JInnangManage));
		// the plant's dock: found by tag (the lessons switch its collider), raycast by HeroManage on its own layer
		GameObject hero = Root("HeroManage", typeof(HeroManage));
		GameObject dock = Child(hero, "HeroDock", typeof(BoxCollider));
		dock.tag = "HeroDock";
		dock.layer = Layer("HeroDock");
		hero.GetComponent<HeroManage>().HeroDock = dock;
		// the board: GridsManage's layers, each a singleton the others reach by Instance or field
		GameObject grids = Root("GridsManage", typeof(GridsManage));
		// the top-left cell, so that the board's centre is the night mask's (304.5, 347): gas and blue monsters skip pieces at x <= 0
		grids.GetComponent<GridsManage>().posAnchor = Child(grids, "posAnchor").transform;
		grids.GetComponent<GridsManage>().posAnchor.position = new Vector3(304.5f - 3 * 85f, 347f + 3.5f * 85f, 0f);
		foreach (Type t in new[] { typeof(BackImageManage), typeof(GridsBGManage), typeof(BoundLightManage), typeof(MudManage),
			typeof(BarrierManage), typeof(RopeManage), typeof(BoxManage), typeof(StoneManage), typeof(NightManage), typeof(SpriteManage) })
			Child(grids, t.Name, t);
		// the stone and rope prefabs hold their hit counters, which start at 0 before the first hit
		GameObject stoneLayer = grids.transform.Find("StoneManage").gameObject, ropeLayer = grids.transform.Find("RopeManage").gameObject;
		stoneLayer.GetComponent<StoneManage>().GridPb = Child(stoneLayer, "GridPb", typeof(singleStone));
		ropeLayer.GetComponent<RopeManage>().GridPb = Child(ropeLayer, "GridPb", typeof(singleRope));
		// the vegetable prefab: touched on the layer VB; its ice, blue monster, bomb and flag guide hidden until the piece has one
		GameObject gridPb = (GameObject)Resources.Load("VTSprite");
		gridPb.layer = Layer("VB");
		VTSprite piece = gridPb.GetComponent<VTSprite>();
		foreach (Component part in new Component[] { piece.iceSprite, piece.xaoLanGuaiSprite, piece.bombSprite, piece.linkSkillFlagGuiderSprite })
			part.gameObject.SetActive(false);
		grids.transform.Find("SpriteManage").GetComponent<SpriteManage>().GridPb = gridPb;
		Root("FailureManage", typeof(FailureManage));
		// the level's background (made from a BG0N prefab) and its music
		BGManage bg = Root("BGManage", typeof(AudioSource), typeof(BGManage)).GetComponent<BGManage>();
		bg.bgMusic01 = new AudioClip { name = "bgMusic01" };
		bg.bgMusic02 = new AudioClip { name = "bgMusic02" };
		bg.bgMusic03 = new AudioClip { name = "bgMusic03" };
		bg.bgMusicDark = new AudioClip { name = "bgMusicDark" };
		// the targets board; each goal hangs in a slot of its own, which TargetManage shows or hides
		GameObject targets = Root("TargetManage", typeof(TargetManage));
		targets.tag = "TargetsBoard";
		TargetManage tgm = targets.GetComponent<TargetManage>();
		tgm.target01 = Child(Child(targets, "slot01"), "target01", typeof(Target)).GetComponent<Target>();
		tgm.target02 = Child(Child(targets, "slot02"), "target02", typeof(Target)).GetComponent<Target>();
		tgm.target03 = Child(Child(targets, "slot03"), "target03", typeof(Target)).GetComponent<Target>();
		tgm.target04 = Child(Child(targets, "slot04"), "target04", typeof(Target)).GetComponent<Target>();
		targets.GetComponent<TargetManage>().successPan = (GameObject)Resources.Load("WinBoard"); // the win board prefab
		// the score goal stays hidden and counts as met unless the level has one (its Start clears the flag when shown)
		tgm.score = Child(targets, "score", typeof(TargetScore));
		tgm.score.GetComponent<TargetScore>().isComplete = true;
		tgm.score.SetActive(false);
		Root("ScoreManage", typeof(ScoreManage));
		// the tool buttons with their tools, and the buy pop-up
		GameObject tools = Root("ToolsManage", typeof(ToolsManage));
		ToolsManage tm = tools.GetComponent<ToolsManage>();
		tm.bombButton = Button(Child(tools, "bombButton", typeof(BombTool)), null, "ButtonPress");
		tm.bombButton.layer = Layer("BombTool");	// the bomb is dragged from its own layer
		tm.radarButton = Button(Child(tools, "radarButton", typeof(RadarTool)), null, "ButtonPress");
		tm.exchangeButton = Button(Child(tools, "exchangeButton", typeof(ExchangeTool)), null, "ButtonPress");
		tm.addStepButton = Button(Child(tools, "addStepButton", typeof(AddStepTool)), null, "ButtonPress");
		tm.fireButton = Button(Child(tools, "fireButton", typeof(FireTool)), null, "ButtonPress");
		GameObject buyPop = Root("BuyPopByTools", typeof(BuyPopByTools));
		buyPop.GetComponent<BuyPopByTools>().buyButton = Button(Child(buyPop, "buyButton"), buyPop, "BuyButtonPress");
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = Root(name, components);
		go.transform.parent = parent.transform;
		return go;
	}

	// a tk2dButton wired as in the scene: a press sends message to target (the button's own object when null)
	static GameObject Button(GameObject go, GameObject target, string message)
	{
		tk2dButton b = go.AddComponent<tk2dButton>();
		b.targetObject = target ?? go;
		b.messageName = message;
		return go;
	}

	static int Layer(string name)
	{
		LayerMask.GetMask(name);
		return LayerMask.NameToLayer(name);
	}

	static void PrefabPool(string pool, GameObject prefab)
	{
		GameObject.Find(pool).GetComponent<PathologicalGames.SpawnPool>()._perPrefabPoolOptions.Add(new PathologicalGames.PrefabPool(prefab.transform));
	}

	// the screen PlatformInterfaceTest is made for, alone in a scene of its own
	static void PlatformTest()
	{
		Camera2d();
		Root("PlatformMessage", typeof(PlatformMessage));
		Root("PlatformInterfaceTest", typeof(PlatformInterfaceTest));
	}
}
