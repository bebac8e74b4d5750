/*
 * Holds the game's player-facing Chinese text as public static string fields on one class, grouped
 * by screen: hero level labels, per-hero upgrade steps and bios, unlock labels, item and fragment
 * names, shop labels, event-reward errors, full-bag warnings, hero display names and assorted menu
 * tips. There is no lookup method; callers read a field by name and assign it to a display, as
 * mysteryShopControl does with its two description lines in Start. The fields are neither const
 * nor readonly, so any code can replace a value at runtime, and a reader gets whatever value is
 * current when it reads.
 */
using UnityEngine;

/// <summary>
/// Has only static fields and no instance members, so every value is reached through the class name
/// and an instance would expose nothing.
/// </summary>
public class mulLanguageTextData
{
    #region 文字信息  当前等级不需翻译

    public static string lockPcCurrLvFrontStr = "当前等级: --";
	/// <summary>
	/// The locked label is complete text with dashes where the level would go, while this unlocked
	/// one ends in a colon and a space, so a level number appended to it reads straight after the
	/// colon.
	/// </summary>
	public static string unlockPcCurrLvFrontStr ="当前等级: ";
	/// <summary>
	/// Complete text with no trailing separator, so it is shown as it is rather than joined to a
	/// value.
	/// </summary>
	public static string lockPcUpgradeToNextLvInfoStr = "下一级: --------";

	/// <summary>
	/// Both prefixes end in a colon with no trailing space, unlike unlockPcCurrLvFrontStr, so a
	/// number joined to them sits right against the colon.
	/// </summary>
	public static string pcCurrYfNumsFrontStr = "当前蔬菜养分数量:";
	public static string pcUpToNextLvNeedYfNumsFrontStr = "升级还需养分数量:";
	
	/// <summary>
	/// Starts with the same words as pcUpToNextLvNeedYfNumsFrontStr but already carries its own
	/// ending after the colon, so it replaces the prefix-plus-number text for the case its
	/// _hasEnoughYf suffix names instead of being joined to a number.
	/// </summary>
	public static string pcUpToNextLvNeedYfNumsStr_hasEnoughYf = "升级还需养分数量:可升级";
	
	/// <summary>
	/// Holds the same text as each hero's heroUpgradeInfo_lv10 field, but every copy is its own
	/// field, so editing this one leaves the other eight unchanged.
	/// </summary>
	public static string pcUpToNextLvNeedYfNumsStr_maxLv = "已满级";

    #endregion

    #region 八个蔬菜英雄

	/// <summary>
	/// Each hero block uses the same twelve field names with its own suffix: a lv1 line, nine step
	/// lines from 1to2 through 9to10, a lv10 line and a heroPowerSkillInfo bio. The step texts
	/// follow one pattern with the vegetable name swapped, so blocks can be compared line by line
	/// when one is edited.
	/// </summary>
	public static string heroUpgradeInfo_lv1_fanQie = "连接五个番茄蔬菜块可激发一个超能块";
	
	public static string heroUpgradeInfo_1to2_fanQie = "连接八个番茄蔬菜块可激发两个超能块";
	
	/// <summary>
	/// The steps alternate between two kinds of upgrade text: how many linked blocks of this
	/// vegetable produce how many power blocks, and a raise in the score or energy from clearing
	/// it.
	/// </summary>
	public static string heroUpgradeInfo_2to3_fanQie = "提升消除番茄获得的分数";
	
	public static string heroUpgradeInfo_3to4_fanQie = "提升消除番茄获得的蔬菜能量";
	
	public static string heroUpgradeInfo_4to5_fanQie = "连接十个番茄蔬菜块可激发三个超能块";
	
	public static string heroUpgradeInfo_5to6_fanQie = "连接四个番茄蔬菜块可激发一个超能块";
	
	public static string heroUpgradeInfo_6to7_fanQie = "大幅提升消除番茄获得的蔬菜能量";
	
	public static string heroUpgradeInfo_7to8_fanQie = "连接七个番茄蔬菜块可激发两个超能块";
	
	public static string heroUpgradeInfo_8to9_fanQie = "大幅提升消除番茄获得的分数";
	
	public static string heroUpgradeInfo_9to10_fanQie = "连接九个番茄蔬菜块可激发三个超能块";
	
	/// <summary>
	/// The lv10 entry repeats the max-level text rather than describing an upgrade; it fills the
	/// slot after the last step, 9to10.
	/// </summary>
	public static string heroUpgradeInfo_lv10_fanQie = "已满级";
	
