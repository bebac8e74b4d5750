/*
 * Holds the per-step data and saved progress for a tutorial made of named steps. For each
 * TutorialType it gives a sprite name, a tip string taken from string members of teachWord, and an
 * int display mode chosen by switch statements. It records finished steps in PlayerPrefs. The
 * getter and setter build the same key from the enum member's name, so the two key formats must
 * stay identical. The only state kept between calls is those PlayerPrefs entries.
 */
using UnityEngine;


public static class tutorialData {
    /// <summary>
    /// Steps are identified by member name, not by numeric value. The PlayerPrefs keys are built
    /// from ToString(), so reordering members keeps saved progress, but renaming a member gives it
    /// a new key and loses its finished flag. None has no case in either switch below, so it
    /// reaches their default branches.
    /// </summary>
    public enum TutorialType {
        None,
        ToOpenGameReadyMenuForBigLv1,
        ToTapStartBtnInGameReadyForBigLv1Start,
        ToTapBigLv2Btn,
        ToTapStartBtnInGameReadyForBigLv2Start,
        ToTapPcUpgradeBtnInMapWhenGetEnoughYfAndPassBigLv3,
        ToTapFanQieUpgradeBtnInPcUpgradeMainMenu,
        YfEnoughTipInPcUpgradeMenu,
        ToTapFanQieUpgradeBtnInPcUpgradeChildMenu,
        ShowTipForFanQieUpgradeSuccess,
        ShowTipForHowToUpgradePc,
        ToTapClosePcUpgradeChildMenuBtn,
        ToTapCloseBtnInPcUpgradeMenu,
        ToTapGemLiBaoBtnWhenPassBigLv3,
        ToTapBigLv4Btn,
        ToTapStartBtnInGameReadyForBigLv4Start,
        ToTapActivityBtnWhenPassBigLv10,
        ToTapGoShopBtnInGameReadyForLessPower,
        ShowTipForBuyIapPowerInBuyPowerMenu,
        ToTapIapBagBtnInGameReadyForBigLvX6,
        ToTapMysteryBoxBtnWhenPassBigLv20,
        ToShowLimitTimeStarBagBuyMenuWhenPassBigLv20,
        ToTapBeiBaoBtnForExchangePiecePropWhenPassBigLv22,
        ToTapDailyChallengeBtnWhenPassBigLv25,
        ToShowAppearAdditiveLvBtnWhenPassBigLv13,
    }

    /// <summary>
    /// Returns the sprite name for a step's image.
    /// </summary>
    public static string GetTutorialImgSptName(TutorialType currTutorialType)
    {
        // This initial value is what every input gets, including None and unlisted values.
        string theResStr = "sx_jc04";
        // The branch assigns the same name already held, so this step ends up with the same result
        // as the rest.
        if(currTutorialType == TutorialType.ShowTipForHowToUpgradePc)
        {
            theResStr = "sx_jc04";
        }

        return theResStr;
    }

