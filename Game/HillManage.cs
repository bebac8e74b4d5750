/*
 * Manages the gas hills of a level and the stones that can cover their gas. InitData runs once per
 * level: it tags the level's gas cells in levelData, places one hill at each tagged cell, sets up
 * the stone pool and the effects, and only then sets isHave. After that, each CreateGas call
 * advances a counter, and on the level's configured interval each hill pushes gas onto a different
 * random live sprite. PlayStone and StopStone activate and deactivate pooled stones by position,
 * and StopStone also writes the sprite's type back into the board data.
 */
#region using
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#endregion

/// <summary>
/// Hill manage.
/// </summary>
#region Class

public class HillManage : MonoBehaviour

#endregion
{
    #region Variables

    #region Static variables

    // Reference to the single instance of this class
	private static HillManage inst;

	#endregion

	/// <summary>
	/// Set in the inspector as the stone template. CreateStone replaces it with its own first
	/// instance, so later clones in PlayStone copy that instance.
	/// </summary>
	public GameObject gasStone;

	#region Private variables

	/// <summary>
	/// One entry per matched gas position, in the row-major order in which CreateHill scanned the
	/// grid.
	/// </summary>
	List<GameObject> hillList = new List<GameObject>();

	/// <summary>
	/// Rebuilt on every gas round; it holds the Normal-state sprites that can still receive gas
	/// this round.
	/// </summary>
	List<GameObject> VBList = new List<GameObject>();

	/// <summary>
	/// Pool of stone objects. A stone is in use while it is active, and NumStone counts the active
	/// ones.
	/// </summary>
	List<GameObject> stoneList = new List<GameObject>();

	// Flag that says whether or not we have already been created
	bool isHave;
	
	// number of the stone spot
	int numStone;
	
	// count of the line
	int lineNum;

	#endregion

	public GameObject theLastHillAttachObj;

    #endregion

	#region Constructors

    // Private constructor to prevent instances except for the single static
	// instance
	HillManage () {
		inst = this;
	}
	
	#endregion

	#region Properties

    // Public access to the single static instance of the class.  If the instance does
	// not already exist creare it, then return the instance.
	public static HillManage Instance {
		get {	
			return inst;
		}
	}

	#endregion

	#region Functions

    // 地表危机的初始化。
	public void InitData (int levelIndex, int[,] levelData) {
		// Returns early, leaving isHave false, when the level has no gas positions, so CreateGas
		// stays a no-op. The tagging step must come before CreateHill, because CreateHill places
		// hills only on cells already tagged 121.
		int index = 0;
		index = LevelMapData.Instance.CreateGasPos(levelIndex).Length;

        if (index <= 0) {
            return;
        }

		//----在levelData数据中设置hill和stone的位置
		SetGasHillPosLevelDataTag(levelIndex, levelData);
		
        // 创建hill
		CreateHill(levelIndex, levelData);
		
        // 创建stone
		CreateStone();
		
		// 创建hill的gasEffect
		CreateHillEffect();
		
		// Set last, so CreateGas starts counting only after the hills, the stone and the effects
		// exist.
		isHave = true;
	}

    // 创建石头（就是在气体上放的石头）
	void CreateStone () {
		// The field now refers to the spawned, inactive stone, which becomes the first pool entry.
		gasStone = Instantiate(gasStone) as GameObject;
		gasStone.transform.parent = this.transform;
		gasStone.SetActive(false);
		this.stoneList.Add(gasStone);
	}
	
	// 设置左面数据每个位置
	void SetGasHillPosLevelDataTag(int levelIndex, int[,] levelData){
		
        // 取得位置列表
        Vector2[] arrpos = LevelMapData.Instance.CreateGasPos(levelIndex);
		// Positions are matched in row-major scan order, so arrpos must be sorted by x, then y.
		// For example, {(1,2),(3,0)} tags both cells. With {(3,0),(1,2)}, cell (1,2) is passed
		// while the index still points at (3,0), so only (3,0) is tagged.
		int posIndex = 0;

		for (int i = 0; i < levelData.GetLongLength(0); i++) {
			for (int j = 0; j < levelData.GetLongLength(1); j++) {
				if (levelData[i,j] == 100 && posIndex < arrpos.Length && (int)arrpos[posIndex].x == i && (int)arrpos[posIndex].y == j) {
					// Only cells holding 100 at a listed position get tag 121. CreateHill looks
					// for this tag.
					levelData[i,j] = 121;
					posIndex++;
				}	
			}
		}
	}
	
	// create hill
	void CreateHill (int levelIndex, int[,] levelData) {
		Vector2[] arrpos = LevelMapData.Instance.CreateGasPos(levelIndex);

        // The loaded prefab instance serves as the first hill, and every later hill is a clone of
        // it.
        GameObject hillObj = Instantiate(Resources.Load("hill")) as GameObject;
        int posIndex = 0;

        for (int i = 0; i < levelData.GetLongLength(0); i++) {
            for (int j = 0; j < levelData.GetLongLength(1); j++) {
                
                // 如果就是这个位置
                if (levelData[i,j] == 121
                    && posIndex < arrpos.Length
                    && (int)arrpos[posIndex].x == i
                    && (int)arrpos[posIndex].y == j) {
                    
                    GameObject tempObj = null;
                    
                    //----设置位置
                    if (posIndex == 0) {
                        tempObj = hillObj;
                    }
                    else {
                        tempObj = Instantiate(hillObj) as GameObject;
                    }
                    
                    tempObj.transform.parent = this.transform;
                    tempObj.transform.localPosition = GridsManage.Instance.GetMapPos(i, j);
					// The name joins row and column with no separator, for example cell (3,5)
					// gives "hill_35".
					tempObj.name = "hill_"+i.ToString()+j.ToString();
                    
                    // 先存储需要的数据
                    this.hillList.Add(tempObj);
                    // Advancing the index moves the match on to the next listed position, the same
                    // way the tagging pass does.
                    posIndex++;
                }
            }
        }
	}
	
	// create hill's gasEffect
	void CreateHillEffect () {
		EffectManage.Instance.CreateGasEffect();
		EffectManage.Instance.CreateGasStoneBreakEffect();
	}

    // 已经放了石头的地表气体的位置数量
	int NumStone () {
		// Counts active pooled stones and also caches the result in numStone.
		this.numStone = 0;
		
		for (int i = 0; i < this.stoneList.Count; i++) {
			if (this.stoneList[i].activeSelf) {
				this.numStone ++;
			}
		}
		
		return this.numStone;
	}
	
	// 此位置有没有hill
	public GameObject HasHill (Vector2 pos) {
		for (int i = 0; i < this.hillList.Count; i++) {
			if (this.hillList[i] != null && this.hillList[i].activeSelf) {
				// Only x and y of the local position are compared. Unity's Vector2 == allows tiny
				// float differences, so pos must be in the same local map space as GetMapPos.
				// Inactive or destroyed hills are skipped.
				Vector2 tempVec = new Vector2(this.hillList[i].transform.localPosition.x, this.hillList[i].transform.localPosition.y);
				if (tempVec == pos) {
					return this.hillList[i];
				}
			}
		}
		return null;
	}
	
	// create gas by square
	public bool CreateGas () {
		bool blnGas = false;
		
		// Before InitData finishes, this returns false without advancing the counter.
		if (this.isHave) {
            // 次数加一
            this.lineNum++;


            // Gas fires once per interval. For example, with an interval of 3, calls 1 and 2 only
            // count, and call 3 resets the counter to 0 and tries to spawn gas.
            if (this.lineNum == LevelMapData.Instance.LineNumForPlayGas(GridsManage.Instance.levelIndex)) {
				this.lineNum = 0;
				
				// Once the number of active stones reaches the level's stop threshold, this round
				// is skipped, though the counter has already been reset.
				int numStone = NumStone();
                
                // EXP: need stone num, or to not creat gas.
                if (numStone >= LevelMapData.Instance.StopCreateGasByStoneNum(GridsManage.Instance.levelIndex)) {
                    Debug.LogWarning("no gas create! NumStone " + NumStone());
                    return blnGas;
                }

                // 从开始认识的盘子开始
                // 清除需要的下蛋数据（在气体旁边的square的数据）
				VBList.Clear();
				// Collects sprites that exist, have a positive world x and are in the Normal
				// state. Only these can receive gas.
				for (int i = 0; i < SpriteManage.Instance.rowNum; i++) { 
					for (int j = 0; j < SpriteManage.Instance.colNum; j++) {
                        // 取得盘上的一个点的数据
						GameObject sprite = SpriteManage.Instance.appearBuffer.IsHave(i, j);
                        // 如果是有sprite（有颜色的小方块）
						if (sprite != null) {
                            // 如果颜色小方块的位置的坐标是有效值
							if (sprite.transform.position.x > 0) {

                                // 如果其小方块是活着的
                                 if (sprite.GetComponent<VTSprite>().CurrentState == VTSprite.VTState.Normal)
                                {
                                    // 先添加到下蛋数据
                                    VBList.Add(sprite);
                                }
                                
                               
							}
						}
					}
				}

                testNum++;
                
				// With no eligible sprite, no hill pushes gas and the method returns false.
				if (VBList.Count == 0) {
					Debug.LogWarning("VBList is 0 ");
					return blnGas;
				}

                // 生成地表危机的hill数目循环
				for (int i = 0; i < hillList.Count; i++) {
					// 取得 square的随机值， VBList是随机的数据， 
                    int index1 = Random.Range(0, VBList.Count);
                    // 如果到了最后一个hill
                    if (i == this.hillList.Count - 1)
                    {
                        // Set only while the final hill is handled and cleared for every other
                        // hill. If the loop breaks early, the field ends as null.
                        theLastHillAttachObj = VBList[index1];
                    }
                    else
                    {
                        theLastHillAttachObj = null;
                    }
                    
                    // 下蛋
					hillList[i].GetComponent<Hill>().PushGas(VBList[index1]);
                    
                    // 如果随机的这个数据存过了，随便移除（不关心，移除了就不在取到了）
					VBList.Remove(VBList[index1]);

                    // 一定会取到
					blnGas = true;
					
                    // 如果对象没有了，也跳出，其实这边会循环的，但是不会取到
					if (VBList.Count == 0) {
						// Each chosen sprite is removed from VBList, so no two hills target the
						// same sprite. Once VBList is empty, the remaining hills get nothing this
						// round.
						break;
					}
				}
			}
		}
		// True if at least one hill pushed gas this call.
		return blnGas;
	} 
	
	// play stone
	public IEnumerator PlayStone (GameObject spriteObj) {
		// The position is captured, with z forced to -5, before the one-second wait, so the stone
		// lands where the sprite was when the coroutine started.
		Vector3 pos = spriteObj.transform.GetPositionBySetZ(-5);
		
		yield return new WaitForSeconds(1.0f);
		
		// new function to get one. exp
		GameObject stoneObj = null;
		
		// Reuses the first inactive stone in the pool before creating a new one.
		for (int i = 0; i < stoneList.Count; i++) {
			if (!stoneList[i].activeSelf) {
				stoneObj = stoneList[i];
				break;
			}
		}
		
		// The pool grows by one clone when every stone is in use.
		if (stoneObj == null) {
			stoneObj = Instantiate(gasStone) as GameObject;
			stoneObj.transform.parent = transform;
			stoneList.Add(stoneObj);
		}
		
		stoneObj.SetActive(true);
		stoneObj.transform.localPosition = pos;
		stoneObj.transform.GetComponent<tk2dSprite>().FadeIn(0.5f);
		
		SoundManage.Instance.PlaySound("U_Gasfrezz");
		
		TeachManage.Instance.CheckAndPlayTeach("barrierShow_gasStone");
	}

	// stop the stone
	public void StopStone (GameObject spriteObj) {
		Vector3 pos = spriteObj.transform.GetPositionBySetZ(-5);

		for (int count = 0; count < stoneList.Count; count ++) {
			// Matches the first stone within one unit of the sprite on both x and y, and only that
			// stone is handled.
			if (Mathf.Abs(stoneList[count].transform.localPosition.x - pos.x) < 1) {
				if (Mathf.Abs(stoneList[count].transform.localPosition.y - pos.y) < 1) {
					stoneList[count].SetActive(false);

					var rc = GridsManage.Instance.GetRowAnColByPos(pos);
					
					// Overwrites that board cell with the sprite's type value, replacing the tag
					// it held.
					SpriteManage.Instance.levelData[rc.row , rc.col] = (int)spriteObj.GetComponent<VTSprite>().Type;
					
					EffectManage.Instance.PlayGasStoneBreakEffect(stoneList[count].transform.position);
					
					SoundManage.Instance.PlaySound("U_Gasclear1");
					
					break;
				}
			}
		}
	}

	int testNum;

    #endregion
}
