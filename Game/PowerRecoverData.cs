using System.Collections.Generic;

/// <summary>
/// 体力恢复. Gem price of filling power back up to the total, by the power the player has now: the row with the highest power not above it.
/// </summary>
public class PowerRecoverData
{
	public class PowerRecoverUnit
	{
		/// <summary>
		/// Lowest current power the row applies to.
		/// </summary>
		public int power;
		public int price;
	}

	private static PowerRecoverData me;

	private List<PowerRecoverUnit> _data;

	public static PowerRecoverData Instance
	{
		get
		{
			if (me == null)
			{
				me = new PowerRecoverData();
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
		_data = new List<PowerRecoverUnit>();
		Dictionary<string, object> temDic = null;
		if (blnLoacle == false)
		{
			temDic = TJSONReader.Instance.ReadJsonFile(TJsonFilePath.JsonTables[(int)ConfigTableName.PowerRecover]);
		}
		else
		{
			temDic = TJSONReader.Instance.ReadJsonStreamingFile(TJsonFilePath.JsonTables[(int)ConfigTableName.PowerRecover]);
		}
		for (int i = 0; i < temDic.Count - 1; i++)
		{
			Dictionary<string, object> item = (Dictionary<string, object>)temDic[i.ToString()];
			PowerRecoverUnit unit = new PowerRecoverUnit();
			unit.power = TJSONReader.ToInt(item["power"]);
			unit.price = TJSONReader.ToInt(item["price"]);
			_data.Add(unit);
		}
	}

	/// <summary>
	/// The row for the current power; power below every row gets the lowest row.
	/// </summary>
	public PowerRecoverUnit getPowerLimitUnit(int currPower)
	{
		return TJSONReader.RowFor(_data, unit => unit.power, currPower);
	}
}
