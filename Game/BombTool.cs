/*
 * Drives the bomb prop in two ways. A button press turns a random board sprite into a bomb after a
 * short flight, and refuses once three bombs are already on the board. A drag that starts on the
 * tool's own collider lets the player steer a selection; on release, the selected sprites explode
 * or the task is cancelled. Purchases add stock through either the generic tool popup (one bomb)
 * or the bomb popup tiers (1, 3 or 18). When BuySuccessEvent has a subscriber, the bag save and
 * purchase analytics are left to it.
 */
using UnityEngine;
using System;
using DG.Tweening;

/// <summary>
/// The bomb's circle:
/// Start() -> Move! -> (ButtonPress) -> RunBomb()		   ~~or Touch~~			OnDrag/End
///																	   			  Bomb Explosion	
/// </summary>
public class BombTool : AllTools
{
    #region Single Instance
    private BombTool() { inst = this; }
    static BombTool inst = null;
    public static BombTool Instance { get { return inst; } }
    #endregion
	public delegate void EventDelegate ();

	/// <summary>
	/// TaskFinishEvent is raised when a drag release triggers an explosion. ButtonPressEvent fires
	/// on each accepted button press, before the stock check.
	/// </summary>
	public event EventDelegate TaskFinishEvent;
	public event EventDelegate ButtonPressEvent;
	public event EventDelegate BuySuccessEvent;

	private const int maxBombCount = 3;
	public tk2dSprite maxCountHint;
	private GameObject bombBuyPopBoard;
	private GameObject target;
	/// <summary>
	/// Layer mask for "BombTool", so the raycast at drag start can only hit this tool's collider.
	/// </summary>
	int touchMask;
    /// <summary>
    /// True from the moment of an explosion until TaskFinished; every drag handler returns early in
    /// the meantime.
    /// </summary>
    bool IsExploding = false;
    public override void Start()
    {
        base.Start();
		CreateBuyPopBoard();
        touchMask = LayerMask.GetMask("BombTool");
        IsExploding = false;
    }

	/// <summary>
	/// create bomb's buy content board prefab and init it
	/// </summary>
	void CreateBuyPopBoard()
	{
		GameObject GUIObj = GameObject.FindGameObjectWithTag("MainCamera");
		Camera camera = GUIObj.GetComponent<tk2dCamera>().ScreenCamera;
		// The board is loaded from Resources, parented beside this tool, and kept hidden until
		// needed.
		bombBuyPopBoard = Instantiate(Resources.Load("BombBuyPopBoard")) as GameObject;
		bombBuyPopBoard.transform.parent = this.transform.parent;
		bombBuyPopBoard.transform.localPosition = new Vector3(0, 0, -50);
		bombBuyPopBoard.GetComponent<BombBuyPopBoard>().ResetCameraAnchor(camera);
		bombBuyPopBoard.SetActive(false);
	}

	public GameObject GetBuyConfirmBtn()
	{
		// Null until Start has created the board.
		if(bombBuyPopBoard != null)
		{
			return bombBuyPopBoard.GetComponent<BombBuyPopBoard>().buyButton1;
		}
		return null;
	}
    public override void CreateToolType()
    {
        type = PropBaseDataClass.PropID.bomb;
        idx_useItemPoint = 1;
    }

    public override void CreateToolEffect()
    {
        EffectManage.Instance.CreateBombEffect();
    }

    public override void DisplayBuyCheckBoard()
    {
        BuyPopByTools.Instance.DisplayBuyPop(BuySuccess, BuyPopByTools.BuyType.Bomb);
    }

    void BuySuccess(GameObject obj)
    {
        toolNum++;
        DisplayNum(toolNum);
        
        EffectManage.Instance.PlaySplash(transform.position);
    	if(BuySuccessEvent != null)
    	{
    		BuySuccessEvent();
    	}
    	else
    	{
        	BagControls.setBagData(type, toolNum);
        	CreateBuyItemBuriedPoint();
    	}
    }

    /// <summary>
    /// Maps the popup tier to a bomb count: one yuan gives 1, two gives 3, and ten gives 18.
    /// </summary>
    void BuySuccess(BombBuyPopBoard.BuyType type)
    {
		switch (type)
		{
		case BombBuyPopBoard.BuyType.OneYuan:
			AddByIAP(1);
			break;
		case BombBuyPopBoard.BuyType.TwoYuan:
			AddByIAP(3);
			break;
		case BombBuyPopBoard.BuyType.TenYuan:
			AddByIAP(18);
			break;
		}
    }

