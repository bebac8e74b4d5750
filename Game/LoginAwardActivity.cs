using System.Collections.Generic;
using LitJson;

/// <summary>
/// The login award round: the calendar (day 1 first) and LoginData, the login days the server
/// counted in this round (set by TLoginAward).
/// </summary>
public class LoginAwardActivity : TActivityBean
{
	public int LoginData;

	private List<LoginAward> awards = new List<LoginAward>();

	public LoginAwardActivity()
	{
	}

	public LoginAwardActivity(JsonData data) : base(data)
	{
		JsonData days = ArrayOf(data, "awards");
		if (days != null)
		{
			for (int i = 0; i < days.Count; i++)
			{
				awards.Add(new LoginAward(days[i]));
			}
		}
	}

	/// <summary>The award of day dayNo (1-based), or null past the calendar.</summary>
	public LoginAward GetAward(int dayNo)
	{
		if (dayNo < 1 || dayNo > awards.Count)
		{
			return null;
		}
		return awards[dayNo - 1];
	}
}
