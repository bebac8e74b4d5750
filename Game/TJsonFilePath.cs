/// <summary>
/// Resource paths of the JSON tables (Resources/&lt;path&gt;.json), indexed by ConfigTableName.
/// </summary>
public class TJsonFilePath
{
	public static readonly string[] JsonTables = new string[]
	{
		"table_levelMap",		// 0  关卡
		"table_levelGrid",		// 1  关卡格子布局
		"table_levelDrop",		// 2  掉落蔬菜
		"table_levelBox",		// 3  关卡宝箱
		"table_rope",			// 4  绳子
		"table_stone",			// 5  花石
		"table_role",			// 6  角色
		"table_prop",			// 7  道具
		"table_chest",			// 8  每日宝箱
		"table_itemShop",		// 9  商店
		"table_sudoku",			// 10 九宫格概率
		"table_sudokuItem",		// 11 九宫格物品
		"table_samsungReward",	// 12 三星奖励
		"table_levelGas",		// 13 地表气体
		"table_levelIce",		// 14 冰
		"table_levelMud",		// 15 泥土
		"table_levelRope",		// 16 关卡绳子
		"table_levelTarget",	// 17 关卡目标
		"table_levelScore",		// 18 分数
		"table_heroAnimator",	// 19 英雄特效
		"table_powerRecover",	// 20 体力恢复
		"table_powerInfinite",	// 21 无限体力
		"table_powerLimit",		// 22 体力上限
		"table_levelConfig",	// 23 关卡常量
	};
}

/// <summary>
/// Index of each table in TJsonFilePath.JsonTables.
/// </summary>
public enum ConfigTableName
{
	LevelMap = 0,
	LevelGrid = 1,
	LevelDrop = 2,
	LevelBox = 3,
	Rope = 4,
	Stone = 5,
	Role = 6,
	Prop = 7,
	Chest = 8,
	ItemShop = 9,
	Sudoku = 10,
	SudokuItem = 11,
	SamsungReward = 12,
	LevelGas = 13,
	LevelIce = 14,
	LevelMud = 15,
	LevelRope = 16,
	LevelTarget = 17,
	LevelScore = 18,
	HeroAnimator = 19,
	PowerRecover = 20,
	PowerInfinite = 21,
	PowerLimit = 22,
	LevelConfig = 23,
}
