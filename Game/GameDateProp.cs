using UnityEngine;

/// <summary>
/// GameDate, gems, props and the prop shop. Gems are kept here; radars, bombs, add-one-step,
/// plant exchange and torches are the bag's counts (BagControls, the counts the level's tools use),
/// which the bag keeps within each prop's limit of the prop table. The shop sells props by number
/// 1..5, prop id 400 + number; its packs (count and price) come from the item shop table.
/// </summary>
public partial class GameDate
{
	const int shopPropIdBase = 400;
	const int onePropNumInShop = 1;				// props in one pack when the shop table has no row
	const int onePropPriceInShop = 10;			// gems for one pack when the shop table has no row

	const string gemIcoSptName = "icon_gem01";
	const string yfIcoSptName = "UI_Nutrient_0";		// one icon for the one nutrient pool

	const string key_totalGemNum = "totalGemNum_dx";

	/// <summary>
	/// Shop pictures by prop number minus one, numbers 1 and 2 swapped (bomb first).
	/// </summary>
	public static readonly string[] propIcoSptNamesArr_new = {
		GetPropIcoSptNameInShop(shopPropIdBase + 2),
		GetPropIcoSptNameInShop(shopPropIdBase + 1),
		GetPropIcoSptNameInShop(shopPropIdBase + 3),
		GetPropIcoSptNameInShop(shopPropIdBase + 4),
		GetPropIcoSptNameInShop(shopPropIdBase + 5)
	};

	#region gems
	public static int GetTotalGemNum()
	{
		return LoadInt(key_totalGemNum, 0);
	}

	public static void SetTotalGemNum(int gemNum)
	{
		SaveInt(key_totalGemNum, Mathf.Max(0, gemNum));
	}
	#endregion

	#region props
	public static int GetTotalLeiDaNums()
	{
		return GetBagPropNums(PropBaseDataClass.PropID.radar);
	}

	/// <summary>
	/// The bag keeps radars among the battle props; setBagData has no radar group, so the change
	/// goes through updateBagData, which clamps to the prop's limit.
	/// </summary>
	public static void SetTotalLeiDaNums(int nums)
	{
		BagControls.updateBagData(PropBaseDataClass.PropID.radar, Mathf.Max(0, nums) - GetTotalLeiDaNums());
		PlayerPrefs.Save();
	}

	public static int GetTotalBombNums()
	{
		return GetBagPropNums(PropBaseDataClass.PropID.bomb);
	}

	public static void SetTotalBombNums(int nums)
	{
		SetBagPropNums(PropBaseDataClass.PropID.bomb, nums);
	}

	public static int GetTotalPropNumForTorch()
	{
		return GetBagPropNums(PropBaseDataClass.PropID.torch);
	}

	public static void SetTotalPropNumForTorch(int nums)
	{
		SetBagPropNums(PropBaseDataClass.PropID.torch, nums);
	}

	public static void UpdateTotalPropNumsForTorch(int addNums)
	{
		SetTotalPropNumForTorch(GetTotalPropNumForTorch() + addNums);
	}

	public static void UpdateTotalPropNumsForAddStepsForOne(int addNums)
	{
		SetBagPropNums(PropBaseDataClass.PropID.stepNum, GetBagPropNums(PropBaseDataClass.PropID.stepNum) + addNums);
	}

	public static void UpdateTotalPropNumsForHeroPosTrans(int addNums)
	{
		SetBagPropNums(PropBaseDataClass.PropID.changePosition, GetBagPropNums(PropBaseDataClass.PropID.changePosition) + addNums);
	}

	/// <summary>
	/// How many of one prop the player owns, by prop id.
	/// </summary>
	static int GetOnePropTotalNums(int propId)
	{
		if (propId == (int)PropBaseDataClass.PropID.radar)
		{
			return GetTotalLeiDaNums();
		}
		if (propId == (int)PropBaseDataClass.PropID.gemStone)
		{
			return GetTotalGemNum();
		}
		return GetBagPropNums((PropBaseDataClass.PropID)propId);
	}

