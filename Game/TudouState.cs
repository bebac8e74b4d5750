/// <summary>
/// Shared VTSprite state object: Enter switches the sprite's clip sprite and animation to the Tudou
/// map type, while Execute and Exit do nothing.
/// </summary>
public sealed class TudouState : FSMState<VTSprite>
{
	public TudouState() { }
	private static TudouState instance = new TudouState();
	public static TudouState Instance
	{
		get
		{
			return instance;
		}
	}

	public override void Enter(VTSprite sprite)
	{
		sprite.SetClipSprite(LevelMapType.Tudou);
		sprite.SetAnimation(LevelMapType.Tudou);
	}

	public override void Execute(VTSprite sprite)
	{
	}

	public override void Exit(VTSprite sprite)
	{
	}
}
