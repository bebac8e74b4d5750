/*
 * Builds and drives the scrolling level map. InitMap stacks background pieces vertically inside a
 * tk2d scrollable area and records their total height. InitLevelBtns then places one button per
 * stage, 15 to a piece, plus extra buttons beside the stages that have them. Each scroll re-runs
 * UpdateMapState, which deactivates pieces outside the visible band. Positions convert to scroll
 * values through LevelId2ScrollValue for instant and eased jumps. InitMap must run before the
 * button, lock and move methods, since they read arrMaps, transBtnContainer and mapLength.
 */
using UnityEngine;
using System.Collections;

public class MapScrollControl : MonoBehaviour
{
    public delegate void tapOneBtnHandleEvent(int oneSelectIndex);

    public event System.Action onMapScroll;
    public event tapOneBtnHandleEvent tapOneBtnEvent;

    /// <summary>
    /// Heights of a regular piece and a transition piece in content units; every layout step adds
    /// one of them to mapLength.
    /// </summary>
    private const float ITEM_NORMAL_HEIGHT = 1228.8f;
    private const float ITEM_TRANSITION_HEIGHT = 192f;
	
		/// <summary>
		/// Fraction of a piece height added as empty padding at each end; GetMapLength and InitMap
		/// reset it from the screen aspect type to 0.3 or 0.25.
		/// </summary>
		private static float padExValue = 0.25f;
    private const int MAP1_REPEAT = 4;
    private const int MAP2_REPEAT = 4;

    private const float MAP_MOVE_TIME_MIN = 1.0f;
    private const float MAP_MOVE_TIME_MAX = 2.5f;

    private const float ARROW_UPDATE_RATE = 0.2f;

    private static MapScrollControl _instance;
    private static float staticMapLength;
    /// <summary>
    /// Incremented by every InitMap call; LevelBtnManager allows star animations only from the
    /// second init on.
    /// </summary>
    public static int mapInitCount;

    private GameObject prefabTemplate;

    private Transform transContainer;
    private Transform transBtnContainer;
    private tk2dUIScrollableArea scrollArea;

    private GameObject[] prefabMaps;
    private GameObject[] prefabTransition;
    /// <summary>
    /// One entry per stage piece, indexed from the bottom: arrMaps[0] holds stages 1–15.
    /// </summary>
    private MapTemplate[] arrMaps;

    private GameObject objTransition1;
    private GameObject objTransition2;
    private GameObject objPadTop;
    private GameObject objPadBottom;

    public GameObject objUnlock;
    public int maxLevelNum = 150;

    private GameObject objDownArrow;
    private GameObject objUpArrow;
    public Vector3 posArrow;

    private bool isAnim;

    public float mapLength;

    private int additiveBtnNums;

    private float lastUpdate;

    public static MapScrollControl instance
    {
        get { return _instance;}
    }

    public static float GetMapLength()
    {
        // Until InitMap caches the built length, this estimates it from the stage count, e.g. 150
        // stages with padding 0.25 give (10 + 2 + 0.25) * 1228.8 + 2 * 192 = 15436.8.
        if (staticMapLength == 0f)
        {
            int mapNum = Mathf.CeilToInt((float)(LevelMapData.Instance.GetStageCount()) / 15);
			padExValue = ScreenScale.Instance.scaleType == ScreenScale.ScaleType.ThreeAndFour || ScreenScale.Instance.scaleType == ScreenScale.ScaleType.Five ? 0.3f : 0.25f;
            return ((float)mapNum + 2f + padExValue) * ITEM_NORMAL_HEIGHT + 2f * ITEM_TRANSITION_HEIGHT;
        }
        else
        {
            return staticMapLength;
        }
    }

    private void Start()
    {
        _instance = this;
    }

