/// <summary>
/// Shared VTSprite state object: Enter switches the sprite's clip sprite and animation to the
/// Fanqie map type, while Execute and Exit do nothing.
/// </summary>
public sealed class FanqieState : FSMState<VTSprite>
{
	public FanqieState() { }
	private static FanqieState instance = new FanqieState();
	public static FanqieState Instance
	{
		get
		{
			return instance;
		}
	}

	public override void Enter(VTSprite sprite)
	{
		sprite.SetClipSprite(LevelMapType.Fanqie);
		sprite.SetAnimation(LevelMapType.Fanqie);
	}

	public override void Execute(VTSprite sprite)
	{
	}

	public override void Exit(VTSprite sprite)
	{
	}
}
