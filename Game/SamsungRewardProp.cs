/// <summary>
/// One prop of a level's three-star (gold medal) reward: a prop id and its count.
/// </summary>
public class SamsungRewardProp
{
	public int id;
	public int num;

	public SamsungRewardProp(int id, int num)
	{
		this.id = id;
		this.num = num;
	}
}
