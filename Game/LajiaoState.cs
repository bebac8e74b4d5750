/// <summary>
/// Shared VTSprite state object: Enter switches the sprite's clip sprite and animation to the
/// Lajiao map type, while Execute and Exit do nothing.
/// </summary>
public sealed class LajiaoState : FSMState<VTSprite>
{
	public LajiaoState() { }
	private static LajiaoState instance = new LajiaoState();
	public static LajiaoState Instance
	{
		get
		{
			return instance;
		}
	}

	public override void Enter(VTSprite sprite)
	{
		sprite.SetClipSprite(LevelMapType.Lajiao);
		sprite.SetAnimation(LevelMapType.Lajiao);
	}

	public override void Execute(VTSprite sprite)
	{
	}

	public override void Exit(VTSprite sprite)
	{
	}
}
