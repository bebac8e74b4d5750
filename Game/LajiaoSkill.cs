/*
 * Runs the Lajiao skill. The grade picks a count of 4, 8 or 12 for GetObjsAsRange. Link blasts
 * burn a fixed shape toward lower row indices from the skill cell: one cell at (row - 1, col),
 * then rows three columns wide (col - 1 to col + 1). Five to seven links burn seven cells (rows -1
 * to -3); eight or more burn ten (rows -1 to -4). Remove starts one SkillRemove coroutine per
 * cell, and each clears seals, plays fire, and after half a second kills a sprite or clears stone
 * or mud.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LajiaoSkill : VSkillBase {
    public override void InitType(){
        type = LevelMapType.Lajiao;
    }
	
    /// <summary>
    /// Grade 20 or more gives 12, 10 to 19 gives 8, and lower gives 4. Only the 12 result switches
    /// on the pacing in LinksSkillNew.
    /// </summary>
    private int GetSkillRangeNumByGrade()
    {
        if (grade >= 20)
        {
            return 12;
        }        
        else if (grade >= 10)
        {
            return 8;
        }
        else
        {
            return 4;
        }
    }

    public override List<Vector2> SkillRangePosList(int row, int col)
    {       
        int rangeNum = GetSkillRangeNumByGrade();

        return SpriteManage.Instance.GetObjsAsRange(new Vector2(row, col), rangeNum, true);
    }

    /// <summary>
    /// After recording the touched cell and clearing old plates, it tries (row - 1, col) and then
    /// columns col - 1 to col + 1 on rows row - 2 and row - 3. A plate goes only where
    /// IsInLevelData accepts the cell; the touched cell gets none.
    /// </summary>
    public override void FiveLinksSelectedBoard(int row, int col)
    {
        int newRow = 0, newCol = 0;

        SpriteManage.Instance.touchPanRow = row;
        SpriteManage.Instance.touchPanCol = col;
        SpriteManage.Instance.RemoveTouchPan(false);

        for (int i = 0; i < 7; i++)
        {
            switch (i)
            {
                case 0:
                    newRow = row - 1;
                    newCol = col;
                    break;
                case 1:
                    newRow = row - 2;
                    newCol = col - 1;
                    break;
                case 2:
                    newRow = row - 2;
                    newCol = col;
                    break;
                case 3:
                    newRow = row - 2;
                    newCol = col + 1;
                    break;
                case 4:
                    newRow = row - 3;
                    newCol = col - 1;
                    break;
                case 5:
                    newRow = row - 3;
                    newCol = col;
                    break;
                case 6:
                    newRow = row - 3;
                    newCol = col + 1;
                    break;
            }

            if (SpriteManage.Instance.IsInLevelData(newRow, newCol))
            {                
               SpriteManage.Instance.AddTouchPan(newRow, newCol);                
            }
        }
    }

    /// <summary>
    /// Same as the five-link board plus a fourth row (row - 4) across three columns, for ten
    /// candidate cells. Touching row 3 makes those cells test as row -1.
    /// </summary>
    public override void EightLinksSelectedBoard(int row, int col)
    {
        int newRow = 0, newCol = 0;

        SpriteManage.Instance.touchPanRow = row;
        SpriteManage.Instance.touchPanCol = col;
        SpriteManage.Instance.RemoveTouchPan(false);

        for (int i = 0; i < 10; i++)
        {
            switch (i)
            {
                case 0:
                    newRow = row - 1;
                    newCol = col;
                    break;
                case 1:
                    newRow = row - 2;
                    newCol = col - 1;
                    break;
                case 2:
                    newRow = row - 2;
                    newCol = col;
                    break;
                case 3:
                    newRow = row - 2;
                    newCol = col + 1;
                    break;
                case 4:
                    newRow = row - 3;
                    newCol = col - 1;
                    break;
                case 5:
                    newRow = row - 3;
                    newCol = col;
                    break;
                case 6:
                    newRow = row - 3;
                    newCol = col + 1;
                    break;
                case 7:
                    newRow = row - 4;
                    newCol = col - 1;
                    break;
                case 8:
                    newRow = row - 4;
                    newCol = col;
                    break;
                case 9:
                    newRow = row - 4;
                    newCol = col + 1;
                    break;
            }

            if (SpriteManage.Instance.IsInLevelData(newRow, newCol))
            {
                SpriteManage.Instance.AddTouchPan(newRow, newCol);
            }
        }
    }

    /// <summary>
    /// Skips cells CanRemove rejects; if the skill sprite's own cell is among them, it is removed
    /// with a bomb and a wait. It removes cells that pass IsIndexRight and CheckPalyBombEffect.
    /// Pacing happens only when the grade-derived count is 12.
    /// </summary>
    public override IEnumerator LinksSkillNew(float delayTime)
    {
		yield return new WaitForSeconds(0.2f + delayTime);
		
		int rangeNum = GetSkillRangeNumByGrade();
        
        for (int i = 0 ; i < rangeList.Count; i ++)
        {
			int row = (int)rangeList[i].x;
            int col = (int)rangeList[i].y;
			
			if(!CanRemove(rangeList[i]))
			{
				if (skillSpriteRow == row && skillSpriteCol == col)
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
			
			// With count 12, it waits only after a removal at an index divisible by 8 or at the
			// last entry, and clears the flag at every other entry. With count 4 or 8 this block
			// never runs, so one removal anywhere keeps bSkillBombed set and delays
			// RemoveSkillEmitter.
			if(rangeNum == 12 && bSkillBombed)
            {
                if (i % 8 == 0 || i == rangeList.Count - 1)
                {
				    yield return new WaitForSeconds(SpriteManage.Instance.rangeDeltaTime);
                }
				
                if (i != rangeList.Count - 1)
                {
				    bSkillBombed = false;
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
    /// RemoveLast and LinksSkill are both scheduled at 0.9 seconds. StartDown is scheduled here at
    /// a fixed 3 seconds, after the half-second SkillRemove waits that start at 0.9. Invoke
    /// resolves these by name.
    /// </summary>
    public override void ReadyLinksSkill()
    {  
        PlaySkillAnimation();
        Invoke("RemoveLast", 0.9f);       
        Invoke("LinksSkill", 0.9f);
        Invoke("StartDown", 3f);
    }

    /// <summary>
    /// The sound plays even when linkedNum is below 5 and no blast fires.
    /// </summary>
    public override void LinksSkill()
    {
        CheckFiveLinksSkill();
        CheckEightLinksSkill();
        CheckTenLinksSkill();
		
		SoundManage.Instance.PlaySound("V_pepperS2");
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

    private void PlayFiveLinksSkill()
    {        
        Remove(7);

    }

    private void PlayEightLinksSkill()
    {
        Remove(10);
    }

    private void PlayTenLinksSkill()
    {
        Remove(10);
    }

    /// <summary>
    /// Repeats the ten-cell burn and clears isTenSkill. StartDown is scheduled here, after 2
    /// seconds, because the burn methods never schedule it. The skill cell itself is not removed.
    /// </summary>
    public override void PlaySkillSecondAttack()
    {
        PlayTenLinksSkill();

        Invoke("StartDown", 2f);

        SpriteManage.Instance.isTenSkill = false;
    }

    /// <summary>
    /// Only 7 and 10 do anything; any other value starts no coroutines. All cells start in the same
    /// frame, and cells outside the level are filtered inside SkillRemove.
    /// </summary>
    private void Remove(int num)
    {
        if (num == 7)
        {
            StartCoroutine(SkillRemove(skillSpriteRow - 1, skillSpriteCol));

            StartCoroutine(SkillRemove(skillSpriteRow - 2, skillSpriteCol - 1));

            StartCoroutine(SkillRemove(skillSpriteRow - 2, skillSpriteCol));

            StartCoroutine(SkillRemove(skillSpriteRow - 2, skillSpriteCol + 1));

            StartCoroutine(SkillRemove(skillSpriteRow - 3, skillSpriteCol - 1));

            StartCoroutine(SkillRemove(skillSpriteRow - 3, skillSpriteCol));

            StartCoroutine(SkillRemove(skillSpriteRow - 3, skillSpriteCol + 1));
        }


        if (num == 10)
        {
            StartCoroutine(SkillRemove(skillSpriteRow - 1, skillSpriteCol));

            StartCoroutine(SkillRemove(skillSpriteRow - 2, skillSpriteCol - 1));

            StartCoroutine(SkillRemove(skillSpriteRow - 2, skillSpriteCol));

            StartCoroutine(SkillRemove(skillSpriteRow - 2, skillSpriteCol + 1));

            StartCoroutine(SkillRemove(skillSpriteRow - 3, skillSpriteCol - 1));

            StartCoroutine(SkillRemove(skillSpriteRow - 3, skillSpriteCol));

            StartCoroutine(SkillRemove(skillSpriteRow - 3, skillSpriteCol + 1));

            StartCoroutine(SkillRemove(skillSpriteRow - 4, skillSpriteCol - 1));

            StartCoroutine(SkillRemove(skillSpriteRow - 4, skillSpriteCol));

            StartCoroutine(SkillRemove(skillSpriteRow - 4, skillSpriteCol + 1));
        }
    }

    /// <summary>
    /// Stops at once for cells outside the level data. Otherwise it removes a seal and plays fire
    /// straight away. After half a second it either kills the sprite found in appearBuffer or, if
    /// there is none, tries the stone and clears mud only when RemoveStone returns false.
    /// </summary>
    IEnumerator SkillRemove(int newRow, int newCol)
    {
        if (!SpriteManage.Instance.IsInLevelData(newRow, newCol))
        {
            yield break;
        }

        BoxManage.Instance.RemoveSeal(GridsManage.Instance.GetMapPos(newRow, newCol), newRow, newCol, true);

		EffectManage.Instance.PlayFire(GridsManage.Instance.GetMapPos(newRow, newCol));
		
		GameObject obj = SpriteManage.Instance.appearBuffer.IsHave(newRow, newCol);
		
		if (obj != null)
		{
			// A Normal sprite moves to the disappear buffer before the wait, so during that half
			// second it is no longer listed as appeared. Sprites in other states stay put but
			// still get PlayDeathByFire.
			if (obj.GetComponent<VTSprite>().CurrentState == VTSprite.VTState.Normal)
			{
				SpriteManage.Instance.disappearBuffer.Put(obj);
				
				SpriteManage.Instance.AppearedBufferRemove(obj);
			}
			
			yield return new WaitForSeconds(0.5f);

            obj.GetComponent<VTSprite>().PlayDeathByFire();	
        }
        else
        {
            yield return new WaitForSeconds(0.5f);

            if (!StoneManage.Instance.RemoveStone(newRow, newCol, 0))
            {			   
				MudManage.Instance.RemoveMud(newRow, newCol);
		    }		
        }
    }

    public override void ReadyHeroSkill(int row, int col, bool isScoreToSkill = false)
    {
        SpriteManage.Instance.DisplayTouchPan2Vertical(row, col, isScoreToSkill);
    }

    /// <summary>
    /// The effect goes to the last row (rowNum - 1) of the touched column, whatever row was
    /// touched.
    /// </summary>
    public override void PlayHeroSkill()
    {
		SoundManage.Instance.PlaySound("V_pepperS1");
		
		EffectManage.Instance.PlayLajiaoHeroSkill(GridsManage.Instance.GetMapPos(SpriteManage.Instance.rowNum - 1, SpriteManage.Instance.touchPanCol));
    }
}
