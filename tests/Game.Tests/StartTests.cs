using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The start: start screen and sign-in, map, ready menu,
/// settings, tutorials, quit, the loading scene and the music across scenes.
/// </summary>
public class StartTests
{
	/// <summary>A saved game made the game's own way; tutorials done unless fresh.</summary>
	static string Save(Action set, bool tutorialsDone = true)
	{
		EngineHost.Reset();
		string dir = PlayerRun.NewDataFolder();
		EngineHost.DataFolder = dir;
		if (tutorialsDone)
			foreach (tutorialData.TutorialType t in Enum.GetValues(typeof(tutorialData.TutorialType)))
				tutorialData.SetHasFinishOneTutorialSign(t);
		set?.Invoke();
		PlayerPrefs.Save();
		EngineHost.Reset();
		return dir;
	}

	/// <summary>Levels 1..n won (odd ones copper, even ones gold), the map not yet moved on.</summary>
	static void Passed(int n)
	{
		for (int lv = 1; lv <= n; lv++)
		{
			GameDate.bigLevelIndex = lv;
			GameDate.SetCurrBigLvStateSign(lv % 2 == 0 ? GameBigLvStateEnum.GOLD : GameBigLvStateEnum.COPPER);
			GameDate.SetHasPassedBigLvNums();
		}
		GameDate.SetNextWaitToPassLevelIndex(n);
	}

	/// <summary>What each `show` of the run printed, in order.</summary>
	static string[] Screens(PlayerRun run)
	{
		string[] parts = run.Output.Split("> show\n")[1..];
		for (int i = 0; i < parts.Length; i++)
		{
			int next = parts[i].IndexOf("\n> ");
			if (next >= 0) parts[i] = parts[i].Substring(0, next + 1);
		}
		return parts;
	}

	static string Day(int daysAgo) { return DateTime.Today.AddDays(-daysAgo).ToShortDateString(); }

