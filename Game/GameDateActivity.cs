/*
 * Keeps activity and reward state in the save through SaveInt and LoadInt under fixed keys, and
 * turns activity times into local DateTime values to test and count down against. Days are stored
 * as yyyymmdd numbers, so a new day or a new opening is found by comparing the stored number with
 * today's. Every reward id goes through AddOneRewardToSave, and the name, icon, group and limit
 * helpers classify ids in the same way: all yf ids count as one pool. The limit-shop price and the
 * time of the last ore refresh are also kept here.
 */
using UnityEngine;

/// <summary>
/// GameDate, activities and rewards. Activity 01 is the daily mission: free plays a day, plays
/// bought with gems, fake coins (a running total and the coins of one game) exchanged for rewards.
/// A reward (mail, login award, packet, shop, exchange, vip key) is a PropBaseDataClass.PropID with
/// a count, added to the saved game through the matching GameDate or bag setter.
/// </summary>
public partial class GameDate
{
	public const int MaxActivityNum = 4;						// TActivityType 1..4
	/// <summary>
	/// Also the count GetActive01Times returns on a save that has never stored one.
	/// </summary>
	public const int MaxFreeTimesForActive01 = 3;
	/// <summary>
	/// CheckIsGemEnoughToPayForJoinActive01 takes this many gems for one play.
	/// </summary>
	const int gemPriceForJoinActive01 = 30;						// the same price PopDlgForTime takes
	const int maxExchangeRewardNums = 8;						// exchange slots 1..8 of the daily mission
	/// <summary>
	/// Example: three such items cost 3 * 10 = 30 gems.
	/// </summary>
	const int lmtShopPriceForOneItemOutOfShop = 10;				// gems, for an item the shop table does not sell

	public static bool isNeedClearAcitve01 = false;

	const string key_active01Times = "active01Times_dx";
	const string key_active01PlayDay = "active01PlayDay_dx";
	const string key_active01OpenDay = "active01OpenDay_dx";
	/// <summary>
	/// These two are prefixes: the slot index is appended, so slot 3 is stored under the prefix
	/// followed by "3".
	/// </summary>
	const string key_rewardExchangeEnable = "active01RewardExchangeEnable_";
	const string key_rewardExchangeTaken = "active01RewardExchangeTaken_";
	const string key_fakeCoin01Total = "fakeCoin01Total_dx";
	const string key_fakeCoin01Once = "fakeCoin01Once_dx";
	const string key_lastUpdateKuangYear = "lastUpdateKuangYear_dx";
	const string key_lastUpdateKuangMonth = "lastUpdateKuangMonth_dx";
	const string key_lastUpdateKuangDay = "lastUpdateKuangDay_dx";
	const string key_lastUpdateKuangHour = "lastUpdateKuangHour_dx";

	#region time windows
	static System.DateTime GetDateTimeOfTTime(TActivityBean.TTime t)
	{
		// The DateTime constructor throws ArgumentOutOfRangeException for impossible fields, such
		// as month 0 or day 31 in a 30-day month.
		return new System.DateTime(t._year, t._month, t._day, t._hour, t._minute, t._second);
	}

	static int GetDayNo(int year, int month, int day)
	{
		// Month 3, day 7 adds 307, so the number ends in 0307. Two numbers are equal only for the
		// same calendar day, and they sort in date order.
		return year * 10000 + month * 100 + day;
	}

	public static bool IsNowTimeInOpenTime(TActivityBean.TTime sTime, TActivityBean.TTime eTime)
	{
		System.DateTime now = System.DateTime.Now;
		// Both ends are inclusive, and the local clock is used.
		return now >= GetDateTimeOfTTime(sTime) && now <= GetDateTimeOfTTime(eTime);
	}

