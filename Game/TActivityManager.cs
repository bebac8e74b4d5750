using UnityEngine;
using LitJson;
using SdkStub;

/// <summary>
/// The script of the TActivityManagerPfb prefab. It asks the server for the activity rounds open
/// now, keeps one of each kind and raises InitFinishResponse when they have arrived. A kind the
/// server did not send keeps an empty round that never counts as open.
/// </summary>
public class TActivityManager : MonoBehaviour
{
	public static TActivityManager Instance;

	public delegate void InitFinishHandleEvent();
	public static event InitFinishHandleEvent InitFinishResponse;

	// Activity kinds as the server numbers them.
	private const int aidLoginAward = 1;
	private const int aidDailyMission = 2;
	private const int aidLimitPacket = 3;
	private const int aidLimitShop = 4;
	private const int aidSecretShop = 5;

	private LoginAwardActivity loginAwardActivity = new LoginAwardActivity();
	private DailyMissionActivity dailyMissionActivity = new DailyMissionActivity();
	private LimitPacketManager limitPacketActivity = new LimitPacketManager();
	private LimitShopMarketActivity limitShopActivity = new LimitShopMarketActivity();
	private SecretShopMarketActivity secretShopActivity = new SecretShopMarketActivity();

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		NetActivityList();
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public LoginAwardActivity GetLoginAwardActivity()
	{
		return loginAwardActivity;
	}

	public DailyMissionActivity GetDailyMissionActivity()
	{
		return dailyMissionActivity;
	}

	public LimitPacketManager GetLimitPacketActivity()
	{
		return limitPacketActivity;
	}

	public LimitShopMarketActivity GetLimitShopMarketActivity()
	{
		return limitShopActivity;
	}

	public SecretShopMarketActivity GetSecretShopActivity()
	{
		return secretShopActivity;
	}

	private void NetActivityList()
	{
		JsonData body = new JsonData();
		body["uuid"] = TUuid.GetUuid();
		GameServer.Request("activity/list", body.ToJson(), ActivityListResponse);
	}

	// A refused request is asked again 5 s later, as the game does for its other downloads.
	private void ActivityListResponse(string reply)
	{
		if (this == null)
		{
			return;
		}

		JsonData res = JsonMapper.ToObject(reply);
		if ((int)res["code"] != 0)
		{
			Invoke("NetActivityList", 5f);
			return;
		}

		JsonData list = res["activities"];
		for (int i = 0; list != null && i < list.Count; i++)
		{
			JsonData one = list[i];
			switch ((int)one["aid"])
			{
				case aidLoginAward:
					loginAwardActivity = new LoginAwardActivity(one);
					break;
				case aidDailyMission:
					dailyMissionActivity = new DailyMissionActivity(one);
					break;
				case aidLimitPacket:
					limitPacketActivity = new LimitPacketManager(one);
					break;
				case aidLimitShop:
					limitShopActivity = new LimitShopMarketActivity(one);
					break;
				case aidSecretShop:
					secretShopActivity = new SecretShopMarketActivity(one);
					break;
			}
		}

		if (InitFinishResponse != null)
		{
			InitFinishResponse();
		}
	}
}
