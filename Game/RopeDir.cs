/// <summary>
/// Side of a cell a rope lies on. The numbers are the rope codes the board passes around
/// (SpriteManage, StoneManage): 1 left, 2 top, 3 right, 4 down; RemoveRope takes them negated.
/// </summary>
public enum RopeDir
{
	Left = 1,
	Top = 2,
	Right = 3,
	Down = 4,
}

/// <summary>
/// Index into a rope's styles: 0 is the unhit look, then after one and after two hits.
/// </summary>
public enum RopeImageState
{
	OneHit = 1,
	TwoHit = 2,
}

/// <summary>
/// Kind of a rope ("type" column of the rope table). Gas ropes never break.
/// </summary>
public enum ropeType
{
	normal,
	gass,
}
