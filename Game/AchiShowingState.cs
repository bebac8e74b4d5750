/// <summary>
/// Values of achiCheckObj.showingState, an int: 0 no window, 1 achievement reached, 2 taking its
/// reward, 3 share reward.
/// </summary>
public static class AchiShowingState
{
	public const int none = 0;
}
