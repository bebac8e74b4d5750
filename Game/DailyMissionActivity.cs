using System.Collections.Generic;
using LitJson;

/// <summary>
/// The daily mission round and its fake-coin exchanges.
/// </summary>
public class DailyMissionActivity : TActivityBean
{
	private List<DailyMissonExchange> exchanges = new List<DailyMissonExchange>();

	public DailyMissionActivity()
	{
	}

	public DailyMissionActivity(JsonData data) : base(data)
	{
		JsonData list = ArrayOf(data, "exchanges");
		if (list != null)
		{
			for (int i = 0; i < list.Count; i++)
			{
				exchanges.Add(new DailyMissonExchange(list[i]));
			}
		}
	}

	/// <summary>The exchange at index (1-based), or null past the list.</summary>
	public DailyMissonExchange GetExchange(int index)
	{
		if (index < 1 || index > exchanges.Count)
		{
			return null;
		}
		return exchanges[index - 1];
	}
}
