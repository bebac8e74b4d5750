using LitJson;
using SdkStub;

/// <summary>
/// Asks the server whether the round of one activity kind changed since this player was last
/// told; the answer comes as UpdateActivityResponse(aid, state), state 1 meaning changed.
/// </summary>
public class TUpdateActivity
{
	public delegate void UpdateActivityHandleEvent(int aid, int astate);
	public static event UpdateActivityHandleEvent UpdateActivityResponse;

	public static void NetIsNeedUpdateActivity(int aid)
	{
		JsonData body = new JsonData();
		body["uuid"] = TUuid.GetUuid();
		body["aid"] = aid;
		GameServer.Request("activity/changed", body.ToJson(), UpdateActivityReply);
	}

	private static void UpdateActivityReply(string reply)
	{
		JsonData res = JsonMapper.ToObject(reply);
		if ((int)res["code"] != 0)
		{
			return;
		}

		if (UpdateActivityResponse != null)
		{
			UpdateActivityResponse((int)res["aid"], (int)res["state"]);
		}
	}
}
