using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 掉落蔬菜. Each drop set of the table lists the vegetable types a level is made of and the
/// weight with which each one falls. StartNewLevel picks the set of the level being started;
/// GetRandomVeg then draws from it.
/// </summary>
public class LevelDropData
{
	private class DropSet
	{
		public int[] types;
		public int[] weights;
	}

	private static LevelDropData me;

	private Dictionary<int, DropSet> _data;

	/// <summary>
	/// Types shown in the level being played, after the hero has taken its place among them.
	/// </summary>
	public int[] arrDisplayTypes = new int[0];

	private int[] arrDropWeights = new int[0];

	public static LevelDropData instance
	{
		get
		{
			if (me == null)
			{
				me = new LevelDropData();
			}
			return me;
		}
	}

	/// <summary>
	/// 通过表格初始化数据
	/// </summary>
	/// <param name="blnLoacle">如果为false将会使用服务器端的JSON</param>
	public void InitDataByTable(bool blnLoacle)
	{
		_data = new Dictionary<int, DropSet>();
		Dictionary<string, object> temDic = null;
		if (blnLoacle == false)
		{
			temDic = TJSONReader.Instance.ReadJsonFile(TJsonFilePath.JsonTables[(int)ConfigTableName.LevelDrop]);
		}
		else
		{
			temDic = TJSONReader.Instance.ReadJsonStreamingFile(TJsonFilePath.JsonTables[(int)ConfigTableName.LevelDrop]);
		}
		for (int i = 0; i < temDic.Count - 1; i++)
		{
			Dictionary<string, object> item = (Dictionary<string, object>)temDic[i.ToString()];
			DropSet set = new DropSet();
			set.types = TJSONReader.ToIntArray(item["types"]);
			set.weights = TJSONReader.ToIntArray(item["weights"]);
			_data.Add(TJSONReader.ToInt(item["id"]), set);
		}
	}

	/// <summary>
	/// The vegetable types of a drop set, a new array every call.
	/// </summary>
	public int[] GetDisplayTypes(int dropId)
	{
		return (int[])_data[dropId].types.Clone();
	}

	/// <summary>
	/// Sets up the drops of a level. When the hero's type is not among the level's types, it takes
	/// the place (and weight) of the last one, as the board does with the map.
	/// </summary>
	public static void StartNewLevel(int levelIndex)
	{
		DropSet set = instance._data[LevelMapData.Instance.GetLevelDropId(levelIndex)];
		int[] types = (int[])set.types.Clone();
		if (HeroManage.Instance != null && types.Length > 0)
		{
			int heroType = (int)HeroManage.Instance.HeroType;
			if (System.Array.IndexOf(types, heroType) < 0)
			{
				types[types.Length - 1] = heroType;
			}
		}
		instance.arrDisplayTypes = types;
		instance.arrDropWeights = (int[])set.weights.Clone();
	}

	/// <summary>
	/// A type drawn by weight from the level's drops.
	/// </summary>
	public int GetRandomVeg()
	{
		int total = 0;
		for (int i = 0; i < arrDropWeights.Length; i++)
		{
			total += arrDropWeights[i];
		}
		int ran = Random.Range(0, total);
		for (int i = 0; i < arrDisplayTypes.Length; i++)
		{
			ran -= arrDropWeights[i];
			if (ran < 0)
			{
				return arrDisplayTypes[i];
			}
		}
		return arrDisplayTypes[arrDisplayTypes.Length - 1];
	}
}
