/// <summary>
/// Holds the Chinese tutorial and guide prompts shown to the player as public static strings,
/// grouped roughly by the level or menu they belong to. The groups run from the first linking
/// lessons through heroes, items, obstacles, treasure chests, daily challenges and reward packs.
/// Because every field is static, code reads them through the class name, and the lazily created
/// Instance holds no state of its own. Some fields hold the same text under different names.
/// </summary>
public class teachWord {
	
	static teachWord inst;
	
	
	/// <summary>
	/// Creates the object on first read and returns that same object afterwards. No field of the
	/// class is per-instance.
	/// </summary>
	public static teachWord Instance{
		
		get{
			
			if(inst == null){
				inst = new teachWord();
			}
			
			return inst;
		}
		
		
		
	}
	
	/// <summary>
	/// Welcome prompt inviting the player to explore along with the vegetables.
	/// </summary>
	public static string huanYing_01= "这是哪里？快跟着蔬菜们一起来探险吧。";
	
	/// <summary>
	/// First linking lesson: at least three identical vegetables joined together are cleared.
	/// </summary>
	public static string hengXiangLianXian_02= "使至少３个同样的蔬菜连起来，就能把它们消除了。";
	public static string shuXiangLianXian_03= "";
	public static string xieXiangLianXian_04= "";
	/// <summary>
	/// Tells the player that adjacent vegetables in any direction can be linked.
	/// </summary>
	public static string qiangHuaLianXian_05= "相邻任意方向的蔬菜都可以连哟！";
	
	
	/// <summary>
	/// Level goal and next-level prompts. The goal text and the next-level text are repeated word
	/// for word in guanKaYinDao_lv2_11 and xiaYiGuanYinDao_toLv3_12.
	/// </summary>
	public static string guanKaYinDao_lv1_06 = "努力消除这些蔬菜就能过关了哦！加油！";
	public static string xiaYiGuanYinDao_toLv2_06_1 = "继续玩下一关吧！";
	public static string xiaYiGuanYinDao_toLv2_07 =  "";
	public static string kaiShiYouXiYinDao_toLv2_08 =  "开始游戏吧~";
	
	/// <summary>
	/// Five-link lessons: linking five identical vegetables fires a skill, and the flying super
	/// vegetable block must be linked too. Heroes not yet owned cannot cast their skill.
	/// </summary>
	public static string wuLianYinDaoA_09 = "连接５个相同蔬菜看看会发生什么。";
	public static string wuLianYinDaoB_09 =  "将飞出来的超能蔬菜块连起来。";
	public static string wuLianYinDaoB_10 =  "５个相同蔬菜连接，会触发蔬菜的五连技能哦。未获得的英雄不能释放技能哟~";
	
	/// <summary>
	/// Hero energy prompts: the energy bar is full, and the hero is held and dragged onto a target
	/// area to cast its skill.
	/// </summary>
	public static string nengLiangJiManTiShi_lv2= "小番番的能量满啦~";
	public static string nengLiangJiNengShiFangYinDao_lv2= "点住热血小番番，拖拽到目标区域内施放英雄技能吧。";
	
	
	
	
	public static string guanKaYinDao_lv2_11 = "努力消除这些蔬菜就能过关了哦！加油！";
	public static string xiaYiGuanYinDao_toLv3_12 = "继续玩下一关吧！";
	public static string kaiShiYouXiYinDao_toLv3_13 =  "";
	
	/// <summary>
	/// Introduces the hero, credits its full energy to the earlier five-link skill, and then urges
	/// the player to clear matching blocks to cast the skill.
	/// </summary>
	public static string yingXiongYinDao_14 =  "这里是热血小番番。";
	public static string xiaoChuShuCaiJiZanNengLiangYinDao_15 = "哈！刚才的五连技能使小番番充满了能量！";
	
	public static string yinXiongJiNengManTiShi_16= "快释放小番番的能量技能吧~";
	public static string yinXiongJiNengShiFangYinDao_17= "多多消除与蔬菜英雄对应的蔬菜块，畅快的释放英雄技能吧。";
	
	public static string yinXiongJiNengTuWenShuoMing_18= "继续完成目标吧~";
	
	/// <summary>
	/// Grid box prompts: when the player runs out of tries, gems are handed over to open again, and
	/// each opened cell has a chance to double the reward.
	/// </summary>
	public static string yaoShiBuZuSongZuanShiMaiYaoShiYinDao_lv3Over = "次数不足了，为了获得翻倍道具，拿着这些钻石再开一次吧~";
	
