using System;
using System.Globalization;
using LitJson;

/// <summary>
/// What every activity round from the server has: its open time and its text. A round the server
/// did not send keeps the default times (year 1), so it never counts as open.
/// </summary>
public class TActivityBean
{
	public class TTime
	{
		public int _year = 1;
		public int _month = 1;
		public int _day = 1;
		public int _hour;
		public int _minute;
		public int _second;

		public TTime()
		{
		}

		// The server writes times as "yyyy-MM-dd HH:mm:ss".
		public TTime(string serverTime)
		{
			DateTime t = DateTime.ParseExact(serverTime, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			_year = t.Year;
			_month = t.Month;
			_day = t.Day;
			_hour = t.Hour;
			_minute = t.Minute;
			_second = t.Second;
		}
	}

	public int Id;   // the round's id on the server, 0 when the server sent none
	public TTime STime = new TTime();
	public TTime ETime = new TTime();
	public string Des = "";

	public TActivityBean()
	{
	}

	public TActivityBean(JsonData data)
	{
		Id = (int)data["id"];
		STime = new TTime((string)data["start"]);
		ETime = new TTime((string)data["end"]);
		Des = (data.ContainsKey("des") && data["des"] != null) ? (string)data["des"] : "";
	}

	/// <summary>The array under key, or null when the round has none.</summary>
	protected static JsonData ArrayOf(JsonData data, string key)
	{
		if (data == null || !data.ContainsKey(key) || data[key] == null || !data[key].IsArray)
		{
			return null;
		}
		return data[key];
	}
}
