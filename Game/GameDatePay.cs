using UnityEngine;

/// <summary>
/// GameDate, pay records: buy-once signs of the iap bags, the "BuDan" list of paid iap numbers whose
/// rewards wait to be handed out (kept as a string "no,no,..."), iap numbers and sprites of the
/// bags, and the saved counts of the buried (analytics) points.
/// </summary>
public partial class GameDate
{
	const int playTimesToShowChaoZhiBag = 6;					// the tutorial shows the bag every 6 games

	/// <summary>Limit-time packets on sale, parallel to iapControl.iapLmtTimeActivityBagPriceArr.</summary>
	static readonly iapControl.IapProductNo[] lmtTimePacketIapNoArr = {
		iapControl.IapProductNo.Rmb3Bag_limitTimeBagActivity,
		iapControl.IapProductNo.Rmb20Bag_limitTimeBagActivity
	};

	const string key_buDanIapNos = "buDanIapNosString_dx";
	const string key_hasBuyCheapestIapGemBag = "hasBuyOnceCheapestIapGemBag_dx";
	const string key_hasBuyIapHaoHuaBag = "hasBuyOnceIapHaoHuaBag_dx";
	const string key_hasBuyTiYanBag = "hasBuyTiYanBag_dx";
	const string key_hasBuyIapForeverPower = "hasBuyIapForeverPower_dx";
	const string key_buriedPointActive = "buriedPointActive_";
	const string key_buriedPointBuyPropWithGems = "buriedPointBuyPropWithGems_";
	const string key_buriedPointStageUsePc = "buriedPointStageUsePc_";
	const string key_buriedPointPcLvUp = "buriedPointPcLvUp_";

	/// <summary>PlayTimes when the special bag was last shown.</summary>
	static int playTimesAtLastShowChaoZhiBag = 0;

	#region buy-once signs
	public static bool GetHasBuyOnceSignForCheapestIapGemBag()
	{
		return LoadInt(key_hasBuyCheapestIapGemBag, 0) == 1;
	}

	public static void SetHasBuyOnceSignForCheapestIapGemBag()
	{
		SaveInt(key_hasBuyCheapestIapGemBag, 1);
	}

	public static bool GetHasBuyOnceSignForIapHaoHuaBag()
	{
		return LoadInt(key_hasBuyIapHaoHuaBag, 0) == 1;
	}

	public static void SetHasBuyOnceSignForIapHaoHuaBag()
	{
		SaveInt(key_hasBuyIapHaoHuaBag, 1);
	}

	public static bool GetHasBuyTiYanBagSign()
	{
		return LoadInt(key_hasBuyTiYanBag, 0) == 1;
	}

	public static void SetHasBuyTiYanBagSign()
	{
		SaveInt(key_hasBuyTiYanBag, 1);
	}

	public static void SetHasBuyIapForeverPowerSign()
	{
		SaveInt(key_hasBuyIapForeverPower, 1);
	}
	#endregion

	#region BuDan: paid iap numbers waiting for their rewards
	static string GetBuDanIapNosString()
	{
		return PlayerPrefs.GetString(key_buDanIapNos, string.Empty);
	}

	static void SetBuDanIapNosString(string iapNosStr)
	{
		PlayerPrefs.SetString(key_buDanIapNos, iapNosStr);
		PlayerPrefs.Save();
	}

	public static void AddBuDanIapNosString(int iapNo)
	{
		string iapNosStr = GetBuDanIapNosString();
		SetBuDanIapNosString(iapNosStr.Length == 0 ? iapNo.ToString() : iapNosStr + "," + iapNo);
	}

	/// <summary>The oldest waiting iap number, -1 when none waits.</summary>
	public static int GetFirstIapNoInBuDanIapNosString()
	{
		string iapNosStr = GetBuDanIapNosString();
		if (iapNosStr.Length == 0) {
			return -1;
		}
		return int.Parse(iapNosStr.Split(',')[0]);
	}

	public static void SubFirstBuDanIapNoInIapNosString()
	{
		string iapNosStr = GetBuDanIapNosString();
		int commaIndex = iapNosStr.IndexOf(',');
		SetBuDanIapNosString(commaIndex < 0 ? string.Empty : iapNosStr.Substring(commaIndex + 1));
	}
	#endregion

