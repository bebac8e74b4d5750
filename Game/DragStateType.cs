/// <summary>
/// State of the map drag.
/// </summary>
public enum DragStateType
{
	WaitToStartDrag,
}
