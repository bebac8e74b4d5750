using UnityEngine;

/// <summary>
/// 埋点: the game's analytics events. Each point builds its event name and its values (key, value,
/// key, value...) from its arguments and hands them to the platform's collectUserData.
/// The "First..." points are sent once per item on this device; the game keeps the sign in
/// PlayerPrefs.
/// </summary>
public class BuriedPoint
{
	/// <summary>
	/// Gem costs that are not an item bought with gems.
	/// </summary>
	public enum GemCostType
	{
		openTreasureBox,	//开宝箱
	}

	/// <summary>
	/// Items bought with gems; the values are the item ids of CollectGemItemPoint(int).
	/// </summary>
	public enum theGemItemBuyType
	{
		buy_wandou = 8,
		buy_tudou = 9,
		buy_yangcong = 10,
		buy_mogu = 11,
		buy_lajiao = 12,
		buy_qiezi = 13,
		buy_huluobo = 14,
		buy_mubao = 15,		//营养剂不足时用钻石补
	}

	/// <summary>
	/// Game functions; the values are the ids of YouXiGongNengPoint(int).
	/// </summary>
	public enum theYouxigongnengPointType
	{
		PanZi_DengJi = 16,	//盘子升级
	}

	private const string firstSignKeyHead = "BuriedPoint_First_";
	private const string turntableTimesKey = "BuriedPoint_TurntableTimes";

	private static void Collect(string eventName, params string[] keysAndValues)
	{
		PlatformInterface.getInstance().collectUserData(eventName, keysAndValues);
	}

	/// <summary>
	/// True the first time it is asked for this sign on this device.
	/// </summary>
	private static bool TakeFirstSign(string sign)
	{
		string key = firstSignKeyHead + sign;
		if (PlayerPrefs.GetInt(key, 0) == 1)
		{
			return false;
		}
		PlayerPrefs.SetInt(key, 1);
		return true;
	}

	//游戏功能
	public static void YouXiGongNengPoint(int functionId)
	{
		Collect("YouXiGongNeng", "function", functionId.ToString());
	}

	public static void YouXiGongNengPoint(theYouxigongnengPointType functionType)
	{
		YouXiGongNengPoint((int)functionType);
	}

	//道具使用
	public static void CollectUseItemPoint(int itemId)
	{
		Collect("UseItem", "item", itemId.ToString());
	}

	//付费道具
	public static void CollectPriceItemPoint(int itemId)
	{
		Collect("PriceItem", "item", itemId.ToString());
	}

	public static void CollectFirstPriceItemPoint(int itemId)
	{
		if (TakeFirstSign("PriceItem_" + itemId))
		{
			Collect("FirstPriceItem", "item", itemId.ToString());
		}
	}

	public static void CollectPriceItemDetailPoint(int levelIndex, int itemId)
	{
		Collect("PriceItemDetail", "level", levelIndex.ToString(), "item", itemId.ToString());
	}

	//关卡使用道具
	public static void CollectGuanKaShiYongDaoJuPoint(int levelIndex)
	{
		Collect("GuanKaShiYongDaoJu", "level", levelIndex.ToString());
	}

	//钻石购买
	public static void CollectGemItemPoint(int itemId)
	{
		Collect("GemItem", "item", itemId.ToString());
	}

	public static void CollectGemItemPoint(theGemItemBuyType buyType)
	{
		CollectGemItemPoint((int)buyType);
	}

	public static void CollectGemItemPoint(GemCostType costType)
	{
		Collect("GemCost", "cost", costType.ToString());
	}

	//关卡
	public static void CollectStartStagePoint(int levelIndex)
	{
		Collect("StartStage", "level", levelIndex.ToString());
	}

	public static void CollectStageWinPoint(int levelIndex)
	{
		Collect("StageWin", "level", levelIndex.ToString());
	}