    /// <summary>
    /// Looks up the tip text for a step through a switch. Listed steps get a teachWord string. Two
    /// steps get string.Empty, and anything unlisted gets null after a log line, so callers can see
    /// null and empty as different outcomes.
    /// </summary>
    public static string GetTutorialTipSptName(TutorialType currTutorialType)
    {
        // Stays null unless a case matches, which is what the default branch returns.
        string theResStr = null;
        switch (currTutorialType)
        {
            case TutorialType.ToOpenGameReadyMenuForBigLv1:
                // The first two steps share the same welcome text entry.
                theResStr = teachWord.huanYing_01;
                break;

            case TutorialType.ToTapStartBtnInGameReadyForBigLv1Start:
                theResStr = teachWord.huanYing_01;
                break;

            case TutorialType.ToTapBigLv2Btn:
                theResStr = teachWord.xiaYiGuanYinDao_toLv2_07;
                break;

            case TutorialType.ToTapStartBtnInGameReadyForBigLv2Start:
                theResStr = teachWord.kaiShiYouXiYinDao_toLv2_08;
                break;

            case TutorialType.ToTapPcUpgradeBtnInMapWhenGetEnoughYfAndPassBigLv3:
                theResStr = teachWord.kaiFangJueSeAnNiu_22;
                break;

            case TutorialType.ToTapFanQieUpgradeBtnInPcUpgradeMainMenu:
                // Empty rather than null: the step is a known one, but it carries no tip text.
                theResStr = string.Empty;
                break;

            case TutorialType.YfEnoughTipInPcUpgradeMenu:
                theResStr = teachWord.yangFenShuLiangTiShi_23;
                break;

            case TutorialType.ToTapFanQieUpgradeBtnInPcUpgradeChildMenu:
                theResStr = teachWord.shengJiCaoZuo_24;
                break;

            case TutorialType.ShowTipForFanQieUpgradeSuccess:
                theResStr = teachWord.shengJiWanCheng_25;
                break;

            case TutorialType.ShowTipForHowToUpgradePc:
                theResStr = teachWord.shengJiFuZhu_26;
                break;

            case TutorialType.ToTapClosePcUpgradeChildMenuBtn:
                // Like the main-menu upgrade step above, this close-button step is known but has
                // no text.
                theResStr = string.Empty;
                break;

            case TutorialType.ToTapCloseBtnInPcUpgradeMenu:
                theResStr = teachWord.fanHuiDaDiTu_toLv4_27;
                break;

            case TutorialType.ToTapGemLiBaoBtnWhenPassBigLv3:
                theResStr = teachWord.zuanShiLiBaoTiShi_lv3Over;
                break;

            case TutorialType.ToTapBigLv4Btn:
                theResStr = teachWord.xiaYiGuanYinDao_toLv4_28;
                break;

            case TutorialType.ToTapStartBtnInGameReadyForBigLv4Start:
                theResStr = teachWord.kaiShiYouXiYinDao_toLv4_29;
                break;

            case TutorialType.ToTapActivityBtnWhenPassBigLv10:
                theResStr = teachWord.huoDongYinDao_lv10Over;
                break;

            case TutorialType.ToTapGoShopBtnInGameReadyForLessPower:
                theResStr = teachWord.tiLiZhiGouMaiYinDao_81;
                break;

            case TutorialType.ShowTipForBuyIapPowerInBuyPowerMenu:
                theResStr = teachWord.tiLiZhiGouMaiYinDao_82;
                break;

			case TutorialType.ToTapIapBagBtnInGameReadyForBigLvX6:
                theResStr = teachWord.tanChuChaoZhiLiBaoGouMaiYinDao_90;
				break;
			
            case TutorialType.ToTapMysteryBoxBtnWhenPassBigLv20:
                theResStr = teachWord.miJingBaoXiangJiaoXue_dianJiAnNiu_98;
                break;

            case TutorialType.ToShowLimitTimeStarBagBuyMenuWhenPassBigLv20:
                theResStr = teachWord.xianShiXingXingLiBaoGouMaiTiShi_112;
                break;

            case TutorialType.ToTapBeiBaoBtnForExchangePiecePropWhenPassBigLv22:
                theResStr = teachWord.dianJiBeiBaoAnNiu_113;
                break;

            case TutorialType.ToTapDailyChallengeBtnWhenPassBigLv25:
                theResStr = teachWord.meiRiTiaoZhanYinDao_119;
                break;

            case TutorialType.ToShowAppearAdditiveLvBtnWhenPassBigLv13:
                theResStr = teachWord.chuCiXianShiFenZhiGuanKaGuiZe;
                break;

            
			// Reached for None or for any int cast to TutorialType that names no member. The step
			// is only logged, not thrown, so the method returns null.
			default:
                Debug.Log("Error in get tutorial tip spt name!!! currTutorialType.=" + currTutorialType);
				break;
		}

		return theResStr;
	}

