using UnityEngine;
using LitJson;
using SdkStub;

/// <summary>
/// The player's id on the server, kept in PlayerPrefs once the server has handed it out. Check()
/// holds while there is none; NetUUID() asks for one, one request at a time.
/// </summary>
public class TUuid
{
	private const string uuidKey = "TUuid_uuid";

	private static bool isAskingUuid;

	public static bool Check()
	{
		return string.IsNullOrEmpty(GetUuid());
	}

	public static void NetUUID()
	{
		if (isAskingUuid)
		{
			return;
		}
		isAskingUuid = true;

		JsonData body = new JsonData();
		body["uuid"] = GetUuid();
		GameServer.Request("uuid", body.ToJson(), UuidReply);
	}

	public static string GetUuid()
	{
		return PlayerPrefs.GetString(uuidKey, "");
	}

	private static void UuidReply(string reply)
	{
		isAskingUuid = false;

		JsonData res = JsonMapper.ToObject(reply);
		if ((int)res["code"] != 0)
		{
			return;
		}

		PlayerPrefs.SetString(uuidKey, (string)res["uuid"]);
		PlayerPrefs.Save();
	}
}
