/// <summary>
/// One plant of the role table: its number and, per plant level from 1, the energy that fills its
/// skill.
/// </summary>
public class RoleUnit
{
	public int id;
	public int[] skilltrrige;
}
