using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The ends of a level: win, lose, pause and power.
/// </summary>
public class EndsTests
{
	/// <summary>The moment power last came back, seconds ago (the saved game keeps it as ticks).</summary>
	static void LastRecover(int secondsAgo)
	{
		PlayerPrefs.SetString("lastRecoverPowerTime_dx", DateTime.Now.AddSeconds(-secondsAgo).Ticks.ToString());
	}

	// ---- win ----

	[Fact]
	public void ReachingTheTargetsOpensTheWinBoard_SavesTheMedalAndOpensTheNextLevel()
	{
		// level 1 wants 8 tomatoes; its top three and bottom three rows are laid out by the level
		var run = PlayerRun.Run(@"
wait 5
drag sprite_00 sprite_01 sprite_12 sprite_13 sprite_23 sprite_24
wait 6
drag sprite_53 sprite_62 sprite_71
wait 30
show
tap achiCheckObj_byw(Clone) OkBtnInCompleteAchiMenuPress
wait 5
show
tap WinBoard(Clone) CloseButtonPress
wait 2
show", PlayerRun.Save(() => { }), "main");
		string[] shows = run.Output.Split("> show");
		Assert.Contains("\nWinBoard(Clone)\n", shows[1]);
		Assert.Contains("achiIco3Obj [icon_achi18]", shows[1]);				// won with fewer than 3 links
		Assert.Contains("levelNum01 [number22_1]", shows[2]);
		Assert.Contains("star1 [ui_star07]", shows[2]);						// one star: copper
		Assert.Contains("star2 [ui_star03]", shows[2]);
		Assert.Contains("awardSprite [UI_Nutrient_0]", shows[2]);			// a nutrient for each step left
		Assert.Equal(13, run.Int("AllYF"));
		Assert.Equal((int)GameBigLvStateEnum.COPPER, run.Int("bigLvStateSign_dx_1"));
		Assert.Equal(1, run.Int("allStarCount_dx"));
		Assert.Equal(1, run.Int("hasPassedBigLvNums_dx"));
		Assert.Equal(9, run.Int("achiCurrNum_2"));							// 9 tomatoes towards the first tomato achievement
		Assert.Equal(4, run.Int("currPower_dx"));							// the level cost one of 5
		Assert.Contains("\nmainMenu\n", shows[3]);
		Assert.Matches("lvBtn2 \\[icon_xg08\\]\\s+unlockBoneAniObj\\s+lvNosArr \\[num2\\]", shows[3]);	// opening now
		Assert.Matches("lvBtn3 \\[icon_xg08\\]\\s+lockIcoObj", shows[3]);
		Assert.Equal(2, run.Int("nextWaitToPassLevelIndex_dx"));
	}

	// ---- lose ----

	/// <summary>The longest link of one kind on the board now, as cell names for a drag.</summary>
	static List<string> Link(LevelMapType kind)
	{
		SpriteManage s = SpriteManage.Instance;
		var best = new List<(int, int)>();
		void Walk(List<(int, int)> path)
		{
			if (path.Count > best.Count) best = new List<(int, int)>(path);
			var (r, c) = path[path.Count - 1];
			for (int dr = -1; dr <= 1; dr++)
				for (int dc = -1; dc <= 1; dc++)
				{
					int nr = r + dr, nc = c + dc;
					if (best.Count >= 3 || nr < 0 || nc < 0 || nr >= s.rowNum || nc >= s.colNum || path.Contains((nr, nc))) continue;
					GameObject o = s.appearBuffer.IsHave(nr, nc);
					if (o != null && o.GetComponent<VTSprite>().Type == kind) { path.Add((nr, nc)); Walk(path); path.RemoveAt(path.Count - 1); }
				}
		}
		for (int r = 0; r < s.rowNum; r++)
			for (int c = 0; c < s.colNum; c++)
			{
				GameObject o = s.appearBuffer.IsHave(r, c);
				if (best.Count < 3 && o != null && o.GetComponent<VTSprite>().Type == kind) Walk(new List<(int, int)> { (r, c) });
			}
		return best.ConvertAll(x => "sprite_" + x.Item1 + x.Item2);
	}

	[Fact]
	public void TheLastStepLostOpensTheLoseBoard_CloseGoesBackToTheMap()
	{
		// in-process, so that each link is chosen on the board the level dealt (the drops are random)
		EngineHost.Reset();
		Program.Start(PlayerRun.NewDataFolder(), "platformTest");
		foreach (tutorialData.TutorialType t in Enum.GetValues(typeof(tutorialData.TutorialType)))
			tutorialData.SetHasFinishOneTutorialSign(t);
		GameDate.SetStoreStartTimeForLastInfinitePowerInShop();
		GameDate.SetUsefulKeepTimeForInfinitePower(600);
		GameDate.SetCurrentSceneIndex(GameDate.SceneName.Launch);		// a run started in the level: the saved next level, 1
		UnityEngine.Random.seed = 1;
		EngineHost.LoadScene("main");
		var screen = new StringWriter();
		Program.Run("wait 5", screen);
		for (int step = 15; step > 0; step--)
		{
			Assert.Null(GameObject.Find("LoseBoard(Clone)"));
			List<string> link = Link(LevelMapType.Tudou);				// level 1 wants tomatoes: these never win it
			if (link.Count < 3) link = Link(LevelMapType.Luobo);
			if (link.Count < 3) link = Link(LevelMapType.Yangcong);
			Program.Run("drag " + string.Join(" ", link), screen);
			Program.Run("wait 3", screen);
			Assert.Equal(step - 1, FailureManage.Instance.RemainNum);
		}
		Program.Run("wait 2", screen);
		GameObject board = GameObject.Find("LoseBoard(Clone)");
		Assert.NotNull(board);
		Assert.Equal("word_bt06", board.GetComponent<LoseBoard>().title_plusBoard.CurrentSprite.name);	// steps, not time
		Assert.Equal(5, GameDate.GetCurrPower());						// infinite power: the level was free

		Program.Run("tap LoseBoard(Clone) CloseButtonPress", screen);
		Program.Run("wait 2", screen);
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("lvBtn1"));						// the map, not the start screen
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>A returning player (25 levels passed) with these gems.</summary>
	static string Player(int gems)
	{
		return PlayerRun.Save(() => {
			PlayerPrefs.SetInt("hasPassedBigLvNums_dx", 25);
			GameDate.SetNextWaitToPassLevelIndex(26);
			GameDate.SetTotalGemNum(gems);
		});
	}

	const string PlayLevel21 = "tap mainMenu ToNextBtnPress\ntap lvBtn21 btnPress\nwait 1\ntap gameReadyScene StartGameBtnPress\n";

	[Fact]
	public void TimeRunsOut_LoseBoardRefusesUnpaidStepsThenRetryOpensTheLevelsReadyMenu()
	{
		var run = PlayerRun.Run(PlayLevel21 + @"
wait 80
show
wait 20
tap LoseBoard(Clone) AddStepButtonPress
wait 1
show
tap LoseBoard(Clone) TryPlayButtonPress
wait 2
show", Player(500));
		string[] shows = run.Output.Split("> show");
		Assert.DoesNotContain("\nLoseBoard(Clone)\n", shows[1]);				// 90 seconds on level 21, counted once the goals are shown
		Assert.Contains("title_plusBoard [word_bt71]", shows[2]);			// the time level's wording
		Assert.Contains("PhoneSdk: pay 12 not paid", run.Errors);			// more time is a phone purchase
		Assert.Contains("\nLoseBoard(Clone)\n", shows[2]);
		Assert.Equal(500, run.Int("totalGemNum_dx"));
		Assert.Contains("\nmainMenu\n", shows[3]);							// back through loading
		Assert.Matches("bigLvLabelObj\\s+numSptsArr \\[num2\\]\\s+numSptsArr \\[num1\\]", shows[3]);
		Assert.Contains("readyMenuObj", shows[3]);
	}

	const string PlayActivity = @"
wait 12
tap mainMenu ToNextBtnPress
wait 2
tap mainMenu ActivityBtnPress
wait 1
tap notChooseLable#2 ShowAcPageBtnPress
wait 1
tap dailyMissionPageMenuObj JoinActive01BtnPress
wait 1
tap gameReadyMenuObjForActive01 StartGameBtnPress
wait 70
tap ActiveEnd(Clone) AgainButtonPress
tap PopDlgForTime(Clone) GetButtonPress
wait 2
show";

	[Fact]
	public void ActivityLevelEnd_AnotherGameCosts30Gems_RefusedWhenShort()
	{
		var run = PlayerRun.Run(PlayActivity, Player(100));
		Assert.Equal(70, run.Int("totalGemNum_dx"));
		Assert.Equal(1, run.Int("active01Times_dx"));
		Assert.Contains("\nmainMenu\n", run.Output);

		run = PlayerRun.Run(PlayActivity, Player(29));
		Assert.Equal(29, run.Int("totalGemNum_dx"));
		Assert.Contains("PopDlgForTime(Clone)\n  buySpecialBagMenuPfb", run.Output);	// the gem bags instead
		Assert.DoesNotContain("\nmainMenu\n", run.Output);
	}

	// ---- pause ----

	[Fact]
	public void Pause_ResumeByButtonOrBackKey_ThenBackToTheMap()
	{
		var run = PlayerRun.Run(@"
tap PauseButton PauseButtonPress
show
tap PauseBoard(Clone) MusicButtonPress
wait 1
tap PauseBoard(Clone) MusicButtonPress
wait 1
tap PauseBoard(Clone) GoBackGameButtonPress
show
key Escape
show
tap PauseBoard(Clone) EndGameButtonPress
wait 2
show", Player(0), "main");
		string[] shows = run.Output.Split("> show");
		Assert.Contains("\nPauseBoard(Clone)", shows[1]);
		Assert.Matches(@"levelNum01 \[play_num_92\]\n\s+levelNum02 \[play_num_96\]", shows[1]);	// level 26
		Assert.DoesNotContain("Exception", run.Errors);						// music switched off and on again
		Assert.DoesNotContain("\nPauseBoard(Clone)", shows[2]);
		Assert.Contains("\nPauseBoard(Clone)", shows[3]);
		Assert.Contains("\nmainMenu\n", shows[4]);
		Assert.Contains("lvBtn26", shows[4]);								// the map, not the start screen
		Assert.DoesNotContain("GridsManage", shows[4]);
	}

	// ---- power ----

	[Fact]
	public void PowerThatCameBackWhileAwayIsCreditedOnTheMap()
	{
		string dir = PlayerRun.Save(() => {
			GameDate.SetCurrPower(1);		// of 5
			LastRecover(GameDate.eachPowerRecoverTime * 2 + 100);
		});
		var run = PlayerRun.Run("tap mainMenu ToNextBtnPress\nshow", dir);
		Assert.Equal(3, run.Int("currPower_dx"));			// two whole periods; the part of the third runs on
		Assert.Contains("currPowerNumObj [number20_3]", run.Output);
		Assert.Contains("timeNumsArr [number4_3]", run.Output);	// 03:19 to the next point
	}

	const string BuyInfinitePower = @"
tap mainMenu ToNextBtnPress
tap mainMenu AddPowerBtnPress
tap addPowerPageObj BuyPowerBtn2Press
wait 1
tap addPowerPageObj ShowIsSureBuyMenu
tap addPowerPageObj SureToBuyBtnPress
show";

	[Fact]
	public void AddPowerMenuSellsInfinitePowerForGemsAndRefusesWhenShort()
	{
		// the phone's pay answers unpaid; the menu then takes gems (the table: 60 gems for 120 minutes)
		string rich = PlayerRun.Save(() => { GameDate.SetCurrPower(2); GameDate.SetTotalGemNum(100); });
		var run = PlayerRun.Run(BuyInfinitePower, rich);
		Assert.Contains("pay 33 not paid", run.Errors);
		Assert.Equal(40, run.Int("totalGemNum_dx"));
		Assert.Equal(5, run.Int("currPower_dx"));
		Assert.Equal(120 * 60, run.Int("infinitePowerKeepTime_dx"));

		string poor = PlayerRun.Save(() => { GameDate.SetCurrPower(2); GameDate.SetTotalGemNum(59); });
		run = PlayerRun.Run(BuyInfinitePower, poor);
		Assert.Equal(59, run.Int("totalGemNum_dx"));
		Assert.Equal(2, run.Int("currPower_dx"));
		Assert.Equal(0, run.Int("infinitePowerKeepTime_dx"));
		Assert.Contains("lessMoneyTipMenuObj", run.Output);
	}

	[Fact]
	public void PowerRecoversOnePointAPeriodUpToTheTotal()
	{
		EngineHost.Reset();
		EngineHost.DataFolder = PlayerRun.NewDataFolder();
		GameDate.SetCurrPower(2);
		Assert.InRange(GameDate.GetTimeForRecoverPower(), GameDate.eachPowerRecoverTime - 1, GameDate.eachPowerRecoverTime);	// dropping from full starts the clock

		LastRecover(GameDate.eachPowerRecoverTime * 2 + 100);
		GameDate.UpdateCurrPower();
		Assert.Equal(4, GameDate.GetCurrPower());
		Assert.InRange(GameDate.GetTimeForRecoverPower(), 199, 200);

		LastRecover(GameDate.eachPowerRecoverTime * 10);
		GameDate.UpdateCurrPower();
		Assert.Equal(GameDate.GetTotalPower(), GameDate.GetCurrPower());

		GameDate.bigLevelIndex = -1;		// the activity level and trial levels are free
		Assert.Equal(0, GameDate.GetSubPowerNumInGameByThePlayingBigLvNo());
		GameDate.bigLevelIndex = 10001;
		Assert.Equal(0, GameDate.GetSubPowerNumInGameByThePlayingBigLvNo());
		GameDate.bigLevelIndex = 7;
		Assert.Equal(1, GameDate.GetSubPowerNumInGameByThePlayingBigLvNo());
		GameDate.bigLevelIndex = 1;
	}
}