	/// <summary>
	/// The bios are single long lines with no \n breaks, so wrapping is left to whatever display
	/// shows them.
	/// </summary>
	public static string heroPowerSkillInfo_fanQie = "充满正义感的小家伙，遇到有困难的人绝不会放任不管，不过有时候行事会比较冲动，快拉住他。";
    //***********************************************************************************************************************************
	public static string heroUpgradeInfo_lv1_tuDou = "连接五个土豆蔬菜块可激发一个超能块";
	public static string heroUpgradeInfo_1to2_tuDou = "连接八个土豆蔬菜块可激发两个超能块";
	
	public static string heroUpgradeInfo_2to3_tuDou = "提升消除土豆获得的分数";
	public static string heroUpgradeInfo_3to4_tuDou = "提升消除土豆获得的蔬菜能量";
	
	public static string heroUpgradeInfo_4to5_tuDou = "连接十个土豆蔬菜块可激发三个超能块";
	public static string heroUpgradeInfo_5to6_tuDou = "连接四个土豆蔬菜块可激发一个超能块";

	public static string heroUpgradeInfo_6to7_tuDou = "提升消除土豆获得的蔬菜能量";
	public static string heroUpgradeInfo_7to8_tuDou = "连接七个土豆蔬菜块可激发两个超能块";

	public static string heroUpgradeInfo_8to9_tuDou = "大幅提升消除土豆获得的分数";
	public static string heroUpgradeInfo_9to10_tuDou = "连接九个土豆蔬菜块可激发三个超能块";

	public static string heroUpgradeInfo_lv10_tuDou = "已满级";
	public static string heroPowerSkillInfo_tuDou = "性格踏实稳重，目标是吃遍并做出全天下的美食，在大家挖掘宝藏的时候它的目标却是各种食物。";
    //***********************************************************************************************************************************
	public static string heroUpgradeInfo_lv1_luoBo = "连接五个萝卜蔬菜块可激发一个超能块";
	public static string heroUpgradeInfo_1to2_luoBo = "连接八个萝卜蔬菜块可激发两个超能块";
	
	public static string heroUpgradeInfo_2to3_luoBo = "提升消除萝卜获得的分数";
	public static string heroUpgradeInfo_3to4_luoBo = "提升消除萝卜获得的蔬菜能量";
	
	public static string heroUpgradeInfo_4to5_luoBo = "连接十个萝卜蔬菜块可激发三个超能块";
	public static string heroUpgradeInfo_5to6_luoBo = "连接四个萝卜蔬菜块可激发一个超能块";
	
	public static string heroUpgradeInfo_6to7_luoBo = "提升消除萝卜获得的蔬菜能量";
	public static string heroUpgradeInfo_7to8_luoBo = "连接七个萝卜蔬菜块可激发两个超能块";
	
	public static string heroUpgradeInfo_8to9_luoBo = "大幅提升消除萝卜获得的分数";
	public static string heroUpgradeInfo_9to10_luoBo = "连接九个萝卜蔬菜块可激发三个超能块";
	
	public static string heroUpgradeInfo_lv10_luoBo = "已满级";
	public static string heroPowerSkillInfo_luoBo = "村长爷爷的孙子，聪慧过人却满脑子的鬼点子，他的恶作剧可是让全村人都为之头疼啊。";
    //***********************************************************************************************************************************
	public static string heroUpgradeInfo_lv1_yangCong = "连接五个洋葱蔬菜块可激发一个超能块";
	public static string heroUpgradeInfo_1to2_yangCong = "连接八个洋葱蔬菜块可激发两个超能块";
	
	public static string heroUpgradeInfo_2to3_yangCong = "提升消除洋葱获得的分数";
	public static string heroUpgradeInfo_3to4_yangCong = "提升消除洋葱获得的蔬菜能量";
	
	public static string heroUpgradeInfo_4to5_yangCong = "连接十个洋葱蔬菜块可激发三个超能块";
	public static string heroUpgradeInfo_5to6_yangCong = "连接四个洋葱蔬菜块可激发一个超能块";
	
	public static string heroUpgradeInfo_6to7_yangCong = "提升消除洋葱获得的蔬菜能量";
	public static string heroUpgradeInfo_7to8_yangCong = "连接七个洋葱蔬菜块可激发两个超能块";
	
	public static string heroUpgradeInfo_8to9_yangCong = "大幅提升消除洋葱获得的分数";
	public static string heroUpgradeInfo_9to10_yangCong = "连接九个洋葱蔬菜块可激发三个超能块";
	
