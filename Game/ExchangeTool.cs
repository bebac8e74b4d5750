/*
 * Runs the swap-position item as a small state machine: a button press arms it, a touch on a
 * linkable board sprite marks the first pick, and a touch on a different one starts timed effects.
 * After a delay the two cells are swapped in the board data and the tool count drops by one. Each
 * selection step reads the ray and hitInfo filled by the raycast made just before it. Buying
 * through the purchase pop-up adds one item, and tutorial code can listen to events raised at each
 * step.
 */
using UnityEngine;
using System.Collections;

public class ExchangeTool : AllTools
{
	public delegate void ButtonPressDelegate();
	
	public delegate void TeachDelegate();
	
	/// <summary>
	/// This class sets only Ready, the two waiting states and Playing, and ReadyPlay arms the tool
	/// only from Ready.
	/// </summary>
	private enum FSMState
	{
		Ready,
		WaitingForFirPress,
		WaitingForSecPress,
		Playing,
		Buy,
		Disable
	}
	
	private FSMState curState;
	
	private static ExchangeTool inst;
	
	private VTSprite hitSpriteFirst;
	
	private VTSprite hitSpriteSecond;
	
	/// <summary>
	/// Board world positions of the two picks; both are reset to zero once the swap is applied.
	/// </summary>
	private Vector3 firstPos = Vector3.zero;
	
	private Vector3 secondPos = Vector3.zero;
	
	public event ButtonPressDelegate ButtonPressEvent;
	
	public event TeachDelegate EndExchangePickFirst;
	
	public event TeachDelegate EndExchangePickSecond;
	
	public event TeachDelegate EndExchangeStep3;
	
	public event TeachDelegate BuySuccessEvent;
	
	public static ExchangeTool Instance
	{
		get
		{
			return inst;
		}
	}
	
	private ExchangeTool()
	{
		inst = this;
	}
	
	public override void Start()
	{
		base.Start();
		this.curState = FSMState.Ready;
	}
	
	public override void CreateToolType()
	{
		this.type = PropBaseDataClass.PropID.changePosition;
		idx_useItemPoint = 3;
	}
	
	public override void CreateToolEffect()
	{
		EffectManage.Instance.CreateExchangeEffect();
	}
	
	/// <summary>
	/// Purchase callback: it always adds one item, updates the count and records the gem purchase.
	/// When a tutorial listens on BuySuccessEvent, that listener is raised instead of the bag save
	/// and buy record.
	/// </summary>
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
		
