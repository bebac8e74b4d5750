/// <summary>
/// Direction from one linked piece to the next. The four straight directions come before UpLeft:
/// Line draws them with the short segment and the diagonals with the long one.
/// </summary>
public enum DirType
{
	Up,
	Down,
	Left,
	Right,
	UpLeft,
	UpRight,
	DownLeft,
	DownRight,
	None,
}

/// <summary>
/// Weight of the link line: under 8 pieces, 8 or 9 pieces, 10 or more.
/// </summary>
public enum LineType
{
	Line03,
	Line08,
	Line10,
}
