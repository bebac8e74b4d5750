/*
 * Builds and tracks stone obstacles on the level grid. CreateGrids instantiates a sprite for each
 * cell whose level code lies in 400 to 500 and stores it in stonesMap. RemoveStone counts hits on
 * a stone against its hp from StoneData, swapping its sprite per hit and deleting it on the last
 * one. DeleteStoneFromMap reports barrier targets, plays the stone's particle and overwrites the
 * cell code in SpriteManage. In night levels, LightToNight and BackToNight shift an active stone's
 * z relative to the night mask and back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class StoneManage : gribMap {

	/// <summary>
	/// Row-major grid matching levelData; a cell holds null where it has no stone.
	/// </summary>
	public GameObject[,] stonesMap;
    public bool isHaveStone = false;
    private Dictionary<GameObject, int> stoneHpMap = new Dictionary<GameObject, int>();
    /// <summary>
    /// The constructor stores this instance for the static Instance accessor.
    /// </summary>
    private StoneManage()
    {
        inst = this;
    }
    private static StoneManage inst;
    public static StoneManage Instance
    {
        get { return inst; }
    }

    #region 花石
    /// <summary>
    /// 创建石头
    /// </summary>
    public override void CreateGrids()
    {
        stonesMap = new GameObject[rowNum, colNum];
        for (int i = 0; i < rowNum; i++)
        {
            for (int j = 0; j < colNum; j++)
            {
                // Codes 400 through 500 inclusive mark stones, and the code also selects the
                // StoneData entry.
                if (levelData[i, j] >=400 && levelData[i, j]<=500)
                {
                    GameObject grib = Instantiate(GridPb) as GameObject;
                    grib.transform.parent = transform;
                    // Columns step right by gribWide and rows step down by gribLongth. For
                    // example, cell (2, 3) sits at initPos.x + 3·gribWide and initPos.y -
                    // 2·gribLongth.
                    grib.transform.localPosition = new Vector3(initPos.x + j * gribWide, initPos.y - i * gribLongth, initPos.z + gribZ);  
                    grib.name = "stone_"+i+j + StoneData.Instance.getStoneUnit(levelData[i,j]).styles[0] + "clearNum:" + StoneData.Instance.getStoneUnit(levelData[i,j]).hp;
                    grib.GetComponent<tk2dSprite>().SetSprite(StoneData.Instance.getStoneUnit(levelData[i,j]).styles[0]);
                    stonesMap[i, j] = grib;
                    isHaveStone = true;
                }
                else
                {
                    stonesMap[i, j] = null;
                }
            }
        }

        // The broken-stone effect is prepared once, and only if the level has at least one stone.
        if (isHaveStone)
        {
            EffectManage.Instance.CreateStoneBrokenEffect();
        }
    }
    #endregion

    /// <summary>
    /// 移除花石
    /// </summary>
    public bool RemoveStone(int row, int col,int dir = 0,bool bForceRemove = false,bool bBombEffect = false)
    {
        // Length is zero when rowNum or colNum is zero.
        if (stonesMap.Length == 0)
        {
            return false;
        }

        if (row >= 0 && row < rowNum && col >= 0 && col < colNum)
        {
            if (stonesMap[row, col]!=null && stonesMap[row, col].activeSelf)
            {
                int curRow = 0;
                int curCol = 0;
                // dir picks the neighbour passed to RopeManage: 1 is col+1, 2 is row+1, 3 is col-1
                // and 4 is row-1. Any other value, including the default 0, checks cell (0, 0).
                if (dir == 1)
                {
                    curRow = row;
                    curCol = col + 1;
                }
                else if (dir == 2)
                {
                    curRow = row + 1;
                    curCol = col;
                }
                else if (dir == 3)
                {
                    curRow = row;
                    curCol = col - 1;
                }
                else if (dir == 4)
                {
                    curRow = row - 1;
                    curCol = col;
                }
                // The stone takes a hit only when RopeManage reports a rope for that neighbour and
                // direction.
                if (RopeManage.Instance.isHaveRope(curRow, curCol, dir))
                {
                    if (levelData[row, col] >= 400 && levelData[row, col] <= 500)
                    {
                        int hp = StoneData.Instance.getStoneUnit(levelData[row, col]).hp;
                        // clearNum on singleStone holds the hits taken so far, and curValue
                        // mirrors its value after this hit.
                        int curValue = stonesMap[row, col].GetComponent<singleStone>().clearNum;
                        curValue++;
                        stonesMap[row, col].GetComponent<singleStone>().clearNum++;
                        // bForceRemove deletes the stone after recording the hit, whatever its hp.
                        if (bForceRemove)
                        {
                            DeleteStoneFromMap(row, col);
                            return true;
                        }

                        // With hp 3, the first hit shows styles[1], the second shows styles[2] and
                        // the third deletes the stone. Hits past hp change nothing. The method
                        // returns true only when the stone is deleted.
                        if (curValue < hp)
                            changeStoneImage(curValue, stonesMap[row, col], row, col);
                        else if (curValue == hp)
                        {
                            DeleteStoneFromMap(row, col);
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    private void changeStoneImage(int num,GameObject curStone,int row,int col)
    {
        
        string img=string.Empty;
        string particle = string.Empty;
        // A count of 1 maps to styles[1] and 2 maps to styles[2]; any other count falls back to
        // styles[0].
        switch (num)
        {
            case  1:
                img = StoneData.Instance.getStoneUnit(levelData[row,col]).styles[1];
                break;
            case 2:
                img = StoneData.Instance.getStoneUnit(levelData[row, col]).styles[2];
                break;
            default:
                img = StoneData.Instance.getStoneUnit(levelData[row, col]).styles[0];
                break;
        }
         particle = StoneData.Instance.getStoneUnit(levelData[row, col]).particle;
         // The particle prefab is loaded from the path in StoneData and placed at the stone's x
         // and y with z -10. DeleteStoneEffect destroys it after 2 seconds.
         GameObject ropesEffect = Instantiate(Resources.Load(particle)) as GameObject;
         ropesEffect.transform.parent = curStone.transform.parent;
         ropesEffect.transform.localPosition = new Vector3(curStone.transform.localPosition.x, curStone.transform.localPosition.y, -10);
         ropesEffect.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
         StartCoroutine(DeleteStoneEffect(ropesEffect));
         curStone.GetComponent<tk2dSprite>().SetSprite(img);
    }
    IEnumerator DeleteStoneEffect(GameObject ropesEffect)
    {
        yield return new WaitForSeconds(2f);
        Destroy(ropesEffect);
    }
    /// <summary>
    /// 移除花石
    /// </summary>
    public void RemoveStone(GameObject obj, bool isFast = false)
    {
        for (int i = 0; i < stonesMap.Length; i++)
        {
            // The cell is found from obj's world position through GridsManage. The stone there is
            // removed only if it is active and is the same instance as obj.
            int row = GridsManage.Instance.GetRowAnColByPos(obj.transform.position).row;
            int col = GridsManage.Instance.GetRowAnColByPos(obj.transform.position).col;
            if (stonesMap[row, col].activeSelf && (stonesMap[row, col].GetInstanceID() == obj.GetInstanceID()))
            {
                DeleteStoneFromMap(row, col, isFast);
                break;
            }
        }
    }

    /// <summary>
    /// 删除地图花石
    /// </summary>
    private void DeleteStoneFromMap(int row, int col, bool isFast = false)
    {
        int ID = levelData[row, col];

        // Breaking a stone counts one toward a barrier target with this level code, when the level
        // has one.
        if (TargetManage.Instance.CheckBarrierTarget(ID) != null)
        {
            TargetManage.Instance.RemoveBarrierTarget(ID, 1, GridsManage.Instance.GetMapPos(row, col));
        }

        // Both paths play the particle. The normal path hides the stone after 0.2 seconds, and the
        // fast path hides it at once.
        if (!isFast)
        {
            string particle = StoneData.Instance.getStoneUnit(levelData[row, col]).particle;
            GameObject ropesEffect = Instantiate(Resources.Load(particle)) as GameObject;
            ropesEffect.transform.parent = stonesMap[row, col].transform.parent;
            ropesEffect.transform.localPosition = new Vector3(stonesMap[row, col].transform.localPosition.x, stonesMap[row, col].transform.localPosition.y, -10);
            ropesEffect.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
            StartCoroutine(DeleteStoneEffect(ropesEffect));
            StartCoroutine(DeleteStone(stonesMap[row, col]));
        }
        else
        {
            string particle = StoneData.Instance.getStoneUnit(levelData[row, col]).particle;
            GameObject ropesEffect = Instantiate(Resources.Load(particle)) as GameObject;
            ropesEffect.transform.parent = stonesMap[row, col].transform.parent;
            ropesEffect.transform.localPosition = new Vector3(stonesMap[row, col].transform.localPosition.x, stonesMap[row, col].transform.localPosition.y, -10);
            ropesEffect.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
            StartCoroutine(DeleteStoneEffect(ropesEffect));
            stonesMap[row, col].SetActive(false);
        }
        // The new code is written to SpriteManage's levelData, not to this grid's. The night
        // checks below read SpriteManage's codes, so they stop matching this cell unless the hero
        // type value lies in 400 to 500.
        SpriteManage.Instance.levelData[row, col] = (int)HeroManage.Instance.HeroType;
    }
    IEnumerator DeleteStone(GameObject obj)
    {
        yield return new WaitForSeconds(0.2f);
        obj.SetActive(false);
    }

    public bool LightToNight(int row, int col)
    {
        // Refuses outside night levels and while the bomb, radar or hero tool is in use.
        if (GridsManage.Instance.CurrentLevelType!= LevelType.Night)
        {
            return false;
        }
        
        if (stonesMap.Length == 0)
        {
            return false;
        }
        if ((BombTool.Instance.IsUsing) || (RadarTool.Instance.IsUsing) || (HeroManage.Instance.isUsing))
        {
            return false;
        }

        // The codes are read from SpriteManage, so a stone cleared by DeleteStoneFromMap is
        // skipped.
        if (row >= 0 && row < rowNum && col >= 0 && col < colNum && SpriteManage.Instance.levelData[row, col] >= 400 &&
            SpriteManage.Instance.levelData[row, col] <= 500 &&  stonesMap[row, col] != null  &&  stonesMap[row, col].activeSelf)
        {
            var z = NightManage.Instance.BlackMaskOffsetZ();
            Transform trans = stonesMap[row, col].transform;
            // Sets z to 0.1 less than the offset returned by BlackMaskOffsetZ. The method returns
            // true only when a stone was moved.
            trans.localPosition = new Vector3(trans.localPosition.x, trans.localPosition.y, z - 0.1f);
            return true;
        }

        return false;
    }

    public bool BackToNight(int row, int col)
    {
        if (stonesMap.Length == 0)
        {
            return false;
        }
        if ((BombTool.Instance.IsUsing) || (RadarTool.Instance.IsUsing) || (HeroManage.Instance.isUsing))
        {
            return false;
        }

        // Uses the same checks as LightToNight, with the level-type test folded into the
        // condition. Setting z back to 0 undoes the shift.
        if (GridsManage.Instance.CurrentLevelType == LevelType.Night && row >= 0 && row < rowNum && col >= 0 && col < colNum && SpriteManage.Instance.levelData[row, col] >= 400 &&
            SpriteManage.Instance.levelData[row, col] <= 500 && stonesMap[row, col] != null && stonesMap[row, col].activeSelf)
        {
            Transform trans = stonesMap[row, col].transform;
            trans.localPosition = new Vector3(trans.localPosition.x, trans.localPosition.y, 0f);
            return true;
        }

        return false;
    }
}
