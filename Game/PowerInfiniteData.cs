using System.Collections.Generic;

/// <summary>
/// 无限体力. Gem price and length in minutes of a spell of unlimited power, by the power the player has now: the row with the highest power not above it.
/// </summary>
public class PowerInfiniteData
{
	public class PowerInfiniteUnit
	{
		/// <summary>
		/// Lowest current power the row applies to.
		/// </summary>
		public int power;
		public int price;
		public int minute;
	}

	private static PowerInfiniteData me;

	private List<PowerInfiniteUnit> _data;

	public static PowerInfiniteData Instance
	{
		get
		{
			if (me == null)
			{
				me = new PowerInfiniteData();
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
		_data = new List<PowerInfiniteUnit>();
		Dictionary<string, object> temDic = null;
		if (blnLoacle == false)
		{
			temDic = TJSONReader.Instance.ReadJsonFile(TJsonFilePath.JsonTables[(int)ConfigTableName.PowerInfinite]);
		}
		else
		{
			temDic = TJSONReader.Instance.ReadJsonStreamingFile(TJsonFilePath.JsonTables[(int)ConfigTableName.PowerInfinite]);
		}
		for (int i = 0; i < temDic.Count - 1; i++)
		{
			Dictionary<string, object> item = (Dictionary<string, object>)temDic[i.ToString()];
			PowerInfiniteUnit unit = new PowerInfiniteUnit();
			unit.power = TJSONReader.ToInt(item["power"]);
			unit.price = TJSONReader.ToInt(item["price"]);
			unit.minute = TJSONReader.ToInt(item["minute"]);
			_data.Add(unit);
		}
	}

	/// <summary>
	/// The row for the current power; power below every row gets the lowest row.
	/// </summary>
	public PowerInfiniteUnit getPowerInfiniteUnit(int currPower)
	{
		return TJSONReader.RowFor(_data, unit => unit.power, currPower);
	}
}