	/// <summary>
	/// Seconds until the activity's next change: its start while it has not begun, else its end
	/// (negative once it is over).
	/// </summary>
	public static float GetDisTimeForNowToAcitivyEndTime(TActivityBean.TTime sTime, TActivityBean.TTime eTime)
	{
		System.DateTime now = System.DateTime.Now;
		System.DateTime start = GetDateTimeOfTTime(sTime);
		// Example: a start 100 s away gives 100. Once the start has passed, the end is used, and
		// after the end the result is negative.
		System.DateTime next = now < start ? start : GetDateTimeOfTTime(eTime);
		return (float)(next - now).TotalSeconds;
	}

	public static string GetActivityNameSptName(TActivityType activityType)
	{
		// Uses the enum's integer value, so activity 2 gives "activityName_2".
		return "activityName_" + (int)activityType;
	}

	/// <summary>Reply states of a login award that was not given (1 means given), as loginActivityRewardItemPfb reads them.</summary>
	public static string GetErrorStringByErrorState(int errorState)
	{
		// Any state other than -1 to -4, including an unknown code, falls through to the
		// no-response text.
		switch (errorState) {
		case -1: return mulLanguageTextData.loginAwardGetError1;		// no such award
		case -2: return mulLanguageTextData.loginAwardGetError2;		// condition not reached
		case -3: return mulLanguageTextData.loginAwardGetError3;		// taken already
		case -4: return mulLanguageTextData.loginAwardGetError4;		// outside the activity time
		}
		return mulLanguageTextData.errorTip_netWithNoResponseErrorInMainMenu;
	}

	/// <summary>Time of the last ore refresh (OreAndTreasueControl), by calendar fields.</summary>
	public static void SetLastUpdateKuangTime()
	{
		// Only year, month, day and hour are kept; minutes and seconds are dropped.
		System.DateTime now = System.DateTime.Now;
		SaveInt(key_lastUpdateKuangYear, now.Year);
		SaveInt(key_lastUpdateKuangMonth, now.Month);
		SaveInt(key_lastUpdateKuangDay, now.Day);
		SaveInt(key_lastUpdateKuangHour, now.Hour);
	}

	public static int GetLastUpdateKuangYear()
	{
		// When no refresh was ever stored, the getters give 2000, 1, 1 and 0.
		return LoadInt(key_lastUpdateKuangYear, 2000);
	}

	public static int GetLastUpdateKuangMonth()
	{
		return LoadInt(key_lastUpdateKuangMonth, 1);
	}

	public static int GetLastUpdateKuangDay()
	{
		return LoadInt(key_lastUpdateKuangDay, 1);
	}

	public static int GetLastUpdateKuangHour()
	{
		return LoadInt(key_lastUpdateKuangHour, 0);
	}
	#endregion

	#region activity 01: plays
	public static int GetActive01Times()
	{
		return LoadInt(key_active01Times, MaxFreeTimesForActive01);
	}

	public static void SetActive01Times(int times)
	{
		SaveInt(key_active01Times, times);
	}

	public static bool IsNewDayForActive01()
	{
		System.DateTime now = System.DateTime.Now;
		// A fresh save holds 0, which never equals a real day, so the first call is true. The
		// result stays true until StoreTodayForPlayDayForActive01 is called.
		return LoadInt(key_active01PlayDay, 0) != GetDayNo(now.Year, now.Month, now.Day);
	}

	public static void StoreTodayForPlayDayForActive01()
	{
		System.DateTime now = System.DateTime.Now;
		SaveInt(key_active01PlayDay, GetDayNo(now.Year, now.Month, now.Day));
	}

	public static bool CheckIsNewActive01Open(int year, int month, int day)
	{
		// Works like IsNewDayForActive01, but against the day the caller passes.
		// StoreCurrOpenTimeForActive01 with the same fields makes it false.
		return LoadInt(key_active01OpenDay, 0) != GetDayNo(year, month, day);
	}

	public static void StoreCurrOpenTimeForActive01(int year, int month, int day)
	{
		SaveInt(key_active01OpenDay, GetDayNo(year, month, day));
	}

