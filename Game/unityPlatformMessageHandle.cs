/*
 * Overrides PlatformMessageHandle to turn each platform callback into a static result value that
 * other code can poll. InitSelf resets every result to None and registers one instance through
 * setInstance; hasInit makes later calls do nothing.
 */
using UnityEngine;

public class unityPlatformMessageHandle : PlatformMessageHandle {

	private static bool hasInit = false;

	public enum UnityPlatformPayResultType : int
	{
		None,
		PaySuccess,
		PayFail,
	}

	public static UnityPlatformPayResultType payResultType = UnityPlatformPayResultType.None;

	public enum UnityPlatformInputRewardType : int
	{
		None,
		Success,
		Fail,
	}

	public static UnityPlatformInputRewardType inputRewardResultType = UnityPlatformInputRewardType.None;
	public static string vipRewardsStr = "";

	public enum UnityPlatformShareAchievementResultType : int
	{
		None,
		Success,
		Fail,
	}

	public static UnityPlatformShareAchievementResultType shareAchievementResultType = UnityPlatformShareAchievementResultType.None;

	public enum UnityPlatformAdvertisementResultType : int
	{
		None,
		Success,
		Fail,
	}

	public static UnityPlatformAdvertisementResultType AdvertisementResultType = UnityPlatformAdvertisementResultType.None;

	public static void InitSelf() {
		if (!hasInit) {
			hasInit = true;
			payResultType = UnityPlatformPayResultType.None;
			inputRewardResultType = UnityPlatformInputRewardType.None;
			shareAchievementResultType = UnityPlatformShareAchievementResultType.None;
			AdvertisementResultType = UnityPlatformAdvertisementResultType.None;
			vipRewardsStr = "";
			setInstance (new unityPlatformMessageHandle ());
		}
	}


	/// <summary>
	/// On success the order string is parsed as an int and passed to iapControl before PaySuccess
	/// is set. A non-numeric order makes int.Parse throw, so the flag is never set.
	/// </summary>
	public override void paynotify(bool b,string order){
		if (b) {
			iapControl.GetBuySuccessIapProductNoBy (int.Parse (order));
			payResultType = UnityPlatformPayResultType.PaySuccess;
		} else {
			payResultType = UnityPlatformPayResultType.PayFail;
		}
	}

	/// <summary>
	/// On success arg1 is kept as the reward string; on failure it is cleared so stale rewards
	/// cannot be read.
	/// </summary>
	public override void inputRewardNotify(bool arg0, string arg1){
		if (arg0) {
			unityPlatformMessageHandle.inputRewardResultType = UnityPlatformInputRewardType.Success;
			vipRewardsStr = arg1;
		} else {
			unityPlatformMessageHandle.inputRewardResultType = UnityPlatformInputRewardType.Fail;
			vipRewardsStr = "";
		}
	}

	/// <summary>
	/// Only the success flag is stored; arg1 and arg2 are ignored.
	/// </summary>
	public override void DialogNotify(bool arg0, string arg1, string arg2){
		if (arg0) {
			unityPlatformMessageHandle.shareAchievementResultType = UnityPlatformShareAchievementResultType.Success;
		} else {
			unityPlatformMessageHandle.shareAchievementResultType = UnityPlatformShareAchievementResultType.Fail;
		}
	}

	/// <summary>
	/// Only successful checks record PayID through GameDate; VegID is not used here.
	/// </summary>
	public override void checkNotify(bool b, int PayID, int VegID){
		if (b) {
			GameDate.AddBuDanIapNosString (PayID);
		}
	}

	/// <summary>
	/// Nothing in this class resets these result fields to None after InitSelf's first run.
	/// </summary>
	public override void ADNotify(bool arg0, string arg1){
		if (arg0) {
			unityPlatformMessageHandle.AdvertisementResultType = UnityPlatformAdvertisementResultType.Success;
		} else {
			unityPlatformMessageHandle.AdvertisementResultType = UnityPlatformAdvertisementResultType.Fail;
		}
	}
	
}
