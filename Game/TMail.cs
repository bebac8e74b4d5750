using System.Collections.Generic;

/// <summary>
/// One mail as the server listed it. _isRead and _isGet are 1 once the mail is read and its
/// rewards are taken; _items are keyed by the reward's prop id.
/// </summary>
public class TMail
{
	public class TMailItem
	{
		public int Type;
		public int Num;
	}

	public string _title;
	public string _content;
	public int _isRead;
	public int _isGet;
	public bool _isHaveItem;
	public Dictionary<int, TMailItem> _items = new Dictionary<int, TMailItem>();
}
