/*
 * Builds the rope sprites for a level grid and answers questions about which cell edges are
 * blocked by ropes. CreateGrids must run first: it sets the static Instance and fills RopesMap
 * from levelData, with one sprite per side listed in that cell's RopeUnit. The query methods read
 * the same levelData and look at an edge from both of the cells that share it. RemoveRope counts
 * hits on a rope and either swaps its sprite or deletes it. Deleting clears both levelData and
 * RopesMap, so later queries stop seeing the rope.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// rowNum, colNum, levelData, GridPb, initPos, gribWide, gribLongth and gribZ are not declared here
/// and come from gribMap.
/// </summary>
public class RopeManage : gribMap
{
    /// <summary>
    /// Set only in CreateGrids, so Instance returns null until the grid has been created.
    /// </summary>
    private static RopeManage inst;
    /// <summary>
    /// Holds one GameObject per cell, indexed [row, col], or null where the cell has no rope or the
    /// rope has been deleted.
    /// </summary>
    public GameObject[,] RopesMap;
    private static int needClearNum = 3;
    public static RopeManage Instance
    {
        get { return RopeManage.inst; }
    }
    /// <summary>
    /// Walks every cell in row-major order. A nonzero levelData value is a rope type that RopeData
    /// resolves to a RopeUnit, and each direction in that unit's dir array gets its own sprite.
    /// </summary>
    public override void CreateGrids()
    {
        RopeManage.inst = this;
        RopesMap = new GameObject[rowNum, colNum];
        for (int i = 0; i < rowNum; i++)
        {
            for (int j = 0; j < colNum; j++)
            {
                int temRopeType = levelData[i, j];
                if (temRopeType != 0)
                {
                    int Len = RopeData.Instance.getRopeUnit(temRopeType).dir.Length;
                    int[] temDir = new int[Len];
                    for (int k = 0; k < Len; k++)
                    {
                        temDir[k] = (int)RopeData.Instance.getRopeUnit(levelData[i, j]).dir[k];

                        // One sprite per direction, so a unit with two directions puts two sprites
                        // under this transform for the same cell.
                        GameObject tempRopes = Instantiate(GridPb) as GameObject;
                        tempRopes.transform.parent = transform;

                        tempRopes.GetComponent<tk2dSprite>().SetSprite(RopeData.Instance.getRopeUnit(temRopeType).styles[0]);
                        // Each sprite sits half a cell toward its side, and Left/Right are turned
                        // -90° so they lie along a vertical edge. With initPos.x = 0, gribWide = 1
                        // and j = 2, the cell centre is at x = 2, so Left lands at 1.5 and Right
                        // at 2.5. Top and Down also use gribWide for the vertical half-offset.
                        switch (temDir[k])
                        {
                            case (int)RopeDir.Left:
                                tempRopes.transform.localRotation = Quaternion.Euler(0, 0, -90f);
                                tempRopes.transform.localPosition = new Vector3(initPos.x + j * gribWide - gribWide * 0.5f, initPos.y - i * gribLongth, initPos.z + gribZ);
                                break;
                            case (int)RopeDir.Top:
                                tempRopes.transform.localPosition = new Vector3(initPos.x + j * gribWide, initPos.y - i * gribLongth + gribWide * 0.5f, initPos.z + gribZ);
                                break;
                            case (int)RopeDir.Right:
                                tempRopes.transform.localRotation = Quaternion.Euler(0, 0, -90f);
                                tempRopes.transform.localPosition = new Vector3(initPos.x + j * gribWide + gribWide * 0.5f, initPos.y - i * gribLongth, initPos.z + gribZ);
                                break;
                            case (int)RopeDir.Down:
                                tempRopes.transform.localPosition = new Vector3(initPos.x + j * gribWide, initPos.y - i * gribLongth - gribWide * 0.5f, initPos.z + gribZ);
                                break;
                        }
                        // All sprites of one cell share this name, and changeRopesImage and
                        // DeleteRopesFromMap find every side of a rope by matching it.
                        tempRopes.name = "rope_" + i.ToString() + j.ToString();
                        // Written once per direction, so the map keeps only the last sprite made
                        // for the cell; the other sides are reached through the shared name.
                        RopesMap[i, j] = tempRopes;
                    }
                }
                else
                {
                    RopesMap[i, j] = null;
                }
            }
        }

    }
    /// <summary>
    /// Copies the RopeUnit's directions for the cell into a new int array, in the unit's own order.
    /// </summary>
    int[] GetDir(int row, int col)
    {
        int Len = RopeData.Instance.getRopeUnit(levelData[row, col]).dir.Length;
        int[] temDir = new int[Len];
        for (int k = 0; k < Len; k++)
        {
            temDir[k] = (int)RopeData.Instance.getRopeUnit(levelData[row, col]).dir[k];
        }

        return temDir;
    }
    /// <summary>
    /// current is last是否连接
    /// </summary>
    public bool IsConect(int nowRow, int nowCol, int lastRow, int lastCol)
    {
        // A move from the last cell to an adjacent now cell is blocked by the rope edge between
        // them, seen from either cell through the IsXRope helpers. For example, now (2,3) and last
        // (3,4) is the up-left case.
        if (nowRow == lastRow && nowCol < lastCol)//(左)
        {
            if (IsLeftRope(lastRow, lastCol))
            {
                return false;
            }
        }
        // A diagonal move passes a shared corner touched by four edges. It is refused only when a
        // pair of those edges separates the two cells: both sides of the last cell, a straight
        // wall through the corner, or both sides of the now cell. The two L-shapes that enclose
        // the other diagonal cells do not block.
        if (nowRow < lastRow && nowCol < lastCol)//(左上)
        {
            if (IsTopRope(lastRow, lastCol) && IsLeftRope(lastRow, lastCol))
            {
                return false;
            }
            if (IsTopRope(lastRow, lastCol) && IsDownRope(nowRow, nowCol))
            {
                return false;
            }
            if (IsLeftRope(lastRow, lastCol) && IsRightRope(nowRow, nowCol))
            {
                return false;
            }
            if (IsDownRope(nowRow, nowCol) && IsRightRope(nowRow, nowCol))
            {
                return false;
            }
        }
        if (nowRow < lastRow && lastCol == nowCol)//(上)
        {
            if (IsTopRope(lastRow, lastCol))
            {
                return false;
            }
        }
        if (nowRow < lastRow && nowCol > lastCol)//(右上)
        {
            if (IsRightRope(lastRow, lastCol) && IsTopRope(lastRow, lastCol))
            {
                return false;
            }
            if (IsRightRope(lastRow, lastCol) && IsLeftRope(nowRow, nowCol))
            {
                return false;
            }
            if (IsTopRope(lastRow, lastCol) && IsDownRope(nowRow, nowCol))
            {
                return false;
            }
            if (IsLeftRope(nowRow, nowCol) && IsDownRope(nowRow, nowCol))
            {
                return false;
            }
        }
        if (nowRow == lastRow && nowCol > lastCol)//右
        {
            if (IsRightRope(lastRow, lastCol))
            {
                return false;
            }
        }

        if (nowRow > lastRow && nowCol > lastCol)//右下
        {
            if (IsRightRope(lastRow, lastCol) && IsDownRope(lastRow, lastCol))
            {
                return false;
            }
            if (IsRightRope(lastRow, lastCol) && IsLeftRope(nowRow, nowCol))
            {
                return false;
            }
            if (IsDownRope(lastRow, lastCol) && IsTopRope(nowRow, nowCol))
            {
                return false;
            }
            if (IsLeftRope(nowRow, nowCol) && IsTopRope(nowRow, nowCol))
            {
                return false;
            }
        }
        if (nowRow > lastRow && nowCol == lastCol)//下
        {
            if (IsDownRope(lastRow, lastCol))
            {
                return false;
            }
        }
        if (nowRow > lastRow && nowCol < lastCol)//左下
        {
            if (IsDownRope(lastRow, lastCol) && IsLeftRope(lastRow, lastCol))
            {
                return false;
            }
            if (IsDownRope(lastRow, lastCol) && IsTopRope(nowRow, nowCol))
            {
                return false;
            }
            if (IsLeftRope(lastRow, lastCol) && IsRightRope(nowRow, nowCol))
            {
                return false;
            }
            if (IsTopRope(nowRow, nowCol) && IsRightRope(nowRow, nowCol))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// True when the cell's RopeUnit lists targetDir and the cell still holds a rope. GetDir is
    /// still called before the levelData check.
    /// </summary>
    bool isTargetDir(int row, int col, int targetDir)
    {
        int Len = GetDir(row, col).Length;
        int[] temDir = GetDir(row, col);
        for (int k = 0; k < Len; k++)
        {
            if (temDir[k] == targetDir && levelData[row, col] != 0)
            {
                return true;
            }
        }
        
        return false;
    }
    
    /// <summary>
    /// An edge can belong to either neighbour, so the left edge counts if this cell has a Left rope
    /// or the cell to its left has a Right rope. The col &gt; 0 test keeps the lookup inside the
    /// grid.
    /// </summary>
    bool IsLeftRope(int row, int col)
    {
        if (isTargetDir(row, col, (int)RopeDir.Left))
        {
            return true;
        }
        if (col > 0 && isTargetDir(row, col - 1, (int)RopeDir.Right))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Same two-sided test on the top edge: this cell's Top or the upper neighbour's Down.
    /// </summary>
    public bool IsTopRope(int row, int col)//上面
    {
        if (isTargetDir(row, col, (int)RopeDir.Top))
        {
            return true;
        }
        if (row > 0 && isTargetDir(row - 1, col, (int)RopeDir.Down))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// This cell's Right or the right neighbour's Left.
    /// </summary>
    bool IsRightRope(int row, int col)//右面
    {
        if (isTargetDir(row, col, (int)RopeDir.Right))
        {
            return true;
        }
        if (col < 7 && isTargetDir(row, col + 1, (int)RopeDir.Left))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// This cell's Down or the lower neighbour's Top.
    /// </summary>
    bool IsDownRope(int row, int col)
    {
        if (isTargetDir(row, col, (int)RopeDir.Down))
        {
            return true;
        }
        if (row < 7 && isTargetDir(row + 1, col, (int)RopeDir.Top))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Inclusive lower bound and exclusive upper bound, so (rowNum-1, colNum-1) is the last valid
    /// cell.
    /// </summary>
    bool IsCorrect(int row, int col)
    {
        if (row >= 0 && row < rowNum && col >= 0 && col < colNum)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Hits the rope on one side of a cell. The side is first resolved to the cell that owns it,
    /// which may be a neighbour. Then the hit counter goes up, and the rope is deleted when the
    /// count reaches hp or bForceRemove is set. Any lower count swaps the sprite instead.
    /// </summary>
    public void RemoveRope(int row, int col, int dir,bool bForceRemove=false)
    {
        // The found/not-found flag is kept in PlayerPrefs under this key and read back by the
        // final condition below. It is reset to 0 first, so a stale 1 from an earlier call cannot
        // trigger a hit.
        PlayerPrefs.SetInt("thisDirHaveRope", 0);
        // dir is compared against the negated RopeDir values, so callers pass the side as a
        // negative number.
        if (dir == -(int)RopeDir.Left)
        {
            if (isTargetDir(row, col, (int)RopeDir.Left))
            {
                PlayerPrefs.SetInt("thisDirHaveRope", 1);
            }
            else if (col > 0 && col < 7)
            {
                // The own cell has no Left rope, so the left neighbour's Right rope is tried, and
                // row/col move to that owner cell.
                if (isTargetDir(row, col - 1, (int)RopeDir.Right))
                {
                    PlayerPrefs.SetInt("thisDirHaveRope", 1);
                    col = col - 1;
                }
                else
                {
                    // -1 marks "no rope on this side" and fails the bounds test below.
                    row = -1; col = -1;
                }
            }
            else
            {
                row = -1; col = -1;
            }

        }
        else if (dir == -(int)RopeDir.Top)
        {
            if (isTargetDir(row, col, (int)RopeDir.Top))
            {
                PlayerPrefs.SetInt("thisDirHaveRope", 1);
            }
            else if (row > 0 )
            {
                if (isTargetDir(row - 1, col, (int)RopeDir.Down))
                {
                    PlayerPrefs.SetInt("thisDirHaveRope", 1);
                    row = row - 1;
                }
                else
                {
                    row = -1; col = -1;
                }
            }
        }
        else if (dir == -(int)RopeDir.Right)
        {
            if (isTargetDir(row, col, (int)RopeDir.Right))
            {
                PlayerPrefs.SetInt("thisDirHaveRope", 1);
            }
            else if (col < 6)
            {
                if (isTargetDir(row, col + 1, (int)RopeDir.Left))
                {
                    PlayerPrefs.SetInt("thisDirHaveRope", 1);
                    col = col + 1;
                }
                else
                {
                    row = -1; col = -1;
                }
            }
        }
        else if (dir == -(int)RopeDir.Down)
        {
            if (isTargetDir(row, col, (int)RopeDir.Down))
            {
                PlayerPrefs.SetInt("thisDirHaveRope", 1);
            }
            else if (row >= 0 && row < 7 )
            {
                if (isTargetDir(row + 1, col, (int)RopeDir.Top))
                {
                    PlayerPrefs.SetInt("thisDirHaveRope", 1);
                    row = row + 1;
                }
                else
                {
                    row = -1; col = -1;
                }
            }
        }
        // A hit lands only when all of these hold: the cell is in range, a rope was found on the
        // side, the object still exists and is active, the type is not gass, and fewer than hp
        // hits have been counted so far.
        if (row >= 0 && row < rowNum && col >= 0 && col < colNum && PlayerPrefs.GetInt("thisDirHaveRope", 0) == 1
            && RopesMap[row, col] != null && RopesMap[row, col].activeSelf && RopeData.Instance.getRopeUnit(levelData[row, col]).type != (int)ropeType.gass && RopesMap[row, col].GetComponent<singleRope>().clearNum <= RopeData.Instance.getRopeUnit(levelData[row, col]).hp - 1)
        {
            // With hp = 3, the first hit sets clearNum to 1 and shows the OneHit style. The second
            // sets 2 and shows TwoHit. The third reaches 3 == hp and deletes the rope.
            RopesMap[row, col].GetComponent<singleRope>().clearNum += 1;
            if(bForceRemove)
            {
                DeleteRopesFromMap(row,col);
            }
            else if (RopesMap[row, col].GetComponent<singleRope>().clearNum == RopeData.Instance.getRopeUnit(levelData[row, col]).hp)
            {
                DeleteRopesFromMap(row, col);
            }
            else
            {
                //标记直接删除数量  更换格子状态
                changeRopesImage(RopesMap[row, col].GetComponent<singleRope>().clearNum, RopesMap[row, col], row, col);
            }
        }

    }


    /// <summary>
    /// num is the hit count just reached. 1 and 2 pick the damaged styles, and any other value
    /// falls back to styles[0].
    /// </summary>
    private void changeRopesImage(int num, GameObject curRopes, int row, int col)
    {
        string str = string.Empty;
        string changeEffectStr = string.Empty;

        switch (num)
        {
            case 1:
                str = RopeData.Instance.getRopeUnit(levelData[row, col]).styles[(int)RopeImageState.OneHit];
                break;
            case 2:
                str = RopeData.Instance.getRopeUnit(levelData[row, col]).styles[(int)RopeImageState.TwoHit];
                break;
            case 3:
                str = RopeData.Instance.getRopeUnit(levelData[row, col]).styles[0];
                break;
            default:
                  str = RopeData.Instance.getRopeUnit(levelData[row, col]).styles[0];
                break;
        }

        changeEffectStr = RopeData.Instance.getRopeUnit(levelData[row, col]).particle;
        // Loads the unit's particle prefab by path from Resources and places it at the rope's x/y
        // with z = -10. It plays the ParticleSystem on the prefab's first child and destroys the
        // effect after 2 seconds.
        GameObject deleteEffect = Instantiate(Resources.Load(changeEffectStr)) as GameObject;
        deleteEffect.transform.parent = curRopes.transform.parent;
        deleteEffect.transform.localPosition = new Vector3(curRopes.transform.localPosition.x, curRopes.transform.localPosition.y, -10f);
        deleteEffect.transform.GetChild(0).GetComponent<ParticleSystem>().Play();

        StartCoroutine(DeleteRopesEffect(deleteEffect));

        // A unit on two sides has a sprite on each, both named after the cell: both take the look.
        foreach (Transform side in transform)
        {
            if (side.name == curRopes.name)
            {
                side.GetComponent<tk2dSprite>().SetSprite(str);
            }
        }
        return;

    }

    /// <summary>
    /// Spawns the same particle effect as a partial hit, then removes the rope from both levelData
    /// and RopesMap.
    /// </summary>
    private void DeleteRopesFromMap(int row, int col)
    {
        //具体删除操作
        //删除绳子
        string effectStr = RopeData.Instance.getRopeUnit(levelData[row, col]).particle;
        GameObject deleteEffect = Instantiate(Resources.Load(effectStr)) as GameObject;
        deleteEffect.transform.parent = RopesMap[row, col].transform.parent;
        deleteEffect.transform.localPosition = new Vector3(RopesMap[row, col].transform.localPosition.x, RopesMap[row, col].transform.localPosition.y, -10f);
        deleteEffect.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
        StartCoroutine(DeleteRopesEffect(deleteEffect));


        // Zeroing levelData makes isTargetDir report no rope for this cell from now on, even
        // before the sprites are destroyed.
        levelData[row, col] = 0;
        string deletedRope = RopesMap[row, col].name;
        // The rope, each of its sides, is hidden at once so the edge stops showing, then destroyed
        // 0.2 seconds later.
        foreach (Transform side in transform)
        {
            if (side.name == deletedRope && side.gameObject.activeSelf)
            {
                side.gameObject.SetActive(false);
                StartCoroutine(DeleteRopes(side.gameObject));
            }
        }
        // Nulling the entry makes RemoveRope and isHaveRope skip this cell afterwards.
        RopesMap[row, col] = null;
    }
    /// <summary>
    /// Gives the particle effect 2 seconds to play before it is destroyed.
    /// </summary>
    IEnumerator DeleteRopesEffect(GameObject ropesEffect)
    {
        yield return new WaitForSeconds(2f);
        Destroy(ropesEffect);
    }

    /// <summary>
    /// The side is already hidden, so this delay only affects when the object is freed.
    /// </summary>
    IEnumerator DeleteRopes(GameObject ropes)
    {
        yield return new WaitForSeconds(0.2f);
        Destroy(ropes);
    }
    /// <summary>
    /// Same direction lookup as isTargetDir, but without the levelData != 0 check. Callers here
    /// pair it with a RopesMap null test instead.
    /// </summary>
    bool _isTargetDir(int row, int col, int targetDir)
    {
        int[] temDirArr = GetDir(row, col);
        int Len = temDirArr.Length;
        for (int k = 0; k < Len; k++)
        {
            if (temDirArr[k] == targetDir)
            {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Returns false as soon as a live rope is found on the given side, whether it belongs to this
    /// cell or the neighbour. It returns true when the side is free. dir here is the positive
    /// RopeDir value.
    /// </summary>
    public bool isHaveRope(int row, int col, int dir)
    {
        if (dir == (int)RopeDir.Left)
        {
            // A neighbour's rope counts only while its RopesMap entry is non-null, so deleted
            // ropes no longer block.
            if (col > 0 && col < 7 && _isTargetDir(row, col - 1, (int)RopeDir.Right) && RopesMap[row, col - 1] != null)
            {
                return false;
            }
            if (_isTargetDir(row, col, (int)RopeDir.Left) && RopesMap[row, col] != null)
            {
                return false;
            }
        }
        else if (dir == (int)RopeDir.Top)
        {
            if (row > 0 && _isTargetDir(row - 1, col, (int)RopeDir.Down) && RopesMap[row - 1, col] != null)
            {
                return false;
            }
            if (_isTargetDir(row, col, (int)RopeDir.Top) && RopesMap[row, col] != null)
            {
                return false;
            }
        }
        else if (dir == (int)RopeDir.Right)
        {
            if (col < 6 && _isTargetDir(row, col + 1, (int)RopeDir.Left) && RopesMap[row, col + 1] != null)
            {
                return false;
            }
            if (_isTargetDir(row, col, (int)RopeDir.Right) && RopesMap[row, col] != null)
            {
                return false;
            }
        }
        else if (dir == (int)RopeDir.Down)
        {
            if (row >= 0 && row < 7 && _isTargetDir(row + 1, col, (int)RopeDir.Top) && RopesMap[row + 1, col] != null)
            {
                return false;
            }
            if (_isTargetDir(row, col, (int)RopeDir.Down) && RopesMap[row, col] != null)
            {
                return false;
            }
        }
        return true;
    }
}
