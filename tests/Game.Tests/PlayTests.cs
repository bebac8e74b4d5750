using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Playing a level: links on the board and the tools, in a run started in
/// the level. Level 1's top rows are fixed: fan fan tud tud luo luo fan / tud luo fan fan tud tud luo;
/// it has 15 steps and a goal of 8 tomatoes.
/// </summary>
public class PlayTests
{
	/// <summary>A saved game with the lessons off, then the given values.</summary>
	static string Save(Action set = null)
	{
		return PlayerRun.Save(() => { PlayerPrefs.SetString("OpenTeach", "true"); set?.Invoke(); }, false);
	}

	static PlayerRun Play(string script, string save = null)
	{
		return PlayerRun.Run("wait 5\n" + script + "\nshow", save ?? Save(), "main");
	}

	/// <summary>The vegetable a cell shows.</summary>
	static string Piece(PlayerRun run, string cell)
	{
		return Regex.Match(run.Output, cell + @"\n\s+spineAnimation\n\s+(\w+)").Groups[1].Value;
	}

	/// <summary>The two digits the step dock shows.</summary>
	static string StepsLeft(PlayerRun run)
	{
		Match m = Regex.Match(run.Output, @"stepDock\n\s+trailPos\n\s+num1 \[num01_n(\d)\]\n\s+num2 \[num01_n(\d)\]");
		return m.Groups[1].Value + m.Groups[2].Value;
	}

	[Fact]
	public void LinkOfThreeClears_ScoresEachPieceAndTakesAStepAndCountsTheGoal()
	{
		var run = Play("drag sprite_00 sprite_01 sprite_12\nwait 3");
		Assert.Equal("14", StepsLeft(run));
		Assert.Matches(@"DspNum003\n\s+num01 \[2\]\n\s+num02 \[0\]", run.Output);	// 20 a tomato, one number each
		Assert.Matches(@"spriteObj \[target_fanqie\]\n\s+numArr \[5\]", run.Output);
		Assert.Empty(EngineErrors(run));
	}

	[Fact]
	public void LinkOfTwoOrOfMixedKinds_ClearsNothing()
	{
		var run = Play("drag sprite_00 sprite_01\nwait 2\ndrag sprite_00 sprite_01 sprite_02\nwait 3");
		Assert.Equal("15", StepsLeft(run));
		Assert.DoesNotContain("DspNum0", run.Output);
		Assert.Matches(@"spriteObj \[target_fanqie\]\n\s+numArr \[8\]", run.Output);
		Assert.Equal("fanqie", Piece(run, "sprite_01"));
		Assert.Equal("tudou", Piece(run, "sprite_02"));
	}

	[Fact]
	public void LinkOfFiveOfAPlant_BirthsItsSkillFlagThatLandsOnAPiece()
	{
		var run = Play("drag sprite_00 sprite_01 sprite_12 sprite_13 sprite_23\nwait 10");
		Assert.Matches(@"sprite_\d\d\n\s+spineAnimation\n\s+skillBomb\n\s+linkSkillFlag\d+", run.Output);
	}

	[Fact]
	public void ToolWithNoneLeft_IsBoughtWithGemsOrRefusedWhenShort()
	{
		var poor = Play("tap bombButton\ntap buyButton\nwait 1", Save(() => GameDate.SetTotalGemNum(10)));
		Assert.Contains("buySpecialBagMenuPfb", poor.Output);							// the bag offer instead
		Assert.Equal(10, poor.Int("totalGemNum_dx"));
		Assert.Contains("402,0", poor.String("BATTLEPROP"));

		var rich = Play("tap bombButton\ntap buyButton\nwait 1", Save(() => GameDate.SetTotalGemNum(100)));
		Assert.Equal(85, rich.Int("totalGemNum_dx"));									// a bomb is 15 gems
		Assert.Contains("402,1", rich.String("BATTLEPROP"));
		Assert.Matches(@"bombButton\n(\s+\w+\n)*?\s+num04 \[play_num_61\]", rich.Output);
	}

	[Fact]
	public void Tools_AddAStepSwapTwoPiecesAndPutABombOnTheBoard()
	{
		var run = Play("tap addStepButton\nwait 1\ntap exchangeButton\ntap sprite_00\ntap sprite_02\nwait 3\nshow\ntap bombButton\nwait 2",
			Save(() => PlayerPrefs.SetString("BATTLEPROP", "401,1|402,1|403,1|404,1|405,1")));
		Assert.Equal("16", StepsLeft(run));
		// the swap, read before the bomb lands on a random piece (maybe one of these two)
		string swapped = run.Output.Substring(0, run.Output.IndexOf("> tap bombButton"));
		Assert.Matches(@"sprite_00\n\s+spineAnimation\n\s+tudou", swapped);
		Assert.Matches(@"sprite_02\n\s+spineAnimation\n\s+fanqie", swapped);
		Assert.Matches(@"sprite_\d\d\n\s+spineAnimation\n\s+bomb\(Clone\)", run.Output);
		Assert.Equal("401,1|402,0|403,0|404,0|405,1", run.String("BATTLEPROP"));
	}

	[Fact] // level 6's lesson gives the first bomb free, and it is dragged onto the board
	public void BombLesson_TheFreeBombIsDraggedOntoTheBoard()
	{
		var run = PlayerRun.Run("wait 6\ntap TeachBoardBig ButtonPress\nwait 2\ntap bombButton\nwait 2\ntap bombButton\nwait 2\ntap buyButton\nwait 2\n"
			+ "drag bombButton sprite_33\nwait 3\nshow", PlayerRun.Save(() => GameDate.SetNextWaitToPassLevelIndex(6), false), "main");
		Assert.Contains("好啦，石块被消除了", run.Output);					// the lesson after the bomb
		Assert.Contains("PhoneSdk: event YouXiGongNeng function,12", run.Errors);	// a bomb used in a lesson
	}

	[Fact]
	public void RunStartedInTheLevel_PlaysTheSavedGamesNextLevel()
	{
		var run = Play("", Save(() => GameDate.SetNextWaitToPassLevelIndex(6)));
		Assert.Contains("PhoneSdk: event StartStage level,6", run.Errors);
		Assert.Matches(@"StoneManage\n(\s+.*\n)*?\s+stone_\S+ \[play_stone01\]", run.Output);	// level 6's stones
		Assert.Equal("20", StepsLeft(run));
	}

	[Fact] // a piece's clip keeps looping while the piece waits on the board
	public void APiecesClipLoopsOnTheBoard()
	{
		EngineHost.Reset();
		Program.Start(Save(), "main");
		Program.Run("wait 5", System.IO.TextWriter.Null);
		Assert.True(Program.Find("sprite_00").GetComponentInChildren<SkeletonAnimation>().state.GetCurrent(0).Loop);
	}

	static string[] EngineErrors(PlayerRun run)
	{
		return Array.FindAll(run.Errors.Split('\n'), l => l.StartsWith("Error:"));
	}
}
