using System.Collections.Generic;
using LitJson;

/// <summary>
/// The mystery shop round and its entries.
/// </summary>
public class SecretShopMarketActivity : TActivityBean
{
	private List<SecretShopItem> shopItems = new List<SecretShopItem>();

	public SecretShopMarketActivity()
	{
	}

	public SecretShopMarketActivity(JsonData data) : base(data)
	{
		JsonData list = ArrayOf(data, "shop");
		if (list != null)
		{
			for (int i = 0; i < list.Count; i++)
			{
				shopItems.Add(new SecretShopItem(list[i]));
			}
		}
	}

	public int GetShopListCount()
	{
		return shopItems.Count;
	}

	/// <summary>The entry at index (1-based), or null past the list.</summary>
	public SecretShopItem GetShopItem(int index)
	{
		if (index < 1 || index > shopItems.Count)
		{
			return null;
		}
		return shopItems[index - 1];
	}
}
