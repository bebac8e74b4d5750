/// <summary>
/// One prize of a daily treasure chest: a prop id, its count and its drop weight.
/// </summary>
public class ItemChestProp
{
	public int id;
	public int num;
	public int drop;

	public ItemChestProp(int id, int num, int drop)
	{
		this.id = id;
		this.num = num;
		this.drop = drop;
	}
}
