/*
 * Link skill whose range runs down a column, taken from GetSameColObjs with the same grade-based
 * radius table as the row skill. The five-link pattern is the four diagonal neighbours. The
 * eight-link pattern is a diamond made of every cell exactly two steps away in row plus column.
 * Each attack removes its cells and plays their effects in one loop, with no effect-first delay.
 * ReadyLinksSkill schedules the attack, the removal of the last linked sprite, and the board drop.
 */
using System.Collections.Generic;
using UnityEngine;

public class YangcongSkill : VSkillBase
{
    public override void InitType()
    {
        type = LevelMapType.Yangcong;
    }

	/// <summary>
	/// Grades 1 to 4 give a radius of 2, 5 to 9 give 3, 10 to 14 give 5, 15 to 19 give 6, and 20 or
	/// more give 7. For example, grade 7 gives a radius of 3.
	/// </summary>
	int GetSkillRadiuByGrade()
    {
		if (grade >= 20)
		{
			return 7;
		}
		else if (grade >= 15)
		{
			return 6;
		}
		else if (grade >= 10)
		{
			return 5;
		}
		else if (grade >= 5)
		{
			return 3;
		}
		return 2;
	}

	public override List<Vector2> SkillRangePosList(int row, int col)
    {
		int skillRadiu = GetSkillRadiuByGrade();
		return SpriteManage.Instance.GetSameColObjs(new Vector2(row, col), skillRadiu, true);
	}

    /// <summary>
    /// Marks the four diagonal neighbours present in the level data after clearing the old pans.
    /// Example: (4,4) marks (3,3), (3,5), (5,3) and (5,5).
    /// </summary>
    public override void FiveLinksSelectedBoard(int row, int col)
    {
        int tempRow = 0;
        int tempCol = 0;
        SpriteManage.Instance.touchPanRow = row;
        SpriteManage.Instance.touchPanCol = col;
        SpriteManage.Instance.RemoveTouchPan(false);
        for (int i = 0; i < 4; i++)
        {
            switch (i)
            {
                case 0:
                    tempRow = row - 1;
                    tempCol = col - 1;
                    break;
                case 1:
                    tempRow = row - 1;
                    tempCol = col + 1;
                    break;
                case 2:
                    tempRow = row + 1;
                    tempCol = col - 1;
                    break;
                case 3:
                    tempRow = row + 1;
                    tempCol = col + 1;
                    break;
                default:
                    break;
            }
            if (SpriteManage.Instance.IsInLevelData(tempRow, tempCol))
            {
                SpriteManage.Instance.AddTouchPan(tempRow, tempCol);
            }
        }

    }

    /// <summary>
    /// Marks the diamond of eight cells around the centre. Example: (4,4) marks (2,4), (3,3),
    /// (3,5), (4,2), (4,6), (5,3), (5,5) and (6,4).
    /// </summary>
    public override void EightLinksSelectedBoard(int row, int col)
    {
        int tempRow = 0;
        int tempCol = 0;

        SpriteManage.Instance.touchPanRow = row;
        SpriteManage.Instance.touchPanCol = col;
        SpriteManage.Instance.RemoveTouchPan(false);
        for (int i = 0; i < 8; i++)
        {
            switch (i)
            {
                case 0:
                    tempRow = row - 2;
                    tempCol = col;
                    break;
                case 1:
                    tempRow = row - 1;
                    tempCol = col - 1;
                    break;
                case 2:
                    tempRow = row - 1;
                    tempCol = col + 1;
                    break;
                case 3:
                    tempRow = row;
                    tempCol = col - 2;
                    break;
                case 4:
                    tempRow = row;
                    tempCol = col + 2;
                    break;
                case 5:
                    tempRow = row + 1;
                    tempCol = col - 1;
                    break;
                case 6:
                    tempRow = row + 1;
                    tempCol = col + 1;
                    break;
                case 7:
                    tempRow = row + 2;
                    tempCol = col;
                    break;
            }

            if (SpriteManage.Instance.IsInLevelData(tempRow, tempCol))
            {
                SpriteManage.Instance.AddTouchPan(tempRow, tempCol);
            }
        }
    }

    /// <summary>
    /// Walks rangeList with paced, paired removals, and the skill's own cell is handled through
    /// RemoveSkillStart. Example: with 4 removable cells, the loop pauses after indices 0 and 2.
    /// Index 3 then sets the flag without a pause, so the emitter is removed 0.5 s later.
    /// </summary>
    public override System.Collections.IEnumerator LinksSkillNew(float delayTime)
    {
        yield return new WaitForSeconds(0.2f + delayTime);
        for (int i = 0; i < rangeList.Count; ++i)
        {
            int row = (int)rangeList[i].x;
            int col = (int)rangeList[i].y;

            if (!CanRemove(rangeList[i]))
            {
                if (skillSpriteRow == row && skillSpriteCol == col)
                {
                    RemoveSkillStart();
					EffectManage.Instance.PlayBomb(GridsManage.Instance.GetMapPos(row, col));
					yield return new WaitForSeconds(SpriteManage.Instance.rangeDeltaTime);
				}
            }
            else
            {
                if (IsIndexRight(row, col) && SpriteManage.Instance.CheckPalyBombEffect(row, col))
                {
                    bSkillBombed = true;
                    SpriteManage.Instance.RemoveSprite(row, col, false, VTSprite.KilledType.BySkill, true, true);
                }

                // The flag is reset after each pause except at the last index, which keeps the
                // delayed end step when the final cell was removed.
                if (bSkillBombed && i % 2 == 0)
                {
                    yield return new WaitForSeconds(SpriteManage.Instance.rangeDeltaTime);
                    if (i != rangeList.Count - 1)
                    {
                        bSkillBombed = false;
                    }
                }
            }
        }

        if (bSkillBombed)
        {
            Invoke("RemoveSkillEmitter", 0.5f);
        }
        else
        {
            RemoveSkillEmitter();
        }
    }

