using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The obstacles of a level, each where it first appears, played in-process
/// from a fresh save on a seeded board. Cells are written row*10+col; a link turns its cells into
/// carrots first, so the board's draw does not matter.
/// </summary>
public class ObstacleTests
{
	static void Level(int n)
	{
		EngineHost.Reset();
		Program.Start(PlayerRun.NewDataFolder(), "platformTest");
		PlayerPrefs.SetString("OpenTeach", "true");
		GameDate.SetNextWaitToPassLevelIndex(n);
		GameDate.SetCurrentSceneIndex(GameDate.SceneName.Launch);
		UnityEngine.Random.seed = n;
		EngineHost.LoadScene("main");
		Program.Frames(150);						// the goals board has gone
	}

	static VTSprite At(int rc) { GameObject go = SpriteManage.Instance.appearBuffer.IsHave(rc / 10, rc % 10); return go == null ? null : go.GetComponent<VTSprite>(); }
	static VTSprite.VTState State(int rc) { return At(rc).CurrentState; }
	static int Steps() { return FailureManage.Instance.GetStepNum(); }
	static void Wait(int s) { Program.Run("wait " + s, TextWriter.Null); }

	static int Goal(Target t)
	{
		return (int)typeof(Target).GetField("deletNum", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(t);
	}

	static void Link(params int[] cells)
	{
		string drag = "drag";
		foreach (int rc in cells)
		{
			At(rc).ChangeType(LevelMapType.Luobo);
			SpriteManage.Instance.levelData[rc / 10, rc % 10] = (int)LevelMapType.Luobo;
			At(rc).name = "link" + rc;
			drag += " link" + rc;
		}
		Program.Run(drag, TextWriter.Null);
		Wait(5);
	}

	[Fact]
	public void Stone_EachClearedNeighbourIsAHit_ItBreaksAtItsHpAndCountsTheGoal()
	{
		Level(15);									// stones of 2 hp at 70 72 74 76
		Link(61, 62, 71);							// 72 is hit by 62 and 71, 70 by 71 alone
		GameObject[,] stones = StoneManage.Instance.stonesMap;
		Assert.False(stones[7, 2].activeSelf);
		Assert.Equal("play_stone01", stones[7, 0].GetComponent<tk2dSprite>().SpriteName);	// the cracked look
		Assert.True(stones[7, 0].activeSelf && stones[7, 4].activeSelf);
		Assert.Equal(3, Goal(TargetManage.Instance.target02));
		Assert.NotNull(At(72));						// the freed cell takes a piece
	}

	[Fact]
	public void Mud_ACellClearedOnItWearsALayer_SilverThenGold()
	{
		Level(8);									// two layers on rows 6 and 7
		Link(63, 64, 65);
		Assert.Equal(new[] { 4, 7 }, new[] { Goal(TargetManage.Instance.target01), Goal(TargetManage.Instance.target02) });
		Link(63, 64, 65);
		Assert.Equal(new[] { 4, 4 }, new[] { Goal(TargetManage.Instance.target01), Goal(TargetManage.Instance.target02) });
		Assert.False(MudManage.Instance.HasMud(6, 4));
		Assert.True(MudManage.Instance.HasMud(7, 4));
	}

	[Fact]
	public void Box_ShowsWhereItsMudGoes_ALinkBesideOpensItIntoTheGoalAndTheBag()
	{
		Level(9);
		Transform box = null;
		foreach (Transform t in BoxManage.Instance.transform) if (t.name.StartsWith("Box_")) box = t;	// laid on a random mud cell
		GridsManage.RowAnCol at = GridsManage.Instance.GetRowAnColByPos(box.transform.position);
		int rc = at.row * 10 + at.col;
		Assert.False(box.gameObject.activeSelf);
		Link(rc, rc - 10, rc - 20);
		Assert.True(box.gameObject.activeSelf);
		Assert.Null(At(rc));						// nothing falls onto the box
		Link(rc - 10, rc - 20, rc - 30);
		Wait(8);
		Assert.True(TargetManage.Instance.target02.isComplete);	// its goal piece
		Assert.True(JInnangManage.Instance.GetTotalYF() > 0);		// and nutrients
		Assert.NotNull(At(rc));
	}

	[Fact]
	public void Ice_AFrozenPieceTakesNoLink_ALinkBesideThawsIt_AllThawedWinsTheLevel()
	{
		Level(10);									// ice at 11 15 42 44, the only goal
		Link(42, 43, 53);
		Assert.Equal(20, Steps());
		Link(43, 53, 54);
		Assert.Equal(VTSprite.VTState.Normal, State(42));
		Assert.Equal(VTSprite.VTState.Normal, State(44));
		Assert.Equal(VTSprite.VTState.Freezing, State(11));
		Assert.Equal(2, Goal(TargetManage.Instance.target01));
		Link(12, 13, 14);
		Wait(15);
		Assert.True(TargetManage.Instance.isSuccess);
		Assert.NotNull(Program.Find("WinBoard(Clone)"));
	}

	[Fact]
	public void Rope_BlocksALinkAcrossUntilItsHitsCutIt_EverySideGoes()
	{
		Level(29);									// 2 hits right of 23; 3 hits right of and below 52
		Link(23, 24, 25);
		Assert.Equal(25, Steps());
		Link(24, 25, 26);
		Assert.Equal("play_rope05", RopeManage.Instance.RopesMap[2, 3].GetComponent<tk2dSprite>().SpriteName);
		Assert.False(RopeManage.Instance.IsConect(2, 4, 2, 3));
		Link(24, 25, 26);
		Assert.True(RopeManage.Instance.IsConect(2, 4, 2, 3));
		Link(52, 43, 53);							// its own two sides and 53's left
		Assert.Null(Program.Find("rope_52"));
		Assert.NotNull(Program.Find("rope_54"));
	}

	[Fact]
	public void Gas_EveryThirdLineTheVentsGasAPieceEach_ALinkBesideClearsIt()
	{
		Level(40);									// vents at 61 and 65
		for (int i = 0; i < 3; i++) Link(00, 01, 02);
		Wait(5);
		var gassed = System.Array.FindAll(SpriteManage.Instance.GetComponentsInChildren<VTSprite>(), s => s.CurrentState == VTSprite.VTState.Gasing);
		Assert.Equal(2, gassed.Length);
		int g = gassed[0].Row * 10 + gassed[0].Col;
		Assert.False(At(g).isCanLined());
		System.Func<int, bool> plain = rc => rc >= 0 && rc < 80 && rc % 10 < 7 && At(rc) != null && State(rc) == VTSprite.VTState.Normal;
		foreach (int a in new[] { g - 10, g + 10, g - 1, g + 1 })
			foreach (int d in new[] { 1, -1, 10, -10 })
				if (State(g) != VTSprite.VTState.Normal && plain(a) && plain(a + d) && plain(a + 2 * d)) Link(a, a + d, a + 2 * d);	// a line from beside it
		Assert.Equal(VTSprite.VTState.Normal, State(g));
	}

	[Fact]
	public void BlueMonster_ALinkBesideKillsOne_AMoveThatKillsNoneSpreadsOne()
	{
		Level(33);									// monsters at 21 25 53, three to kill
		Link(23, 24, 33);
		Assert.NotEqual(VTSprite.VTState.XiaoLanGuai, State(25));
		Assert.Equal(2, Goal(TargetManage.Instance.target02));
		Link(70, 71, 72);
		Assert.Equal(VTSprite.VTState.XiaoLanGuai, State(70));	// the first plain piece from the bottom
		Assert.Equal(3, Goal(TargetManage.Instance.target02));
	}

	[Fact]
	public void Night_TheBoardWaitsWhileTheTorchWalksItsPath()
	{
		Level(13);
		Link(63, 64, 65);
		Assert.Equal(20, Steps());
		Wait(5);
		Link(63, 64, 65);
		Assert.Equal(19, Steps());
	}

	[Fact]
	public void Barrier_ItsCellsHoldNoPieceAndTakeNoneFromAbove()
	{
		Level(23);									// barriers at 70 72 74 76
		Link(60, 61, 71);
		Assert.Equal(19, Steps());
		Assert.Null(At(70));
		Assert.NotNull(At(60));
		Assert.NotNull(Program.Find("Barrier_7_0"));
	}

	[Fact]
	public void Steps_TheLinkThatUsesTheLastStepEndsTheLevelLost()
	{
		Level(6);
		FailureManage.Instance.AddStep(1 - Steps());
		Link(30, 31, 32);
		Wait(3);
		Assert.Equal(0, Steps());
		Assert.NotNull(Program.Find("LoseBoard(Clone)"));
	}

	[Fact]
	public void NoGroupOfThree_TheBoardIsShuffledUntilThereIsOne()
	{
		Level(1);
		LevelMapType[] kinds = { LevelMapType.Fanqie, LevelMapType.Tudou, LevelMapType.Luobo, LevelMapType.Yangcong, LevelMapType.Mogu };
		int[,] data = SpriteManage.Instance.levelData;
		for (int r = 0; r < GridsManage.rowNum; r++)
			for (int c = 0; c < GridsManage.colNum; c++)
			{
				LevelMapType kind = kinds[(r + 2 * c) % 5];		// no two neighbours alike
				At(r * 10 + c).ChangeType(kind);
				data[r, c] = (int)kind;
			}
		Assert.True(SpriteManage.Instance.appearBuffer.ResetMapForNoThree(data));	// else the level is lost
		for (int r = 0; r < GridsManage.rowNum; r++)
			for (int c = 0; c < GridsManage.colNum; c++)
				Assert.Equal((int)At(r * 10 + c).Type, data[r, c]);
	}
}
