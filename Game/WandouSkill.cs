/*
 * Link skill whose range runs along a row, taken from GetSameRowObjs with a radius that grows with
 * grade. The selection boards and the attacks share diagonal patterns. The five-link pattern is
 * the four diagonal neighbours. The eight-link pattern adds the diagonal cells two steps away,
 * forming an X of eight cells. In the older path, ReadyLinksSkill schedules LinksSkill, which
 * plays effects first and removes the cells 0.75 s later. The ten-link attack reuses the eight
 * pattern and sets isTenSkill, which PlaySkillSecondAttack clears after a further hit.
 */
using System.Collections.Generic;
using UnityEngine;

public class WandouSkill : VSkillBase
{
    private int rowEnd;
    private int colEnd;
    private int rowLast;
    private int colLast;

    public override void InitType()
    {
        type = LevelMapType.Wandou;
    }

	/// <summary>
	/// Grades 1 to 4 give a radius of 2, 5 to 9 give 3, 10 to 14 give 5, 15 to 19 give 6, and 20 or
	/// more give 7. For example, grade 10 gives a radius of 5.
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
		return SpriteManage.Instance.GetSameRowObjs(new Vector2(row, col), skillRadiu, true);
    }

    /// <summary>
    /// Centres the touch pan on the chosen cell, clears the old pans, and then marks each diagonal
    /// neighbour found in the level data. Example: (4,4) marks (5,3), (5,5), (3,3) and (3,5).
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
                    tempRow = row + 1;
                    tempCol = col - 1;
                    break;
                case 1:
                    tempRow = row + 1;
                    tempCol = col + 1;
                    break;
                case 2:
                    tempRow = row - 1;
                    tempCol = col - 1;
                    break;
                case 3:
                    tempRow = row - 1;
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
    /// Marks the same four neighbours plus the diagonal cells two steps away. Example: (4,4) also
    /// marks (6,2), (6,6), (2,2) and (2,6).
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
                    tempRow = row + 2;
                    tempCol = col - 2;
                    break;
                case 1:
                    tempRow = row + 2;
                    tempCol = col + 2;
                    break;
                case 2:
                    tempRow = row + 1;
                    tempCol = col - 1;
                    break;
                case 3:
                    tempRow = row + 1;
                    tempCol = col + 1;
                    break;
                case 4:
                    tempRow = row - 1;
                    tempCol = col - 1;
                    break;
                case 5:
                    tempRow = row - 1;
                    tempCol = col + 1;
                    break;
                case 6:
                    tempRow = row - 2;
                    tempCol = col - 2;
                    break;
                case 7:
                    tempRow = row - 2;
                    tempCol = col + 2;
                    break;
            }

            if (SpriteManage.Instance.IsInLevelData(tempRow, tempCol))
            {
                SpriteManage.Instance.AddTouchPan(tempRow, tempCol);
            }
        }
    }

    /// <summary>
    /// The extra 0.2 s makes removals start shortly after the animation that ReadyLinksSkillNew
    /// plays after the same delayTime. Cells rejected by CanRemove are skipped, except the skill's
    /// own cell, which is removed with a bomb effect and a pause.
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
                if (row == skillSpriteRow && col == skillSpriteCol)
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

                // Pauses only after a removal and only on even indices, so cells fall about two
                // per rangeDeltaTime. The flag is kept after the last index so the end step knows
                // a removal happened. Example: with 5 removable cells, the loop pauses after
                // indices 0, 2 and 4, and the flag stays true at index 4.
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

        // When the final step removed a cell, the emitter is removed after 0.5 s; otherwise it is
        // removed at once.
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
	/// Runs after RemoveOne finishes. The area attack starts at 1 s, and the last linked sprite is
	/// removed at 1.1 s. The string method names must match the methods, or Invoke finds nothing to
	/// call.
	/// </summary>
	public override void ReadyLinksSkill()
    {
        PlaySkillAnimation();
        PlaySkillAnimationSound();
        Invoke("RemoveLast", 1.1f);
        Invoke("LinksSkill", 1f);
    }

    /// <summary>
    /// The three ranges of linkedNum do not overlap, so at most one check fires.
    /// </summary>
    public override void LinksSkill()
    {
        CheckFiveLinksSkill();
        CheckEightLinksSkill();
        CheckTenLinksSkill();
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
            // Marks the pending second attack, which PlaySkillSecondAttack clears.
            SpriteManage.Instance.isTenSkill = true;
        }
    }

    /// <summary>
    /// Effects play now, and the cells are removed 0.75 s later.
    /// </summary>
    private void PlayFiveLinksSkill()
    {
        PlaySkillEffect_05();
        Invoke("PlaySkill_05", 0.75f);
    }

    private void PlayEightLinksSkill()
    {
        PlaySkillEffect_08();
        Invoke("PlaySkill_08", 0.75f);
    }

    /// <summary>
    /// The ten-link attack uses the same cells as the eight-link attack.
    /// </summary>
    private void PlayTenLinksSkill()
    {
        PlayEightLinksSkill();
    }

    /// <summary>
    /// Plays the third hero animation, removes the skill cell, and plays the effect named for
    /// Fanqie there. It then repeats the eight-link pattern and clears isTenSkill.
    /// </summary>
    public override void PlaySkillSecondAttack()
    {
        HeroManage.Instance.PlaySkill03(type);
        RemoveBySkill(skillSpriteRow, skillSpriteCol);
        EffectManage.Instance.PlayFanqieSkillEffect02(GridsManage.Instance.GetMapPos(skillSpriteRow, skillSpriteCol));
        PlayTenLinksSkill();
        SpriteManage.Instance.isTenSkill = false;
    }

    /// <summary>
    /// Visits the same four cells as PlaySkill_05 but only plays effects. It checks IsIndexRight,
    /// so cells with a zero levelData entry are skipped.
    /// </summary>
    private void PlaySkillEffect_05()
    {
        int tempRow = 0;
        int tempCol = 0;

        for (int i = 0; i < 4; ++i)
        {
            switch (i)
            {
                case 0:
                    tempRow = skillSpriteRow + 1;
                    tempCol = skillSpriteCol - 1;
                    break;
                case 1:
                    tempRow = skillSpriteRow + 1;
                    tempCol = skillSpriteCol + 1;
                    break;
                case 2:
                    tempRow = skillSpriteRow - 1;
                    tempCol = skillSpriteCol - 1;
                    break;
                case 3:
                    tempRow = skillSpriteRow - 1;
                    tempCol = skillSpriteCol + 1;
                    break;
            }

            if (IsIndexRight(tempRow, tempCol))
            {
                EffectManage.Instance.PlayWandouSkill(GridsManage.Instance.GetMapPos(tempRow, tempCol));
            }
        }
    }

    /// <summary>
    /// Removes the four diagonal neighbours and lets the board drop 1 s later.
    /// </summary>
    private void PlaySkill_05()
    {
        int tempRow = 0;
        int tempCol = 0;

        for (int i = 0; i < 4; ++i)
        {
            switch (i)
            {
                case 0:
                    tempRow = skillSpriteRow + 1;
                    tempCol = skillSpriteCol - 1;
                    break;
                case 1:
                    tempRow = skillSpriteRow + 1;
                    tempCol = skillSpriteCol + 1;
                    break;
                case 2:
                    tempRow = skillSpriteRow - 1;
                    tempCol = skillSpriteCol - 1;
                    break;
                case 3:
                    tempRow = skillSpriteRow - 1;
                    tempCol = skillSpriteCol + 1;
                    break;
            }

            if (IsIndexRight(tempRow, tempCol))
            {
                RemoveBySkill(tempRow, tempCol);
            }
        }
        Invoke("StartDown", 1f);
    }

    /// <summary>
    /// Effect-only pass over the eight cells of the X pattern, so that the effects lead the removal
    /// by 0.75 s.
    /// </summary>
    private void PlaySkillEffect_08()
    {
        int tempRow = 0;
        int tempCol = 0;

        for (int i = 0; i < 8; ++i)
        {
            switch (i)
            {
                case 0:
                    tempRow = skillSpriteRow + 2;
                    tempCol = skillSpriteCol - 2;
                    break;
                case 1:
                    tempRow = skillSpriteRow + 2;
                    tempCol = skillSpriteCol + 2;
                    break;
                case 2:
                    tempRow = skillSpriteRow + 1;
                    tempCol = skillSpriteCol - 1;
                    break;
                case 3:
                    tempRow = skillSpriteRow + 1;
                    tempCol = skillSpriteCol + 1;
                    break;
                case 4:
                    tempRow = skillSpriteRow - 1;
                    tempCol = skillSpriteCol - 1;
                    break;
                case 5:
                    tempRow = skillSpriteRow - 1;
                    tempCol = skillSpriteCol + 1;
                    break;
                case 6:
                    tempRow = skillSpriteRow - 2;
                    tempCol = skillSpriteCol - 2;
                    break;
                case 7:
                    tempRow = skillSpriteRow - 2;
                    tempCol = skillSpriteCol + 2;
                    break;
            }

            if (IsIndexRight(tempRow, tempCol))
            {
                EffectManage.Instance.PlayWandouSkill(GridsManage.Instance.GetMapPos(tempRow, tempCol));
            }
        }
    }

    /// <summary>
    /// Removes the eight X-pattern cells and schedules StartDown 1 s later.
    /// </summary>
    private void PlaySkill_08()
    {
        int tempRow = 0;
        int tempCol = 0;
        for (int i = 0; i < 8; ++i)
        {
            switch (i)
            {
                case 0:
                    tempRow = skillSpriteRow + 2;
                    tempCol = skillSpriteCol - 2;
                    break;
                case 1:
                    tempRow = skillSpriteRow + 2;
                    tempCol = skillSpriteCol + 2;
                    break;
                case 2:
                    tempRow = skillSpriteRow + 1;
                    tempCol = skillSpriteCol - 1;
                    break;
                case 3:
                    tempRow = skillSpriteRow + 1;
                    tempCol = skillSpriteCol + 1;
                    break;
                case 4:
                    tempRow = skillSpriteRow - 1;
                    tempCol = skillSpriteCol - 1;
                    break;
                case 5:
                    tempRow = skillSpriteRow - 1;
                    tempCol = skillSpriteCol + 1;
                    break;
                case 6:
                    tempRow = skillSpriteRow - 2;
                    tempCol = skillSpriteCol - 2;
                    break;
                case 7:
                    tempRow = skillSpriteRow - 2;
                    tempCol = skillSpriteCol + 2;
                    break;
            }

            if (IsIndexRight(tempRow, tempCol))
            {
                RemoveBySkill(tempRow, tempCol);
            }
        }
        Invoke("StartDown", 1f);
    }

    /// <summary>
    /// Single removal call with the BySkill kill type, used by every attack and by the second
    /// attack.
    /// </summary>
    private void RemoveBySkill(int row, int col)
    {
        SpriteManage.Instance.RemoveSprite(row, col, false, VTSprite.KilledType.BySkill, true, true);
    }

    public override void ReadyHeroSkill(int row, int col, bool isScoreToSkill = false)
    {
        SpriteManage.Instance.DisplayTouchPanForWandou(row, col);
    }

    /// <summary>
    /// The effect position comes from touchPanRow and touchPanCol, which the selection boards set.
    /// </summary>
    public override void PlayHeroSkill()
    {
		SoundManage.Instance.PlaySound("V_peaS1");
        EffectManage.Instance.PlayWandouHeroSkill(GridsManage.Instance.GetMapPos(SpriteManage.Instance.touchPanRow, SpriteManage.Instance.touchPanCol));
    }
}
