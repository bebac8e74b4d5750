using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The map's buying and reward menus: the shop, plants,
/// achievements, the bag and star bags, the gift bags and re-delivery. Each opens
/// from the map's own handler; the phone's pay answers unpaid.
/// </summary>
public class MapMenusTests
{
	const string ToMap = "frames 30\ntap mainMenu ToNextBtnPress\nframes 10\n";

	/// <summary>A returning player (tutorials done, 25 levels passed) with the gems and values given.</summary>
	static string Save(int gems, Action set = null)
	{
		return PlayerRun.Save(() => {
			BagControls.InitBagPropDataForPlayerPrefas();
			PlayerPrefs.SetInt("hasPassedBigLvNums_dx", 25);
			PlayerPrefs.SetInt("nextWaitToPassLevelIndex_dx", 26);
			GameDate.SetTotalGemNum(gems);
			set?.Invoke();
		});
	}

	[Fact] // prices from the item shop table, bomb 15, add-step 12, radar 10
	public void ShopSellsTwoPropsForGemsThenRefusesOneTheGemsDoNotCover()
	{
		var run = PlayerRun.Run(ToMap + @"
tap mainMenu ShopBtnPress
tap shopSceneObj_android ShowGemPageBtnPress
tap propBuyItemPfb#2 BuyBtnPress
tap propBuySuccessMenuPfb(Clone) OkBtnPress
tap propBuyItemPfb#3 BuyBtnPress
tap propBuySuccessMenuPfb(Clone) OkBtnPress
tap propBuyItemPfb#1 BuyBtnPress
show", Save(30));
		Assert.Equal(3, run.Int("totalGemNum_dx"));
		Assert.Equal("401,0|402,1|403,1|404,0|405,0", run.String("BATTLEPROP"));
		Assert.Contains("lessMoneyMenuObj_forPropPage", run.Output);
		Assert.StartsWith("tk2dCamera\n", run.Output.Split("> show\n")[1]);	// the pop-ups' camera is the shop's own
	}

	[Fact]
	public void PlantIsUpgradedTwiceWithNutrientsAndAnotherBoughtWithGems()
	{
		var run = PlayerRun.Run(ToMap + @"
tap mainMenu PcUpgradeBtnPress
frames 10
tap pcArr#1 upOrSeeBtnPress
tap pcUpMenuObj UpgradeBtnPress
tap pcUpMenuObj UpgradeBtnPress
tap pcUpMenuObj UpgradeBtnPress
tap pcUpMenuObj OkBtnPressInLessYfTipMenu
show
tap pcUpMenuObj CloseBtnPressInLessGemMenu
tap pcUpMenuObj ClosePcUpgradeChildBtnPress
tap pcArr#5 upOrSeeBtnPress
frames 10
tap pcArr#4 upOrSeeBtnPress
frames 10
show", Save(120, () => PlayerPrefs.SetInt("AllYF", 150)));
		string[] shows = run.Output.Split("> show");
		Assert.Equal(3, run.Int("pcLv_1"));								// 50 then 100 nutrients
		Assert.Equal(0, run.Int("AllYF"));
		Assert.Contains("needGemNumObjInLessYfTipMenu \"150\"", shows[1]);	// lv 3 -> 4 needs 150: gems for the lack
		Assert.Contains("lessGemMenuObj", shows[1]);						// 120 gems do not cover it
		Assert.Contains("PhoneSdk: pay 13 not paid", run.Errors);			// Mogu is sold for money
		Assert.Equal(0, run.Int("pcUnlock_5"));
		Assert.Equal(1, run.Int("pcUnlock_4"));								// Yangcong for 100 gems
		Assert.Equal(20, run.Int("totalGemNum_dx"));
		Assert.Matches(@"pcUnlockSuccessMenuPfb\(Clone\)\n( {8,}.*\n)*? {8}yangcong\(Clone\)", shows[2]);	// shown in the unlock menu
		Assert.All(shows[1..], s => Assert.StartsWith("\ntk2dCamera\n", s));			// the list's camera is the menu's own
	}

	[Fact] // a plant's try button opens its trial screen, which starts the plant's trial level
	public void TryAPlant_StartsItsTrialLevel()
	{
		var run = PlayerRun.Run(ToMap + "tap mainMenu PcUpgradeBtnPress\nframes 10\ntap pcArr#5 TryPlayPcBtnPress\nwait 1\ntap tryToPlayScreen certainTryPaly\nwait 8", Save(0));
		Assert.Contains("PhoneSdk: event StartStage level,10005", run.Errors);
	}

	[Fact] // once the map's messages are in, the tip pops up by itself
	public void NutrientsEnoughForAnUpgradeBringATipThatOpensThePlants()
	{
		var run = PlayerRun.Run("wait 5\ntap mainMenu ToNextBtnPress\nwait 5\nshow\ntap pcCanUpgradeTipMenu OkBtnPress\nframes 10\nshow",
			Save(0, () => PlayerPrefs.SetInt("AllYF", 50)));
		string[] shows = run.Output.Split("> show");
		Assert.Contains("\npcCanUpgradeTipMenu\n", shows[1]);
		Assert.Contains("pcNameObj [RoleName_1]", shows[2]);
	}

	[Fact]
	public void PlantAtItsTopLevelIsNotUpgradedFurther()
	{
		var run = PlayerRun.Run(ToMap + @"
tap mainMenu PcUpgradeBtnPress
frames 10
tap pcArr#1 upOrSeeBtnPress
tap pcUpMenuObj UpgradeBtnPress
show", Save(0, () => { GameDate.SetOnePcLv(1, GameDate.PcMaxLv); PlayerPrefs.SetInt("AllYF", 5000); }));
		Assert.Contains("topPcLvTipMenuObj", run.Output);
		Assert.Equal(GameDate.PcMaxLv, run.Int("pcLv_1"));
		Assert.Equal(5000, run.Int("AllYF"));
	}

	[Fact] // buying radars and bombs counts towards two achievements of 100
	public void TwoAchievementsAreClaimedOnceEach()
	{
		var run = PlayerRun.Run(ToMap + @"
tap mainMenu ShopBtnPress
tap shopSceneObj_android ShowGemPageBtnPress
tap propBuyItemPfb#1 BuyBtnPress
tap achiCompleteCheckObj OkBtnInCompleteAchiMenuPress
show
tap achiCompleteCheckObj OkBtnInAchiRewardMenuPress
tap propBuySuccessMenuPfb(Clone) OkBtnPress
tap propBuyItemPfb#2 BuyBtnPress
tap achiCompleteCheckObj OkBtnInCompleteAchiMenuPress
tap achiCompleteCheckObj OkBtnInAchiRewardMenuPress
tap propBuySuccessMenuPfb(Clone) OkBtnPress
tap propBuyItemPfb#1 BuyBtnPress
show
tap propBuySuccessMenuPfb(Clone) OkBtnPress
tap shopSceneObj_android CloseBtnPress
frames 10
tap mainMenu AchiBtnPress
show", Save(100, () => { PlayerPrefs.SetInt("achiCurrNum_20", 99); PlayerPrefs.SetInt("achiCurrNum_21", 99); }));
		string[] shows = run.Output.Split("> show");
		Assert.Contains("achiIco3Obj [icon_achi20]", shows[1]);
		Assert.Contains("achiRewardMenuObj", shows[1]);
		Assert.Equal(1, run.Int("achiCompleteSign_20"));
		Assert.Equal(1, run.Int("achiCompleteSign_21"));
		Assert.DoesNotContain("achiCompleteMenuObj", shows[2]);					// the third buy reaches no new one
		Assert.Equal(100 - 10 + 5 - 15 + 5 - 10, run.Int("totalGemNum_dx"));
		Assert.Contains("achiIcoObj3 [icon_achi21]", shows[3]);					// the list shows both done
	}

	[Fact]
	public void BagTurnsTenFragmentsIntoOneProp()
	{
		var run = PlayerRun.Run(ToMap + @"
tap mainMenu BagPressed
frames 5
tap Bag(Clone) other_LablePressed
tap bombSP
tap stepNumSP
tap bombSP
tap Bag(Clone) Prop_LablePressed
show
tap Bag(Clone) btnBackPressed", Save(0, () => {
			PlayerPrefs.SetString("BATTLEPROP", "401,0|402,3|403,0|404,0|405,0");
			PlayerPrefs.SetString("SUIPIAN", "501,0|502,12|503,25|504,0|505,0");
		}));
		Assert.Equal("401,0|402,4|403,2|404,0|405,0", run.String("BATTLEPROP"));
		Assert.Equal("501,0|502,2|503,5|504,0|505,0", run.String("SUIPIAN"));	// two left stay two
		Assert.Contains("_icon [UI_Prop_403]", run.Output);
	}

	[Fact] // the lesson after level 22 banks ten radar fragments for the fragment tab
	public void BagLessonAfterLevel22ShowsTenRadarFragments()
	{
		var run = PlayerRun.Run(ToMap + @"
tap mainMenu BagPressed
frames 5
tap Bag(Clone) other_LablePressed
show", PlayerRun.Save(() => {
			BagControls.InitBagPropDataForPlayerPrefas();
			PlayerPrefs.SetInt("hasPassedBigLvNums_dx", 22);
			PlayerPrefs.SetInt("nextWaitToPassLevelIndex_dx", 23);
			PlayerPrefs.DeleteKey("hasFinishTutorial_ToTapBeiBaoBtnForExchangePiecePropWhenPassBigLv22_dx");
		}));
		Assert.Equal("501,10|502,0|503,0|504,0|505,0", run.String("SUIPIAN"));
		Assert.Contains("_icon [UI_Prop_501]", run.Output);						// the radar fragment tile
	}

