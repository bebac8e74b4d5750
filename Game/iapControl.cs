/*
 * Runs in-app purchases. BuyIap stores the chosen product in a shared static field, asks the
 * platform layer to pay using the product's enum value as its id, and arms a per-instance listen
 * flag. Update then polls the platform's shared pay result each frame. On success or failure it
 * consumes that result and calls BuySuccess or BuyFail, which feed the turntable spend total,
 * analytics points and the subscribed events. BuySuccess only marks a reward as pending;
 * AddRewardForOneIap must be called separately with a product to grant the goods and clear that
 * mark. The static arrays and fields hold the prices, sprite names and reward counts read by these
 * steps and by the shop screens.
 */
using UnityEngine;
using Fenratro.Data;

/// <summary>
/// Must sit on an active GameObject, because pay results are only picked up in its Update.
/// </summary>
public class iapControl : MonoBehaviour
{
    /// <summary>
    /// Members without an explicit value number from 0 in declaration order, so AddPower is 0,
    /// GemBag6 is 37 and ForeverPower is 38, while None is -1. BuyIap sends that number to the
    /// platform as the product id, and GetBuySuccessIapProductNoBy maps the same numbers back, so
    /// inserting or reordering members changes the ids sent.
    /// </summary>
    public enum IapProductNo
    {
        AddPower

        , GemBag1

        , GemBag2

        , GemBag3

        , GemBag4

        , UpToTopPcLv

        , SpecialBag_haoHua                  

        , SpecialBag_chaoZhi

        , BuyLeiDaInGame    //引雷针  

        , BuyBombInGame//炸弹

        , AddStepsForOneInGame//时钟

        , HeroPosTransPropInGame//传送门           

        , AddStepsForFive//补骨鞭

        , UnlockMoGu
        ,Rmb3Bag_limitTimeBagActivity
        ,Rmb20Bag_limitTimeBagActivity
        ,TiYanBag_1Jiao

        ,GemBag1_ios//3类藏宝图
        ,GemBag2_ios
        ,GemBag3_ios
        ,GemBag4_ios
        ,GemBag5_ios
        ,GemBag6_ios

        ,Rmb1Bag_ios_limitTimeBagActivity
        ,Rmb3Bag_ios_limitTimeBagActivity

        ,BuyBombInGame_2rmb//2元3炸弹

        ,BuyBombInGame_10rmb//10元18炸弹

        ,AddStepsForFive_2 //续步鞭不同档位 2元
        ,AddStepsForFive_3//续步鞭不同档位 5元

        ,pcTiYanLiBao_yangCong//1元体验礼包 扬葱



        ,BuyTorchInGame//火炬  

        ,UnlockLaJiao


        ,PowerRecover//五接点的3项
        ,PowerInfinite

        ,PowerUpLimitAdd3

        ,ThreeKeys_inNineBox

        ,GemBag5//2类藏宝图
        ,GemBag6

        ,ForeverPower//永久体力

        ,None = -1//没有
    }


    /// <summary>
    /// Polls instead of receiving a callback: the platform layer leaves its result in a static
    /// field that is read here.
    /// </summary>
    void Update()
    {
        // Only an instance that started a purchase through BuyIap reacts to a result.
        if (isNeedListen)
        {
            if (unityPlatformMessageHandle.payResultType == unityPlatformMessageHandle.UnityPlatformPayResultType.PaySuccess)
            {
                // Clearing the flag and resetting the shared result before calling the handler
                // means the same result is not handled again next frame, even if the handler
                // starts a new purchase.
                isNeedListen = false;
                unityPlatformMessageHandle.payResultType = unityPlatformMessageHandle.UnityPlatformPayResultType.None;
                BuySuccess();
            }
            else if (unityPlatformMessageHandle.payResultType == unityPlatformMessageHandle.UnityPlatformPayResultType.PayFail)
            {
                // Any result other than success or fail leaves listening on, so a pending purchase
                // keeps waiting across frames.
                isNeedListen = false;
                unityPlatformMessageHandle.payResultType = unityPlatformMessageHandle.UnityPlatformPayResultType.None;
                BuyFail();
            }
        }
    }

    /// <summary>
    /// Product of the current or latest purchase. It is static, so BuyIap, the price recorder and
    /// GetBuySuccessIapProductNoBy all share this one value across instances. It starts as
    /// AddPower, which records no turntable price.
    /// </summary>
    public static IapProductNo theIapProductNoInIapControl = IapProductNo.AddPower;  
    /// <summary>
    /// True from BuyIap until Update sees a final pay result.
    /// </summary>
    bool isNeedListen = false;
    /// <summary>
    /// Set true by BuySuccess and false by BuyIap and AddRewardForOneIap, so it marks a paid
    /// purchase whose goods have not yet been granted.
    /// </summary>
    public static bool isWaittingAddIapReward = false;

