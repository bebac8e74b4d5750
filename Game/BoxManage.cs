/*
 * Places treasure boxes on mud cells and opens those lying next to a touched chain. CreateBox
 * first calls Create, which makes one hidden box per Box entry for levelIndex. It then puts each
 * box on a different random mud cell. OpenBoxesList handles chains of three or more touches: it
 * checks the four neighbours of every touched cell through RemoveBox, RemoveSeal and Check, which
 * find a box by exact local x and y against GridsManage.GetMapPos. The night-level helpers shift a
 * visible box's z and back again, and pooled hit items come from the "BoxItem" SpawnPool.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using PathologicalGames;

/// <summary>
/// Plain row and column pair used to list candidate mud cells.
/// </summary>
public class IndexMap
{
	public int row;
	public int col;
	
	public IndexMap(int row,int col)
	{
		this.row=row;
		this.col=col;
	}
}

public class BoxManage : gribMap {
	
	// 宝箱宝高
	public MudManage mudManage;
	
	/// <summary>
	/// Set in the constructor, so Instance returns the most recently constructed BoxManage and is
	/// null before any exists.
	/// </summary>
	private static BoxManage inst;
	// 宝箱列表
	private List<GameObject> boxList=new List<GameObject>();
	
	// 泥巴索引列表 与宝箱数量一样
	private List<IndexMap> mudList=new List<IndexMap>();
	
	// 宝箱临时暂存列表 如果玩家没有选中宝箱打开 要重现把宝箱呈现出来
	private List<GameObject> boxTemSaveList=new List<GameObject>();
	
	/// <summary>
	/// Cells, stored as (row, col), already recorded as opened during the current OpenBoxesList
	/// call.
	/// </summary>
	private List<Vector2> removeBoxList=new List<Vector2>();
	
	private PathologicalGames.SpawnPool spawnPool;
	
	// 当前关卡 是否有宝箱
	private bool isHaveBox=false;
	
	private BoxManage()
	{
		inst = this;
	}
	public static BoxManage Instance
	{
		get{
			return inst;
		}
	}
	
	void Start()
	{
		// The "BoxItem" pool must exist by Start; CreateBoxItem and DestroyBoxItem use it, and
		// OnDestroy despawns everything it issued.
		spawnPool = PoolManager.Pools["BoxItem"];
	}
	
	void OnDestroy()
	{
		spawnPool.DespawnAll();
	}
	
	// 1.创建宝箱 数量由对应的关卡配表决定
	private void Create()
	{
	    Box[] boxArr = LevelMapData.Instance.CreateBoxMap(levelIndex);
		
		if(boxArr.Length > 0)
		{
			// 宝箱专属特效 在宝箱出现之前mapIndex 减一
			// 同时还会设置宝箱出现时的位置  x y  
			EffectManage.Instance.CreateBoxEffect();
		}
		
		for(int i = 0; i < boxArr.Length; i++)
		{
			// Each box starts inactive, so Check cannot find it until DisplayBox activates it.
			GameObject temBox = GameObject.Instantiate(GridPb) as GameObject;
			temBox.transform.parent = this.transform;
			temBox.GetComponent<TreasureBox>().boxData = boxArr[i];
			temBox.GetComponent<TreasureBox>().SetData();
			temBox.SetActive(false);
			boxList.Add(temBox);
		}
	}
	
	// 生成宝箱击打时的物品
	public GameObject CreateBoxItem()
	{
		// The caller hands the item back through DestroyBoxItem, which reparents it under this
		// manager before despawning.
		Transform inst = spawnPool.Spawn("yangfen");
		
		return inst.gameObject;
	}
	
	public void DestroyBoxItem(Transform inst)
	{
		inst.parent = this.transform;
		spawnPool.Despawn(inst);
	}
	
	public bool HasBox()
	{
		// True while boxList is nonempty; boxes leave it only through DeleteBoxFromList.
		if(boxList.Count > 0)
		{
			return true;
		}
		return false;
	}
	
	// 2.根据泥巴数量 将宝箱一个个放到泥巴上
	public void CreateBox()
	{
		// 创建宝箱列表
		Create();
		
		// 2.1 泥巴范围校验列表 剔除不符合要求的选项
		for(int i = 0; i < rowNum; i++)
		{
		   // Mud levelData is indexed with this manager's rowNum and colNum, so both grids must
		   // have the same size.
		   for(int j = 0; j < colNum; j++)
		   {
		   	 // 符合要求的就加入索引列表
		   	 if(mudManage.levelData[i, j] > 0)
		   	 {
		   	 	// 宝箱要放1层泥巴上
		   		mudList.Add(new IndexMap(i, j));    
		   	 }
		   }
		}
		
		// 当mudList.Count = 0时 不符合要求 当前关卡无宝箱 那么后面的设定就毫无意义 
		// 甚至会导致宝箱在地图以外出现 例如 mudList有1个 而宝箱有2个
		// 因此当mudList.Count = 0时 直接销毁宝箱脚本或那物体更合适
		if(mudList.Count == 0)
		{
			// With isHaveBox false, OpenBoxesList does nothing, and the created boxes keep their
			// instantiated position.
			Debug.LogWarning("mudList.Count == 0");
			isHaveBox = false;
			return;
		}
		
		// 2.2 将宝箱位置放到泥巴上
		for(int k = 0; k < boxList.Count; k++)
		{
			// Picking at random and then removing the cell means no two boxes share a mud cell.
			// With 3 boxes and 2 mud cells, boxes 0 and 1 are placed, the list empties and the
			// loop breaks, leaving box 2 where it was.
			int index = Random.Range(0, mudList.Count);
			IndexMap curIndex = mudList[index];
			
			Vector3 curPosForMud = mudManage.mudMap[curIndex.row, curIndex.col].transform.localPosition;
			
			// Only x and y are copied. Check later compares them exactly with
			// GridsManage.GetMapPos, so the mud tiles must sit at those same coordinates.
			boxList[k].transform.localPosition = new Vector3(curPosForMud.x, curPosForMud.y, gribZ);
			// 移除已经存在的宝箱
			mudList.Remove(mudList[index]);
			
			if(mudList.Count == 0)
			{
				break;
			}
		}
		
		isHaveBox = true;
	}
	
	// 宝箱的开启遵循的 原则是4邻边 先开邻边宝箱 再开嵌入宝箱
	// return true 邻边和嵌入都开启  
	// return false 未开启
	public bool RemoveBox(int row, int col)
	{
		// Holds the result of the latest RemoveSeal call in the loop. A skipped side leaves it
		// unchanged, so that side is still added to removeBoxList when the value is true.
		bool isOpenBox = false;
		int tempSideR = 0;
		int tempSideL = 0;
		
		// 开启4邻边宝箱
		for(int i = 0; i < 4; i++)
		{
		   switch(i)
		   {
			   // 上
			   case 0:
			   		tempSideR = row - 1;
			   	   	tempSideL = col;
			   		break;
			   // 下
			   case 1:
			   		tempSideR = row + 1;
			   		tempSideL = col;
			   		break;
			   // 右
			   case 2:
			   		tempSideR = row;
			   		tempSideL = col + 1;
			   		break;
			   // 左
			   case 3:
			   		tempSideR = row;
			   		tempSideL = col - 1;
			   		break;
		   }
		   
		   // 校验行列式是否越界
		   if(SpriteManage.Instance.IsInRowAndCol(tempSideR, tempSideL))
		   {
		   	   // The Vector2 (row, col) acts as a key; a neighbour is skipped only after it has
		   	   // been recorded as opened.
		   	   if(!removeBoxList.Contains(new Vector2(tempSideR, tempSideL)))
		   	   {
		   	   	// 查看是否为宝箱
		   	   	isOpenBox = RemoveSeal(GridsManage.Instance.GetMapPos(tempSideR, tempSideL), tempSideR, tempSideL); 
		   	   }
		   }
		   if(isOpenBox)
		   {
		   		removeBoxList.Add(new Vector2(tempSideR, tempSideL));
		   }
		   
		}
			
		return isOpenBox;
	}
	
	public void OpenBoxesList(List<GameObject> touchList)
	{
		// 先将宝箱暂存列表置空
		boxTemSaveList.Clear();
		// Both lists are reset for each chain, so opened-neighbour tracking never carries over
		// between touches.
		removeBoxList.Clear();
		
		if(isHaveBox)
		{
			// 玩家触碰点小于3时 表明并不是要消除图块 
			// 同时也不会触发宝箱开启
			if(touchList.Count >= 3)
			{
				// 存储宝箱的临时副本
				for(int i = 0; i < boxList.Count; i++)
				{
					boxTemSaveList.Add(boxList[i]);
				}
				
				if(boxTemSaveList.Count == 0)
				{
					return;
				}
				
				for(int i = 0; i < touchList.Count; i++)
				{
					// Every touched object must carry a VTSprite; its Row and Col locate the cell
					// whose four neighbours are checked.
					VTSprite script = touchList[i].GetComponent<VTSprite>();
					// 移除宝箱
					RemoveBox(script.Row, script.Col);
				}
			}
		}
	}
	
	
	// 校验该点是否有宝箱
	public bool RemoveSeal(Vector2 pos, int row, int col ,bool isSkill = false, bool bForceRemove = false)
	{
		bool isOpen=false;
		// Check finds only active boxes. With no box at pos this returns false; otherwise
		// TreasureBox.RemoveSeal decides, with isSkill and bForceRemove passed through.
		GameObject temp=Check(pos);
		// 如果存在宝箱
		if(temp!=null)
		{
			if(temp.activeSelf)
			{
			  isOpen=temp.GetComponent<TreasureBox>().RemoveSeal(row,col,isSkill,bForceRemove);
			}
			
		}
		
		return isOpen;
	}
	
	public void DisplayBox(int row, int col)
	{
		Vector3 pos=GridsManage.Instance.GetMapPos(row,col);
		// Check2 also finds inactive boxes, which is what lets this reveal a hidden box; its z is
		// reset to 0 and the cell's levelData is set to 111.
		GameObject temp= Instance.Check2(new Vector2(pos.x,pos.y));
		if(temp!=null)
		{
			temp.SetActive(true);
			temp.transform.localPosition=new Vector3(temp.transform.localPosition.x,temp.transform.localPosition.y,0);
			
			// 方块不再显示黑色
			SpriteManage.Instance.levelData[row, col] = 111;
			
		}
	}
	
	/// <summary>
	/// Unlike Check, ignores activeSelf. Matching uses exact equality of local x and y.
	/// </summary>
	public GameObject Check2(Vector2 pos)
	{
		for(int i=0;i<boxList.Count;i++)
		{
		  	 if(boxList[i]!=null)
			  {
				Vector2 tempPos=new Vector2(boxList[i].transform.localPosition.x,boxList[i].transform.localPosition.y);
				
				if(tempPos==pos)
				{
					return boxList[i];
				}
			  }
		}
		
		// 代表当前位置上不存在宝箱
		return null;
	}
	public GameObject Check(Vector2 pos)
	{
		for(int i=0;i<boxList.Count;i++)
		{
		  	 if(boxList[i]!=null&&boxList[i].activeSelf)
			  {
				Vector2 tempPos=new Vector2(boxList[i].transform.localPosition.x,boxList[i].transform.localPosition.y);
				
				if(tempPos==pos)
				{
					return boxList[i];
				}
			  }
		}
		
		// 代表当前位置上不存在宝箱
		return null;
	}
	
	public void DeleteBoxFromList(int boxId)
	{
		for(int i=0;i<boxList.Count;i++)
		{
		  	// Matches by GetInstanceID and removes only the first match, after resetting its z to
		  	// 0. An id not in the list changes nothing.
		  	if(boxList[i].GetInstanceID()==boxId)
			{
				Transform tempTra = boxList[i].transform;
				
				tempTra.localPosition=new Vector3(tempTra.localPosition.x,tempTra.localPosition.y,0);
				
				boxList.RemoveAt(i);
				
				break;
			}
		}
	}
	
	public bool LightToNight(int row,int col)
	{
		// Works only on Night levels, and not while the radar tool or hero is in use. It moves a
		// visible box to 0.1 below NightManage's mask z and returns true; otherwise it returns
		// false.
		if(GridsManage.Instance.CurrentLevelType != LevelType.Night)
		{
			return false;
		}
		if(RadarTool.Instance.IsUsing || HeroManage.Instance.isUsing)
		{
			return false;
		}
		
		Vector2 pos=(Vector2)GridsManage.Instance.GetMapPos(row,col);
		GameObject temp= Check(pos);
		if(temp!=null&&temp.activeSelf)
		{
			Transform tempTra = temp.transform;
			tempTra.localPosition=new Vector3(tempTra.localPosition.x,tempTra.localPosition.y,NightManage.Instance.BlackMaskOffsetZ()-0.1f);
			
			return true;
		}
		
		return false;
	}
	
	public bool BackToNight(int row,int col)
	{
		if(GridsManage.Instance.CurrentLevelType != LevelType.Night)
		{
			return false;
		}
		// Also blocked while the bomb tool is in use, which LightToNight does not check. Resets
		// the box z to 0.
		if(BombTool.Instance.IsUsing || RadarTool.Instance.IsUsing
            || HeroManage.Instance.isUsing)
		{
			return false;
		}
		
		Vector2 pos=(Vector2)GridsManage.Instance.GetMapPos(row,col);
        GameObject temp = null;
		temp= Check(pos);
		if(temp!=null&&temp.activeSelf)
		{
			Transform tempTra = temp.transform;
			tempTra.localPosition=new Vector3(tempTra.localPosition.x,tempTra.localPosition.y,0);	
		
			return true;
		}
		
		return false;
	}
}
