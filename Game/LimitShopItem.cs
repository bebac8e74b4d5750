using LitJson;

/// <summary>
/// One entry of the limited shop: its id (its place in the list, from 1), its price in percent of
/// the normal price and its contents.
/// </summary>
public class LimitShopItem
{
	public class LShopItem
	{
		public int Id;
		public int Num;
		public int Type;
	}

	public int Id;
	public int Percent;
	public LShopItem[] ItemList;

	public LimitShopItem(JsonData data)
	{
		Id = (int)data["id"];
		Percent = (int)data["percent"];
		JsonData items = data["items"];
		int count = (items != null && items.IsArray) ? items.Count : 0;
		ItemList = new LShopItem[count];
		for (int i = 0; i < count; i++)
		{
			ItemList[i] = new LShopItem();
			ItemList[i].Id = (int)items[i]["id"];
			ItemList[i].Num = (int)items[i]["num"];
			ItemList[i].Type = (int)items[i]["type"];
		}
	}
}