	/// <summary>
	/// The area attack and the removal of the last linked sprite are both scheduled at 0.5 s, and
	/// the board drops at 1.3 s. All three calls rely on the method names as strings.
	/// </summary>
	public override void ReadyLinksSkill()
    {
        PlaySkillAnimation();
        Invoke("RemoveLast", 0.5f);
        Invoke("LinksSkill", 0.5f);
        Invoke("StartDown", 1.3f);
    }

    public override void LinksSkill()
    {
        CheckFiveLinksSkill();
        CheckEightLinksSkill();
        CheckTenLinksSkill();
        // This sound plays even when linkedNum is below 5 and no pattern fires.
        SoundManage.Instance.PlaySound("V_onionS2");
    }

    private void CheckFiveLinksSkill()
    {
        if (linkedNum >= 5 && linkedNum < 8)
        {
            PlayFiveLinksSkill();
        }
    }

    private void CheckEightLinksSkill()
    {
        if (linkedNum >= 8 && linkedNum < 10)
        {
            PlayEightLinksSkill();
        }
    }

    private void CheckTenLinksSkill()
    {
        if (linkedNum >= 10)
        {
            PlayTenLinksSkill();
            SpriteManage.Instance.isTenSkill = true;
        }
    }

    /// <summary>
    /// Removes each cell and plays its effect in the same step. The check uses IsInLevelData rather
    /// than IsIndexRight.
    /// </summary>
    private void PlayFiveLinksSkill()
    {
        int tempRow = 0;
        int tempCol = 0;

        for (int i = 0; i < 4; i++)
        {
            switch (i)
            {
                case 0:
                    tempRow = skillSpriteRow - 1;
                    tempCol = skillSpriteCol - 1;
                    break;
                case 1:
                    tempRow = skillSpriteRow - 1;
                    tempCol = skillSpriteCol + 1;
                    break;
                case 2:
                    tempRow = skillSpriteRow + 1;
                    tempCol = skillSpriteCol - 1;
                    break;
                case 3:
                    tempRow = skillSpriteRow + 1;
                    tempCol = skillSpriteCol + 1;
                    break;
                default:
                    break;
            }
            if (SpriteManage.Instance.IsInLevelData(tempRow, tempCol))
            {
                SpriteManage.Instance.RemoveSprite(tempRow, tempCol, false, VTSprite.KilledType.BySkill, true, true);
                EffectManage.Instance.PlayYangcongSkill(GridsManage.Instance.GetMapPos(tempRow, tempCol));
            }
        }
    }

    /// <summary>
    /// Removes the eight diamond cells around the skill cell, with an effect on each one found in
    /// the level data.
    /// </summary>
    private void PlayEightLinksSkill()
    {
        int tempRow = 0;
        int tempCol = 0;

        for (int i = 0; i < 8; i++)
        {
            switch (i)
            {
                case 0:
                    tempRow = skillSpriteRow - 2;
                    tempCol = skillSpriteCol;
                    break;
                case 1:
                    tempRow = skillSpriteRow - 1;
                    tempCol = skillSpriteCol - 1;
                    break;
                case 2:
                    tempRow = skillSpriteRow - 1;
                    tempCol = skillSpriteCol + 1;
                    break;
                case 3:
                    tempRow = skillSpriteRow;
                    tempCol = skillSpriteCol - 2;
                    break;
                case 4:
                    tempRow = skillSpriteRow;
                    tempCol = skillSpriteCol + 2;
                    break;
                case 5:
                    tempRow = skillSpriteRow + 1;
                    tempCol = skillSpriteCol - 1;
                    break;
                case 6:
                    tempRow = skillSpriteRow + 1;
                    tempCol = skillSpriteCol + 1;
                    break;
                case 7:
                    tempRow = skillSpriteRow + 2;
                    tempCol = skillSpriteCol;
                    break;
            }
            if (SpriteManage.Instance.IsInLevelData(tempRow, tempCol))
            {
                SpriteManage.Instance.RemoveSprite(tempRow, tempCol, false, VTSprite.KilledType.BySkill, true, true);
                EffectManage.Instance.PlayYangcongSkill(GridsManage.Instance.GetMapPos(tempRow, tempCol));
            }
        }
    }

    private void PlayTenLinksSkill()
    {
        PlayEightLinksSkill();
    }

    /// <summary>
    /// Repeats the diamond attack, drops the board 1 s later, and clears the pending ten-link flag.
    /// </summary>
    public override void PlaySkillSecondAttack()
    {
		PlayTenLinksSkill();
        Invoke("StartDown", 1f);
		SpriteManage.Instance.isTenSkill = false;
	}

	/// <summary>
	/// Passes isScoreToSkill on to the heart touch pan display.
	/// </summary>
	public override void ReadyHeroSkill(int row, int col, bool isScoreToSkill = false)
    {
        SpriteManage.Instance.DisplayTouchPanHeart(row, col, isScoreToSkill);
    }

    /// <summary>
    /// The effect is placed at touchPanRow and touchPanCol, the centre set by the selection boards.
    /// </summary>
    public override void PlayHeroSkill()
    {
		SoundManage.Instance.PlaySound("V_onionS1");
        EffectManage.Instance.PlayYangcongHeroSkill(GridsManage.Instance.GetMapPos(SpriteManage.Instance.touchPanRow, SpriteManage.Instance.touchPanCol));
    }
}