	/// <summary>Takes the price of one more play when the gems cover it.</summary>
	public static bool CheckIsGemEnoughToPayForJoinActive01()
	{
		// Checking and paying happen in one call. With 45 gems the player is left with 15 and the
		// call returns true. With 29 it returns false and the gems are unchanged.
		int gemNums = GetTotalGemNum();
		if (gemNums < gemPriceForJoinActive01) {
			return false;
		}
		SetTotalGemNum(gemNums - gemPriceForJoinActive01);
		return true;
	}
	#endregion

	#region activity 01: fake coins and exchanges
	public static int GetFakeCoin01ForAddUp()
	{
		return LoadInt(key_fakeCoin01Total, 0);
	}

	public static void SetTotalFakeCoins01(int nums)
	{
		// A negative total is saved as 0.
		SaveInt(key_fakeCoin01Total, Mathf.Max(0, nums));
	}

	public static void ResetTotalFakeCoins01()
	{
		SetTotalFakeCoins01(0);
	}

	public static string GetTotalFakeCoin01NumsStr()
	{
		return mulLanguageTextData.fakeCoinTotalNumStr_front + GetFakeCoin01ForAddUp();
	}

	public static int GetFakeCoin01ForOnce()
	{
		return LoadInt(key_fakeCoin01Once, 0);
	}

	/// <summary>Keeps the most coins one play of the activity has brought.</summary>
	public static void SetFakeCoin01ForOnce(int nums)
	{
		// Keeps the larger value. If 40 is saved, 25 leaves it at 40. Only ResetFakeCoin01ForOnce
		// lowers it.
		SaveInt(key_fakeCoin01Once, Mathf.Max(GetFakeCoin01ForOnce(), nums));
	}

	public static void ResetFakeCoin01ForOnce()
	{
		SaveInt(key_fakeCoin01Once, 0);
	}

	public static string GetOneRewardNeedFakeCoinTextStr(int needFakeCoinNums)
	{
		return needFakeCoinNums.ToString();
	}

	public static bool GetOneRewardExchangeEnableSign(int rewardIndex)
	{
		// Flags are saved as 1 or 0, and any other stored value reads as false.
		return LoadInt(key_rewardExchangeEnable + rewardIndex, 0) == 1;
	}

	public static void SetOneRewardExchangeEnableSign(int rewardIndex, bool isEnable)
	{
		SaveInt(key_rewardExchangeEnable + rewardIndex, isEnable ? 1 : 0);
	}

	public static bool GetOneRewardExchangeHasTakenForActive01(int rewardIndex)
	{
		return LoadInt(key_rewardExchangeTaken + rewardIndex, 0) == 1;
	}

	/// <summary>
	/// A taken flag is cleared only by ResetAllRewardExchangeHasTakenSignForActive01.
	/// </summary>
	public static void SetOneRewardExchangeHasTakenForActive01(int rewardIndex)
	{
		SaveInt(key_rewardExchangeTaken + rewardIndex, 1);
	}

	/// <summary>A new activity 01 starts with no reward taken or unlocked.</summary>
	public static void ResetAllRewardExchangeHasTakenSignForActive01()
	{
		// Clears indices 0 through 7 under both the taken and the enable prefixes.
		for (int i = 0; i < maxExchangeRewardNums; i++) {
			SaveInt(key_rewardExchangeTaken + i, 0);
			SaveInt(key_rewardExchangeEnable + i, 0);
		}
	}

	/// <summary>Adds an exchanged reward; false for an id that is no reward.</summary>
	public static bool AddPropOrGemForExchangeByTotalFakeCoins(int rewardId, int rewardNums)
	{
		return AddOneRewardToSave(rewardId, rewardNums);
	}
	#endregion

