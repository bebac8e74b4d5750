using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 关卡数据. One row per level of the level table: map levels 1..GetStageCount(), trial levels
/// 10001-19999, additive levels 20001-29999, daily levels from -11 down and the activity level -1.
/// The grid and the obstacles of a level are ids into their own tables (0 means none). Call
/// InitDataByTable before any Create/Get; the drop, ice, mud, rope, gas, target and score tables
/// it looks up must be loaded too.
/// </summary>
public class LevelMapData
{
	/// <summary>
	/// The board is 8 rows by 7 columns.
	/// </summary>
	public const int mapRowNums = 8;
	public const int mapColNums = 7;

	private class LevelRow
	{
		public int id;
		public LevelType levelType;
		public SubLevelType subLevelType;
		public StageType stageType;
		public int gridId;
		public int dropId;
		public LevelEndType endType;
		public int endNum;
		public int targetId;
		/// <summary>
		/// Star scores from gold down to copper, e.g. 3000|2000|1000.
		/// </summary>
		public int[] stars;
		public int maxScore;
		public int mudId;
		public int ropeId;
		public int iceId;
		public int iceProb;
		public int gasId;
		public int[] boxIds;
		public Vector2[] firePath;
		public Vector2[] bluePos;
		public int bg;
		public int[] heros;
		public int rewardId;
		public int[] additiveIds;
	}

	/// <summary>
	/// A treasure box of the box table. prob holds, per reward in the order fanqie, tudou, luobo,
	/// yangcong, mogu, wandou, qiezi, lajiao, radar, bomb, exchange, addStep, torch, its weight
	/// and its count.
	/// </summary>
	private class BoxRow
	{
		public BoxType boxType;
		public int sealNum;
		public int[][] prob;
		public int target;
		public FakeCoinType fakeCoin;
	}

	private static LevelMapData me;

	private Dictionary<int, LevelRow> _data;
	private Dictionary<int, int[,]> _grids;
	private Dictionary<int, BoxRow> _boxes;
	private int stageCount;
	private int dailyStageCount;
	private int[] mineralFlushTime;

	public static LevelMapData Instance
	{
		get
		{
			if (me == null)
			{
				me = new LevelMapData();
			}
			return me;
		}
	}

