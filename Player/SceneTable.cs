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
		EngineHost.PrefabComponents["Turntable"] = new Type[] { typeof(AudioSource), typeof(Turntable) }; // J15: the wheel popup's script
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
		if (GameObject.Find("cross-sceneBGM") == null)
			Root("cross-sceneBGM", typeof(AudioSource), typeof(CrossSceneBGM));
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
		// J3: the ready menu is found by name (IapBag) and its script is asked for by mainMenu; closed until a level is opened
		m.gameReadySceneObj = new GameObject("gameReadyScene");
		m.gameReadySceneObj.transform.parent = menu.transform;
		m.gameReadySceneObj.AddComponent<gameReadyScene>();
		m.gameReadySceneObj.SetActive(false);
		// J1, J26: the start screen's pop-ups are closed in the scene (StartBtnPress and the back key wait while one is open)
		m.QuitApp = Closed(menu, "QuitApp");
		m.NetError = Closed(menu, "NetError");
		m.NetWithNoResponseError = Closed(menu, "NetWithNoResponseError");
		// J20: the customer-service menus are closed; the settings menu is not in the scene (made from settingPfb_byj when the field is empty)
		m.lianXiKeFuMenuObjInMainMenu = Closed(menu, "lianXiKeFuMenuObjInMainMenu");
		m.lianXiKeFuMenuObj = Closed(menu, "lianXiKeFuMenuObj");
		EngineHost.Post(() => UnityEngine.Object.DestroyImmediate(m.settingMenuObj));
		// J21: the VIP button carries the reward-key script its press (VipBtnPressInMainMenu) goes to
		m.vipBtnObjInMainMenuScene = new GameObject("vipBtnObjInMainMenuScene");
		m.vipBtnObjInMainMenuScene.transform.parent = menu.transform;
		m.vipBtnObjInMainMenuScene.AddComponent<vipInputRewardControl>();
		// J10: the shop holds one price label / reward digit set for each entry of iapControl's tables
		m.shopSceneObj_android = new GameObject("shopSceneObj_android");
		m.shopSceneObj_android.transform.parent = menu.transform;
		shopMenu shop = m.shopSceneObj_android.AddComponent<shopMenu>();
		shop.gemPriceObj_iapGemArr = new GameObject[iapControl.iapGemPriceSptNameArr.Length];
		shop.specialBagsPriceLabelArr = new GameObject[iapControl.iapSpBagPriceSptNameArr.Length];
		shop.rewardsNumArr_specialBag1 = new GameObject[iapControl.iapSpBag1RewardsNumsArr.Length];
		shop.rewardsNumArr_specialBag2 = new GameObject[iapControl.iapSpBag2RewardsNumsArr.Length];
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
		// J4: the tables are loaded by the run's service object, made by mainMenu unless the run starts here
		if (GameObject.Find("Control1stMainMenu") == null) Root("Control1stMainMenu", typeof(TLoacleFileMananger));
		Root("Gesture", typeof(IT_Gesture));
		Root("SoundManage", typeof(AudioSource), typeof(SoundManage));
		foreach (string pool in new[] { "Effects", "LinePool", "TouchPanPool", "BoxItem", "DspNum" })
			Root(pool, typeof(PathologicalGames.SpawnPool)).GetComponent<PathologicalGames.SpawnPool>().poolName = pool;
		Root("GameManage", typeof(GameManage));
		Root("AchievementManage", typeof(AchievementManage));
		Root("GridsManage", typeof(GridsManage));
		Root("EffectManage", typeof(EffectManage));
		Root("FailureManage", typeof(FailureManage));
		Root("TargetManage", typeof(TargetManage)).tag = "TargetsBoard";
		Root("HeroManage", typeof(HeroManage)).tag = "HeroDock";
		Root("ToolsManage", typeof(ToolsManage));
		Root("ScoreManage", typeof(ScoreManage));
		Root("SpriteManage", typeof(SpriteManage));
	}

	// J28: the screen PlatformInterfaceTest is made for, alone in a scene of its own
	static void PlatformTest()
	{
		Camera2d();
		Root("PlatformMessage", typeof(PlatformMessage));
		Root("PlatformInterfaceTest", typeof(PlatformInterfaceTest));
	}
}
