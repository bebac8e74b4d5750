/// <summary>
/// Shared VTSprite state object: Enter switches the sprite's clip sprite and animation to the Luobo
/// map type, while Execute and Exit do nothing.
/// </summary>
public sealed class LuoboState : FSMState<VTSprite>
{
	public LuoboState() { }
	private static LuoboState instance = new LuoboState();
	public static LuoboState Instance
	{
		get
		{
			return instance;
		}
	}

	public override void Enter(VTSprite sprite)
	{
		sprite.SetClipSprite(LevelMapType.Luobo);
		sprite.SetAnimation(LevelMapType.Luobo);
	}

	public override void Execute(VTSprite sprite)
	{
	}

	public override void Exit(VTSprite sprite)
	{
	}
}
