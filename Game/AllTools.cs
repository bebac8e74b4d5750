/*
 * Base class for in-game tool buttons. It holds the item count, shown by up to four digit sprites
 * and persisted through BagControls under the tool's PropID. Start runs a fixed sequence: the
 * subclass sets its type and effect, layer masks and the tk2d screen camera are cached, the count
 * is loaded, and an idle shake is scheduled every ten seconds. Subclasses handle presses and
 * touches through virtual hooks and use the helpers here for spending items, teach-mode counts,
 * board-cell highlighting, pausing other controls and analytics. The isTeaching flag makes the
 * shown count temporary until the next spend reloads it from the bag.
 */
using UnityEngine;
using DG.Tweening;

public abstract class AllTools : MonoBehaviour
{
    public GameObject touchMoveIco;
    public GameObject toolIco;
    public tk2dSprite num01;
    public tk2dSprite num02;
    public tk2dSprite num03;
    public tk2dSprite num04;
    public Camera viewCamera;
    public RaycastHit hitInfo;
    public Ray ray;

    /// <summary>
    /// Set by CreateToolType; keys the bag entry, the first-purchase PlayerPrefs key and the
    /// default teach check.
    /// </summary>
    protected PropBaseDataClass.PropID type;
    protected int idx_useItemPoint; // 道具索引
    public Vector3 hitPoint;
    protected int toolNum;
    protected bool isTeaching;

    bool _isUsing;
    public bool IsUsing
    {
        get { return _isUsing; }
        set { _isUsing = value; }
    }
    /// <summary>
    /// Layer masks built by CreateMask, each from a single named layer.
    /// </summary>
    protected int VBMask, NVBMask, BOXMask, BlackBGMask;

    /// <summary>
    /// Captured at the end of Start so ResetPosition can return the button to where it started.
    /// </summary>
    protected Vector3 originPos;

    protected Vector3 effectPlayPos;

    /// <summary>
    /// Gets the type of the tool.
    /// </summary>
    /// <value>
    /// The type of the tool.
    /// </value>
    public PropBaseDataClass.PropID ToolType
    {
        get { return type; }
    }


    //初始化工具类型  【类型和public一致  【如果数量保存在个人数据中 文件用 个人数据 初始化个人数据文件来源】 【如果数量不保存在个人数据中 会显示为默认值】
    public abstract void CreateToolType();
    //创建工具使用的效果 【类似 导弹锁定图标】
    public abstract void CreateToolEffect();

    public virtual void Start()
    {
        // CreateToolType must run first because ResetToolNum reads the bag entry for type.
        CreateToolType();

        CreateToolEffect();

        CreateMask();

        CreateTouchCamera();

        ResetToolNum();

        StartShaking();
        // Shaking first fires after ten seconds, so this still records the unshaken position.
        this.originPos = this.transform.position;
    }

    public void ResetPosition()
    {
        this.transform.position = originPos;
    }

    void CreateMask()
    {
        NVBMask = LayerMask.GetMask(new string[] { "NVB" });

        VBMask = LayerMask.GetMask(new string[] { "VB" });
        BOXMask = LayerMask.GetMask(new string[] { "Box" });

        BlackBGMask = LayerMask.GetMask(new string[] { "BlackBG" });
    }
    void CreateTouchCamera()
    {
        viewCamera = tk2dCamera.Instance.ScreenCamera;
    }

    void StartShaking()
    {
        // Inactive objects get no schedule; ButtonEnable calls this again to restart it.
        if (this.gameObject.activeSelf)
        {
        // Cancelling first keeps repeated calls from stacking several ten-second repeats.
        StopShaking();
        InvokeRepeating("Shaking", 10, 10);
        }
    }

    void StopShaking()
    {
        CancelInvoke("Shaking");
    }

    public void SetToolNumForTeach()
    {
        // Teach mode shows zero without writing the bag; AddToolNum then skips persisting, and the
        // next SubToolNum reloads the real count.
        toolNum = 0;
        DisplayNum(toolNum);
        isTeaching = true;
    }

    public void ResetToolNum()
    {
        toolNum = BagControls.getBagData(type);

        if (DebugManage.Instance != null)
        {
            // When a DebugManage exists, its value replaces the bag count, on screen and in
            // memory, until a later bag write stores it.
            toolNum = DebugManage.Instance.ResetToolNum();
        }
        DisplayNum(toolNum);
    }
    public void AddToolNum(int num)
    {
        toolNum += num;

        if (!isTeaching)
        {
            BagControls.setBagData(type, toolNum);
        }
        DisplayNum(toolNum);
    }

