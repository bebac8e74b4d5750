using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Plant skills, played in-process in a level. A skill flag lands where the
/// lessons land one ((5,3), or (4,2) and (4,4)) and fires when its piece is linked or blasted; the
/// hero's bar fills to its level's total. Level 1's rows 5 to 7 are fixed:
/// fan tud luo fan tud luo fan / tud luo fan tud luo fan tud / luo fan tud luo fan tud luo.
/// </summary>
public class SkillTests
{
	/// <summary>A level with the lessons off and the plant at the given level (and in play as the hero).</summary>
	static void Level(LevelMapType plant, int lv, int level = 1, bool hero = false)
	{
		EngineHost.Reset();
		Program.Start(PlayerRun.NewDataFolder(), "platformTest");
		PlayerPrefs.SetString("OpenTeach", "true");
		GameDate.SetOnePcLv((int)plant, lv);
		if (hero) GameDate.SetUsePcTypeInGame((int)plant);
		GameDate.SetNextWaitToPassLevelIndex(level);
		GameDate.SetCurrentSceneIndex(GameDate.SceneName.Launch);
		LinkSkillFlagManage.forTeachLink5 = LinkSkillFlagManage.forTeachLink8 = false;
		EngineHost.LoadScene("main");
		Program.Frames(150);
	}

	/// <summary>Flags of these plants float up and land as the lessons land them: one on (5,3), two on (4,2) and (4,4).</summary>
	static LinkSkillFlag Land(params LevelMapType[] plants)
	{
		LinkSkillFlagManage.forTeachLink5 = plants.Length == 1;
		LinkSkillFlagManage.forTeachLink8 = plants.Length == 2;
		foreach (LevelMapType p in plants) LinkSkillFlagManage.Instance.CreateFloattingFlag(p, Vector3.zero);
		LinkSkillFlagManage.Instance.MoveFlagsToFloatPos();
		Program.Frames(90);
		return LinkSkillFlagManage.Instance.GetDoneFlag(plants.Length == 1 ? new Vector2(5, 3) : new Vector2(4, 4));
	}

	/// <summary>Runs frames until done (at most 300) and gives every cell left empty at a frame's end, "row,col" in board order.</summary>
	static string Cleared(Func<bool> done)
	{
		var cells = new SortedSet<string>(StringComparer.Ordinal);
		for (int n = 0; !done() && n < 300; n++)
		{
			Program.Frames(1);
			for (int r = 0; r < SpriteManage.Instance.rowNum; r++)
				for (int c = 0; c < SpriteManage.Instance.colNum; c++)
					if (SpriteManage.Instance.appearBuffer.IsHave(r, c) == null) cells.Add(r + "," + c);
		}
		Assert.Empty(EngineHost.Errors);
		return string.Join(" ", cells);
	}

	// Linked with two tomatoes, (7,1) and (6,2), a flag on (5,3) clears its plant's shape: a row or a column
	// of 2, 3 or 5 each side, an X of 1, 2 or 3, a cross or a square, by the plant's level (1-4, 5-9, 10).
	[Theory]
	[InlineData(LevelMapType.Fanqie, 1, "5,1 5,2 5,3 5,4 5,5 6,2 7,1")]
	[InlineData(LevelMapType.Wandou, 10, "5,0 5,1 5,2 5,3 5,4 5,5 5,6 6,2 7,1")]
	[InlineData(LevelMapType.Yangcong, 5, "2,3 3,3 4,3 5,3 6,2 6,3 7,1 7,3")]
	[InlineData(LevelMapType.Qiezi, 1, "3,3 4,3 5,3 6,2 6,3 7,1 7,3")]
	[InlineData(LevelMapType.Luobo, 10, "2,0 2,6 3,1 3,5 4,2 4,4 5,3 6,2 6,4 7,1 7,5")]
	[InlineData(LevelMapType.Mogu, 5, "3,1 3,5 4,2 4,4 5,3 6,2 6,4 7,1 7,5")]
	[InlineData(LevelMapType.Lajiao, 1, "4,3 5,2 5,3 5,4 6,2 6,3 7,1")]
	[InlineData(LevelMapType.Tudou, 10, "4,2 4,3 4,4 5,2 5,3 5,4 6,2 6,3 6,4 7,1")]
	public void LinkedFlag_ClearsItsPlantsShapeSizedByThePlantsLevel(LevelMapType plant, int lv, string cleared)
	{
		Level(plant, lv);
		LinkSkillFlag flag = Land(plant);
		Program.Run("drag sprite_71 sprite_62 sprite_53", TextWriter.Null);
		Assert.Equal(cleared, Cleared(() => flag.LastAttachTarget == null));
	}

