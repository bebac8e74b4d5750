using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on (GameDate) and building a level from its tables,
/// called in-process the way the menus and the level call them.
/// </summary>
public class RulesTests
{
	/// <summary>A fresh engine and save; the tables loaded by the service object, the bag seeded, as mainMenu does.</summary>
	static void Fresh()
	{
		EngineHost.Reset();
		EngineHost.DataFolder = Path.Combine(Path.GetTempPath(), "rules_" + Guid.NewGuid().ToString("N"));
		new GameObject("Control1stMainMenu").AddComponent<TLoacleFileMananger>();
		BagControls.InitBagPropDataForPlayerPrefas();
	}

	/// <summary>The stored recover time (GameDate's key, local ticks) set seconds back, instead of waiting.</summary>
	static void RecoverTimeSecondsAgo(int seconds)
	{
		PlayerPrefs.SetString("lastRecoverPowerTime_dx", DateTime.Now.AddSeconds(-seconds).Ticks.ToString());
	}

	// ---- GameDate ----

	[Fact]
	public void PowerComesBackOnePointAPeriodUpToTheTotal()
	{
		Fresh();
		int period = GameDate.eachPowerRecoverTime;
		GameDate.SetCurrPower(2);
		RecoverTimeSecondsAgo(2 * period + 100);
		GameDate.UpdateCurrPower();							// addPowerBtn, once a second
		Assert.Equal(4, GameDate.GetCurrPower());
		Assert.InRange(GameDate.GetTimeForRecoverPower(), period - 102, period - 100);

		RecoverTimeSecondsAgo(100 * period);
		GameDate.UpdateCurrPower();
		Assert.Equal(GameDate.GetTotalPower(), GameDate.GetCurrPower());

		GameDate.SetCurrPower(GameDate.MaxPower + 3);		// bought above the total: nothing more comes back
		RecoverTimeSecondsAgo(100 * period);
		GameDate.UpdateCurrPower();
		Assert.Equal(GameDate.MaxPower + 3, GameDate.GetCurrPower());
	}

	[Theory]
	[InlineData(5, 1)]			// a map level costs a point
	[InlineData(10005, 0)]		// a try-play level is free
	[InlineData(-1, 0)]			// so is the activity level
	public void StartingALevelCostsItsPower(int lvNo, int cost)
	{
		Fresh();
		GameDate.bigLevelIndex = lvNo;
		int full = GameDate.GetCurrPower();
		// SpriteManage at the first link
		GameDate.SetCurrPower(GameDate.GetCurrPower() - GameDate.GetSubPowerNumInGameByThePlayingBigLvNo());
		GameDate.SetStoreWholeTimeForLastRecoverPowerInGameReadyScene();
		Assert.Equal(full - cost, GameDate.GetCurrPower());
		Assert.Equal(GameDate.eachPowerRecoverTime, GameDate.GetTimeForRecoverPower());
	}

	[Fact]
	public void UpgradingAPlantCostsNutrientsByItsLevelUpToTheTop()
	{
		Fresh();
		int fanqie = GameDate.GetOnePcType(LevelMapType.Fanqie);
		GameDate.SetOnePcLv(fanqie, 3);
		GameDate.UpdateOneYangFenTotalNums(VTYangFenType.FanqieYF, 160);
		int need = GameDate.GetOnePcUpToNextLvNeedYangFen(LevelMapType.Fanqie);
		Assert.Equal(150, need);
		// pcUpgradeMenu_new.UpgradePcLv
		GameDate.SetOnePcLv(fanqie, 4);
		GameDate.UpdateOnePcCurrYangFen(LevelMapType.Fanqie, -need);
		Assert.Equal(10, GameDate.GetOnePcCurrYangFen(LevelMapType.Fanqie));
		Assert.Equal(190, GameDate.GetNeedGemNumForLessPcYfToUpgradePc(LevelMapType.Fanqie, 10, GameDate.GetOnePcUpToNextLvNeedYangFen(LevelMapType.Fanqie)));
		GameDate.bigLevelIndex = 1;													// the menu shows what a piece scores in play
		Assert.Equal(LevelMapData.Instance.CreateScoreByLine(0, LevelMapType.Fanqie), GameDate.GetPcCleanScoreNum(fanqie, 4));

		GameDate.SetOnePcLv(fanqie, GameDate.PcMaxLv + 1);
		Assert.Equal(GameDate.PcMaxLv, GameDate.GetOnePcLv(fanqie));
		GameDate.UpdateOneYangFenTotalNums(VTYangFenType.FanqieYF, 5000);
		Assert.False(GameDate.HasAnyYfEnoughToUpgradePc());
	}

