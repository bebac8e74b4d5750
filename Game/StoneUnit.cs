/// <summary>
/// One stone of the stone table: its id (401 to 499 in the grid), the hits it takes, its sprites
/// (whole, after one hit, after two hits) and the resource path of its break effect.
/// </summary>
public class StoneUnit
{
	public int id;
	public int hp;
	public string[] styles;
	public string particle;
}
