using UnityEngine;

/// <summary>
/// GameDate, achievements. An achievement's id is its AchievementIdName value + 1 (1..achievementNums).
/// Its progress count and complete sign are saved. Ids 1, 14, 16, 18 and 19 are hidden ones that
/// give no reward (achiCheckObj, achiListMenu), id 15 gives bombs and every other id gives gems.
/// </summary>
public partial class GameDate
{
	public enum AchievementIdName
	{
		CompleteLv20,				// 1 (the level board walks up from here)
		FanQie100,					// 2..13: vegetables cleared
		FanQie500,
		FanQie1000,
		TuDou100,
		TuDou500,
		TuDou1000,
		LuoBo100,
		LuoBo500,
		LuoBo1000,
		YangCong100,
		YangCong500,
		YangCong1000,
		CompleteLv40,				// 14
		UseBombOnce,				// 15
		CompleteLv60,				// 16
		UseLeiDaOnce,				// 17
		CompleteLvWithLessLine3,	// 18
		CompleteLvLeftLineZero,		// 19
		BuyLeiDa100,				// 20 (the shops walk up from here)
		BuyBomb100,					// 21
		UsedTurnTableTimes3,		// 22
		UsedTurnTableTimes6,
		UsedTurnTableTimes9,
	}

	public static readonly int achievementNums = System.Enum.GetValues(typeof(AchievementIdName)).Length;

	const int achiRewardGemNums = 5;							// every gem reward is the same
	const int achiRewardBombNums = 1;
	const int achiShareRewardGemNums = 5;
	const int achiIdForBombReward = 15;
	const string achiBombIcoSptName = "UI_Prop_402";
	static readonly int[] achiIdsWithoutReward = { 1, 14, 16, 18, 19 };
	static readonly Vector3 achiItemOrderSptLocalPos = new Vector3(-150f, 0f, -1f);

	const string key_achiCurrNum = "achiCurrNum_";
	const string key_achiCompleteSign = "achiCompleteSign_";
	const string key_isNewAchiComplete = "isNewAchievementComplete_dx";

	/// <summary>Win (true) or loss of the game just ended; the "complete a level with ..." ones need a win.</summary>
	static bool currGameResultForAchiCheck;

	public static int GetOneAchiIdByEnumName(AchievementIdName achiName)
	{
		return (int)achiName + 1;
	}

	static AchievementIdName GetOneAchiEnumNameById(int achiId)
	{
		return (AchievementIdName)(achiId - 1);
	}

	static bool IsOneAchiIdInRange(int achiId)
	{
		return achiId >= 1 && achiId <= achievementNums;
	}

	public static int GetOneAchiCompleteNeedNum(int achiId)
	{
		switch (GetOneAchiEnumNameById(achiId)) {
		case AchievementIdName.FanQie100: case AchievementIdName.TuDou100: case AchievementIdName.LuoBo100:
		case AchievementIdName.YangCong100: case AchievementIdName.BuyLeiDa100: case AchievementIdName.BuyBomb100:
			return 100;
		case AchievementIdName.FanQie500: case AchievementIdName.TuDou500: case AchievementIdName.LuoBo500:
		case AchievementIdName.YangCong500:
			return 500;
		case AchievementIdName.FanQie1000: case AchievementIdName.TuDou1000: case AchievementIdName.LuoBo1000:
		case AchievementIdName.YangCong1000:
			return 1000;
		case AchievementIdName.CompleteLv20: return 20;
		case AchievementIdName.CompleteLv40: return 40;
		case AchievementIdName.CompleteLv60: return 60;
		case AchievementIdName.CompleteLvWithLessLine3: return 3;
		case AchievementIdName.CompleteLvLeftLineZero: return 0;
		case AchievementIdName.UsedTurnTableTimes3: return 3;
		case AchievementIdName.UsedTurnTableTimes6: return 6;
		case AchievementIdName.UsedTurnTableTimes9: return 9;
		}
		return 1;												// the "once" ones
	}

	public static int GetOneAchiCurrNum(int achiId)
	{
		// "0 lines left" starts at -1 (no won level yet), so it is not reached by default.
		int defNum = GetOneAchiEnumNameById(achiId) == AchievementIdName.CompleteLvLeftLineZero ? -1 : 0;
		return LoadInt(key_achiCurrNum + achiId, defNum);
	}

	/// <summary>Reached: at least the needed count, or for the line ones a won level within the line limit.</summary>
	static bool IsOneAchiReached(int achiId)
	{
		int currNum = GetOneAchiCurrNum(achiId);
		int needNum = GetOneAchiCompleteNeedNum(achiId);
		switch (GetOneAchiEnumNameById(achiId)) {
		case AchievementIdName.CompleteLvWithLessLine3:
			return currNum > 0 && currNum <= needNum;
		case AchievementIdName.CompleteLvLeftLineZero:
			return currNum == needNum;
		}
		return currNum >= needNum;
	}