	public static string jiuGongGeGuiZe_lv3Over = "双倍奖励倍儿爽吧~每次开启格子时，都有几率翻倍哦~~";
	
	
	/// <summary>
	/// Base exploration chain: a chest on the rock wall yields nutrients, then the player is walked
	/// through the character button and the upgrade button until the hero gains an eight-link
	/// skill.
	/// </summary>
	public static string suiJiKuangDianYinDao_19 = "啊，蔬菜基地里有新动静，去看看吧。";
	
	public static string suiJiKuangDianWeiZhiZhiShi_20 = "看，岩壁上有亮闪闪的宝箱。快打开看看。";
	
	public static string dianJiBaoXiangHuoDeYangFen_21 = "呀，获得了升级所需的养分，让我们去升级蔬菜英雄吧！";
	
	public static string kaiFangJueSeAnNiu_22 = "点击“角色”按钮。";
	
	public static string yangFenShuLiangTiShi_23 = "这里的养分数量足够，就能为蔬菜英雄升级了哦。";
	
	public static string shengJiCaoZuo_24 = "点击升级按钮。";
	
	public static string shengJiWanCheng_25 = "升级完成，小番番获得了八连技能。";
	
	public static string shengJiFuZhu_26 = "每次升级，都会使蔬菜英雄变得更强大。";
	
	public static string fanHuiDaDiTu_toLv4_27 = "现在我们回到关卡中试试看吧。";

	public static string xiaYiGuanYinDao_toLv4_28 =  "";
	public static string kaiShiYouXiYinDao_toLv4_29 =  "";
	
	/// <summary>
	/// Eight-link lesson after the upgrade. Its text says the eight-link skill is stronger than the
	/// five-link skill.
	/// </summary>
	public static string tiShiWanJiaChaKanShengJiBianHua_30 = "蔬菜英雄升级后，解锁了更高级技能。连接８个蔬菜试试看。";
	public static string tiShiWanJiaChaKanShengJiBianHua_30B = "将飞出来的超能蔬菜块连起来。";

	public static string baLianJiTuWenShuoMing_31 =  "８个相同蔬菜连接可以触发八连技能，比五连技能更强大哦！";

	public static string xiaYiGuanYinDao_toLv5_32 =  "";
	public static string kaiShiYouXiYinDao_toLv5_33 =  "";
	
	
	public static string xiaYiGuanYinDao_toLv6_34 =  "";
	public static string kaiShiYouXiYinDao_toLv6_35 =  "";
	
	/// <summary>
	/// Stone obstacle lesson using the bomb item, covering tapping the item button, a first free
	/// purchase, and choosing where to drop it.
	/// </summary>
	public static string shiKuaiYinDao_lv6 = "啊呀，石块挡住了蔬菜的路呢！";

	public static string zhaDanChuXian_lv6 = "砰砰炸弹道具可以帮助你哦。";


	public static string dianJiDaojuYinDao_common = "点击道具按钮。";
	
	public static string daoJuGouMaiYinDao_common = "诶呀，数量不足，没关系，购买1个，第一次免费哦。";
	
	public static string zhaDanFangZhiQuYuYinDao_lv6 = "选择需要释放的区域。";
	
	public static string jiXuWanChengGuanKaJiaoXue_lv6 = "好啦，石块被消除了，继续完成目标吧！";
	/// <summary>
	/// Mud lessons: the target is covered by mud, and linking the vegetables above it clears the
	/// layer underneath.
	/// </summary>
	public static string muBiaoNiTuTiShi_36 = "发现目标，但是被讨厌的泥土盖住了！";
	public static string tiShiNiTuXiaoChuFangShi_38 = "联合蔬菜们的力量，就能清掉下层的泥土哟！";
	public static string zaiCiTiShiXiaoChuNiTu_39 = "学会了消除泥土的方法，那就快来完成目标吧。";
	
	public static string xiaYiGuanYinDao_toLv7_40 =  "";
	public static string kaiShiYouXiYinDao_toLv7_41 =  "";
	
	public static string xiaYiGuanYinDao_toLv8_42 =  "";
	public static string kaiShiYouXiYinDao_toLv8_43 =  "";
	
