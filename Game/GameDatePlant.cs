using UnityEngine;

/// <summary>
/// GameDate, plants (pc) and nutrients (yf). A plant has a type number 1..PcNums, which is also its
/// LevelMapType value, a level from 1 to PcMaxLv, a lock state and a way to unlock it. Every kind
/// of nutrient goes into the one nutrient pool of the bag (PropID.allYf), the count the menus show.
/// </summary>
public partial class GameDate
{
	public const int PcNums = 8;
	public const int PcMaxLv = 10;								// VSkillBase knows grades 1..10
	public const int gemPrice_pcUpToTop = 100;
	const int pcUpgradeNeedYfPerLv = 50;						// lv n -> n+1 costs 50 * n nutrients
	const int gemPriceForOneLessYf = 1;
	const int pcUnlockGemPrice = 100;
	const int bigLvNoToUnlockTutorialPc = 3;					// passed levels that open the tutorial plant
	const int bigLvNoForPcShiWanTutorial = 3;
	const int tryPlayLvNoBase = 10000;							// try-play level = 10000 + plant type
	const int yfNumsForOneBagItem = 1;

	/// <summary>Plants in type order: type t is entry t - 1.</summary>
	static readonly LevelMapType[] pcEnumTypeArr = {
		LevelMapType.Fanqie, LevelMapType.Tudou, LevelMapType.Luobo, LevelMapType.Yangcong,
		LevelMapType.Mogu, LevelMapType.Wandou, LevelMapType.Qiezi, LevelMapType.Lajiao
	};
	static readonly VTYangFenType[] pcYfTypeArr = {
		VTYangFenType.FanqieYF, VTYangFenType.TudouYF, VTYangFenType.LuoboYF, VTYangFenType.YangcongYF,
		VTYangFenType.MoguYF, VTYangFenType.WandouYF, VTYangFenType.QieziYF, VTYangFenType.LajiaoYF
	};
	static readonly string[] pcFileNameArr = { "fanqie", "tudou", "luobo", "yangcong", "mogu", "wandou", "qiezi", "lajiao" };
	static readonly PcGetWayType[] pcGetWayArr = {
		PcGetWayType.LockByTutorial,				// Fanqie: owned from the start
		PcGetWayType.LockByAchievementWithPrice,	// Tudou: star reward or gems
		PcGetWayType.LockByTutorial,				// Luobo
		PcGetWayType.LockByGem,						// Yangcong
		PcGetWayType.LockByIap,						// Mogu
		PcGetWayType.LockByAchievementWithPrice,	// Wandou: star reward or gems
		PcGetWayType.LockByGem,						// Qiezi
		PcGetWayType.LockByIap						// Lajiao
	};
	static readonly int[] pcTryPlayTypeArr = { 5, 7, 8 };		// the plants tryToPlayContro has levels for

	static readonly Vector3 pcBoneAniLocalPosInGameReadyMenu = new Vector3(0f, -55f, -10f);
	static readonly Vector3 pcBoneAniLocalPosInPcSelectMenu = new Vector3(0f, 100f, -10f);

	const string key_pcLv = "pcLv_";
	const string key_pcUnlock = "pcUnlock_";
	const string key_usePcType = "usePcTypeInGame_dx";
	const string key_useShiWanPcType = "useShiWanPcTypeInGame_dx";
	const string key_hasTapShiWan = "hasTapPcShiWanBtn_dx";
	const string key_lastSeltPcInPcUpgradeMenu = "lastStoreSeltPcInPcUpgradeMenu_dx";

	public static int pcYfNums_smallBagYangFen = OreDate.productNumsArr_whole[OreDate.productIdArr_smallBagYf - 1];
	public static int pcYfNums_bigBagYangFen = OreDate.productNumsArr_whole[OreDate.productIdArr_bigBagYf - 1];
	/// <summary>The kinds drawn by the last small or big nutrient bag, one per bag item.</summary>
	public static VTYangFenType[] RandomYfArr = new VTYangFenType[0];

	#region plant type numbers
	public static int GetOnePcType(LevelMapType pcEnumType)
	{
		// 0 for a LevelMapType that is no plant.
		return System.Array.IndexOf(pcEnumTypeArr, pcEnumType) + 1;
	}

	public static LevelMapType GetOnePcEnumType(int pcType)
	{
		if (pcType < 1 || pcType > PcNums) {
			return LevelMapType.NULL;
		}
		return pcEnumTypeArr[pcType - 1];
	}

