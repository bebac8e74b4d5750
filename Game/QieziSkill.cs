/*
 * Fires the eggplant skill in a straight line along one of eight grid directions.
 * GetDirectionPoint copies the last two cells of SpriteManage.touchList into rowLast/colLast and
 * rowEnd/colEnd, and CalculateDirection turns that pair into a code from 1 to 8. The directional
 * walkers step outward from the end cell: in panel mode they collect valid cells, and otherwise
 * they append world positions to movePath. PlayLineSkillEffect then hands movePath to
 * EffectManage. ReadyLinksSkill drives the sequence with timed Invokes, the link count picks a
 * reach of 3 or 5 cells, and the second attack replays the path reversed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TYPE = LevelMapType;
using EFFECT_TYPE = EffectManage.EffectType;

/// <summary>
/// 茄子技能.
/// </summary>
public class QieziSkill : VSkillBase {

    /// <summary>
    /// End cell of the stroke; every directional walker starts one step beyond this cell.
    /// </summary>
    private int rowEnd = 0;
    private int colEnd = 0;
    /// <summary>
    /// Cell touched just before the end cell; together with rowEnd/colEnd it fixes the firing
    /// direction.
    /// </summary>
    private int rowLast = 0;
    private int colLast = 0;
    /// <summary>
    /// World positions for the line effect, filled by SkillRemove; callers clear it before
    /// rebuilding.
    /// </summary>
    private List<Vector3> movePath = new List<Vector3>();
    private Dictionary<GameObject, int> dicSkillDirection = new Dictionary<GameObject, int>();			// 记录每一个特效应该执行的方向

    #region override method

    public override void InitType () {
        this.type = TYPE.Qiezi;
    }

    /// <summary>
    /// 根据英雄等级返回技能范围.
    /// </summary>
    private int GetSkillRadiuByGrade() {
        if (grade >= 20) {
            return 7;
        }
        else if (grade >= 15) {
            return 6;
        }
        else if (grade >= 10) {
            return 5;
        }
        else if (grade >= 5) {
            return 3;
        }
        else {
            return 2;
        }
    }

    /// <summary>
    /// 技能范围小格子.
    /// </summary>
    public override List<Vector2> SkillRangePosList(int row, int col) {
        int rangeNum = GetSkillRadiuByGrade();
        // The radius is passed as the count of cells to take along the same column around the
        // tapped cell.
        return SpriteManage.Instance.GetSameColObjs (new Vector2 (row, col), rangeNum, true);
    }


    /// <summary>
    /// 最简单的5个以上连线触发技能
    /// </summary>
    public override void FiveLinksSelectedBoard(int row, int col) {
        // Requires at least two entries in touchList, otherwise the count - 2 index fails.
        GetDirectionPoint ();
        int direction = CalculateDirection(rowLast, colLast, rowEnd, colEnd);
        SpriteManage.Instance.touchPanRow = row;
        SpriteManage.Instance.touchPanCol = col;

        // Clears the existing touch panel before the directional walker runs in panel mode (isPan
        // true) with a reach of 3.
        SpriteManage.Instance.RemoveTouchPan (false);
        // Direction codes follow the walkers: 1 right, 2 right-down, 3 down, 4 left-down, 5 left,
        // 6 left-top, 7 top, 8 right-top; rows grow downward.
        switch (direction) {
        case 1:
			RightSkillRemove (3, true);
            break;
			
        case 2:
			RightDownSkillRemove (3, true);
            break;
			
        case 3:
			DownSkillRemove (3, true);
            break;
			
        case 4:
			LefDowntSkillRemove (3, true);
            break;
			
        case 5:
			LeftSkillRemove (3, true);
            break;
			
        case 6:
			LeftTopSkillRemove (3, true);
            break;
			
        case 7:
			TopSkillRemove (3, true);
            break;
			
        case 8:
			RightTopSkillRemove (3, true);
            break;
			
        default:
            Debug.LogWarning("error !!!");
            break;
        }
    }

    /// <summary>
    /// 最简单的8个以上连线触发技能.
    /// </summary>
    public override void EightLinksSelectedBoard(int row, int col) {
        GetDirectionPoint ();
        int direction = CalculateDirection (rowLast, colLast, rowEnd, colEnd);
        SpriteManage.Instance.touchPanRow = row;
        SpriteManage.Instance.touchPanCol = col;

        SpriteManage.Instance.RemoveTouchPan (false);
        switch (direction) {
        case 1:
			// Same as the five-link case, but with a reach of 5 cells.
			RightSkillRemove (5, true);
            break;
        case 2:
			RightDownSkillRemove (5, true);
            break;
        case 3:
			DownSkillRemove (5, true);
            break;
        case 4:
			LefDowntSkillRemove (5, true);
            break;
        case 5:
			LeftSkillRemove (5, true);
            break;
        case 6:
			LeftTopSkillRemove (5, true);
            break;
        case 7:
			TopSkillRemove (5, true);
            break;
        case 8:
			RightTopSkillRemove (5, true);
            break;
        default:
            Debug.LogWarning("error !!!");
            break;
        }
    }

    #endregion

    #region private method

    /// <summary>
    /// 重新确立方向.
    /// </summary>
    /// <param name="obj">Object.</param>
    private void GetDirectionPointNew(GameObject obj) {
        // Uses the entry two places before obj as the direction origin, so obj must be at index 2
        // or later in touchList.
        int index = SpriteManage.Instance.touchList.IndexOf(obj);
        rowEnd = obj.GetComponent<VTSprite>().Row;
        colEnd = obj.GetComponent<VTSprite>().Col;
        rowLast = SpriteManage.Instance.touchList[index - 2].GetComponent<VTSprite>().Row;
        colLast = SpriteManage.Instance.touchList[index - 2].GetComponent<VTSprite>().Col;
    }

    /// <summary>
    /// 确定发射方向.
    /// </summary>
    private void GetDirectionPoint() {
        int count = SpriteManage.Instance.touchList.Count;
        // The last entry is the end of the stroke and the one before it is the origin, so the
        // direction is the final step of the drag.
        rowEnd = SpriteManage.Instance.touchList[count - 1].GetComponent<VTSprite>().Row;
        colEnd = SpriteManage.Instance.touchList[count - 1].GetComponent<VTSprite>().Col;
        rowLast = SpriteManage.Instance.touchList[count - 2].GetComponent<VTSprite>().Row;
        colLast = SpriteManage.Instance.touchList[count - 2].GetComponent<VTSprite>().Col;
    }

    /// <summary>
    /// 播放横线特效.
    /// </summary>
    private void PlayLineSkillEffect() {
        if (movePath.Count > 0) {
            if (!SpriteManage.Instance.isTenSkill) {
                // The last argument is the negation of isTenSkill, so it is true unless a ten-link
                // attack is pending; nothing is played when the path is empty.
                EffectManage.Instance.PlayQieziLineSkill (movePath, 0.5f, this, true);
            } else {
                EffectManage.Instance.PlayQieziLineSkill (movePath, 0.5f, this, false);
            }
        }
    }

    /// <summary>
    /// 过场爆炸技能.
    /// </summary>
    /// <returns>The skill.</returns>
    public override IEnumerator LinksSkillNew(float delayTime) {
        // Walks rangeList in order, using bSkillBombed to pace removals with short waits.
        yield return new WaitForSeconds (0.2f + delayTime);
        for (int i = 0; i < rangeList.Count; i++) {
            int row = (int)rangeList [i].x;
            int col = (int)rangeList [i].y;
			// Cells that cannot be removed are skipped, except the skill sprite's own cell, which
			// starts the skill removal and shows a bomb there.
			if (!CanRemove (rangeList [i])) {
				if (skillSpriteRow == row && skillSpriteCol == col) {
					RemoveSkillStart ();
					EffectManage.Instance.PlayBomb (GridsManage.Instance.GetMapPos (row, col));
					yield return new WaitForSeconds (SpriteManage.Instance.rangeDeltaTime);
				}
			} else {
				if (IsIndexRight (row, col)) {
				    if (SpriteManage.Instance.CheckPalyBombEffect(row, col)) {
					    bSkillBombed = true;
					    SpriteManage.Instance.RemoveSprite (row, col, false, VTSprite.KilledType.BySkill, true, true);
				    }
				}
				// After a removal, waits on even indices and then resets the flag, except at the
				// last index. For four cells where only index 1 removes something, index 2 still
				// waits and resets, so the flag ends false.
				if (bSkillBombed && i % 2 == 0) {
				    yield return new WaitForSeconds (SpriteManage.Instance.rangeDeltaTime);
				    if (i != rangeList.Count - 1) {
					    bSkillBombed = false;
				    }
				}
			}
        }

        // A removal that was not followed by a reset delays the emitter removal by 0.5 s;
        // otherwise it runs at once.
        if (bSkillBombed) {
            Invoke ("RemoveSkillEmitter", 0.5f);
        } else {
            RemoveSkillEmitter ();
        }
    }

    /// <summary>
    /// 4连线技能准备.
    /// </summary>
    public override void ReadyLinksSkill () {
        PlaySkillAnimation ();
        // Clears the previous path and re-reads the stroke direction before the timed steps run.
        movePath.Clear ();
        GetDirectionPoint ();
        // Runs in order: RemoveLast at 0.5 s, LinksSkill at 1 s and StartDown at 1.5 s.
        Invoke ("RemoveLast", 0.5f);
        Invoke ("LinksSkill", 1f);
        Invoke ("StartDown", 1.5f);
    }

    /// <summary>
    /// 4连线技能开始
    /// </summary>
    public override void LinksSkill () {
        // Only one of these checks matches any link count: 5–7, 8–9, or 10 and more.
        CheckFiveLinksSkill ();
        CheckEightLinksSkill ();
        CheckTenLinksSkill ();
        SoundManage.Instance.PlaySound ("V_eggplantS2");
    }

    /// <summary>
    /// 检查5连线效果
    /// </summary>
    private void CheckFiveLinksSkill() {
        if (linkedNum >= 5 && linkedNum < 8) {
            PlayFiveLinksSkill ();
        } 
    }

    /// <summary>
    /// 检查8连线效果.
    /// </summary>
    private void CheckEightLinksSkill() {
        if (linkedNum >= 8 && linkedNum < 10) {
            PlayEightLinksSkill ();
        }
    }

    /// <summary>
    /// 检查10连线效果.
    /// </summary>
    private void CheckTenLinksSkill() {
        if (linkedNum >= 10) {
            PlayTenLinksSkill ();
            // Set after PlayTenLinksSkill has already run its effect, so that effect call reads
            // isTenSkill as it was before.
            SpriteManage.Instance.isTenSkill = true;
        }
    }

    /// <summary>
    /// 播放5连线效果.
    /// </summary>
    private void PlayFiveLinksSkill() {
        // Reach of 3 cells; the eight- and ten-link versions use 5.
        Remove (3);
        PlayLineSkillEffect ();
    }

    /// <summary>
    /// 播放8连线效果.
    /// </summary>
    private void PlayEightLinksSkill() {
        Remove (5);
        PlayLineSkillEffect ();
    }

    /// <summary>
    /// 播放10连线效果.
    /// </summary>
    private void PlayTenLinksSkill() {
        Remove (5);
        PlayLineSkillEffect ();
    }

    /// <summary>
    /// 播放二次攻击技能效果.
    /// </summary>
    public override void PlaySkillSecondAttack() {
        // Cleared first, so PlayLineSkillEffect passes true.
        SpriteManage.Instance.isTenSkill = false;
        movePath.Clear ();
        // Rebuilds the path from rowEnd/colEnd, which were stored earlier by GetDirectionPoint,
        // and reverses it so the effect travels from the far end back toward the end cell.
        Remove (5);
        movePath.Reverse ();
        PlayLineSkillEffect ();
        // The board drop starts 1 s after the second attack.
        Invoke ("StartDown", 1f);
    }

    /// <summary>
    /// 4连线技能消除发射.
    /// </summary>
    /// <param name="num">Number.</param>
    private void Remove(int num) {
        // Runs the walkers in effect mode, so they only add to movePath; their returned lists stay
        // empty.
        int direction = CalculateDirection (rowLast, colLast, rowEnd, colEnd);
        switch (direction) {
        case 1:
			RightSkillRemove (num, false);
            break;
        case 2:
			RightDownSkillRemove (num, false);
            break;
        case 3:
			DownSkillRemove (num, false);
            break;
        case 4:
			LefDowntSkillRemove (num, false);
            break;
        case 5:
			LeftSkillRemove (num, false);
            break;
        case 6:
			LeftTopSkillRemove (num, false);
            break;
        case 7:
			TopSkillRemove (num, false);
            break;
        case 8:
			RightTopSkillRemove (num, false);
            break;
        default:
            Debug.LogWarning("error !!!");
            break;
        }
    }

    /// <summary>
    /// 单个发射.
    /// </summary>
	private void SkillRemove(int row, int col) {
		if (IsIndexRight (row, col)) {
			Vector3 pos = GridsManage.Instance.GetMapPos (row, col);
			// The fixed z of -11 is applied to every path point; cells failing IsIndexRight add
			// nothing, but the walk continues past them.
			movePath.Add (new Vector3 (pos.x, pos.y, -11));
		}
    }

    /// <summary>
    /// 左发射.
    /// </summary>
	private List<Vector2> LeftSkillRemove(int num, bool isPan = false) {
		// This local list shadows the base field of the same name, so panel mode never changes the
		// rangeList that LinksSkillNew walks.
		List<Vector2> rangeList = new List<Vector2>();
		for (int i = 0; i < num; i++) {
			int row = rowEnd;
			int col = colEnd - (i + 1);
			// The walk stops at the first cell outside the level data, so a gap ends the line even
			// if cells beyond it exist. For example, from (4,4) the left-top walker with num 3
			// visits (3,3), (2,2) and (1,1).
			if (SpriteManage.Instance.IsInLevelData (row, col)) {
				if (isPan) {
					if (IsIndexRight (row, col)) {
						rangeList.Add(new Vector2(row, col));
					}
				} else {
					SkillRemove (row, col);
				}
			} else {
				break;
			}
		}
		return rangeList;
	}

    /// <summary>
    /// 左上发射.
    /// </summary>
	private List<Vector2> LeftTopSkillRemove(int num, bool isPan = false) {
		List<Vector2> rangeList = new List<Vector2>();
        for (int i = 0; i < num; i++) {
			int row = rowEnd - (i + 1);
			int col = colEnd - (i + 1);
			if (SpriteManage.Instance.IsInLevelData (row, col)) {
				if (isPan) {
					if (IsIndexRight (row, col)) {
						rangeList.Add(new Vector2(row, col));
					}
				} else {
					SkillRemove (row, col);
				}
			} else {
				break;
			}
        }
		return rangeList;
    }

    /// <summary>
    /// 上发射.
    /// </summary>
	private List<Vector2> TopSkillRemove(int num, bool isPan = false) {
		List<Vector2> rangeList = new List<Vector2>();
        for (int i = 0; i < num; i++) {
			int row = rowEnd - (i + 1);
			int col = colEnd;
			if (SpriteManage.Instance.IsInLevelData (row, col)) {
				if (isPan) {
					if (IsIndexRight (row, col)) {
						rangeList.Add(new Vector2(row, col));
					}
				} else {
					SkillRemove (row, col);
				}
			} else {
				break;
			}
        }
		return rangeList;
    }

    /// <summary>
    /// 右上发射.
    /// </summary>
	private List<Vector2> RightTopSkillRemove(int num, bool isPan = false) {
		List<Vector2> rangeList = new List<Vector2>();
        for (int i = 0; i < num; i++) {
			int row = rowEnd - (i + 1);
			int col = colEnd + (i + 1);
			if (SpriteManage.Instance.IsInLevelData (row, col)) {
				if (isPan) {
					if (IsIndexRight (row, col)) {
						rangeList.Add(new Vector2(row, col));
					}
				} else {
					SkillRemove (row, col);
				}
			} else {
				break;
			}
        }
		return rangeList;
    }

    /// <summary>
    /// 右发射.
    /// </summary>
	private List<Vector2> RightSkillRemove(int num, bool isPan = false) {
		List<Vector2> rangeList = new List<Vector2>();
        for (int i = 0; i < num; i++) {
			int row = rowEnd;
			int col = colEnd + (i + 1);
			if (SpriteManage.Instance.IsInLevelData (row, col)) {
				if (isPan) {
					if (IsIndexRight (row, col)) {
						rangeList.Add(new Vector2(row, col));
					}
				} else {
					SkillRemove (row, col);
				}
			} else {
				break;
			}
        }
		return rangeList;
    }

    /// <summary>
    /// 右下发射.
    /// </summary>
	private List<Vector2> RightDownSkillRemove(int num, bool isPan = false) {
		List<Vector2> rangeList = new List<Vector2>();
        for (int i = 0; i < num; i++) {
			int row = rowEnd + (i + 1);
			int col = colEnd + (i + 1);
			if (SpriteManage.Instance.IsInLevelData (row, col)) {
				if (isPan) {
					if (IsIndexRight (row, col)) {
						rangeList.Add(new Vector2(row, col));
					}
				} else {
					SkillRemove (row, col);
				}
			} else {
				break;
			}
        }
		return rangeList;
    }

    /// <summary>
    /// 下发射.
    /// </summary>
	private List<Vector2> DownSkillRemove(int num, bool isPan = false) {
		List<Vector2> rangeList = new List<Vector2>();
        for (int i = 0; i < num; i++) {
			int row = rowEnd + (i + 1);
			int col = colEnd;
			if (SpriteManage.Instance.IsInLevelData (row, col)) {
				if (isPan) {
					if (IsIndexRight (row, col)) {
						rangeList.Add(new Vector2(row, col));
					}
				} else {
					SkillRemove (row, col);
				}
			} else {
				break;
			}
        }
		return rangeList;
    }

    /// <summary>
    /// 左下发射.
    /// </summary>
	private List<Vector2> LefDowntSkillRemove(int num, bool isPan = false) {
		List<Vector2> rangeList = new List<Vector2>();
        for (int i = 0; i < num; i++) {
			int row = rowEnd + (i + 1);
			int col = colEnd - (i + 1);
			if (SpriteManage.Instance.IsInLevelData (row, col)) {
				if (isPan) {
					if (IsIndexRight (row, col)) {
						rangeList.Add(new Vector2(row, col));
					}
				} else {
					SkillRemove (row, col);
				}
			} else {
				break;
			}
        }
		return rangeList;
    }


    #endregion

    #region public method
    /// <summary>
    /// 英雄技能准备.
    /// </summary>
    public override void ReadyHeroSkill (int row, int col, bool isScoreToSkill = false) {
        // Shows the eggplant-specific touch panel around the chosen cell; PlayHeroSkill later
        // reads touchPanRow/touchPanCol.
        SpriteManage.Instance.DisplayTouchPanForQiezi (row, col);
    }

    /// <summary>
    /// 英雄技能开始.
    /// </summary>
    public override void PlayHeroSkill () {
        SoundManage.Instance.PlaySound ("V_eggplantS1");
        // The effect plays at the panel cell stored in SpriteManage, not at the skill sprite's
        // cell.
        EffectManage.Instance.PlayQieziHeroSkill (GridsManage.Instance.GetMapPos (SpriteManage.Instance.touchPanRow, SpriteManage.Instance.touchPanCol));
    }
    #endregion

	public void OnDestroy() {
		// DOTween.Clear kills all tweens globally, not only those of this object.
		DG.Tweening.DOTween.Clear (false);
	}
}