	public static string heroUpgradeInfo_lv10_yangCong = "已满级";
	public static string heroPowerSkillInfo_yangCong = "心地纯洁善良，是蔬菜村的万人迷，手上的魔杖据说什么都可以变出来的哟！";
    //***********************************************************************************************************************************
	public static string heroUpgradeInfo_lv1_moGu = "连接五个蘑菇蔬菜块可激发一个超能块";
	public static string heroUpgradeInfo_1to2_moGu = "连接八个蘑菇蔬菜块可激发两个超能块";
	
	public static string heroUpgradeInfo_2to3_moGu = "提升消除蘑菇获得的分数";
	public static string heroUpgradeInfo_3to4_moGu = "提升消除蘑菇获得的蔬菜能量";
	
	public static string heroUpgradeInfo_4to5_moGu = "连接十个蘑菇蔬菜块可激发三个超能块";
	public static string heroUpgradeInfo_5to6_moGu = "连接四个蘑菇蔬菜块可激发一个超能块";
	
	public static string heroUpgradeInfo_6to7_moGu = "提升消除蘑菇获得的蔬菜能量";
	public static string heroUpgradeInfo_7to8_moGu = "连接七个蘑菇蔬菜块可激发两个超能块";
	
	public static string heroUpgradeInfo_8to9_moGu = "大幅提升消除蘑菇获得的分数";
	public static string heroUpgradeInfo_9to10_moGu = "连接九个蘑菇蔬菜块可激发三个超能块";
	
	public static string heroUpgradeInfo_lv10_moGu = "已满级";
	public static string heroPowerSkillInfo_moGu = "心思敏感细腻，特别惧怕大的声响，当被吓到的时候会不由自主的蜷成一团，但其实意外的强大。";
    //***********************************************************************************************************************************
	public static string heroUpgradeInfo_lv1_wanDou = "连接五个豌豆蔬菜块可激发一个超能块";
	public static string heroUpgradeInfo_1to2_wanDou = "连接八个豌豆菇蔬菜块可激发两个超能块";
	
	public static string heroUpgradeInfo_2to3_wanDou = "提升消除豌豆获得的分数";
	public static string heroUpgradeInfo_3to4_wanDou = "提升消除豌豆获得的蔬菜能量";
	
	public static string heroUpgradeInfo_4to5_wanDou = "连接十个豌豆蔬菜块可激发三个超能块";
	public static string heroUpgradeInfo_5to6_wanDou = "连接四个豌豆蔬菜块可激发一个超能块";
	
	public static string heroUpgradeInfo_6to7_wanDou = "提升消除豌豆获得的蔬菜能量";
	public static string heroUpgradeInfo_7to8_wanDou = "连接七个豌豆蔬菜块可激发两个超能块";
	
	public static string heroUpgradeInfo_8to9_wanDou = "大幅提升消除豌豆获得的分数";
	public static string heroUpgradeInfo_9to10_wanDou = "连接九个豌豆蔬菜块可激发三个超能块";
	
	public static string heroUpgradeInfo_lv10_wanDou = "已满级";
	public static string heroPowerSkillInfo_wanDou = "不管何时都保持着乐天的性格，据说其实是个大力士？可以轻易举起比自身大出好多倍的岩石。";
    //***********************************************************************************************************************************
	public static string heroUpgradeInfo_lv1_qieZi = "连接五个茄子蔬菜块可激发一个超能块";
	public static string heroUpgradeInfo_1to2_qieZi = "连接八个茄子蔬菜块可激发两个超能块";
	
	public static string heroUpgradeInfo_2to3_qieZi = "提升消除茄子获得的分数";
	public static string heroUpgradeInfo_3to4_qieZi = "提升消除茄子获得的蔬菜能量";
	
	public static string heroUpgradeInfo_4to5_qieZi = "连接十个茄子蔬菜块可激发三个超能块";
	public static string heroUpgradeInfo_5to6_qieZi = "连接四个茄子蔬菜块可激发一个超能块";
	
	public static string heroUpgradeInfo_6to7_qieZi = "提升消除茄子获得的蔬菜能量";
	public static string heroUpgradeInfo_7to8_qieZi = "连接七个茄子蔬菜块可激发两个超能块";
	
	public static string heroUpgradeInfo_8to9_qieZi = "大幅提升消除茄子获得的分数";
	public static string heroUpgradeInfo_9to10_qieZi = "连接九个茄子蔬菜块可激发三个超能块";
	
	public static string heroUpgradeInfo_lv10_qieZi = "已满级";
	public static string heroPowerSkillInfo_qieZi = "不管做什么事都会慢半拍，一心想成为独当一面的棒球选手，虽然不知为何只能投出回旋球。";
    //***********************************************************************************************************************************
	public static string heroUpgradeInfo_lv1_laJiao = "连接五个辣椒蔬菜块可激发一个超能块";
	public static string heroUpgradeInfo_1to2_laJiao = "连接八个辣椒蔬菜块可激发两个超能块";
	
