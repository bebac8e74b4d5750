using LitJson;

/// <summary>
/// One fake-coin exchange of the daily mission. Type 1 is paid from the running coin total, Type
/// 2 is unlocked once per round by the coins of one game; Num is the coins needed.
/// </summary>
public class DailyMissonExchange
{
	public class ExchangeItem
	{
		public int Id;
		public int Num;
	}

	public int Type;
	public int Num;
	public ExchangeItem[] ExchangeItemList;

	public DailyMissonExchange(JsonData data)
	{
		Type = (int)data["type"];
		Num = (int)data["num"];
		JsonData items = data["items"];
		int count = (items != null && items.IsArray) ? items.Count : 0;
		ExchangeItemList = new ExchangeItem[count];
		for (int i = 0; i < count; i++)
		{
			ExchangeItemList[i] = new ExchangeItem();
			ExchangeItemList[i].Id = (int)items[i]["id"];
			ExchangeItemList[i].Num = (int)items[i]["num"];
		}
	}
}
