/// <summary>
/// Saved result of a level: not finished yet, finished with the gold, silver or copper medal, or
/// finished without a medal (LOCK). BtnPfb picks the medal's star animations by value: the loop at
/// value - 1 and the one-shot at value + 2 of its names (gold, silver, copper), so gold is 1.
/// </summary>
public enum GameBigLvStateEnum
{
	NONE = 0,
	GOLD = 1,
	SILVER = 2,
	COPPER = 3,
	LOCK = 4,
}