    /// <summary>
    /// Callers must check toolNum &gt; 0 first; outside teach mode this decrements and stores with
    /// no floor. Example: a count of 3 becomes 2 both in memory and in the bag.
    /// </summary>
    public void SubToolNum()
    {
        if (isTeaching)
        {
            // In teach mode the count is not decremented. Half a second later ResetToolNum
            // restores the stored value, and the flag is cleared so the next spend is real.
            Invoke("ResetToolNum", 0.5f);
            isTeaching = false;
        }
        else
        {
            BagControls.setBagData(type, --toolNum);
        }
        DisplayNum(toolNum);

        if (TeachManage.Instance.CurrTeach != null)
        {
            BuriedPoint.CollectUseItemPoint(idx_useItemPoint);
        }
    }

    /// <summary>
    /// Digits are right-aligned: num04 shows ones, num03 tens, num02 hundreds and num01 thousands,
    /// each sprite named by the prefix plus one digit. Example: 47 shows 4 on num03 and 7 on num04;
    /// 305 shows 3, 0, 5 on num02 to num04. Values below 0 or above 9999 leave all four hidden.
    /// </summary>
    public void DisplayNum(int num)
    {
        num01.gameObject.SetActive(false);
        num02.gameObject.SetActive(false);
        num03.gameObject.SetActive(false);
        num04.gameObject.SetActive(false);
        if (num >= 0 && num < 10)
        {
            //显示最右边
            num04.gameObject.SetActive(true);
            num04.spriteId = num04.GetSpriteIdByName("play_num_6" + num.ToString());
        }
        else if (num >= 10 && num < 100)
        {
            //显示右边两边
            num03.gameObject.SetActive(true);
            num04.gameObject.SetActive(true);
            num03.spriteId = num01.GetSpriteIdByName("play_num_6" + (num / 10).ToString());
            num04.spriteId = num02.GetSpriteIdByName("play_num_6" + (num % 10).ToString());
        }
        else if (num >= 100 && num < 1000)
        {
            //显示右边三个
            num02.gameObject.SetActive(true);
            num03.gameObject.SetActive(true);
            num04.gameObject.SetActive(true);
            num02.spriteId = num02.GetSpriteIdByName("play_num_6" + (num / 100).ToString());
            num03.spriteId = num03.GetSpriteIdByName("play_num_6" + (num / 10 % 10).ToString());
            num04.spriteId = num04.GetSpriteIdByName("play_num_6" + (num % 10).ToString());
        }
        else if (num >= 100 && num < 10000)
        {
            num01.gameObject.SetActive(true);
            num02.gameObject.SetActive(true);
            num03.gameObject.SetActive(true);
            num04.gameObject.SetActive(true);
            num01.spriteId = num01.GetSpriteIdByName("play_num_6" + (num / 1000).ToString());
            num02.spriteId = num02.GetSpriteIdByName("play_num_6" + (num / 100 % 10).ToString());
            num03.spriteId = num03.GetSpriteIdByName("play_num_6" + (num / 10 % 10).ToString());
            num04.spriteId = num04.GetSpriteIdByName("play_num_6" + (num % 10).ToString());
        }
    }


