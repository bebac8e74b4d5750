using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The map's reward menus: the lucky wheel, ores and chests on the map, the daily chests and the
/// nine-box key game, the debug aids.
/// </summary>
public class TreasureTests
{
	static int Count(string text, string part)
	{
		return Regex.Matches(text, Regex.Escape(part)).Count;
	}

	// ---- the lucky wheel ----

	[Fact]
	public void WheelSpinsTwiceOnFreeSpinsThenAsksForAnAdThatNeverComes()
	{
		string dir = PlayerRun.Save(() => {
			PlayerPrefs.SetInt("turntable_free_played", 2);
			GameDate.SetCurrPower(2);		// at 4 or less the wheel lands on energy
		});
		var run = PlayerRun.Run(@"
tap mainMenu ToNextBtnPress
tap mainMenu TurnTableBtnPress
tap turntable PlayBtnClcked
wait 15
show
tap turntable WindowCloseBtnClicked
wait 2
tap turntable PlayBtnClcked
wait 15
tap turntable WindowCloseBtnClicked
wait 2
tap turntable PlayBtnClcked
wait 1
tap turntable CloseBtnClicked
wait 1
show", dir);
		Assert.Contains("info [icon_tl01]", run.Output);
		Assert.Equal(0, run.Int("turntable_free_played"));
		Assert.Equal(2, run.Int("BuriedPoint_TurntableTimes"));
		Assert.True(run.Int("currPower_dx") >= 7);
		Assert.Contains("advertisement is faild", run.Errors);
		Assert.InRange(run.Int("closeTurnTableFixedNum"), 1, 299);		// the cooldown runs on
		Assert.Equal(1, Count(run.Output, "\nturntable\n"));			// closed at the end
	}

	[Fact] // the achievement pop-up over the wheel is closed, so the wheel closes unspun
	public void WheelClosesWithoutASpin()
	{
		var run = PlayerRun.Run("tap mainMenu ToNextBtnPress\ntap mainMenu TurnTableBtnPress\nshow\ntap turntable CloseBtnClicked\nwait 1\nshow", PlayerRun.Save(null));
		Assert.Equal(1, Count(run.Output, "\nturntable\n"));
	}

	// ---- ores and chests ----

	[Fact]
	public void OneGemOreAndOneChestAreCollectedAndStayTakenThisHour()
	{
		PlayerRun.ClearOfTheHourTurn();
		// the last refresh, this hour, showed ore set 3: gems 8 and 10, chests of 1 lajiao and 2 mogu nutrient
		string dir = PlayerRun.Save(() => {
			PlayerPrefs.SetInt("hasPassedBigLvNums_dx", 2);
			GameDate.SetLastUpdateKuangTime();
			OreDate.SetLastStoreOreUpdateArrIndex(3);
		});
		var run = PlayerRun.Run(@"
tap mainMenu ToNextBtnPress
tap oreOrTreasurePfb(Clone)#3 OpenOreOrTBtnPress
tap oreAndTreasureMenuObj SureToOpenTreasureBtnPress
show
tap oreAndTreasureMenuObj closeLessMenuBtnPress
tap oreAndTreasureMenuObj CloseToOpenTreasureBtnPress
tap oreOrTreasurePfb(Clone)#1 OpenOreOrTBtnPress
show
tap oreAndTreasureMenuObj CloseOneValueBtnPress
# the first ore is gone: the chest is now the second
tap oreOrTreasurePfb(Clone)#2 OpenOreOrTBtnPress
tap oreAndTreasureMenuObj SureToOpenTreasureBtnPress
tap oreAndTreasureMenuObj CloseOneValueBtnPress", dir);
		string[] shows = run.Output.Split("> show");
		Assert.Contains("lessMoneyForTMenuObj", shows[1]);					// 0 gems: the chest stays shut
		Assert.Contains("numSptsArr [num8]", shows[2]);						// the gem ore gave 8
		Assert.Equal(8 - OreDate.treasureOpenPrice, run.Int("totalGemNum_dx"));
		Assert.Equal(1, run.Int("AllYF"));
		Assert.Equal(1, run.Int("hasTakenUpdateOre1Sign_dx"));
		Assert.Equal(1, run.Int("hasTakenUpdateOre3Sign_dx"));

		var again = PlayerRun.Run("show", dir);
		Assert.Equal(2, Count(again.Output, "oreOrTreasurePfb(Clone)"));
	}

	[Fact]
	public void AChestOfANutrientBagShowsItsDrawInTheMachineThatHoldsTheMapUntilItLeaves()
	{
		PlayerRun.ClearOfTheHourTurn();
		// ore set 4: a chest of a small nutrient bag first
		string dir = PlayerRun.Save(() => {
			PlayerPrefs.SetInt("hasPassedBigLvNums_dx", 2);
			GameDate.SetLastUpdateKuangTime();
			OreDate.SetLastStoreOreUpdateArrIndex(4);
			GameDate.SetTotalGemNum(OreDate.treasureOpenPrice);
		});
		var run = PlayerRun.Run(@"
tap mainMenu ToNextBtnPress
tap oreOrTreasurePfb(Clone)#1 OpenOreOrTBtnPress
tap oreAndTreasureMenuObj SureToOpenTreasureBtnPress
tap oreAndTreasureMenuObj CloseOneValueBtnPress
wait 2
show
tap mainMenu ShopBtnPress
tap machineObj RightDownBtnPress
tap machineObj CloseBtnPress
wait 3
tap mainMenu ShopBtnPress
show
wait 2
tap mainMenu ShopBtnPress
show", dir);
		string[] shows = run.Output.Split("> show");
		Assert.Equal(GameDate.pcYfNums_smallBagYangFen, run.Int("AllYF"));
		Assert.Equal(GameDate.pcYfNums_smallBagYangFen, Count(shows[1], "yfSptArr [UI_Nutrient_0]"));	// the machine shows the draw
		Assert.DoesNotContain("shopSceneObj_android", shows[1]);	// the map waits while it shows
		Assert.DoesNotContain("shopSceneObj_android", shows[2]);	// a close tap after the reward tap changes nothing
		Assert.Contains("shopSceneObj_android", shows[3]);			// and answers once it has left
	}

	[Fact]
	public void ANewSetOfOresGrowsWhenTheRefreshTimeHasPassed()
	{
		PlayerRun.ClearOfTheHourTurn();
		DateTime last = DateTime.Now.AddDays(-3);
		string dir = PlayerRun.Save(() => {
			PlayerPrefs.SetInt("hasPassedBigLvNums_dx", 2);
			PlayerPrefs.SetInt("lastUpdateKuangYear_dx", last.Year);
			PlayerPrefs.SetInt("lastUpdateKuangMonth_dx", last.Month);
			PlayerPrefs.SetInt("lastUpdateKuangDay_dx", last.Day);
			PlayerPrefs.SetInt("lastUpdateKuangHour_dx", last.Hour);
			OreDate.SetLastStoreOreUpdateArrIndex(3);
			OreDate.SetHasTakenUpdateOre1Sign(true);
		});
		var run = PlayerRun.Run("show", dir);
		Assert.Equal(DateTime.Now.Day, run.Int("lastUpdateKuangDay_dx"));
		Assert.Equal(4, Count(run.Output, "oreOrTreasurePfb(Clone)"));
		Assert.Equal(0, run.Int("hasTakenUpdateOre1Sign_dx"));
		Assert.Contains(run.Int("lastStoreOreUpdateArrIndex_dx"), new[] { 0, 2, 3 });		// the sets for 2 levels passed
	}

	[Fact] // a fresh save grows its first set; an hour later, before the next refresh, the same set shows again
	public void OresShowOnAFreshSave_AndTheLastSetShowsUntilTheNextRefresh()
	{
		PlayerRun.ClearOfTheHourTurn();
		var fresh = PlayerRun.Run("show", PlayerRun.Save(() => PlayerPrefs.SetInt("hasPassedBigLvNums_dx", 2)));
		Assert.Equal(4, Count(fresh.Output, "oreOrTreasurePfb(Clone)"));

		DateTime last = DateTime.Now.AddHours(-1);		// the refresh time is 2 to 4 hours
		var later = PlayerRun.Run("show", PlayerRun.Save(() => {
			PlayerPrefs.SetInt("hasPassedBigLvNums_dx", 2);
			PlayerPrefs.SetInt("lastUpdateKuangYear_dx", last.Year);
			PlayerPrefs.SetInt("lastUpdateKuangMonth_dx", last.Month);
			PlayerPrefs.SetInt("lastUpdateKuangDay_dx", last.Day);
			PlayerPrefs.SetInt("lastUpdateKuangHour_dx", last.Hour);
			OreDate.SetLastStoreOreUpdateArrIndex(3);
		}));
		Assert.Equal(4, Count(later.Output, "oreOrTreasurePfb(Clone)"));
		Assert.Equal(last.Hour, later.Int("lastUpdateKuangHour_dx"));		// the refresh is still measured from then
	}

	// ---- the daily chests ----

	[Fact]
	public void DailyChestOpensFreeTwiceThenForGemsThenAsksForTheShop()
	{
		string dir = PlayerRun.Save(() => GameDate.SetTotalGemNum(5));
		var run = PlayerRun.Run(@"
tap mainMenu ToNextBtnPress
tap mainMenu mjBoxBtnPress
tap DailyTreasureBox(Clone) TreasureBoxClicked0
show
tap DailyTreasureBox(Clone) WindowCloseBtnClicked
tap DailyTreasureBox(Clone) TreasureBoxClicked0
tap DailyTreasureBox(Clone) WindowCloseBtnClicked
tap DailyTreasureBox(Clone) TreasureBoxClicked0
tap DailyTreasureBox(Clone) WindowCloseBtnClicked
tap DailyTreasureBox(Clone) TreasureBoxClicked1
tap DailyTreasureBox(Clone) WindowCloseBtnClicked
tap DailyTreasureBox(Clone) TreasureBoxClicked0
show", dir);
		string[] shows = run.Output.Split("> show");
		Assert.Contains("set_normal", shows[1]);						// the prize window
		Assert.Contains("shopWindow", shows[2]);						// 0 gems for the 4th opening
		Assert.Equal(3, run.Int("dailytreasure_open_time"));			// the locked next chest opened nothing
		Assert.Equal(0, run.Int("totalGemNum_dx"));
	}

	[Theory]
	[InlineData(0, 8)]		// the same day: the openings made stay made
	[InlineData(-1, 0)]		// a new day: all four chests start again
	public void DailyChestsStartAgainOnANewDay(int loggedDaysAgo, int openingsMade)
	{
		PlayerRun.ClearOfTheHourTurn();
		string dir = PlayerRun.Save(() => {
			PlayerPrefs.SetInt("dailytreasure_open_time", 8);
			PlayerPrefs.SetInt("dailytreasure_logged_year", DateTime.Now.Year);
			PlayerPrefs.SetInt("dailytreasure_logged_day", DateTime.Now.DayOfYear + 1 + loggedDaysAgo);		// the day as DailyTreasureBox counts it
		});
		var run = PlayerRun.Run("tap mainMenu ToNextBtnPress\ntap mainMenu mjBoxBtnPress\nshow", dir);
		Assert.Equal(openingsMade, run.Int("dailytreasure_open_time"));
		Assert.Contains(openingsMade == 0 ? "BOX_1 [ui_box01]" : "BOX_1 [ui_box02]", run.Output);
	}

	// ---- the nine-box key game (opened by the win board, once a level) ----

	[Fact]
	public void NineBoxOpensOneBoxAKeyRefusesWithoutAKeyAndShowsOnceALevel()
	{
		EngineHost.Reset();
		string dir = PlayerRun.NewDataFolder();
		Program.Start(dir, "mainMenu");
		int closed = 0;
		NineBox.StartNineBox(7, () => closed++);
		Program.Frames(3);
		var screen = new StringWriter();
		foreach (string line in new[] { "tap 9BoxScreen(Clone) WindowCloseBtnClicked", "wait 1",
			"tap 9BoxScreen(Clone) BocClicked00", "tap 9BoxScreen(Clone) BocClicked00", "tap 9BoxScreen(Clone) BocClicked04",
			"tap 9BoxScreen(Clone) BocClicked08", "tap 9BoxScreen(Clone) BocClicked05", "tap 9BoxScreen(Clone) buyThreeKey", "wait 1", "show" })
			Program.Run(line, screen);
		string shown = screen.ToString();
		Assert.Equal(3, Count(shown, "      content"));			// three boxes show their prize
		Assert.Contains("buyKeyWindow", shown);					// the fourth asks for keys
		Assert.Equal(0, PlayerPrefs.GetInt("9box_key"));		// and paying for keys is not answered paid
		Assert.Empty(EngineHost.Errors);

		Program.Run("tap 9BoxScreen(Clone) CloseBtnClicked", screen);
		Program.Run("wait 2", screen);
		Assert.Equal(1, closed);
		NineBox.StartNineBox(7, () => closed++);				// the same level again: no screen
		Program.Frames(3);
		Assert.Equal(2, closed);
		Assert.Null(Program.Find("9BoxScreen(Clone)"));
	}

	// ---- the bonus bag of a level (boxes and cells drop into it by Add) ----

	[Fact]
	public void TheBonusBagCountsWhatDropsInAndShowsItByKind()
	{
		EngineHost.Reset();
		Program.Start(PlayerRun.NewDataFolder(), "main");
		foreach (var id in new[] { PropBaseDataClass.PropID.FanqieYF, PropBaseDataClass.PropID.TudouYF, PropBaseDataClass.PropID.bombSP, PropBaseDataClass.PropID.fakeCoin })
			JInnangManage.Instance.Add(id);
		Program.Run("tap jinnang JinnangButtonPress", TextWriter.Null);
		string shown = Program.Show();
		Assert.Contains("_num [play_num_64]", shown);						// the badge counts all four
		Assert.Contains("piece01 [UI_Nutrient_0]", shown);					// nutrients of all kinds share a slot
		Assert.Contains("piece01_num01 [num_n04_n2]", shown);
		Assert.Contains("piece02 [UI_Fragment_n06]", shown);
		Assert.Contains("piece03 [FakeCoin01]", shown);
		Assert.Equal(2, JInnangManage.Instance.GetTotalYF());
	}

	// ---- the debug aids (editor-only: the phone's level has no DebugManage) ----

	/// <summary>Level 1 as the phone builds it, or with DebugManage and the debug panel put in its scene as in the editor.</summary>
	static string Level(bool withDebug)
	{
		EngineHost.Reset();
		Program.Start(PlayerRun.NewDataFolder(), "platformTest");
		GameDate.SetCurrentSceneIndex(GameDate.SceneName.Launch);
		Action level = EngineHost.Scenes["main"];
		if (withDebug)
			EngineHost.Scenes["main"] = () => {
				level();
				DebugManage d = new GameObject("DebugManage").AddComponent<DebugManage>();
				d.stepNum = 7;
				d.toolNum = 3;
				new GameObject("UIDebugInf").AddComponent<UIDebugInf>();
			};
		EngineHost.LoadScene("main");
		Program.Frames(10);
		Program.Run("tap UIDebugInf ButtonPress02", TextWriter.Null);
		return FailureManage.Instance.GetStepNum() + "\n" + Program.Show();
	}

	[Fact]
	public void DebugValuesApplyOnlyWhenDebugManageIsInTheLevel()
	{
		Assert.StartsWith("15\n", Level(false));					// level 1's own steps

		string editor = Level(true);
		Assert.StartsWith("7\n", editor);
		Assert.Contains("num04 [play_num_63]", editor);				// the debug tool count
		Assert.DoesNotContain("level = ", editor);					// the debug panel stays off on the phone
	}
}
