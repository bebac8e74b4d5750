/// <summary>
/// The hero actions that carry effects in the hero-animation table.
/// </summary>
public enum HeroAnimatorEnum
{
	idle01,
	idle02,
	skill01,
	skill02,
	hh,
}
