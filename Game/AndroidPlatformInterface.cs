/*
 * Passes the game's platform requests to the Android side: each override names a Java method on
 * the current activity and calls it, either with plain arguments or with a JSON string built with
 * LitJson. It returns the bool, int or long the Java side hands back. The activity is fetched
 * once, on first use, and kept for later calls. callPay and toJsonArray hold the JSON shapes
 * shared by the two pay calls and by the calls that take a string array.
 */
using System;
using UnityEngine;
using LitJson;
/// <summary>
/// The phone's platform: each call goes to the SDK in the current activity through the Java bridge.
/// Results that the SDK gives later (pay, reward key, share, advertisement) come back as
/// UnitySendMessage("PlatformMessage", "handleMessage", json), which PlatformMessageHandle.handle reads.
/// </summary>
public class AndroidPlatformInterface : PlatformInterface
{
    private const string UNITY_PLAYER_CLASS = "com.unity3d.player.UnityPlayer";
    private AndroidJavaObject currentActivity = null;

    public AndroidPlatformInterface()
    {
        // The SDK's answers reach the game's handler, not the empty base one.
        unityPlatformMessageHandle.InitSelf();
    }

    private AndroidJavaObject getActivity()
    {
        // The activity is looked up only on the first call; later calls reuse the cached
        // reference.
        if (currentActivity == null)
        {
            // The using disposes only the UnityPlayer class handle; the activity object read from
            // it is kept.
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass(UNITY_PLAYER_CLASS))
            {
                currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }
        return currentActivity;
    }

    /// <summary>
    /// This string names the class and starts the debug log lines below.
    /// </summary>
    public override string getPlatform()
    {
        return "AndroidPlatformInterface";
    }

    public override void pay(int id, string order, int promotion)
    {
        callPay("pay", id, order, promotion);
    }

    public override void payOnce(int id, string order, int promotion)
    {
        callPay("payOnce", id, order, promotion);
    }

    /// <summary>
    /// pay and payOnce differ only in the Java method named here, and both send one JSON object:
    /// for example, id 3, order "A1" and promotion 0 give {"PayId":3,"order":"A1","promotion":0}.
    /// </summary>
    private void callPay(string method, int id, string order, int promotion)
    {
        Debug.Log(getPlatform() + ":" + method + " " + id);
        JsonData data = new JsonData();
        data["PayId"] = id;
        data["order"] = order;
        data["promotion"] = promotion;
        getActivity().Call(method, data.ToJson());
    }

    public override bool isRewardEnable()
    {
        return getActivity().Call<bool>("isRewardEnable");
    }

    public override void inputRewardKey()
    {
        Debug.Log(getPlatform() + ":inputRewardKey");
        getActivity().Call("inputRewardKey");
    }

    public override void collectUserData(String eventName, String[] params1)
    {
        JsonData data = new JsonData();
        data["eventName"] = eventName;
        data["params"] = toJsonArray(params1);
        getActivity().Call("collectUserData", data.ToJson());
    }

    public override long getServerTime()
    {
        return getActivity().Call<long>("getServerTime");
    }

    public override bool isMoreGame()
    {
        return getActivity().Call<bool>("isMoreGame");
    }

    public override void clickMoreGame()
    {
        getActivity().Call("clickMoreGame");
    }

    public override bool isChannelExit()
    {
        return getActivity().Call<bool>("isChannelExit");
    }

    public override void channelExit()
    {
        Debug.Log(getPlatform() + ":channelExit");
        getActivity().Call("channelExit");
    }

    /// <summary>
    /// Unlike the JSON calls, the id is passed as a plain Java int argument.
    /// </summary>
    public override void advertise(int id)
    {
        getActivity().Call("advertise", id);
    }

    public override void advertisement()
    {
        Debug.Log(getPlatform() + ":advertisement");
        getActivity().Call("advertisement");
    }

    public override void share(string msg, string imgURL)
    {
        Debug.Log(getPlatform() + ":share");
        JsonData data = new JsonData();
        data["msg"] = msg;
        data["imgURL"] = imgURL;
        getActivity().Call("share", data.ToJson());
    }

    public override bool isShareEnable()
    {
        return getActivity().Call<bool>("isShareEnable");
    }

    /// <summary>
    /// Sends {"id":...,"params":[...]} and returns the Java int unchanged; CorSpecification turns
    /// it into a CorType.
    /// </summary>
    public override int getFunctionCode(int id, string[] param)
    {
        JsonData data = new JsonData();
        data["id"] = id;
        data["params"] = toJsonArray(param);
        return getActivity().Call<int>("getFunctionCode", data.ToJson());
    }

    /// <summary>
    /// SetJsonType(Array) is set before any value is added, so a null or empty values array still
    /// serializes as [] under "params".
    /// </summary>
    private static JsonData toJsonArray(string[] values)
    {
        JsonData array = new JsonData();
        array.SetJsonType(JsonType.Array);
        if (values != null)
        {
            foreach (string value in values)
            {
                array.Add(value);
            }
        }
        return array;
    }

    public override int isDiamondShow()
    {
        return getActivity().Call<int>("isDiamondShow");
    }

    public override int isWxPaying()
    {
        return getActivity().Call<int>("isWxPaying");
    }
}