	public static LevelMapType GetOnePcEnumTypeByYfType(VTYangFenType yfType)
	{
		int index = System.Array.IndexOf(pcYfTypeArr, yfType);
		return index < 0 ? LevelMapType.NULL : pcEnumTypeArr[index];
	}

	public static bool IsPcWanDou(int pcType)
	{
		return GetOnePcEnumType(pcType) == LevelMapType.Wandou;
	}

	public static bool IsPcTuDou(int pcType)
	{
		return GetOnePcEnumType(pcType) == LevelMapType.Tudou;
	}
	#endregion

	#region level, lock and use
	public static int GetOnePcLv(int pcType)
	{
		return LoadInt(key_pcLv + pcType, 1);
	}

	public static void SetOnePcLv(int pcType, int lv)
	{
		SaveInt(key_pcLv + pcType, Mathf.Clamp(lv, 1, PcMaxLv));
	}

	/// <summary>
	/// Fanqie is owned from the start and the tutorial plant once its tutorial level is passed;
	/// any other plant once SetIsOnePcUnlock stored it.
	/// </summary>
	public static bool GetIsOnePcUnlock(LevelMapType pcEnumType)
	{
		int pcType = GetOnePcType(pcEnumType);
		if (pcType == 0) {
			return false;
		}
		if (pcEnumType == LevelMapType.Fanqie) {
			return true;
		}
		if (pcGetWayArr[pcType - 1] == PcGetWayType.LockByTutorial && GetHasPassedBigLvNums() >= bigLvNoToUnlockTutorialPc) {
			return true;
		}
		return LoadInt(key_pcUnlock + pcType, 0) == 1;
	}

	public static void SetIsOnePcUnlock(LevelMapType pcEnumType)
	{
		int pcType = GetOnePcType(pcEnumType);
		if (pcType > 0) {
			SaveInt(key_pcUnlock + pcType, 1);
		}
	}

	public static int GetUnlockPcNums()
	{
		int nums = 0;
		for (int i = 0; i < PcNums; i++) {
			if (GetIsOnePcUnlock(pcEnumTypeArr[i])) {
				nums++;
			}
		}
		return nums;
	}

	public static int GetOnePcGemPrice(int pcType)
	{
		return pcUnlockGemPrice;
	}

	public static PcLockStateAndGetWay GetPcLockStateAndGetWay(LevelMapType pcEnumType)
	{
		PcLockStateAndGetWay info = new PcLockStateAndGetWay();
		int pcType = GetOnePcType(pcEnumType);
		info.thelockStateForPc = !GetIsOnePcUnlock(pcEnumType);
		info.theGetWayForPc = pcType > 0 ? pcGetWayArr[pcType - 1] : PcGetWayType.LockByTutorial;
		if (info.theGetWayForPc == PcGetWayType.LockByIap) {
			// Money price of the unlock product, as iapControl lists it.
			info.thePriceForPc = pcEnumType == LevelMapType.Lajiao ? iapControl.iapPrice_UnlockLaJiao : iapControl.iapPrice_UnlockMoGu;
		} else if (info.theGetWayForPc == PcGetWayType.LockByTutorial) {
			info.thePriceForPc = 0;
		} else {
			info.thePriceForPc = GetOnePcGemPrice(pcType);
		}
		return info;
	}

	public static int GetUsePcTypeInGame()
	{
		return LoadInt(key_usePcType, GetOnePcType(LevelMapType.Fanqie));
	}

	public static void SetUsePcTypeInGame(int pcType)
	{
		SaveInt(key_usePcType, pcType);
	}

	public static int GetUseShiWanPcTypeInGame()
	{
		return LoadInt(key_useShiWanPcType, pcTryPlayTypeArr[0]);
	}

	/// <summary>Tapping a try-play button stores its plant; that also ends the try-play tutorial.</summary>
	public static void SetUseShiWanPcTypeInGame(int pcType)
	{
		SaveInt(key_useShiWanPcType, pcType);
		SaveInt(key_hasTapShiWan, 1);
	}

	/// <summary>
	/// The try-play tutorial waits after its level is passed, while no try-play plant is owned and
	/// no try-play button was tapped yet.
	/// </summary>
	public static bool CheckIsWaitTutorialForTapOnePcShiWanBtnInPcUpgradeMenu()
	{
		if (GetHasPassedBigLvNums() < bigLvNoForPcShiWanTutorial || LoadInt(key_hasTapShiWan, 0) == 1) {
			return false;
		}
		for (int i = 0; i < pcTryPlayTypeArr.Length; i++) {
			if (GetIsOnePcUnlock(GetOnePcEnumType(pcTryPlayTypeArr[i]))) {
				return false;
			}
		}
		return true;
	}

