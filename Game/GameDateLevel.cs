using UnityEngine;

/// <summary>
/// GameDate, levels and the map. Map levels are passed in order: the passed count is the highest
/// map level won, and the map opens the one after it (the next-wait index, moved on by the map when
/// it sees a new pass). The map is unlocked in regions of 30 levels. Each level keeps its best
/// medal (copper, silver, gold: 1 to 3 stars; LOCK for a win without a medal), and the stars of map
/// and additive levels add up to the star count.
/// </summary>
public partial class GameDate
{
	/// <summary>
	/// Past this map level the guided first-level tutorials are over.
	/// </summary>
	public const int theBigLvNo_finishMostTutorial = 4;

	const int mapLockLevelStep = 30;						// map levels per unlock region
	const int firstMapLvNo = 1;
	const int trialLvNoMin = 10001;
	const int trialLvNoMax = 19999;
	const int additiveLvNoMin = 20000;
	const int additiveLvNoMax = 29999;
	static readonly Vector3 additiveBtnOffset = new Vector3(90f, 60f, 0f);	// beside its map level's button

	const string key_hasPassedBigLvNums = "hasPassedBigLvNums_dx";	// also written by mainMenu's test button
	const string key_nextWaitToPassLevelIndex = "nextWaitToPassLevelIndex_dx";
	const string key_maxLockLevel = "maxLockLevel_dx";
	const string key_bigLvStateSign = "bigLvStateSign_dx_";
	const string key_allStarCount = "allStarCount_dx";
	const string key_isNeedShowAutoAniForOpenNewLv = "isNeedShowAutoAniForOpenNewLv_dx";
	const string key_hasPlayFourRectSpineForBigLv14 = "hasPlayFourRectSpineForBigLv14_dx";

	#region passed levels
	public static int GetHasPassedBigLvNums()
	{
		return LoadInt(key_hasPassedBigLvNums, 0);
	}

	/// <summary>
	/// After a win: a map level above the passed count becomes the passed count, and the map is
	/// asked to show the next level opening.
	/// </summary>
	public static void SetHasPassedBigLvNums()
	{
		if (!IsMapLvNo(bigLevelIndex) || bigLevelIndex <= GetHasPassedBigLvNums())
		{
			return;
		}
		SaveInt(key_hasPassedBigLvNums, bigLevelIndex);
		SaveInt(key_isNeedShowAutoAniForOpenNewLv, 1);
	}

	public static int GetNextWaitToPassLevelIndex()
	{
		return LoadInt(key_nextWaitToPassLevelIndex, firstMapLvNo);
	}

	public static void SetNextWaitToPassLevelIndex(int lvNo)
	{
		SaveInt(key_nextWaitToPassLevelIndex, Mathf.Max(firstMapLvNo, lvNo));
	}

	public static bool GetIsNeedShowAutoAniForOpenNewLv()
	{
		return LoadInt(key_isNeedShowAutoAniForOpenNewLv, 0) == 1;
	}

	/// <summary>
	/// The map has shown the opening of the new level.
	/// </summary>
	public static void SetIsNeedShowAutoAniForOpenNewLvInBigLv()
	{
		SaveInt(key_isNeedShowAutoAniForOpenNewLv, 0);
	}

	/// <summary>
	/// The highest map level that is unlocked (the end of the last unlocked region).
	/// </summary>
	public static int GetMaxLockLevel()
	{
		return LoadInt(key_maxLockLevel, mapLockLevelStep);
	}

	public static void SetMaxLockLevel(int lvNo)
	{
		SaveInt(key_maxLockLevel, lvNo);
	}
	#endregion

	#region medals and stars
	public static GameBigLvStateEnum GetOneBigLvStateSign(int lvNo)
	{
		return (GameBigLvStateEnum)LoadInt(key_bigLvStateSign + lvNo, (int)GameBigLvStateEnum.NONE);
	}

	/// <summary>
	/// The medal won on the level being played. A replay keeps the better of the two; new stars
	/// of map and additive levels go to the star count.
	/// </summary>
	public static void SetCurrBigLvStateSign(GameBigLvStateEnum state)
	{
		int lvNo = bigLevelIndex;
		GameBigLvStateEnum oldState = GetOneBigLvStateSign(lvNo);
		int oldStars = GetStarNumOfState(oldState);
		int newStars = GetStarNumOfState(state);
		if (oldState != GameBigLvStateEnum.NONE && newStars <= oldStars)
		{
			return;
		}
		SaveInt(key_bigLvStateSign + lvNo, (int)state);
		if (IsMapLvNo(lvNo) || IsAdditiveLvByLvNo(lvNo))
		{
			SaveInt(key_allStarCount, GetAllStarCount() + newStars - oldStars);
		}
	}

	public static int GetOneBigLvStarNum(int lvNo)
	{
		return GetStarNumOfState(GetOneBigLvStateSign(lvNo));
	}

	public static int GetAllStarCount()
	{
		return LoadInt(key_allStarCount, 0);
	}

	static int GetStarNumOfState(GameBigLvStateEnum state)
	{
		if (state == GameBigLvStateEnum.GOLD)
		{
			return 3;
		}
		if (state == GameBigLvStateEnum.SILVER)
		{
			return 2;
		}
		if (state == GameBigLvStateEnum.COPPER)
		{
			return 1;
		}
		return 0;
	}
	#endregion

	#region level kinds and additive levels
	static bool IsMapLvNo(int lvNo)
	{
		return lvNo >= firstMapLvNo && lvNo < trialLvNoMin;
	}

	static bool IsTrialLvNo(int lvNo)
	{
		return lvNo >= trialLvNoMin && lvNo <= trialLvNoMax;
	}

	public static bool IsAdditiveLvByLvNo(int lvNo)
	{
		return lvNo >= additiveLvNoMin && lvNo <= additiveLvNoMax;
	}

	/// <summary>
	/// A map level's additive levels appear on the map once it is passed.
	/// </summary>
	public static bool CanShowAdditiveBtnsForOneBigLv(int bigLvNo)
	{
		return GetHasPassedBigLvNums() >= bigLvNo && LevelMapData.Instance.GetAdditiveLevelId(bigLvNo).Length > 0;
	}

	/// <summary>
	/// Where an additive level's button sits: beside its map level's button, at the same depth.
	/// </summary>
	public static Vector3 GetOneAdditiveBtnPosForOneBigLv(int bigLvNo, Vector3 parentBtnPos)
	{
		return parentBtnPos + additiveBtnOffset;
	}
	#endregion

	#region ready menu and tutorials
	/// <summary>
	/// The label over a level's limit in its ready menu: steps or time.
	/// </summary>
	public static string GetStepOrTimeSptNameInGameReady(LevelEndType endType)
	{
		return "stepOrTimeLabel_" + endType;
	}

	/// <summary>
	/// Whether the ready menu of level 13 has shown its four-cell animation (before level 14).
	/// </summary>
	public static bool GetHasPlayFourRectSpineSignForBigLv14()
	{
		return LoadInt(key_hasPlayFourRectSpineForBigLv14, 0) == 1;
	}

	public static void SetHasPlayFourRectSpineSignForBigLv14()
	{
		SaveInt(key_hasPlayFourRectSpineForBigLv14, 1);
	}
	#endregion
}
