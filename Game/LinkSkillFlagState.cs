/// <summary>
/// Life of a link-skill flag, in order: it is born, floats, lands on a piece (Done) and then plays
/// its skill. The order is compared: flags at SkillStart or later are never queued again and flags
/// at SkillEnd are not played; VTSprite tests (int)State &lt; 10 for "not started yet", so
/// SkillStart is 10.
/// </summary>
public enum LinkSkillFlagState
{
	None = 0,
	WillBirth = 1,
	BirthHead = 2,
	BirthTail = 3,
	Floatting = 4,
	Flying = 5,
	Done = 6,
	RangeShowing = 7,
	SkillReady = 8,
	SkillStart = 10,
	SkillPlaying = 11,
	SkillEnd = 12,
}

/// <summary>
/// Who plays the queued flag skills: a chain started by another skill, or the flags the player
/// linked himself.
/// </summary>
public enum PlayMode
{
	None,
	ByOther,
	BySelf,
}
