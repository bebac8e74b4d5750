using System;
using System.IO;
using SdkStub;
using UnityEngine;
using Xunit;

// Mail, activities and the mystery shop, played from the map against the server
// stand-in (stubs/Sdk/server.json): rewards reach the saved game once, and only open rounds are offered.
public class NetTests
{
	// the map, once the uuid, mail and activity downloads are in (they wait 5 s for the uuid)
	const string ToMap = "wait 12\ntap mainMenu ToNextBtnPress\nwait 2\n";
	const string ToActivities = ToMap + "tap mainMenu ActivityBtnPress\nwait 1\n";

	// a returning player (25 levels passed) with these gems and any other saved ints
	static string Player(int gems = 100, string ints = "")
	{
		string dir = PlayerRun.NewDataFolder();
		File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"), "{\"int\":{\"hasPassedBigLvNums_dx\":25,"
			+ "\"nextWaitToPassLevelIndex_dx\":26,\"totalGemNum_dx\":" + gems + ints + "},\"float\":{},\"string\":{}}");
		return dir;
	}

	[Fact]
	public void Mail_RewardsAreTakenOnce_ReadAllEmptiesTheBox()
	{
		const string open = "tap mailItemPfb(Clone) OpenMailBtnPress\nwait 1\n", take = "tap oneMailMenuObj GetOneMailRewardBtnPress\nwait 1\n";
		PlayerRun run = PlayerRun.Run(ToMap + "tap mainMenu MailBtnPress\nwait 1\n" + open + take
			+ open + take	// the taken mail opened again before the list drops it
			+ "tap oneMailMenuObj CloseOneMailBtnPress\ntap getRewardsMenuPfb(Clone) OkBtnPress\nwait 1\n"
			+ "tap mailMenuObj GetAllMailBtnPress\nwait 1\nshow\ntap oneMailMenuObj CloseOneMailBtnPress\nwait 1\n"
			+ "tap oneMailMenuObj CloseOneMailBtnPress\nwait 1\n"
			+ open + take + "tap getRewardsMenuPfb(Clone) OkBtnPress\nwait 1\nshow\nquit", Player());
		Assert.Equal(130, run.Int("totalGemNum_dx"));								// mail 1001: 30 gems, once
		Assert.EndsWith("|402,3|403,2|404,0|405,1", run.String("BATTLEPROP"));		// mail 1002
		string[] shows = run.Output.Split("> show");
		Assert.Contains("mailTitleObj \"维护补偿\"", shows[1]);						// read-all starts at the first left
		Assert.DoesNotContain("欢迎来到菜园", shows[1]);
		Assert.DoesNotContain("theMailTitleObj", shows[2]);							// nothing left to list
	}

	[Fact]
	public void LoginAward_DayOneTakenOnce_DayTwoWaitsForItsLoginDay()
	{
		const string day1 = "tap loginActivityRewardItemPfb(Clone) GetAwardBtnPress\nwait 1\n";
		PlayerRun run = PlayerRun.Run(ToActivities + "show\n" + day1 + "tap getRewardsMenuPfb(Clone) OkBtnPress\nwait 1\n"
			+ day1 + "show\ntap errorTipMenuPfb(Clone) CloseBtnPress\nwait 1\n"
			+ "tap loginActivityRewardItemPfb(Clone)#2 GetAwardBtnPress\nwait 1\nshow\nquit", Player());
		string[] shows = run.Output.Split("> show");
		Assert.Matches("dayNoObj \\[number_1\\]\\s+getAwardBtnBgObj \\[bt_ty17\\]", shows[1]);	// one login day counted
		Assert.Matches("dayNoObj \\[number_2\\]\\s+getAwardBtnBgObj \\[bt_ty03\\]", shows[1]);
		Assert.Contains("tipTextObj \"" + mulLanguageTextData.loginAwardGetError3 + "\"", shows[2]);
		Assert.Contains("tipTextObj \"" + mulLanguageTextData.loginAwardGetError2 + "\"", shows[3]);
		Assert.Equal(110, run.Int("totalGemNum_dx"));
	}