    public void InitMap()
    {
        mapInitCount++;
        scrollArea = transform.Find("ScrollArea").GetComponent<tk2dUIScrollableArea>();
        scrollArea.isMarginLocked = true;
        scrollArea.lockValue = 0.06f;

        transContainer = transform.Find("ScrollArea/Container");
        transBtnContainer = transContainer.Find("btnContainer");
        prefabMaps = new GameObject[3];
        prefabTransition = new GameObject[2];
        for (int i = 0; i < 3; i++)
        {
            prefabMaps[i] = Resources.Load<GameObject>("MapBG/MapTemplate_" + i);
        }
        for (int i = 0; i < 2; i++)
        {
            prefabTransition[i] = Resources.Load<GameObject>("MapBG/MapTransition_" + i);
        }

        // Every scroll re-evaluates which pieces are active.
        scrollArea.OnScroll += (obj) => { UpdateMapState(); };

        objDownArrow = transform.Find("arrow/downArrowSign").gameObject;
        objDownArrow.SetActive(false);
        objUpArrow = transform.Find("arrow/upArrowSign").gameObject;
        objUpArrow.SetActive(false);
		
		maxLevelNum =LevelMapData.Instance.GetStageCount();
		
        int mapNum = Mathf.CeilToInt((float)(maxLevelNum) / 15);
        // Pieces beyond the fixed four each of templates 0 and 1 use template 2, e.g. 150 stages
        // give 10 pieces, 2 of them template 2.
        int nrmRptNum = mapNum - MAP1_REPEAT - MAP2_REPEAT;

        mapLength = 0;
        // arrMaps fills from its last index downward while pieces are laid out top to bottom, so
        // the lowest stage piece ends up at index 0.
        int mapCount = mapNum - 1;
        arrMaps = new MapTemplate[mapNum];

        padExValue =ScreenScale.Instance.scaleType == ScreenScale.ScaleType.ThreeAndFour || ScreenScale.Instance.scaleType == ScreenScale.ScaleType.Five ? 0.3f : 0.25f;
        mapLength += ITEM_NORMAL_HEIGHT * padExValue;
		
		// The top pad uses template 2 when such pieces exist, otherwise template 1.
		int padIndex = nrmRptNum > 0 ? 2 : 1;

		objPadTop = Object.Instantiate (prefabMaps [padIndex]) as GameObject;
        objPadTop.transform.parent = transContainer;
        // Each piece's y is the negative running length, so its position marks its top edge and
        // the content grows downward.
        objPadTop.transform.localPosition = new Vector3(0f, -mapLength, 0f);
        mapLength += ITEM_NORMAL_HEIGHT;

        for (int i = 0; i < nrmRptNum; i++)
        {
            GameObject map = Object.Instantiate (prefabMaps [2]) as GameObject;
            map.transform.parent = transContainer;
            map.transform.localPosition = new Vector3(0f, -mapLength, 0f);
            mapLength += ITEM_NORMAL_HEIGHT;

            arrMaps[mapCount] = map.GetComponent<MapTemplate>();
            mapCount--;
        }

        objTransition2 = Object.Instantiate (prefabTransition [1]) as GameObject;
        objTransition2.transform.parent = transContainer;
        objTransition2.transform.localPosition = new Vector3(0f, -mapLength, 0f);
        mapLength += ITEM_TRANSITION_HEIGHT;

        for (int i = 0; i < MAP2_REPEAT; i++)
        {
            GameObject map = Object.Instantiate (prefabMaps [1]) as GameObject;
            map.transform.parent = transContainer;
            map.transform.localPosition = new Vector3(0f, -mapLength, 0f);
            mapLength += ITEM_NORMAL_HEIGHT;

            arrMaps[mapCount] = map.GetComponent<MapTemplate>();
            mapCount--;
        }

        objTransition1 = Object.Instantiate (prefabTransition [0]) as GameObject;
        objTransition1.transform.parent = transContainer;
        objTransition1.transform.localPosition = new Vector3(0f, -mapLength, 0f);
        mapLength += ITEM_TRANSITION_HEIGHT;

        for (int i = 0; i < MAP1_REPEAT; i++)
        {
            GameObject map =  Object.Instantiate (prefabMaps [0]) as GameObject;
            map.transform.parent = transContainer;
            map.transform.localPosition = new Vector3(0f, -mapLength, 0f);
            mapLength += ITEM_NORMAL_HEIGHT;

            arrMaps[mapCount] = map.GetComponent<MapTemplate>();
            mapCount--;
        }

        objPadBottom = Object.Instantiate (prefabMaps [0]) as GameObject;
        objPadBottom.transform.parent = transContainer;
        objPadBottom.transform.localPosition = new Vector3(0f, -mapLength, 0f);
        mapLength += ITEM_NORMAL_HEIGHT;
        mapLength += ITEM_NORMAL_HEIGHT * padExValue;

        scrollArea.ContentLength = mapLength;
        // Value 1 starts the view at the deep end of the content, where the first stages sit.
        scrollArea.Value = 1f;
        // Cached so that GetMapLength afterwards returns the built length.
        staticMapLength = mapLength;
        UpdateMapState();


    }

    private void clickEvent(int oneSelectBtnIndex)
    {
        tapOneBtnEvent(oneSelectBtnIndex);
    }

