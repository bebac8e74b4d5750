using UnityEngine;

/// <summary>
/// The channel's specification: which optional functions (trial bag, about, contact us, channel
/// logo) this build's channel offers, and in which form. The channel answers through the
/// platform's getFunctionCode; NULL means the channel does not offer the function.
/// </summary>
public class CorSpecification
{
	private static CorSpecification instance = null;

	public static CorSpecification Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new CorSpecification();
			}
			return instance;
		}
	}

	/// <summary>
	/// The function ids asked of the platform.
	/// </summary>
	public enum FunctionCodeType : int
	{
		EXPERIENCE = 0,	//体验礼包
		ABOUT = 1,		//关于(设置)
		CONNECTUS = 2,	//联系客服
		SLOGO = 3,		//渠道标志
	}

	/// <summary>
	/// The form in which the channel offers a function, as the platform's code for it.
	/// </summary>
	public enum CorType : int
	{
		NULL = -1,		//not offered
		NONE = 0,		//offered, no channel form
		LIHUAN = 1,		//trial bag sold for real money
		SOCO = 2,
	}

	public CorType GetCorObjectState(FunctionCodeType functionCode)
	{
		int code = PlatformInterface.getInstance().getFunctionCode((int)functionCode, new string[0]);
		if (System.Enum.IsDefined(typeof(CorType), code))
		{
			return (CorType)code;
		}
		Debug.LogError("CorSpecification: unknown code " + code + " for " + functionCode);
		return CorType.NULL;
	}
}
