/*
 * Runs the Fanqie skill on the board grid. The grade sets how many cells a same-row range covers.
 * The linked count picks a blast on the four orthogonal neighbours (5 to 7 links) or all eight
 * neighbours (8 or more) of the cell at skillSpriteRow/skillSpriteCol. ReadyLinksSkill starts the
 * animation and sound, then reaches RemoveLast and LinksSkill through timed Invoke calls, and each
 * blast schedules StartDown one second later. The selection-board methods highlight the same
 * shapes around a touched cell and store that cell in touchPanRow/touchPanCol, which PlayHeroSkill
 * reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FanqieSkill : VSkillBase {
	public override void InitType(){
		type = LevelMapType.Fanqie;
	}
	
    /// <summary>
    /// Descending thresholds, so the first match wins: grade 20 or more gives 7, 15 to 19 gives 6,
    /// 10 to 14 gives 5, 5 to 9 gives 3, and anything lower, zero or negative included, gives 2.
    /// For example, grade 12 fails the 20 and 15 tests and returns 5.
    /// </summary>
    private int GetSkillRadiuByGrade()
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
        else
        {
            return 2;
        }
    }

    /// <summary>
    /// The tapped cell is packed as a Vector2 with row in x and column in y, the same packing
    /// LinksSkillNew reads back from rangeList entries.
    /// </summary>
    public override List<Vector2> SkillRangePosList(int row, int col)
    {        
        int rangeNum = GetSkillRadiuByGrade();

        return SpriteManage.Instance.GetSameRowObjs(new Vector2(row, col), rangeNum, true);
    }

    /// <summary>
    /// Records the touched cell as the plate centre and clears existing plates. It then adds a
    /// plate on each orthogonal neighbour, in the order up, left, right, down. The centre itself
    /// gets no plate.
    /// </summary>
    public override void FiveLinksSelectedBoard(int row, int col)
    {
        int newRow = 0, newCol = 0;

        SpriteManage.Instance.touchPanRow = row;
        SpriteManage.Instance.touchPanCol = col;
        SpriteManage.Instance.RemoveTouchPan(false);

        for (int i = 0; i < 4; i++)
        {
            switch (i)
            {
                case 0:
                    newRow = row - 1;
                    newCol = col;
                    break;
                case 1:
                    newRow = row;
                    newCol = col - 1;
                    break;
                case 2:
                    newRow = row;
                    newCol = col + 1;
                    break;
                case 3:
                    newRow = row + 1;
                    newCol = col;
                    break;
            }

            // Touching row 0 makes case 0 hand row -1 to IsInLevelData, and only cells it accepts
            // get a plate.
            if (SpriteManage.Instance.IsInLevelData(newRow, newCol))
            {                
              SpriteManage.Instance.AddTouchPan(newRow, newCol); 
            }
        }
    }

    /// <summary>
    /// Same steps as FiveLinksSelectedBoard, but it walks the full 3 by 3 ring row by row, from
    /// (row - 1, col - 1) to (row + 1, col + 1), skipping the centre.
    /// </summary>
    public override void EightLinksSelectedBoard(int row, int col)
    {
        int newRow = 0, newCol = 0;

        SpriteManage.Instance.touchPanRow = row;
        SpriteManage.Instance.touchPanCol = col;
        SpriteManage.Instance.RemoveTouchPan(false);

        for (int i = 0; i < 8; i++)
        {
            switch (i)
            {
                case 0:
                    newRow = row - 1;
                    newCol = col - 1;
                    break;
                case 1:
                    newRow = row - 1;
                    newCol = col;
                    break;
                case 2:
                    newRow = row - 1;
                    newCol = col + 1;
                    break;
                case 3:
                    newRow = row;
                    newCol = col - 1;
                    break;
                case 4:
                    newRow = row;
                    newCol = col + 1;
                    break;
                case 5:
                    newRow = row + 1;
                    newCol = col - 1;
                    break;
                case 6:
                    newRow = row + 1;
                    newCol = col;
                    break;
                case 7:
                    newRow = row + 1;
                    newCol = col + 1;
                    break;
            }

            if (SpriteManage.Instance.IsInLevelData(newRow, newCol))
            {                
                SpriteManage.Instance.AddTouchPan(newRow, newCol); 
            }
        }
    }

    private void DisappearEffect(int row, int col)
    {
        EffectManage.Instance.PlayDisappearEffectByFanqieSkill(GridsManage.Instance.GetMapPos(row, col));
    }

    private void FiveLinksEffect()
    {        
        EffectManage.Instance.PlayFanqieSkillEffect01(GridsManage.Instance.GetMapPos(skillSpriteRow, skillSpriteCol));
    }

    private void EightLinksEffect()
    {
        EffectManage.Instance.PlayFanqieSkillEffect02(GridsManage.Instance.GetMapPos(skillSpriteRow, skillSpriteCol));        
    }
	
	/// <summary>
	/// Walks rangeList in order after a base delay of 0.2 seconds plus delayTime, truncating each
	/// Vector2 to an int row (x) and column (y). Removals are paced with rangeDeltaTime. If
	/// bSkillBombed is still set after the last entry, RemoveSkillEmitter runs half a second later;
	/// otherwise it runs at once.
	/// </summary>
	public override IEnumerator LinksSkillNew(float delayTime)
    {
		yield return new WaitForSeconds(0.2f + delayTime);
		
		for (int i = 0 ; i < rangeList.Count; i ++)
        {
			int row = (int)rangeList[i].x;
            int col = (int)rangeList[i].y;
			
			// A rejected cell is skipped. If it is the skill sprite's own cell, RemoveSkillStart
			// runs instead, with a bomb effect and one pacing wait.
			if(!CanRemove(rangeList[i]))
			{
				if (row == skillSpriteRow && col == skillSpriteCol)
				{
					RemoveSkillStart();
					
					EffectManage.Instance.PlayBomb(GridsManage.Instance.GetMapPos(row, col));

					yield return new WaitForSeconds(SpriteManage.Instance.rangeDeltaTime);
				}
				continue;
			}
			
			if(IsIndexRight(row, col) && SpriteManage.Instance.CheckPalyBombEffect(row, col))
			{
				bSkillBombed = true;
				
				SpriteManage.Instance.RemoveSprite(row, col, false, VTSprite.KilledType.BySkill, true, true);
			}
			
			// Waits only on even indices, and resets the flag after waiting unless this is the
			// last entry. So a removal at i = 1 carries the flag to i = 2, which waits even if it
			// removed nothing.
			if(bSkillBombed)
            {
                if (i % 2 == 0)
                {
				    yield return new WaitForSeconds(SpriteManage.Instance.rangeDeltaTime);
				    
				    if (i != rangeList.Count - 1)
				    {
					   bSkillBombed = false;
				    }
                }
			}
		}
		
		if(bSkillBombed)
		{
			Invoke("RemoveSkillEmitter", 0.5f);
		}
		else 
		{
			RemoveSkillEmitter();
		}
	}
    /// <summary>
    /// The one-second RemoveLast call lands 0.1 seconds before LinksSkill, so it runs before the
    /// blast. Invoke finds both methods by name, so renaming them breaks these calls.
    /// </summary>
    public override void ReadyLinksSkill()
    {  
        PlaySkillAnimation();
		
		PlaySkillAnimationSound();
        
        Invoke("RemoveLast", 1f);       
        Invoke("LinksSkill", 1.1f);
    }

    /// <summary>
    /// At most one check fires because the linkedNum ranges do not overlap: 5 to 7, 8 or 9, and 10
    /// or more. Below 5 nothing happens; linkedNum 9 fails the first check's upper bound and the
    /// third's lower bound.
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

            SpriteManage.Instance.isTenSkill = true;
        }
    }

    /// <summary>
    /// Removes the in-range orthogonal neighbours of the skill cell (left, up, right, down) with a
    /// disappear effect at each. It then plays the centred effect once and schedules StartDown one
    /// second later. The skill cell itself is untouched.
    /// </summary>
    private void PlayFiveLinksSkill()
    {                
        int newRow = 0, newCol = 0;

        for (int i = 0; i < 4; i++)
        {
            switch (i)
            {
                case 0:
                    newRow = skillSpriteRow;
                    newCol = skillSpriteCol - 1;
                    break;
                case 1:
                    newRow = skillSpriteRow - 1;
                    newCol = skillSpriteCol;
                    break;
                case 2:
                    newRow = skillSpriteRow;
                    newCol = skillSpriteCol + 1;
                    break;
                case 3:
                    newRow = skillSpriteRow + 1;
                    newCol = skillSpriteCol;
                    break;
            }

            if (IsIndexRight(newRow, newCol))
            {
                SpriteManage.Instance.RemoveSprite(newRow, newCol, false, VTSprite.KilledType.BySkill, true, true);

                DisappearEffect(newRow, newCol);                
            }
        }
        
        FiveLinksEffect();

        Invoke("StartDown", 1f);
    }

    /// <summary>
    /// Adds the four diagonals after the orthogonal cells; everything else matches
    /// PlayFiveLinksSkill.
    /// </summary>
    private void PlayEightLinksSkill()
    {
        int newRow = 0, newCol = 0;

        for (int i = 0; i < 8; i++)
        {
            switch (i)
            {
                case 0:
                    newRow = skillSpriteRow;
                    newCol = skillSpriteCol - 1;
                    break;
                case 1:
                    newRow = skillSpriteRow - 1;
                    newCol = skillSpriteCol;
                    break;
                case 2:
                    newRow = skillSpriteRow;
                    newCol = skillSpriteCol + 1;
                    break;
                case 3:
                    newRow = skillSpriteRow + 1;
                    newCol = skillSpriteCol;
                    break;
                case 4:
                    newRow = skillSpriteRow - 1;
                    newCol = skillSpriteCol - 1;
                    break;
                case 5:
                    newRow = skillSpriteRow - 1;
                    newCol = skillSpriteCol + 1;
                    break;
                case 6:
                    newRow = skillSpriteRow + 1;
                    newCol = skillSpriteCol + 1;
                    break;
                case 7:
                    newRow = skillSpriteRow + 1;
                    newCol = skillSpriteCol - 1;
                    break;
            }

            if (IsIndexRight(newRow, newCol))
            {
                SpriteManage.Instance.RemoveSprite(newRow, newCol, false, VTSprite.KilledType.BySkill, true, true);

                DisappearEffect(newRow, newCol);
            }
        }

        EightLinksEffect();

        Invoke("StartDown", 1f);
    }

    private void PlayTenLinksSkill()
    {
        PlayEightLinksSkill();
    }
    
    /// <summary>
    /// Removes the skill sprite's own cell first, then repeats the eight-neighbour blast, which
    /// schedules its own StartDown. It then plays the hero animation for this type and clears the
    /// isTenSkill flag set by CheckTenLinksSkill.
    /// </summary>
    public override void PlaySkillSecondAttack()
    {
        SpriteManage.Instance.RemoveSprite(skillSpriteRow, skillSpriteCol, false, VTSprite.KilledType.BySkill, true, true);
        PlayTenLinksSkill();
        HeroManage.Instance.PlaySkill03(type);
        SpriteManage.Instance.isTenSkill = false;
    }

    public override void ReadyHeroSkill(int row, int col, bool isScoreToSkill = false)
    {
        SpriteManage.Instance.DisplayTouchPlateToHero(row, col, isScoreToSkill);
    }

    public override void PlayHeroSkill()
    {
		EffectManage.Instance.PlayFanqieHeroSkill(GridsManage.Instance.GetMapPos(SpriteManage.Instance.touchPanRow, SpriteManage.Instance.touchPanCol));
    }
}