	[Fact] // the server keeps its players' records beside the saved game
	public void SecondStart_ListsOnlyMailsNotTaken_OffersTheNextLoginDayNextDay()
	{
		PlayerRun.ClearOfTheHourTurn();
		string dir = Player(), file = Path.Combine(dir, "GameServerPlayers.json");
		PlayerRun.Run(ToMap + "tap mainMenu MailBtnPress\nwait 1\ntap mailItemPfb(Clone) OpenMailBtnPress\nwait 1\n"
			+ "tap oneMailMenuObj GetOneMailRewardBtnPress\nwait 1\ntap getRewardsMenuPfb(Clone) OkBtnPress\nwait 1\n"
			+ "tap mailMenuObj CloseBtnPress\nwait 1\ntap mainMenu ActivityBtnPress\nwait 1\n"
			+ "tap loginActivityRewardItemPfb(Clone) GetAwardBtnPress\nwait 1\nquit", dir);
		File.WriteAllText(file, File.ReadAllText(file).Replace(DateTime.Now.ToString("yyyy-MM-dd"), DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd")));	// that was yesterday
		PlayerRun run = PlayerRun.Run(ToMap + "tap mainMenu MailBtnPress\nwait 1\nshow\ntap mailMenuObj CloseBtnPress\nwait 1\n"
			+ "tap mainMenu ActivityBtnPress\nwait 1\ntap loginActivityRewardItemPfb(Clone)#2 GetAwardBtnPress\nwait 1\n"
			+ "tap getRewardsMenuPfb(Clone) OkBtnPress\nwait 1\nshow\nquit", dir);
		string[] shows = run.Output.Split("> show");
		Assert.DoesNotContain("欢迎来到菜园", shows[1]);							// mail 1001 taken at the first start
		Assert.Contains("theMailTitleObj \"维护补偿\"", shows[1]);
		Assert.Matches("dayNoObj \\[number_2\\]\\s+hasGetSptObj", shows[2]);		// day 2 taken on the second login day
		Assert.Equal("401,3|402,0|403,0|404,0|405,0", run.String("BATTLEPROP"));	// 2 from mail 1001, 1 from day 2
	}

	[Fact]
	public void DailyMission_CoinsExchangeForProps_OneGamesCoinsUnlockAReward()
	{
		PlayerRun run = PlayerRun.Run(ToActivities + "tap notChooseLable#2 ShowAcPageBtnPress\nwait 1\n"
			+ "tap dailyMissionPageMenuObj ExchangeBtnPress\ntap exchangeMenuObj ExchangeBtn2Press\ntap exchangeMenuObj OnceGameFakeCoinBtn2Press\n"
			+ "tap exchangeMenuObj CloseBtnPress\nshow\nquit", Player(100, ",\"fakeCoin01Total_dx\":130,\"fakeCoin01Once_dx\":70"));
		Assert.Equal(50, run.Int("fakeCoin01Total_dx"));							// 80 coins for a bomb
		Assert.Equal("401,0|402,1|403,0|404,0|405,0", run.String("BATTLEPROP"));
		Assert.Equal(110, run.Int("totalGemNum_dx"));								// 10 gems for a 60-coin game, coins kept
		Assert.Equal(1, run.Int("active01RewardExchangeTaken_1"));
		Assert.Contains("totalFakeCoinNumTextObj \"" + mulLanguageTextData.fakeCoinTotalNumStr_front + "50\"", run.Output);
	}

	[Fact] // the board starts at once (its layers ready), links score, a box's coin is banked and shown, four exchange rows of each kind
	public void DailyMission_ActivityLevelPlaysToItsEnd_ABoxsCoinIsBankedAndShown()
	{
		const string daily = "tap mainMenu ActivityBtnPress\nwait 1\ntap notChooseLable#2 ShowAcPageBtnPress\nwait 1\n";
		EngineHost.Reset();
		Program.Start(Player(), "mainMenu");
		Run(ToMap + daily + "tap dailyMissionPageMenuObj JoinActive01BtnPress\nwait 1\ntap gameReadyMenuObjForActive01 StartGameBtnPress\nwait 2");
		int rc = 0;		// a box on the mud's upper row: a link on it takes the mud, a link beside opens it
		foreach (Transform t in BoxManage.Instance.transform)
			if (t.name.StartsWith("Box_") && GridsManage.Instance.GetRowAnColByPos(t.position).row == 6) rc = 60 + GridsManage.Instance.GetRowAnColByPos(t.position).col;
		Link(rc, rc - 10, rc - 20);
		Link(rc - 10, rc - 20, rc - 30);
		Run("wait 70\ntap ActiveEnd(Clone) CloseButtonPress\nwait 3\n" + daily + "tap dailyMissionPageMenuObj ExchangeBtnPress");
		Assert.Empty(EngineHost.Errors);
		Assert.Equal(1, GameDate.GetFakeCoin01ForAddUp());
		string shown = Program.Show();
		Assert.Contains("totalFakeCoinNumTextObj \"" + mulLanguageTextData.fakeCoinTotalNumStr_front + "1\"", shown);
		Assert.Equal(new[] { 4, 4 }, new[] { shown.Split("propExchangeBtnArr").Length - 1, shown.Split("onceGameFakeCoinExchangeBtnArr").Length - 1 });	// the exchange's rows
	}

	static void Run(string script)
	{
		foreach (string line in script.Trim().Split('\n')) Program.Run(line, TextWriter.Null);
	}

	// a link of three cells (row*10+col), made carrots first so the board's draw does not matter
	static void Link(params int[] cells)
	{
		string drag = "drag";
		foreach (int rc in cells)
		{
			VTSprite piece = SpriteManage.Instance.appearBuffer.IsHave(rc / 10, rc % 10).GetComponent<VTSprite>();
			piece.ChangeType(LevelMapType.Luobo);
			SpriteManage.Instance.levelData[rc / 10, rc % 10] = (int)LevelMapType.Luobo;
			piece.name = "link" + rc;
			drag += " link" + rc;
		}
		Run(drag + "\nwait 5");
	}

	[Fact]
	public void LimitPacketUnpaidGivesNothing_LimitShopSellsForGems()
	{
		PlayerRun run = PlayerRun.Run(ToActivities + "tap notChooseLable#3 ShowAcPageBtnPress\nwait 1\n"
			+ "tap limitTimePacketItemPfb(Clone) BuyBtnPress\nwait 2\ntap notChooseLable#4 ShowAcPageBtnPress\nwait 1\n"
			+ "tap propBuyItemPfb(Clone)#2 BuyBtnPress\nwait 1\nquit", Player());
		Assert.Contains("PhoneSdk: pay 14 not paid", run.Errors);
		Assert.Equal("401,0|402,3|403,0|404,0|405,0", run.String("BATTLEPROP"));	// the shop's 3 bombs only
		Assert.Equal(100 - 36, run.Int("totalGemNum_dx"));							// 80% of 45
	}

	[Fact]
	public void MysteryShop_SellsPiecesForGems_RefusesWhenShort()
	{
		PlayerRun run = PlayerRun.Run(ToMap + "tap mainMenu mysteryShopPressed\nwait 1\ntap mysteryShop(Clone) buyMysteryShop_3\n"
			+ "tap mysteryShop(Clone) buyMysteryShop_1\ntap mysteryShop(Clone) btnBackPressed\nwait 1\nquit", Player(20));
		Assert.Equal(0, run.Int("totalGemNum_dx"));
		Assert.Equal("501,0|502,0|503,0|504,3|505,0", run.String("SUIPIAN"));
	}

	[Fact] // a round the server still lists, over by the phone's clock, is not offered
	public void ActivityOutsideItsTime_IsNotOffered()
	{
		string file = Path.Combine(PlayerRun.NewDataFolder(), "server.json");
		File.WriteAllText(file, "{\"version\":{\"min\":\"1.0.0\",\"latest\":\"1.0.0\"},\"activities\":["
			+ "{\"id\":1,\"aid\":1,\"start\":\"2020-01-01 00:00:00\",\"end\":\"2099-12-31 23:59:59\",\"awards\":[{\"awardId\":\"1\",\"items\":[]}]},"
			+ "{\"id\":4,\"aid\":4,\"start\":\"2020-01-01 00:00:00\",\"end\":\"2020-12-31 23:59:59\",\"shop\":[]},"
			+ "{\"id\":5,\"aid\":5,\"start\":\"2020-01-01 00:00:00\",\"end\":\"2020-12-31 23:59:59\",\"shop\":[]}]}");
		EngineHost.Reset();
		GameServer.Load(file);
		GameServer.Clock = () => new DateTime(2020, 6, 1);
		try
		{
			Program.Start(Player(), "mainMenu");
			foreach (string line in ToActivities.Trim().Split('\n')) Program.Run(line, TextWriter.Null);
			activitysListMenuManager acts = activitysListMenuManager.Instance;
			Assert.True(acts.notChooseLable[0].activeSelf);							// login award
			Assert.False(acts.notChooseLable[3].activeSelf);						// limited shop
			Assert.Equal(AListShowState.ShowActivityPage_login, acts.currListShowingPageState);
			Assert.False(mainMenu.Instance.mysteryShopBtnObj.activeSelf);
			Assert.Single(UnityEngine.Object.FindObjectsOfType<TActivityManager>());
		}
		finally
		{
			GameServer.Clock = () => DateTime.Now;
			GameServer.Load(Path.Combine(AppContext.BaseDirectory, "server.json"));
		}
	}
}
