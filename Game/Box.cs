/// <summary>
/// One treasure box of a level, as LevelMapData builds it from the box table. Each reward array
/// holds the reward's weight at index 0 and its count at index 1.
/// </summary>
public class Box
{
	public BoxType boxType;
	public int sealNum;			// 封印个数

	public int[] fanqieYFProb;
	public int[] tudouYFProb;
	public int[] luoboYFProb;
	public int[] yangcongYFProb;
	public int[] moguYFProb;
	public int[] wandouYFProb;
	public int[] qieziYFProb;
	public int[] lajiaoYFProb;

	public int[] radaPieceProb;
	public int[] bombPieceProb;
	public int[] exchangePieceProb;
	public int[] addStepPieceProb;
	public int[] torchPieceProb;

	public int target;			// 目标碎片 type id, shown as UI_Treasure_2xx
	public FakeCoinType fakeCoin;
}