    /* android***************/
    public static int[] iapSpBagPriceArr = {6,30 };//RMB
    /// <summary>
    /// Parallel to iapSpBagPriceArr: index 0 belongs to SpecialBag_chaoZhi and index 1 to
    /// SpecialBag_haoHua, the same indices RecordIapSuccessPriceForTurnTable uses for the price.
    /// </summary>
    public static string[] iapSpBagPriceSptNameArr = { "word_sd011", "word_sd012" };// "6","30", //首充礼包和终极礼包 价格图标
    /// <summary>
    /// Six icons, in the same order as the counts in iapSpBag1RewardsNumsArr.
    /// </summary>
    public static string[] iapSpBag1RewardIcosNameArr = {"icon_gem01" , "UI_Prop_402", "UI_Prop_403", "UI_Prop_404", "UI_Nutrient_0", "UI_Prop_405" };//超值礼包里 炸弹 补骨鞭 沙漏 营养剂 火炬
    public static string[] iapSpBag2RewardIcosNameArr = { "icon_gem01", "UI_Prop_402", "UI_Prop_403", "UI_Prop_404", "UI_Nutrient_0", "UI_Prop_405" };//豪华礼包里 炸弹 补骨鞭 沙漏 营养剂 火炬
    /// <summary>
    /// AddRewardForOneIap reads this by index: 0 gems, 1 bombs, 2 add-one-step props, 3
    /// hero-transport props, 4 allYf bag item, 5 torches.
    /// </summary>
    public static int[] iapSpBag1RewardsNumsArr = { 100, 6, 6, 6, 100, 6};//超值礼包里 长钻石 炸弹 续步鞭 沙漏 营养剂  火炬
    /// <summary>
    /// Same index layout as the array above. For the first haoHua purchase, AddRewardForOneIap
    /// multiplies most entries by 2, so for example 800 gems become 1600 and 10 bombs become 20.
    /// </summary>
    public static int[] iapSpBag2RewardsNumsArr = { 800, 10, 10, 10, 500, 10};//豪华礼包里 长钻石 炸弹 续步鞭 沙漏 营养剂  火炬
    public static string iapGemRewardIcoName = "icon_gem01";
    public static string powerRewardIcoName = "icon_tl01";
    /// <summary>
    /// Parallel to iapGemPriceArr: tier i gives iapGemNumsArr[i] gems for iapGemPriceArr[i]. For
    /// example, GemBag3 is index 2, which gives 1800 gems for 68.
    /// </summary>
    public static int[] iapGemNumsArr = {250, 750, 1800, 4500, 12000,46000 };//6档 获得的钻石数 长钻石商店里需要显示获得的钻石数
    public static int[] iapGemPriceArr = {12, 30, 68, 128, 258, 648 };//6级 RMB
    /// <summary>
    /// Sprite names per gem tier, in the same six-entry order as the count and price arrays.
    /// </summary>
    public static string[] iapGemNumSptNameArr = { "icon_sd01", "icon_sd07", "icon_sd02", "icon_sd08", "icon_sd03", "icon_sd04" };//6个重新计费档位 钻石数
    public static string[] iapGemPriceSptNameArr = { "word_an87", "word_an88", "word_an89", "word_an90", "word_an91", "word_an92" };//6个重新计费档位显示的价格

    public static string iapLeiDaRewardIcoName = "UI_Prop_401";//引雷针格子里显示的图标
    /// <summary>
    /// Single-unit in-game prop prices. RecordIapSuccessPriceForTurnTable adds these values to the
    /// turntable total.
    /// </summary>
    public static int iapPrice_BuyLeiDaInGame                           ///1文钱购买
        = 1;
    public static string iapBombRewardIcoName = "UI_Prop_402";
    public static int iapPrice_BuyBombInGame                  
        = 1;
    public static string iapAddStepsForOneRewardIcoName = "UI_Prop_403";
    public static int iapPrice_AddStepsForOneInGame     
        = 1;
    public static string iapHeroPosTransRewardIcoName = "UI_Prop_404";
    public static int iapPrice_HeroPosTransPropInGame     
        = 1;

    public static string iapTorchRewardIcoName = "UI_Prop_405";
    public static int iapPrice_BuyTorchInGame
        = 1;

    /// <summary>
    /// Turntable price for AddStepsForFive.
    /// </summary>
    public static int iapPrice_AddStepsForFive
        = 5;

    public static int iapPrice_UnlockMoGu
        =0;

    /// <summary>
    /// Turntable price for UnlockLaJiao. That product's reward branch only unlocks the Lajiao type.
    /// </summary>
    public static int iapPrice_UnlockLaJiao
        = 20;

/////////1254 新增**********************
    public static int iapPrice_BuyBombInGame_2rmb_android
        = 2;
    /// <summary>
    /// Reward count shown alongside the 2-unit bomb price. The turntable price for
    /// BuyBombInGame_2rmb is read from the _android price field on every platform.
    /// </summary>
    public static int iapRewardNum_BuyBombInGame_2rmb_android 
        = 3;


    /// <summary>
    /// Turntable price for BuyBombInGame_10rmb, read from this _android field on every platform.
    /// </summary>
    public static int iapPrice_BuyBombInGame_10rmb_android //10元18炸弹
        = 10;
    public static int iapRewardNum_BuyBombInGame_10rmb_android
        = 18;

/////////********************1254 新增




    public static float iapPrice_TiYanBag_1Jiao_android 
        = 0.1f;

    /// <summary>
    /// Turntable prices for PowerRecover, PowerInfinite and PowerUpLimitAdd3. Their branches in
    /// AddRewardForOneIap grant nothing.
    /// </summary>
    public static int iapPrice_powerRecover = 2;
    public static int iapPrice_powerInfinite = 5;
    public static int iapPrice_powerUpLimitAdd3 = 2;
    /// <summary>
    /// Amount paired with PowerUpLimitAdd3; it is not read in the reward code here.
    /// </summary>
    public static int iapReward_powerUpLimitAdd3 = 3;

    /// <summary>
    /// Turntable price for ThreeKeys_inNineBox.
    /// </summary>
    public static int iapPrice_threeKeysInNineBox = 2;