	#region rewards
	public static void AddAndStoreReward(int rewardId, int rewardNums)
	{
		// The result is discarded, so an id that is no reward adds nothing and raises no error.
		AddOneRewardToSave(rewardId, rewardNums);
	}

	static bool IsYfRewardId(int rewardId)
	{
		// Depends on the yf ids lying between FanqieYF and LajiaoYF, inclusive, in PropID order.
		// allYf is accepted on its own.
		return (rewardId >= (int)PropBaseDataClass.PropID.FanqieYF && rewardId <= (int)PropBaseDataClass.PropID.LajiaoYF)
			|| rewardId == (int)PropBaseDataClass.PropID.allYf;
	}

	static bool AddOneRewardToSave(int rewardId, int rewardNums)
	{
		// Yf ids are tested before the switch. A false return means nothing was saved.
		if (IsYfRewardId(rewardId)) {
			// Every yf id, allYf included, adds to the FanqieYF total.
			UpdateOneYangFenTotalNums(VTYangFenType.FanqieYF, rewardNums);		// one pool for every kind
			return true;
		}
		switch ((PropBaseDataClass.PropID)rewardId) {
		case PropBaseDataClass.PropID.gemStone:
			SetTotalGemNum(GetTotalGemNum() + rewardNums);
			return true;
		case PropBaseDataClass.PropID.radar:
			SetTotalLeiDaNums(GetTotalLeiDaNums() + rewardNums);
			return true;
		case PropBaseDataClass.PropID.bomb:
			SetTotalBombNums(GetTotalBombNums() + rewardNums);
			return true;
		case PropBaseDataClass.PropID.stepNum:
			UpdateTotalPropNumsForAddStepsForOne(rewardNums);
			return true;
		case PropBaseDataClass.PropID.changePosition:
			UpdateTotalPropNumsForHeroPosTrans(rewardNums);
			return true;
		case PropBaseDataClass.PropID.torch:
			UpdateTotalPropNumsForTorch(rewardNums);
			return true;
		case PropBaseDataClass.PropID.raderSP:
		case PropBaseDataClass.PropID.bombSP:
		case PropBaseDataClass.PropID.stepNumSP:
		case PropBaseDataClass.PropID.changePositionSP:
		case PropBaseDataClass.PropID.torchSP:
			BagControls.updateBagData((PropBaseDataClass.PropID)rewardId, rewardNums);
			// Pieces go to the bag data, and PlayerPrefs.Save writes it out straight away.
			PlayerPrefs.Save();
			return true;
		case PropBaseDataClass.PropID.fakeCoin:
			// Goes through SetTotalFakeCoins01, so a negative count cannot drop the total below 0.
			SetTotalFakeCoins01(GetFakeCoin01ForAddUp() + rewardNums);
			return true;
		case PropBaseDataClass.PropID.power_1:
		case PropBaseDataClass.PropID.power_2:
		case PropBaseDataClass.PropID.power_3:
			// All three power ids add the same count to the current power, whichever id it is.
			AddCurrPower(rewardNums);
			return true;
		case PropBaseDataClass.PropID.powerLimit:
			AddTotalPower(rewardNums);
			return true;
		}
		return false;
	}

	public static bool CheckOneRewardIsGem(int rewardId)
	{
		return rewardId == (int)PropBaseDataClass.PropID.gemStone;
	}

	/// <summary>How many of a reward the player holds now.</summary>
	static int GetOneRewardCurrNums(int rewardId)
	{
		// Reads each reward from the same place AddOneRewardToSave writes it: the yf pool, the
		// fake-coin total, or the prop total.
		if (IsYfRewardId(rewardId)) {
			return GetYfPoolNums();
		}
		if (rewardId == (int)PropBaseDataClass.PropID.fakeCoin) {
			return GetFakeCoin01ForAddUp();
		}
		return GetOnePropTotalNums(rewardId);
	}