	public static void CollectStageWinStepsPoint(int levelIndex, int steps)
	{
		Collect("StageWinSteps", "level", levelIndex.ToString(), "steps", steps.ToString());
	}

	public static void CollectReviveClearStagePoint(int levelIndex)
	{
		Collect("ReviveClearStage", "level", levelIndex.ToString());
	}

	public static void CollectStageLosePoint(int levelIndex)
	{
		Collect("StageLose", "level", levelIndex.ToString());
	}

	public static void CollectStageDrainPoint(int levelIndex)
	{
		Collect("StageDrain", "level", levelIndex.ToString());
	}

	public static void CollectLoseBoradPoint(int choice)
	{
		Collect("LoseBorad", "choice", choice.ToString());
	}

	//奖牌
	public static void CollectTongPaiPoint(int levelIndex)
	{
		Collect("TongPai", "level", levelIndex.ToString());
	}

	public static void CollectYinPaiPoint(int levelIndex)
	{
		Collect("YinPai", "level", levelIndex.ToString());
	}

	public static void CollectJinPaiPoint(int levelIndex)
	{
		Collect("JinPai", "level", levelIndex.ToString());
	}

	public static void CollectTongGuanJiangPaiPoint(int levelIndex, int medal)
	{
		Collect("TongGuanJiangPai", "level", levelIndex.ToString(), "medal", medal.ToString());
	}

	//付费关卡
	public static void CollectIapGameStagePoint(int levelIndex)
	{
		Collect("IapGameStage", "level", levelIndex.ToString());
	}

	public static void CollectFirstIapGameStagePoint(int levelIndex)
	{
		if (TakeFirstSign("IapGameStage"))
		{
			Collect("FirstIapGameStage", "level", levelIndex.ToString());
		}
	}

	//星级礼包
	public static void XZLiBaoPoint(int bagId)
	{
		Collect("XZLiBao", "bag", bagId.ToString());
	}

	//成就
	public static void CollectAchivePoint(int achiId)
	{
		Collect("Achive", "achievement", achiId.ToString());
	}

	//活动
	public static void ClickActivityPoint(int activityId)
	{
		Collect("ClickActivity", "activity", activityId.ToString());
	}

	public static void CollectActivityPoint(int activityId)
	{
		Collect("Activity", "activity", activityId.ToString());
	}

	public static void CollectActivityXianShiNaHaoLiPoint(int packetIndex)
	{
		Collect("ActivityXianShiNaHaoLi", "packet", packetIndex.ToString());
	}

	public static void CollectActivityXianShiNaHaoLiPoint(ActivityXianShiNaHaoLiArea area, int itemId)
	{
		Collect("ActivityXianShiNaHaoLi", "area", area.ToString(), "item", itemId.ToString());
	}

	public static void CollectActivityShuCaiQiYuanDuiHuanPoint(int exchangeId)
	{
		Collect("ActivityShuCaiQiYuanDuiHuan", "exchange", exchangeId.ToString());
	}

	public static void CollectActivityLianXuDengLuHuoDongPoint(int dayNo)
	{
		Collect("ActivityLianXuDengLuHuoDong", "day", dayNo.ToString());
	}

	//转盘
	public static void TurntableTimesPoint()
	{
		int times = PlayerPrefs.GetInt(turntableTimesKey, 0) + 1;
		PlayerPrefs.SetInt(turntableTimesKey, times);
		Collect("TurntableTimes", "times", times.ToString());
	}

	public static void TurntableGetNewPoint(int choice)
	{
		Collect("TurntableGetNew", "choice", choice.ToString());
	}

	//签到
	public static void CollectRegistDayPoint(int day)
	{
		Collect("RegistDay", "day", day.ToString());
	}

	//教学
	public static void CollectTeachPoint(int step)
	{
		Collect("Teach", "step", step.ToString());
	}

	public static void CollectRoleTeachPoint()
	{
		Collect("RoleTeach");
	}
}
