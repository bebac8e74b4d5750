using UnityEngine;
using LitJson;
using SdkStub;

/// <summary>
/// A script of the Control1stMainMenu prefab, the service object that lives for the whole run
/// (TLoacleFileMananger keeps it). It checks this build's version with the server once:
/// NetSuccess is set when the server has answered, VersionSuccess when it still serves this
/// version.
/// </summary>
public class TVersion : MonoBehaviour
{
	public static bool NetSuccess;
	public static bool VersionSuccess;

	private const string clientVersion = "1.0.0";

	void Start()
	{
		NetVersion();
	}

	private void NetVersion()
	{
		JsonData body = new JsonData();
		body["version"] = clientVersion;
		GameServer.Request("version", body.ToJson(), VersionReply);
	}

	private static void VersionReply(string reply)
	{
		JsonData res = JsonMapper.ToObject(reply);
		NetSuccess = true;
		VersionSuccess = (int)res["code"] == 0 && (bool)res["ok"];
	}
}
