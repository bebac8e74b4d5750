/*
 * Runs the potato skill, which drops the skill sprite down its column and then strikes cells
 * beside where it lands. LinksSkill scans downward from the sprite's cell with SaveOne, updates
 * skillSpriteRow to the deepest in-level cell found and stores that cell's world position in the
 * shared field pos. When a landing point exists, StartMove tweens the sprite there and EndMove
 * removes the left and right neighbours; otherwise removal happens in place according to the link
 * count. A ten-link attack sets isTenSkill, and PlaySkillSecondAttack clears it and hits a block
 * of six cells around the landing cell.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TYPE = LevelMapType;
using EFFECT_TYPE = EffectManage.EffectType;

/// <summary>
/// 土豆技能.
/// </summary>
public class TudouSkill : VSkillBase {

    /// <summary>
    /// The wave effect attached during the move; it is kept so StopMove can stop it.
    /// </summary>
    private GameObject skillObj;
    /// <summary>
    /// Shared by SaveOne and RemoveOne; LinksSkill resets it to zero and treats zero as meaning no
    /// landing cell was found.
    /// </summary>
    private Vector3 pos = Vector3.zero;

    #region override method

    public override void InitType() {
        this.type = TYPE.Tudou;
    }

	public void OnDestroy() {
		DG.Tweening.DOTween.Clear (false);
	}

    /// <summary>
    /// 根据英雄等级返回4连线技能范围
    /// </summary>
    private int GetSkillRangeNumByGrade() {
        // For example, grade 15 returns 8 and grade 20 or higher returns 12.
        if (grade >= 20) {
            return 12;
        } else if (grade >= 10) {
            return 8;
        } else {
            return 4;
        }
    }
        
    /// <summary>
    /// 技能影响的范围
    /// </summary>
    public override List<Vector2> SkillRangePosList(int row, int col) {
        int rangeNum = GetSkillRangeNumByGrade();
        int rangeR = (rangeNum == 12 ? 3 : 2);
        // The grade-based count goes to GetObjsAsRange around the tapped cell.
        return SpriteManage.Instance.GetObjsAsRange (new Vector2(row, col), rangeNum, true);
    }

    /// <summary>
    /// 4连线技能的选择棋盘
    /// </summary>
    public override void FiveLinksSelectedBoard(int row, int col) {
        int tempRow = 0;
        int tempCol = 0;
        SpriteManage.Instance.touchPanRow = row;
        SpriteManage.Instance.touchPanCol = col;
        SpriteManage.Instance.RemoveTouchPan (false);
        // Adds up to four cells directly below the tapped cell (row+1 to row+4), stopping at the
        // first cell outside the level data.
        for (int i = 0; i < 4; i++) {
            switch (i) {
            case 0:
                tempRow = row + 1;
                tempCol = col;
                break;
                
            case 1:
                tempRow = row + 2;
                tempCol = col;
                break;
                
            case 2:
                tempRow = row + 3;
                tempCol = col;
                break;
                
            case 3:
                tempRow = row + 4;
                tempCol = col;
                break;
                
            default:
                tempRow = -1;
                tempCol = -1;
                break;
            }

            if (SpriteManage.Instance.IsInLevelData (tempRow, tempCol)) {
                SpriteManage.Instance.AddTouchPan (tempRow, tempCol);
            } else {
                break;
            }
        }
    }

    /// <summary>
    /// 8连线技能的选择棋盘
    /// </summary>
    public override void EightLinksSelectedBoard(int row, int col) {
        int tempRow = 0;
        int tempCol = 0;
        SpriteManage.Instance.touchPanRow = row;
        SpriteManage.Instance.touchPanCol = col;
        SpriteManage.Instance.RemoveTouchPan (false);
        // Starts at the tapped row itself and runs to the bottom row, adding each in-level cell to
        // the panel.
        for (int i = row; i < SpriteManage.Instance.rowNum; i++) {
            tempRow = i;
            tempCol = col;
            if (SpriteManage.Instance.IsInLevelData (tempRow, tempCol)) {
                SpriteManage.Instance.AddTouchPan (tempRow, tempCol);
            } else {
                // Steps back to the last cell added; if the loop ends without a gap, tempRow is
                // already rowNum - 1.
                tempRow--;
                break;
            }
        }

        // Widens the bottom of the column by one cell on each side, when those cells are in the
        // level data.
        if (SpriteManage.Instance.IsInLevelData (tempRow, tempCol + 1)) {
            SpriteManage.Instance.AddTouchPan (tempRow, tempCol + 1);
        }

        if (SpriteManage.Instance.IsInLevelData (tempRow, tempCol - 1)) {
            SpriteManage.Instance.AddTouchPan (tempRow, tempCol - 1);
        }
    }

	/// <summary>
	/// 过场爆炸技能.
	/// </summary>
	/// <returns>The skill.</returns>
	public override IEnumerator LinksSkillNew(float delayTime) {
        yield return new WaitForSeconds (0.2f + delayTime);
        int rangeNum = GetSkillRangeNumByGrade();
        for (int i = 0; i < rangeList.Count; i++) {
            int row = (int)rangeList [i].x;
            int col = (int)rangeList [i].y;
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

                // 12个图标爆炸需要做特殊处理
                if (rangeNum == 12 && bSkillBombed) {
                    if (i % 8 == 0 || i == rangeList.Count - 1) {
                        yield return new WaitForSeconds (SpriteManage.Instance.rangeDeltaTime);
                    }

                    if (i != rangeList.Count - 1) {
                        bSkillBombed = false;
                    }
                }
            }
        }

        // If any removal left the flag set, the emitter is removed after 0.5 s; otherwise it is
        // removed at once.
        if (bSkillBombed) {
            Invoke ("RemoveSkillEmitter", 0.5f);
        } else {
            RemoveSkillEmitter ();
        }
	}

    /// <summary>
    /// 4连线技能准备
    /// </summary>
    public override void ReadyLinksSkill () {
        PlaySkillAnimation ();
        PlaySkillAnimationSound();
        // LinksSkill runs after 0.273 s.
        Invoke ("LinksSkill", 0.273f);
    }

    /// <summary>
    /// 4连线技能开始
    /// </summary>
    public override void LinksSkill() {
        int length = 0;
        pos = Vector3.zero;
        // Five to seven links limit the scan to the four rows below the sprite; any other count
        // scans to the bottom row. For example, with skillSpriteRow 2 and linkedNum 6, rows 3 to 6
        // are checked.
        if (linkedNum >= 5 && linkedNum < 8) {
            length = 5 + skillSpriteRow;
        } else {
            length = SpriteManage.Instance.rowNum;
        }

        for (int i = skillSpriteRow + 1; i < length; i++) {
            // Moves skillSpriteRow down to each in-level cell and stops at the first gap, so later
            // removals center on the landing cell. If rows 3 and 4 are in level data and row 5 is
            // not, the sprite lands on row 4.
            if (SaveOne(i, skillSpriteCol)) {
                skillSpriteRow = i;
            } else {
                break;
            }
        }

        if (pos != Vector3.zero) {
            RemoveByMove();
        } else {
            RemoveByOriginalPos();
        }
    }

    /// <summary>
    /// 移动上去方式消除
    /// </summary>
    private void RemoveByMove() {
        // The horizontal removal is deferred to EndMove, which the move calls on completion.
        StartMove();
    }

    /// <summary>
    /// 原位置方式消除
    /// </summary>
    private void RemoveByOriginalPos() {
        // Without a move, link counts of 5–7 only start the drop, while 8 or more also strike
        // sideways.
        RemoveLast();
        RemoveHorizontalAll();
    }

    /// <summary>
    /// 移动
    /// </summary>
    private void StartMove() {
        bool isMudStoneMove = false;
        skillSprite.SetMovePath(pos);
        // The sprite is tweened linearly to pos over 0.5 s, and EndMove is the completion
        // callback.
        skillSprite.StartMove (EndMove, ref isMudStoneMove, 0.5f, DG.Tweening.Ease.Linear);
        // The layer is switched to 0 for the move and restored to 9 in StopMove.
        skillSprite.gameObject.layer = 0;
        // The tudouLineSkill component is attached for the move with a back-reference and
        // isPlaying set; StopMove clears and destroys it.
        skillSprite.gameObject.AddComponent<tudouLineSkill> ();
        skillSprite.gameObject.GetComponent<tudouLineSkill> ().Skill = this;
        skillSprite.gameObject.GetComponent<tudouLineSkill> ().isPlaying = true;
        skillObj = EffectManage.Instance.PlayDownWave (skillSprite.transform);
    }

    /// <summary>
    /// 移动结束
    /// </summary>
    /// <param name="obj">Object.</param>
    public void EndMove(GameObject obj) {
        // Undoes the move state before removing; after a move, RemoveHorizontal runs whatever the
        // link count.
        StopMove ();
        RemoveSkillStart ();
        RemoveHorizontal ();
    }

    /// <summary>
    ///  停止移动
    /// </summary>
    private void StopMove() {
        skillSprite.gameObject.layer = 9;
        skillSprite.gameObject.GetComponent<tudouLineSkill> ().isPlaying = false;
        GameObject.Destroy (skillSprite.gameObject.GetComponent<tudouLineSkill> ());
        EffectManage.Instance.StopDownWave (skillObj);
    }

    /// <summary>
    /// 横线消除所有
    /// </summary>
    private void RemoveHorizontalAll() {
        if (linkedNum >= 5 && linkedNum < 8) {
            StartDown ();
        }

        if (linkedNum >= 8 && linkedNum < 10) {
            RemoveHorizontal ();
        }

        if (linkedNum >= 10) {
            RemoveHorizontal ();
            SpriteManage.Instance.isTenSkill = true;
        }
    }

    /// <summary>
    /// 二次攻击消除.
    /// </summary>
    public override void PlaySkillSecondAttack() {
        RemoveSecond ();
        SpriteManage.Instance.isTenSkill = false;
    }

    /// <summary>
    /// 真正消除横线
    /// </summary>
    private void RemoveHorizontal() {
        bool isHaveSprite = false;
        // |= rather than || ensures both sides are attempted even when the left one succeeds.
        isHaveSprite |= RemoveOne (skillSpriteRow, skillSpriteCol - 1, true);
        isHaveSprite |= RemoveOne (skillSpriteRow, skillSpriteCol + 1, true);
        // The feedback (seal removal at both sides, ground-hit effect, sound, sprite shake, camera
        // shake) plays only when at least one side passed IsIndexRight.
        if (isHaveSprite) {
            BoxManage.Instance.RemoveSeal (GridsManage.Instance.GetMapPos (skillSpriteRow, skillSpriteCol - 1), 
                skillSpriteRow, skillSpriteCol - 1, true, false);
            BoxManage.Instance.RemoveSeal (GridsManage.Instance.GetMapPos (skillSpriteRow, skillSpriteCol + 1), 
                skillSpriteRow, skillSpriteCol + 1, true, false);
            EffectManage.Instance.PlayHitGround (GridsManage.Instance.GetMapPos (skillSpriteRow, skillSpriteCol));
            SoundManage.Instance.PlaySound ("V_potatoS2");
            SpriteManage.Instance.SakeAllSprite ();
            CameraShake.Instance.Shake ();
        }
    }

    /// <summary>
    /// 真正消除横线 二次攻击
    /// </summary>
    private void RemoveSecond() {
        bool isHaveSprite = false;
        // Covers the three cells in the row above and the three in the landing row: left, center
        // and right.
        isHaveSprite |= RemoveOne (skillSpriteRow - 1, skillSpriteCol, true);
        isHaveSprite |= RemoveOne (skillSpriteRow, skillSpriteCol, true);
        isHaveSprite |= RemoveOne (skillSpriteRow - 1, skillSpriteCol - 1, true);
        isHaveSprite |= RemoveOne (skillSpriteRow - 1, skillSpriteCol + 1, true);
        isHaveSprite |= RemoveOne (skillSpriteRow, skillSpriteCol - 1, true);
        isHaveSprite |= RemoveOne (skillSpriteRow, skillSpriteCol + 1, true);
        if (isHaveSprite) {
            EffectManage.Instance.PlayTudouLineSkillSecond (GridsManage.Instance.GetMapPos (skillSpriteRow, skillSpriteCol));
            SoundManage.Instance.PlaySound ("V_potatoS2");
            SpriteManage.Instance.SakeAllSprite ();
            CameraShake.Instance.Shake ();
            // Leaves 0.7 s for the feedback before the board drop; with nothing hit, the drop
            // starts immediately.
            Invoke ("StartDown", 0.7f);
        } else {
            StartDown ();
        }
    }

    /// <summary>
    /// 保存终点
    /// </summary>
    /// <returns><c>true</c>, if the node is save, <c>false</c> otherwise.</returns>
    /// <param name="row">Row.</param>
    /// <param name="col">Col.</param>
    /// <param name="isDown">Is down.</param>
    private bool SaveOne(int row, int col, bool isDown = false) {
        // pos is written only on success, so after a failed call it still holds the last valid
        // cell.
        if (SpriteManage.Instance.IsInLevelData (row, col)) {
            pos = GridsManage.Instance.GetMapPos (row, col);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 技能消除节点
    /// </summary>
    /// <returns><c>true</c>, if one was removeed, <c>false</c> otherwise.</returns>
    /// <param name="row">Row.</param>
    /// <param name="col">Col.</param>
    /// <param name="isDown">Is down.</param>
    private bool RemoveOne(int row, int col, bool isDown = false) {
        // Returns true for any cell passing IsIndexRight, even when it holds no sprite, stone or
        // mud.
        if (IsIndexRight (row, col)) {
            BoxManage.Instance.RemoveSeal (GridsManage.Instance.GetMapPos (row, col), row, col, true, false);

            // Overwrites the shared pos.
            pos = GridsManage.Instance.GetMapPos (row, col);
            GameObject obj = SpriteManage.Instance.appearBuffer.IsHave(row, col);
            if (obj != null) {
                bool isRemoveSpecial = true;
                bool isCheckSpecialIsAround = true;
                // A Normal sprite that CanRemove rejects is still eliminated, but with both
                // special flags off; sprites in other states keep both flags true.
                if (obj.GetComponent<VTSprite> ().CurrentState == VTSprite.VTState.Normal) {
                    if (CanRemove(new Vector2(row, col))) {
                        SpriteManage.Instance.disappearBuffer.Put(obj);
                        // Every caller in this file passes isDown true, so the disappear effect
                        // here does not play for them.
                        if (!isDown) {
                            EffectManage.Instance.PlayDisappearEffect(obj.GetComponent<VTSprite>().Type, GridsManage.Instance.GetMapPos(obj.GetComponent<VTSprite>().Row, obj.GetComponent<VTSprite>().Col));
                        }
                        SpriteManage.Instance.AppearedBufferRemove(obj);
                    } else{
                        isRemoveSpecial = false;
                        isCheckSpecialIsAround = false;
                    }
                }
                obj.GetComponent<VTSprite> ().Eliminate (VTSprite.KilledType.BySkill, isRemoveSpecial, isCheckSpecialIsAround);
            } else {
                // With no sprite in the cell, it tries the stone first and clears mud only when
                // the stone removal returns false.
                if(!StoneManage.Instance.RemoveStone(row, col, 0, false, false)) {
                   MudManage.Instance.RemoveMud(row, col);
                }
            }

            return true;
        }
        return false;
    }
    #endregion

    #region public method

    /// <summary>
    /// 英雄技能准备.
    /// </summary>
    public override void ReadyHeroSkill(int row, int col, bool isScoreToSkill = false) {
		// Shows a vertical touch panel, passing isScoreToSkill through.
		SpriteManage.Instance.DisplayTouchPanVertical (row, col, isScoreToSkill);
    }

    /// <summary>
    /// 英雄技能开始.
    /// </summary>
    public override void PlayHeroSkill() {
        SoundManage.Instance.PlaySound ("V_potatoS1");
        // This local pos shadows the field; the effect runs from row 0 of the chosen column to 500
        // units below the bottom row, over 0.75 s.
        Vector3 pos = GridsManage.Instance.GetMapPos (SpriteManage.Instance.rowNum - 1, SpriteManage.Instance.touchPanCol);
        StartCoroutine (EffectManage.Instance.PlayTuduoHeroSkill (GridsManage.Instance.GetMapPos (0, SpriteManage.Instance.touchPanCol), 
            new Vector3 (pos.x, pos.y - 500), 0.75f));
    }
    #endregion
}
