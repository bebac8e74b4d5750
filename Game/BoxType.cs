/// <summary>
/// Kind of a treasure box in a level ("boxType" column of the box table). The box object is named
/// "Box_" plus the kind.
/// </summary>
public enum BoxType
{
	Null,
	Stone,
	Slive,
	Gold,
}

/// <summary>
/// Fake coin hidden in a treasure box ("fakeCoin" column). The name is also the coin's sprite name
/// and the name TreasureBox gives the coin object, which it reads back as PropID.fakeCoin.
/// </summary>
public enum FakeCoinType
{
	NULL,
	FakeCoin01,
}
