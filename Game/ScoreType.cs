/// <summary>
/// Kind of a level's score goal ("scoreType" column of the target table). A normal goal is shown
/// as the small running total (Small), a score goal as the big count-down of the goal's score.
/// </summary>
public enum ScoreType
{
	Normal = 0,
	Small = Normal,
	Score = 1,
}