	public static bool IsTryPlayLvByLockPcByLvNo(int lvNo)
	{
		return System.Array.IndexOf(pcTryPlayTypeArr, lvNo - tryPlayLvNoBase) >= 0;
	}

	public static LevelMapType GetLastStoreSeltPcEnumTypeInPcUpgradeMenu()
	{
		return GetOnePcEnumType(LoadInt(key_lastSeltPcInPcUpgradeMenu, GetOnePcType(LevelMapType.Fanqie)));
	}

	public static void SetLastStoreSeltPcEnumTypeInPcUpgradeMenu(int pcType)
	{
		SaveInt(key_lastSeltPcInPcUpgradeMenu, pcType);
	}

	/// <summary>After a lost game the player goes back to the map with the plant upgrade menu open.</summary>
	public static void WaitToPcUpgradeInPlayOver()
	{
		PlayOver();
		SetCurrBigLvShowState(BigLvShowState.PcUpgrade);
	}
	#endregion

	#region nutrients
	static int GetYfPoolNums()
	{
		return BagControls.getBagData(PropBaseDataClass.PropID.allYf);
	}

	static void SetYfPoolNums(int nums)
	{
		BagControls.setBagData(PropBaseDataClass.PropID.allYf, Mathf.Max(0, nums));
		PlayerPrefs.Save();
	}

	public static int GetOneYangFenTotalNums(VTYangFenType yfType)
	{
		return GetYfPoolNums();
	}

	public static void UpdateOneYangFenTotalNums(VTYangFenType yfType, int addNums)
	{
		SetYfPoolNums(GetYfPoolNums() + addNums);
	}

	public static int GetOnePcCurrYangFen(LevelMapType pcEnumType)
	{
		return GetYfPoolNums();
	}

	/// <summary>A negative change spends; what gems paid for (pool below the cost) leaves the pool at 0.</summary>
	public static void UpdateOnePcCurrYangFen(LevelMapType pcEnumType, int addNums)
	{
		SetYfPoolNums(GetYfPoolNums() + addNums);
	}

	public static int GetOnePcUpToNextLvNeedYangFen(LevelMapType pcEnumType)
	{
		return GetOnePcLv(GetOnePcType(pcEnumType)) * pcUpgradeNeedYfPerLv;
	}

	public static int GetNeedGemNumForLessPcYfToUpgradePc(LevelMapType pcEnumType, int currYfNums, int needYfNums)
	{
		return Mathf.Max(0, needYfNums - currYfNums) * gemPriceForOneLessYf;
	}

	public static bool HasAnyYfEnoughToUpgradePc()
	{
		for (int pcType = 1; pcType <= PcNums; pcType++) {
			LevelMapType pcEnumType = GetOnePcEnumType(pcType);
			int currYf = GetOnePcCurrYangFen(pcEnumType);
			if (GetIsOnePcUnlock(pcEnumType) && GetOnePcLv(pcType) < PcMaxLv && currYf > 0 && currYf >= GetOnePcUpToNextLvNeedYangFen(pcEnumType)) {
				return true;
			}
		}
		return false;
	}

	public static void GetOneSmallBagYf()
	{
		GetOneRandomYfBag(pcYfNums_smallBagYangFen);
	}

	public static void GetOneBigBagYf()
	{
		GetOneRandomYfBag(pcYfNums_bigBagYangFen);
	}

	/// <summary>Draws one random nutrient kind per bag item into RandomYfArr and stores them.</summary>
	static void GetOneRandomYfBag(int itemNums)
	{
		int numsForOneItem = yfNumsForOneBagItem * (iapBuySuccessMenu.isNeedShowDoubleRewardNums ? 2 : 1);
		RandomYfArr = new VTYangFenType[itemNums];
		for (int i = 0; i < itemNums; i++) {
			RandomYfArr[i] = pcYfTypeArr[Random.Range(0, pcYfTypeArr.Length)];
			UpdateOneYangFenTotalNums(RandomYfArr[i], numsForOneItem);
		}
	}
	#endregion

	#region names, sprites and places in the menus
	public static string GetOnePcYfSptName(LevelMapType pcEnumType)
	{
		return yfIcoSptName;
	}

	public static string GetOnePcYfSptName(int pcType)
	{
		return GetOnePcYfSptName(GetOnePcEnumType(pcType));
	}

	public static string GetPcSptInShopAndReady(int pcType)
	{
		return "Role_" + pcType;
	}

	public static string GetPcnameSptInPcLockMenu(int pcType)
	{
		return "RoleName_" + pcType;
	}

