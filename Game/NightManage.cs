/*
 * Runs the darkness layer of night levels: one mask object whose lit spot follows either a tweened
 * fire object or the player's touch. On a night level, Start builds the mask and hooks
 * PlayFireMove to TargetManage.EndPlay; other level types just deactivate this object. The intro
 * move locks sprites and buttons until MoveEnd, which unlocks them, enables touch and starts a
 * repeating hint move. Touch handlers drive the mask while a line is drawn, and isMove, isTouch
 * and toDay decide which of these may run. ToDay and ToNight fade the mask out and back in.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class NightManage : gribMap
{
    public delegate void MoveEndDelegate();
    public event MoveEndDelegate MoveEndEvent;

    public delegate void TeachDelegate();
    public event TeachDelegate TeachHitEvent;
    public event TeachDelegate TeachConnectEvent;

    public GameObject[,] nightMap;
    public GameObject moveObj;

    /// <summary>
    /// Added to the mask's local Y when it is created in Start.
    /// </summary>
    public float ScaleOffsetY;

    Camera viewCamera;
    RaycastHit hitInfo;
    Ray ray;
    MoveUvMask moveMask;
    int nightMask;

    //move time 
    float moveTime = 10f;

    private static NightManage inst;

    private NightManage()
    {
        inst = this;
    }

    public static NightManage Instance
    {
        get
        {
            return inst;
        }
    }

    /// <summary>
    /// World position of the mask right after creation, used as the reference point for hint moves.
    /// </summary>
    Vector3 MaskPos;

    bool isMove = false;

    /// <summary>
    /// Reference point that MoveFire subtracts; each move sets it before the fire starts following.
    /// </summary>
    Vector3 moveMaskPos;

    bool TeachFirstTouched = false;
    bool isTouch = false;

    /// <summary>
    /// Stays false until the first full intro move ends, and while false LateUpdate locks the
    /// sprites every frame.
    /// </summary>
    bool guideMoveComplete = false;
    bool toDay = false;

    public override void Start()
    {
        base.Start();

        if (GridsManage.Instance.CurrentLevelType == LevelType.Night)
        {
            if (tk2dCamera.Instance)
            {
                viewCamera = tk2dCamera.Instance.ScreenCamera;
            }

            nightMap = new GameObject[rowNum, colNum];

            //黑暗遮罩只需要创建多一排，其他不需要创建
            GameObject grib = Instantiate(GridPb) as GameObject;
            grib.transform.parent = transform;
            grib.transform.SetLocalPositionY(grib.transform.GetLocalPositionY() + ScaleOffsetY);
            MaskPos = grib.transform.position;

            moveMask = grib.GetComponent<MoveUvMask>();

            // Touch handlers raycast against only this layer to decide whether a press lands on
            // the darkness.
            nightMask = LayerMask.GetMask("Night");

            EffectManage.Instance.CreateFirebrandEffect();
            EffectManage.Instance.CreateTorchLightEffect();

            TargetManage.Instance.EndPlay += PlayFireMove;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Gives the prefab's world Z, or 0 when no prefab is assigned.
    /// </summary>
    public float BlackMaskOffsetZ()
    {
        if (GridPb != null)
            return GridPb.transform.position.z;

        return 0;
    }

    //移动黑暗 to 白天 （过关后）
    public void ToDay()
    {
        // Stops input and any running hint before fading. toDay then blocks LateUpdate, touch,
        // SetFirePos and StartFireTip.
        if (gameObject.activeSelf)
        {
            EndTouch();

            CancelFireTip();

            moveMask.ClearMask();

            EffectManage.Instance.PlayTorchLight(MaskPos);
            moveMask.StartFadeOut();
            moveObj.SetActive(false);

            toDay = true;
        }
    }

    //移动白天 to 黑暗 （过关后）
    public void ToNight()
    {
        if (gameObject.activeSelf)
        {
            toDay = false;

            EffectManage.Instance.PlayTorchLight(MaskPos);
            moveMask.StartFadeIn();
            moveObj.SetActive(true);

            StartFireTip();

            StartTouch();
        }
    }

    //隐藏黑暗
    public void HideBlack()
    {
        if (gameObject.activeSelf)
        {
            moveMask.gameObject.SetActive(false);

            CancelFireTip();
        }
    }

    /// <summary>
    /// Converts the level's fire path cells to world positions and tweens moveObj along them.
    /// Sprites, tools and pause stay locked until MoveEnd. An empty path does nothing, so nothing
    /// gets locked.
    /// </summary>
    void PlayFireMove()
    {
        List<Vector3> movePath = new List<Vector3>();
        Vector2[] path = LevelMapData.Instance.CreateFireMovePath(GridsManage.Instance.levelIndex);
        for (int i = 0; i < path.Length; i++)
        {
            Vector3 targetPos = GridsManage.Instance.GetMapPos((int)path[i].x, (int)path[i].y);
            movePath.Add(targetPos);
        }

        //move
        if (movePath.Count > 0)
        {

            // Uses the mask's current position as the MoveFire reference here, while hint moves
            // use MaskPos.
            moveMaskPos = moveMask.transform.position;

            moveObj.transform.position = movePath[0];
            moveObj.transform.DOPath(movePath.ToArray(), moveTime, PathType.Linear, PathMode.Ignore).SetEase(Ease.Linear)
                .OnComplete(MoveEnd);

            SpriteManage.Instance.Lock();

            ToolsManage.Instance.DisableToolsButton();
            PauseButton.Instance.DisanblePauseButton();

            isMove = true;
        }
    }

    //提示或连线移动
    void PlayFireMoveForTip()
    {
        // A hint never starts over a running move, an active touch or a won level.
        if (isMove || isTouch || TargetManage.Instance.isSuccess)
            return;

        List<Vector3> movePath = new List<Vector3>();
        Vector2[] path = LevelMapData.Instance.CreateFireMovePath(GridsManage.Instance.levelIndex);

         //提示
        if (TeachManage.Instance.CurrTeach == null)
        {
            for (int i = 0; i < path.Length; i++)
            {
                Vector3 targetPos = GridsManage.Instance.GetMapPos((int)path[i].x, (int)path[i].y);
                movePath.Add(targetPos);
            }
            moveTime = 10f;
        }
        else if (TeachConnectEvent != null)
        {
            //连线
            List<Vector3> fingerPath = TeachManage.Instance.CurrTeach.fingerPath;
            for (int i = 0; i < fingerPath.Count; i++)
            {
                Vector3 targetPos = GridsManage.Instance.GetMapPos((int)fingerPath[i].x, (int)fingerPath[i].y);
                movePath.Add(targetPos);
            }
            moveTime = 2f;
        }

        //move
        if (movePath.Count > 0)
        {
            moveMaskPos = MaskPos;

            moveObj.transform.position = movePath[0];
            // It ends in EndFireTip rather than MoveEnd, so it doesn't touch buttons, touch
            // subscriptions or MoveEndEvent.
            moveObj.transform.DOPath(movePath.ToArray(), moveTime, PathType.Linear, PathMode.Ignore).SetEase(Ease.Linear)
                .OnComplete(EndFireTip);


            isMove = true;
        }
    }

    //开始点击
    public void SetFirePos(Vector3 pos)
    {
        // Presses from outside this class are ignored once day has come.
        if (toDay)
            return;

        MoveFire(viewCamera.ScreenToWorldPoint(pos));
        SoundManage.Instance.PlaySound("U_darkS1");

        isTouch = true;
    }

    //结束点击
    public void ClearFirePos()
    {
        EffectManage.Instance.StopFirebrandEffect();

        isTouch = false;
    }

    void MoveFire(Vector3 pos)
    {
        // Converts the world point into the mask's own coordinates: it is offset from moveMaskPos
        // by fixed constants, and Y is negated.
        moveMask.Move(new Vector2(pos.x - (moveMaskPos.x - 304.5f), -(pos.y - 694.0f - (moveMaskPos.y -347f))));
        EffectManage.Instance.PlayFirebrandEffect(pos);
    }

    void LateUpdate()
    {
        if (toDay)
            return;

        // While a tween runs, the lit spot follows moveObj every frame.
        if (isMove)
        {
            {
                MoveFire(moveObj.transform.position);

                if (!guideMoveComplete)
                {
                    SpriteManage.Instance.Lock();
                }
            }
        }
    }

    /// <summary>
    /// Marks the intro as complete and undoes every lock PlayFireMove applied.
    /// </summary>
    void MoveEnd()
    {
        if (!guideMoveComplete)
            guideMoveComplete = true;

        isMove = false;

        moveMask.ClearMask();
        EffectManage.Instance.StopFirebrandEffect();

        SpriteManage.Instance.UnLock();
        ToolsManage.Instance.EnableToolsButton();
        PauseButton.Instance.EnablePauseButton();

        // When any listener is subscribed to MoveEndEvent, they take over and the automatic hint
        // is not started. Otherwise the hint starts only when no connect teach is waiting and the
        // level is not won.
        if (MoveEndEvent != null)
            MoveEndEvent();
        else
        {
            if (TeachConnectEvent == null)
                if (!TargetManage.Instance.isSuccess)
                    StartFireTip();
        }

        StartTouch();
    }

    /// <summary>
    /// Defaults: the first hint comes after 2 s and then repeats every 12 s. CancelInvoke first
    /// removes every pending Invoke on this component, so only one schedule exists at a time.
    /// </summary>
    public void StartFireTip(float time = 2f, float repeatRate = 12f)
    {
        if (gameObject.activeSelf && !toDay)
        {
            CancelInvoke();
            InvokeRepeating("PlayFireMoveForTip", time, repeatRate);
        }
    }

    public void CancelFireTip()
    {
        // Acts only while a move runs. When nothing is moving, the scheduled repeat stays in
        // place.
        if (gameObject.activeSelf && isMove)
        {
            CancelInvoke();
            // The tween is killed without firing its OnComplete, so EndFireTip is called directly
            // to clear the mask and unlock the sprites.
            moveObj.transform.DOKill();
            EndFireTip();
        }
    }

    void EndFireTip()
    {
        isMove = false;

        moveMask.ClearMask();
        EffectManage.Instance.StopFirebrandEffect();

        SpriteManage.Instance.UnLock();
    }

    /// <summary>
    /// The touch and left-mouse events share the same three handlers.
    /// </summary>
    public void StartTouch()
    {
        IT_Gesture.onTouchE += OnTouch;
        IT_Gesture.onTouchUpE += OnTouchUp;
        IT_Gesture.onTouchDownE += OnTouchDown;

        IT_Gesture.onMouse1E += OnTouch;
        IT_Gesture.onMouse1UpE += OnTouchUp;
        IT_Gesture.onMouse1DownE += OnTouchDown;
    }

    public void EndTouch()
    {
        IT_Gesture.onTouchE -= OnTouch;
        IT_Gesture.onTouchUpE -= OnTouchUp;
        IT_Gesture.onTouchDownE -= OnTouchDown;

        IT_Gesture.onMouse1E -= OnTouch;
        IT_Gesture.onMouse1UpE -= OnTouchUp;
        IT_Gesture.onMouse1DownE -= OnTouchDown;
    }

    void OnDestroy()
    {
        // Clears every DOTween tween, not only the ones this object started.
        DG.Tweening.DOTween.Clear();
        EndTouch(); 
    }

    /// <summary>
    /// Returns true when the touch should be ignored. The checks run in order: missing camera,
    /// daytime, or a second touch whose fingerId is not 0. After that, a raycast on all layers
    /// decides by hit name. UIMask is accepted, BlackBG is accepted once for TeachHitEvent and
    /// ignored otherwise, Button is ignored, and any other hit or no hit is accepted.
    /// </summary>
    bool IgnoreTouch(Vector2 pos)
    {

        if (viewCamera == null)
            return true;

        if (toDay)
            return true;

        if (IT_Gesture.GetTouch(1).fingerId != 0)
        {
            return true;
        }

        ray = viewCamera.ScreenPointToRay(pos);
        if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity))
        {
            string name = hitInfo.transform.gameObject.name;
            if (name.Contains("UIMask"))
                return false;
            else if (name.Contains("BlackBG"))
            {
                if (TeachHitEvent != null)
                {
                    TeachHitEvent();
                    // Clearing the event makes the teach hit fire only once; later BlackBG hits
                    // are ignored.
                    TeachHitEvent = null;

                    return false;
                }
                else
                    return true;
            }
            else if (name.Contains("Button"))
            {
                return true;
            }
            
            return false;
        }

        return false;
    }

    public void OnTouchDown(Vector2 pos)
    {
        if (IgnoreTouch(pos))
            return;

        ray = viewCamera.ScreenPointToRay(pos);
        // Only a press on the night layer stops the hint and marks a touch. During a connect
        // teach, only the first such press moves the fire.
        if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity, nightMask))
        {
            CancelFireTip();

            if (TeachConnectEvent == null || !TeachFirstTouched)
            {
                MoveFire(viewCamera.ScreenToWorldPoint(pos));
                SoundManage.Instance.PlaySound("U_darkS1");
                TeachFirstTouched = true;
            }

            isTouch = true;
        }
    }

    public void OnTouch(Vector2 pos)
    {
        if (IgnoreTouch(pos))
            return;

        ray = viewCamera.ScreenPointToRay(pos);
        if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity, nightMask))
        {
            // Reacts only when the drawn line is nonempty and its length has changed. For example,
            // growing from 2 to 3 sprites snaps the mask once to the cell under the finger, and
            // further moves at 3 do nothing.
            if (SpriteManage.Instance.touchList.Count > 0 && SpriteManage.Instance.touchList.Count != saveLineNum)
            {
                saveLineNum = SpriteManage.Instance.touchList.Count;

                Vector3 posTouch = viewCamera.ScreenToWorldPoint(pos);
                int row = GridsManage.Instance.GetRowAnColByPos(posTouch).row;
                int col = GridsManage.Instance.GetRowAnColByPos(posTouch).col;
                moveMask.FixedMask(row, col);

                EffectManage.Instance.PlayFirebrandEffect(GridsManage.Instance.GetMapPos(row, col));
            }
        }
    }

    /// <summary>
    /// Line length handled last by OnTouch; OnTouchUp resets it to 0.
    /// </summary>
    int saveLineNum = 0;

    public void OnTouchUp(Vector2 pos)
    {
        // Only a touch that began on the night layer clears the mask here.
        if (isTouch)
        {
            saveLineNum = 0;

            moveMask.ClearMask();
            EffectManage.Instance.StopFirebrandEffect();

            // During a connect teach, the hint is restarted at once and rechecked every 0.5 s.
            // PlayFireMoveForTip skips while a 2 s move is still running.
            if (TeachConnectEvent != null)
            {
                TeachConnectEvent();

                StartFireTip(0, 0.5f);
            }
            else
            {
                StartFireTip();
            }

            isTouch = false;
        }
    }

    List<GridsManage.RowAnCol> saveList = new List<GridsManage.RowAnCol>();

    /// <summary>
    /// Saved cells are lit again by SetLight whenever a line has 3 or more sprites, and only
    /// LightOff clears them.
    /// </summary>
    public void SaveLine(int row, int col)
    {
        if (nightMap.Length == 0)
        {
            return;
        }

        GridsManage.RowAnCol tem = new GridsManage.RowAnCol();
        tem.row = row;
        tem.col = col;
        saveList.Add(tem);
    }

    public void LightOn(Vector3 pos)
    {
        LightOn(GridsManage.Instance.GetRowAnColByPos(pos).row, GridsManage.Instance.GetRowAnColByPos(pos).col);
    }

    public void LightOn(int row, int col)
    {
        if (nightMap.Length == 0)
        {
            return;
        }
        SetLight(row, col);
    }

    /// <summary>
    /// First re-darkens every hidden cell, then lights the 3×3 block around the given cell, clipped
    /// to the grid. For example, (0,0) lights only (0,0), (0,1), (1,0) and (1,1). Cells of a line
    /// with at least 3 sprites, and saved cells, are lit as well.
    /// </summary>
    void SetLight(int row, int col)
    {
        //坐标判断
        int r = row;
        int l = col;

        for (int i = 0; i < rowNum; i++)
        {
            for (int j = 0; j < colNum; j++)
            {
                if (nightMap[i, j] != null && nightMap[i, j].activeSelf == false)
                {
                    nightMap[i, j].SetActive(true);
                }
            }
        }

        for (int i = 0; i < 9; i++)
        {
            switch (i)
            {
                //左
                case (0):
                    r = row; l = col - 1;
                    break;
                //中
                case (1):
                    r = row; l = col;
                    break;
                //右
                case (2):
                    r = row; l = col + 1;
                    break;
                //左上
                case (3):
                    r = row - 1; l = col - 1;
                    break;
                //中上
                case (4):
                    r = row - 1; l = col;
                    break;
                //右上
                case (5):
                    r = row - 1; l = col + 1;
                    break;
                //左下
                case (6):
                    r = row + 1; l = col - 1;
                    break;
                //中下
                case (7):
                    r = row + 1; l = col;
                    break;
                //右下
                case (8):
                    r = row + 1; l = col + 1;
                    break;
            }
            if (r >= 0 && r < rowNum && l >= 0 && l < colNum && nightMap[r, l] != null)
            {
                nightMap[r, l].SetActive(false);
            }
        }

        if (SpriteManage.Instance.touchList.Count >= 3)
        {
            for (int j = 0; j < SpriteManage.Instance.touchList.Count; j++)
            {
                r = SpriteManage.Instance.touchList[j].GetComponent<VTSprite>().Row;
                l = SpriteManage.Instance.touchList[j].GetComponent<VTSprite>().Col;
                if (nightMap[r, l] != null)
                {
                    nightMap[r, l].SetActive(false);
                }
            }

            for (int j = 0; j < saveList.Count; j++)
            {
                nightMap[saveList[j].row, saveList[j].col].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Lights one cell without re-darkening the others.
    /// </summary>
    public void LightOnOne(int row, int col)
    {
        if (nightMap.Length == 0)
        {
            return;
        }
        if (nightMap[row, col] != null)
            nightMap[row, col].SetActive(false);
    }

    /// <summary>
    /// Re-darkens every cell and forgets the saved line cells.
    /// </summary>
    public void LightOff()
    {
        if (nightMap.Length == 0)
        {
            return;
        }

        for (int i = 0; i < rowNum; i++)
        {
            for (int j = 0; j < colNum; j++)
            {
                if (nightMap[i, j] != null && nightMap[i, j].activeSelf == false)
                {
                    nightMap[i, j].SetActive(true);
                }
            }
        }
        saveList.Clear();
    }
}