	/// <summary>
	/// Treasure vault lessons: the radar item, mud over targets, and locked chests that lose one
	/// lock layer per link. It ends with a panel showing the extra rewards collected so far.
	/// </summary>
	public static string guanKaMuBiaoYinDao_BaoXiangNeiWuPin_lv9 = "原来这里是喵喵军团巨大的地下宝库。";
	public static string leiDaChuXian_lv9 = "探测雷达道具可以帮助你哦。";
	public static string leiDaShiYong_lv9 = "启动探测雷达！";
	public static string niTuChuXian_lv9 = "目标被讨厌的泥土挡住了。";
	public static string yinDaoXiaoChuNiTu_lv9 = "连接泥土上的蔬菜块消除泥土。";
	public static string baoXiangChuXian_lv9 = "宝箱被锁住了呢……别担心，蔬菜齐心协力就能解开锁链啦！";
	public static string baoXiangJieSuo_lv9 = "每次连线只能消除一层宝箱锁，若想全部打开，要多试几次哦。";
	public static string tanKuangChaKanYinDao_lv9 = "点击这里，就能查看到当前收获的额外奖励哦。";
	public static string yinDaoJiXuXunZhaoSuoYouWuPin_lv9 = "那么，我们继续帮寻找宝藏吧。";
	
	
	/// <summary>
	/// Score mode: the more blocks in one link, the higher the score.
	/// </summary>
	public static string fenShuMuShiTiShi_lv12 = "连接蔬菜块越多，获得的分数越高。";
	
	public static string baoXiangFenTiaoKaiQiYinDao_48 =  "";
	
	
	public static string daDiTuYinDao_52 = "萝卜特似乎又发现了什么，让我们去看看。";
	
	/// <summary>
	/// Star gem pack walkthrough: reaching a set number of stars within the time limit earns gems,
	/// then a claim button and a return to the map.
	/// </summary>
	public static string zuanShiLiBaoTiShi_lv3Over = "这个是星钻礼包，点开来看看吧。";
	
	public static string zuanShiLiBaoJieMianJieShao_lv3Over = "在接下来的时间内，获得指定的星数就能领钻石啦！";
	public static string lingQuDangQianJiangLi_inZuanShiLiBaoJieMian = "点击这里领取。";
	public static string fanHuiDaDiTu_fromZuanShiLiBaoJieMian= "好了，我们返回大地图吧。";
	
	
	/// <summary>
	/// Hero trial flow: try a hero, then get invited to buy it.
	/// </summary>
	public static string xuanZeJueSeShiWan_lv3Over = "点击试玩按钮即可试玩英雄咯！";
	public static string shiWanJieShuYinDaoGouMai_lv3Over = "喜欢这个蔬菜英雄吗，快把它带走吧！";
	public static string fanHuiDaDiTu_fromJueSeShiWan_lv3Over= "好了，我们返回大地图吧。";
	
	
	/// <summary>
	/// Fragment exchange: enough fragments make a radar item. The last line reminds the player to
	/// watch rock walls and in-battle chests for more fragments.
	/// </summary>
	public static string daDiTuKaiFangDuiHuanAnNiu_53 = "点开“碎片兑换”按钮。";
	public static string suiPianShuLiangTiSheng_54 = "这里的碎片数量足够，可以合成雷达道具咯。";
	
	public static string duiHuanDianJiTiShi_55 = "点击“兑换”按钮。";
	public static string duiHuanChengGongTiShi_56 = "yeah！成功兑换了一个雷达哦！可以在战斗中使用咯。";
	public static string duiHuanGuiZeShuoMing_57 = "收集碎片可以兑换道具哟，记得要多留意岩壁和战斗内宝箱喔！";
	
	/// <summary>
	/// Closes the beginner tutorial by granting a new hero for battles.
	/// </summary>
	public static string songLuoBo_58 = "祝贺你完成了新手教学，请让搞怪萝卜头一起参加战斗吧。";
	public static string xiaYiGuanYinDao_toLv18 = "继续下一关吧~";
	
	public static string xiaYiGuanYinDao_toLv9_58_2 = "";
	
	/// <summary>
	/// Hero switch walkthrough that ends with starting the game.
	/// </summary>
	public static string dianJiQieHuanAnNiu_59= "让我们来试试看新英雄。";
	public static string dianJiLuoBoTe_60= "萝卜特跃跃欲试了！";
	public static string dianJiQueDing_61= "看看他有什么新奇的招式吧！";
	public static string dianJiKaiShi_62= "开始游戏吧！";
	
	
	
