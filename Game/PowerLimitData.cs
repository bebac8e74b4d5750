using System.Collections.Generic;

/// <summary>
/// 体力上限. Gem price of raising the power limit, by the power the player has now: the row with the highest power not above it.
/// </summary>
public class PowerLimitData
{
	public class PowerLimitUnit
	{
		/// <summary>
		/// Lowest current power the row applies to.
		/// </summary>
		public int power;
		public int price;
	}

	private static PowerLimitData me;

	private List<PowerLimitUnit> _data;

	public static PowerLimitData Instance
	{
		get
		{
			if (me == null)
			{
				me = new PowerLimitData();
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
		_data = new List<PowerLimitUnit>();
		Dictionary<string, object> temDic = null;
		if (blnLoacle == false)
		{
			temDic = TJSONReader.Instance.ReadJsonFile(TJsonFilePath.JsonTables[(int)ConfigTableName.PowerLimit]);
		}
		else
		{
			temDic = TJSONReader.Instance.ReadJsonStreamingFile(TJsonFilePath.JsonTables[(int)ConfigTableName.PowerLimit]);
		}
		for (int i = 0; i < temDic.Count - 1; i++)
		{
			Dictionary<string, object> item = (Dictionary<string, object>)temDic[i.ToString()];
			PowerLimitUnit unit = new PowerLimitUnit();
			unit.power = TJSONReader.ToInt(item["power"]);
			unit.price = TJSONReader.ToInt(item["price"]);
			_data.Add(unit);
		}
	}

	/// <summary>
	/// The row for the current power; power below every row gets the lowest row.
	/// </summary>
	public PowerLimitUnit getPowerLimitUnit(int currPower)
	{
		return TJSONReader.RowFor(_data, unit => unit.power, currPower);
	}
}
