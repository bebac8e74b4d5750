/*
 * Draws the chain of connector segments while the player links sprites one by one. StartDrawLine
 * begins a chain with one sprite. AddLinePoint appends a sprite and draws a segment from the
 * previous one. RemoveLastLine undoes the last step, and ClearnLine hides everything. Segment k in
 * mLineList joins sprites k and k+1. Segments are spawned lazily from the "LinePool" pool, and the
 * chain length picks a tier (Line03, Line08, Line10) that restyles all visible segments when a
 * threshold is crossed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PathologicalGames;


public class LineManage : MonoBehaviour
{
    public GameObject shortLine;
    public GameObject longLine;

    private GameObject mDrawGo;

    private LineType mLineType;

    private SpawnPool spawnPool_;
    private List<VTSprite> mDrawVTList = new List<VTSprite>();
    private List<GameObject> mLineList = new List<GameObject>();

    void Start()
    {
        // The pool named "LinePool" must already be registered in PoolManager when Start runs.
        spawnPool_ = PoolManager.Pools["LinePool"];
        CreateLinePool();
    }

    void OnDestroy()
    {
        spawnPool_.DespawnAll();
    }

    /// <summary>
    /// Builds one template line, already initialized so pooled clones carry its six variants, keeps
    /// it inactive, and registers it as the pool's prefab.
    /// </summary>
    private void CreateLinePool()
    {
        mDrawGo= Instantiate(Resources.Load("line")) as GameObject;
        mDrawGo.GetComponent<Line>().Init();
        mDrawGo.transform.parent = this.transform;
        mDrawGo.SetActive(false);
        mDrawGo.name = "line";

        PrefabPool prefabPool = new PrefabPool(mDrawGo.transform);
        prefabPool.preloadAmount = 10;
        prefabPool.limitInstances = true;   //限量load
        prefabPool.limitFIFO = false;
        prefabPool.limitAmount = 200;
        prefabPool.cullDespawned = true;    //回收cache
        prefabPool.cullAbove = 80;   //达到这个数量开始回收
        prefabPool.cullDelay = 60;  //将不用的line回收
        prefabPool.cullMaxPerPass = 5;
        spawnPool_._perPrefabPoolOptions.Add(prefabPool);
        spawnPool_.CreatePrefabPool(prefabPool);
    }

    // 在着个函数里面创建出需要用到的线段
    private void CreateLines()
    {
        mDrawGo = Instantiate(Resources.Load("line")) as GameObject;
        mDrawGo.GetComponent<Line>().Init();
        mDrawGo.transform.parent = this.transform;
        mDrawGo.transform.localPosition = Vector3.zero;
        mDrawGo.name = "line";
        mDrawGo.SetActive(false);
        mLineList.Add(mDrawGo);
    }

    private void CreateLinesByLine()
    {
        // Spawns by the name "line", which matches the template's name set in CreateLinePool.
        Transform tran_ = spawnPool_.Spawn("line");
        GameObject line_ = tran_.gameObject;
        line_.transform.localPosition = Vector3.zero;
        line_.SetActive(false);
        mLineList.Add(line_);
    }

    /// <summary>
    /// Thresholds on the sprite count: 7 gives Line03, 8 or 9 give Line08, 10 or more give Line10.
    /// </summary>
    private void SetLineTypeByCount()
    {
        int count = mDrawVTList.Count;
        if (count >= 10)
        {
            mLineType = LineType.Line10;
        }
        else if (count >= 8)
        {
			mLineType = LineType.Line08;
		}
		else
		{
			mLineType = LineType.Line03;
		}
    }

    public void StartDrawLine(VTSprite sprite)
    {
        mDrawVTList.Clear();
        mDrawVTList.Add(sprite);
        // A one-sprite chain has no segments yet.
        mLineType = LineType.Line03;
    }

    public void AddLinePoint(VTSprite sprite)
    {
        mDrawVTList.Add(sprite);
        // 两个以上的sprite进行连线
        if (mDrawVTList.Count > 1)
        {
            // This segment is drawn with the tier from before this sprite was counted; the restyle
            // below corrects it when the tier changes.
            DrawLine(mDrawVTList[mDrawVTList.Count - 2], sprite);
        }

        SetLineTypeByCount();
        int count = mDrawVTList.Count;
        // Only at exactly 8 or 10 can adding one sprite change the tier, so only then are all
        // visible segments, the new one included, restyled.
        if (count == 8 || count == 10 )
        {
            for ( int i = 0; i < mLineList.Count; ++i )
            {
                if (mLineList[i].activeSelf)
                {
					mLineList[i].GetComponent<Line>().ChangeType(mLineType);
				}
			}
		}
    }

    public void RemoveLastLine()
    {
        if ( mDrawVTList.Count > 0 )
        {
            mDrawVTList.RemoveAt(mDrawVTList.Count - 1);
            if (mDrawVTList.Count >= 1)
            {
                // With n sprites left, segment n-1 joined the removed sprite; e.g. 5 sprites
                // becoming 4 hides mLineList[3].
                mLineList[mDrawVTList.Count - 1].SetActive(false);
            }
        }

        SetLineTypeByCount();
        int count = mDrawVTList.Count;
        // 7 and 9 are the counts just below the thresholds, the only points where removing one
        // sprite lowers the tier.
        if (count == 7 || count == 9)
        {
			for (int i = 0; i < mLineList.Count; ++i)
			{
				if (mLineList[i].activeSelf)
				{
					mLineList[i].GetComponent<Line>().ChangeType(mLineType);
				}
			}
		}
    }

    private void DrawLine(VTSprite from, VTSprite to)
    {
        DirType dir = SpriteManage.Instance.CalcDir(from.Row, from.Col, to.Row, to.Col);

        // n sprites need n-1 segments; since sprites are added one at a time, at most one new
        // segment is spawned per call.
        if (mDrawVTList.Count > mLineList.Count + 1)
        {
            CreateLinesByLine();
        }

        // e.g. 3 sprites use index 1, joining sprite 1 to sprite 2.
        GameObject lineGo = mLineList[mDrawVTList.Count - 2];
        lineGo.SetActive(true);
        lineGo.GetComponent<Line>().Draw(from.transform.localPosition, dir, mLineType);
    }

    /// <summary>
    /// Segments are only hidden and stay in mLineList for reuse; they go back to the pool in
    /// OnDestroy.
    /// </summary>
    public void ClearnLine()
    {
        mDrawVTList.Clear();
        for (int i = 0; i < mLineList.Count; ++i)
        {
            mLineList[i].SetActive(false);
        }
    }
}