	/// <summary>
	/// Move limit lesson: tapping the plus-one-move item raises the count, and the player is told
	/// to use it when moves run short.
	/// </summary>
	public static string yinDaoTiShiBuShu_63= "这里是每一关的步数限制。";
	public static string yinDaoTiShiBuShuJia1DaoJu_64= "点击这里试试看。";
	
	public static string buShiZengJiaChengGonegTiShi_65= "步数增加了呢。";
	
	public static string tuWenShuMingDaoJuZuoYong_66= "如果步数不足了，就点击这里使用道具增加吧。";
	
	
	
	/// <summary>
	/// Dark mode linking hint and a changed score target.
	/// </summary>
	public static string tuWenJieShiHeiAnMoShi_70 = "黑暗模式下，手指可以点亮区域来完成连线。";
	public static string qiangDiaoFenShuMuBiao_71 = "目标变了呢，努力获得目标分数吧！";
	
	public static string guanKaMuBiaoYingDao_lv17 = "努力完成这些目标吧！";
	
	/// <summary>
	/// Vegetable swap item lesson: the player picks two vegetables, they trade places, and a link
	/// that was blocked becomes possible.
	/// </summary>
	public static string shuCaiBuXiangLianTiShi_lv17 = "咦？这里的蔬菜没法相连。";
	public static string yinDaoDianJiJiaoHuanWeiZhiDaoJu_72 = "这是“蔬菜交换”道具。让我们试试看它的功能。";
	public static string  yinDaoWanJiaDianJiDiYiGeShuCai_73 = "选中第一个蔬菜。";
	public static string  yinDaoWanJiaDianJiDiErGeShuCai_74 = "选中第二个蔬菜。";
	public static string tiShiShiYongChengGong_75 = "看，两个蔬菜块的位置交换了耶！";
	public static string lianJieJiaoHuanWanBiWeiZhiDeShuCai_76 = "喏，交换完位置后，可以顺利连线啦。";
	
	public static string tuWenShuoMingDaoJuZuoYong_77 = "当遇到需要的蔬菜块不在连线位置上的时候，使用“蔬菜交换”道具来帮忙吧。";
	public static string xiaYiGuanYinDao_lv17Over = "继续下一关吧~";
	
	/// <summary>
	/// Announces a gold chest, a higher-grade chest than before.
	/// </summary>
	public static string jinBaoXiangChuXian_78 = "啊！发现了更高级的宝箱了诶，金灿灿的！";
	public static string yinDaoJinBaoXiangJieSuoFangShi_79 = "";
	
	/// <summary>
	/// Revive offer of 5 extra moves, free this time, followed by stamina purchase prompts.
	/// </summary>
	public static string fuHuoYinDao_80 = "好可惜，步数用光了，再加5步继续玩吧？（本次免费）";
	public static string tiLiZhiGouMaiYinDao_81 = "体力值不足了，好伤心呐，快去获得更多体力吧。";
	public static string tiLiZhiGouMaiYinDao_82 = "购买“体力”可以随时随地，想玩就玩哦！";
	
	/// <summary>
	/// Obstacle lessons: stones break when nearby vegetables are cleared, and frozen vegetables
	/// thaw the same way. Gas is cleared by linking, with the same text in three fields, and blue
	/// ropes block links between adjacent vegetables.
	/// </summary>
	public static string keXiaoChuZhangAiWuJiaoXue_83 = "石块好讨厌！消除它周围的蔬菜就能把其击碎！";
	public static string keXiaoChuZhangAiWuJiaoXue_84 = "啊哦！蔬菜被冻住不能连线了，快连接周围的蔬菜来为他们解冻吧！";
	public static string zhangAiWuJiaoXue_85 = "把蔬菜们连接起来，就能消除瓦斯气体咯。";
	public static string zhangAiWuJiaoXue_86 = "把蔬菜们连接起来，就能消除瓦斯气体咯。";
	public static string zhangAiWuJiaoXue_87 = "把蔬菜们连接起来，就能消除瓦斯气体咯。";
	public static string zhangAiWuJiaoXue_88 = "蓝色绳索会阻碍相邻的蔬菜连线，注意绕开他们哦！";
	
	
	public static string daoJuShiYongYinDao_89 = "";
	