	/// <summary>True when the count would pass the prop's own limit (PropBaseDataClass LimitOwn).</summary>
	public static bool CheckOnePropWillMoreThanMaxNumOrNotForActivity(int rewardId, int rewardNums)
	{
		// Yf ids are looked up under the allYf row because they share one pool.
		int tableId = IsYfRewardId(rewardId) ? (int)PropBaseDataClass.PropID.allYf : rewardId;
		PropClass propData = PropBaseDataClass.Instance.getPropData(tableId);
		// An id with no table row is never reported as over its limit.
		if (propData == null) {
			return false;
		}
		// Example: holding 8, adding 3, limit 10 gives 11 > 10, so the call returns true.
		return GetOneRewardCurrNums(rewardId) + rewardNums > propData._limitOwn;
	}

	public static string GetOnePropWillMoreThanMaxNumTextForActivity(int rewardId)
	{
		switch ((PropBaseDataClass.PropID)rewardId) {
		case PropBaseDataClass.PropID.radar: return mulLanguageTextData.willMoreThanMaxPropNumForLeiDa;
		case PropBaseDataClass.PropID.bomb: return mulLanguageTextData.willMoreThanMaxPropNumForBomb;
		case PropBaseDataClass.PropID.stepNum: return mulLanguageTextData.willMoreThanMaxPropNumForAddStepsForOne;
		case PropBaseDataClass.PropID.changePosition: return mulLanguageTextData.willMoreThanMaxPropNumForHeroPosTrans;
		case PropBaseDataClass.PropID.torch: return mulLanguageTextData.willMoreThanMaxPropNumForTorch;
		}
		// The five battle props have their own texts; any other id gets its name followed by a
		// fixed sentence.
		return GetOneRewardName(rewardId) + "拿不下啦，先用掉点吧！";
	}

	static string GetOneRewardName(int rewardId)
	{
		if (IsYfRewardId(rewardId)) {
			return mulLanguageTextData.fanQieYfName;
		}
		switch ((PropBaseDataClass.PropID)rewardId) {
		case PropBaseDataClass.PropID.gemStone: return mulLanguageTextData.gemNameForTextMesh;
		case PropBaseDataClass.PropID.radar: return mulLanguageTextData.propNameForLeiDa;
		case PropBaseDataClass.PropID.bomb: return mulLanguageTextData.propNameForBomb;
		case PropBaseDataClass.PropID.stepNum: return mulLanguageTextData.propNameForAddStepsForOne;
		case PropBaseDataClass.PropID.changePosition: return mulLanguageTextData.propNameForHeroPosTrans;
		case PropBaseDataClass.PropID.torch: return mulLanguageTextData.propNameForTorch;
		case PropBaseDataClass.PropID.raderSP: return mulLanguageTextData.propPieceNameForLeiDa;
		case PropBaseDataClass.PropID.bombSP: return mulLanguageTextData.propPieceNameForBomb;
		case PropBaseDataClass.PropID.stepNumSP: return mulLanguageTextData.propPieceNameForAddStepsForOne;
		case PropBaseDataClass.PropID.changePositionSP: return mulLanguageTextData.propPieceNameForHeroPosTrans;
		case PropBaseDataClass.PropID.torchSP: return mulLanguageTextData.propPieceNameForTorch;
		}
		// Ids without a fixed name use the table name, or else the id's digits.
		PropClass propData = PropBaseDataClass.Instance.getPropData(rewardId);
		return propData != null ? propData._PropName : rewardId.ToString();
	}

	public static string GetOneWebRewardNameStr(int rewardId, int rewardNums)
	{
		// Example: 5 of a prop gives its name followed by "x5".
		return GetOneRewardName(rewardId) + "x" + rewardNums;
	}