	[Fact]
	public void FreshGame_SignsInAtStart_ThenTutorialsLeadThroughLevelOne()
	{
		PlayerRun run = PlayerRun.Run(@"wait 1.5
show
tap mainMenu StartBtnPress
show
tap registDockObj GetRewardBtnPress
wait 1
show
tap gameReadyScene StartGameBtnPress
wait 6
show", PlayerRun.NewDataFolder());
		string[] s = Screens(run);
		Assert.Contains("startBtnObjInMainMenuScene", s[0]);
		Assert.Contains("dayCard1", s[1]);										// first day's card, waiting
		Assert.DoesNotContain("mainMenuSceneObj", s[2]);
		Assert.Contains("这是哪里？", s[2]);									// the tutorial points at level 1's start
		Assert.Matches(new Regex(@"bigLvLabelObj\s+numSptsArr \[num1\]"), s[2]);
		Assert.Contains("TeachBoardSmall", s[3]);								// level 1's first lesson on the board
		Assert.Contains("连接三个相同的蔬菜", s[3]);
		Assert.Equal(1, run.Int("loginKeepDay_dx"));
		Assert.Equal(20, run.Int("AllYF"));										// day 1: 20 nutrients
		Assert.Equal(1, run.Int("hasFinishTutorial_ToTapStartBtnInGameReadyForBigLv1Start_dx"));
	}

	[Fact]
	public void SignIn_StreakMovesOnNextDay_ResetsAfterAGap_AndIsTakenOncePerDay()
	{
		const string Start = "wait 1.5\ntap mainMenu StartBtnPress\ntap registDockObj GetRewardBtnPress\nwait 1\nshow";
		PlayerRun.ClearOfTheHourTurn();
		string dir = Save(() => {
			PlayerPrefs.SetString("todayTime", Day(1));
			PlayerPrefs.SetInt("loginKeepDay_dx", 3);
		});
		PlayerRun run = PlayerRun.Run(Start, dir);
		Assert.Equal(4, run.Int("loginKeepDay_dx"));
		Assert.Equal(80, run.Int("AllYF"));										// day 4: 80 nutrients
		Assert.Contains("bigSelectSceneObj", Screens(run)[0]);					// claimed, the start goes on to the map

		// again today: no sign-in menu, straight to the map, nothing given twice
		run = PlayerRun.Run(Start + "\ntap mainMenu RegistBtnPress\nshow", dir);
		Assert.DoesNotContain("RewardDock", Screens(run)[0]);
		Assert.Contains("RewardDock", Screens(run)[1]);							// the map's button shows it taken
		Assert.DoesNotContain("getRewardBtnObj", Screens(run)[1]);
		Assert.Equal(80, run.Int("AllYF"));

		// after a gap: back to day 1; closed unclaimed the start still goes on, and the map's button claims it
		dir = Save(() => {
			PlayerPrefs.SetString("todayTime", Day(3));
			PlayerPrefs.SetInt("loginKeepDay_dx", 5);
		});
		run = PlayerRun.Run(@"wait 1.5
tap mainMenu StartBtnPress
tap registDockObj CloseRegistMenuBtnPress
wait 1
show
tap mainMenu RegistBtnPress
tap registDockObj GetRewardBtnPress
tap registDockObj CloseRegistMenuBtnPress
show", dir);
		Assert.Contains("bigSelectSceneObj", Screens(run)[0]);
		Assert.DoesNotContain("RewardDock", Screens(run)[1]);
		Assert.Equal(1, run.Int("loginKeepDay_dx"));
		Assert.Equal(20, run.Int("AllYF"));
	}

	[Fact]
	public void Map_ShowsMedalsAndLocks_Scrolls_AndOpensOnlyOpenLevels()
	{
		PlayerRun run = PlayerRun.Run(@"tap mainMenu ToNextBtnPress
wait 1
show
drag ScrollArea 320,0
drag ScrollArea 320,0
drag ScrollArea 320,0
drag ScrollArea 320,0
show
tap lvBtn31 btnPress
tap lvBtn5 btnPress
show", Save(() => Passed(30)));
		string[] s = Screens(run);
		Assert.Matches(new Regex(@"lvBtn30 \[icon_xg04\]\s+lvNosArr \[num0\]\s+lvNosArr \[num3\]\s+spineStars"), s[0]);
		Assert.Matches(new Regex(@"lvBtn31 \[icon_xg08\]\s+lockIcoObj"), s[0]);
		Assert.Contains("MapTemplate_0(Clone)", s[0]);
		Assert.DoesNotContain("MapTemplate_1(Clone)", s[0]);
		Assert.Contains("MapTemplate_1(Clone)", s[1]);							// scrolled up to the next region
		Assert.DoesNotContain("MapTemplate_0(Clone)", s[1]);
		Assert.Matches(new Regex(@"bigLvLabelObj\s+numSptsArr \[num5\]"), s[2]);	// 31 is locked, 5 opens
		Assert.Equal(31, run.Int("nextWaitToPassLevelIndex_dx"));
	}

	[Fact]
	public void MapLock_SellsTheNextRegionForTheMissingStars_OrSendsToTheShop()
	{
		const string Unlock = "tap mainMenu ToNextBtnPress\nwait 1\ntap MapUnlock(Clone) UnlockBtnClicked\nshow\ntap MapUnlockWindow(Clone) ConfirmBtnClicked\nwait 2\nshow";
		PlayerRun run = PlayerRun.Run(Unlock, Save(() => { Passed(30); GameDate.SetTotalGemNum(100); }));
		// 30 levels need 80 stars; 60 won, 20 missing at 2 gems
		Assert.Matches(new Regex(@"numPrice\s+num1 \[number21_4\]\s+num2 \[number21_0\]"), Screens(run)[0]);
		Assert.Equal(60, run.Int("maxLockLevel_dx"));
		Assert.Equal(60, run.Int("totalGemNum_dx"));

		run = PlayerRun.Run(Unlock, Save(() => { Passed(30); GameDate.SetTotalGemNum(10); }));
		Assert.Contains("shopSceneObj_android", Screens(run)[1]);
		Assert.Equal(30, run.Int("maxLockLevel_dx", 30));
		Assert.Equal(10, run.Int("totalGemNum_dx"));
	}

	[Fact]
	public void ReadyMenu_ChoosesAPlant_ShowsWhyALockedOneIsLocked_AndWantsPowerToStart()
	{
		PlayerRun run = PlayerRun.Run(@"tap mainMenu ToNextBtnPress
wait 1
tap lvBtn1 btnPress
tap gameReadyScene ChoosePcBtnPress
tap pcArr#3 ChoosePcBtnPress
tap pcArr#2 ChoosePcBtnPress
show
tap gameReadyScene ClosePcChooseMenuBtnPress
tap gameReadyScene StartGameBtnPress
wait 3
show", Save(() => {
			Passed(30);
			GameDate.SetCurrPower(0);
			PlayerPrefs.SetString("lastRecoverPowerTime_dx", DateTime.Now.Ticks.ToString());
		}));
		string[] s = Screens(run);
		Assert.Equal(3, run.Int("usePcTypeInGame_dx"));							// the radish plays
		Assert.Contains("pcNameSptForAchiObj [RoleName_2]", s[0]);				// the pea is locked behind an achievement
		Assert.Matches(new Regex(@"pcBoneAniParentObj\s+luobo\(Clone\)"), s[1]);
		Assert.Contains("needPowerNumObj \"1\"", s[1]);
		Assert.Contains("lessPowerTipMenuObj", s[1]);							// no power: no level
		Assert.Contains("gameReadyScene", s[1]);
	}

	[Fact] // level 13's ready menu shows the four-rect reward once, then its close button
	public void ReadyMenuOfLevel13_ShowsTheFourRectReward()
	{
		PlayerRun run = PlayerRun.Run("tap mainMenu ToNextBtnPress\nwait 1\ntap lvBtn13 btnPress\nwait 3\nshow", Save(() => { Passed(12); GameDate.SetNextWaitToPassLevelIndex(13); }));
		Assert.Matches(new Regex(@"IL_Start03\(Clone\)\n(\s+.*\n)*?\s+closeFourRectSpineBtnObj"), Screens(run)[0]);
	}

	[Fact]
	public void Settings_SaveMusicAndSoundOff_AndCustomerServiceOpensOnBothScreens()
	{
		PlayerRun run = PlayerRun.Run(@"wait 1.5
tap mainMenu SettingBtnPressInMainMenu
show
tap musicBtn SetMusicOrSound
tap soundBtn SetMusicOrSound
tap settingPfb_byj(Clone) CloseBtnPress
tap mainMenu LianXiKeFuBtnInMainMenuPress
show
tap mainMenu CloseLianXiKeFuBtnInMainMenuPress
tap mainMenu ToNextBtnPress
tap mainMenu SettingBtnPress
tap musicBtn SetMusicOrSound
tap settingPfb_byj(Clone) CloseBtnPress
tap mainMenu LianXiKeFuBtnPress
show", Save(null));
		string[] s = Screens(run);
		Assert.Matches(new Regex(@"settingPfb_byj\(Clone\)\s+musicBtn"), s[0]);
		Assert.DoesNotContain("settingPfb_byj", s[1]);
		Assert.Contains("lianXiKeFuMenuObjInMainMenu", s[1]);
		Assert.Contains("lianXiKeFuMenuObj", s[2]);
		Assert.Equal(1, run.Int("isMusicOpen_dx"));								// off at the start, on again on the map
		Assert.Equal(0, run.Int("isSoundOpen_dx"));
	}

	[Fact]
	public void BackKey_OnTheStartScreenAsksFirst_OnTheMapGoesBack_AndQuitEndsTheApp()
	{
		PlayerRun run = PlayerRun.Run(@"wait 1.5
key Escape
show
tap QuitApp Cancel
tap mainMenu ToNextBtnPress
key Escape
wait 1.5
show
key Escape
tap QuitApp Quit
show", Save(null));
		string[] s = Screens(run);
		Assert.Equal(2, s.Length);												// nothing runs after the quit
		Assert.Contains("QuitApp", s[0]);
		Assert.Contains("startBtnObjInMainMenuScene", s[1]);
		Assert.DoesNotContain("QuitApp", s[1]);
	}

	/// <summary>Records each scene a frame ends in, with the menu music's state.</summary>
	class SceneWatch : MonoBehaviour
	{
		public readonly List<string> Seen = new List<string>();
		void LateUpdate()
		{
			GameObject bgm = GameObject.Find("cross-sceneBGM");
			string s = Application.loadedLevelName + (bgm != null && bgm.GetComponent<AudioSource>().isPlaying ? " music" : "");
			if (Seen.Count == 0 || Seen[Seen.Count - 1] != s) Seen.Add(s);
		}
	}

	static SceneWatch StartInProcess(string dir)
	{
		EngineHost.Reset();
		Program.Start(dir, "mainMenu");
		GameObject watch = new GameObject("SceneWatch");
		UnityEngine.Object.DontDestroyOnLoad(watch);
		return watch.AddComponent<SceneWatch>();
	}

	static void Run(string script)
	{
		foreach (string line in script.Split('\n')) Program.Run(line, TextWriter.Null);
	}

	[Fact]
	public void ALevel_StartsThroughLoading_AndEndsBackOnTheMap_WithTheMusicFollowing()
	{
		SceneWatch watch = StartInProcess(Save(null));
		Run("tap mainMenu ToNextBtnPress\ntap lvBtn1 btnPress\ntap gameReadyScene StartGameBtnPress\nwait 3");
		Assert.NotNull(GameObject.Find("GridsManage"));
		Run("tap PauseButton PauseButtonPress\ntap PauseBoard(Clone) EndGameButtonPress\nwait 1");
		Assert.Equal(new[] { "mainMenu music", "loading music", "main", "loading music", "mainMenu music" }, watch.Seen);
		Assert.NotNull(GameObject.Find("bigSelectSceneObj"));
		Assert.Null(GameObject.Find("mainMenuSceneObj"));
		Run("tap mainMenu SettingBtnPress\ntap musicBtn SetMusicOrSound");				// music off mutes it at once
		Assert.True(GameObject.Find("cross-sceneBGM").GetComponent<AudioSource>().mute);
		EngineHost.Reset();
	}

	[Fact] // in level 3's first lesson each tomato fills the hero bar (a flag each) besides the link's own flag
	public void LevelThreeLessons_LandEveryFlagOfTheFirstLink_AndTheBoardTakesTheNextLink()
	{
		string dir = Save(() => { Passed(2); GameDate.SetNextWaitToPassLevelIndex(3); });
		EngineHost.Reset();
		EngineHost.DataFolder = dir;
		TeachInfoMgr.Instance.InitData();												// the lessons this save has still to do
		GameDate.SetCurrentSceneIndex(GameDate.SceneName.Launch);						// started in the level: the saved next one
		Program.Start(dir, "main");
		Run("wait 6");
		Assert.Equal("5Connections", TeachManage.Instance.CurrTeach.keyword);
		Run("drag sprite_04 sprite_13 sprite_12 sprite_21 sprite_32 sprite_41\nwait 8");	// six tomatoes
		Assert.False(LinkSkillFlagManage.Instance.HasWillDispatchFlag());					// none left afloat
		Assert.NotNull(LinkSkillFlagManage.Instance.GetDoneFlag(new Vector2(5, 3)));		// the lesson's one
		Assert.Equal("lvl3_Connections2", TeachManage.Instance.CurrTeach.keyword);
		Run("drag sprite_21 sprite_22 sprite_23\nwait 8");
		Assert.Equal("linkGuide_lv3_03", TeachManage.Instance.CurrTeach.keyword);
		Assert.Empty(EngineHost.Errors);
		EngineHost.LoadScene("platformTest");											// the level's objects let go of the gesture events
		EngineHost.Reset();
	}

	[Fact] // a lost level's replay (LoseBoard) comes back on the level's ready menu, not the bare map
	public void Replay_ComesBackThroughLoadingOnTheReadyMenu()
	{
		StartInProcess(Save(() => Passed(5)));
		Run("tap mainMenu ToNextBtnPress\nwait 1\ntap lvBtn3 btnPress");
		GameDate.WaitToGameReadyInPlayOver();
		GameDate.nowLevel = "main";
		Application.LoadLevel("loading");
		Program.Frames(5);
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.Equal(GameDate.SceneName.GameReady, GameDate.GetCurrentSceneIndex());
		Assert.NotNull(GameObject.Find("gameReadyScene"));
		EngineHost.Reset();
	}

	[Fact] // a level button stands on its map part: level 16 one part above level 1
	public void Map_LevelButtonsStandOnTheirMapParts()
	{
		StartInProcess(Save(() => Passed(25)));
		Run("tap mainMenu ToNextBtnPress\nwait 1");
		Assert.Equal(1228.8f, Program.Find("lvBtn16").transform.position.y - Program.Find("lvBtn1").transform.position.y, 1);
		EngineHost.Reset();
	}
}