    /* ios***************/
    public static int[] iapSpBagPriceArr_ios = { 6, 30 };//RMB
    /// <summary>
    /// iOS counterparts of the special-bag sprite names, in the same index order as the Android
    /// arrays.
    /// </summary>
    public static string[] iapSpBagPriceSptNameArr_ios = { "word_sd33", "word_sd35" };// "6","30", //首充礼包和终极礼包 价格图标
    public static string[] iapSpBag1RewardIcosNameArr_ios = { "icon_gem01", "UI_Prop_402", "UI_Prop_403", "UI_Prop_404", "UI_Nutrient_0", "UI_Prop_405" };//超值礼包里 炸弹 补骨鞭 沙漏 营养剂 火炬
    public static string[] iapSpBag2RewardIcosNameArr_ios = { "icon_gem01", "UI_Prop_402", "UI_Prop_403", "UI_Prop_404", "UI_Nutrient_0", "UI_Prop_405" };//豪华礼包里 炸弹 补骨鞭 沙漏 营养剂 火炬
    public static int[] iapSpBag1RewardsNumsArr_ios = { 100, 6, 6, 6, 100, 6};//超值礼包里 长钻石 炸弹 续步鞭 沙漏 营养剂  火炬
    /// <summary>
    /// AddRewardForOneIap reads the Android reward arrays for these bags, so these iOS counts are
    /// for display.
    /// </summary>
    public static int[] iapSpBag2RewardsNumsArr_ios = { 500, 10, 10, 10, 500, 10};//豪华礼包里 长钻石 炸弹 续步鞭 沙漏 营养剂  火炬
    public static int[] iapGemNumsArr_ios = {250, 750, 1800, 4500, 12000,46000 };//6档 获得的钻石数 长钻石商店里需要显示获得的钻石数
    /// <summary>
    /// RecordIapSuccessPriceForTurnTable uses this array for the GemBag*_ios products.
    /// AddRewardForOneIap grants from iapGemNumsArr for both platforms.
    /// </summary>
    public static int[] iapGemPriceArr_ios = {12, 30, 68, 128, 258, 648 };//6级 RMB

    public static float iapPrice_TiYanBag_1Jiao_ios
        = 1;
    public static int iapPrice_BuyBombInGame_2rmb_ios
        = 2;
    public static int iapPrice_BuyBombInGame_10rmb_ios
        = 10;




    /// <summary>
    /// Index 0 is the price of Rmb3Bag_limitTimeBagActivity and index 1 of
    /// Rmb20Bag_limitTimeBagActivity, as read by the turntable recorder.
    /// </summary>
    public static int[]   iapLmtTimeActivityBagPriceArr = {3,20 };
    /// <summary>
    /// Sprite names for the prices and tips, in the same index order as the price array.
    /// </summary>
    public static string[] iapLmtTimeActivityBagPriceSptNameArr = { "word_sd39", "word_sd03" };
    public static string[] iapLmtTimeActivityBagTipSptNameArr = { "word_sd26", "word_sd25" };



    /// <summary>
    /// Index 0 is the price of Rmb1Bag_ios_limitTimeBagActivity and index 1 of
    /// Rmb3Bag_ios_limitTimeBagActivity.
    /// </summary>
    public static int[] iapLmtTimeActivityBagPriceArr_ios = { 1, 3 };
    public static string[] iapLmtTimeActivityBagPriceSptNameArr_ios = { "word_sd29", "word_sd28" };
    public static string[] iapLmtTimeActivityBagTipSptNameArr_ios = { "word_sd26", "word_sd25" };


    public static int tiYanBagGemPrice = 1;
    /// <summary>
    /// Four parallel arrays, one entry per prop in the order bomb, hero-transport, add-one-step,
    /// torch. AddRewardForOneIap reads the counts in this order, and the ids 402, 404, 403, 405
    /// line up with the icon names.
    /// </summary>
    public static int[] iapTiYanBagRewardsNumsArr = { 1, 1, 1, 1 };
    public static int[] iapTiYanBagRewardsTypesArr = { 400, 400, 400, 400 };
    public static int[] iapTiYanBagRewardsIdsArr = {402,404,403,405 };
    public static  string[] iapTiYanBagRewardIcosNameArr = { "UI_Prop_402", "UI_Prop_404", "UI_Prop_403", "UI_Prop_405" };





    /// <summary>
    /// Turntable price recorded for pcTiYanLiBao_yangCong.
    /// </summary>
    private static int iapPcTiYanLiBao_price
        = 1;

    /// <summary>
    /// AddRewardForOneIap adds index 1 (5) to the Yangcong nutrient total. Index 0 and the type/id
    /// arrays are not read in this file.
    /// </summary>
    public static int[] iapPcTiYanLiBao_yangCongRewardNumsArr = { 1, 5 };
    public static int[] iapPcTiYanLiBao_yangCongRewardTypesArr = { 1, 1 };
    public static int[] iapPcTiYanLiBao_yangCongRewardIdsArr = { 4, 4 };
    public static string[] iapPcTiYanLiBao_yangCongRewardIcosNameArr = { "Role_4", "UI_Nutrient_0" };



    /// <summary>
    /// Turntable prices for AddStepsForFive_2 and AddStepsForFive_3; both are 5.
    /// </summary>
    public static int iapAddStepsForFive_2_price
        = 5;
    public static int iapAddStepsForFive_3_price
        = 5;



