using System.Collections.Generic;

/// <summary>
/// 商店. The props sold for gems, in shop order (numbered from 1): prop id, count per purchase
/// and price in gems.
/// </summary>
public class ItemShopBaseData
{
	private static ItemShopBaseData me;

	private List<ItemShopProp> _list;

	public static ItemShopBaseData Instance
	{
		get
		{
			if (me == null)
			{
				me = new ItemShopBaseData();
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
		_list = new List<ItemShopProp>();
		Dictionary<string, object> temDic = null;
		if (blnLoacle == false)
		{
			temDic = TJSONReader.Instance.ReadJsonFile(TJsonFilePath.JsonTables[(int)ConfigTableName.ItemShop]);
		}
		else
		{
			temDic = TJSONReader.Instance.ReadJsonStreamingFile(TJsonFilePath.JsonTables[(int)ConfigTableName.ItemShop]);
		}
		for (int i = 0; i < temDic.Count - 1; i++)
		{
			Dictionary<string, object> item = (Dictionary<string, object>)temDic[i.ToString()];
			_list.Add(new ItemShopProp(TJSONReader.ToInt(item["itemid"]), TJSONReader.ToInt(item["num"]), TJSONReader.ToInt(item["price"])));
		}
	}

	/// <summary>
	/// All items in shop order; null until the table is loaded.
	/// </summary>
	public List<ItemShopProp> getItemShopList()
	{
		return _list;
	}

	/// <summary>
	/// The item at a shop number, counted from 1.
	/// </summary>
	public ItemShopProp getItemShopProp(int no)
	{
		return _list[no - 1];
	}

	/// <summary>
	/// The item selling a prop id, null when the shop does not sell it.
	/// </summary>
	public ItemShopProp getItemShopPropById(int id)
	{
		for (int i = 0; i < _list.Count; i++)
		{
			if (_list[i].id == id)
			{
				return _list[i];
			}
		}
		return null;
	}
}