	/// <summary>
	/// 通过表格初始化数据: the level table, its grid layouts, its treasure boxes and the level
	/// constants.
	/// </summary>
	/// <param name="blnLoacle">如果为false将会使用服务器端的JSON</param>
	public void InitDataByTable(bool blnLoacle)
	{
		_data = new Dictionary<int, LevelRow>();
		_grids = new Dictionary<int, int[,]>();
		stageCount = 0;
		dailyStageCount = 0;

		Dictionary<string, object> temDic = ReadTable(ConfigTableName.LevelGrid, blnLoacle);
		for (int i = 0; i < temDic.Count - 1; i++)
		{
			Dictionary<string, object> item = (Dictionary<string, object>)temDic[i.ToString()];
			_grids.Add(TJSONReader.ToInt(item["id"]), TJSONReader.ToGrid(item["data"], mapRowNums, mapColNums));
		}

		_boxes = new Dictionary<int, BoxRow>();
		temDic = ReadTable(ConfigTableName.LevelBox, blnLoacle);
		for (int i = 0; i < temDic.Count - 1; i++)
		{
			Dictionary<string, object> item = (Dictionary<string, object>)temDic[i.ToString()];
			BoxRow box = new BoxRow();
			box.boxType = TJSONReader.ToEnum<BoxType>(item["boxType"]);
			box.sealNum = TJSONReader.ToInt(item["sealNum"]);
			string[] pairs = TJSONReader.ToStringArray(item["prob"]);
			box.prob = new int[pairs.Length][];
			for (int k = 0; k < pairs.Length; k++)
			{
				box.prob[k] = System.Array.ConvertAll<string, int>(pairs[k].Split(','), int.Parse);
			}
			box.target = TJSONReader.ToInt(item["target"]);
			box.fakeCoin = TJSONReader.ToEnum<FakeCoinType>(item["fakeCoin"]);
			_boxes.Add(TJSONReader.ToInt(item["id"]), box);
		}

		temDic = ReadTable(ConfigTableName.LevelMap, blnLoacle);
		for (int i = 0; i < temDic.Count - 1; i++)
		{
			Dictionary<string, object> item = (Dictionary<string, object>)temDic[i.ToString()];
			LevelRow row = new LevelRow();
			row.id = TJSONReader.ToInt(item["id"]);
			row.levelType = TJSONReader.ToEnum<LevelType>(item["type"]);
			row.subLevelType = TJSONReader.ToEnum<SubLevelType>(item["sub"]);
			row.stageType = TJSONReader.ToEnum<StageType>(item["stage"]);
			row.gridId = TJSONReader.ToInt(item["grid"]);
			row.dropId = TJSONReader.ToInt(item["drop"]);
			row.endType = TJSONReader.ToEnum<LevelEndType>(item["end"]);
			row.endNum = TJSONReader.ToInt(item["num"]);
			row.targetId = TJSONReader.ToInt(item["target"]);
			row.stars = TJSONReader.ToIntArray(item["stars"]);
			row.maxScore = TJSONReader.ToInt(item["max"]);
			row.mudId = TJSONReader.ToInt(item["mud"]);
			row.ropeId = TJSONReader.ToInt(item["rope"]);
			row.iceId = TJSONReader.ToInt(item["ice"]);
			row.iceProb = TJSONReader.ToInt(item["iceProb"]);
			row.gasId = TJSONReader.ToInt(item["gas"]);
			row.boxIds = TJSONReader.ToIntArray(item["box"]);
			row.firePath = TJSONReader.ToVector2Array(item["fire"]);
			row.bluePos = TJSONReader.ToVector2Array(item["blue"]);
			row.bg = TJSONReader.ToInt(item["bg"]);
			row.heros = TJSONReader.ToIntArray(item["hero"]);
			row.rewardId = TJSONReader.ToInt(item["reward"]);
			row.additiveIds = TJSONReader.ToIntArray(item["additive"]);
			_data.Add(row.id, row);

			// Map levels are the ones numbered from 1 below the trial levels.
			if (row.id > 0 && row.id < 10000)
			{
				stageCount++;
			}
			if (row.stageType == StageType.Daily)
			{
				dailyStageCount++;
			}
		}

		// One hour when the constants table names no range.
		mineralFlushTime = new int[] { 1, 1 };
		temDic = ReadTable(ConfigTableName.LevelConfig, blnLoacle);
		for (int i = 0; i < temDic.Count - 1; i++)
		{
			Dictionary<string, object> item = (Dictionary<string, object>)temDic[i.ToString()];
			if ((string)item["key"] == "mineralFlushTime")
			{
				mineralFlushTime = TJSONReader.ToIntArray(item["value"]);
			}
		}
	}

	private Dictionary<string, object> ReadTable(ConfigTableName table, bool blnLoacle)
	{
		if (blnLoacle == false)
		{
			return TJSONReader.Instance.ReadJsonFile(TJsonFilePath.JsonTables[(int)table]);
		}
		return TJSONReader.Instance.ReadJsonStreamingFile(TJsonFilePath.JsonTables[(int)table]);
	}

	private LevelRow GetRow(int levelIndex)
	{
		LevelRow row;
		if (!_data.TryGetValue(levelIndex, out row))
		{
			throw new KeyNotFoundException("no level " + levelIndex + " in the level table");
		}
		return row;
	}

	/// <summary>
	/// The stage kind of the level being played (GameDate.bigLevelIndex).
	/// </summary>
	public StageType StateType
	{
		get { return GetRow(GameDate.bigLevelIndex).stageType; }
	}

	/// <summary>
	/// Number of map levels (1..count).
	/// </summary>
	public int GetStageCount()
	{
		return stageCount;
	}

	/// <summary>
	/// Number of daily challenge levels; they are numbered -11, -12 ... downwards.
	/// </summary>
	public int GetDailyStageCount()
	{
		return dailyStageCount;
	}

	public LevelType CreateLevelType(int levelIndex)
	{
		return GetRow(levelIndex).levelType;
	}

	public SubLevelType CreateSubLevelType(int levelIndex)
	{
		return GetRow(levelIndex).subLevelType;
	}

	/// <summary>
	/// A new copy every call: the board and the hills write into it.
	/// </summary>
	public int[,] CreateSpriteLevelMap(int levelIndex)
	{
		return (int[,])_grids[GetRow(levelIndex).gridId].Clone();
	}

