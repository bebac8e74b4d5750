/*
 * Receives JSON text from the native side or from PlatformInterface's faked replies, parses it
 * with LitJson and dispatches on its action field to one of five virtual notify methods. The
 * notify methods are empty here, so a subclass installed through setInstance supplies the
 * behaviour. getInstance creates a plain instance only when none has been set.
 */
using System;
using UnityEngine;
using LitJson;
public class PlatformMessageHandle
{

    private static PlatformMessageHandle instance = null;
    public PlatformMessageHandle()
	{
	}

	/// <summary>
	/// Last message passed to handle, kept for display even when it is not dispatched.
	/// </summary>
	public static string ls = string.Empty;
	public static void setInstance(PlatformMessageHandle handle)
	{
		instance = handle;
	}
	public static PlatformMessageHandle getInstance()
	{
		// A plain instance created here stays until setInstance replaces it, so notifications
		// before that call reach the empty methods.
		if (instance == null)
		{
			instance = new PlatformMessageHandle();
		}
		return instance;
	}
	/// <summary>
	/// 处理来自native的消息
	/// </summary>
	/// <param name="msg"></param>
	public void handle(string msg)
	{
		Debug.Log("PlatformMessageHandle:" + msg);
		ls = msg;
		// This is a plain substring test, and a message lacking any of the three words is logged
		// and dropped. A message with an unknown action is dropped too, and className is only
		// logged.
		if (msg.IndexOf("action") != -1 && msg.IndexOf("className") != -1 && msg.IndexOf("methodName") != -1)
		{
			JsonData jso = JsonMapper.ToObject(msg);
			string action = jso["action"].ToString();
			Debug.Log("action:" + action);
			string className = jso["className"].ToString();
			Debug.Log("className:" + className);
			string methodName = jso["methodName"].ToString();
			Debug.Log("methodName:" + methodName);
			if (action.Equals("pay"))
			{
				if (jso["b"].ToString().Equals("true"))
				{
					paynotify(true, jso["PayId"].ToString());
				}
				else
				{
					paynotify(false, jso["PayId"].ToString());
				}
			}
			else if (action.Equals("inputRewardKey"))
			{
				if (jso["arg0"].ToString().Equals("true"))
				{
					inputRewardNotify(true, jso["arg1"].ToString());
				}
				else
				{
					inputRewardNotify(false, jso["arg1"].ToString());
				}
			}
			else if (action.Equals("share"))
			{
				// A share with any methodName other than confirm or cancel produces no callback.
				if (methodName.Equals("confirm"))
				{
					DialogNotify(true, jso["msg"].ToString(), jso["imgURL"].ToString());
				}
				else if (methodName.Equals("cancel"))
				{
					DialogNotify(false, jso["msg"].ToString(), jso["imgURL"].ToString());
				}
			}
			else if (action.Equals("check"))
			{
				string PayID = jso["PayID"].ToString();
				string VegID = jso["VegID"].ToString();
				// PayID and VegID must parse as integers; a JSON number 1 becomes "1" through
				// ToString.
				if (jso["b"].ToString().Equals("true"))
				{
					checkNotify(true, int.Parse(PayID), int.Parse(VegID));
				}
				else
				{
					 checkNotify(false, int.Parse(PayID), int.Parse(VegID));
				}
			}
			else if (action.Equals("advertisement"))
			{
				if (jso["arg0"].ToString().Equals("true"))
				{
					ADNotify(true, jso["arg1"].ToString());
				}
				else
				{
					ADNotify(false, jso["arg1"].ToString());
				}
			}
		}
	}

	public virtual void paynotify(bool b, string PayId)
	{

	}

	public virtual void inputRewardNotify(bool arg0, string arg1)
	{

	}



	public virtual void DialogNotify(bool arg0, string arg1, string arg2)
	{

	}

	public virtual void checkNotify(bool b, int PayID, int VegID)
	{

	}

	public virtual void ADNotify(bool arg0, string arg1)
    {

    }
}
