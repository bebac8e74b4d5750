using System.Collections.Generic;

/// <summary>
/// 每日宝箱. The prizes of each daily chest (1 to 4), with the weight (drop) of each prize.
/// </summary>
public class ChestBaseData
{
	private static ChestBaseData me;

	private Dictionary<int, List<ItemChestProp>> _data;

	public static ChestBaseData Instance
	{
		get
		{
			if (me == null)
			{
				me = new ChestBaseData();
			}
			return me;
		}
	}

	/// <summary>
	/// 通过表格初始化数据. One row per prize: the chest id, the prop id, its count and weight.
	/// </summary>
	/// <param name="blnLoacle">如果为false将会使用服务器端的JSON</param>
	public void InitDataByTable(bool blnLoacle)
	{
		_data = new Dictionary<int, List<ItemChestProp>>();
		Dictionary<string, object> temDic = null;
		if (blnLoacle == false)
		{
			temDic = TJSONReader.Instance.ReadJsonFile(TJsonFilePath.JsonTables[(int)ConfigTableName.Chest]);
		}
		else
		{
			temDic = TJSONReader.Instance.ReadJsonStreamingFile(TJsonFilePath.JsonTables[(int)ConfigTableName.Chest]);
		}
		for (int i = 0; i < temDic.Count - 1; i++)
		{
			Dictionary<string, object> item = (Dictionary<string, object>)temDic[i.ToString()];
			int chestId = TJSONReader.ToInt(item["chest"]);
			if (!_data.ContainsKey(chestId))
			{
				_data.Add(chestId, new List<ItemChestProp>());
			}
			_data[chestId].Add(new ItemChestProp(TJSONReader.ToInt(item["itemid"]), TJSONReader.ToInt(item["num"]), TJSONReader.ToInt(item["drop"])));
		}
	}

	/// <summary>
	/// The chest's prizes; the list is the table's own, so callers copy a prize before changing it.
	/// </summary>
	public List<ItemChestProp> getItemChestList(int chestId)
	{
		// A chest not in the table throws KeyNotFoundException.
		return _data[chestId];
	}
}