	public static string tanChuChaoZhiLiBaoGouMaiYinDao_90 = "";

	
	/// <summary>
	/// Timed level hints: a score target to reach within a time limit.
	/// </summary>
	public static string diYiCiShiJianWeiGuanKaTiaoJian_91 = "这里的目标变了哟。";
	public static string zhanDouJieMianTiShiShiJianWeiGuanKaTiaoJian_92 = "需要获得这些分数了呢。";
	public static string zaiGuiDingShiJianNeiWanChengGuanKaMuBiao_93 = "请在限定时间内完成关卡目标。";

	/// <summary>
	/// Small blue monster that corrodes vegetables. Linking next to one destroys it, and it regrows
	/// if the player can't keep clearing them in a row.
	/// </summary>
	public static string xiaoLanGuaiYinDao="小蓝怪要腐蚀蔬菜啦~";
	public static string xiaoLanGuaiXiaoChuYinDao="在周围连线就能消灭一只小蓝怪，如果不能连续消灭的话，小蓝怪会再生哦。";
	
	
	/// <summary>
	/// Events menu prompt, then a return to the map for the next level.
	/// </summary>
	public static string huoDongYinDao_lv10Over="这里面的精彩活动非常有趣哦，可以随时来看看~";
	public static string fanHuiDaDiTuYinDao_fromHuoDongMenu="我们回到大地图，继续下一关吧！";
	
	
	/// <summary>
	/// Darkness lessons: tapping the screen lights an area to link in, and a torch lights the whole
	/// board for the next three moves.
	/// </summary>
	public static string gaoZhiWanJiaHeiAnMoShi_67 = "诶呀，黑漆漆的，什么都看不到。";
	public static string tiShiShouZhiDianJiPingMu_68 = "点击屏幕就可以点亮一个区域了，快试试看。";
	public static string yinDaoLianXian_69 = "亮起来了呢，试试连线吧。";
	
	public static string huoJuChuXian_lv13 = "咦？有一把火炬，试试看？";
	
	public static string huoJuShiYongXiaoGuoTiShi_96 = "使用光明火炬后，接下来的三步都是全场点亮哦！";
	public static string jiXuWanChengGuanKaJiaoXue_97 = "那么，我们继续完成关卡目标吧。";
	
	
	/// <summary>
	/// Secret chest lesson: each chest opens free twice, and the next chest unlocks once the
	/// previous one is opened. When keys run short, gems are given, and after the last opening of
	/// the day the chest waits until the next day.
	/// </summary>
	public static string miJingBaoXiangJiaoXue_dianJiAnNiu_98 = "让我们来看看秘境宝箱中会有什么呢？";
	public static string miJingBaoXiangJiaoXue_jieShaoGuiZe_99 = "每个宝箱首两次开启免费，前一个箱子开启后则可以再开下一个。";
	
	
	public static string miJingBaoXiangJiaoXue_kaiXiangZiA1_100 = "开一次试试吧~";
	public static string miJingBaoXiangJiaoXue_kaiXiangZiA2_101 = "还有最后一次免费机会哦~";
	public static string miJingBaoXiangJiaoXue_kaiXiangZiA_zengSongYaoShi_102 = "钥匙不足了，送你些钻石继续开吧！";
	public static string miJingBaoXiangJiaoXue_kaiXiangZiA3_103 = "嘿嘿，有了钻石就能继续开咯~";
	public static string miJingBaoXiangJiaoXue_kaiXiangZiA4_104 = "再开一次~";
	public static string miJingBaoXiangJiaoXue_kaiXiangZiA5_105 = "再开一个宝箱吧~";
	public static string miJingBaoXiangJiaoXue_kaiXiangZiA6_106 = "开完这个宝箱要明天才能继续开啦~不过前2次还是免费的哦~";
	
	/// <summary>
	/// The second chest becomes available, again with two free openings.
	/// </summary>
	public static string xiangZiBKeKaiQiTiShi_107 = "可以开启第二个宝箱咯！";
	public static string xiangZiBKaiQi1_108 = "终于可以开第二个宝箱啦~前2次还是免费的哟~";
	public static string xiangZiBKaiQi2_109 = "第二次当然是还是免费的~";
	
