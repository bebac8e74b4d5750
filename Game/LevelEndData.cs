/// <summary>
/// The end condition of one level: its type and the steps or seconds it allows.
/// </summary>
public class LevelEndData
{
	public LevelEndType type;
	public int num;
}
