/*
 * Runs a skill that clears cells along the skill sprite's own row, to its left and right. How far
 * it reaches depends on the linked count: 5–7 links, 8–9 links, or 10 and more. ReadyLinksSkill
 * plays the animation and then uses Invoke to run RemoveLast and LinksSkill at 0.5s and StartDown
 * at 1s. Invoke finds methods by their string name, so renaming any of these methods stops it from
 * running. The select-board methods mark preview cells through the shared SpriteManage singleton.
 * LinksSkill does the removal. The ten-link tier sets SpriteManage.isTenSkill, and
 * PlaySkillSecondAttack clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LuoboSkill : VSkillBase {

	public LuoboSkill ():base()
	{
	}

	public override void InitType ()
	{
		type = LevelMapType.Luobo;
	}

	/// <summary>
	/// Maps grade to a radius in steps of five, capped at 5. For example, grade 12 gives 3, grade 4
	/// gives 1, and grade 30 gives 5.
	/// </summary>
	private int GetSkillRadiuByGrade()
	{
		if (grade >= 20) {
			return 5;
		} else if (grade >= 15) {
			return 4;
		} else if (grade >= 10) {
			return 3;
		} else if (grade >= 5) {
			return 2;
		}
		
		return 1;
	}

	//技能释放后，会被消除的范围，以及点击后提示的范围
	public override List<Vector2> SkillRangePosList (int row, int col)
	{
		int radius = GetSkillRadiuByGrade();
		// The cell is packed as x = row and y = col. LinksSkillNew reads rangeList entries back in
		// the same order.
		return SpriteManage.Instance.GetObjsAsX(new Vector2(row, col), radius);
	}

	/// 五连
	public override void FiveLinksSelectedBoard (int row, int col)
	{
		int ntemprow = 0;
		int ntempcol = 0;
		// Records the tapped cell as the preview origin, then clears the old preview markers
		// before adding new ones.
		SpriteManage.Instance.touchPanRow = row;
		SpriteManage.Instance.touchPanCol = col;
		SpriteManage.Instance.RemoveTouchPan ();
		for (int i = 0; i < 2; i++)
		{
			switch (i)
			{
			case 0:
				ntemprow = row;
				ntempcol = col - 1;
				break;
				
			case 1:
				ntemprow = row;
				ntempcol = col - 2;
				break;
				
			}
			
			// Cells that IsInLevelData rejects, such as those past the board edge, are skipped.
			// Near an edge, fewer than four cells get marked.
			if(SpriteManage.Instance.IsInLevelData(ntemprow,ntempcol))
				SpriteManage.Instance.AddTouchPan(ntemprow,ntempcol);
		}
		for (int i = 0; i < 2; i++)
		{
			switch (i)
			{
			case 0:
				ntemprow = row;
				ntempcol = col + 1;
				break;
				
			case 1:
				ntemprow = row;
				ntempcol = col + 2;
				break;
			}
			
			if(SpriteManage.Instance.IsInLevelData(ntemprow,ntempcol))
				SpriteManage.Instance.AddTouchPan(ntemprow,ntempcol);
		}
	}

	/// 八连
	public override void EightLinksSelectedBoard (int row, int col)
	{
		int ntemprow = 0;
		int ntempcol = 0;
		// Same pattern as the five-link preview, but it steps further out on each side of the same
		// row.
		SpriteManage.Instance.touchPanRow = row;
		SpriteManage.Instance.touchPanCol = col;
		SpriteManage.Instance.RemoveTouchPan ();
		for (int i = 0; i < 7; i++)
		{
			switch (i)
			{
			case 0:
				ntemprow = row;
				ntempcol = col - 1;
				break;
				
			case 1:
				ntemprow = row;
				ntempcol = col - 2;
				break;
				
			case 2:
				ntemprow = row;
				ntempcol = col - 3;
				break;
				
			case 3:
				ntemprow = row;
				ntempcol = col - 4;
				break;
				
			case 4:
				ntemprow = row;
				ntempcol = col - 5;
				break;

			case 5:
				ntemprow = row;
				ntempcol = col - 6;
				break;

			}
			
			if(SpriteManage.Instance.IsInLevelData(ntemprow,ntempcol))
				SpriteManage.Instance.AddTouchPan(ntemprow,ntempcol);
		}
		for (int i = 0; i < 7; i++)
		{
			switch (i)
			{
			case 0:
				ntemprow = row;
				ntempcol = col + 1;
				break;
				
			case 1:
				ntemprow = row;
				ntempcol = col + 2;
				break;
			
			case 2:
				ntemprow = row;
				ntempcol = col + 3;
				break;
				
			case 3:
				ntemprow = row;
				ntempcol = col + 4;
				break;
				
			case 4:
				ntemprow = row;
				ntempcol = col + 5;
				break;
				
			case 5:
				ntemprow = row;
				ntempcol = col + 6;
				break;
			
			}
			
			if(SpriteManage.Instance.IsInLevelData(ntemprow,ntempcol))
				SpriteManage.Instance.AddTouchPan(ntemprow,ntempcol);
		}
	}
	
	/// 移除最后一条可消边框
	public override void RemoveLast()
	{
		base.RemoveLast ();
		// After the base removal, plays the large wind effect at the skill sprite's own cell.
		EffectManage.Instance.PlayWindBig(GridsManage.Instance.GetMapPos(skillSpriteRow, skillSpriteCol));
	}

	/// 释放技能
	public override void ReadyLinksSkill ()
	{
		PlaySkillAnimation();
		Invoke("RemoveLast",0.5f);
		Invoke ("LinksSkill",0.5f);
		Invoke ("StartDown",1f);
	}

	/// 释放技能：对展示范围内的所有元素进行消除
	public override IEnumerator LinksSkillNew (float delayTime)
	{
		// Waits 0.2s plus the caller's delay, then walks rangeList in order.
		yield return new WaitForSeconds(0.2f + delayTime);
		
		for(int i = 0; i < rangeList.Count; i++)
		{
			int row = (int)rangeList[i].x;
			int col = (int)rangeList[i].y;
			if(CanRemove(rangeList[i]))
			{
                if (IsIndexRight(row, col))
                {
                    // Only cells that CheckPalyBombEffect accepts are removed. Each removal sets
                    // bSkillBombed, which enables the staggered pauses below.
                    if (SpriteManage.Instance.CheckPalyBombEffect(row, col))
                    {
                        bSkillBombed = true;
                        SpriteManage.Instance.RemoveSprite(row, col, false, VTSprite.KilledType.BySkill, true, true);
                    }
                }
                // Pauses only at every fourth index (0, 4, 8…), and only after something has
                // bombed, so removals appear in waves. The flag is reset after each pause unless
                // this is the last entry.
                if (bSkillBombed && i % 4 == 0) {
                    yield return new WaitForSeconds(SpriteManage.Instance.rangeDeltaTime);
                    if(i != rangeList.Count-1){
                        bSkillBombed = false;
                    }
                }
			}
			else
			{
				// A cell that cannot be removed gets special handling only if it is the skill
				// sprite's own cell. There, the skill's start marker is removed and a bomb effect
				// plays.
				if(skillSpriteRow == row && skillSpriteCol == col)
				{
					RemoveSkillStart ();
					EffectManage.Instance.PlayBomb(GridsManage.Instance.GetMapPos(row, col));
					yield return new WaitForSeconds(SpriteManage.Instance.rangeDeltaTime);
				}
			}
		}

		// If the flag is still set at the end, emitter cleanup is delayed 0.5s so the last effects
		// can play. Otherwise cleanup happens at once.
		if (bSkillBombed)
		{
			Invoke("RemoveSkillEmitter", 0.5f);
		}
		else
		{
			RemoveSkillEmitter();
		}
	}

	/// 技能释放: 五消 八消 十消
	public override void LinksSkill ()
	{
		// The three checks use ranges that do not overlap, so at most one tier fires. The sound
		// plays even when linkedNum is below 5 and nothing is removed.
		CheckFiveLinksSkill();
		CheckEightLinksSkill();
		CheckTenLinksSkill();

		SoundManage.Instance.PlaySound("V_radishS2");
	}

	/// 五连
	private void CheckFiveLinksSkill()
	{
		if (linkedNum >= 5 && linkedNum < 8)
		{
			PlayFiveLinksSkill();
		}
	}
	/// 八连
	private void CheckEightLinksSkill()
	{
		if (linkedNum >= 8 && linkedNum < 10)
		{
			PlayEightLinksSkill();
		}
	}
	/// 十连
	private void CheckTenLinksSkill()
	{
		if (linkedNum >= 10)
		{
			PlayTenLinksSkill();
		}
	}

	/// 五连
	private void PlayFiveLinksSkill()
	{
		// Clears two cells on each side. PlayEightLinksSkill and PlayTenLinksSkill clear eight on
		// each side.
		Remove (2);
	}
	/// 八连
	private void PlayEightLinksSkill()
	{
		Remove (8);
	}
	/// 十连
	private void PlayTenLinksSkill()
	{
		Remove (8);
		// Sets the shared flag that PlaySkillSecondAttack clears.
		SpriteManage.Instance.isTenSkill = true;
	}

	/// 执行技能二的攻击
	public override void PlaySkillSecondAttack()
	{
		// Schedules the follow-up hit for 0.2s and the board drop for 1.5s. isTenSkill is cleared
		// right away, before either scheduled call runs.
		Invoke ("SkillSecondAttack", 0.2f);
		Invoke ("StartDown", 1.5f);

		SpriteManage.Instance.isTenSkill = false;
	}

	/// 执行技能二的攻击
	private void SkillSecondAttack()
	{
		// Unlike the first attack, this also removes the skill sprite itself, then clears eight
		// cells on each side of it.
		SpriteManage.Instance.RemoveSprite (skillSpriteRow, skillSpriteCol,false,VTSprite.KilledType.BySkill,true,true);
		SoundManage.Instance.PlaySound("V_radishS2");
		Remove (8);
	}



	private void Remove(int row, int col)
	{
		SpriteManage.Instance.RemoveSprite(row, col,false,VTSprite.KilledType.BySkill,true,true);
		EffectManage.Instance.PlayWindSmall(GridsManage.Instance.GetMapPos(row, col));
	}
	
	private void Remove(int num)
	{
		// Works outward in pairs on the skill sprite's row. For example, with num = 2 and the
		// skill at col 4, it checks cols 3 and 5, then 2 and 6. Cells outside the level data are
		// skipped.
		int nRow = skillSpriteRow;
		int nCol = skillSpriteCol;

		for (int index  = 0; index < num; index ++) 
		{
			//left
			nCol = skillSpriteCol - (index + 1);
			if (SpriteManage.Instance.IsInLevelData(nRow, nCol))
				Remove(nRow, nCol);
			
			//right
			nCol = skillSpriteCol + (index + 1);
			if (SpriteManage.Instance.IsInLevelData(nRow, nCol))
				Remove(nRow, nCol);
		}

	}

	public override void ReadyHeroSkill (int row, int col, bool isScoreToSkill = false)
	{
		// isScoreToSkill is not used here. The preview is always a horizontal strip through the
		// tapped cell.
		SpriteManage.Instance.DisplayTouchPanHorizontal(row, col);
	}

	public override void PlayHeroSkill ()
	{
		Vector3 startPos = GridsManage.Instance.GetMapPos(SpriteManage.Instance.touchPanRow, 0);
		// The effect spans from column 0 to the last column, appearBuffer.Col - 1, of the
		// previewed row, over 1 second.
		Vector3 endPos = GridsManage.Instance.GetMapPos(SpriteManage.Instance.touchPanRow, SpriteManage.Instance.appearBuffer.Col - 1);

		SoundManage.Instance.PlaySound("V_radishS1");
		EffectManage.Instance.PlayLuoboHeroSkill(startPos, endPos, 1f);
	}

}
