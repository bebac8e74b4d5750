/*
 * Lays out the 8 by 7 board and converts between cells and world positions. In Awake it loads the
 * level layout and, when needed, swaps one vegetable type for the hero's type. It then precomputes
 * each cell's world position, records the top occupied row of each column, and gives the layout to
 * each map layer with its own depth. The lookup methods map world positions back to cells and
 * report whether a cell holds level data.
 */
using UnityEngine;

internal class RowCol
{
	public int row;
	public int col;

	public RowCol(int row,int col)
	{
		this.row = row;
		this.col = col;
	}
}


public class GridsManage : MonoBehaviour
{
	public struct RowAnCol
	{
		public int row;
		public int col;
	}
	
	public const int rowNum = 8;
	
	public const int colNum = 7;
	
	public SpriteManage SpriteManage;
	
	public BackImageManage BackImageManage;

	public GridsBGManage GridsBGManage;

	public BoundLightManage boundLightManage;
	
	public MudManage mudManage;
	
	public BarrierManage barrierManage;

	public RopeManage ropeManage;

	public BoxManage boxManage;

	public StoneManage stoneManage;

	public NightManage nightManage;
	
	public Transform posAnchor;
	
	private static GridsManage inst;
	
	private float gridWide = 85;
	private float gridLongth = 85;
	
	public int levelIndex = 1;

	/// <summary>
	/// World position of each cell centre, filled by CreateLevelMapPos.
	/// </summary>
	private Vector3[,] levelMapPos = new Vector3[rowNum, colNum];

	/// <summary>
	/// For each column, the smallest row index with level data, or -1 for an empty column.
	/// </summary>
	public int[] leveMapTop = new int[7];

	private GridsManage()
	{
		inst = this;
	}

	public LevelType CurrentLevelType {get;set;}

	//取得实例
	public static GridsManage Instance
	{
		get
		{
			return inst;
		}

	}

	public float GridWide
	{
		get
		{
			return gridWide;
		}
	}

	public float GridLongth
	{
		get
		{
			return gridLongth;
		}
	}

	public float ScaleOffsetY;
	
	private void Awake()
	{
		GameObject effectPoolObj = Instantiate(Resources.Load("EffectManage")) as GameObject;
		effectPoolObj.transform.parent = gameObject.transform;
		
		//通过关卡序号创建一关的数据
		levelIndex = GameDate.bigLevelIndex;
		
		CurrentLevelType = LevelMapData.Instance.CreateLevelType(levelIndex);
		
		CreateLevelMapPos();
		//通过关卡序号创建一关的数据
		int[,] spriteLevelData = LevelMapData.Instance.CreateSpriteLevelMap(levelIndex);

		int[] leveType = LevelMapData.Instance.GetLevelVegetablesType(GameDate.bigLevelIndex);
		int heroType = (int)HeroManage.Instance.HeroType;
		int replaceType = heroType;
		// If the hero's type is in the level's type list, nothing changes; otherwise the last
		// listed type is replaced. For example, types {1, 2, 3} with hero 5 turn every 3 in the
		// layout into 5. An empty list leaves the layout unchanged.
		for(int i = 0; i < leveType.Length; i++)
		{
			if(heroType == leveType[i])
			   break;
			else if(i == leveType.Length - 1 && heroType != leveType[i])
				{
					replaceType = leveType[i];
					break;
				}
		}
		if(replaceType != heroType)
		{
			int[,] levelData = new int[8,7];
			
			for (int i = 0; i < rowNum; i++)
			{
				for (int j = 0; j < colNum; j++)
				{
					if(spriteLevelData[i,j] == replaceType)
						levelData[i, j] = heroType;
					else
						levelData[i, j] = spriteLevelData[i, j];
				}
			}
			spriteLevelData = levelData;
		}
		// Every layer gets the same origin, 8 by 7 size and cell size, and differs only in z.
		InitMapData(SpriteManage, spriteLevelData, 0);
		CreateLevelTopForVerts(spriteLevelData);

		InitMapData(boundLightManage, spriteLevelData, 20f);
		
		int[,] levelMudData = LevelMapData.Instance.CreateMudMap(levelIndex);
		InitMapData(mudManage, levelMudData, 10);

		InitMapData(BackImageManage, spriteLevelData, 20);

		InitMapData(GridsBGManage, spriteLevelData, 40);

		int[,] ropeData = LevelMapData.Instance.CreateRopeMap(levelIndex);
		InitMapData(ropeManage, ropeData, -1);

		InitMapData(boxManage, spriteLevelData, 15);

		InitMapData(stoneManage, spriteLevelData, 0);

		if(CurrentLevelType == LevelType.Night)
			InitMapData(nightManage, spriteLevelData, -10);

		int[,] levelBarrierData = CreateBarrierLevelData(spriteLevelData);
		InitMapData(barrierManage, levelBarrierData, 10);
	}

