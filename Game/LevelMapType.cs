/// <summary>
/// 格子内容. The value of each member is its id in the level grid (levelData), the drop, role,
/// score and hero-animation tables and the plant (pc) number: vegetables are 1 to 99 (the plant
/// numbers 1 to 8), obstacles 100 to 899 (ice 102, the blue monster 104, mud 301 and 302), and the
/// bombs 998 to 1000, as VTSprite.SetBombStateForGasingCover reads them back from levelData.
/// </summary>
public enum LevelMapType
{
	None = -1,
	NULL = 0,			// 空: no piece

	Fanqie = 1,			// 番茄
	Tudou = 2,			// 土豆
	Luobo = 3,			// 萝卜
	Yangcong = 4,		// 洋葱
	Mogu = 5,			// 蘑菇
	Wandou = 6,			// 豌豆
	Qiezi = 7,			// 茄子
	Lajiao = 8,			// 辣椒

	Ice = 102,			// 冰块
	XiaoLanGuai = 104,	// 小懒怪

	MudSilve = 301,		// 银泥
	MudGlod = 302,		// 金泥

	SkillBomb = 998,	// 技能炸弹
	FullBomb = 999,		// 全屏炸弹
	ToolBomb = 1000,	// 道具炸弹
}
