using System.Collections.Generic;

/// <summary>
/// 九宫格概率. For each opening of the nine-box game (1 to 9), the chance in percent of each
/// prize tier (tier 0 first); the chances of a row add up to 100.
/// </summary>
public class SudokuBaseData
{
	private static SudokuBaseData me;

	private Dictionary<int, int[]> _data;

	public static SudokuBaseData Instance
	{
		get
		{
			if (me == null)
			{
				me = new SudokuBaseData();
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
		_data = new Dictionary<int, int[]>();
		Dictionary<string, object> temDic = null;
		if (blnLoacle == false)
		{
			temDic = TJSONReader.Instance.ReadJsonFile(TJsonFilePath.JsonTables[(int)ConfigTableName.Sudoku]);
		}
		else
		{
			temDic = TJSONReader.Instance.ReadJsonStreamingFile(TJsonFilePath.JsonTables[(int)ConfigTableName.Sudoku]);
		}
		for (int i = 0; i < temDic.Count - 1; i++)
		{
			Dictionary<string, object> item = (Dictionary<string, object>)temDic[i.ToString()];
			_data.Add(TJSONReader.ToInt(item["id"]), TJSONReader.ToIntArray(item["drop"]));
		}
	}

	/// <summary>
	/// Tier chances for the given opening (1 to 9).
	/// </summary>
	public int[] getLevelDrop(int openNo)
	{
		// An opening not in the table throws KeyNotFoundException.
		return _data[openNo];
	}
}
