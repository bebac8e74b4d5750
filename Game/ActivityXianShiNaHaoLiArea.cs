/// <summary>
/// Where an item of the limited-time activity was taken (analytics): from a silver or a gold box.
/// </summary>
public enum ActivityXianShiNaHaoLiArea
{
	SliverBox,
	GoldBox,
}