	/// <summary>
	/// A new object every call, since the debug panel overwrites num.
	/// </summary>
	public LevelEndData CreateEndByLevel(int levelIndex)
	{
		LevelRow row = GetRow(levelIndex);
		LevelEndData endData = new LevelEndData();
		endData.type = row.endType;
		endData.num = row.endNum;
		return endData;
	}

	public LevelTarget CreateLevelTarget(int levelIndex)
	{
		return LevelMapTarget.Instance.GetLevelTarget(GetRow(levelIndex).targetId);
	}

	public int[] CreateLevelSamsungScrores(int levelIndex)
	{
		return (int[])GetRow(levelIndex).stars.Clone();
	}

	public int CreateLevelMaxScrore(int levelIndex)
	{
		return GetRow(levelIndex).maxScore;
	}

	/// <summary>
	/// Score of one piece of a vegetable type in a chain of lineNum pieces: that type's ScoreByLine
	/// entry for the chain length (the last entry for longer chains), raised by ScoreByLineOffset
	/// for each level of the plant above 1.
	/// </summary>
	public int CreateScoreByLine(int lineNum, LevelMapType type)
	{
		HeroScore heroScore = LevelMapScore.Instance.getHeroScore((int)type);
		int index = Mathf.Clamp(lineNum, 0, heroScore.scoreByLine.Length - 1);
		return heroScore.scoreByLine[index] + heroScore.scoreByLineOffset * (PlantLv(type) - 1);
	}

	/// <summary>
	/// Score of one step left at the end, turned into a skill of the hero: leftStepToScoreByHero,
	/// raised by ScoreBySkillLvOffset for each hero level above 1.
	/// </summary>
	public int CreateBounsScore(LevelMapType heroType)
	{
		HeroScore heroScore = LevelMapScore.Instance.getHeroScore((int)heroType);
		return heroScore.leftStepToScoreByHero + heroScore.scoreBySkillLvOffset * (PlantLv(heroType) - 1);
	}

	private int PlantLv(LevelMapType type)
	{
		// Above 10000 (trial and additive levels) plants play at the top grade, as in VSkillBase.
		if (GameDate.bigLevelIndex > 10000)
		{
			return GameDate.PcMaxLv;
		}
		return Mathf.Max(1, GameDate.GetOnePcLv((int)type));
	}

	/// <summary>
	/// Gas vents (hills), in row-major order, on cells that hold 100.
	/// </summary>
	public Vector2[] CreateGasPos(int levelIndex)
	{
		return LevelMapGas.Instance.getLevelMapGasData(GetRow(levelIndex).gasId).pos;
	}

	/// <summary>
	/// How many lines are linked between two gas rounds.
	/// </summary>
	public int LineNumForPlayGas(int levelIndex)
	{
		return LevelMapGas.Instance.getLevelMapGasData(GetRow(levelIndex).gasId).lineNumForPlayGas;
	}

	/// <summary>
	/// No gas comes out while this many vents are capped by stones.
	/// </summary>
	public int StopCreateGasByStoneNum(int levelIndex)
	{
		return LevelMapGas.Instance.getLevelMapGasData(GetRow(levelIndex).gasId).stoneNumForStopGas;
	}

	/// <summary>
	/// Gassed pieces in one chain that cap the last vent with a stone.
	/// </summary>
	public int MaxNumToStone(int levelIndex)
	{
		return LevelMapGas.Instance.getLevelMapGasData(GetRow(levelIndex).gasId).maxNumToStone;
	}

	/// <summary>
	/// Mud layers per cell, a new copy every call (the mud layer wears it down).
	/// </summary>
	public int[,] CreateMudMap(int levelIndex)
	{
		return (int[,])LevelMapMud.Instance.getLevelMapMudData(GetRow(levelIndex).mudId).Clone();
	}

	/// <summary>
	/// Rope unit id per cell, a new copy every call (cut ropes are zeroed).
	/// </summary>
	public int[,] CreateRopeMap(int levelIndex)
	{
		return (int[,])LevelMapRope.Instance.getLevelMapRopeData(GetRow(levelIndex).ropeId).Clone();
	}

