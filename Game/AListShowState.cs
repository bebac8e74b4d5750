/// <summary>
/// The page the activity list shows.
/// </summary>
public enum AListShowState
{
	None,
	ShowActivityPage_login,
	ShowActivityPage_dailyMisson,
	ShowActivityPage_limitPacket,
	ShowActivityPage_limitShop,
}

/// <summary>
/// What the login-award page shows over itself. NoShow (nothing over the page) is Normal: the back
/// key closes the whole list from it.
/// </summary>
public enum LoginPageShowState
{
	Normal,
	NoShow = Normal,
	ShowGetOneDayLoginRewardMenu,
	ShowErrorTipMenuForCantGetOneDayLoginAward,
	ShowNetWithNoResponseError,
}

/// <summary>
/// What the daily-mission page shows over itself; NoShow is Normal, as on the login page.
/// </summary>
public enum DailyMissionPageShowState
{
	Normal,
	NoShow = Normal,
	ShowGameReadyMenu,
	ShowExchangeRewardMenu,
	ShowIsPayGemToGetChanceMenu,
}

/// <summary>
/// What the limited-packet page shows over itself.
/// </summary>
public enum LimitPacketPageShowState
{
	Normal,
	ShowGetLmtPacketBagMenu,
	ShowWillMoreThanMaxPropNumMenu,
}

/// <summary>
/// What the limited-shop page shows over itself; NoShow is Normal, as on the login page.
/// </summary>
public enum LimitShopPageShowState
{
	Normal,
	NoShow = Normal,
	ShowGetLmtBagMenu,
	ShowLessMoneyMenu,
	ShowWillMoreThanMaxPropNumMenu,
}
