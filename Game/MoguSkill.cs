/*
 * Runs a skill that removes randomly chosen board cells instead of a fixed shape. The tier picks
 * 7, 10 or 20 cells, and the LineNum values equal these counts. The first preview of a tier draws
 * random eligible cells and caches them in List0, List1 or List2. Later previews reuse that cache
 * until ClearTouchPanList empties it, so the preview matches what the release removes. deletList
 * is a shared scratch list: CreateRandomPoint fills it, the preview copies it, PlayTrailing reads
 * it, and LinksSkill refills it from the tier's cache. On release, Remove plays black-hole effects
 * and then removes the cells 0.5s later through RemoveSprite.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoguSkill : VSkillBase {
    public enum LineNum
    {
        Five = 7,
        Eight = 10,
        Ten = 20
    }
    
    private Vector3 posEnd;
    private List<Vector2> deletList = new List<Vector2>();
    private List<Vector2> saveList = new List<Vector2>();
    private List<Vector2> List0 = new List<Vector2>();
    private List<Vector2> List1 = new List<Vector2>();
    private List<Vector2> List2 = new List<Vector2>();

    private Dictionary<Vector2, List<Vector2>> dicSkillRange = new Dictionary<Vector2, List<Vector2>>();

	public MoguSkill ():base()
	{
	}

	public override void InitType ()
	{
		type = LevelMapType.Mogu;
	}

	/// <summary>
	/// Same grade-to-radius table as the row skill. For example, grade 17 gives 4.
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
		return SpriteManage.Instance.GetObjsAsX(new Vector2(row, col), radius);
	}

	//重写
	public override void DisplayLinkSkillSelectedBoard (int row, int col, int num)
	{
		// The count is first adjusted by ReSetLinkedNumByGrade. The adjusted value then picks
		// exactly one tier, using the same 5/8/10 thresholds as LinksSkill.
		int newlinknum = ReSetLinkedNumByGrade(num);
		
		if (newlinknum >= 5 && newlinknum < 8)
		{
			FiveLinksSelectedBoard(row, col);
		}
		if (newlinknum >= 8 && newlinknum < 10)
		{
			EightLinksSelectedBoard(row, col);
		}
		
		if (newlinknum >= 10)
		{
			TenLinksSelectedBoard(row, col);
		}
	}
	/// 五连
	public override void FiveLinksSelectedBoard (int row, int col)
	{
		// row and col are ignored. Random cells are drawn only while this tier's cache is empty,
		// and later calls show the same cells. If no cell is eligible, the cache stays empty and
		// the next preview draws again.
		if (!HaveLineSkillList (LineNum.Five)) 
		{
			CreateRandomPoint (7);
			deletList.ForEach (x => List0.Add (x));
		}
		for (int i = 0; i < List0.Count; i++) 
		{
			int ntemprow = (int)List0[i].x;
			int ntempcol = (int)List0[i].y;
			if (SpriteManage.Instance.IsInLevelData (ntemprow, ntempcol))
				SpriteManage.Instance.AddTouchPan (ntemprow, ntempcol);
		}
	}
	/// 八连
	public override void EightLinksSelectedBoard (int row, int col)
	{
		if (!HaveLineSkillList (LineNum.Eight)) 
		{
			CreateRandomPoint (10);
			deletList.ForEach (x => List1.Add (x));
		}
		for (int i = 0; i < List1.Count; i++) {
			int ntemprow = (int)List1 [i].x;
			int ntempcol = (int)List1 [i].y;
			if (SpriteManage.Instance.IsInLevelData (ntemprow, ntempcol))
				SpriteManage.Instance.AddTouchPan (ntemprow, ntempcol);
		}
	}
	/// 十连
	public override void TenLinksSelectedBoard (int row, int col)
	{
		if (!HaveLineSkillList (LineNum.Ten)) 
		{
			CreateRandomPoint (20);
			deletList.ForEach (x => List2.Add (x));
		}
		for (int i = 0; i < List2.Count; i++) {
			int ntemprow = (int)List2 [i].x;
			int ntempcol = (int)List2 [i].y;
			if (SpriteManage.Instance.IsInLevelData (ntemprow, ntempcol))
				SpriteManage.Instance.AddTouchPan (ntemprow, ntempcol);
		}
	}


	public void ClearSkillRangeList()
	{
		dicSkillRange.Clear ();
	}
	
	public void ClearTouchPanList()
	{
		List0.Clear();
		List1.Clear();
		List2.Clear();
	}

	
	public bool HaveLineSkillList(LineNum e)
	{
		switch (e) 
		{
		// Returns true once a tier's cache holds at least one cell. Any other value returns false.
		case LineNum.Five:return List0.Count > 0;
		case LineNum.Eight:return List1.Count > 0;
		case LineNum.Ten:return List2.Count > 0;
		default:return false;
		}
	}

	private void CreateRandomPoint (int num)
	{
		// Both lists are reset, so deletList ends up holding only this draw.
		saveList.Clear ();
		deletList.Clear ();
		for (int i = 0; i < SpriteManage.Instance.rowNum; i++) 
		{
			for (int j = 0; j < SpriteManage.Instance.colNum; j++) 
			{
				// A cell is eligible if it is nonzero and appearBuffer has a sprite there. Cells
				// with the listed codes are eligible whether or not appearBuffer has one.
				if (((SpriteManage.Instance.levelData[i, j]) != 0
				    && SpriteManage.Instance.appearBuffer.IsHave(i,j) != null)
				    || (SpriteManage.Instance.levelData[i, j] == 111 //冰块
					|| (SpriteManage.Instance.levelData[i, j] >= 400 && SpriteManage.Instance.levelData[i, j] <= 500) //血瓶
					|| SpriteManage.Instance.levelData[i, j] == 103)) //面包
					{
					saveList.Add (new Vector2 (i, j));
				}
			}
		}
		// Draws without replacement, so the chosen cells are distinct. If 3 cells are eligible and
		// num is 7, only 3 are chosen. If 12 are eligible, 7 are chosen and 5 stay in saveList.
		for (int i = 0; i < num; i++) 
		{
			if (saveList.Count > 0) 
			{
				int random = Random.Range (0, saveList.Count);
				Vector2 vec = saveList [random];
				saveList.Remove (vec);
				deletList.Add (vec);
			}
		}
	}
	
	private void PlayTrailing ()
	{
		// Plays a 0.5s trail between the skill sprite's position and each cell currently in
		// deletList.
		posEnd = GridsManage.Instance.GetMapPos (skillSpriteRow, skillSpriteCol);
		for (int i = 0; i < deletList.Count; i++) 
		{
			int nRow = (int)deletList [i].x;
			int nCol = (int)deletList [i].y;
			EffectManage.Instance.MoguSkillTrailingEffect (posEnd, GridsManage.Instance.GetMapPos (nRow, nCol),0.5f);
		}
	}

	/// 释放技能：对展示范围内的所有元素进行消除
	public override IEnumerator LinksSkillNew (float delayTime)
	{
		// Same staggered walk over rangeList as the row skill. Removal pauses at every fourth
		// index after a bomb, and the skill sprite's own cell gets the bomb and start-marker
		// handling.
		yield return new WaitForSeconds(0.2f + delayTime);

		for(int i = 0; i < rangeList.Count; i++)
		{
			int row = (int)rangeList[i].x;
			int col = (int)rangeList[i].y;
			if(CanRemove(rangeList[i]))
			{
                if (IsIndexRight(row, col))
                {
                    if (SpriteManage.Instance.CheckPalyBombEffect(row, col))
                    {
                        bSkillBombed = true;
                        SpriteManage.Instance.RemoveSprite(row, col, false, VTSprite.KilledType.BySkill, true, true);
                    }
                }
                if (bSkillBombed && i % 4 == 0) {
                    yield return new WaitForSeconds(SpriteManage.Instance.rangeDeltaTime);
                    if(i != rangeList.Count-1){
                        bSkillBombed = false;
                    }
                }
			}
			else
			{
				if(skillSpriteRow == row && skillSpriteCol == col)
				{
					RemoveSkillStart ();
					EffectManage.Instance.PlayBomb(GridsManage.Instance.GetMapPos(row, col));
					yield return new WaitForSeconds(SpriteManage.Instance.rangeDeltaTime);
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
	
	/// 执行技能:技能动画，拖尾，等待，消除
	public override void ReadyLinksSkill ()
	{
		PlaySkillAnimation ();
		// PlayTrailing runs before LinksSkill refills deletList, so the trails use whatever
		// deletList holds at that moment. StartDown at 1.5s comes after the deferred removal at
		// about 1.0s (0.5s for LinksSkill plus 0.5s inside Remove).
		PlayTrailing ();
		Invoke ("RemoveLast", 0.5f);
		Invoke ("LinksSkill", 0.5f);
		Invoke ("StartDown", 1.5f);
	}


	/// 技能释放: 五消 八消 十消
	public override void LinksSkill ()
	{
		// Cleared first so only the chosen tier's cached cells are queued. If linkedNum is below
		// 5, deletList stays empty and nothing is removed.
		deletList.Clear ();
		CheckFiveLinksSkill();
		CheckEightLinksSkill();
		CheckTenLinksSkill();

		SoundManage.Instance.PlaySound("V_mushroomS2");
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
		List0.ForEach (x => deletList.Add (x));
		Remove (7);
	}
	/// 八连
	private void PlayEightLinksSkill()
	{
		List1.ForEach (x => deletList.Add (x));
		Remove (10);
	}
	/// 十连
	private void PlayTenLinksSkill()
	{
		List2.ForEach (x => deletList.Add (x));
		Remove (20);
	}
	/// 执行技能二的攻击
	public override void PlaySkillSecondAttack()
	{
	}

	private void Remove(int num)
	{
		// Effects play on every queued cell now. The actual removal is deferred 0.5s by name
		// through Invoke, so the effect shows before the cells disappear.
		for (int i = 0; i < deletList.Count; i++) 
		{
			int nRow = (int)deletList[i].x;
			int nCol = (int)deletList[i].y;
			EffectManage.Instance.PlayBlackHoleEffect(GridsManage.Instance.GetMapPos(nRow, nCol));
		}
		Invoke("RemoveSprite", 0.5f);
	}

	private void Remove(int row, int col)
	{
		SpriteManage.Instance.RemoveSprite (row, col,false,VTSprite.KilledType.BySkill,true,true);
	}

	private void RemoveSprite()
	{
		for (int i = 0; i < deletList.Count; i++) 
		{
			int nRow = (int)deletList[i].x;
			int nCol = (int)deletList[i].y;
			Remove(nRow, nCol);
		}
		// Emptied after removal so a later deferred call does not remove the same cells again.
		deletList.Clear ();	
	}

    public override void ReadyHeroSkill (int row, int col, bool isScoreToSkill = false)
	{
		// Unlike the row skill, this passes isScoreToSkill on to the preview.
		SpriteManage.Instance.DisplayTouchPanForMogu (row, col,isScoreToSkill);
	}

	public override void PlayHeroSkill ()
	{
		SoundManage.Instance.PlaySound("V_mushroomS1");
		// The hero effect is centred on the previewed cell that SpriteManage recorded.
		EffectManage.Instance.PlayMoguheroSkill (GridsManage.Instance.GetMapPos (SpriteManage.Instance.touchPanRow, SpriteManage.Instance.touchPanCol));
	}
}
