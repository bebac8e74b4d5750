/// <summary>
/// Saved result of a level: not finished yet, finished with the copper, silver or gold medal, or
/// finished without a medal (LOCK). The medals' values are their star counts.
/// </summary>
public enum GameBigLvStateEnum
{
	NONE = 0,
	COPPER = 1,
	SILVER = 2,
	GOLD = 3,
	LOCK = 4,
}
