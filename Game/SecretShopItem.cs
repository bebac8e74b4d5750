using LitJson;

/// <summary>
/// One entry of the mystery shop. Percent holds its price in gems.
/// </summary>
public class SecretShopItem
{
	public class SShopItem
	{
		public int Id;
		public int Num;
	}

	public int Percent;
	public SShopItem[] ItemList;

	public SecretShopItem(JsonData data)
	{
		Percent = (int)data["percent"];
		JsonData items = data["items"];
		int count = (items != null && items.IsArray) ? items.Count : 0;
		ItemList = new SShopItem[count];
		for (int i = 0; i < count; i++)
		{
			ItemList[i] = new SShopItem();
			ItemList[i].Id = (int)items[i]["id"];
			ItemList[i].Num = (int)items[i]["num"];
		}
	}
}
