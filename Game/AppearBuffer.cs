/*
 * Keeps the board's cells as a row-by-col grid of GameObjects carrying VTSprite, whose Row and Col
 * are kept in step with the grid slot. Callers add, remove and swap pieces, and ExchangeObj swaps
 * two pieces in grid, transform and name. When no move exists, ResetMapForNoThree repeatedly
 * shuffles every linable piece and asks ThreeList for a group. ThreeList scans each piece's eight
 * neighbours for groups of three or more of one type joined through RopeManage. SaveBak records
 * the instance ids of linable pieces so ReSet can later put those same objects back in their saved
 * cells.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 从LeveDataMap 中的内容出现  游戏中 显示的缓存
/// 这是游戏加载数据时的过渡  使用类 暂保存GameMap的 switch值
/// </summary>
public class AppearBuffer
{
    /// <summary>
    /// The grid size is fixed at construction, and every index check uses these.
    /// </summary>
    private int row, col;

    public GameObject[,] spritesMap;//要显示的东西的地址
    /// <summary>
    /// Instance id per cell from SaveBak, with 0 marking a cell that held no linable piece.
    /// </summary>
    private int[,] spritesIDBakMap;//备份map 
    /// <summary>
    /// Filled by ReSet from the id map, then copied back into spritesMap.
    /// </summary>
    private GameObject[,] bakMap;//备份后的map 大部分时间等同spritesMap 在不能消除时 重置spritesMap用 

    List<GameObject> resetList = new List<GameObject>();
    /// <summary>
    /// Candidate groups from FindThree; each list starts with the centre piece followed by its
    /// matching neighbours.
    /// </summary>
    List<List<GameObject>> threeListPool = new List<List<GameObject>>();

    public AppearBuffer(int row, int col)
    {
        this.row = row;
        this.col = col;
        spritesMap = new GameObject[this.row, this.col];
        spritesIDBakMap = new int[this.row, this.col];
        bakMap = new GameObject[this.row, this.col];

        Clearn();
    }


    #region 1基础 开放参数
    #region 1开放变量
    public int Row
    {
        get { return row; }
    }

    public int Col
    {
        get { return col; }
    }
    #endregion


    #region 2基础方法
    //清除
    private void Clearn()
    {
        // bakMap is not touched here; ReSet rewrites every cell of it anyway.
        for (int r = 0; r < row; r++)
        {
            for (int c = 0; c < col; c++)
            {
                spritesMap[r, c] = null;
                spritesIDBakMap[r, c] = 0;
            }
        }
    }
    #endregion
    #endregion


    #region 2功能接口
    /// <summary>
    /// Remotes all.
    /// </summary>
    public void RemoteAll()
    {
        Clearn();
    }
    /// <summary>
    /// Adds the specified row.
    /// Map中加
    /// </summary>
    /// <param name="row">The row.</param>
    /// <param name="col">The col.</param>
    /// <param name="obj">The object.</param>
    public void Add(int row, int col, GameObject obj)
    {
        // No bounds check here, so out-of-range indices throw, unlike GetObj and IsHave.
        spritesMap[row, col] = obj;
    }

    /// <summary>
    /// Removes the specified row.
    ///Map中去除
    /// </summary>
    /// <param name="row">The row.</param>
    /// <param name="col">The col.</param>
    public void Remove(int row, int col)
    {
        spritesMap[row, col] = null;
    }

    /// <summary>
    /// Determines whether the specified row is have.
    /// </summary>
    /// <param name="row">The row.</param>
    /// <param name="col">The col.</param>
    /// <returns></returns>
    public GameObject IsHave(int row, int col)
    {
        // Bounds are checked before indexing, so out-of-range cells yield null instead of
        // throwing.
        if (IsRightRowAndCol(row, col) && this.spritesMap[row, col] != null)
        {
            return GetObj(row, col);
        }
        return null;
    }

    private bool IsRightRowAndCol(int row, int col)
    {
        if (row < 0 || row >= this.row || col < 0 || col >= this.col)
        {
            return false;
        }
        return true;
    }

    public GameObject GetObj(int row, int col)
    {
        if (IsRightRowAndCol(row, col))
        {
            return spritesMap[row, col];
        }
        return null;
    }
    /// <summary>
    /// 交换 map对象的 风车对象
    /// </summary>
    /// <param name="firstRow">The first row.</param>
    /// <param name="firstCol">The first col.</param>
    /// <param name="secondRow">The second row.</param>
    /// <param name="secondCol">The second col.</param>
    /// <returns></returns>
    public bool ExchangeObj(int firstRow, int firstCol, int secondRow, int secondCol)
    {
        //--错误判定-以及空的物体处理
        if (!IsRightRowAndCol(firstRow, firstCol) || !IsRightRowAndCol(secondRow, secondCol))
        {
            return false;
        }
        // Both cells must hold a piece; swapping into an empty cell is refused.
        if (IsHave(firstRow, firstCol) == null || IsHave(secondRow, secondCol) == null)
        {
            return false;
        }
        GameObject firstObj = GetObj(firstRow, firstCol);
        GameObject secondObj = GetObj(secondRow, secondCol);

        // Row and Col on each VTSprite are updated first so they match the slots assigned below.
        firstObj.GetComponent<VTSprite>().Row = secondRow;
        firstObj.GetComponent<VTSprite>().Col = secondCol;
        secondObj.GetComponent<VTSprite>().Row = firstRow;
        secondObj.GetComponent<VTSprite>().Col = firstCol;


        Remove(firstRow, firstCol);
        Remove(secondRow, secondCol);
        Add(firstRow, firstCol, secondObj);
        Add(secondRow, secondCol, firstObj);

        //改变实际的位置
        Vector3 vector_temp = firstObj.transform.position;
        firstObj.transform.position = secondObj.transform.position;
        secondObj.transform.position = vector_temp;

        //有技能消除
        string sT_temp = firstObj.name;
        // Names are swapped along with positions, so each name stays with its cell rather than its
        // object.
        firstObj.name = secondObj.name;
        secondObj.name = sT_temp;
        LinkSkillFlag firstFlag = LinkSkillFlagManage.Instance.GetDoneFlag(firstObj.GetComponent<VTSprite>());
        LinkSkillFlag secondFlag = LinkSkillFlagManage.Instance.GetDoneFlag(secondObj.GetComponent<VTSprite>());
        // Any done link-skill flag found for either piece has its SkillRange emptied after the
        // swap.
        if (firstFlag)
        {
            firstFlag.SkillRange.Clear();
        }
        if (secondFlag)
        {
            secondFlag.SkillRange.Clear();
        }
        return true;


    }


    /// <summary>
    /// Resets the map.
    /// </summary>
    public bool ResetMapForNoThree(int[,] levelData)
    {
        // Caps the shuffle at 10000 attempts. Each attempt rebuilds resetList from the current
        // linable pieces and shuffles them, and the loop ends as soon as ThreeList returns a
        // group.
        int num = 10000;
        do
        {
            resetList.Clear();

            for (int r = 0; r < row; r++)
            {
                for (int c = 0; c < col; c++)
                {
                    if (spritesMap[r, c] != null)
                    {
                        GameObject obj = spritesMap[r, c];
                        if (obj.GetComponent<VTSprite>().isCanLined())
                        {
                            resetList.Add(obj);
                        }
                    }
                }
            }
            ResetMap();

            num--;

        } while (ThreeList(levelData) == null && num > 0);
        // False only when every attempt was used and the board still has no group; a group found
        // on the last try still returns true.
        if (num <= 0 && ThreeList(levelData) == null)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    void ResetMap()
    {
        {
            GameObject objA;
            // Each piece i swaps with a random later piece in [i+1, Count), since int Random.Range
            // excludes its upper bound. With three pieces, 0 swaps with 1 or 2, then 1 swaps with
            // 2. Fewer than two pieces means no swaps.
            for (int i = 0; i < resetList.Count - 1; i++)
            {


                objA = resetList[i];
                int localPos = UnityEngine.Random.Range(i + 1, resetList.Count);
                GameObject objB = resetList[localPos];
                //AA
                int Arow = objA.GetComponent<VTSprite>().Row;
                int Acol = objA.GetComponent<VTSprite>().Col;
                //BB
                int Brow = objB.GetComponent<VTSprite>().Row;
                int Bcol = objB.GetComponent<VTSprite>().Col;
                //AAImage
                LevelMapType atype = objA.GetComponent<VTSprite>().Type;
                //BBImge
                LevelMapType btype = objB.GetComponent<VTSprite>().Type;
                //位置交换
                Vector3 posA = objA.transform.localPosition;
                //行列交换
                objA.GetComponent<VTSprite>().Row = objB.GetComponent<VTSprite>().Row;
                objA.GetComponent<VTSprite>().Col = objB.GetComponent<VTSprite>().Col;
                objB.GetComponent<VTSprite>().Row = Arow;
                objB.GetComponent<VTSprite>().Col = Acol;
                // SpriteManage's data for the two cells is swapped in step with the objects.
                SpriteManage.Instance.SwapData(Arow, Acol, Brow, Bcol);
                //图片刷新
                objA.GetComponent<VTSprite>().ChangeType(atype);
                objB.GetComponent<VTSprite>().ChangeType(btype);
                objA.transform.localPosition = objB.transform.localPosition;
                objB.transform.localPosition = posA;
                //交行列后地图上交换
                spritesMap[Arow, Acol] = objB;
                spritesMap[Brow, Bcol] = objA;
            }
        }
    }
    private void CheckAround8Grids(GameObject selectedObj, int[,] levelData)
    {
        int A = 0, B = 0;
        int row = selectedObj.GetComponent<VTSprite>().Row;
        int col = selectedObj.GetComponent<VTSprite>().Col;
        List<GameObject> AddList = new List<GameObject>();
        bool blnBomb = false;
        AddList.Add(selectedObj);
        var type = selectedObj.GetComponent<VTSprite>().Type;
        // Offsets are checked in this order, as row, col: (0,-1), (-1,-1), (-1,0), (-1,+1),
        // (0,+1), (+1,+1), (+1,0), (+1,-1).
        for (int i = 0; i < 8; i++)
        {
            switch (i)
            {
                case 0:
                    A = row;
                    B = col - 1;
                    break;
                case 1:
                    A = row - 1;
                    B = col - 1;
                    break;
                case 2:
                    A = row - 1;
                    B = col;
                    break;
                case 3:
                    A = row - 1;
                    B = col + 1;
                    break;
                case 4:
                    A = row;
                    B = col + 1;
                    break;
                case 5:
                    A = row + 1;
                    B = col + 1;
                    break;
                case 6:
                    A = row + 1;
                    B = col;
                    break;
                case 7:
                    A = row + 1;
                    B = col - 1;
                    break;
            }
            if (A >= 0 && A < this.row && B >= 0 && B < this.col)
            {
                if (spritesMap[A, B] == null)
                {
                    continue;
                }
                if (!spritesMap[A, B].GetComponent<VTSprite>().isCanLined())
                {
                    continue;
                }
                // A neighbour joins if it has the centre's type, or if it is a ToolBomb and no
                // bomb has joined yet, so at most one bomb is added through the second test.
                if (spritesMap[A, B].GetComponent<VTSprite>().Type == type||(!blnBomb&&spritesMap[A, B].GetComponent<VTSprite>().Type==LevelMapType.ToolBomb))
                {
                    // It must also be joined to the centre according to RopeManage.IsConect.
                    if (RopeManage.Instance.IsConect(row, col, A, B))
                    {
                        if (spritesMap[A, B].GetComponent<VTSprite>().Type == LevelMapType.ToolBomb)
                        {
                            blnBomb = true;
                        }
                        AddList.Add(spritesMap[A, B]);
                    }
                }
            }

        }
        // The centre counts toward the total, so two matching neighbours are enough. Example: a
        // centre plus two same-type neighbours gives 3 and is kept.
        if (AddList.Count >= 3)
        {
            threeListPool.Add(AddList);
        }
    }

    private void FindThree(int[,] levelData)
    {
        threeListPool.Clear();

        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < col; j++)
            {
                // Only cells whose level data SpriteManage treats as vegetable data, and that hold
                // a linable piece, are used as centres.
                if (SpriteManage.Instance.IsVegetablesData(levelData[i, j]) && spritesMap[i, j] != null)
                {
                    GameObject obj = spritesMap[i, j];
                    if (obj.GetComponent<VTSprite>().isCanLined())
                    {
                        CheckAround8Grids(obj, levelData);
                    }
                }
            }
        }
    }

    private List<GameObject> GetThree()
    {
        if (threeListPool.Count > 0)
        {
            // One group is chosen at random from the whole pool.
            int num = UnityEngine.Random.Range(0, threeListPool.Count);
            List<GameObject> list = threeListPool[num];
            if (list.Count == 3)
            {
                return list;
            }
            // Larger groups are trimmed to the centre, its first matching neighbour and one random
            // later member. Example: a list of 5 returns index 0, index 1 and one of indices 2 to
            // 4.
            if (list.Count > 3)
            {
                List<GameObject> add = new List<GameObject>();
                add.Add(list[0]);
                add.Add(list[1]);
                add.Add(list[UnityEngine.Random.Range(2, list.Count)]);
                return add;
            }
        }
        // Null only when the pool is empty, because every stored group has at least three entries.
        return null;

    }
    public void SaveBak()
    {
        for (int r = 0; r < row; r++)
        {
            for (int c = 0; c < col; c++)
            {
                // Non-linable pieces and empty cells store 0, so ReSet leaves those cells as they
                // are.
                if (spritesMap[r, c] != null && spritesMap[r, c].GetComponent<VTSprite>().isCanLined())
                {
                    spritesIDBakMap[r, c] = spritesMap[r, c].GetInstanceID();
                }
                else
                {
                    spritesIDBakMap[r, c] = 0;
                }
            }
        }
    }

    public void ReSet()
    {
        for (int r = 0; r < row; r++)
        {
            for (int c = 0; c < col; c++)
            {
                if (spritesIDBakMap[r, c] != 0)
                {
                    // The saved id is looked up among the objects currently in spritesMap; a piece
                    // no longer on the board yields null.
                    bakMap[r, c] = GetByID(spritesIDBakMap[r, c]);
                }
                else
                {
                    bakMap[r, c] = null;
                }
            }
        }
        ReSetBackMap();
    }
    private void ReSetBackMap()
    {
        for (int r = 0; r < row; r++)
        {
            for (int c = 0; c < col; c++)
            {
                // Cells whose saved piece is missing are skipped and keep whatever spritesMap
                // holds now.
                if (bakMap[r, c] != null)
                {
                    GameObject sp = bakMap[r, c];
                    sp.GetComponent<VTSprite>().Row = r;
                    sp.GetComponent<VTSprite>().Col = c;
                    sp.GetComponent<VTSprite>().ChangeType(sp.GetComponent<VTSprite>().Type);
                    // Position comes from GridsManage for the saved cell, not from any stored
                    // transform.
                    sp.transform.localPosition = GridsManage.Instance.GetMapPos(r, c);
                    spritesMap[r, c] = sp;
                }
            }
        }
    }
    /// <summary>
    /// Linear scan of the whole grid per lookup, so ReSet does up to row*col scans of row*col
    /// cells.
    /// </summary>
    private GameObject GetByID(int id)
    {
        for (int r = 0; r < row; r++)
        {
            for (int c = 0; c < col; c++)
            {
                if (spritesMap[r, c] != null && spritesMap[r, c].GetInstanceID() == id)
                {
                    return spritesMap[r, c];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 获取ThreeList
    /// </summary>
    /// <param name="levelData">当前关卡的数据.</param>
    public List<GameObject> ThreeList(int[,] levelData)
    {
        // Each call rebuilds the pool from scratch, then picks a random group from it.
        FindThree(levelData);
        return GetThree(); 
    }
    #endregion
}
