/*
 * Builds barrierMap to match levelData, placing a barrier object at every nonzero cell and leaving
 * the others null. It also answers whether a diagonal step between two cells is blocked. The
 * constructor records the single instance for Instance.
 */
using UnityEngine;

public class BarrierManage : gribMap {
    public GameObject[,] barrierMap;
    private static BarrierManage inst;
    private BarrierManage() { inst = this; }
    public static BarrierManage Instance { get{ return inst; } }


    public bool HasBarrier(int row , int col)
    {
        // Indices must lie inside the grid and CreateGrids must have run first; there is no bounds
        // check.
        return barrierMap[row, col] != null;
    }
    
    private GameObject CreateBarrier(int row , int col){
        GameObject barrier = Instantiate (GridPb) as GameObject;
        
        barrier.transform.parent = transform;
        barrier.transform.localPosition = new Vector3 (initPos.x + col * gribWide , initPos.y - row * gribLongth , initPos.z + gribZ);
        barrier.name = "Barrier_"+row+"_"+col;

        return barrier;
    }
    
    public override void CreateGrids(){
        barrierMap = new GameObject[rowNum, colNum];
        
        for (int i = 0; i < rowNum; i++) {
            for (int j = 0; j < colNum; j++) {
                if(levelData[i , j] != 0)
                {
                    barrierMap[i, j] = CreateBarrier(i , j);
                    // The sprite is chosen by name from the cell's absolute value, so -3 and 3
                    // both use sprite "3".
                    SetSprite(barrierMap[i, j].GetComponent<tk2dSprite>(), Mathf.Abs(levelData[i, j]));
                }
                else
                {
                    barrierMap[i, j] = null;
                }
            }
        }
    }


    private void SetSprite(tk2dSprite sprite, int type)
    {
        sprite.spriteId = sprite.GetSpriteIdByName(type.ToString());
    }

    public bool IsConect(int nowRow, int nowCol, int lastRow, int lastCol)
    {
        int deltaRow = nowRow - lastRow;
        int deltaCol = nowCol - lastCol;
        // Any move that is not exactly one row and one column counts as connected, including
        // straight moves and longer ones.
        if (Mathf.Abs(deltaRow) != 1 || Mathf.Abs(deltaCol) != 1)
        {
            return true;
        }
        // A diagonal is blocked only when both cells beside the shared corner hold barriers. For a
        // move from (2,3) to (3,4), these are (2,4) and (3,3).
        if (HasBarrier(lastRow, nowCol) && HasBarrier(nowRow, lastCol))
        {
            return false;
        }
        return true;
    }
}
