using System.Collections.Generic;
using LitJson;

/// <summary>
/// The limited shop round and its entries.
/// </summary>
public class LimitShopMarketActivity : TActivityBean
{
	private List<LimitShopItem> shopItems = new List<LimitShopItem>();

	public LimitShopMarketActivity()
	{
	}

	public LimitShopMarketActivity(JsonData data) : base(data)
	{
		JsonData list = ArrayOf(data, "shop");
		if (list != null)
		{
			for (int i = 0; i < list.Count; i++)
			{
				shopItems.Add(new LimitShopItem(list[i]));
			}
		}
	}

	public int GetShopListCount()
	{
		return shopItems.Count;
	}

	/// <summary>The entry at index (1-based), or null past the list.</summary>
	public LimitShopItem GetShopItem(int index)
	{
		if (index < 1 || index > shopItems.Count)
		{
			return null;
		}
		return shopItems[index - 1];
	}
}