		//道具购买成功点
		BuriedPoint.CollectGemItemPoint(3);
	}
	
	/// <summary>
	/// Returns true, which swallows the touch, only while the tutorial is incomplete and the first
	/// hit's name contains "BlackBG"; any other hit lets the touch go on.
	/// </summary>
	private bool ForceRunForTeach(Vector2 pos)
	{
		if ((!IsTeachComplete()))
		{
			ray = viewCamera.ScreenPointToRay(pos);
			
			if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity))
			{
				if (hitInfo.transform.gameObject.name.Contains("BlackBG"))
				{
					return true;
				}
				else if (hitInfo.transform.gameObject.name.Contains("sprite_"))
				{
					return false;
				}
			}
		}	
		
		return false;
	}
	
	/// <summary>
	/// True when the screen point maps to no board cell, or to a cell whose level data is zero.
	/// </summary>
	private bool CheckIsGridMapNull(Vector3 pos)
	{
		if (!GridsManage.Instance.IsPosInLeveDatalGrid(viewCamera.ScreenToWorldPoint(pos)))
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Raycasts against VBMask and passes the hit to the step for the current state; in Playing or
	/// any other state a hit does nothing.
	/// </summary>
	private void Exchaging(Vector2 pos)
	{
		ray = viewCamera.ScreenPointToRay(pos);
		if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity, VBMask))
		{
			switch (curState)
			{
				case FSMState.WaitingForFirPress:			
					this.CheckFirstSelected();
					break;
				
				case FSMState.WaitingForSecPress:
					this.CheckSecondSelected();
					break;
			}
		}
	}
	
	/// <summary>
	/// The order is cancel check, then tutorial filter, then board check. A touch off the board or
	/// on an empty cell cancels the whole task, except while the swap is playing.
	/// </summary>
	public override void OnTouchUp(Vector2 pos)
	{
		if (IsCancelTouch(pos))
			return;
		
		
		if(ForceRunForTeach(pos))
			return;
		
		
		if (CheckIsGridMapNull(pos))
		{
			if (this.curState != FSMState.Playing)
				this.CancelTask();
			return;
		}
		
		
		this.Exchaging(pos);
	}
	
	/// <summary>
	/// A sprite that fails isCanLined leaves the state unchanged, so the player can touch again.
	/// </summary>
	private void CheckFirstSelected()
	{
		hitSpriteFirst = hitInfo.transform.GetComponent<VTSprite>();
		if (hitSpriteFirst.isCanLined())
		{
			firstPos = hitSpriteFirst.transform.position;
			EffectManage.Instance.PlayExchangeBox(firstPos);
			hitSpriteFirst.LightToNight();
			this.CheckTeachOne();
			this.curState = FSMState.WaitingForSecPress;
		}
	}
	
	private void CheckSecondSelected()
	{
		hitSpriteSecond = hitInfo.transform.GetComponent<VTSprite>();
		
		// Touching the first sprite again is ignored by comparing instance IDs.
		if (hitSpriteSecond.isCanLined() && hitSpriteSecond.GetInstanceID() != hitSpriteFirst.GetInstanceID())
		{
			secondPos = hitSpriteSecond.transform.position;
			EffectManage.Instance.PlayExchangeBox(secondPos);
			
			hitSpriteSecond.LightToNight();
			
			StartCoroutine(PlayFlashEffect(firstPos));
			StartCoroutine(PlayFlashEffect(secondPos));
			
			// Both flash coroutines restore the sprites at 1.0 s, and the data swap runs later, at
			// 1.425 s.
			Invoke("ExchangeVESprite", 1.425f);
			
			this.StopToolIcoEffect();
			
			this.CheckTeachTwo();
			
			this.curState = FSMState.Playing;
		}
	}
	
	/// <summary>
	/// Two copies of this run at once. The first to reach the restore clears both references, so
	/// the other finds null and skips them.
	/// </summary>
	private IEnumerator PlayFlashEffect(Vector3 pos)
	{
		yield return new WaitForSeconds(0.5f);
		
		SoundManage.Instance.PlaySound("V_changeS2");
		EffectManage.Instance.PlayExchangeFlash(pos);
		
		yield return new WaitForSeconds(0.5f);
		
		if (hitSpriteFirst != null)
		{
			hitSpriteFirst.BackToNight();
			hitSpriteFirst = null;
		}
		
		if (hitSpriteSecond != null)
		{
			hitSpriteSecond.BackToNight();
			hitSpriteSecond = null;
		}
		
		EffectManage.Instance.PlayExchangeAfter(pos);
	}
	
	private void ExchangeVESprite()
	{
		// Positions are turned back into row and column by the grid lookup; a position outside
		// every cell gives -1.
		int firRow = GridsManage.Instance.GetRowAnColByPos(firstPos).row;
		int firCol = GridsManage.Instance.GetRowAnColByPos(firstPos).col;
		int secRow = GridsManage.Instance.GetRowAnColByPos(secondPos).row;
		int secCol = GridsManage.Instance.GetRowAnColByPos(secondPos).col;
		
		// The appearance buffer and the sprite data are swapped with the same indices.
		SpriteManage.Instance.appearBuffer.ExchangeObj(firRow,firCol,secRow,secCol);
		SpriteManage.Instance.SwapData(firRow,firCol,secRow,secCol);
		firstPos = Vector3.zero;
		secondPos = Vector3.zero;
		this.SubToolNum();
		
		BuriedPoint.CollectUseItemPoint(3);
		if(TeachManage.Instance.CurrTeach != null)
		{
			//游戏功能埋点
			BuriedPoint.YouXiGongNengPoint(12);
		}
		SpriteManage.Instance.CheckLessThreeLined();
		// TaskFinished runs 0.5 s later and returns the state to Ready.
		Invoke("TaskFinished", 0.5f);
	}
	
	public override void TaskFinished()
	{
		this.curState = FSMState.Ready;
		this.EndTouch();
		this.IsUsing = false;
		ReBackOthers();
		
		CreateTaskFinishBuriedPoint();
	}

	/// <summary>
	/// Restores the first pick if one was made, stops the exchange and icon effects, then finishes
	/// the task.
	/// </summary>
	public override void CancelTask()
	{
		if (hitSpriteFirst != null)
		{
			hitSpriteFirst.BackToNight();
		}
		
		EffectManage.Instance.StopExchange();
		StopToolIcoEffect();
		
		this.TaskFinished();
	}
	
	public override void ReadyPlay()
	{
		if (this.curState == FSMState.Ready)
		{
			this.curState = FSMState.WaitingForFirPress;
			base.ReadyPlay();
		}	
	}

	/// <summary>
	/// A tutorial listener on ButtonPressEvent is raised first and ResetPosition is scheduled 0.1 s
	/// later. The normal flow still follows: with items left the tool is armed, otherwise the
	/// purchase pop-up opens.
	/// </summary>
	public override void ButtonPress()
	{
		if(IsCancelButton())
			return;
		
		if (ButtonPressEvent != null)
		{
			var currTeach = TeachManage.Instance.CurrTeach;
			ButtonPressEvent();
			
			Invoke("ResetPosition", 0.1f);
		}
		
		if (this.toolNum > 0)
		{
			HideOthers();
			StartTouch();
			ReadyPlay();
		}
		else
		{
			DisplayBuyCheckBoard();
		}
	}
	
	public override void DisplayBuyCheckBoard()
	{
		BuyPopByTools.Instance.DisplayBuyPop(BuySuccess, BuyPopByTools.BuyType.Exchange);
	}
	
	private void CheckTeachOne()
	{
		if (EndExchangePickFirst != null)
			EndExchangePickFirst();
	}
	
	private void CheckTeachTwo()
	{
		if (EndExchangePickSecond != null)
			EndExchangePickSecond();
	}
	
}
