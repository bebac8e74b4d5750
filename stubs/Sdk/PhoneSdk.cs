// Stand-in for the phone SDK: billing, ads, share, reward keys, channel settings, server time and analytics behind the game's activity; answers by UnitySendMessage to "PlatformMessage".
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace SdkStub
{
	/// <summary>
	/// The Java side of the game's AndroidPlatformInterface. The engine's bridge hands every
	/// AndroidJavaClass/AndroidJavaObject call to Call. Questions are answered by the return value;
	/// results the phone gives later (pay, reward key, share, video ad) are sent as a JSON message to
	/// the PlatformMessage object's handleMessage, which the engine delivers on the next frame.
	/// Billing never takes money here: every payment comes back unpaid unless a test sets
	/// PayAnswersPaid. No ad is available, share is not, and no reward key is valid.
	/// </summary>
	public static class PhoneSdk
	{
		private const string UnityPlayerClass = "com.unity3d.player.UnityPlayer";
		private const string ActivityClass = "com.unity3d.player.UnityPlayerActivity";
		private const string MessageObjectName = "PlatformMessage";
		private const string MessageMethodName = "handleMessage";

		/// <summary>Whether billing answers paid. Only a test's own call sets it.</summary>
		public static bool PayAnswersPaid { get; set; } = false;

		/// <summary>
		/// The channel's functions, by the id the game asks with: 0 trial bag (sold through billing),
		/// 1 about, 2 contact us. A function not listed (3, the channel logo) is not offered: -1.
		/// </summary>
		private static readonly Dictionary<int, int> channelFunctionCodes = new Dictionary<int, int>
		{
			{ 0, 1 },
			{ 1, 0 },
			{ 2, 0 },
		};
		private const int FunctionNotOffered = -1;
		/// <summary>The channel keeps the shop's own gem layout (0 and 1 would hide gem bags).</summary>
		private const int DiamondShowLayout = -1;
		/// <summary>Billing here is not WeChat pay.</summary>
		private const int WxPaying = 0;

		public static object Call(string className, string method, object[] args)
		{
			if (className == UnityPlayerClass && method == "currentActivity")
			{
				return new AndroidJavaObject(ActivityClass);
			}
			if (className != ActivityClass)
			{
				throw new ArgumentException("PhoneSdk: no Java class " + className + " (method " + method + ")");
			}
			switch (method)
			{
				case "pay":
				case "payOnce":
					Pay(JsonMapper.ToObject((string)args[0]));
					return null;
				case "inputRewardKey":
					InputRewardKey();
					return null;
				case "isRewardEnable":
					return true;
				case "advertisement":
					Advertisement();
					return null;
				case "advertise":
					Debug.Log("PhoneSdk: advertise " + args[0] + ": no ad available");
					return null;
				case "isShareEnable":
					return false;
				case "share":
					Share(JsonMapper.ToObject((string)args[0]));
					return null;
				case "isChannelExit":
					return false;
				case "channelExit":
					Debug.Log("PhoneSdk: the channel has no exit of its own");
					return null;
				case "isMoreGame":
					return false;
				case "clickMoreGame":
					Debug.Log("PhoneSdk: the channel has no more-games page");
					return null;
				case "getFunctionCode":
					return GetFunctionCode(JsonMapper.ToObject((string)args[0]));
				case "isDiamondShow":
					return DiamondShowLayout;
				case "isWxPaying":
					return WxPaying;
				case "getServerTime":
					return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
				case "collectUserData":
					CollectUserData(JsonMapper.ToObject((string)args[0]));
					return null;
				default:
					throw new ArgumentException("PhoneSdk: " + className + " has no method " + method);
			}
		}

		private static void Pay(JsonData request)
		{
			string payId = request["PayId"].ToString();
			bool paid = PayAnswersPaid;
			Debug.Log("PhoneSdk: pay " + payId + (paid ? " paid" : " not paid"));
			JsonData message = new JsonData();
			message["action"] = "pay";
			message["className"] = "PaymentListener";
			message["methodName"] = "payNotify";
			message["b"] = paid ? "true" : "false";
			message["PayId"] = payId;
			Send(message);
		}

		private static void InputRewardKey()
		{
			// The key is checked against no list of valid keys, so it is refused.
			JsonData message = new JsonData();
			message["action"] = "inputRewardKey";
			message["className"] = "RewardListener";
			message["methodName"] = "inputRewardNotify";
			message["arg0"] = "false";
			message["arg1"] = "";
			Send(message);
		}

		private static void Advertisement()
		{
			JsonData message = new JsonData();
			message["action"] = "advertisement";
			message["className"] = "ADListener";
			message["methodName"] = "inputADNotify";
			message["arg0"] = "false";
			message["arg1"] = "no ad available";
			Send(message);
		}

		private static void Share(JsonData request)
		{
			JsonData message = new JsonData();
			message["action"] = "share";
			message["className"] = "DialogListener";
			message["methodName"] = "cancel";
			message["msg"] = request["msg"].ToString();
			message["imgURL"] = request["imgURL"].ToString();
			Send(message);
		}

		private static int GetFunctionCode(JsonData request)
		{
			int id = (int)request["id"];
			int code;
			return channelFunctionCodes.TryGetValue(id, out code) ? code : FunctionNotOffered;
		}

		private static void CollectUserData(JsonData request)
		{
			string eventName = request["eventName"].ToString();
			JsonData values = request["params"];
			string[] valueArr = new string[values.Count];
			for (int i = 0; i < values.Count; i++)
			{
				valueArr[i] = values[i].ToString();
			}
			Debug.Log("PhoneSdk: event " + eventName + " " + string.Join(",", valueArr));
		}

		private static void Send(JsonData message)
		{
			EngineHost.UnitySendMessage(MessageObjectName, MessageMethodName, message.ToJson());
		}
	}
}
