/// <summary>
/// How a locked plant (pc) is got: by playing on (the tutorial gives it), by star reward or gems,
/// by gems, or by a payment.
/// </summary>
public enum PcGetWayType
{
	LockByTutorial,
	LockByAchievementWithPrice,
	LockByGem,
	LockByIap,
}

/// <summary>
/// Why the unlock-success menu is shown: one plant (the menu's one-step case, which its callers
/// name OnePcUnlock), three plants at once, the plant trial bag or the new-player bag.
/// </summary>
public enum PcUnlockType
{
	oneKeySumUnlock = 0,
	OnePcUnlock = oneKeySumUnlock,
	threePcsUnlock = 2,
	pcTiYanLiBaoUnlock = 3,
	newPlayerLiBaoUnlock = 4,
}

/// <summary>
/// Nutrient (养分) of each plant. The values are the plant numbers 1 to 8 (pcUpgradeMenu_new casts
/// plant numbers to it), the same as the plants' LevelMapType and PropID values.
/// </summary>
public enum VTYangFenType
{
	NULL = 0,
	FanqieYF = 1,
	TudouYF = 2,
	LuoboYF = 3,
	YangcongYF = 4,
	MoguYF = 5,
	WandouYF = 6,
	QieziYF = 7,
	LajiaoYF = 8,
}