    /// <summary>
    /// Reports whether a step was marked finished, using the same key format as
    /// SetHasFinishOneTutorialSign.
    /// </summary>
    public static bool GetHasFinishOneTutorialSign(TutorialType toCheckTutorialType)
    {
        // For ToTapBigLv2Btn the key is "hasFinishTutorial_ToTapBigLv2Btn_dx".
        string theResStr = "hasFinishTutorial_" + toCheckTutorialType.ToString() + "_dx";
        // A missing key reads as the default 0, so it counts as not finished. Any nonzero stored
        // int counts as finished, not only the 1 the setter writes.
        return PlayerPrefs.GetInt(theResStr, 0) == 0 ? false : true;

    }

    /// <summary>
    /// Marks a step finished by storing 1 under its key. Nothing in this class clears a flag back
    /// to 0.
    /// </summary>
    public static void SetHasFinishOneTutorialSign(TutorialType theTutorialType)
    {
        // Must match the key built in GetHasFinishOneTutorialSign exactly, or the getter would
        // never see this write.
        string theKeyStr = "hasFinishTutorial_" + theTutorialType.ToString() + "_dx";
        UnityEngine.PlayerPrefs.SetInt(theKeyStr, 1);
    }

    /// <summary>
    /// Marks every TutorialType member except None as finished, one call each. The calls run in a
    /// different order from the enum, which does not matter because each flag is independent. A
    /// member added to the enum is left out here until a matching line is added.
    /// </summary>
    public static void SetAllTutorialFinishForTest()
    {
        SetHasFinishOneTutorialSign(TutorialType.ToOpenGameReadyMenuForBigLv1);
        SetHasFinishOneTutorialSign(TutorialType.ToTapStartBtnInGameReadyForBigLv1Start);
        SetHasFinishOneTutorialSign(TutorialType.ToTapBigLv2Btn);
        SetHasFinishOneTutorialSign(TutorialType.ToTapStartBtnInGameReadyForBigLv2Start);
        SetHasFinishOneTutorialSign(TutorialType.ToTapGemLiBaoBtnWhenPassBigLv3);
        SetHasFinishOneTutorialSign(TutorialType.ToTapPcUpgradeBtnInMapWhenGetEnoughYfAndPassBigLv3);
        SetHasFinishOneTutorialSign(TutorialType.ToTapFanQieUpgradeBtnInPcUpgradeMainMenu);
        SetHasFinishOneTutorialSign(TutorialType.YfEnoughTipInPcUpgradeMenu);
        SetHasFinishOneTutorialSign(TutorialType.ToTapFanQieUpgradeBtnInPcUpgradeChildMenu);
        SetHasFinishOneTutorialSign(TutorialType.ShowTipForFanQieUpgradeSuccess);
        SetHasFinishOneTutorialSign(TutorialType.ShowTipForHowToUpgradePc);
        SetHasFinishOneTutorialSign(TutorialType.ToTapClosePcUpgradeChildMenuBtn);
        SetHasFinishOneTutorialSign(TutorialType.ToTapCloseBtnInPcUpgradeMenu);
        SetHasFinishOneTutorialSign(TutorialType.ToTapBigLv4Btn);
        SetHasFinishOneTutorialSign(TutorialType.ToTapStartBtnInGameReadyForBigLv4Start);
        SetHasFinishOneTutorialSign(TutorialType.ToTapActivityBtnWhenPassBigLv10);  
        SetHasFinishOneTutorialSign(TutorialType.ToTapGoShopBtnInGameReadyForLessPower);
        SetHasFinishOneTutorialSign(TutorialType.ShowTipForBuyIapPowerInBuyPowerMenu);
        SetHasFinishOneTutorialSign(TutorialType.ToTapIapBagBtnInGameReadyForBigLvX6);
        SetHasFinishOneTutorialSign(TutorialType.ToTapMysteryBoxBtnWhenPassBigLv20);
        SetHasFinishOneTutorialSign(TutorialType.ToShowLimitTimeStarBagBuyMenuWhenPassBigLv20);
        SetHasFinishOneTutorialSign(TutorialType.ToTapBeiBaoBtnForExchangePiecePropWhenPassBigLv22);
        SetHasFinishOneTutorialSign(TutorialType.ToTapDailyChallengeBtnWhenPassBigLv25);
        SetHasFinishOneTutorialSign(TutorialType.ToShowAppearAdditiveLvBtnWhenPassBigLv13);
    }

