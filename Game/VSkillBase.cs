/*
 * Base MonoBehaviour for a link skill on the board. Subclasses supply the type, the area shapes
 * and the attack, and this class handles grade, timing and the shared board bookkeeping. Init must
 * run first so that type and grade are set. There are two entry paths. PlaySkill caps the link
 * count by grade and removes the linked sprites one per tick until RemoveOne hands over to
 * ReadyLinksSkill. PlaySkillNew reads its target and range from the attached LinkSkillFlag and
 * starts two delayed coroutines. CanRemove also chains other ready skills it meets in the range,
 * each one delayed a little more than the last.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class VSkillBase : MonoBehaviour
{
    /// <summary>
    /// Link count after grading. PlayHeroAnimation and the subclass checks compare it with the
    /// thresholds 5, 8 and 10.
    /// </summary>
    public int linkedNum;
    /// <summary>
    /// Index into SpriteManage.touchList of the next linked sprite that RemoveOne eliminates.
    /// </summary>
    public int deletIndex;
    public LevelMapType type;
    public VTSprite skillSprite;
    public VTSprite skillStartSprite;
    /// <summary>
    /// Row and column copied from skillSprite whenever it is set. The subclass area patterns are
    /// centred on these two values.
    /// </summary>
    public int skillSpriteRow;
    public int skillSpriteCol;
	public int grade;

    /// <summary>
    /// Set by the subclass coroutines when a range cell is actually removed. It controls the pauses
    /// between removals and whether RemoveSkillEmitter is delayed.
    /// </summary>
    protected bool bSkillBombed = false;
    /// <summary>
    /// Cells the skill hits, with x as the row and y as the column. PlaySkillNew refills the list
    /// from LinkSkillFlag.SkillRange.
    /// </summary>
    protected List<Vector2> rangeList = new List<Vector2>();
    /// <summary>
    /// Number of other skills chained by CanRemove during this play. It sets their staggered
    /// delays, and PlaySkillNew and RemoveSkillEmitter reset it to zero.
    /// </summary>
    private int childrenCount = 0;

    public abstract List<Vector2> SkillRangePosList(int row, int col);
    public abstract void FiveLinksSelectedBoard(int row, int col);
    public abstract void EightLinksSelectedBoard(int row, int col);
    public abstract void InitType();
    public abstract void PlayHeroSkill();
    public abstract void ReadyLinksSkill();
    public abstract void PlaySkillSecondAttack();

    /// <summary>
    /// InitType must come first because CreateGrade reads the type that it assigns.
    /// </summary>
    public void Init()
    {
        InitType();
        CreateGrade((int)type);
	}

	/// <summary>
	/// Reads the stored level for this type. When bigLevelIndex exceeds 10000, grade is forced to
	/// 10; for example, bigLevelIndex 10001 gives grade 10 whatever the stored level is.
	/// </summary>
	public void CreateGrade(int type)
	{
		grade = GameDate.GetOnePcLv(type);
		if (GameDate.bigLevelIndex > 10000)
		{
			grade = 10;
		}
	}

	/// <summary>
	/// linkedNum is fixed at 8 here, so PlayHeroAnimation picks PlaySkill01. Both coroutines start
	/// together and each waits delayTime. One plays the animation and sound, and the other walks
	/// rangeList.
	/// </summary>
	public void PlaySkillNew(float delayTime)
    {
        childrenCount = 0;
        linkedNum = 8;
		LinkSkillFlag linkSkillFlag = this.GetComponent<LinkSkillFlag>();
		skillSprite = linkSkillFlag.LastAttachTarget;
		skillSpriteRow = skillSprite.Row;
		skillSpriteCol = skillSprite.Col;
		skillStartSprite = skillSprite;
        // Clearing first keeps cells from an earlier play from being hit again.
        rangeList.Clear();
		rangeList.AddRange(linkSkillFlag.SkillRange);
		StartCoroutine(ReadyLinksSkillNew(skillSprite, delayTime));
		StartCoroutine(LinksSkillNew(delayTime));
        LinkSkillFlagManage.Instance.ClearEndPlayEvent();
		// Unless a full bomb has already played, StartDownSprites is attached to the end event so
		// that the board drops once the skills finish. Clearing the event just before attaching
		// keeps the handler from being added twice.
		if (!SpriteManage.Instance.FullBombPlayed)
		{
			LinkSkillFlagManage.Instance.ClearEndPlayEvent();
			LinkSkillFlagManage.Instance.EndPlayEvent += new LinkSkillFlagManage.EndActionDelegate(SpriteManage.Instance.StartDownSprites);
		}
	}

	System.Collections.IEnumerator ReadyLinksSkillNew(VTSprite sprite, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        PlayHeroAnimation();
        PlaySkillAnimationNew(sprite);
        PlaySkillAnimationSound();
    }

    /// <summary>
    /// Grades the count before PlayHeroAnimation runs, so the animation matches the capped number
    /// rather than the raw link length.
    /// </summary>
    public virtual void PlaySkill(int num)
    {
        linkedNum = ReSetLinkedNumByGrade(num);
        PlayHeroAnimation();
        RemoveLinkers();
    }

    /// <summary>
    /// 移除被连线元素
    /// </summary>
    public void RemoveLinkers()
    {
        deletIndex = 0;
        InvokeRepeating("RemoveOne", 0.001f, DataTween.time_oneRemoveByLined);
    }

    /// <summary>
    /// 单个消除被连线元素，开始放技能
    /// </summary>
    void RemoveOne()
    {
        // Stops one short of the last entry, which is kept as the skill sprite for
        // PlaySkillAnimation and RemoveLast. Example: with 6 entries, ticks remove indices 0 to 4,
        // and the sixth tick cancels the repeat and calls ReadyLinksSkill.
        if (deletIndex < SpriteManage.Instance.touchList.Count - 1)
        {
            VTSprite sprite = SpriteManage.Instance.touchList[deletIndex].GetComponent<VTSprite>();
            // The sprite is moved from the appeared buffer to the disappear buffer before it is
            // eliminated.
            SpriteManage.Instance.disappearBuffer.Put(sprite.gameObject);
            SpriteManage.Instance.AppearedBufferRemove(sprite.gameObject);
            EffectManage.Instance.PlayDisappearEffect(sprite.Type, GridsManage.Instance.GetMapPos(sprite.Row, sprite.Col));
            sprite.Eliminate(VTSprite.KilledType.ByLine, true, true);
            ++deletIndex;
        }
        else
        {
            CancelInvoke("RemoveOne");
            ReadyLinksSkill();
        }
    }

    /// <summary>
    /// Returns false for a cell on the current touch path. It also returns false for a cell holding
    /// a done skill flag whose sprite is in the None or SkillBomb state. In that case, when
    /// playMode is ByOther and the flag is SkillReady, that skill is started as well. Every other
    /// cell returns true.
    /// </summary>
    public bool CanRemove(Vector2 pos)
    {
        if (SpriteManage.Instance.touchPosList.Contains(pos))
        {
            return false;
        }

        LinkSkillFlag otherSkillFlag = LinkSkillFlagManage.Instance.GetDoneFlag(pos);
        if (otherSkillFlag)
        {
            if (otherSkillFlag.LastAttachTarget.CurrentState == VTSprite.VTState.None
                || otherSkillFlag.LastAttachTarget.CurrentState == VTSprite.VTState.SkillBomb)
            {
                if (LinkSkillFlagManage.Instance.playMode == PlayMode.ByOther
                    && otherSkillFlag.State == LinkSkillFlagState.SkillReady)
                {
                    // The pre-increment gives the first chained skill a 0.3 s delay, the second
                    // 0.6 s, and so on.
                    LinkSkillFlagManage.Instance.PlaySkill(otherSkillFlag, ++childrenCount * 0.3f);
                }
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Reports this flag's end to the manager and then asks the manager whether all skills have
    /// completed.
    /// </summary>
    public virtual void RemoveSkillEmitter()
    {
        childrenCount = 0;
		LinkSkillFlag linkSkillFlag = this.GetComponent<LinkSkillFlag>();
        LinkSkillFlagManage.Instance.SkillPlayEnd(linkSkillFlag);
        LinkSkillFlagManage.Instance.CheckSkillPlayComplete();
	}

	/// <summary>
	/// The flag is marked as playing before the start sprite is removed with the ByLinkSkill kill
	/// type.
	/// </summary>
	public virtual void RemoveSkillStart()
    {
		LinkSkillFlag linkSkillFlag = this.GetComponent<LinkSkillFlag>();
        linkSkillFlag.SetState(LinkSkillFlagState.SkillPlaying);
		SpriteManage.Instance.RemoveSprite(skillSprite.Row, skillSprite.Col, true, VTSprite.KilledType.ByLinkSkill, false, true);
	}

    public virtual void RemoveLast()
    {
        SpriteManage.Instance.RemoveSprite(skillSprite.Row, skillSprite.Col, true, VTSprite.KilledType.ByLine, true, true);
    }

	/// <summary>
	/// Uses a local graded count, leaving the field untouched. A count of 5 to 7 shows the
	/// five-link board, 8 or more shows the eight-link board, and below 5 shows nothing. Example:
	/// grade 1 with 9 links is capped to 5 and shows the five-link board.
	/// </summary>
	public virtual void DisplayLinkSkillSelectedBoard(int row, int col, int num)
    {
        int linkedNum = ReSetLinkedNumByGrade(num);
        if (linkedNum >= 5 && linkedNum < 8)
        {
            FiveLinksSelectedBoard(row, col);
        }
        if (linkedNum >= 8)
        {
            EightLinksSelectedBoard(row, col);
        }
    }

	/// <summary>
	/// True only inside the board bounds and where levelData is non-zero.
	/// </summary>
	public bool IsIndexRight(int row, int col)
    {
        if (row < 0 || row >= SpriteManage.Instance.rowNum || col < 0 || col >= SpriteManage.Instance.colNum)
        {
            return false;
        }
        if (SpriteManage.Instance.levelData[row, col] == 0)
        {
            return false;
        }
        return true;
    }

	public virtual void PlaySkillAnimationNew(VTSprite sprite)
    {
        skillSprite = sprite;
        skillSpriteRow = skillSprite.Row;
        skillSpriteCol = skillSprite.Col;
        skillSprite.PlaySkillAnimation();
	}

	/// <summary>
	/// Takes the last entry of touchList as the skill sprite, so touchList must not be empty.
	/// </summary>
	public virtual void PlaySkillAnimation()
    {
        skillSprite = SpriteManage.Instance.touchList[SpriteManage.Instance.touchList.Count - 1].GetComponent<VTSprite>();
        skillSpriteRow = skillSprite.Row;
        skillSpriteCol = skillSprite.Col;
        skillSprite.PlaySkillAnimation();
	}

	/// <summary>
	/// Of the cases listed, only Fanqie plays a sound here.
	/// </summary>
	public void PlaySkillAnimationSound()
    {
        switch (type)
        {
            case LevelMapType.Wandou:
                break;
            case LevelMapType.Fanqie:
				SoundManage.Instance.PlaySound("V_tomatoS2");
				break;
            case LevelMapType.Lajiao:
                break;
            case LevelMapType.Yangcong:
                break;
            default:
                break;
        }
    }

	/// <summary>
	/// Returns the link-count thresholds for the current grade; for example, grade 6 gives 4, 8 and
	/// 10. Any unlisted grade returns an empty list and logs a warning.
	/// </summary>
	public List<int> GetTriggerNumListByGrade()
    {
		List<int> triggerNumList = new List<int>();
		switch (grade)
		{
			case 1:
				triggerNumList.Add(5);
				break;
			case 2:
			case 3:
			case 4:
				triggerNumList.Add(5);
				triggerNumList.Add(8);
				break;
			case 5:
				triggerNumList.Add(5);
				triggerNumList.Add(8);
				triggerNumList.Add(10);
				break;
			case 6:
				triggerNumList.Add(4);
				triggerNumList.Add(8);
				triggerNumList.Add(10);
				break;
			case 7:
			case 8:
			case 9:
				triggerNumList.Add(4);
				triggerNumList.Add(7);
				triggerNumList.Add(10);
				break;
			case 10:
				triggerNumList.Add(4);
				triggerNumList.Add(7);
				triggerNumList.Add(9);
				break;
			default:
				Debug.LogWarning("grade error " + grade);
				break;
		}
        return triggerNumList;
    }

	/// <summary>
	/// Caps the link count by grade. Grade 1 caps at 5, grades 2 to 4 cap at 8, and grades 5 to 10 have no
	/// cap. Example: grade 3 with 11 links gives 8. Any other grade returns 5 and logs a warning.
	/// </summary>
	public int ReSetLinkedNumByGrade(int linkers)
	{
		int linkedNum = 0;
		switch (grade)
		{
			case 1:
				linkedNum = linkers >= 5 ? 5 : linkers;
				break;
			case 2:
			case 3:
			case 4:
				linkedNum = linkers >= 8 ? 8 : linkers;
				break;
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 10:
				linkedNum = linkers;
				break;
			default:
				linkedNum = 5;
				Debug.LogWarning("grade error " + grade);
				break;
		}
		return linkedNum;
	}

	/// <summary>
	/// A count of 5 to 9 plays PlaySkill01, 10 or more plays PlaySkill02, and below 5 plays
	/// nothing.
	/// </summary>
	public virtual void PlayHeroAnimation()
    {
        if (linkedNum >= 5 && linkedNum < 8)
        {
            HeroManage.Instance.PlaySkill01(this.type);
        }
        if (linkedNum >= 8 && linkedNum < 10)
        {
            HeroManage.Instance.PlaySkill01(this.type);
        }
        if (linkedNum >= 10)
        {
            HeroManage.Instance.PlaySkill02(this.type);
        }
    }

	public void StartDown()
    {
        SpriteManage.Instance.StartDownSprites();
    }

	/// <summary>
	/// The eight conditions exclude one another, so at most one sets the result, and identical
	/// positions return 0. Example: from (3,3) to (3,5) gives 1, and from (3,3) to (5,1) gives 4
	/// because the row grows while the column shrinks.
	/// </summary>
	public int CalculateDirection(int rowLast, int colLast, int rowEnd, int colEnd)
	{
        int direction = 0;
        if (rowLast == rowEnd && colLast < colEnd)
        {
            direction = 1;
        }
        if (rowLast < rowEnd && colLast < colEnd)
        {
            direction = 2;
        }
        if (rowLast < rowEnd && colLast == colEnd)
        {
            direction = 3;
        }
        if (rowLast < rowEnd && colLast > colEnd)
        {
            direction = 4;
        }
        if (rowLast == rowEnd && colLast > colEnd)
        {
            direction = 5;
        }
        if (rowLast > rowEnd && colLast > colEnd)
        {
            direction = 6;
        }
        if (rowLast > rowEnd && colLast == colEnd)
        {
            direction = 7;
        }
        if (rowLast > rowEnd && colLast < colEnd)
        {
            direction = 8;
        }

        return direction;
    }

    public virtual void LinksSkill()
    {
        
    }

    /// <summary>
    /// The default does nothing beyond waiting one frame. Subclasses override it to walk rangeList.
    /// </summary>
    public virtual System.Collections.IEnumerator LinksSkillNew(float delayTime)
    {
        yield return new WaitForEndOfFrame();
    }

    public virtual void ReadyHeroSkill(int row, int col, bool isScoreToSkill = false)
    {

    }

	public virtual void TenLinksSelectedBoard(int row, int col)
    {
    }
}