	public static string heroUpgradeInfo_2to3_laJiao = "提升消除辣椒获得的分数";
	public static string heroUpgradeInfo_3to4_laJiao = "提升消除辣椒获得的蔬菜能量";
	
	public static string heroUpgradeInfo_4to5_laJiao = "连接十个辣椒蔬菜块可激发三个超能块";
	public static string heroUpgradeInfo_5to6_laJiao = "连接四个辣椒蔬菜块可激发一个超能块";
	
	public static string heroUpgradeInfo_6to7_laJiao = "提升消除辣椒获得的蔬菜能量";
	public static string heroUpgradeInfo_7to8_laJiao = "连接七个辣椒蔬菜块可激发两个超能块";
	
	public static string heroUpgradeInfo_8to9_laJiao = "大幅提升消除辣椒获得的分数";
	public static string heroUpgradeInfo_9to10_laJiao = "连接九个辣椒蔬菜块可激发三个超能块";
	
	public static string heroUpgradeInfo_lv10_laJiao = "已满级";
	public static string heroPowerSkillInfo_laJiao = "喜欢装帅的小伙子，可以轻易吐出1000摄氏度的火焰烧毁一切，所以不要轻易惹怒他哦~";
    //***********************************************************************************************************************************

    #endregion
	
    #region 蘑菇，茄子，辣椒3个英雄解锁菜单

	public static string unlockPcMoGuLabelText_unlockPcMenu = "解锁蘑菇英雄"; 
	/// <summary>
	/// Only three of the eight heroes have an unlock label here; the other five have none in this
	/// class.
	/// </summary>
	public static string unlockPcQieZiLabelText_unlockPcMenu = "解锁茄子英雄"; 
	public static string unlockPcLaJiaoLabelText_unlockPcMenu = "解锁辣椒英雄"; 
	
    #endregion 

    #region 钻石，8种初始元素菜，5种道具名字

	public static string gemNameForTextMesh = "钻石";
	
	/// <summary>
	/// All eight per-vegetable names hold identical text, yet each is its own field, so one
	/// vegetable's name can change without touching the others.
	/// </summary>
	public static string fanQieYfName = "蔬菜养分";
	public static string tuDouYfName = "蔬菜养分";
	public static string luoBoYfName = "蔬菜养分";
	public static string yangCongYfName = "蔬菜养分";
	public static string moGuYfName = "蔬菜养分";
	public static string wanDouYfName = "蔬菜养分";
	public static string qieZiYfName = "蔬菜养分";
	public static string laJiaoYfName = "蔬菜养分";
	
	/// <summary>
	/// The five item names and five fragment names pair up by suffix (LeiDa, Bomb, AddStepsForOne,
	/// HeroPosTrans, Torch), and the full-bag warnings below use the same five suffixes, so the
	/// three lists stay parallel.
	/// </summary>
	public static string propNameForLeiDa = "雷达";
	public static string propNameForBomb = "炸弹";
	public static string propNameForAddStepsForOne = "步数+1";
	public static string propNameForHeroPosTrans = "蔬菜交换";
	public static string propNameForTorch = "火炬";
	
	public static string propPieceNameForLeiDa = "雷达碎片";
	public static string propPieceNameForBomb = "炸弹碎片";
	public static string propPieceNameForAddStepsForOne = "步数+1碎片";
	public static string propPieceNameForHeroPosTrans = "蔬菜交换碎片";
	public static string propPieceNameForTorch = "火炬碎片";

    #endregion
	
    #region 神秘商店兑换-
	
	/// <summary>
	/// The total-count label ends in a colon with no space, so a number joined to it sits directly
	/// after the colon.
	/// </summary>
	public static string fakeCoinExchangeText = "残片兑换";
	public static string fakeCoinTotalNumStr_front = "残片总数:";
	
    #endregion
	
    #region 限时活动领取奖励，对应的服务器返回失败时操作-
	
	/// <summary>
	/// The four errors differ only by a numeric suffix from 1 to 4; nothing in this class ties a
	/// suffix to a server result, so callers pick one by field name.
	/// </summary>
	public static string loginAwardGetError1 = "领取活动奖励配置不存在";
	public static string loginAwardGetError2 = "没有达到领取条件";
	public static string loginAwardGetError3 = "已经领取过，不可领取";
	public static string loginAwardGetError4 = "没有在活动时间内";
	
    #endregion
    
    #region 大地图，收集道具掉落满了
	