	public static string GetPcNameSptForPcListInShopAndReady(int pcType)
	{
		return "RoleName_" + pcType;
	}

	public static string GetPcNameSptForPcListInPcUpgradeMenu(int pcType)
	{
		return "RoleName_" + pcType;
	}

	public static string GetPcIcoNameSptInGameForPcListInPcUpgradeMenu(int pcType)
	{
		return "RoleIco_" + pcType;
	}

	public static string GetPcPowerSkillIcoSptInGameForPcListInPcUpgradeMenu(int pcType)
	{
		return "RoleSkillIco_" + pcType;
	}

	public static string GetPcPowerSkillNameSptForPcListInPcUpgradeMenu(int pcType)
	{
		return "RoleSkillName_" + pcType;
	}

	public static string GetPcElementSptNameInPcUpgradeMenu(int pcType)
	{
		return "RoleElement_" + pcType;
	}

	public static string GetOnePcIapPriceSptName(int pcType)
	{
		return "RoleIapPrice_" + pcType;
	}

	public static string GetPcPowerSkillTextStrForPcListInPcUpgradeMenu(int pcType)
	{
		switch (GetOnePcEnumType(pcType)) {
		case LevelMapType.Fanqie: return mulLanguageTextData.heroPowerSkillInfo_fanQie;
		case LevelMapType.Tudou: return mulLanguageTextData.heroPowerSkillInfo_tuDou;
		case LevelMapType.Luobo: return mulLanguageTextData.heroPowerSkillInfo_luoBo;
		case LevelMapType.Yangcong: return mulLanguageTextData.heroPowerSkillInfo_yangCong;
		case LevelMapType.Mogu: return mulLanguageTextData.heroPowerSkillInfo_moGu;
		case LevelMapType.Wandou: return mulLanguageTextData.heroPowerSkillInfo_wanDou;
		case LevelMapType.Qiezi: return mulLanguageTextData.heroPowerSkillInfo_qieZi;
		case LevelMapType.Lajiao: return mulLanguageTextData.heroPowerSkillInfo_laJiao;
		}
		return string.Empty;
	}

	public static string GetPcNameStrInPcChooseMenu(int pcType)
	{
		switch (GetOnePcEnumType(pcType)) {
		case LevelMapType.Fanqie: return mulLanguageTextData.roleName_fanQie;
		case LevelMapType.Tudou: return mulLanguageTextData.roleName_tuDou;
		case LevelMapType.Luobo: return mulLanguageTextData.roleName_luoBo;
		case LevelMapType.Yangcong: return mulLanguageTextData.roleName_yangCong;
		case LevelMapType.Mogu: return mulLanguageTextData.roleName_moGu;
		case LevelMapType.Wandou: return mulLanguageTextData.roleName_wanDou;
		case LevelMapType.Qiezi: return mulLanguageTextData.roleName_qeiZi;
		case LevelMapType.Lajiao: return mulLanguageTextData.roleName_laJiao;
		}
		return string.Empty;
	}

	/// <summary>What one cleared piece of the plant's kind scores at that plant level (score table, as LevelMapData.CreateScoreByLine).</summary>
	public static int GetPcCleanScoreNum(int pcType, int pcLv)
	{
		HeroScore heroScore = LevelMapScore.Instance.getHeroScore(pcType);
		return heroScore.scoreByLine[0] + heroScore.scoreByLineOffset * (pcLv - 1);
	}

	/// <summary>The plant's prefab, by 0-based index (type - 1), as HeroManage loads it.</summary>
	public static Object GetPcSpineFromLoadSpinePfb(int pcIndex)
	{
		return Resources.Load("3D/Prefab/" + pcFileNameArr[pcIndex]);
	}

	public static string GetPcNameFromLoadSpinePfb(int pcIndex)
	{
		return pcFileNameArr[pcIndex];
	}

	/// <summary>One plant is shown at a time, so every plant stands on the same spot.</summary>
	public static Vector3 GetOnePcBoneAniLocalPosInGameReadyMenu(int pcType)
	{
		return pcBoneAniLocalPosInGameReadyMenu;
	}

	public static Vector3 GetOnePcBoneAniLocalPosInPcSelectGameReadyChildMenu(int pcType)
	{
		return pcBoneAniLocalPosInPcSelectMenu;
	}
	#endregion

	/// <summary>Lock state, price (gems, or money for LockByIap) and way to unlock of one plant.</summary>
	public class PcLockStateAndGetWay
	{
		public bool thelockStateForPc;
		public int thePriceForPc;
		public PcGetWayType theGetWayForPc;
	}
}
