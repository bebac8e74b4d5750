using System.Collections.Generic;

/// <summary>
/// 三星奖励. The props given the first time a level is won with three (gold) stars, by reward id
/// (the level table names each level's reward id).
/// </summary>
public class SamsungRewardBaseData
{
	private static SamsungRewardBaseData me;

	private Dictionary<int, List<SamsungRewardProp>> _data;

	public static SamsungRewardBaseData Instance
	{
		get
		{
			if (me == null)
			{
				me = new SamsungRewardBaseData();
			}
			return me;
		}
	}

	/// <summary>
	/// 通过表格初始化数据. One row per reward: its id and its props as "propId,num|propId,num".
	/// </summary>
	/// <param name="blnLoacle">如果为false将会使用服务器端的JSON</param>
	public void InitDataByTable(bool blnLoacle)
	{
		_data = new Dictionary<int, List<SamsungRewardProp>>();
		Dictionary<string, object> temDic = null;
		if (blnLoacle == false)
		{
			temDic = TJSONReader.Instance.ReadJsonFile(TJsonFilePath.JsonTables[(int)ConfigTableName.SamsungReward]);
		}
		else
		{
			temDic = TJSONReader.Instance.ReadJsonStreamingFile(TJsonFilePath.JsonTables[(int)ConfigTableName.SamsungReward]);
		}
		for (int i = 0; i < temDic.Count - 1; i++)
		{
			Dictionary<string, object> item = (Dictionary<string, object>)temDic[i.ToString()];
			List<SamsungRewardProp> props = new List<SamsungRewardProp>();
			string[] pairs = TJSONReader.ToStringArray(item["props"]);
			for (int k = 0; k < pairs.Length; k++)
			{
				string[] pair = pairs[k].Split(',');
				props.Add(new SamsungRewardProp(int.Parse(pair[0]), int.Parse(pair[1])));
			}
			_data.Add(TJSONReader.ToInt(item["id"]), props);
		}
	}

	public int getSamsungRewardPropCount(int id)
	{
		return getSamsungRewardProp(id).Count;
	}

	/// <summary>
	/// The reward's props; an id not in the table has none.
	/// </summary>
	public List<SamsungRewardProp> getSamsungRewardProp(int id)
	{
		List<SamsungRewardProp> props;
		if (!_data.TryGetValue(id, out props))
		{
			return new List<SamsungRewardProp>();
		}
		return props;
	}
}
