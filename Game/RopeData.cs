using System.Collections.Generic;

/// <summary>
/// 绳子. Rope units by id, as the cells of a level's rope map name them. Unit 0 is the cell
/// without rope (no sides), since the rope board also asks about empty and cut cells.
/// </summary>
public class RopeData
{
	public class RopeUnit
	{
		public int id;
		/// <summary>
		/// ropeType value; gas ropes never break.
		/// </summary>
		public int type;
		/// <summary>
		/// Hits that cut it.
		/// </summary>
		public int hp;
		/// <summary>
		/// Sides of the cell the rope lies on.
		/// </summary>
		public RopeDir[] dir;
		/// <summary>
		/// Sprite names: unhit, after one hit, after two hits.
		/// </summary>
		public string[] styles;
		/// <summary>
		/// Resource path of the hit and cut effect.
		/// </summary>
		public string particle;
	}

	private static RopeData me;

	private Dictionary<int, RopeUnit> _data;

	public static RopeData Instance
	{
		get
		{
			if (me == null)
			{
				me = new RopeData();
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
		_data = new Dictionary<int, RopeUnit>();
		Dictionary<string, object> temDic = null;
		if (blnLoacle == false)
		{
			temDic = TJSONReader.Instance.ReadJsonFile(TJsonFilePath.JsonTables[(int)ConfigTableName.Rope]);
		}
		else
		{
			temDic = TJSONReader.Instance.ReadJsonStreamingFile(TJsonFilePath.JsonTables[(int)ConfigTableName.Rope]);
		}
		for (int i = 0; i < temDic.Count - 1; i++)
		{
			Dictionary<string, object> item = (Dictionary<string, object>)temDic[i.ToString()];
			RopeUnit unit = new RopeUnit();
			unit.id = TJSONReader.ToInt(item["id"]);
			unit.type = (int)TJSONReader.ToEnum<ropeType>(item["type"]);
			unit.hp = TJSONReader.ToInt(item["hp"]);
			string[] dirs = TJSONReader.ToStringArray(item["dir"]);
			unit.dir = new RopeDir[dirs.Length];
			for (int k = 0; k < dirs.Length; k++)
			{
				unit.dir[k] = TJSONReader.ToEnum<RopeDir>(dirs[k]);
			}
			unit.styles = TJSONReader.ToStringArray(item["styles"]);
			unit.particle = (string)item["particle"];
			_data.Add(unit.id, unit);
		}
	}

	public RopeUnit getRopeUnit(int id)
	{
		// An id not in the table throws KeyNotFoundException.
		return _data[id];
	}
}
