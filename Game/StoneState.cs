/// <summary>
/// Shared VTSprite state object: Enter switches the sprite's clip sprite and animation to the
/// MudGlod map type, while Execute and Exit do nothing.
/// </summary>
public sealed class StoneState : FSMState<VTSprite>
{
	public StoneState() { }
	private static StoneState instance = new StoneState();
	public static StoneState Instance
	{
		get
		{
			return instance;
		}
	}

	public override void Enter(VTSprite sprite)
	{
		sprite.SetClipSprite(LevelMapType.MudGlod);
		sprite.SetAnimation(LevelMapType.MudGlod);
	}

	public override void Execute(VTSprite sprite)
	{
	}

	public override void Exit(VTSprite sprite)
	{
	}
}
