using System.Collections.Generic;

/// <summary>
/// 角色. One row per plant (its LevelMapType number). skilltrrige holds, per plant level from 1,
/// the energy that fills the plant's skill.
/// </summary>
public class RoleBaseData
{
	private static RoleBaseData me;

	private Dictionary<int, RoleUnit> _data;

	public static RoleBaseData Instance
	{
		get
		{
			if (me == null)
			{
				me = new RoleBaseData();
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
		_data = new Dictionary<int, RoleUnit>();
		Dictionary<string, object> temDic = null;
		if (blnLoacle == false)
		{
			temDic = TJSONReader.Instance.ReadJsonFile(TJsonFilePath.JsonTables[(int)ConfigTableName.Role]);
		}
		else
		{
			temDic = TJSONReader.Instance.ReadJsonStreamingFile(TJsonFilePath.JsonTables[(int)ConfigTableName.Role]);
		}
		for (int i = 0; i < temDic.Count - 1; i++)
		{
			Dictionary<string, object> item = (Dictionary<string, object>)temDic[i.ToString()];
			RoleUnit unit = new RoleUnit();
			unit.id = TJSONReader.ToInt(item["id"]);
			unit.skilltrrige = TJSONReader.ToIntArray(item["skilltrrige"]);
			_data.Add(unit.id, unit);
		}
	}

	public RoleUnit getRoleUnit(int id)
	{
		// An id not in the table throws KeyNotFoundException.
		return _data[id];
	}
}
