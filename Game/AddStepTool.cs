/*
 * Implements the add-steps tool button. Pressing it with stock adds moves to the level through
 * FailureManage, spends one item and plays the icon effects. Pressing it with none opens a
 * purchase pop-up, and that pop-up's success callback raises the count.
 */
using UnityEngine;

public class AddStepTool : AllTools
{
    public delegate void EventDelegate();
    public event EventDelegate BuySuccessEvent;

    /// <summary>
    /// Set by the constructor, so Instance returns the most recently constructed component.
    /// </summary>
    private static AddStepTool inst;

    AddStepTool()
    {
        AddStepTool.inst = this;
    }

    public static AddStepTool Instance
    {
        get { return AddStepTool.inst; }
    }
    public override void CreateToolType()
    {
        type = PropBaseDataClass.PropID.stepNum;
        // Index passed to the use-item analytics call in SubToolNum while a teach is active.
        this.idx_useItemPoint = 2;
    }
    //创建工具使用的效果 【类似 导弹锁定图标】
    public override void CreateToolEffect()
    {
        EffectManage.Instance.CreateAddStep();
    }

    public override bool IsTeachComplete()
    {
        return PlayerPrefs.HasKey("tutorialcsf_dailybox");
    }


    void BuySuccess(GameObject obj)
    {
        toolNum++;
        DisplayNum(toolNum);
        EffectManage.Instance.PlaySplash(transform.position);
        // When the event has a subscriber, raising it replaces the bag write and purchase record
        // below.
        if (BuySuccessEvent != null)
        {
            BuySuccessEvent();
        }
        else
        {
            BagControls.setBagData(type, toolNum);
            this.CreateBuyItemBuriedPoint();
        }
    }

    void AddStep()
    {
        EffectManage.Instance.PlayAddStep(FailureManage.Instance.GetCenterPos());
        FailureManage.Instance.AddStep(DataTween.tool_addStep, false);
        SoundManage.Instance.PlaySound("V_plusS1");
    }
    void PlayToolIcoForStep()
    {
        this.PlayToolIcoEffect();
        this.PlayToolShineEffect();
        // StopToolIcoEffect is invoked by name, so renaming it silently stops the icon reset after
        // 0.1 s.
        Invoke("StopToolIcoEffect", 0.1f);
    }
    public override void ButtonPress()
    {
        if (IsCancelButton())
        {
            return;
        }
        // Counts of zero or less open the buy board instead, which keeps SubToolNum from spending
        // below zero here.
        if (toolNum > 0)
        {
            AddStep();
            SubToolNum();

            this.PlayToolIcoForStep();

            this.CreateTaskFinishBuriedPoint();
            if (TeachManage.Instance.CurrTeach != null)
            {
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
        BuyPopByTools.Instance.DisplayBuyPop(this.BuySuccess, BuyPopByTools.BuyType.AddOneStep);
    }
}
