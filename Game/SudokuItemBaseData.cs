using System.Collections.Generic;

/// <summary>
/// 九宫格物品. The prizes of each tier of the nine-box game and the gem price of a key in that
/// tier. A tier can have several rows that take effect from a map level on (minLv), so later
/// levels give more.
/// </summary>
public class SudokuItemBaseData
{
	private class TierRow
	{
		public int tier;
		public int minLv;
		public int keyPrice;
		public DropItemUnit[] items;
	}

	private static SudokuItemBaseData me;

	private List<TierRow> _rows;

	private int levelCount;

	public static SudokuItemBaseData Instance
	{
		get
		{
			if (me == null)
			{
				me = new SudokuItemBaseData();
			}
			return me;
		}
	}

	/// <summary>
	/// 通过表格初始化数据. One row per tier and starting level: tier, minLv, keyPrice and the
	/// prizes as "propId,num|propId,num".
	/// </summary>
	/// <param name="blnLoacle">如果为false将会使用服务器端的JSON</param>
	public void InitDataByTable(bool blnLoacle)
	{
		_rows = new List<TierRow>();
		levelCount = 0;
		Dictionary<string, object> temDic = null;
		if (blnLoacle == false)
		{
			temDic = TJSONReader.Instance.ReadJsonFile(TJsonFilePath.JsonTables[(int)ConfigTableName.SudokuItem]);
		}
		else
		{
			temDic = TJSONReader.Instance.ReadJsonStreamingFile(TJsonFilePath.JsonTables[(int)ConfigTableName.SudokuItem]);
		}
		for (int i = 0; i < temDic.Count - 1; i++)
		{
			Dictionary<string, object> item = (Dictionary<string, object>)temDic[i.ToString()];
			TierRow row = new TierRow();
			row.tier = TJSONReader.ToInt(item["tier"]);
			row.minLv = TJSONReader.ToInt(item["minLv"]);
			row.keyPrice = TJSONReader.ToInt(item["keyPrice"]);
			string[] pairs = TJSONReader.ToStringArray(item["items"]);
			row.items = new DropItemUnit[pairs.Length];
			for (int k = 0; k < pairs.Length; k++)
			{
				string[] pair = pairs[k].Split(',');
				row.items[k] = new DropItemUnit(int.Parse(pair[0]), int.Parse(pair[1]));
			}
			_rows.Add(row);
			if (row.tier + 1 > levelCount)
			{
				levelCount = row.tier + 1;
			}
		}
	}

	/// <summary>
	/// Number of prize tiers.
	/// </summary>
	public int getLevelCount()
	{
		return levelCount;
	}

	/// <summary>
	/// The prizes of a tier at a level.
	/// </summary>
	public DropItemUnit[] getItemDatas(int tier, int levelIndex)
	{
		return GetRow(tier, levelIndex).items;
	}

	/// <summary>
	/// Gem price of a key in a tier at a level.
	/// </summary>
	public int getkeyPrice(int tier, int levelIndex)
	{
		return GetRow(tier, levelIndex).keyPrice;
	}

	/// <summary>
	/// The tier's row with the highest minLv not above the level. A level below all of them (a
	/// daily level is numbered below zero) gets the tier's first row.
	/// </summary>
	private TierRow GetRow(int tier, int levelIndex)
	{
		TierRow found = TJSONReader.RowFor(_rows.FindAll(row => row.tier == tier), row => row.minLv, levelIndex);
		if (found == null)
		{
			throw new KeyNotFoundException("no nine-box tier " + tier);
		}
		return found;
	}
}