	/// <summary>The PropType group of a reward id.</summary>
	static PropBaseDataClass.PropType GetOneRewardType(int rewardId)
	{
		// The PropType values serve as range bounds. battleProp and SP are exclusive bounds, the
		// SP group covers the 99 ids above SP, and the power group ends at powerLimit inclusive.
		// Gem and yf are tested first, and the first test that matches wins.
		if (rewardId == (int)PropBaseDataClass.PropID.gemStone) {
			return PropBaseDataClass.PropType.gemstone;
		}
		if (IsYfRewardId(rewardId)) {
			return PropBaseDataClass.PropType.nutrient;
		}
		if (rewardId > (int)PropBaseDataClass.PropType.battleProp && rewardId < (int)PropBaseDataClass.PropType.SP) {
			return PropBaseDataClass.PropType.battleProp;
		}
		if (rewardId > (int)PropBaseDataClass.PropType.SP && rewardId < (int)PropBaseDataClass.PropType.SP + 100) {
			return PropBaseDataClass.PropType.SP;
		}
		if (rewardId > (int)PropBaseDataClass.PropType.power && rewardId <= (int)PropBaseDataClass.PropID.powerLimit) {
			return PropBaseDataClass.PropType.power;
		}
		return PropBaseDataClass.PropType.NULL;
	}

	/// <summary>Icon of a reward: its group's icon, the prop's own for props and pieces.</summary>
	public static string GetMailRewardIcoSptName(int rewardId, int rewardType)
	{
		// Props and the group icons come straight from the type. SP ids other than the five
		// pieces, and any type not listed, fall through to the fake-coin check and then the table
		// icon. "UI_Prop_" plus the id is the last fallback.
		switch ((PropBaseDataClass.PropType)rewardType) {
		case PropBaseDataClass.PropType.gemstone: return gemIcoSptName;
		case PropBaseDataClass.PropType.nutrient: return yfIcoSptName;
		case PropBaseDataClass.PropType.battleProp: return "UI_Prop_" + rewardId;
		case PropBaseDataClass.PropType.power: return "icon_tl01";
		case PropBaseDataClass.PropType.SP:
			switch ((PropBaseDataClass.PropID)rewardId) {
			case PropBaseDataClass.PropID.raderSP: return "UI_Fragment_n05";
			case PropBaseDataClass.PropID.bombSP: return "UI_Fragment_n06";
			case PropBaseDataClass.PropID.changePositionSP: return "UI_Fragment_n11";
			case PropBaseDataClass.PropID.stepNumSP: return "UI_Fragment_n12";
			case PropBaseDataClass.PropID.torchSP: return "UI_Fragment_n13";
			}
			break;
		}
		if (rewardId == (int)PropBaseDataClass.PropID.fakeCoin) {
			return "FakeCoin01";
		}
		PropClass propData = PropBaseDataClass.Instance.getPropData(rewardId);
		return propData != null ? propData._iconName : "UI_Prop_" + rewardId;
	}

	public static string GetOneWebRewardIcoSptName(int rewardId)
	{
		// The type is worked out from the id, so the caller does not need to know the group.
		return GetMailRewardIcoSptName(rewardId, (int)GetOneRewardType(rewardId));
	}
	#endregion

	#region limit shop
	/// <summary>Price before discount: the item shop's gem price per piece times the count.</summary>
	public static int GetOneLmtShopItemPropOriPrice(int propId, int propNums)
	{
		// Example: if the shop sells 5 for 12 gems, buying 3 costs ceil(12 * 3 / 5) = ceil(7.2) =
		// 8. A missing entry, or one with a count of 0 or less, uses the fixed price instead.
		ItemShopProp shopProp = ItemShopBaseData.Instance.getItemShopPropById(propId);
		if (shopProp == null || shopProp.num <= 0) {
			return propNums * lmtShopPriceForOneItemOutOfShop;
		}
		return Mathf.CeilToInt((float)shopProp.price * propNums / shopProp.num);
	}

	public static string GetOneLmtShopItemPropInfoSptName(int propType, int propId)
	{
		return "propInfo_" + propId;
	}
	#endregion
}