    /// <summary>
    /// Starts a purchase. Calls must come in order: BuyIap, then the platform result through
    /// Update, then AddRewardForOneIap from the caller. A second BuyIap before the first result
    /// arrives overwrites the shared product, so the result is credited to the later one.
    /// </summary>
    public void BuyIap(IapProductNo iapNo)
    {
        theIapProductNoInIapControl = iapNo;
        isNeedListen = true;
        // Clears any pending-reward mark from an earlier success, so the mark only reflects this
        // purchase.
        isWaittingAddIapReward = false;

        // Only the top-level upgrade uses payOnce, passing the pc type last selected in the
        // upgrade menu as the extra argument. Every other product uses pay with 0.
        if (iapNo == IapProductNo.UpToTopPcLv)
        {
            LevelMapType curPcType = GameDate.GetLastStoreSeltPcEnumTypeInPcUpgradeMenu();
            int pcTypeInt = GameDate.GetOnePcType(curPcType);
            PlatformInterface.getInstance().payOnce((int)iapNo, PlatformInterface.getInstance().getOrderID(), pcTypeInt);
        }
        else      
        {
            PlatformInterface.getInstance().pay((int)iapNo, PlatformInterface.getInstance().getOrderID(), 0);
        }
    }

    /// <summary>
    /// Runs the same steps as the success path in Update, without waiting for a platform result.
    /// </summary>
    void BuySuccessForTest()
    {
        isNeedListen = false;
        unityPlatformMessageHandle.payResultType = unityPlatformMessageHandle.UnityPlatformPayResultType.None;
        BuySuccess();
    }
    

    /// <summary>
    /// Order matters: the price is recorded before listeners run, so a listener that starts another
    /// purchase and changes the shared product cannot change the price recorded for this one.
    /// </summary>
    void BuySuccess()
    {
        // Goods are not granted here. The flag tells other code that AddRewardForOneIap is still
        // due.
        isWaittingAddIapReward = true;

        RecordIapSuccessPriceForTurnTable();

        if (iapSuccessEvent != null)
        {
            iapSuccessEvent();
        }

        // Both analytics points are tagged with the index of the next level still to pass.
        int currMapLevel = GameDate.GetNextWaitToPassLevelIndex();
        BuriedPoint.CollectIapGameStagePoint(currMapLevel);
        BuriedPoint.CollectFirstIapGameStagePoint(currMapLevel);
    }

    /// <summary>
    /// Only raises the event. The pending-reward flag and the shared product are left unchanged.
    /// </summary>
    void BuyFail()
    {
        if (iapFailEvent != null)
        {
            iapFailEvent();
        }
    }

    /// <summary>
    /// Converts a numeric product id into the shared product field. Ids 0 to 37 map to the member
    /// whose enum value has the same number. For example, 25 maps to BuyBombInGame_2rmb, which is
    /// the 26th member counting from 0.
    /// </summary>
    public static void GetBuySuccessIapProductNoBy(int iapNo)
    {
        // Starting from the current value means an unknown id leaves the shared product unchanged.
        IapProductNo iapProductNo = theIapProductNoInIapControl;
        switch (iapNo)
        {
            case 0:
                iapProductNo = IapProductNo.AddPower;
                break;
            case 1:
                iapProductNo = IapProductNo.GemBag1;
                break;
            case 2:
                iapProductNo = IapProductNo.GemBag2;
                break;
            case 3:
                iapProductNo = IapProductNo.GemBag3;
                break;
            case 4:
                iapProductNo = IapProductNo.GemBag4;
                break;
            case 5:
                iapProductNo = IapProductNo.UpToTopPcLv;
                break;
            case 6:
                iapProductNo = IapProductNo.SpecialBag_haoHua;
                break;
            case 7:
                iapProductNo = IapProductNo.SpecialBag_chaoZhi;
                break;
            case 8:
                iapProductNo = IapProductNo.BuyLeiDaInGame;
                break;
            case 9:
                iapProductNo = IapProductNo.BuyBombInGame;
                break;
            case 10:
                iapProductNo = IapProductNo.AddStepsForOneInGame;
                break;
            case 11:
                iapProductNo = IapProductNo.HeroPosTransPropInGame;
                break;
            case 12:
                iapProductNo = IapProductNo.AddStepsForFive;
                break;
            case 13:
                iapProductNo = IapProductNo.UnlockMoGu;
                break;
            case 14:
                iapProductNo = IapProductNo.Rmb3Bag_limitTimeBagActivity;
                break;
            case 15:
                iapProductNo = IapProductNo.Rmb20Bag_limitTimeBagActivity;
                break;
            case 16:
                iapProductNo = IapProductNo.TiYanBag_1Jiao;
                break;
            case 17:
                iapProductNo = IapProductNo.GemBag1_ios;
                break;
            case 18:
                iapProductNo = IapProductNo.GemBag2_ios;
                break;
            case 19:
                iapProductNo = IapProductNo.GemBag3_ios;
                break;
            case 20:
                iapProductNo = IapProductNo.GemBag4_ios;
                break;
            case 21:
                iapProductNo = IapProductNo.GemBag5_ios;
                break;
            case 22:
                iapProductNo = IapProductNo.GemBag6_ios;
                break;
            case 23:
                iapProductNo = IapProductNo.Rmb1Bag_ios_limitTimeBagActivity;
                break;
            case 24:
                iapProductNo = IapProductNo.Rmb3Bag_ios_limitTimeBagActivity;
                break;
            case 25:
                iapProductNo = IapProductNo.BuyBombInGame_2rmb;
                break;
            case 26:
                iapProductNo = IapProductNo.BuyBombInGame_10rmb;
                break;
            case 27:
                iapProductNo = IapProductNo.AddStepsForFive_2;
                break;
            case 28:
                iapProductNo = IapProductNo.AddStepsForFive_3;
                break;
            case 29:
                iapProductNo = IapProductNo.pcTiYanLiBao_yangCong;
                break;
            case 30:
                iapProductNo = IapProductNo.BuyTorchInGame;
                break;
            case 31:
                iapProductNo = IapProductNo.UnlockLaJiao;
                break;

                case 32:
                iapProductNo = IapProductNo.PowerRecover;
                break;
            case 33:
                iapProductNo = IapProductNo.PowerInfinite;
                break;
            case 34:
                iapProductNo = IapProductNo.PowerUpLimitAdd3;
                break;
            case 35:
                iapProductNo = IapProductNo.ThreeKeys_inNineBox;
                break;

            case 36:
                iapProductNo = IapProductNo.GemBag5;
                break;
            case 37:
                iapProductNo = IapProductNo.GemBag6;
                break;
            // This also covers 38, the value of ForeverPower, and -1 for None, so neither can be
            // set through this method.
            default:
                Debug.LogError("wrong! iapNo=" + iapNo);
                break;
        }

        // The success handling that follows reads this field to choose the turntable price.
        theIapProductNoInIapControl = iapProductNo;
    }

