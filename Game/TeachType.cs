/// <summary>
/// Size of a lesson's board ("boardType" column: small or big).
/// </summary>
public enum BoardType
{
	None,
	Small,
	Big,
}

/// <summary>
/// How a lesson's finger path is given: as board rows and columns, or as positions.
/// </summary>
public enum FingerPosType
{
	None,
	RowCol,
	Pos,
}

/// <summary>
/// Columns of the lesson table, in file order. Each name is the TeachInfo field the column fills.
/// </summary>
public enum FiledIndex
{
	id,
	blackBG,
	endByHit,
	boardType,
	boardPosY,
	levelId,
	toolPropId,
	fingerPath,
	fingerDir,
	fingerAnimName,
	fingerAnimTime,
	beginDelay,
	collectDataIdx,
	imageName,
	contentNameList,
	keyword,
	groupMembers,
	remark,
	nextInfoId,
}

/// <summary>
/// Lesson keywords started by name from the game (the name is the keyword).
/// </summary>
public enum TeachType
{
	itemShow_goldenBox,
}