    /// <summary>
    /// 0:don't show; 1:show; 2:默认蒙板机制
    /// </summary>
    public static int GetIsShowTipMenuForImgSign(TutorialType currTutorialType)
    {
        // Starts at 0, so a type with no case, such as None, returns 0 after the log line in the
        // default branch.
        int theResInt = 0;
        // Each listed step maps to 0, 1 or 2 as described in the summary. Only
        // ShowTipForHowToUpgradePc maps to 1, which is also the one step GetTutorialImgSptName
        // tests by name.
        switch (currTutorialType)
        {

            case TutorialType.ToOpenGameReadyMenuForBigLv1:
                theResInt = 0;
                break;

            case TutorialType.ToTapStartBtnInGameReadyForBigLv1Start:
                // Mode 2 here, while the step before it opens with 0, although both show the same
                // welcome text.
                theResInt = 2;
                break;
            case TutorialType.ToTapBigLv2Btn:
                theResInt = 0;
                break;

            case TutorialType.ToTapStartBtnInGameReadyForBigLv2Start:
                theResInt = 0;
                break;

            case TutorialType.ToTapGemLiBaoBtnWhenPassBigLv3:
                theResInt = 2;
                break;

            case TutorialType.ToTapPcUpgradeBtnInMapWhenGetEnoughYfAndPassBigLv3:
                theResInt = 2;
                break;

            case TutorialType.ToTapFanQieUpgradeBtnInPcUpgradeMainMenu:
                theResInt = 0;
                break;

            case TutorialType.YfEnoughTipInPcUpgradeMenu:
                theResInt = 2;
                break;

            case TutorialType.ToTapFanQieUpgradeBtnInPcUpgradeChildMenu:
                theResInt = 0;
                break;

            case TutorialType.ShowTipForFanQieUpgradeSuccess:
                theResInt = 2;
                break;

            case TutorialType.ShowTipForHowToUpgradePc:
                // The single step that returns 1.
                theResInt = 1;
                break;

            case TutorialType.ToTapClosePcUpgradeChildMenuBtn:
                theResInt = 0;
                break;

            case TutorialType.ToTapCloseBtnInPcUpgradeMenu:
                theResInt = 2;
                break;

            case TutorialType.ToTapBigLv4Btn:
                theResInt = 0;
                break;

            case TutorialType.ToTapStartBtnInGameReadyForBigLv4Start:
                theResInt = 0;
                break;

            case TutorialType.ToTapActivityBtnWhenPassBigLv10:
                theResInt = 2;
                break;

            case TutorialType.ToTapGoShopBtnInGameReadyForLessPower:
                theResInt = 2;
                break;

            case TutorialType.ShowTipForBuyIapPowerInBuyPowerMenu:
                theResInt = 2;
                break;

            case TutorialType.ToTapIapBagBtnInGameReadyForBigLvX6:
                theResInt = 0;
                break;

            case TutorialType.ToTapMysteryBoxBtnWhenPassBigLv20:
                theResInt = 2;
                break;

            case TutorialType.ToShowLimitTimeStarBagBuyMenuWhenPassBigLv20:
                theResInt = 2;
                break;

            case TutorialType.ToTapBeiBaoBtnForExchangePiecePropWhenPassBigLv22:
                theResInt = 2;
                break;

            case TutorialType.ToTapDailyChallengeBtnWhenPassBigLv25:
                theResInt = 2;
                break;

            case TutorialType.ToShowAppearAdditiveLvBtnWhenPassBigLv13:
                theResInt = 2;
                break;
            
			// Unlisted values are only logged, and the result stays at the initial 0.
			default:
                Debug.Log("Error for is show tutorial tip menu for Img!!! currTutorialType.=" + currTutorialType);
				break;
		}


		return theResInt;
	}

}
