/*
 * A grid map layer whose CreateGrids override builds nothing.
 */
using UnityEngine;

public class GridsBGManage : gribMap
{
	public override void CreateGrids()
	{
	}
}