	/// <summary>
	/// The plus-one-move item adds one move to every battle.
	/// </summary>
	public static string jiaYiBuDaoJuJieShao_110 = "呀，获得了（步数加一）道具，可以为每次战斗增加一步哦！";
	
	public static string fanHuiDaDiTuYinDao_111 = "一起回去继续游戏吧~";
	
	
	/// <summary>
	/// Limited-time special pack that lasts one hour.
	/// </summary>
	public static string xianShiXingXingLiBaoGouMaiTiShi_112 = "恭喜获得了限时特惠礼包，只有一小时哦，抓紧时间购买吧！";
	
	
	/// <summary>
	/// Backpack walkthrough: the fragments tab, a fragment set ready to combine, closing the
	/// backpack and the exchange rule.
	/// </summary>
	public static string dianJiBeiBaoAnNiu_113 = "背包里好像有些动静。";
	
	public static string dianJiSuiPianFenYe_114 = "点击这里~";
	
	public static string dianJiYiJingCouQiDeDiYiGeDaoJuSuiPian_115 = "原来道具碎片可以合成啦！";
	
	
	public static string guanDiaoHuoDeKuang_116 = "关闭背包。";
	
	public static string duiHuanGuiZeJieShao_117 = "足够的碎片可以兑换道具哦";
	
	public static string fanHuiDaDiTu_118 = "回到大地图继续游戏吧。";
	
	
	
	//每日挑战
	public static string meiRiTiaoZhanYinDao_119 = "这里是每日挑战。";
	
	/// <summary>
	/// Rules, start and end texts that follow the introduction line above.
	/// </summary>
	public static string meiRiTiaoZhanGuiZeJieShao_120 = "完成每日挑战可以获得丰厚奖励哟~";
	
	public static string meiRiTiaoZhanKaiShi_121 = "开始挑战吧。";
	
	public static string meiRiTiaoZhanJieShu_122 = "挑战结束咯。";
	
	
	
	//星星礼包
	public static string xingXingJiangLiYinDaoA_lv3Over = "这个是道具礼包，点开来看看吧。";
	/// <summary>
	/// Pairs with the line above: reaching the set stars in time earns items, where the earlier
	/// star pack text awarded gems.
	/// </summary>
	public static string xingXingJiangLiYinDaoB_lv3Over = "在接下来的时间内，获得指定的星数就能领道具啦！";
	
	
	
	//三级九宫格
	
	public static string KaiChuShuangBei_SudukoLV3Over = "哇！您开出了“X2”，可以使下一次开启的奖励翻倍哦！";
	
	
	//隐藏关
	public static string chuCiXianShiFenZhiGuanKaGuiZe = "哇!出现了隐藏的神秘关卡! 赶快去试试吧!";

	/// <summary>
	/// Shorter restatements of the first linking lessons and the level goal.
	/// </summary>
	public static string linkGuide_lv1_01 = "连接三个相同的蔬菜，就能把他们消除哦！";
	public static string linkGuide_lv1_02 = "相邻任意方向的蔬菜都可以连接。";

	public static string linkGuide_lv2 = "试试连接更多的蔬菜吧！";
	public static string targetGuide_lv2 = "消除这些蔬菜就能过关了哦！加油！";

	/// <summary>
	/// Linking six of the hero's vegetable twice brings out a super block. The last line says only
	/// heroes in the lineup can fire skills.
	/// </summary>
	public static string linkGuide_lv3_01 = "连接6个小番番。";
	public static string linkGuide_lv3_02 = "再连接6个小番番试试。";
	public static string linkGuide_lv3_03 = "哇！超能蔬菜块出现了！快把他和其他小番番连起来！";
	public static string skillGuide_lv3 = "只有上阵的蔬菜英雄才可以发动技能哟。";

	/// <summary>
	/// Another opening sequence: linking matches raises the hero's energy, a super block appears
	/// when the energy is full, and then the task target is pointed out.
	/// </summary>
	public static string lv1_01 = "连接相同的蔬菜，就能把他们消除哦！";
	public static string lv1_02 = "看！小番番的蔬菜能量提升了！";
	public static string lv1_03 = "再连接这些番茄试试~";
	public static string lv1_04 = "哇！出现了超能蔬菜块，快把他连起来！~";
	public static string lv1_05 = "当蔬菜能量收集满时，就会出现超能蔬菜块哟！~";
	public static string lv1_06 = "这里是任务目标，继续消除蔬菜完成任务吧！";
	
}