	#region iap numbers and bag sprites
	public static iapControl.IapProductNo GetUnlockPcIapNoBySeltPcEnumType(LevelMapType pcEnumType)
	{
		switch (pcEnumType) {
		case LevelMapType.Lajiao: return iapControl.IapProductNo.UnlockLaJiao;
		case LevelMapType.Yangcong: return iapControl.IapProductNo.pcTiYanLiBao_yangCong;
		}
		return iapControl.IapProductNo.UnlockMoGu;						// Mogu, the other plant sold for money
	}

	/// <summary>Index of the packet whose price is nearest to the given one.</summary>
	static int GetLmtTimePacketIndexByPrice(int price)
	{
		int[] priceArr = iapControl.iapLmtTimeActivityBagPriceArr;
		int index = 0;
		for (int i = 1; i < priceArr.Length; i++) {
			if (Mathf.Abs(priceArr[i] - price) < Mathf.Abs(priceArr[index] - price)) {
				index = i;
			}
		}
		return index;
	}

	public static iapControl.IapProductNo GetIapNoForOneLmtTimePacketByPrice(int price)
	{
		return lmtTimePacketIapNoArr[GetLmtTimePacketIndexByPrice(price)];
	}

	public static string GetLmtTimePacketPriceSptName(int price)
	{
		return iapControl.iapLmtTimeActivityBagPriceSptNameArr[GetLmtTimePacketIndexByPrice(price)];
	}

	public static string GetLmtTimePacketTipSptNameByPrice(int price)
	{
		return iapControl.iapLmtTimeActivityBagTipSptNameArr[GetLmtTimePacketIndexByPrice(price)];
	}

	/// <summary>LIHUAN sells the experience bag for money, every other CorType for gems.</summary>
	public static string GetTiYanBagPriceIcoSptNameBy(CorSpecification.CorType corType)
	{
		return corType == CorSpecification.CorType.LIHUAN ? "tiYanBagPrice_rmb" : "tiYanBagPrice_gem";
	}

	public static string GetTiYanBagInfoSptNameBy(CorSpecification.CorType corType)
	{
		return "tiYanBagInfo_" + corType;
	}

	/// <summary>The special (chao zhi) bag is offered again after every few normal games.</summary>
	public static bool GetIsShowIapSpecialBagForChaoZhi()
	{
		return PlayTimes - playTimesAtLastShowChaoZhiBag >= playTimesToShowChaoZhiBag;
	}

	public static void ResetPlayNormalGameTotalTimesForShowIapSpeicalBagForChaoZhi()
	{
		playTimesAtLastShowChaoZhiBag = PlayTimes;
	}
	#endregion

	#region buried points, counted in the save
	static void AddOneBuriedPointCount(string key, int addNums)
	{
		SaveInt(key, LoadInt(key, 0) + addNums);
	}

	/// <summary>
	/// One more joining of an activity: 0 daily mission play, 1 coin exchange, 2 one-game reward,
	/// 3 login award, 4 limit-time packet, 5 limit shop.
	/// </summary>
	public static void CheckIsStoreBuriedPointForOneActive(int activeBuriedPointNo)
	{
		AddOneBuriedPointCount(key_buriedPointActive + activeBuriedPointNo, 1);
	}

	public static void StoreBuriedPointForBuyPropsWithGems(int propType, int propId, int propNums)
	{
		AddOneBuriedPointCount(key_buriedPointBuyPropWithGems + propId, propNums);
	}

	/// <summary>One more level started with the plant in use.</summary>
	public static void StoreBuriedPointForCollectStageUseVegetablesPoint()
	{
		AddOneBuriedPointCount(key_buriedPointStageUsePc + GetUsePcTypeInGame(), 1);
	}

	/// <summary>The highest level each plant was raised to.</summary>
	public static void StoreBuriedPointForCollectVegetablesLevelUpPoint(LevelMapType pcEnumType, int pcLv)
	{
		string key = key_buriedPointPcLvUp + GetOnePcType(pcEnumType);
		SaveInt(key, Mathf.Max(LoadInt(key, 0), pcLv));
	}
	#endregion
}