	/// <summary>
	/// The level's treasure boxes, new objects every call; they are laid on the mud cells.
	/// </summary>
	public Box[] CreateBoxMap(int levelIndex)
	{
		int[] ids = GetRow(levelIndex).boxIds;
		List<Box> boxes = new List<Box>();
		for (int i = 0; i < ids.Length; i++)
		{
			if (ids[i] != 0)
			{
				boxes.Add(CreateBox(_boxes[ids[i]]));
			}
		}
		return boxes.ToArray();
	}

	private Box CreateBox(BoxRow row)
	{
		Box box = new Box();
		box.boxType = row.boxType;
		box.sealNum = row.sealNum;
		box.fanqieYFProb = (int[])row.prob[0].Clone();
		box.tudouYFProb = (int[])row.prob[1].Clone();
		box.luoboYFProb = (int[])row.prob[2].Clone();
		box.yangcongYFProb = (int[])row.prob[3].Clone();
		box.moguYFProb = (int[])row.prob[4].Clone();
		box.wandouYFProb = (int[])row.prob[5].Clone();
		box.qieziYFProb = (int[])row.prob[6].Clone();
		box.lajiaoYFProb = (int[])row.prob[7].Clone();
		box.radaPieceProb = (int[])row.prob[8].Clone();
		box.bombPieceProb = (int[])row.prob[9].Clone();
		box.exchangePieceProb = (int[])row.prob[10].Clone();
		box.addStepPieceProb = (int[])row.prob[11].Clone();
		box.torchPieceProb = (int[])row.prob[12].Clone();
		box.target = row.target;
		box.fakeCoin = row.fakeCoin;
		return box;
	}

	/// <summary>
	/// Chance in percent that a falling piece comes down frozen.
	/// </summary>
	public int CreateLeveMapIceProb(int levelIndex)
	{
		return GetRow(levelIndex).iceProb;
	}

	/// <summary>
	/// Frozen pieces at the start, in row-major order.
	/// </summary>
	public Vector2[] CreateLeveMapIcePosition(int levelIndex)
	{
		return LevelMapIce.Instance.getLevelMapIceData(GetRow(levelIndex).iceId);
	}

	/// <summary>
	/// Cells the torch walks through at the start of a night level.
	/// </summary>
	public Vector2[] CreateFireMovePath(int levelIndex)
	{
		return GetRow(levelIndex).firePath;
	}

	/// <summary>
	/// Blue monsters at the start, in row-major order.
	/// </summary>
	public Vector2[] GetBlueMonsterDataPos(int levelIndex)
	{
		return GetRow(levelIndex).bluePos;
	}

	public int CreateBG(int levelIndex)
	{
		return GetRow(levelIndex).bg;
	}

	/// <summary>
	/// The vegetable types the level is made of, a new array every call.
	/// </summary>
	public int[] GetLevelVegetablesType(int levelIndex)
	{
		return LevelDropData.instance.GetDisplayTypes(GetRow(levelIndex).dropId);
	}

	public int GetLevelDropId(int levelIndex)
	{
		return GetRow(levelIndex).dropId;
	}

	/// <summary>
	/// One of the plants the level suggests, picked at random, for the lose board; a level that
	/// names none suggests its first vegetable. Map, trial, additive and daily levels have numbers
	/// of their own, so the level number alone finds the row whatever the stage kind.
	/// </summary>
	public int GetRemmondHero(int levelIndex, StageType stageType)
	{
		LevelRow row = GetRow(levelIndex);
		if (row.heros.Length == 0)
		{
			return GetLevelVegetablesType(levelIndex)[0];
		}
		return row.heros[Random.Range(0, row.heros.Length)];
	}

	public int getSamsungRewardId(int levelIndex)
	{
		return GetRow(levelIndex).rewardId;
	}

	/// <summary>
	/// The additive levels shown beside a map level, empty when it has none.
	/// </summary>
	public int[] GetAdditiveLevelId(int bigLvNo)
	{
		LevelRow row;
		if (!_data.TryGetValue(bigLvNo, out row))
		{
			return new int[0];
		}
		return (int[])row.additiveIds.Clone();
	}

	/// <summary>
	/// Hours until ores and treasures are laid out again, drawn between the table's bounds.
	/// </summary>
	public int getRandomMineralFlushTime()
	{
		return Random.Range(mineralFlushTime[0], mineralFlushTime[mineralFlushTime.Length - 1] + 1);
	}
}
