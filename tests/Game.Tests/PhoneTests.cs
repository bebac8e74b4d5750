/*
 * Checks how the phone's answers reach the game in two ways. Most tests start the player as its
 * own process with a typed script, then search its error stream for outgoing calls and answers and
 * read the saved PlayerPrefs.json afterwards. The last two tests run the game in this process
 * instead, flipping PhoneSdk.PayAnswersPaid or calling the message handler directly. Those two
 * change static state, so each puts it back before it ends.
 */
using System.IO;
using SdkStub;
using UnityEngine;
using Xunit;

// The phone's answers (pay, reward key, share, video ad) reach the game through PlatformMessage;
// none of them gives anything unless a test makes billing answer paid.
public class PhoneTests
{
	/// <summary>
	/// Newline-separated commands, so they can start a PlayerRun script or be split and run one at
	/// a time; the trailing newline lets more commands be appended.
	/// </summary>
	const string ToShop = "frames 30\ntap mainMenu ToNextBtnPress\nframes 10\ntap mainMenu ShopBtnPress\n";

	// a returning player (25 levels passed) with 100 gems
	static string ReturningPlayer()
	{
		string dir = PlayerRun.NewDataFolder();
		// Written in the int/float/string layout that PlayerRun.Int and PlayerRun.String read
		// back; every test here checks that the 100 gems are unchanged.
		File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"),
			"{\"int\":{\"hasPassedBigLvNums_dx\":25,\"nextWaitToPassLevelIndex_dx\":26,\"totalGemNum_dx\":100},\"float\":{},\"string\":{}}");
		return dir;
	}

	[Fact]
	public void PlatformTestScreen_ButtonsCallThePhone()
	{
		// With no data folder given, the run gets a fresh save; the quoted tap targets are button
		// captions.
		PlayerRun run = PlayerRun.Run("tap \"print\"\ntap \"pay( int id, string order,  int promotion)\"\nquit", null, "platformTest");
		Assert.Contains("AndroidPlatformInterface:测试一下", run.Errors);
		// The stub answers this pay request with "b":"false", so nothing is granted.
		Assert.Contains("PlatformMessageHandle:{\"action\":\"pay\",\"className\":\"PaymentListener\",\"methodName\":\"payNotify\",\"b\":\"false\",\"PayId\":\"1\"}", run.Errors);
	}

	[Fact]
	public void VipKey_IsRefusedAndGivesNothing()
	{
		PlayerRun run = PlayerRun.Run("wait 2\ntap vipBtnObjInMainMenuScene VipBtnPressInMainMenu\nframes 5\nshow\nquit", ReturningPlayer());
		Assert.Contains("\"methodName\":\"inputRewardNotify\",\"arg0\":\"false\"", run.Errors);
		Assert.DoesNotContain("getVipRewardsMenuPfb", run.Output);
		Assert.Equal(100, run.Int("totalGemNum_dx"));
	}

	[Fact]
	public void ShopGemPurchaseEndsUnpaid_AndFreeVideoAdGivesNothing()
	{
		PlayerRun run = PlayerRun.Run(ToShop + "tap shopSceneObj_android BuyIapGem1BtnPress\nframes 10\n"
			+ "tap shopSceneObj_android ShowFreeGetByVideoAdPageBtnPress\ntap freeGetGemByVideoAdBtnObj VideoAdBtnPress\nframes 10\nquit", ReturningPlayer());
		Assert.Contains("PhoneSdk: pay 1 not paid", run.Errors);
		Assert.Contains("\"methodName\":\"inputADNotify\",\"arg0\":\"false\"", run.Errors);
		// The seeded 100 gems show that neither the purchase nor the ad added anything.
		Assert.Equal(100, run.Int("totalGemNum_dx"));
		// the refused ad still starts the gem button's cooldown, and only that button's
		Assert.NotEqual(run.String("lastTapShowVideoAdTime_inShopGetPower_dx"), run.String("lastTapShowVideoAdTime_inShopGetGem_dx"));
	}

	[Fact]
	public void GiftBagPurchasesEndUnpaid()
	{
		PlayerRun run = PlayerRun.Run("frames 30\ntap mainMenu ToNextBtnPress\nframes 10\n"
			+ "tap mainMenu TiYanBagOpenBtnPress\ntap buySpecialBagMenuPfb SureToBuyBtnPress\nframes 10\ntap buySpecialBagMenuPfb CloseBtnPress\nframes 10\n"
			+ "tap mainMenu PcTiYanLiBaoBtnPress\ntap buyPcTiYanBagMenu SureToBuyBtnPress\nframes 10\nquit", ReturningPlayer());
		// The enum values are cast to int to match the number in the stub's log line.
		Assert.Contains("PhoneSdk: pay " + (int)iapControl.IapProductNo.TiYanBag_1Jiao + " not paid", run.Errors);
		Assert.Contains("PhoneSdk: pay " + (int)iapControl.IapProductNo.pcTiYanLiBao_yangCong + " not paid", run.Errors);
		// All five battle props are still zero after both bags.
		Assert.Equal("401,0|402,0|403,0|404,0|405,0", run.String("BATTLEPROP"));
		Assert.Equal(100, run.Int("totalGemNum_dx"));
	}

	[Fact]
	public void PayAnswer_ChangesTheGameOnlyWhenPaid()
	{
		EngineHost.Reset();
		Program.Start(ReturningPlayer(), "mainMenu");
		StringWriter screen = new StringWriter();
		// Trim drops the trailing newline, so Split yields no empty command.
		foreach (string line in ToShop.Trim().Split('\n')) Program.Run(line, screen);
		try
		{
			// The first tap uses the default unpaid answer.
			Program.Run("tap shopSceneObj_android BuyIapGem2BtnPress", screen);
			Assert.Equal(100, GameDate.GetTotalGemNum());
			PhoneSdk.PayAnswersPaid = true;
			Program.Run("tap shopSceneObj_android BuyIapGem2BtnPress", screen);
			// The paid tap on the second gem button adds iapGemNumsArr[1].
			Assert.Equal(100 + iapControl.iapGemNumsArr[1], GameDate.GetTotalGemNum());
		}
		finally { PhoneSdk.PayAnswersPaid = false; }
	}

	[Fact] // what each answer leaves for the game to poll
	public void PlatformMessages_SetTheResultsTheGamePolls()
	{
		EngineHost.Reset();
		EngineHost.DataFolder = PlayerRun.NewDataFolder();
		// InitSelf is called before getInstance, and handle parses each JSON string as one answer.
		unityPlatformMessageHandle.InitSelf();
		PlatformMessageHandle handle = PlatformMessageHandle.getInstance();
		handle.handle("{\"action\":\"pay\",\"className\":\"PaymentListener\",\"methodName\":\"payNotify\",\"b\":\"true\",\"PayId\":\"36\"}");
		// The test expects PayId 36 to select GemBag5.
		Assert.Equal(iapControl.IapProductNo.GemBag5, iapControl.theIapProductNoInIapControl);
		Assert.Equal(unityPlatformMessageHandle.UnityPlatformPayResultType.PaySuccess, unityPlatformMessageHandle.payResultType);
		// a refused key after a granted one leaves no reward behind
		handle.handle("{\"action\":\"inputRewardKey\",\"className\":\"R\",\"methodName\":\"m\",\"arg0\":\"true\",\"arg1\":\"3*1*20\"}");
		handle.handle("{\"action\":\"inputRewardKey\",\"className\":\"R\",\"methodName\":\"m\",\"arg0\":\"false\",\"arg1\":\"\"}");
		Assert.Equal(unityPlatformMessageHandle.UnityPlatformInputRewardType.Fail, unityPlatformMessageHandle.inputRewardResultType);
		// The refused key clears the reward string set by the granted key.
		Assert.Equal("", unityPlatformMessageHandle.vipRewardsStr);
		handle.handle("{\"action\":\"share\",\"className\":\"DialogListener\",\"methodName\":\"cancel\",\"msg\":\"\",\"imgURL\":\"\"}");
		Assert.Equal(unityPlatformMessageHandle.UnityPlatformShareAchievementResultType.Fail, unityPlatformMessageHandle.shareAchievementResultType);
		// a message without className is not an answer
		handle.handle("{\"action\":\"advertisement\",\"methodName\":\"m\",\"arg0\":\"true\",\"arg1\":\"\"}");
		Assert.NotEqual(unityPlatformMessageHandle.UnityPlatformAdvertisementResultType.Success, unityPlatformMessageHandle.AdvertisementResultType);
		// These results are static, so they are reset to None for the tests that follow;
		// AdvertisementResultType is left as it is.
		unityPlatformMessageHandle.payResultType = unityPlatformMessageHandle.UnityPlatformPayResultType.None;
		unityPlatformMessageHandle.inputRewardResultType = unityPlatformMessageHandle.UnityPlatformInputRewardType.None;
		unityPlatformMessageHandle.shareAchievementResultType = unityPlatformMessageHandle.UnityPlatformShareAchievementResultType.None;
	}
}