    /// <summary>
    /// The same handlers serve touch and onMouse1 events; each call adds another subscription, so
    /// calls should pair with EndTouch.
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
        // Removing the handlers from these static events keeps a destroyed tool from receiving
        // input; OnDestroy calls this.
        IT_Gesture.onTouchE -= OnTouch;
        IT_Gesture.onTouchUpE -= OnTouchUp;
        IT_Gesture.onTouchDownE -= OnTouchDown;
        IT_Gesture.onMouse1E -= OnTouch;
        IT_Gesture.onMouse1UpE -= OnTouchUp;
        IT_Gesture.onMouse1DownE -= OnTouchDown;
    }

    public void Shaking()
    {
        gameObject.GetComponent<tk2dCameraAnchor>().enabled = false;
        this.transform.DOShakePosition(1, new Vector3(5, 5, 0), 30, 90, false);
    }

    public virtual void ButtonEnable()
    {
        gameObject.GetComponent<tk2dButton>().enabled = true;
        StartShaking();
    }

    public virtual void ButtonDisable()
    {
        gameObject.GetComponent<tk2dButton>().enabled = false;
        StopShaking();
    }
    /// <summary>
    /// True only for the four in-game purchase products listed; every other product number returns
    /// false.
    /// </summary>
    public bool IsRightNoIap(iapControl.IapProductNo type)
    {
        if (type == iapControl.IapProductNo.BuyBombInGame || type == iapControl.IapProductNo.BuyLeiDaInGame || type == iapControl.IapProductNo.AddStepsForOneInGame || type == iapControl.IapProductNo.HeroPosTransPropInGame)
        {
            return true;
        }
        else
        {
            return false;
        }

    }


    #region
    public void PlayToolIcoEffect()
    {
        this.toolIco.transform.localScale = Vector3.one;
        // z is moved to -3 while the effect plays; StopToolIcoEffect puts it back to -1.
        this.toolIco.transform.localPosition = new Vector3(this.toolIco.transform.localPosition.x, this.toolIco.transform.localPosition.y, -3f);
        // Killing a running tween and resetting the scale stops a fresh press from stacking shakes
        // on an already scaled icon.
        if (DOTween.IsTweening(toolIco.transform))
        {
            this.toolIco.transform.localScale = Vector3.one;
            DOTween.Kill(toolIco.transform);
        }
        toolIco.transform.DOShakeScale(1, .5f, 10, 90);
        Vector3 vector = this.transform.localPosition;
        vector = new Vector3(vector.x, vector.y, vector.z - 2.5f);
        EffectManage.Instance.PlayToolTouch(vector);
    }

    public void StopToolIcoEffect()
    {
        this.toolIco.transform.localPosition = new Vector3(this.toolIco.transform.localPosition.x, this.toolIco.transform.localPosition.y, -1f);
        EffectManage.Instance.StopToolTouch();
    }

    public void PlayToolShineEffectDelay(float delayTime)
    {
        Invoke("PlayToolShineEffect", delayTime);
    }
    public void PlayToolShineEffect()
    {
        EffectManage.Instance.PlayToolShineEffect(this.transform.localPosition);
    }



    #endregion

    public virtual void OnDestroy()
    {
        // DOTween.Clear kills and clears every DOTween tween, not only this tool's.
        DOTween.Clear();
        EndTouch();
    }

    #region
    public virtual void PlayToolIcoImage(Vector2 pos)
    {

        if (!touchMoveIco.activeSelf)
        {
            touchMoveIco.SetActive(true);
        }
        Vector3 pp = viewCamera.ScreenToWorldPoint(pos);
        touchMoveIco.transform.position = new Vector3(pp.x, pp.y, -10);
    }
    public virtual void StopToolIcoImage()
    {
        touchMoveIco.SetActive(false);
    }
    #endregion

    #region
    #region 基础公用
    /// <summary>
    /// Determines whether [is cancel touch] [the specified position].
    /// </summary>
    /// <param name="pos">The position.</param>
    /// <returns></returns>
    public bool IsCancelTouch(Vector2 pos)
    {
        // Any of these cancels the touch: IT_Gesture.GetTouch(1) reporting a fingerId other than
        // 0, no view camera, or the level already won.
        if (IT_Gesture.GetTouch(1).fingerId != 0 || viewCamera == null || TargetManage.Instance.isSuccess)
        {
            return true;
        }
        // During the two bomb teach steps named below, touches are ignored.
        if (TeachManage.Instance.CurrTeach != null)
        {
            if (TeachManage.Instance.CurrTeach.keyword == "toolShow_bomb")
            {
                return true;
            }
            if (TeachManage.Instance.CurrTeach.keyword == "toolHitUse_bomb")
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 设置能 放置炸弹的 VGB选中空档
    /// </summary>
    /// <param name="pos">设置到的位置  Vector2  touch.pos </param>
    public void SetVgbSelectedBoardPos(Vector2 pos)
    {
        // Off-grid positions clear both the remembered cell and the highlight.
        if (GridsManage.Instance.IsPosInLeveDatalGrid(viewCamera.ScreenToWorldPoint(pos)))
        {
            GridsManage.RowAnCol info = GridsManage.Instance.GetRowAnColByPos(viewCamera.ScreenToWorldPoint(pos));
            // The highlight is redrawn only when the cell changes, so dragging within one cell
            // does no extra work.
            if (saveLast.row != info.row || saveLast.col != info.col)
            {
                this.saveLast = info;
                SpriteManage.Instance.DisplayTouchPlateToBomb(info.row, info.col);

            }
            IsUsing = true;
        }
        else
        {
            ResetLastTouch();
            SpriteManage.Instance.RemoveTouchPan(false);
        }
    }
    /// <summary>
    /// Last highlighted cell; ResetLastTouch sets it to -1, -1 so the next grid cell always counts
    /// as new.
    /// </summary>
    GridsManage.RowAnCol saveLast;

    public void ResetLastTouch()
    {
        saveLast.row = -1;
        saveLast.col = -1;
    }
    /// <summary>
    /// 隐藏其他东西恢复
    /// </summary>
    public void ReBackOthers()
    {
        SpriteManage.Instance.ResumePlay();
        HeroManage.Instance.EnableHero();
        ToolsManage.Instance.EnableToolsButton();
        PauseButton.Instance.EnablePauseButton();
    }
    /// <summary>
    /// 隐藏其他东西
    /// </summary>
    public void HideOthers()
    {
        // Pairs with ReBackOthers, which undoes each of these four steps in the same order.
        SpriteManage.Instance.PausePlay();
        HeroManage.Instance.DisableHero();
        ToolsManage.Instance.DisableToolsButton();
        PauseButton.Instance.DisanblePauseButton();
    }
    public virtual void ReadyPlay()
    {
        // Resetting the last cell makes the first hovered grid cell always highlight.
        IsUsing = true;
        PlayToolIcoEffect();
        PlayToolShineEffect();
        ResetLastTouch();
    }
    #endregion
    #endregion

    #region 新手引导控制
    /// <summary>
    /// Determines whether [is cancel button].
    /// </summary>
    /// <returns></returns>
    public bool IsCancelButton()
    {
        // Presses are ignored while SpriteManage reports blnLook or while the level is won.
        if (SpriteManage.Instance.blnLook() || TargetManage.Instance.isSuccess)
        {
            return true;
        }
        if (TeachManage.Instance.CurrTeach != null)
        { //关于使用 道具 的浮空提示判定
            // A teach step whose keyword contains toolShow is finished by the press, and the press
            // is consumed without using the tool.
            if (TeachManage.Instance.CurrTeach.keyword.Contains("toolShow"))
            {
                TeachManage.Instance.FinishPlayingTeach();//关闭浮空提示
                return true;//本次点击 取消玩家实际使用道具 只完成了 查看道具的提示步骤
            }
        }
        return false;
    }
    #endregion

    #region 首次购买金币记录
    /// <summary>
    /// 是否曾经购买过
    /// </summary>
    /// <returns></returns>
    private bool HasBought()
    {
        // One PlayerPrefs key per PropID; the key's existence alone marks a past purchase.
        string strTem = "hasBoughtToolItem_" + type.ToString();
        return PlayerPrefs.HasKey(strTem);
    }
    /// <summary>
    /// 设置成购买过
    /// </summary>
    private void SetFirstBuy()
    {
        string strTem = "hasBoughtToolItem_" + type.ToString();
        PlayerPrefs.SetInt(strTem, 1);
    }
    /// <summary>
    /// Creates the buy item buried point.
    /// </summary>
    public void CreateBuyItemBuriedPoint()
    {
        BuriedPoint.CollectPriceItemPoint(4);
        if (!HasBought())
        {
            // The first-purchase record is sent once per tool type, then the key is set so later
            // buys skip it.
            BuriedPoint.CollectFirstPriceItemPoint(4);
            SetFirstBuy();
        }
        BuriedPoint.YouXiGongNengPoint(11);
    }
    #endregion
    /// <summary>
    /// Creates the task finish bured point.
    /// </summary>
    public void CreateTaskFinishBuriedPoint()
    {
        BuriedPoint.CollectGuanKaShiYongDaoJuPoint(GridsManage.Instance.levelIndex);
    }

    public virtual bool IsTeachComplete()
    {
        // PropID is cast to int for the teach lookup; subclasses may override this with their own
        // check.
        return TeachManage.IsToolTeachComplete((int)type);
    }

    #region  预留方法
    /// <summary>
    /// Tasks the finished.
    /// </summary>
    public virtual void TaskFinished()
    {
    }

    public virtual void CancelTask()
    {
        
    }
    public virtual void OnTouchDown(Vector2 pos)
    { }

    public virtual void OnTouch(Vector2 pos)
    { }

    public virtual void OnTouchUp(Vector2 pos)
    { }
    public virtual void OnDrag(DragInfo info)
    { }

    public virtual void OnDragEnd(DragInfo info)
    { }
    public virtual void ButtonPress()
    { }
    public abstract void DisplayBuyCheckBoard();
    #endregion
}
