/// <summary>
/// The activities of the activity list. The value is the activity number, 1 to
/// GameDate.MaxActivityNum, and the order of their page buttons.
/// </summary>
public enum TActivityType
{
	LoginAward = 1,
	DailyMisson = 2,
	LimitPacket = 3,
	LimitShop = 4,
}
