using UnityEngine;

/// <summary>
/// One row of the gas table: where the gas vents of a level stand and when they blow.
/// </summary>
public class GasUnit
{
	public int id;
	/// <summary>
	/// No gas comes out while this many vents are capped by stones.
	/// </summary>
	public int stoneNumForStopGas;
	/// <summary>
	/// Gassed pieces in one chain that cap the last vent with a stone.
	/// </summary>
	public int maxNumToStone;
	/// <summary>
	/// Lines linked between two gas rounds.
	/// </summary>
	public int lineNumForPlayGas;
	/// <summary>
	/// Vent cells (row, column), in row-major order.
	/// </summary>
	public Vector2[] pos;

	public GasUnit(int id, int stoneNumForStopGas, int maxNumToStone, int lineNumForPlayGas, Vector2[] pos)
	{
		this.id = id;
		this.stoneNumForStopGas = stoneNumForStopGas;
		this.maxNumToStone = maxNumToStone;
		this.lineNumForPlayGas = lineNumForPlayGas;
		this.pos = pos;
	}
}