	[Fact]
	public void AnAchievementCountsUpAndIsShownOnceWhenReached()
	{
		Fresh();
		int id = GameDate.GetOneAchiIdByEnumName(GameDate.AchievementIdName.FanQie100);
		GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.FanQie100, 60);	// WinBoard / LoseBoard
		Assert.False(GameDate.CheckIsShowAchievementCompleteMenu(id));
		GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.FanQie100, 60);
		Assert.Equal(120, GameDate.GetOneAchiCurrNum(id));
		Assert.True(GameDate.CheckIsShowAchievementCompleteMenu(id));
		GameDate.SetOneAchiCompleteSign(id);										// achiCheckObj shows it
		Assert.False(GameDate.CheckIsShowAchievementCompleteMenu(id));

		// "complete level 20" follows the highest map level won: not a replay, not a try-play level
		int lv20 = GameDate.GetOneAchiIdByEnumName(GameDate.AchievementIdName.CompleteLv20);
		GameDate.SetOneAchiCurrNum(GameDate.AchievementIdName.CompleteLv20, 15);
		GameDate.SetOneAchiCurrNum(GameDate.AchievementIdName.CompleteLv20, 3);
		GameDate.SetOneAchiCurrNum(GameDate.AchievementIdName.CompleteLv20, 10005);
		Assert.Equal(15, GameDate.GetOneAchiCurrNum(lv20));

		// "win with 3 lines or fewer" counts only a won level
		int lineId = GameDate.GetOneAchiIdByEnumName(GameDate.AchievementIdName.CompleteLvWithLessLine3);
		GameDate.SetCurrGameResultForAchiCheck(false);
		GameDate.SetOneAchiCurrNum(GameDate.AchievementIdName.CompleteLvWithLessLine3, 2);
		Assert.False(GameDate.CheckIsShowAchievementCompleteMenu(lineId));
		GameDate.SetCurrGameResultForAchiCheck(true);
		GameDate.SetOneAchiCurrNum(GameDate.AchievementIdName.CompleteLvWithLessLine3, 2);
		Assert.True(GameDate.CheckIsShowAchievementCompleteMenu(lineId));
	}

	[Fact]
	public void SpendingGemsIsRefusedWhenShort()
	{
		Fresh();
		int price = GameDate.GetOnePropPriceInShop(2);			// shopMenu: the bomb pack, from the shop table
		Assert.Equal(15, price);
		BagControls.setBagData(PropBaseDataClass.PropID.gemStone, 29);
		Assert.False(GameDate.CheckIsGemEnoughToPayForJoinActive01());
		Assert.Equal(29, GameDate.GetTotalGemNum());
		BagControls.setBagData(PropBaseDataClass.PropID.gemStone, 30);
		Assert.True(GameDate.CheckIsGemEnoughToPayForJoinActive01());
		Assert.Equal(0, GameDate.GetTotalGemNum());
		GameDate.SetTotalBombNums(999);									// the shop also refuses a pack over the prop's limit
		Assert.True(GameDate.CheckOnePropWillMoreThanMaxNumOrNot(2));
	}

	// ---- tables ----

	[Fact]
	public void ALevelIsBuiltFromItsTables()
	{
		Fresh();
		GameDate.bigLevelIndex = 1;
		LevelMapData data = LevelMapData.Instance;
		int[,] cells = data.CreateSpriteLevelMap(1);									// GridsManage.Awake
		Assert.Equal(new[] { 1, 1, 2, 2, 3, 3, 1 }, Row(cells, 0));
		Assert.Equal(100, cells[3, 0]);												// drawn by the drops
		LevelDropData.StartNewLevel(1);												// SpriteManage.CreateLevelData
		Assert.Contains(LevelDropData.instance.GetRandomVeg(), new[] { 1, 2, 3 });

		GameTargetDate.GetLevelTargets(1);											// gameReadyScene
		Assert.Equal(new[] { 1 }, GameTargetDate.oneSelectLevelTargetIdsArr);
		Assert.Equal(new[] { 8 }, GameTargetDate.oneSelectLevelTargetNumsArr);
		GameTargetDate.GetLevelTargets(8);
		Assert.Equal(new[] { 301, 302 }, GameTargetDate.oneSelectLevelTargetIdsArr);

		LevelEndData end = data.CreateEndByLevel(21);								// FailureManage
		Assert.Equal(LevelEndType.Times, end.type);
		Assert.Equal(90, end.num);
	}

	static int[] Row(int[,] grid, int row)
	{
		int[] r = new int[grid.GetLength(1)];
		for (int j = 0; j < r.Length; j++) r[j] = grid[row, j];
		return r;
	}

	[Fact]
	public void AMissingOrMalformedRowIsRefused()
	{
		Fresh();
		int past = LevelMapData.Instance.GetStageCount() + 1;
		Exception e = Assert.Throws<KeyNotFoundException>(() => LevelMapData.Instance.CreateEndByLevel(past));
		Assert.Contains(past.ToString(), e.Message);
		Assert.Empty(LevelMapData.Instance.GetAdditiveLevelId(past));				// the map asks past the table's end

		string file = Path.Combine(AppContext.BaseDirectory, "Resources", "rules_badDrop.json");
		File.WriteAllText(file, "{\"0\":{\"id\":\"1\",\"types\":\"1|x\",\"weights\":\"50|50\"},\"version\":\"1\"}");
		int drop = (int)ConfigTableName.LevelDrop;
		string shipped = TJsonFilePath.JsonTables[drop];
		try
		{
			TJsonFilePath.JsonTables[drop] = "rules_badDrop";
			Assert.Throws<FormatException>(() => LevelDropData.instance.InitDataByTable(true));
			TJsonFilePath.JsonTables[drop] = "rules_noSuchTable";
			LevelDropData.instance.InitDataByTable(true);							// a missing file is an empty table
			Assert.Throws<KeyNotFoundException>(() => LevelDropData.StartNewLevel(1));
		}
		finally
		{
			TJsonFilePath.JsonTables[drop] = shipped;
			File.Delete(file);
			LevelDropData.instance.InitDataByTable(true);
		}
	}
}
