/*
 * Builds the level's goal panel at startup and routes game events to the matching Target slots.
 * For activity levels Start hides everything. Otherwise it reads the level goals, fills up to four
 * fixed Target slots in the order vegetable, mud, barrier, box piece, and shows a timed pop-up
 * listing them. During play, other code uses the Check methods to find an open goal and the
 * Remove/Add methods to start Target coroutines on this manager. Targets call
 * CheckIsAllTargetComplete to set isSuccess, and SuccessEvent then chains bonus time, move
 * conversion and the success panel through Invoke.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class TargetManage : MonoBehaviour
{
    public delegate void EndPlayDelegate();
    //当隐藏TargetPopBoard的时候调用
    public event EndPlayDelegate EndPlay;
    
    /// <summary>
    /// Holds the prefab until CreateBonusTime replaces it with the instance it creates.
    /// </summary>
    public GameObject bonusTimeEffect;

    public GameObject targetPopUp;
    public Transform targetPopUpPos;
    public GameObject forNormal_PopUp;
    public GameObject forScore_PopUp;

    //normal---------------
    public tk2dSprite scoreToSkill;
    public Target target01;
    public Target target02;
    public Target target03;
    public Target target04;
    //end normal-----------------

    public GameObject successPan;
    public GameObject score;
    public GameObject items;

    /// <summary>
    /// Goal data for this level. It stays null in activity levels because CreateTarget is never
    /// called there, and the null guards below rely on that.
    /// </summary>
    private LevelTargetToPlay target;
    /// <summary>
    /// Latched true by the completion checks; once it is set, neither check runs again.
    /// </summary>
    public bool isSuccess;

    private static TargetManage inst;
    public static TargetManage Instance
    {
        get
        {
            return inst;
        }
    }

    /// <summary>
    /// The singleton is registered from the constructor, so Instance points at the most recently
    /// constructed manager.
    /// </summary>
    private TargetManage()
    {
        inst = this;
    }

    /// <summary>
    /// Working list. During CreateTarget it holds the free slots, which each Set method consumes
    /// from the front; afterwards it holds only the activated slots. It stays empty for score-only
    /// levels.
    /// </summary>
    private List<Target> targetList = new List<Target>();

    // Use this for initialization
    void Start()
    {
        scoreToSkill.gameObject.SetActive(false);
        CreateBonusTime();
        // Activity levels skip goals entirely: the pop-up is removed at once, which fires EndPlay
        // straight away.
        if (LevelMapData.Instance.CreateLevelType(GridsManage.Instance.levelIndex) == LevelType.ActivetyPlay_01)
        {
            RemoveTargetPopBoard();
            HideTargets();
        }
        else
        {
            CreateTarget();
            DspTargetPopBoard();
        }
        EffectManage.Instance.CreateTargetComplete();
    }

    private void HideTargets()
    {
        target01.gameObject.SetActive(false);
        target02.gameObject.SetActive(false);
        target03.gameObject.SetActive(false);
        target04.gameObject.SetActive(false);
        score.SetActive(false);
        items.SetActive(false);
        target01.transform.parent.gameObject.SetActive(false);
        target02.transform.parent.gameObject.SetActive(false);
        target03.transform.parent.gameObject.SetActive(false);
        target04.transform.parent.gameObject.SetActive(false);
    }

    private void CreateTarget()
    {
        target = GameTargetDate.SeltLevelTargetToPlay;
        HideTargets();
        SetScoreTarget();
        // Score-only levels stop here, so targetList stays empty and every item lookup returns
        // null.
        if (target.scoreType == ScoreType.Score)
        {
            return;
        }
        items.SetActive(true);
        targetList.Add(target01);
        targetList.Add(target02);
        targetList.Add(target03);
        targetList.Add(target04);
        // Order matters because slots are consumed front to back. With 2 vegetable goals and 1
        // barrier goal, target01 and target02 become vegetables, target03 becomes the barrier and
        // target04 stays hidden. A fifth goal finds no slot and only logs an error.
        SetVTarget();
        SetMudTarget();
        SetBTarget();
        SetBoxPieceTarget();
        //remove useless positions in targetList
        targetList.Clear();
        if (target01.gameObject.activeSelf)
        {
            targetList.Add(target01);
        }
        if (target02.gameObject.activeSelf)
        {
            targetList.Add(target02);
        }
        if (target03.gameObject.activeSelf)
        {
            targetList.Add(target03);
        }
        if (target04.gameObject.activeSelf)
        {
            targetList.Add(target04);
        }
    }

    /// <summary>
    /// Replaces the prefab field with a hidden instance. The instance is parented to this manager,
    /// anchored to the middle of the tk2d camera and placed at z -10.
    /// </summary>
    private void CreateBonusTime()
    {
        bonusTimeEffect = Instantiate(bonusTimeEffect)as GameObject;
        bonusTimeEffect.AddComponent<tk2dCameraAnchor>();
        bonusTimeEffect.transform.parent = transform;
        bonusTimeEffect.transform.localPosition = new Vector3(0, 0, -10);
        bonusTimeEffect.GetComponent<tk2dCameraAnchor>().AnchorCamera = tk2dCamera.Instance.camera;
        bonusTimeEffect.GetComponent<tk2dCameraAnchor>().AnchorPoint = tk2dBaseSprite.Anchor.MiddleCenter;
        bonusTimeEffect.SetActive(false);
    }
    //真正最开始的时候调用，显示Target的时候，只有消除和计分板两个对象
    private void DspTargetPopBoard()
    {
        targetPopUp.SetActive(true);
        if (GameTargetDate.IsScoreTargetMode())
        {
            forScore_PopUp.SetActive(true);
            forNormal_PopUp.SetActive(false);
        }
        else
        {
            forScore_PopUp.SetActive(false);
            forNormal_PopUp.SetActive(true);
            SetPopUpTargetsPos(targetList.Count);
        }

        // Must run after CreateTarget, since the pop-up layout uses targetList.Count. The board
        // closes after the level's display time.
        Invoke("RemoveTargetPopBoard", LevelMapTarget.CreateLevelTargetDisplayTime(GridsManage.Instance.levelIndex));
    }

    private void SetPopUpTargetsPos(int targetNum)
    {
        // Shifts the row right by 50 for each unused slot: 4 goals give 0, 3 give 50 and 1 gives
        // 150.
        targetPopUpPos.SetLocalPositionX((4 - targetNum) * 50f);
    }

    private void RemoveTargetPopBoard()
    {
        if (EndPlay != null)
        {
            // EndPlay is raised before the pop-up is hidden, and listeners that subscribe after
            // this call do not receive it.
            EndPlay();
        }
        targetPopUp.SetActive(false);
    }

    public void SetWillAddScore(int willAddScore)
    {
        if (target == null || target.scoreTarget == null) return;		// activity levels have no goals
        // Only Normal mode forwards the preview; Score mode ignores it.
        if (target.scoreType == ScoreType.Normal)
        {
            score.GetComponent<TargetScore>().SetWillAddScore(willAddScore);
        }
        else if (target.scoreType == ScoreType.Score)
        {
        }
    }

    public IEnumerator HideWillAddScore(float delay = 0)
    {
        // The delay runs before the null check, so in activity levels the coroutine still waits
        // and then ends without doing anything.
        yield return new WaitForSeconds(delay);
        if (target == null || target.scoreTarget == null) yield break;
        if (target.scoreType == ScoreType.Normal)
        {
            score.GetComponent<TargetScore>().HideSmallScores();
        }
        else if (target.scoreType == ScoreType.Score)
        {
        }
    }

    private void SetScoreTarget()
    {
        if (target.scoreTarget != null)
        {
            score.SetActive(true);
            if (target.scoreType == ScoreType.Normal)
            {
                // Normal mode takes its score goal from the third entry of the array looked up by
                // GameDate.bigLevelIndex, not from scoreTarget.
                int[] str = LevelMapData.Instance.CreateLevelSamsungScrores(GameDate.bigLevelIndex);
                score.GetComponent<TargetScore>().Init(str[2], target.scoreType);
            }
            else if (target.scoreType == ScoreType.Score)
            {
                score.GetComponent<TargetScore>().Init(target.scoreTarget.score, target.scoreType);
            }
        }
    }

    private void SetScorePosition()
    {
        float deltaValue = 0;
        switch (target.scoreType)
        {
            case ScoreType.Normal:
            deltaValue = 16;
                break;
            case ScoreType.Score:
                break;
        }
    }

    private void SetVTarget()
    {
        if (target.VTArr != null)
        {
            for (int i = 0; i < target.VTArr.Length; i++)
            {
                if (targetList.Count > 0)
                {
                    targetList[0].transform.parent.gameObject.SetActive(true);
                    targetList[0].gameObject.SetActive(true);
                    // Each slot and its parent are activated before setup, so the slot counts as
                    // active when targetList is rebuilt.
                    targetList[0].SetVTtype(target.VTArr[i].type, target.VTArr[i].deletNum);
                    targetList.Remove(targetList[0]);
                }
                else
                {
                    Debug.LogError("target num error " + i);
                }

            }
        }
    }
    private void SetMudTarget()
    {
        if (target.MTArr != null)
        {
            for (int i = 0; i < target.MTArr.Length; i++)
            {
                if (targetList.Count > 0)
                {
                    targetList[0].transform.parent.gameObject.SetActive(true);
                    targetList[0].gameObject.SetActive(true);
                    // Mud goals go through SetMTtype, which reuses the numeric code table.
                    targetList[0].SetMTtype(target.MTArr[i].type, target.MTArr[i].deletNum);
                    targetList.Remove(targetList[0]);
                }
                else
                {
                    Debug.LogError("target num error " + i);
                }

            }
        }
    }
    private void SetBTarget()
    {
        if (target.BTArr != null)
        {
            for (int i = 0; i < target.BTArr.Length; i++)
            {
                if (targetList.Count > 0)
                {
                    targetList[0].transform.parent.gameObject.SetActive(true);
                    targetList[0].gameObject.SetActive(true);
                    targetList[0].SetVTtype(target.BTArr[i].type, target.BTArr[i].deletNum);
                    // Barrier slots are also moved down to local y -20.
                    targetList[0].transform.SetLocalPositionY(-20);
                    targetList.Remove(targetList[0]);
                }
                else
                {
                    Debug.LogError("target num error " + i);
                }

            }
        }
    }

    private void SetBoxPieceTarget()
    {
        if (target.BPTArr != null)
        {
            for (int i = 0; i < target.BPTArr.Length; i++)
            {
                if (targetList.Count > 0)
                {
                    targetList[0].transform.parent.gameObject.SetActive(true);
                    targetList[0].gameObject.SetActive(true);
                    targetList[0].SetBPTtype(target.BPTArr[i].typeId);
                    targetList.Remove(targetList[0]);
                }
                else
                {
                    Debug.LogError("target num error " + i);
                }

            }
        }
    }

    /// <summary>
    /// Returns the first unfinished matching goal, or null. Completed goals and score-only levels
    /// yield null.
    /// </summary>
    public GameObject CheckVegetableTarget(LevelMapType type)
    {
        for (int i = 0; i < targetList.Count; i++)
        {
            if (targetList[i].CheckVegetable(type))
            {
                return targetList[i].gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Unlike the Check methods, this matches on type alone, so a goal already marked complete from
    /// pending amounts still receives the pieces in flight. The coroutines run on this manager, not
    /// on the Target.
    /// </summary>
    public void RemoveVegetableTarget(LevelMapType type, int num, Vector3 pos)
    {
        for (int i = 0; i < targetList.Count; i++)
        {
            if (targetList[i].vegetableType == type)
            {
                StartCoroutine(targetList[i].DeleteVegetable(num, pos));
            }
        }
    }

    public GameObject CheckBarrierTarget(int type)
    {
        for (int i = 0; i < targetList.Count; i++)
        {
            if (targetList[i].CheckBarrier(type))
            {
                return targetList[i].gameObject;
            }
        }
        return null;
    }

    public GameObject CheckScoreTarget()
    {
        if (target != null && target.scoreTarget != null)		// activity levels have no goals
        {
            // Returns the score goal object whenever a score goal exists, whether or not it has
            // been reached.
            return score.GetComponent<TargetScore>().gameObject;
        }
        return null;
    }

    public void ReduceScoreTarget(int scoreNum, Vector3 pos, float delayTime)
    {
        // Unity's overloaded bool test also treats a destroyed object as missing.
        if (score)
        {
            StartCoroutine(score.GetComponent<TargetScore>().ReduceScore(scoreNum, pos, delayTime));
        }
    }

    public void AddBarrierTarget(int type, int num, Vector3 pos)
    {
        for (int i = 0; i < targetList.Count; i++)
        {
            if (targetList[i].barrierType == type)
            {
                // Every goal with that barrier type gets its own coroutine.
                StartCoroutine(targetList[i].AddBarrier(num, pos));
            }
        }
    }

    public void RemoveBarrierTarget(int type, int num, Vector3 pos)
    {
        for (int i = 0; i < targetList.Count; i++)
        {
            if (targetList[i].barrierType == type)
            {
                StartCoroutine(targetList[i].DeleteBarrier(num, pos));
            }
        }
    }

    public GameObject CheckBoxPieceTarget(int targetID)
    {
        for (int i = 0; i < targetList.Count; i++)
        {
            if (targetList[i].CheckBoxPiece(targetID))
            {
                return targetList[i].gameObject;
            }
        }
        return null;
    }

    public void RemoveBoxPieceTarget(int targetID)
    {
        for (int i = 0; i < targetList.Count; i++)
        {
            if (targetList[i].boxPieceID == targetID)
            {
                // Runs synchronously, unlike the other Remove methods, because box-piece goals
                // have no fly animation.
                targetList[i].FindBoxPieceTarget(targetID);
            }
        }
    }

    public GameObject CheckMudTarget(LevelMapType type)
    {
        for (int i = 0; i < targetList.Count; i++)
        {
            if (targetList[i].CheckMud(type))
            {
                return targetList[i].gameObject;
            }
        }
        return null;
    }

    public void RemoveMudTarget(LevelMapType type, int num, Vector3 pos)
    {
        for (int i = 0; i < targetList.Count; i++)
        {
            if (targetList[i].mudType == type)
            {
                StartCoroutine(targetList[i].DeleteMud(num, pos));
            }
        }
    }

    /// <summary>
    /// Same test as CheckIsAllTargetComplete, but it only latches isSuccess and leaves the hint
    /// flags and FailureManage alone. In Score mode the loop is skipped and isSu stays true, so a
    /// single call latches success.
    /// </summary>
    public void PreCheckTargetComplete()
    {
        if (isSuccess) return;
        bool isSu = true;
        if (target.scoreType != ScoreType.Score)
        {
            for (int i = 0; i < targetList.Count; i++)
            {
                if (targetList[i].isComplete == false)
                {
                    isSu = false;
                }
            }
            TargetScore scoreTarget = score.GetComponent<TargetScore>();
            if (scoreTarget.isComplete == false)
            {
                isSu = false;
            }
        }
        if (isSu)
        {
            isSuccess = true;
        }
    }

    /// <summary>
    /// Set only by CheckIsAllTargetComplete; both stay true in Score mode.
    /// </summary>
    public bool itemTargetsComlete;
    public bool scoreTargetComlete;
    /// <summary>
    /// Shows the star goal hint once, when every item goal is done but the score goal is not.
    /// CheckIsAllTargetComplete must have run first to set the flags.
    /// </summary>
    public void CheckAndShowStarGoalHint()
    {
        if (ScoreManage.Instance.starGoalHintShowed) return;
        if (itemTargetsComlete && !scoreTargetComlete)
        {
            StartCoroutine(ScoreManage.Instance.ShowStarGoalHint(0.5f));
        }
    }

    public void CheckIsAllTargetComplete()
    {
        if (isSuccess) return;
        bool isSu = true;
        itemTargetsComlete = true;
        scoreTargetComlete = true;
        if (target.scoreType != ScoreType.Score)
        {
            for (int i = 0; i < targetList.Count; i++)
            {
                if (targetList[i].isComplete == false)
                {
                    isSu = false;
                    itemTargetsComlete = false;
                }
            }
            TargetScore scoreTarget = score.GetComponent<TargetScore>();
            if (scoreTarget.isComplete == false)
            {
                isSu = false;
                scoreTargetComlete = false;
            }
        }
        if (isSu)
        {
            isSuccess = true;
            // On success, the failure countdown is stopped and the game-over flag is cleared.
            FailureManage.Instance.Stop();
            FailureManage.Instance.bGameOver = false;
        }
    }

    /// <summary>
    /// 关卡通过处理
    /// </summary>
    public void SuccessEvent(float delayTime)
    {
        // The hero, the tools and the pause button are disabled first so nothing changes the board
        // during the end sequence.
        SpriteManage.Instance.StopPlay();
        HeroManage.Instance.DisableHero();
        RadarTool.Instance.EndTouch();
        BombTool.Instance.EndTouch();
        FireTool.Instance.EndTouch();
        AddStepTool.Instance.EndTouch();
        PauseButton.Instance.DisanblePauseButton();
        ToolsManage.Instance.DisableToolsButton();

		// A started daily level is marked completed and the finish time is saved as a string.
		// DateTime.ToString and Parse both use the current culture for this round trip.
		if (PlayerPrefs.GetInt("DailyLevelisStart", 0) == 1)
		{
				PlayerPrefs.SetInt ("DailyLevelisCompleted",1);
				PlayerPrefs.SetInt ("DailyLevelisStart",0);
				System.DateTime  dateTime1 = System.DateTime.Now;
				PlayerPrefs.SetString ("dailyLevelTime",dateTime1.ToString());
		}
		else if(PlayerPrefs.GetString ("dailyLevelTime",string.Empty) != null)
		{
			// Otherwise the completed flag is cleared when no time is stored, or when the stored
			// day of month differs from today's; only the Day field is compared.
			System.DateTime  dateTime1 = System.DateTime.Now;
			string time = PlayerPrefs.GetString ("dailyLevelTime");
			if(time!=string.Empty)
			{
				
				if(System.DateTime.Parse(time).Day != dateTime1.Day)
				{
					PlayerPrefs.SetInt ("DailyLevelisCompleted",0);
				}
			}
			else
			{
				PlayerPrefs.SetInt ("DailyLevelisCompleted",0);
			}
		}
        // With moves left, bonus time plays first; otherwise the success panel opens after the
        // delay.
        if(FailureManage.Instance.RemainNum > 0)
        {
            Invoke("DisplayBonusTimeEffect", delayTime);
        }
        else
        {
            Invoke("DspSuccessPan", delayTime);
        }
       
    }

    private void DisplayBonusTimeEffect()
    {
        // RemainNum is checked again because it can change during the Invoke delay.
        if (FailureManage.Instance.RemainNum > 0)
        {
            NightManage.Instance.HideBlack();
            bonusTimeEffect.SetActive(true);
            // The bonus effect lasts 4.5 s, and its sound starts 0.65 s in.
            Invoke("StopBonusTimeEffect", 4.5f);
            Invoke("PlaySound", 0.65f);
        }
        else
        {
            DspSuccessPan();
        }
    }

    private void PlaySound()
    {
        SoundManage.Instance.PlaySound("U_Bounstime");
    }

    private void StopBonusTimeEffect()
    {
        bonusTimeEffect.SetActive(false);
        if (FailureManage.Instance.RemainNum > 0)
        {
            // With moves left, the rest of the sequence is handed to FailureManage.NumToScore and
            // the panel is not opened here.
            FailureManage.Instance.NumToScore();
        }
        else
        {
            DspSuccessPan();
        }
    }

    public void DelayDspSuccessPan(float delay)
    {
        Invoke("DspSuccessPan", delay);
    }

    public void DspSuccessPan()
    {
        // isWinBoardDsped keeps the panel from opening twice when several delayed calls arrive.
        if(isWinBoardDsped)
        {
            return;
        }

        successPan = Instantiate(successPan)as GameObject;
        // Every second play (PlayTimes 2, 4, and so on) schedules AD 0.1 s later; a PlayTimes of 0
        // does not.
        if (GameDate.PlayTimes != 0 && GameDate.PlayTimes % 2 == 0)
        {
            Invoke("AD", 0.1f);
        }

        isWinBoardDsped = true;
    }

    private void AD()
    {
        if (GameDate.GetHasPassedBigLvNums() > 6)
        {
        }
    }

    /// <summary>
    /// Set by DspSuccessPan and never reset in this class.
    /// </summary>
    private bool isWinBoardDsped=false;
}