    /// <summary>
    /// Turns the shared product into a money amount and adds it to the turntable spend count.
    /// Products that are not listed, or that map to 0, add nothing.
    /// </summary>
    void RecordIapSuccessPriceForTurnTable()
    {
        // Float because the trial bag's Android price is 0.1.
        float iapSuccessPrice = 0;
        if (theIapProductNoInIapControl == IapProductNo.AddPower)
        {
            iapSuccessPrice = 0;
        }
        else if (theIapProductNoInIapControl == IapProductNo.GemBag1)
        {
            // GemBag1 records 12, GemBag5 records 258 and GemBag6 records 648, taken from the same
            // tier index as the gem count.
            iapSuccessPrice = iapGemPriceArr[0] * 1f;
        }
        else if (theIapProductNoInIapControl == IapProductNo.GemBag2)
        {
            iapSuccessPrice = iapGemPriceArr[1] * 1f;
        }
        else if (theIapProductNoInIapControl == IapProductNo.GemBag3)
        {
            iapSuccessPrice = iapGemPriceArr[2] * 1f;
        }
        else if (theIapProductNoInIapControl == IapProductNo.GemBag4)
        {
            iapSuccessPrice = iapGemPriceArr[3] * 1f;
        }
        else if (theIapProductNoInIapControl == IapProductNo.GemBag5)
        {
            iapSuccessPrice = iapGemPriceArr[4] * 1f;
        }
        else if (theIapProductNoInIapControl == IapProductNo.GemBag6)
        {
            iapSuccessPrice = iapGemPriceArr[5] * 1f;
        }
        else if (theIapProductNoInIapControl == IapProductNo.GemBag1_ios)
        {
            iapSuccessPrice = iapGemPriceArr_ios[0] * 1f;
        }
        else if (theIapProductNoInIapControl == IapProductNo.GemBag2_ios)
        {
            iapSuccessPrice = iapGemPriceArr_ios[1] * 1f;
        }
        else if (theIapProductNoInIapControl == IapProductNo.GemBag3_ios)
        {
            iapSuccessPrice = iapGemPriceArr_ios[2] * 1f;
        }
        else if (theIapProductNoInIapControl == IapProductNo.GemBag4_ios)
        {
            iapSuccessPrice = iapGemPriceArr_ios[3] * 1f;
        }
        else if (theIapProductNoInIapControl == IapProductNo.GemBag5_ios)
        {
            iapSuccessPrice = iapGemPriceArr_ios[4] * 1f;
        }
        else if (theIapProductNoInIapControl == IapProductNo.GemBag6_ios)
        {
            iapSuccessPrice = iapGemPriceArr_ios[5] * 1f;
        }
        else if (theIapProductNoInIapControl == IapProductNo.UpToTopPcLv)
        {
            iapSuccessPrice = 0;
        }
        else if (theIapProductNoInIapControl == IapProductNo.SpecialBag_chaoZhi)
        {
            iapSuccessPrice = iapSpBagPriceArr[0] * 1f;
        }
        else if (theIapProductNoInIapControl == IapProductNo.SpecialBag_haoHua)
        {
            iapSuccessPrice = iapSpBagPriceArr[1] * 1f;
        }
        else if (theIapProductNoInIapControl == IapProductNo.BuyLeiDaInGame)
        {
            iapSuccessPrice = iapPrice_BuyLeiDaInGame * 1f;
        }
        else if (theIapProductNoInIapControl == IapProductNo.BuyTorchInGame)
        {
            iapSuccessPrice = iapPrice_BuyTorchInGame * 1f;
        }
        else if (theIapProductNoInIapControl == IapProductNo.BuyBombInGame)
        {
            iapSuccessPrice = iapPrice_BuyBombInGame * 1f;
        }
        else if (theIapProductNoInIapControl == IapProductNo.AddStepsForOneInGame)
        {
            iapSuccessPrice = iapPrice_AddStepsForOneInGame * 1f;
        }
        else if (theIapProductNoInIapControl == IapProductNo.HeroPosTransPropInGame)
        {
            iapSuccessPrice = iapPrice_HeroPosTransPropInGame * 1f;
        }
        else if (theIapProductNoInIapControl == IapProductNo.AddStepsForFive)
        {
            iapSuccessPrice = iapPrice_AddStepsForFive * 1f;
        }

            else if (theIapProductNoInIapControl == IapProductNo.AddStepsForFive_2)//1254新增
        {
            // AddStepsForFive_2 and AddStepsForFive_3 each record 5.
            iapSuccessPrice = iapAddStepsForFive_2_price;
        }
            else if (theIapProductNoInIapControl == IapProductNo.AddStepsForFive_3)//1254新增
        {
            iapSuccessPrice = iapAddStepsForFive_3_price;
        }


        else if (theIapProductNoInIapControl == IapProductNo.UnlockMoGu)
        {
            // UnlockMoGu records nothing, like AddPower and UpToTopPcLv.
            iapSuccessPrice = 0;
        }

        else if (theIapProductNoInIapControl == IapProductNo.Rmb3Bag_limitTimeBagActivity)
        {
            // A Rmb3Bag purchase records 3 and a Rmb20Bag purchase records 20.
            iapSuccessPrice =  iapLmtTimeActivityBagPriceArr[0]*1f;
        }
        else if (theIapProductNoInIapControl == IapProductNo.Rmb20Bag_limitTimeBagActivity)
        {
            iapSuccessPrice = iapLmtTimeActivityBagPriceArr[1] * 1f;
        }
        else if (theIapProductNoInIapControl == IapProductNo.Rmb1Bag_ios_limitTimeBagActivity)
        {
            iapSuccessPrice = iapLmtTimeActivityBagPriceArr_ios[0] * 1f;
        }
        else if (theIapProductNoInIapControl == IapProductNo.Rmb3Bag_ios_limitTimeBagActivity)
        {
            iapSuccessPrice = iapLmtTimeActivityBagPriceArr_ios[1] * 1f;
        }

        else if (theIapProductNoInIapControl == IapProductNo.TiYanBag_1Jiao)
            {
            // Without a CorSpecification instance the price stays 0 and nothing is recorded.
            if (CorSpecification.Instance != null)
            {
                // 0.1 is recorded only when the EXPERIENCE function's state is LIHUAN. Any other
                // state records 0, which skips the turntable.
                CorSpecification.CorType corType = CorSpecification.Instance.GetCorObjectState(CorSpecification.FunctionCodeType.EXPERIENCE);
                bool isAndroidCorLiHuan = corType == CorSpecification.CorType.LIHUAN ? true : false;
                iapSuccessPrice = isAndroidCorLiHuan ? iapPrice_TiYanBag_1Jiao_android : 0f;
            }       
            }
        

    ///////////1254 新增
        else if (theIapProductNoInIapControl == IapProductNo.BuyBombInGame_2rmb)
        {
            iapSuccessPrice = iapPrice_BuyBombInGame_2rmb_android * 1f;
        }
        else if (theIapProductNoInIapControl == IapProductNo.BuyBombInGame_10rmb)
        {
            iapSuccessPrice = iapPrice_BuyBombInGame_10rmb_android * 1f;
        }

        else if (theIapProductNoInIapControl == IapProductNo.pcTiYanLiBao_yangCong)
        {
            iapSuccessPrice = iapPcTiYanLiBao_price;
        }

        else if (theIapProductNoInIapControl == IapProductNo.UnlockLaJiao)
        {
            iapSuccessPrice = iapPrice_UnlockLaJiao;
        }

        else if (theIapProductNoInIapControl == IapProductNo.PowerRecover)
        {
            iapSuccessPrice = iapPrice_powerRecover;
        }

        else if (theIapProductNoInIapControl == IapProductNo.PowerInfinite)
        {
            iapSuccessPrice = iapPrice_powerInfinite;
        }

        else if (theIapProductNoInIapControl == IapProductNo.PowerUpLimitAdd3)
        {
            iapSuccessPrice = iapPrice_powerUpLimitAdd3;
        }

        else if (theIapProductNoInIapControl == IapProductNo.ThreeKeys_inNineBox)
        {
            iapSuccessPrice = iapPrice_threeKeysInNineBox;
        }


        // Zero-priced or unmatched products are skipped, so Turntable.AddIAPCount only ever
        // receives positive amounts.
        if (iapSuccessPrice > 0) {
            Turntable.AddIAPCount(iapSuccessPrice);
        }

    }

