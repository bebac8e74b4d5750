/// <summary>
/// The tool buttons of the play scene.
/// </summary>
public enum ToolIndex
{
	IDX_BOMB,
	IDX_RADAR,
	IDX_EXCHA,
	IDX_FIRE,
	IDX_ADDSTEP,
}
