using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The ends of a level (issue 10, ENDS): win (J6), lose (J7), pause (J8) and power (J9).
/// </summary>
public class EndsTests
{
	/// <summary>A saved game made the game's own way: tutorials done, then the given values.</summary>
	static string Save(Action set)
	{
		EngineHost.Reset();
		string dir = PlayerRun.NewDataFolder();
		EngineHost.DataFolder = dir;
		foreach (tutorialData.TutorialType t in Enum.GetValues(typeof(tutorialData.TutorialType)))
			tutorialData.SetHasFinishOneTutorialSign(t);
		set();
		PlayerPrefs.Save();
		EngineHost.Reset();
		return dir;
	}

	/// <summary>The moment power last came back, seconds ago (the saved game keeps it as ticks).</summary>
	static void LastRecover(int secondsAgo)
	{
		PlayerPrefs.SetString("lastRecoverPowerTime_dx", DateTime.Now.AddSeconds(-secondsAgo).Ticks.ToString());
	}

	// ---- J7: lose ----

	/// <summary>A returning player (25 levels passed) with these gems.</summary>
	static string Player(int gems)
	{
		return Save(() => {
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

	// ---- J8: pause ----

	[Fact]
	public void Pause_ResumeByButtonOrBackKey_ThenBackToTheMap()
	{
		var run = PlayerRun.Run(@"
tap PauseButton PauseButtonPress
show
tap PauseBoard(Clone) GoBackGameButtonPress
show
key Escape
show
tap PauseBoard(Clone) EndGameButtonPress
wait 2
show", Player(0), "main");
		string[] shows = run.Output.Split("> show");
		Assert.Contains("\nPauseBoard(Clone)", shows[1]);
		Assert.DoesNotContain("\nPauseBoard(Clone)", shows[2]);
		Assert.Contains("\nPauseBoard(Clone)", shows[3]);
		Assert.Contains("\nmainMenu\n", shows[4]);
		Assert.Contains("lvBtn26", shows[4]);								// the map, not the start screen
		Assert.DoesNotContain("GridsManage", shows[4]);
	}

	// ---- J9: power ----

	[Fact]
	public void PowerThatCameBackWhileAwayIsCreditedOnTheMap()
	{
		string dir = Save(() => {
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
		string rich = Save(() => { GameDate.SetCurrPower(2); GameDate.SetTotalGemNum(100); });
		var run = PlayerRun.Run(BuyInfinitePower, rich);
		Assert.Contains("pay 33 not paid", run.Errors);
		Assert.Equal(40, run.Int("totalGemNum_dx"));
		Assert.Equal(5, run.Int("currPower_dx"));
		Assert.Equal(120 * 60, run.Int("infinitePowerKeepTime_dx"));

		string poor = Save(() => { GameDate.SetCurrPower(2); GameDate.SetTotalGemNum(59); });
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
