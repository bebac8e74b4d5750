/// <summary>
/// The power purchase the add-power menu is busy with.
/// </summary>
public enum BuyPowerStateEnum
{
	None,
	powerRecover,
	powerInfinite,
	powerUpLimitAdd,
}
