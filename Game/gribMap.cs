/*
 * Holds a level's grid settings through setters: levelData indexed [row, col], origin, counts,
 * cell size, depth and level index. Start calls the virtual CreateGrids, which is empty here, so
 * an override sees whatever was set before Start.
 */
using UnityEngine;

public class gribMap : MonoBehaviour {

	public GameObject GridPb;
	
	[SerializeField] public int[,] levelData;
	
	public Vector3 initPos;
	
	public int rowNum;
	public int colNum;
	
	public float gribWide;
	public float gribLongth;
	
	public float gribZ;	
	
	public int levelIndex;

	public virtual void Start()
	{
		CreateGrids();		
	}	
	
	public void SetLevelData(int[,] levelData)
	{
		this.levelData = levelData;
	}
	
	public void SetInitPos(Vector3 initPos)
	{
		this.initPos = initPos;
	}
	
	public void SetGridsNum(int rowNum,int colNum)
	{
		this.rowNum = rowNum;
		this.colNum = colNum;
	}
	
	public void SetGribSize(float wide, float longth)
	{
		this.gribWide = wide;
		this.gribLongth = longth;
	}
	
	public void SetGridZ(float z)
	{
		this.gribZ = z;
	}
	
	public void SetLevelIndex(int levelNum)
	{
		this.levelIndex = levelNum;
	}	
	
	// need overwrite!
	public virtual void CreateGrids()
	{				
	}
	
	/// <summary>
	/// Swaps the two entries through a temporary; identical coordinates leave levelData unchanged.
	/// </summary>
	public void SwapData(int firstRow, int firstCol, int secondRow, int secondCol)
	{
		int tempData = levelData[firstRow,firstCol];
		levelData[firstRow,firstCol] = levelData[secondRow,secondCol];		
		levelData[secondRow,secondCol] = tempData;
	}

	// calculate the direction of row2->row1
	public DirType CalcDir(int row1, int col1, int row2, int col2)
	{
		// Never returns None: equal rows give Left or Right, and equal cells fall to Right.
		// Example: (3,3) and (2,4) gives row2 < row1 and col2 > col1, so UpRight.
		DirType result = DirType.None;
		if (row1 == row2)
		{
			result = (col2 < col1) ? DirType.Left : DirType.Right;
		}
		else if (row2 < row1)
		{
			if (col2 == col1)
				result = DirType.Up;
			else
				result = (col2 < col1) ? DirType.UpLeft : DirType.UpRight;
		}
		else
		{
			if (col2 == col1)
				result = DirType.Down;
			else
				result = (col2 < col1) ? DirType.DownLeft : DirType.DownRight;
		}
		return result;
	}
}