    public GameObject[] InitLevelBtns(Camera tCamera)
    {
        GameObject[] btns = new GameObject[maxLevelNum];
        for (int i = 0; i < maxLevelNum; i++)
        {
			GameObject btn = Object.Instantiate(Resources.Load("btnPfb")) as GameObject; 

            // Stage i (0-based) goes to piece i / 15 at slot i % 15, e.g. i = 37 uses arrMaps[2],
            // slot 7; the button receives the 1-based stage number.
            int mapID = i / 15;
            int btnID = i % 15;
            btn.transform.parent = transBtnContainer;
            btn.transform.position = arrMaps[mapID].GetButtonPos(btnID);
            btn.GetComponent<btnPfb>().tapOneLevelBtnEvent += clickEvent;
            btn.GetComponent<btnPfb>().InitOneBtn(tCamera, i + 1);
            btn.GetComponent<tk2dCameraAnchor>().enabled = false;
            btns[i] = btn;

            if (GameDate.CanShowAdditiveBtnsForOneBigLv(i + 1))
            {
                InitAdditiveLevelBtnsForOneBigLvBtn(tCamera, i + 1);
            }
        }
        return btns;
    }

    private void InitAdditiveLevelBtnsForOneBigLvBtn(Camera tCamera, int bigLvNo)
    {
        //btnPfbForAdditive

        int[] idArr = LevelMapData.Instance.GetAdditiveLevelId(bigLvNo);
        int numsAdditiveLv = idArr.Length;
        // Each extra stage id gets its own button, positioned by GameDate relative to the parent
        // stage's slot.
        for (int i = 0; i < numsAdditiveLv; i++)
        {
			GameObject btn = Object.Instantiate(Resources.Load("btnPfbForAdditive")) as GameObject; 

            int mapID = (bigLvNo - 1) / 15;
            int btnID = (bigLvNo - 1) % 15;

            btn.transform.parent = transBtnContainer;
            Vector3 parentPos = arrMaps[mapID].GetButtonPos(btnID);
            btn.transform.position = GameDate.GetOneAdditiveBtnPosForOneBigLv(bigLvNo, parentPos);

            btn.GetComponent<btnPfbForAdditive>().tapOneAdditiveLevelBtnEvent += clickEvent;
            btn.GetComponent<btnPfbForAdditive>().InitOneBtn(tCamera, bigLvNo, idArr[i]);

            btn.GetComponent<tk2dCameraAnchor>().enabled = false;
            // The counter spans all stages, so only the very first extra button is stored on
            // mainMenu.
            additiveBtnNums ++;
            if (additiveBtnNums == 1)
            {
                mainMenu.Instance.firstAppearAdditiveLvBtnObj = btn;
            }
        }
    }

    public void UpdateMapLock()
    {
        if (objUnlock != null)
        {
            Destroy(objUnlock);
        }

        int unlockLevel = GameDate.GetMaxLockLevel();
        // When the lock level reaches maxLevelNum - 1 or more, no marker is placed.
        if (unlockLevel >= maxLevelNum - 1)
        {
            scrollArea.minValueLock = 0f;
            return;
        }

        unlockLevel = Mathf.Clamp(unlockLevel, 0, maxLevelNum - 1);
        scrollArea.minValueLock = 0f;
        objUnlock = Object.Instantiate(Resources.Load("MapBG/MapUnlock")) as GameObject;
        objUnlock.transform.parent = transBtnContainer;
        // Placed one unit along negative z from the stage's button, then centred horizontally by
        // zeroing its local x.
        objUnlock.transform.position = GetLevelBtnPosition(unlockLevel) - Vector3.forward;
        Vector3 localPos = objUnlock.transform.localPosition;
        localPos.x = 0; 
        objUnlock.transform.localPosition = localPos;
    }

    public Vector3 GetLevelBtnPosition(int id)
    {
        // Out-of-range ids are clamped to the first or last stage.
        id = Mathf.Clamp(id, 0, maxLevelNum - 1);
        int mapID = id / 15;
        return arrMaps[mapID].GetButtonPos(id % 15);
    }

    public void MoveMapToLevel(int id)
    {
        scrollArea.Value = LevelId2ScrollValue(id);
        UpdateMapState();
    }

    public void MoveMapToLevelAnim(int id)
    {
        // Ignored while an eased move is running.
        if (isAnim == false)
        {
            StartCoroutine(MoveMapCoroutine(id));
        }
    }


    public void SetMap03MaObjsShowOrNot(bool isShow)
    {
        for (int i = 0; i < arrMaps.Length; i++)
        {
            if (arrMaps[i].gameObject.activeSelf)
            {
                arrMaps[i].SetMap03MaObjShowOrNot(isShow);
            }
        }
    }

