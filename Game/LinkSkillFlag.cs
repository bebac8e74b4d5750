/*
 * Controls a skill marker that moves across the board's sprites. Birth records the sprite it came
 * from and sets WillBirth. MoveToFloatPos tweens it near the combo box and starts a bobbing float.
 * MoveTo flies it onto a target sprite, parents it there, turns that sprite into SkillBomb and
 * registers it with LinkSkillFlagManage as a done flag, replacing any done flag already on that
 * sprite. SetAttachTarget then moves it between sprites, restoring the previous sprite to the
 * skill's type. Every state change is passed to EffectManage so visuals follow, and Clear resets
 * everything for reuse.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class LinkSkillFlag : MonoBehaviour
{
    private VTSprite birthTarget;   //生成target
    private VTSprite firstAttachTarget; //第一次吸附上的target
    private VTSprite lastAttachTarget;  //最后吸附上的target

    /// <summary>
    /// Stored as (Row, Col); (-1, -1) means no position. CurrPos refreshes it from lastAttachTarget
    /// whenever one is set.
    /// </summary>
    private Vector2 currentpos;

    List<Vector2> skillRangePosList;//技能范围提前记录下来,可能会发生变化

    private LevelMapType skillType;
    private int skillDirection;
    private LinkSkillFlagState currState;

    private Tweener floatTweener;

    public VTSprite BirthTarget
    {
        get { return birthTarget; }
        set { birthTarget = value; }
    }
    public VTSprite FirstAttachTarget
    {
        get { return firstAttachTarget; }
        set { firstAttachTarget = value; }
    }
    public VTSprite LastAttachTarget
    {
        get { return lastAttachTarget; }
        set { lastAttachTarget = value; }
    }

    public Vector2 CurrPos
    {
        get
        {
            if (lastAttachTarget)
            {
                currentpos.Set(lastAttachTarget.Row, lastAttachTarget.Col);
            }
            return currentpos;
        }
    }
    public List<Vector2> SkillRange
    {
        get { return skillRangePosList; }
    }

    /// <summary>
    /// The given values are copied in, so later changes to the caller's list do not affect the
    /// stored range.
    /// </summary>
    public void SetSkillRange(List<Vector2> rangeList)
    {
        skillRangePosList.Clear();
        skillRangePosList.AddRange(rangeList);
    }


    public LevelMapType SkillType
    {
        get { return skillType; }
        set { skillType = value; }
    }
    /// <summary>
    /// Acts only on a real change of type and then drops the old range; Qiezi gets a random
    /// direction from 1 to 8 (the upper bound 9 is exclusive) and is done at once.
    /// </summary>
    public void ChangeType(LevelMapType type)
    {
        if (skillType != type)
        {
            skillType = type;


            skillRangePosList.Clear();

            if (type == LevelMapType.Qiezi)
            {
                skillDirection = Random.Range(1, 9);
                SetState(LinkSkillFlagState.Done);
            }
        }
    }

    public int SkillDirection
    {
        get { return skillDirection; }
        set { skillDirection = value; }
    }
    public LinkSkillFlagState State
    {
		get { return currState; }
	}
    public void SetState(LinkSkillFlagState state)
    {
        currState = state;
        EffectManage.Instance.SetLinkSkillEffectState(gameObject, currState);
    }

    void Awake( )
    {
        SetState(LinkSkillFlagState.None);
        // The list is created here, so SetSkillRange, ChangeType and Clear need Awake to have run.
        skillRangePosList = new List<Vector2>();
        currentpos = new Vector2(-1, -1);
    }


    public void SetVisible(bool bVisible)
    {
        EffectManage.Instance.SetLinkSkillEffectVisible(gameObject, bVisible);
    }

    public void Clear()
    {
        // This check must come before skillType is reset to NULL below, or the MoguSkill range
        // would not be cleared.
        if (skillType == LevelMapType.Mogu)
        {
            MoguSkill ms = GetComponent<MoguSkill>();
            if (ms != null)
            {
                ms.ClearSkillRangeList();
            }
        }

        skillType = LevelMapType.NULL;          //需要特别注意，这里设置了none，所以之后不要在用
        SetState(LinkSkillFlagState.None);
        skillRangePosList.Clear();
        currentpos.Set(-1, -1);
        skillDirection = 0;
        birthTarget = null;
        firstAttachTarget = null;
        lastAttachTarget = null;
        skillDirection = 0;
    }

    public void Float(Vector3 targetPos, float time)
    {
        SetState(LinkSkillFlagState.Floatting);
        // Each leg lasts 2 seconds; four yoyo loops go out, back, out and back, so the flag ends
        // where it started after 8 seconds. The tweener is kept so MoveTo can pause it.
        floatTweener = transform.DOMove(targetPos, 2f).SetEase(Ease.Linear).SetLoops(4, LoopType.Yoyo);
    }

    public void Birth(VTSprite sprite)
    {
        skillType = sprite.Type;
        birthTarget = sprite;
        SetState(LinkSkillFlagState.WillBirth);
        // Gives CurrPos a position before any attach target exists.
        currentpos.Set(sprite.Row, sprite.Col);
        
    }
    //设置吸附对象
    public void SetAttachTarget(VTSprite newTarget)
    {
        // lastAttachTarget must already be set, since it is restored below; the flag sits 5 units
        // lower in z than the new sprite.
        currentpos.Set(newTarget.Row, newTarget.Col);
        transform.parent = newTarget.transform;
		Vector3 pos = newTarget.transform.position;
        pos.z -= 5;
        transform.position = pos;

        newTarget.ChangeType(LevelMapType.SkillBomb, false);
		lastAttachTarget.ChangeType(skillType, false);	//不检测之前的sprite周围状况
        lastAttachTarget = newTarget;
        // Returning to the first sprite empties the recorded range.
        if(newTarget == firstAttachTarget)
        {
            SkillRange.Clear();
        }
    }
    public bool TargetChanged()
    {
        return firstAttachTarget != lastAttachTarget;
    }
    public void MoveToFloatPos( System.Action<LinkSkillFlag> callback)
    {
        Vector3 endpos2 = ScoreManage.Instance.combHintPos.position;       //技能总连击数框架
        // Ends 65 units left of the combo box, then floats upward by floatDis.
        endpos2.x -= 65;
        this.transform.DOMove(endpos2, 1f).SetEase(Ease.Linear).OnComplete(() =>
        {
            Vector3 floatPos = this.transform.position;
            floatPos.y += LinkSkillFlagManage.Instance.floatDis;
            Float(floatPos, LinkSkillFlagManage.Instance.floatTime);
            if (callback != null)
            {
                callback(this);
            }
        });
    }
    public void MoveTo(GameObject target)
    {
        Vector3 endPos = target.transform.position;
        endPos.z -= 5;
        Vector3 pos = this.transform.position;
        pos.z -= 5;
        // Duration is distance over moveSpeed with a floor of 0.5 s; e.g. 300 units at speed 1000
        // gives 0.3, raised to 0.5.
        float distance = Vector3.Distance(pos, endPos) / LinkSkillFlagManage.Instance.moveSpeed;
        distance = Mathf.Max(distance, 0.5f);
        VTSprite sprite = target.GetComponent<VTSprite>();
        SetState(LinkSkillFlagState.Flying);
        if (floatTweener != null)
        {
            // Stops the bobbing so it does not fight the flight tween.
            floatTweener.Pause();
        }
        List<Vector3> pathList = new List<Vector3>();
        pathList.Add(endPos);
        this.transform.DOMove(endPos, distance).SetEase(Ease.InCirc).OnComplete(() =>
        {
            this.transform.parent = target.transform;
            endPos = target.transform.position;
            // Unlike the start of the flight, the z is set to -5 outright rather than shifted from
            // the sprite's z.
            endPos.z = -5;
            this.transform.position = endPos;
            firstAttachTarget = sprite;
            lastAttachTarget = sprite;
            currentpos.Set(sprite.Row, sprite.Col);
            sprite.ChangeType(LevelMapType.SkillBomb, false);
            sprite.PlayAttachLinkSkillAnimation();
            SoundManage.Instance.PlaySound("U_skillball");

            // A sprite holds at most one done flag, so any existing one is removed before this
            // flag is added.
            LinkSkillFlag skill = LinkSkillFlagManage.Instance.GetDoneFlag(sprite);
            if (skill != null)
            {
                LinkSkillFlagManage.Instance.RemoveDoneFlag(skill);
            }

            SetState(LinkSkillFlagState.Done);
            LinkSkillFlagManage.Instance.AddDoneFlag(this);
            LinkSkillFlagManage.Instance.CheckDispatchComplete();

            // xiaoguai is not in ball of link skill ,it's convert ball of link skill
            if (skillType == LevelMapType.XiaoLanGuai)
            {
                Debug.Log("error type is XiaoLanGuai!!");
            }
        });
    }
}