	[Fact]
	public void FlagRidesTheLinkToItsLastPieceAndFiresThere()
	{
		Level(LevelMapType.Tudou, 1);
		LinkSkillFlag flag = Land(LevelMapType.Tudou);
		Program.Run("drag sprite_53 sprite_62 sprite_71", TextWriter.Null);
		Assert.Equal("5,3 6,1 6,2 7,0 7,1 7,2", Cleared(() => flag.LastAttachTarget == null));	// a cross on (7,1)
	}

	[Fact]
	public void BlastedFlagFires_AndItsSkillFiresTheFlagsItReachesAndBreaksStones()
	{
		Level(LevelMapType.Yangcong, 5, 6);												// level 6: stones on row 7's even columns
		LinkSkillFlag second = Land(LevelMapType.Fanqie, LevelMapType.Yangcong);
		SpriteManage.Instance.RemoveSprite(4, 2, true, VTSprite.KilledType.BySkill);	// a blast on the tomato flag's piece
		Assert.Equal("1,4 2,4 3,4 4,0 4,1 4,2 4,3 4,4 5,4 6,4 7,0 7,2 7,4 7,6", Cleared(() => second.LastAttachTarget == null));
		Assert.Equal(401, SpriteManage.Instance.levelData[7, 2]);
		Assert.NotEqual(401, SpriteManage.Instance.levelData[7, 4]);					// the onion's column broke its stone
	}

	[Theory]
	[InlineData(1, false)]		// grade 1 births a flag at 5 only
	[InlineData(10, true)]		// grade 10 at 4, 7 and 9
	public void LinkOfFourBirthsAFlagOnlyAtAPlantLevelWhoseTriggersHoldFour(int lv, bool births)
	{
		Level(LevelMapType.Fanqie, lv);
		Program.Run("drag sprite_00 sprite_01 sprite_12 sprite_13", TextWriter.Null);
		Program.Frames(150);
		Assert.Equal(births, LinkSkillFlagManage.Instance.CheckUsableDoneFlags());
	}

	[Fact]
	public void HeroBarFillsFromTheHerosPiecesToItsLevelsTotal_ThenSendsAFlagAndFreesTheHeroForOneDrag()
	{
		Level(LevelMapType.Fanqie, 10, hero: true);
		HeroManage hero = HeroManage.Instance;
		Assert.Equal(210, hero.TotalHeroEnergy);										// table_role, level 10
		for (int i = 0; i < 209; i++) hero.AddGrowBar(LevelMapType.Fanqie);
		hero.AddGrowBar(LevelMapType.Tudou);
		Program.Run("drag HeroDock sprite_33", TextWriter.Null);						// not full: the hero stays put
		int n = 0;
		Assert.Equal("", Cleared(() => ++n > 45));
		Assert.Equal(209, hero.NowHeroEnergy);
		Assert.False(LinkSkillFlagManage.Instance.HasFloattingFalg());

		hero.AddGrowBar(LevelMapType.Fanqie);
		Assert.Equal(0, hero.NowHeroEnergy);
		Assert.True(LinkSkillFlagManage.Instance.HasFloattingFalg());					// a tomato flag floats up
		Program.Run("drag HeroDock sprite_23 sprite_33", TextWriter.Null);			// the hero dropped on (3,3)
		n = 0;
		Assert.Equal("2,2 2,3 2,4 3,2 3,3 3,4 4,2 4,3 4,4", Cleared(() => ++n > 45));
		Program.Run("drag HeroDock sprite_33", TextWriter.Null);						// once only
		n = 0;
		Assert.Equal("", Cleared(() => ++n > 45));
	}

	[Fact]
	public void LevelEndHeroSweepClearsItsColumnAndFiresTheFlagItCrosses()
	{
		Level(LevelMapType.Tudou, 1, hero: true);
		LinkSkillFlag flag = Land(LevelMapType.Fanqie);
		int done = 0;
		HeroManage.Instance.PlayHeroSkillBySteps(() => done++, new List<Vector2> { new Vector2(3, 3) });
		Assert.Contains("0,3 1,3 2,3 3,3 4,3 5,1", Cleared(() => done > 0));
		Assert.Null(flag.LastAttachTarget);
	}
}