	[Fact] // the star gem bag pays per star goal, the star item bag once bought for gems
	public void StarBagsPayEachReachedGoalOnce()
	{
		var run = PlayerRun.Run(ToMap + @"
tap mainMenu GemGetBtnPress
frames 5
tap item(Clone)/btn
wait 3
tap StarGemBag(Clone) CloseWindowBtnClicked
tap item(Clone)/btn
wait 3
show
tap StarGemBag(Clone) CloseBtnClicked
frames 10
tap mainMenu limitTimePropLiBaoBtnPress
frames 5
tap buyStarBagMenuPfb(Clone) BuyStarBagBtnClick
tap buyStarBagMenuPfb(Clone) GetRewardBtnClick
tap buyStarBagMenuPfb(Clone) GetRewardBtnClick
tap buyStarBagMenuPfb(Clone) GetRewardBtnClick", Save(1000, () => PlayerPrefs.SetInt("allStarCount_dx", 70)));
		Assert.Equal(1, run.Int("stargembagget_0"));						// 3 stars: 5 gems
		Assert.Equal(1, run.Int("pcUnlock_6"));								// 60 stars: Wandou
		Assert.Equal(0, run.Int("stargembagget_2"));						// 100 stars: not reached
		Assert.DoesNotContain("btn [bt_ty17]", run.Output);					// no goal left to claim
		Assert.Equal(2, run.Int("staritembag_nextid"));						// 50 and 65 reached, 125 not
		Assert.EndsWith("|402,6|403,6|404,6|405,6", run.String("BATTLEPROP"));	// 3 of each a claim
		Assert.Equal(1000 + 5 - 960, run.Int("totalGemNum_dx"));
	}

	[Fact]
	public void GiftBagsAskThePhoneToPayAndGiveNothingUnpaid()
	{
		var run = PlayerRun.Run(ToMap + @"
tap mainMenu TiYanBagOpenBtnPress
tap buySpecialBagMenuPfb SureToBuyBtnPress
frames 5
tap buySpecialBagMenuPfb CloseBtnPress
frames 5
tap mainMenu PcTiYanLiBaoBtnPress
tap buyPcTiYanBagMenu SureToBuyBtnPress
frames 5
tap buyPcTiYanBagMenu CloseBtnPress
frames 5
tap mainMenu ToNextBtnPress
tap buySpecialBagBtnObj OpenIapBagBtnPress
tap buySpecialBagMenuPfb SureToBuyBtnPress
frames 5", Save(100));
		foreach (iapControl.IapProductNo bag in new[] { iapControl.IapProductNo.TiYanBag_1Jiao,
			iapControl.IapProductNo.pcTiYanLiBao_yangCong, iapControl.IapProductNo.SpecialBag_chaoZhi })
			Assert.Contains("PhoneSdk: pay " + (int)bag + " not paid", run.Errors);
		Assert.Equal(0, run.Int("hasBuyTiYanBag_dx"));
		Assert.Equal(0, run.Int("pcUnlock_4"));
		Assert.Equal("401,0|402,0|403,0|404,0|405,0", run.String("BATTLEPROP"));
		Assert.Equal(100, run.Int("totalGemNum_dx"));
	}

	[Fact] // orders the phone reports paid are handed out on the map, each once
	public void PaidOrdersThePhoneReportsAreDeliveredOnce()
	{
		string dir = Save(100, () => {
			unityPlatformMessageHandle.InitSelf();
			foreach (iapControl.IapProductNo paid in new[] { iapControl.IapProductNo.GemBag1, iapControl.IapProductNo.BuyBombInGame })
				PlatformMessageHandle.getInstance().handle("{\"action\":\"check\",\"className\":\"CheckListener\",\"methodName\":\"checkNotify\",\"b\":\"true\",\"PayID\":\""
					+ (int)paid + "\",\"VegID\":\"1\"}");
		});
		string script = "wait 5\ntap mainMenu ToNextBtnPress\nwait 5\nshow\ntap buDanMenu OkBtnPress\nframes 10\ntap buDanMenu OkBtnPress\nframes 10";
		var run = PlayerRun.Run(script, dir);
		Assert.Contains("icoObjArr [icon_gem01]", run.Output);
		Assert.Equal(100 + 2 * iapControl.iapGemNumsArr[0], run.Int("totalGemNum_dx"));	// doubled on the first gem bag
		Assert.Equal("401,0|402,1|403,0|404,0|405,0", run.String("BATTLEPROP"));
		Assert.Equal("", run.String("buDanIapNosString_dx"));

		var again = PlayerRun.Run(script, dir);
		Assert.DoesNotContain("icoObjArr", again.Output);
		Assert.Equal(100 + 2 * iapControl.iapGemNumsArr[0], again.Int("totalGemNum_dx"));
	}
}
