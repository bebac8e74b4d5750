/// <summary>
/// Where a video-ad button stands, which decides the reward it gives: on the map, or in the shop
/// for gems, power or nutrients.
/// </summary>
public enum VideoAdBtnShowConditionEnumType
{
	InMap,
	InShop_ios_getGem,
	InShop_ios_getPower,
	InShop_ios_getYf,
}
