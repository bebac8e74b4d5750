/// <summary>
/// One prize of the nine-box game: a prop id and its count.
/// </summary>
public class DropItemUnit
{
	public int id;
	public int num;

	public DropItemUnit(int id, int num)
	{
		this.id = id;
		this.num = num;
	}
}