    /**
     *   用这个方法 代替 ShengJiGemBag 和 BuySeriesPropsFromIap 和 BuyPcUpLevelFromIap
     * */
    public static void AddRewardForOneIap(IapProductNo oneIapProductNo)
    {
        // Clears the pending mark first, whatever the product, including products that have no
        // branch below.
        isWaittingAddIapReward = false;
        // Level index passed with the detail analytics points of each branch.
        int currLevelForBury = GameDate.GetNextWaitToPassLevelIndex();
        #region 各种付费奖励点位
        if (oneIapProductNo == IapProductNo.SpecialBag_chaoZhi)
        {



            // Gems and bombs are read, increased and written back. The other props go through
            // update calls that take only the amount to add.
            int gemStoneNums = BagControls.getBagData(PropBaseDataClass.PropID.gemStone) + iapSpBag1RewardsNumsArr[0];
                BagControls.setBagData(PropBaseDataClass.PropID.gemStone, gemStoneNums);
                int totalPropNums0 = GameDate.GetTotalBombNums() + iapSpBag1RewardsNumsArr[1];
                GameDate.SetTotalBombNums(totalPropNums0);

            GameDate.UpdateTotalPropNumsForAddStepsForOne(iapSpBag1RewardsNumsArr[2]);
            GameDate.UpdateTotalPropNumsForHeroPosTrans(iapSpBag1RewardsNumsArr[3]);
            BagControls.updateBagData(PropBaseDataClass.PropID.allYf, iapSpBag1RewardsNumsArr[4]);
            GameDate.UpdateTotalPropNumsForTorch(iapSpBag1RewardsNumsArr[5]);

            // Bombs from the bag also count toward the BuyBomb100 achievement, using the same
            // amount that was added.
            GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.BuyBomb100, iapSpBag1RewardsNumsArr[1]);

                // Each branch sends its own item number to the analytics calls: 3 here, 2 for
                // haoHua, 0 and 1 for gem tiers 1 and 4, 8 for the trial bag, 9 for the Yangcong
                // bag.
                BuriedPoint.CollectPriceItemPoint(3);
                BuriedPoint.CollectFirstPriceItemPoint(3);
                BuriedPoint.CollectPriceItemDetailPoint(currLevelForBury, 3);

                // The main menu may not exist in the current scene, so the nutrient display is
                // refreshed only when it does.
                if (mainMenu.Instance != null)
                {
                    mainMenu.Instance.UpdateTotalNutrientInBigLvScene();
                }
        }
        else if (oneIapProductNo == IapProductNo.SpecialBag_haoHua)
        {



            // Multiplier for the luxury bag: 2 on the first purchase ever, which also sets the
            // stored once-bought sign and asks the success menu to show doubled numbers; 1
            // afterwards.
            int totalPropNums = 1;
            if (!GameDate.GetHasBuyOnceSignForIapHaoHuaBag())
            {
                totalPropNums = 2;
                iapBuySuccessMenu.isNeedShowDoubleRewardNums = true;
                GameDate.SetHasBuyOnceSignForIapHaoHuaBag();
            }
            else
            {
               
            }

                int gemStoneNums = BagControls.getBagData(PropBaseDataClass.PropID.gemStone) + iapSpBag2RewardsNumsArr[0] * totalPropNums;
                BagControls.setBagData(PropBaseDataClass.PropID.gemStone, gemStoneNums);
                int totalPropNums0 = GameDate.GetTotalBombNums() + iapSpBag2RewardsNumsArr[1] * totalPropNums;
                GameDate.SetTotalBombNums(totalPropNums0);


            // The multiplier is applied to gems, bombs, add-one-step props, hero-transport props
            // and torches in this branch.
            GameDate.UpdateTotalPropNumsForAddStepsForOne(iapSpBag2RewardsNumsArr[2]* totalPropNums);
            GameDate.UpdateTotalPropNumsForHeroPosTrans(iapSpBag2RewardsNumsArr[3]* totalPropNums);
            BagControls.updateBagData(PropBaseDataClass.PropID.allYf, iapSpBag2RewardsNumsArr[4]);
            GameDate.UpdateTotalPropNumsForTorch(iapSpBag2RewardsNumsArr[5] * totalPropNums);

            // The achievement counts the bombs actually added: 20 on a first purchase, 10 later.
            GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.BuyBomb100, iapSpBag2RewardsNumsArr[1]* totalPropNums);

