using LitJson;

/// <summary>
/// One limited-time packet: its id (its place in the list, from 1), its price in RMB and its
/// contents.
/// </summary>
public class LimitPacket
{
	public class LPacketItem
	{
		public int Id;
		public int Num;
		public int Type;
	}

	public int Id;
	public int RMB;
	public LPacketItem[] ItemList;

	public LimitPacket(JsonData data)
	{
		Id = (int)data["id"];
		RMB = (int)data["rmb"];
		JsonData items = data["items"];
		int count = (items != null && items.IsArray) ? items.Count : 0;
		ItemList = new LPacketItem[count];
		for (int i = 0; i < count; i++)
		{
			ItemList[i] = new LPacketItem();
			ItemList[i].Id = (int)items[i]["id"];
			ItemList[i].Num = (int)items[i]["num"];
			ItemList[i].Type = (int)items[i]["type"];
		}
	}
}
