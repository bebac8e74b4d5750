/*
 * Handles the torch item. Pressing the button with items left turns night to day for counted steps
 * and uses one item; with none left it opens the purchase pop-up. CheckSteps counts the steps down
 * and returns the board to night when they run out.
 */
using UnityEngine;

public class FireTool : AllTools
{
	public delegate void EventDelegate();
	
	
	private int usageSteps;
	
	private int beginStep;
	
	private static FireTool inst;
	
	public event EventDelegate ButtonPressEvent;
	
	public event EventDelegate BuySuccessEvent;
	
	public static FireTool Instance
	{
		get
		{
			return inst;
		}
	}
	
	private FireTool()
	{
		inst = this;
	}
	
	public override void Start()
	{
		base.Start();
	}
	
	public override void CreateToolType()
	{
		this.type = PropBaseDataClass.PropID.torch;
		idx_useItemPoint = 4;
	}
	
	public override void CreateToolEffect()
	{
	}
	
	private void BuySuccess(GameObject obj)
	{
		this.toolNum++;
		this.DisplayNum(this.toolNum);
		EffectManage.Instance.PlaySplash(base.transform.position);
		
		if(BuySuccessEvent != null)
			BuySuccessEvent();
		else
		{
			BagControls.setBagData(type,toolNum);
			CreateBuyItemBuriedPoint();
		}
		
		//道具购买成功点 火把道具
		BuriedPoint.CollectGemItemPoint(4);
	}
	
	private bool CheckIsGridMapNull(Vector3 pos)
	{
		if (!GridsManage.Instance.IsPosInLeveDatalGrid(viewCamera.ScreenToWorldPoint(pos)))
		{
			return true;
		}
		return false;
	}
	
	public override void TaskFinished()
	{
		ReBackOthers();

		CreateTaskFinishBuriedPoint();
	}
	
	public override void CancelTask()
	{		
		StopToolIcoEffect();
		
		this.TaskFinished();
	}
	
	private void RunFire()
	{
		// Each use adds three steps, so a second torch before the first runs out gives 3 + 3 = 6.
		usageSteps += 3;
		NightManage.Instance.ToDay();
		this.SubToolNum();
		// The button-side task ends after 1 s, while daylight lasts until CheckSteps reaches zero.
		Invoke("CancelTask",1.0f);
	}

	private void StopFire()
	{
		IsUsing = false;
		beginStep = 0;
		usageSteps = 0;
		NightManage.Instance.ToNight();
	}
	
	/// <summary>
	/// Skipped once the level target is reached. After one torch, the third call brings usageSteps
	/// from 3 to 0 and restores night.
	/// </summary>
	public void CheckSteps()
	{
		if (TargetManage.Instance.isSuccess)
		{
			return;
		}
		
		if (IsUsing && usageSteps > 0)
		{
			usageSteps--;
			
			if (usageSteps == 0)
			{
				StopFire();
				IsUsing = false;
			}
		}
	}
	
	
	public override void ButtonPress()
	{
		if(IsCancelButton())
			return;

		// When the tutorial keyword is "toolShow_torch", the press only raises the event and no
		// torch is used.
		if (ButtonPressEvent != null)
		{
			var currTeach = TeachManage.Instance.CurrTeach.keyword;
			ButtonPressEvent();
			if(currTeach == "toolShow_torch")
				return;
		}
		
		if (this.toolNum > 0)
		{
			ReadyPlay();
			RunFire();

			if(TeachManage.Instance.CurrTeach != null)
			{
				//游戏功能埋点
				BuriedPoint.YouXiGongNengPoint(12);
			}

		}
		else
		{
			DisplayBuyCheckBoard();
		}
	}
	
	public override void DisplayBuyCheckBoard()
	{
		BuyPopByTools.Instance.DisplayBuyPop(BuySuccess, BuyPopByTools.BuyType.Fire);
	}
	
}
