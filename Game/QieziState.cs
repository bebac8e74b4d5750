/// <summary>
/// Shared VTSprite state object: Enter switches the sprite's clip sprite and animation to the Qiezi
/// map type, while Execute and Exit do nothing.
/// </summary>
public sealed class QieziState : FSMState<VTSprite>
{
	public QieziState() { }
	private static QieziState instance = new QieziState();
	public static QieziState Instance
	{
		get
		{
			return instance;
		}
	}

	public override void Enter(VTSprite sprite)
	{
		sprite.SetClipSprite(LevelMapType.Qiezi);
		sprite.SetAnimation(LevelMapType.Qiezi);
	}

	public override void Execute(VTSprite sprite)
	{
	}

	public override void Exit(VTSprite sprite)
	{
	}
}