	void AddByIAP(int num)
	{
		toolNum += num;
		DisplayNum(toolNum);
		
		EffectManage.Instance.PlaySplash(transform.position);
		// With a subscriber present, the bag save, analytics and achievement progress below are
		// skipped.
		if(BuySuccessEvent != null)
		{
			BuySuccessEvent();
		}
		else
		{
			BagControls.setBagData(type, toolNum);
			CreateBuyItemBuriedPoint(num);
			GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.BuyBomb100, num);
		}
	}

	bool HasBought(int buyNum)
	{
		// The key combines the prop type and the pack size, e.g. "hasBoughtToolItem_bomb_3", so
		// each pack's first purchase is recorded separately.
		string key = "hasBoughtToolItem_" + type + "_" + buyNum;
		return PlayerPrefs.HasKey(key);
	}

	void SetFirstBuy(int buyNum)
	{
		string key = "hasBoughtToolItem_" + type + "_" + buyNum;
		PlayerPrefs.SetInt(key, 1);
	}

	public void CreateBuyItemBuriedPoint(int buyNum)
	{
		// Each pack size has its own analytics code; sizes other than 1, 3 and 18 send nothing.
		if(buyNum == 1)
		{
			BuriedPoint.CollectPriceItemPoint(4);
			if(!HasBought(buyNum))
			{
				BuriedPoint.CollectFirstPriceItemPoint(4);
				SetFirstBuy(buyNum);
			}
		}
		else if(buyNum == 3)
		{
			BuriedPoint.CollectPriceItemPoint(6);
			if(!HasBought(buyNum))
			{
				BuriedPoint.CollectFirstPriceItemPoint(6);
				SetFirstBuy(buyNum);
			}
		}
		else if(buyNum == 18)
		{
			BuriedPoint.CollectPriceItemPoint(7);
			if(!HasBought(buyNum))
			{
				BuriedPoint.CollectFirstPriceItemPoint(7);
				SetFirstBuy(buyNum);
			}
		}
	}

    void BombExplosion()
    {
        // Set first so that drag events arriving during the animation are ignored.
        IsExploding = true;
        SpriteManage.Instance.TouchPanDisappear(VTSprite.KilledType.ByTool);
        SubToolNum();
        AchievementManage.Instance.UseBomb();
        StopToolIcoEffect();
        StopToolIcoImage();
        EndTouch();

        // Sprites drop after 1 second, before TaskFinished at 1.8 seconds clears the using and
        // exploding flags.
        Invoke("DownSprites", 1f);
        Invoke("TaskFinished", 1.8f);//等待动画全部结束时再结束整个游戏过程
    }

    public override void TaskFinished()
    {
        IsUsing = false;
        IsExploding = false;
        ReBackOthers();
        CreateTaskFinishBuriedPoint();
    }

    /// <summary>
    /// Undoes the drag state and calls TaskFinished, so a cancelled drag also records the
    /// task-finish analytics point.
    /// </summary>
    public override void CancelTask()
    {
        StopToolIcoEffect();
        StopToolIcoImage();
        EndTouch();
        TaskFinished();
        ReBackOthers();
        if (GridsManage.Instance.CurrentLevelType == LevelType.Night)
        {
            NightManage.Instance.ClearFirePos();
        }
    }

    void DownSprites()
    {
        SpriteManage.Instance.StartDownSprites();
    }

    bool TouchStarted = false;
    public void StartTouch()
    {
        // These are subscribed on the first mouse-down on the tool. EndTouch removes them and
        // clears TouchStarted, so the next press subscribes again.
        IT_Gesture.onDraggingE += this.OnDrag;
        IT_Gesture.onDraggingEndE += this.OnDragEnd;
        IT_Gesture.onDraggingStartE += OnDragStart;
        TouchStarted = true;
    }

    public void EndTouch()
    {
        IT_Gesture.onDraggingE -= this.OnDrag;
        IT_Gesture.onDraggingEndE -= this.OnDragEnd;
        IT_Gesture.onDraggingStartE -= OnDragStart;
        TouchStarted = false;
    }

    public override void OnTouchDown(Vector2 pos)
    {
    }

    public override void OnTouch(Vector2 pos)
    {
    }

    public override void OnTouchUp(Vector2 pos)
    {
    }

    bool IsCancelDrag()
    {
        if (TeachManage.Instance.CurrTeach != null
          && TeachManage.Instance.CurrTeach.keyword.Contains("toolHitBuy"))
        {
            return true;
        }
        return false;
    }

    public void OnDragStart(DragInfo info)
    {
        if (IsExploding || IsCancelTouch(info.pos))
        {
            return;
        }
        if(IsCancelDrag())
        {
            return;
        }
        ray = viewCamera.ScreenPointToRay(info.pos);
        // The ray must hit the tool's own collider. With no stock, the buy popup opens instead of
        // starting a drag.
        if (Physics.Raycast(ray, out hitInfo, float.PositiveInfinity, touchMask) 
            && !SpriteManage.Instance.blnLook())
        {
            if (toolNum <= 0)
            {
                DisplayBuyCheckBoard();
            }
            else
            {
                IsUsing = true;
                SpriteManage.Instance.TouchBoardSavedClear();
                HideOthers();
                ReadyPlay();
            }
        }
    }

    public override void OnDrag(DragInfo info)
    {
        if (IsExploding || IsCancelTouch(info.pos))
        {
            return;
        }
        if(IsCancelDrag())
        {
            return;
        }
        // IsUsing is only set by a drag start with stock, so drags that began elsewhere do
        // nothing.
        if (IsUsing && !IsExploding)
        {
            PlayToolIcoImage(info.pos);
            SetVgbSelectedBoardPos(info.pos);
            if (GridsManage.Instance.CurrentLevelType == LevelType.Night)
            {
                NightManage.Instance.SetFirePos(info.pos);
            }
        }
    }

    public override void OnDragEnd(DragInfo info)
    {
        if (IsExploding || IsCancelTouch(info.pos))
        {
            return;
        }

        if (IsCancelDrag())
        {
            return;
        }
        if (toolNum <= 0 || !IsUsing)
        {
            return;
        }
        ResetLastTouch();
        SetVgbSelectedBoardPos(info.pos);
        SpriteManage.Instance.RemoveTouchPan(false);
        // A release with something selected explodes; otherwise the whole task is cancelled.
        if (SpriteManage.Instance.IsHaveSelected())
        {
            //can explode
            BombExplosion();
            if(TaskFinishEvent != null)
            {
                TaskFinishEvent();
            }

            if(TeachManage.Instance.CurrTeach != null)
            {
                BuriedPoint.YouXiGongNengPoint(12);
            }
        }
        else
        {
            //solve cancel
            CancelTask();
        }

        // Runs after either outcome, once the guards above have passed.
        NightManage.Instance.StartFireTip(2f, 12f);
    }

    void OnMouseDown()
    {
        // The guard stops the handlers from being added twice while a drag session is open.
        if (!TouchStarted)
        {
            StartTouch();
        }
    }

    #region Run Functions
    void RunBomb()
    {
        SubToolNum();
        StopToolIcoEffect();
        StopToolIcoImage();
        AchievementManage.Instance.UseBomb();
        // The target is picked after the stock is spent, and TaskFinished still fires after 1
        // second even when there is no target.
        target = SpriteManage.Instance.GetRandomSprite();
        if (target != null)
        {
            EffectManage.Instance.FlyToTargetEffect(transform.position, target.transform.position, 0.5f, EndFly);
        }
        Invoke("TaskFinished", 1f);
    }

    void EndFly()
    {
        if (target != null)
        {
            target.GetComponent<VTSprite>().ChangeType(LevelMapType.ToolBomb, false);
            // Once the sprite has become a bomb, the board is rechecked by CheckLessThreeLined.
            SpriteManage.Instance.CheckLessThreeLined();
        }
    }
    #endregion

    public void HideHint()
    {
        maxCountHint.FadeOut(0.5f);
    }

    public override void ButtonPress()
    {
        if (IsCancelButton())
        {
            return;
        }
		if(ButtonPressEvent != null)
		{
			// Raised before the stock check, so subscribers also see presses that end in the buy
			// popup.
			ButtonPressEvent();
		}
        if (toolNum > 0)
        {
            // When three bombs are already on the board, the hint is shown fully opaque and faded
            // out after 1.5 seconds, and no stock is spent.
            if (SpriteManage.Instance.GetToolBombCount() >= maxBombCount)
            {
                maxCountHint.gameObject.SetActive(true);
                maxCountHint.color = new Color(1, 1, 1, 1);
                Invoke("HideHint", 1.5f);
            }
            else
            {
                HideOthers();
                ReadyPlay();
                RunBomb();
            }
        }
        else
        {
            DisplayBuyCheckBoard();
        }
    }

}