	public static string willMoreThanMaxPropNumForLeiDa = "探测雷达拿不下啦，先用掉点吧！";
	public static string willMoreThanMaxPropNumForBomb = "砰砰炸弹拿不下啦，先用掉点吧！";
	public static string willMoreThanMaxPropNumForAddStepsForOne = "步数+1道具拿不下啦，先用掉点吧！";
	public static string willMoreThanMaxPropNumForHeroPosTrans = "蔬菜交换道具拿不下啦，先用掉点吧！";
	public static string willMoreThanMaxPropNumForTorch = "火炬拿不下啦，先用掉点吧！";
	
    #endregion 
	
	#region 8个英雄在不同场合的名字
	
	/// <summary>
	/// The qieZi hero's name field is spelled roleName_qeiZi, so a search for qieZi does not find
	/// it.
	/// </summary>
	public static string roleName_fanQie = "热血小番番";
	public static string roleName_tuDou = "呆呆豆憨憨"; 
	public static string roleName_luoBo = "搞怪萝卜特"; 
	public static string roleName_yangCong = "洋葱萌美眉"; 
	public static string roleName_moGu = "胆小蘑蘑菇"; 
	public static string roleName_wanDou = "自信豌奈奈"; 
	public static string roleName_qeiZi = "蠢蠢茄斯塔"; 
	public static string roleName_laJiao = "暴走火辣辣"; 
	
	#endregion
	
	#region 其它菜单提示
	
	/// <summary>
	/// The _in...Menu suffix names the menu each tip belongs to, and tips ending in a colon are
	/// prefixes for a value joined after them.
	/// </summary>
	public static string roleWordStr_inGameReadyMenu = "还不够强力,快去升级吧~";
	public static string needPowerTextStr_inGameReadyMenu = "关卡消耗:";
	
	public static string powerFullTip_inAddPowerMenu = "体力已满,无需补充体力!";
	public static string powerInfiniteTimeTip_inAddPowerMenu = "正在无限体力持续时间内，无需重复购买!"; 
	public static string powerUpLimitTip_inAddPowerMenu = "体力上限已满!"; 
	
	public static string buyKeyWindonText_nineBox = "钥匙不足，请先购买钥匙。";
	
	/// <summary>
	/// rule1 leaves two runs of spaces inside the sentence and has no format placeholders, so
	/// string.Format would not fill them; any numbers shown there have to be placed separately, and
	/// editing the text moves the gaps.
	/// </summary>
	public static string rule1_dailyTreasureBox = "规则说明：每个宝箱可以开    次，有    次免费开启机会";
	public static string rule2_dailyTreasureBox = "前面的宝箱全部开启后才可开启下一个宝箱哦。"; 
	public static string rule3_dailyTreasureBox = "所有的宝箱都是每日刷新的哟~"; 
	public static string tip_dailyTreasureBox = "必须依次打开各个宝箱哟！"; 
	
	public static string psInfo_turnTable = "PS：之后会有工作人员联络相关兑换事宜";
	/// <summary>
	/// Wrapped by hand with \n, including breaks mid-sentence, so changing a line means re-wrapping
	/// it to keep the same width on screen.
	/// </summary>
	public static string textInfo_turnTable = "1、观看广告可以获取转盘次数哟。\n\n2、转盘每次使用完毕需等待5分钟才\n能再次使用。\n\n3、千万别在转盘没转完之前离开，会\n领不到奖励的哟。";
	/// <summary>
	/// payWindowText1 ends mid-sentence and payWindowText2 completes it; the pair reads correctly
	/// only when shown in that order.
	/// </summary>
	public static string payWindowText1_turnTable = "诶呀呀，转盘机会用完了呢，要获得\n更多次数需要再通过";
	public static string payWindowText2_turnTable = "关游戏哦！";
	
	/// <summary>
	/// des1 and des2 are one sentence split in two; mysteryShopControl writes them to two separate
	/// TextMesh lines.
	/// </summary>
	public static string des1_mysteryShop = "这里的东西，别处买不到哟~集齐足够数量的碎片";
	public static string des2_mysteryShop = "可以兑换相应道具。";
	
	public static string text_textFadeInOut = "新关卡已解锁";
	
	public static string text1_pcCanUpgradeTipMenu = "有足够的养分可以升级角色啦,";
	public static string text2_pcCanUpgradeTipMenu = "快去蔬菜营地看看吧~";
	
	public static string errorTip_netErrorInMainMenu = "当前功能需要联网，请联网后重启游戏";
	public static string errorTip_netWithNoResponseErrorInMainMenu = "请确认网络通畅后重启游戏";
	
	#endregion
}
