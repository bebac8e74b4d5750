/// <summary>
/// Shared VTSprite state object: Enter switches the sprite's clip sprite and animation to the Mogu
/// map type, while Execute and Exit do nothing.
/// </summary>
public sealed class MoguState : FSMState<VTSprite>
{
	public MoguState() { }
	private static MoguState instance = new MoguState();
	public static MoguState Instance
	{
		get
		{
			return instance;
		}
	}

	public override void Enter(VTSprite sprite)
	{
		sprite.SetClipSprite(LevelMapType.Mogu);
		sprite.SetAnimation(LevelMapType.Mogu);
	}

	public override void Execute(VTSprite sprite)
	{
	}

	public override void Exit(VTSprite sprite)
	{
	}
}