	private void CreateLevelMapPos()
	{
		for (int i = 0; i < rowNum; i++)
		{
			for (int j = 0; j < colNum; j++)
			{
				// Columns run right and rows run down from the anchor. With 85-unit cells, row 2,
				// column 3 sits at anchor x + 255 and anchor y + ScaleOffsetY - 170.
				levelMapPos[i, j] = new Vector3(posAnchor.position.x + j * gridWide, posAnchor.position.y + ScaleOffsetY - i * gridLongth, 0);
			}
		}
	}
	
	//get top of the level
	public int GetTopByLevel(int col)
	{
		return leveMapTop[col];
	}
	
	/// <summary>
	/// Rows are scanned bottom to top and each hit overwrites the last, so the topmost occupied row
	/// wins: a column filled at rows 5 and 2 records 2.
	/// </summary>
	private void CreateLevelTopForVerts(int[,] levelData)
	{
		for (int colIndex = 0; colIndex < colNum; colIndex++)
		{
			leveMapTop[colIndex] = -1;
			for (int rowIndex = rowNum - 1; rowIndex > -1; rowIndex--)
			{
				if (levelData[rowIndex, colIndex] > 0)
				{
					leveMapTop[colIndex] = rowIndex;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Keeps only codes strictly between 200 and 300, so 201 is kept and 300 becomes 0.
	/// </summary>
	private int[,] CreateBarrierLevelData(int[,] spriteLevelData)
	{
		int[,] levelData = new int[8,7];
		
		for (int i = 0; i < rowNum; i++)
		{
			for (int j = 0; j < colNum; j++)
			{
				if (spriteLevelData[i, j] > 200 && spriteLevelData[i, j] < 300)
				{
					levelData[i, j] = spriteLevelData[i, j];
				}
			}
		}
		return levelData;
	}
	
	//返回关卡上位置表
	public Vector3 GetMapPos(int row, int col)
	{
		// Out-of-range indices give Vector3.zero instead of throwing.
		if(row >= 0 && row < rowNum && col >= 0 && col < colNum)
		return levelMapPos[row, col];
		
		return Vector3.zero;
	}
	
	//返回位置上的行列
	public RowAnCol GetRowAnColByPos(Vector3 pos)
	{
		RowAnCol rowAnCol;
		rowAnCol.row = -1;
		rowAnCol.col = -1;
		for (int i = 0; i < rowNum; i++)
		{
			for (int j = 0; j < colNum; j++)
			{
				if (Mathf.Abs(pos.x - levelMapPos[i, j].x) < (gridWide * 0.5f) && Mathf.Abs(pos.y - levelMapPos[i, j].y) < (gridLongth * 0.5f))
				{
					rowAnCol.row = i;
					rowAnCol.col = j;
				}
			}
		}
		return rowAnCol;
	}
	
	//判断是否在数据分布的范围内
	public bool IsPosInLeveDatalGrid(Vector3 pos)
	{
		RowAnCol rowAnCol = GetRowAnColByPos(pos);
		if (rowAnCol.row == -1 || rowAnCol.col == -1)
		{
			return false;
		}
		
		// A cell whose data in SpriteManage.Instance is 0 counts as outside the board.
		if (SpriteManage.Instance.levelData[rowAnCol.row, rowAnCol.col] == 0)
		{
			return false;
		}
		
		return true;
	}


	private void InitMapData(gribMap map,int[,] levelData,float z)
	{
		
		map.SetLevelData(levelData);
		
		
		Vector3 initPos = new Vector3(posAnchor.position.x,posAnchor.position.y + ScaleOffsetY, posAnchor.position.z);
		map.SetInitPos(initPos);
		map.SetGridsNum(8, 7);
		map.SetGribSize(gridWide, gridLongth);
		map.SetGridZ(z);
		map.SetLevelIndex(levelIndex);
	}

}