    private IEnumerator MoveMapCoroutine(int id)
    {
        // Input on the scroll area is off for the whole move and turned back on at the end.
        scrollArea.collider.enabled = false;
        isAnim = true;
        float targetValue = LevelId2ScrollValue(id);
        float originValue = scrollArea.Value;

        // The duration grows with distance and stage count, e.g. 150 stages and a change of 0.5
        // give 1 + (2.5 * 1.5 - 1) * 0.5 = 2.375 seconds.
        float moveTime = MAP_MOVE_TIME_MIN + (MAP_MOVE_TIME_MAX * (LevelMapData.Instance.GetStageCount() / 100f) - 1.0f) * Mathf.Abs(targetValue - originValue);
        float startTime = Time.time;
        while (Time.time - startTime < moveTime)
        {
            yield return null;
            scrollArea.Value = easeInOutCubic(originValue, targetValue, (Time.time - startTime) / moveTime);
        }
        scrollArea.collider.enabled = true;
        isAnim = false;
    }

    private float LevelId2ScrollValue(int id)
    {
        Vector3 localPos = GetLevelBtnPosition(id);
        localPos = transContainer.InverseTransformPoint(localPos);
        // Centres the button: its depth below the container top minus half the visible length,
        // clamped, divided by the scrollable range. E.g. mapLength 15436.8, visible 1000 and depth
        // 5000 give 4500 / 14436.8 ≈ 0.31.
        return Mathf.Abs((Mathf.Clamp((-localPos.y - scrollArea.VisibleAreaLength / 2), 0, (mapLength - scrollArea.VisibleAreaLength / 2)) / (mapLength - scrollArea.VisibleAreaLength)));
    }

    private bool isMapInView(Transform obj)
    {
        // A piece counts as visible when its top edge, or the point one normal height below it,
        // lies between the area's top and that top minus the visible length; transitions use the
        // same height.
        bool ret = obj.position.y <= scrollArea.transform.position.y && obj.position.y >= scrollArea.transform.position.y - scrollArea.VisibleAreaLength;
        bool ret2 = obj.position.y - ITEM_NORMAL_HEIGHT <= scrollArea.transform.position.y && obj.position.y - ITEM_NORMAL_HEIGHT >= scrollArea.transform.position.y - scrollArea.VisibleAreaLength;
        return ret || ret2;
    }

    private int isCurrLvInScreen()
    {
        return 0;
    }

    private void UpdateMapState()
    {
        objPadTop.SetActive(isMapInView(objPadTop.transform));
        objPadBottom.SetActive(isMapInView(objPadBottom.transform));
        objTransition1.SetActive(isMapInView(objTransition1.transform));
        objTransition2.SetActive(isMapInView(objTransition2.transform));
        for (int i = 0; i < arrMaps.Length; i++)
        {
            arrMaps[i].gameObject.SetActive(isMapInView(arrMaps[i].transform));
        }
    }

    private void MoveToTopBtnClicked()
    {
        // Passes the next-to-pass level index minus one, treated as a zero-based button index and
        // clamped.
        MoveMapToLevelAnim(GameDate.GetNextWaitToPassLevelIndex() - 1);
    }

    private float easeInOutCubic(float start, float end, float value)
    {
        // value is progress from 0 to 1; the first half accelerates and the second decelerates,
        // e.g. from 0 to 1, progress 0.25 gives 0.0625 and 0.5 gives 0.5.
        value /= .5f;
        end -= start;
        if (value < 1) return end * 0.5f * value * value * value + start;
        value -= 2;
        return end * 0.5f * (value * value * value + 2) + start;
    }

    private void Update()
    {
        // Runs at most every 0.2 seconds, and only once mainMenu and both arrows exist.
        if (mainMenu.Instance && objDownArrow && objUpArrow && Time.time - lastUpdate >= ARROW_UPDATE_RATE)
        {
            lastUpdate = Time.time;
			// Tracks the button whose index equals the passed-stage count, clamped to the button
			// array.
			Vector3 levelBtnPos = mainMenu.Instance.btnsArr[Mathf.Clamp(GameDate.GetHasPassedBigLvNums(), 0, mainMenu.Instance.btnsArr.Length - 1)].transform.position;
            // The arrows appear when that button's world y leaves the band from -50 to 1010.
            objDownArrow.SetActive(levelBtnPos.y < -50);
            objUpArrow.SetActive(levelBtnPos.y > 1010);
        }
    }
}