	static int GetBagPropNums(PropBaseDataClass.PropID propId)
	{
		return Mathf.Max(0, BagControls.getBagData(propId));
	}

	static void SetBagPropNums(PropBaseDataClass.PropID propId, int nums)
	{
		BagControls.setBagData(propId, Mathf.Max(0, nums));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// A prop's icon by prop id: one for gems, one for all nutrients, "UI_Prop_" + id for the rest.
	/// </summary>
	public static string GetPropSptName(int propId)
	{
		if (propId == (int)PropBaseDataClass.PropID.gemStone)
		{
			return gemIcoSptName;
		}
		if ((propId >= (int)PropBaseDataClass.PropID.FanqieYF && propId <= (int)PropBaseDataClass.PropID.LajiaoYF)
			|| propId == (int)PropBaseDataClass.PropID.allYf
			|| propId == (int)PropBaseDataClass.PropID.bigYF || propId == (int)PropBaseDataClass.PropID.smallYF)
		{
			return yfIcoSptName;
		}
		return "UI_Prop_" + propId;
	}
	#endregion

	#region prop shop
	/// <summary>
	/// The shop table's pack of a prop id; null when the table is not loaded or has no such row.
	/// </summary>
	static ItemShopProp GetShopItem(int propId)
	{
		ItemShopBaseData shopData = ItemShopBaseData.Instance;
		if (shopData == null || shopData.getItemShopList() == null)
		{
			return null;
		}
		return shopData.getItemShopPropById(propId);
	}

	/// <summary>
	/// The price in gems of one pack, by prop number.
	/// </summary>
	public static int GetOnePropPriceInShop(int propNo)
	{
		return GetPropWholePriceInShop(shopPropIdBase + propNo);
	}

	/// <summary>
	/// The price in gems of one pack, by prop id.
	/// </summary>
	public static int GetPropWholePriceInShop(int propId)
	{
		ItemShopProp shopItem = GetShopItem(propId);
		return shopItem != null ? shopItem.price : onePropPriceInShop;
	}

	/// <summary>
	/// How many props one pack holds, by prop id.
	/// </summary>
	public static int GetOnePropNumInShop(int propId)
	{
		ItemShopProp shopItem = GetShopItem(propId);
		return shopItem != null ? shopItem.num : onePropNumInShop;
	}

	/// <summary>
	/// Whether one more pack, by prop number, would go over the prop's limit.
	/// </summary>
	public static bool CheckOnePropWillMoreThanMaxNumOrNot(int propNo)
	{
		return CheckOnePropWillMoreThanMaxNumOrNotWithPropId(shopPropIdBase + propNo);
	}

	/// <summary>
	/// Whether one more pack, by prop id, would go over the prop's limit in the prop table.
	/// </summary>
	public static bool CheckOnePropWillMoreThanMaxNumOrNotWithPropId(int propId)
	{
		PropClass propData = PropBaseDataClass.Instance.getPropData(propId);
		if (propData == null)
		{
			return false;
		}
		return GetOnePropTotalNums(propId) + GetOnePropNumInShop(propId) > propData._limitOwn;
	}

	/// <summary>
	/// The warning that a prop would go over its limit.
	/// </summary>
	public static string GetOnePropWillMoreThanMaxNumText(int propId)
	{
		return GetOnePropWillMoreThanMaxNumTextForActivity(propId);
	}

	/// <summary>
	/// A pack's picture in the shop, by prop id: "shop_icon" + the prop number in two digits.
	/// </summary>
	public static string GetPropIcoSptNameInShop(int propId)
	{
		return "shop_icon" + (propId % shopPropIdBase).ToString("00");
	}

	/// <summary>
	/// A pack's description in the shop, by prop id: "shop_info" + the prop number in two digits.
	/// </summary>
	public static string GetPropInfoSptNameInShop(int propId)
	{
		return "shop_info" + (propId % shopPropIdBase).ToString("00");
	}
	#endregion
}
