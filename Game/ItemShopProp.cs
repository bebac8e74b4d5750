/// <summary>
/// One item of the prop shop: a prop id, how many one purchase gives and its price in gems.
/// </summary>
public class ItemShopProp
{
	public int id;
	public int num;
	public int price;

	public ItemShopProp(int id, int num, int price)
	{
		this.id = id;
		this.num = num;
		this.price = price;
	}
}
