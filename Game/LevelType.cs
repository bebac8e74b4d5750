/// <summary>
/// Kind of a level in the level table ("type" column). A normal level is a day level: the map
/// shows it with the normal button, and the tool bar hides the torch on it.
/// </summary>
public enum LevelType
{
	Normal = 0,
	Day = Normal,
	Night = 1,
	ActivetyPlay_01 = 2,
}

/// <summary>
/// Goal of a normal additive level ("sub" column), shown by its map button.
/// </summary>
public enum SubLevelType
{
	General = 0,		// 普通
	ScoreStage = 1,		// 积分
	TimeStage = 2,		// 限定时间
}

/// <summary>
/// Stage kind of a level ("stage" column), read through LevelMapData.StateType: map levels, the
/// teaching (trial) levels, the additive levels numbered from 20000 and the daily levels.
/// </summary>
public enum StageType
{
	Normal = 0,
	Teach = 1,
	Addtive = 2,
	Daily = 3,
}

/// <summary>
/// What ends a level ("end" column): running out of steps or out of seconds.
/// </summary>
public enum LevelEndType
{
	Steps = 0,
	Times = 1,
}