	/// <summary>Sets the count, unless the achievement is reached already (a later game cannot take it back).</summary>
	public static void SetOneAchiCurrNum(AchievementIdName achiName, int num)
	{
		int achiId = GetOneAchiIdByEnumName(achiName);
		if (IsOneAchiReached(achiId)) {
			return;
		}
		if ((achiName == AchievementIdName.CompleteLvWithLessLine3 || achiName == AchievementIdName.CompleteLvLeftLineZero) && !currGameResultForAchiCheck) {
			return;
		}
		if ((achiName == AchievementIdName.CompleteLv20 || achiName == AchievementIdName.CompleteLv40 || achiName == AchievementIdName.CompleteLv60)
			&& (!IsMapLvNo(num) || num <= GetOneAchiCurrNum(achiId))) {
			return;												// activity, additive and try-play levels and replays of earlier levels do not count
		}
		SaveInt(key_achiCurrNum + achiId, num);
	}

	public static void UpdateOneAchiCurrNum(AchievementIdName achiName, int addNum = 1)
	{
		int achiId = GetOneAchiIdByEnumName(achiName);
		int currNum = Mathf.Max(0, GetOneAchiCurrNum(achiId));
		SaveInt(key_achiCurrNum + achiId, currNum + addNum);
	}

	public static void SetCurrGameResultForAchiCheck(bool isWin)
	{
		currGameResultForAchiCheck = isWin;
	}

	public static bool GetOneAchiCompleteSign(int achiId)
	{
		return LoadInt(key_achiCompleteSign + achiId, 0) == 1;
	}

	public static void SetOneAchiCompleteSign(int achiId)
	{
		if (!IsOneAchiIdInRange(achiId) || GetOneAchiCompleteSign(achiId)) {
			return;
		}
		SaveInt(key_achiCompleteSign + achiId, 1);
		SetIsNewAchievementCompleteSign(true);
	}

	public static void SetIsNewAchievementCompleteSign(bool isNew)
	{
		SaveInt(key_isNewAchiComplete, isNew ? 1 : 0);
	}

	/// <summary>Shown once: when reached and not yet marked complete.</summary>
	public static bool CheckIsShowAchievementCompleteMenu(int achiId)
	{
		return IsOneAchiIdInRange(achiId) && !GetOneAchiCompleteSign(achiId) && IsOneAchiReached(achiId);
	}

	static bool HasOneAchiReward(int achiId)
	{
		return IsOneAchiIdInRange(achiId) && System.Array.IndexOf(achiIdsWithoutReward, achiId) < 0;
	}

	public static bool IsOneAchiRewardGem(int achiId)
	{
		return HasOneAchiReward(achiId) && achiId != achiIdForBombReward;
	}

	public static int GetAchiRewardNumsByAchiId(int achiId)
	{
		if (!HasOneAchiReward(achiId)) {
			return 0;
		}
		return achiId == achiIdForBombReward ? achiRewardBombNums : achiRewardGemNums;
	}

	public static string GetAchiRewardIcoNameByAchiId(int achiId)
	{
		return achiId == achiIdForBombReward ? achiBombIcoSptName : gemIcoSptName;
	}

	public static int GetShareAchiRewardNumsByAchiId(int achiId)
	{
		return HasOneAchiReward(achiId) ? achiShareRewardGemNums : 0;
	}

	public static string GetShareAchiRewardIcoNameByAchiId(int achiId)
	{
		return gemIcoSptName;								// achiCheckObj credits only this icon
	}

	public static string GetAchievementIcoName(int achiId)
	{
		return "icon_achi" + achiId;
	}

	/// <summary>Rank 1..3 of an achievement within its group (100/500/1000, lv 20/40/60, 3/6/9 turns).</summary>
	static int GetOneAchiOrder(int achiId)
	{
		string achiName = GetOneAchiEnumNameById(achiId).ToString();
		if (achiName.EndsWith("1000") || achiName.EndsWith("60") || achiName.EndsWith("Times9")) {
			return 3;
		}
		if (achiName.EndsWith("500") || achiName.EndsWith("40") || achiName.EndsWith("Times6")) {
			return 2;
		}
		return 1;
	}

	public static string GetAchievementOrderSptNameInAchiListMenu(int achiId)
	{
		return "achiOrder_" + GetOneAchiOrder(achiId);
	}

	public static Vector3 GetOneAchiItemOrderSptLocalPos(int achiId)
	{
		return achiItemOrderSptLocalPos;
	}

	/// <summary>The progress bar is for counted achievements (more than one needed).</summary>
	public static bool IsShowPercentPartInAchiListMenu(int achiId)
	{
		AchievementIdName achiName = GetOneAchiEnumNameById(achiId);
		return achiName != AchievementIdName.CompleteLvWithLessLine3 && achiName != AchievementIdName.CompleteLvLeftLineZero
			&& GetOneAchiCompleteNeedNum(achiId) > 1;
	}
}
