using LitJson;
using SdkStub;

/// <summary>
/// The login award's talk with the server. NetLoginUser records today's login and writes the login
/// days and taken awards into TActivityManager's login round; NetAward asks for one day's award.
/// Response carries the server's state (1 taken now, -1 no such award, -2 not enough login days,
/// -3 taken before, -4 out of the round's time); a request the server refused raises
/// GetRewardErrorWithNoNetResponse instead.
/// </summary>
public class TLoginAward
{
	public delegate void LoginResponseHandleEvent();
	public static event LoginResponseHandleEvent LoginResponse;

	public delegate void ResponseHandleEvent(int state, string awardID);
	public static event ResponseHandleEvent Response;

	public delegate void NoNetResponseHandleEvent();
	public static event NoNetResponseHandleEvent GetRewardErrorWithNoNetResponse;

	private const int stateTaken = 1;
	private const int stateTakenBefore = -3;

	public static void NetLoginUser()
	{
		JsonData body = new JsonData();
		body["uuid"] = TUuid.GetUuid();
		GameServer.Request("login/user", body.ToJson(), LoginUserReply);
	}

	public static void NetAward(string awardId)
	{
		JsonData body = new JsonData();
		body["uuid"] = TUuid.GetUuid();
		body["awardId"] = awardId;
		GameServer.Request("login/award", body.ToJson(), AwardReply);
	}

	private static void LoginUserReply(string reply)
	{
		JsonData res = JsonMapper.ToObject(reply);
		if ((int)res["code"] != 0)
		{
			return;
		}

		LoginAwardActivity round = TActivityManager.Instance != null ? TActivityManager.Instance.GetLoginAwardActivity() : null;
		if (round != null && round.Id == (int)res["activityId"])
		{
			round.LoginData = (int)res["loginDays"];
			JsonData taken = res["taken"];
			for (int i = 0; i < taken.Count; i++)
			{
				MarkTaken(round, (string)taken[i]);
			}
		}

		if (LoginResponse != null)
		{
			LoginResponse();
		}
	}

	private static void AwardReply(string reply)
	{
		JsonData res = JsonMapper.ToObject(reply);
		if ((int)res["code"] != 0)
		{
			if (GetRewardErrorWithNoNetResponse != null)
			{
				GetRewardErrorWithNoNetResponse();
			}
			return;
		}

		int state = (int)res["state"];
		string awardId = (string)res["awardId"];
		if (state == stateTaken || state == stateTakenBefore)
		{
			LoginAwardActivity round = TActivityManager.Instance != null ? TActivityManager.Instance.GetLoginAwardActivity() : null;
			if (round != null)
			{
				MarkTaken(round, awardId);
			}
		}

		if (Response != null)
		{
			Response(state, awardId);
		}
	}

	private static void MarkTaken(LoginAwardActivity round, string awardId)
	{
		for (int dayNo = 1; round.GetAward(dayNo) != null; dayNo++)
		{
			if (round.GetAward(dayNo).AwardID == awardId)
			{
				round.GetAward(dayNo).State = true;
			}
		}
	}
}
