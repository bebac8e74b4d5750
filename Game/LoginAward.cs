using LitJson;

/// <summary>
/// One day of the login award calendar. AwardID is the day number as text; State is true once
/// the award is taken.
/// </summary>
public class LoginAward
{
	public class Award
	{
		public int Type;
		public int Id;
		public int Num;
	}

	public string AwardID;
	public Award[] Awards;
	public bool State;

	public LoginAward(JsonData data)
	{
		AwardID = (string)data["awardId"];
		JsonData items = data["items"];
		int count = (items != null && items.IsArray) ? items.Count : 0;
		Awards = new Award[count];
		for (int i = 0; i < count; i++)
		{
			Awards[i] = new Award();
			Awards[i].Id = (int)items[i]["id"];
			Awards[i].Type = (int)items[i]["type"];
			Awards[i].Num = (int)items[i]["num"];
		}
	}
}