                BuriedPoint.CollectPriceItemPoint(2);
                BuriedPoint.CollectFirstPriceItemPoint(2);
                BuriedPoint.CollectPriceItemDetailPoint(currLevelForBury, 2);

            if (mainMenu.Instance != null)
            {
                mainMenu.Instance.UpdateTotalNutrientInBigLvScene();
            }
        }
        else if (oneIapProductNo == IapProductNo.GemBag1 || oneIapProductNo == IapProductNo.GemBag1_ios)
        {
            // Only the cheapest gem tier has a first-purchase bonus. The first purchase gives 250
            // × 2 = 500 gems, and later purchases give 250.
            int currGemNums = 1;
            if (!GameDate.GetHasBuyOnceSignForCheapestIapGemBag())
            {
                currGemNums = 2;
                iapBuySuccessMenu.isNeedShowDoubleRewardNums = true;
                GameDate.SetHasBuyOnceSignForCheapestIapGemBag();
            }
            else
            {
                
            }


            int totalReceiveGemNum = 0;
            {
                // Android and iOS gem products both take their count from iapGemNumsArr.
                totalReceiveGemNum = iapGemNumsArr[0] * currGemNums;
                BuriedPoint.CollectPriceItemPoint(0);
                BuriedPoint.CollectFirstPriceItemPoint(0);
                BuriedPoint.CollectPriceItemDetailPoint(currLevelForBury,0);
            }



            int gemStoneNums = BagControls.getBagData(PropBaseDataClass.PropID.gemStone) + totalReceiveGemNum;
            BagControls.setBagData(PropBaseDataClass.PropID.gemStone, gemStoneNums);
        }
        else if (oneIapProductNo == IapProductNo.GemBag2 || oneIapProductNo == IapProductNo.GemBag2_ios)
        {
            int getGemFromIap = 0;
            {
                // Tiers 2, 3, 5 and 6 add their fixed counts (750, 1800, 12000, 46000) and send no
                // analytics points.
                getGemFromIap = iapGemNumsArr[1];
            }
            int gemStoneNums = BagControls.getBagData(PropBaseDataClass.PropID.gemStone) + getGemFromIap;
            BagControls.setBagData(PropBaseDataClass.PropID.gemStone, gemStoneNums);
        }
        else if (oneIapProductNo == IapProductNo.GemBag3 || oneIapProductNo == IapProductNo.GemBag3_ios)
        {

            int currGemNums = 0;
            { currGemNums = iapGemNumsArr[2] ; }
            int gemStoneNums = BagControls.getBagData(PropBaseDataClass.PropID.gemStone) + currGemNums;

            BagControls.setBagData(PropBaseDataClass.PropID.gemStone, gemStoneNums);
        }
        else if (oneIapProductNo == IapProductNo.GemBag4 || oneIapProductNo == IapProductNo.GemBag4_ios)
        {
            int totalReceiveGemNum = 0;
            {
                totalReceiveGemNum = iapGemNumsArr[3];
                // Tier 4 (4500 gems) is the only gem tier besides the first that sends analytics
                // points.
                BuriedPoint.CollectPriceItemPoint(1);
                BuriedPoint.CollectFirstPriceItemPoint(1);
                BuriedPoint.CollectPriceItemDetailPoint(currLevelForBury, 1);
            }
            int gemStoneNums = BagControls.getBagData(PropBaseDataClass.PropID.gemStone) + totalReceiveGemNum;
            BagControls.setBagData(PropBaseDataClass.PropID.gemStone, gemStoneNums);
        }
        else if (oneIapProductNo == IapProductNo.GemBag5 || oneIapProductNo == IapProductNo.GemBag5_ios)
        {
            int getGemFromIap = 0;
            {
                getGemFromIap = iapGemNumsArr[4];
            }
            int gemStoneNums = BagControls.getBagData(PropBaseDataClass.PropID.gemStone) + getGemFromIap;
            BagControls.setBagData(PropBaseDataClass.PropID.gemStone, gemStoneNums);
        }
        else if (oneIapProductNo == IapProductNo.GemBag6 || oneIapProductNo == IapProductNo.GemBag6_ios)
        {
            int getGemFromIap = 0;
            {
                getGemFromIap = iapGemNumsArr[5];
            }
            int gemStoneNums = BagControls.getBagData(PropBaseDataClass.PropID.gemStone) + getGemFromIap;
            BagControls.setBagData(PropBaseDataClass.PropID.gemStone, gemStoneNums);
        }
        else if (oneIapProductNo == IapProductNo.UnlockMoGu)
        {
            
                // Unlocks the Mogu type only if it is not already unlocked, so a repeat purchase
                // changes nothing.
                if (!GameDate.GetIsOnePcUnlock(LevelMapType.Mogu))
                {
                    GameDate.SetIsOnePcUnlock(LevelMapType.Mogu);
                }
        }
        else if (oneIapProductNo == IapProductNo.TiYanBag_1Jiao)
        {

            // Adds one each of bomb, hero-transport, add-one-step and torch, reading counts in the
            // order of iapTiYanBagRewardsNumsArr.
            int totalPropNums0 = GameDate.GetTotalBombNums() + iapTiYanBagRewardsNumsArr[0];
                GameDate.SetTotalBombNums(totalPropNums0);
            GameDate.UpdateTotalPropNumsForHeroPosTrans(iapTiYanBagRewardsNumsArr[1]);
                GameDate.UpdateTotalPropNumsForAddStepsForOne(iapTiYanBagRewardsNumsArr[2]);
            GameDate.UpdateTotalPropNumsForTorch(iapTiYanBagRewardsNumsArr[3]);

            GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.BuyBomb100, iapTiYanBagRewardsNumsArr[0]);


            BuriedPoint.CollectPriceItemPoint(8);
            BuriedPoint.CollectFirstPriceItemPoint(8);
            BuriedPoint.CollectPriceItemDetailPoint(currLevelForBury, 8);

            // Marks the trial bag as bought when the EXPERIENCE state is NONE, SOCO or LIHUAN.
            // Other states give the props without setting the sign.
            if (CorSpecification.Instance.GetCorObjectState(CorSpecification.FunctionCodeType.EXPERIENCE)
            == CorSpecification.CorType.NONE
            || CorSpecification.Instance.GetCorObjectState(CorSpecification.FunctionCodeType.EXPERIENCE)
            == CorSpecification.CorType.SOCO
            || CorSpecification.Instance.GetCorObjectState(CorSpecification.FunctionCodeType.EXPERIENCE)
            == CorSpecification.CorType.LIHUAN)
                    {
                        if (!GameDate.GetHasBuyTiYanBagSign())
                        {
                            GameDate.SetHasBuyTiYanBagSign();
                        }
                    }
            }
        else if (oneIapProductNo == IapProductNo.pcTiYanLiBao_yangCong)
        {
            // Unlocks Yangcong, then adds 5 to its nutrient total from index 1 of the reward
            // array.
            GameDate.SetIsOnePcUnlock(LevelMapType.Yangcong);
            int nums = GameDate.GetOneYangFenTotalNums(VTYangFenType.YangcongYF);
            GameDate.UpdateOnePcCurrYangFen(LevelMapType.Yangcong, iapPcTiYanLiBao_yangCongRewardNumsArr[1]);
            nums = GameDate.GetOneYangFenTotalNums(VTYangFenType.YangcongYF);

            BuriedPoint.CollectPriceItemPoint(9);
            BuriedPoint.CollectFirstPriceItemPoint(9);
            BuriedPoint.CollectPriceItemDetailPoint(currLevelForBury, 9);
        }
        else if (oneIapProductNo == IapProductNo.UnlockLaJiao)
        {

            // Unlocks the Lajiao type.
            GameDate.SetIsOnePcUnlock(LevelMapType.Lajiao);

        }
        else if (oneIapProductNo == IapProductNo.PowerRecover)
        {

        }
        else if (oneIapProductNo == IapProductNo.PowerInfinite)
        {

        }
        else if (oneIapProductNo == IapProductNo.PowerUpLimitAdd3)
        {

        }

        
        #endregion
    }


    /* 购买成功后回掉 */
    public delegate void iapSuccessHandleEvent();
    /// <summary>
    /// Raised from BuySuccess after the turntable price is recorded and before the analytics
    /// points. At that time the pending-reward flag is already true.
    /// </summary>
    public event iapSuccessHandleEvent iapSuccessEvent;

    /* 购买失败后回掉 */
    public delegate void iapFailHandleEvent();
    /// <summary>
    /// Raised from BuyFail. There is no argument; listeners can read theIapProductNoInIapControl to
    /// see which product failed.
    /// </summary>
    public event iapFailHandleEvent iapFailEvent;
}
