using DG.Tweening;

/// <summary>
/// Timing of the play scene's effects and tools, in seconds unless said otherwise.
/// </summary>
public static class DataTween
{
	/// <summary>
	/// Steps the add-step tool gives (加一步).
	/// </summary>
	public const int tool_addStep = 1;

	/// <summary>
	/// Interval between two linked pieces being removed; longer chains clear faster.
	/// </summary>
	public const float time_oneRemoveByLined = 0.1f;
	public const float time_oneRemoveByLined6 = 0.08f;		// 6 to 8 pieces
	public const float time_oneRemoveByLined9 = 0.06f;		// 9 to 11 pieces
	public const float time_oneRemoveByLined12 = 0.05f;		// 12 or more

	/// <summary>
	/// Leftover steps or seconds turned into skills at the end of a level: the wait before the
	/// first trail, the interval between trails, a trail's flight time and its ease.
	/// </summary>
	public const float bonusTimeOffset = 1f;
	public const float scoreToSkill_rate = 0.2f;
	public const float scoreToSkill_moveTime = 0.5f;
	public const Ease scoreToSkill_moveEase = Ease.Linear;

	/// <summary>
	/// Without a move, the pieces of a possible chain shake this often as a hint.
	/// </summary>
	public const float VSprite_call_idle_shake_time = 5f;
}
