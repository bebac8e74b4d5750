/// <summary>
/// Shared VTSprite state object: Enter switches the sprite's clip sprite and animation to the Ice
/// map type, while Execute and Exit do nothing.
/// </summary>
public sealed class IceState : FSMState<VTSprite>
{
	public IceState() { }
	private static IceState instance = new IceState();
	public static IceState Instance
	{
		get
		{
			return instance;
		}
	}

	public override void Enter(VTSprite sprite)
	{
		sprite.SetClipSprite(LevelMapType.Ice);
		sprite.SetAnimation(LevelMapType.Ice);
	}

	public override void Execute(VTSprite sprite)
	{
	}

	public override void Exit(VTSprite sprite)
	{
	}
}
