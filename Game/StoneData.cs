using System.Collections.Generic;

/// <summary>
/// 花石. Stone units by id; a level's map names a stone by its id (400 to 500).
/// </summary>
public class StoneData
{
	private static StoneData me;

	private Dictionary<int, StoneUnit> _data;

	public static StoneData Instance
	{
		get
		{
			if (me == null)
			{
				me = new StoneData();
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
		_data = new Dictionary<int, StoneUnit>();
		Dictionary<string, object> temDic = null;
		if (blnLoacle == false)
		{
			temDic = TJSONReader.Instance.ReadJsonFile(TJsonFilePath.JsonTables[(int)ConfigTableName.Stone]);
		}
		else
		{
			temDic = TJSONReader.Instance.ReadJsonStreamingFile(TJsonFilePath.JsonTables[(int)ConfigTableName.Stone]);
		}
		for (int i = 0; i < temDic.Count - 1; i++)
		{
			Dictionary<string, object> item = (Dictionary<string, object>)temDic[i.ToString()];
			StoneUnit unit = new StoneUnit();
			unit.id = TJSONReader.ToInt(item["id"]);
			unit.hp = TJSONReader.ToInt(item["hp"]);
			// Sprite names: whole, after one hit, after two hits.
			unit.styles = TJSONReader.ToStringArray(item["styles"]);
			unit.particle = (string)item["particle"];
			_data.Add(unit.id, unit);
		}
	}

	public StoneUnit getStoneUnit(int id)
	{
		// An id not in the table throws KeyNotFoundException.
		return _data[id];
	}
}
