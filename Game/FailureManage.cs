/*
 * Tracks the level's losing condition, either a step limit or a time limit, and sends each call to
 * the step dock or the time dock according to the level end type. Start loads the end data, shows
 * only the matching dock and hooks its run-out event to GameOver. GameOver stops tools and touch
 * input and later shows the lose board. At level end, NumToScore turns each remaining step or
 * second into a trail effect aimed at a random board cell, counting the dock down one per tick.
 * Most members read levelEndData without a null check, so Start or EndType must have loaded it
 * first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Game.Data;

public class FailureManage : MonoBehaviour
{
	public GameObject loseBoard;
	
	public GameObject stepDock;
	
	public GameObject timeDock;
	
	public tk2dSprite num1Sprite;
	
	public tk2dSprite num2Sprite;
	
	public Transform trailMove;
	
	/// <summary>
	/// Target cells as (row, col) for the trail effects, filled by CreateRandomPoint and used from
	/// the end.
	/// </summary>
	List<Vector2> deletList = new List<Vector2>();
	
	/// <summary>
	/// Candidate cells used while picking targets.
	/// </summary>
	List<Vector2> saveList = new List<Vector2>();
	
	private LevelEndData levelEndData;
	
	private LevelType levelType;
	
	/// <summary>
	/// Trail effects still to play; minus one, it is also the next index into deletList.
	/// </summary>
	private int numForBurstTime;
	
	private static FailureManage inst;

	public bool bGameOver = false;
	
	private FailureManage()
	{
		inst = this;	
	}
	
	//返回当期游戏关卡失败条件剩余的数量
	public int GetStepNum()
	{
		int num = 0;
		switch (levelEndData.type)
		{
		case LevelEndType.Steps:
			num = stepDock.GetComponent<stepDock>().stepNum;
			break;
			
		case LevelEndType.Times:
			num = 99;
			break;
		}
		return num;
	}
	
	//返回当期游戏关卡失败条件剩余的数量
	public int RemainNum
	{
		get
		{
			int num = 0;
			switch (levelEndData.type)
			{
			case LevelEndType.Steps:
				num = stepDock.GetComponent<stepDock>().stepNum;
				break;
				
			case LevelEndType.Times:
				num = timeDock.GetComponent<timeDock>().TimeNum;
				break;
				
			default:
				Debug.LogWarning("type error "+levelEndData.type);
				break;
			}
			return num;
		}
	}
	
	//取得实例
	public static FailureManage Instance
	{
		get
		{
			return inst;
		}
		
	}
	
	//参数初始化
	private void Start()
	{
		EffectManage.Instance.CreateScoreToSkillEffect();
		
		if (levelEndData == null)
		{		
			levelEndData = LevelMapData.Instance.CreateEndByLevel(GridsManage.Instance.levelIndex);
		}
		
		stepDock.SetActive(false);
		timeDock.SetActive(false);
		
		// When a debug manager is present, it replaces the level's step or time count.
		if(DebugManage.Instance != null)
			levelEndData.num = DebugManage.Instance.ResetStepNum();
		
		switch (levelEndData.type)
		{
		case LevelEndType.Steps:		
			stepDock.SetActive(true);
			stepDock.GetComponent<stepDock>().AddSteps(levelEndData.num);
			stepDock.GetComponent<stepDock>().DisplayNum(levelEndData.num);
			stepDock.GetComponent<stepDock>().StepOverEvent += GameOver;
			break;
			
		case LevelEndType.Times:
			timeDock.SetActive(true);
			timeDock.GetComponent<timeDock>().TimeNum = levelEndData.num;
			timeDock.GetComponent<timeDock>().DisplayNum(levelEndData.num);
			timeDock.GetComponent<timeDock>().TimeOverEvent += GameOver;
			// The timer starts only when TargetManage raises EndPlay.
			TargetManage.Instance.EndPlay += timeDock.GetComponent<timeDock>().StartPlayTime;
			break;
			
		default:
			Debug.LogWarning("type error "+levelEndData.type);
			break;
		}
	}
	
	//返回关卡的类型
	public LevelEndType EndType()
	{
		if (levelEndData == null)
		{		
			levelEndData = LevelMapData.Instance.CreateEndByLevel(GridsManage.Instance.levelIndex);
		}
		
		return levelEndData.type;
	}
	
	//返回中心位置
	public Vector3 GetCenterPos()
	{
		switch (levelEndData.type)
		{
			case LevelEndType.Steps:		
				return stepDock.GetComponent<stepDock>().GetCenterPos();	
			
			case LevelEndType.Times:				
				return timeDock.GetComponent<timeDock>().GetCenterPos();
			
			default:
				Debug.LogWarning("type error "+levelEndData.type);
			break;
		}
		return Vector3.zero;
	}
	
	//游戏结束
	public void GameOver()
	{
		bGameOver = true;

		if(levelEndData.type == LevelEndType.Times)
		{
			if(!SpriteManage.Instance.IsRemovingSprite())
				GameOver(0);
		}
	}
	
	//游戏结束
	public void GameOver(float time)
	{
		bGameOver = true;

		ToolsManage.Instance.CancelToolsTask();
		ToolsManage.Instance.DisableToolsButton();
		BuyPopByTools.Instance.gameObject.SetActive(false);
		JInnangManage.Instance.DisplayBoard.SetActive(false);
		SpriteManage.Instance.EndTouch(); 
		SpriteManage.Instance.StopTimerForIdle();
		SpriteManage.Instance.TouchCancel();
		SpriteManage.Instance.StopPlay();
		NightManage.Instance.CancelFireTip();
		
		Invoke("DspLoseBoard",time);
	}
	
	//游戏暂停，计时器停止计时
	public void Stop()
	{
		switch (levelEndData.type)
		{
		case LevelEndType.Steps:
			break;
			
		case LevelEndType.Times:
			timeDock.GetComponent<timeDock>().PausePlayTime();
			break;
			
		default:
			Debug.LogWarning("type error "+levelEndData.type);
			break;
		}
	}
	
	//游戏继续，计时器继续计时
	public void Resume()
	{
		switch (levelEndData.type)
		{
		case LevelEndType.Steps:
			break;
			
		case LevelEndType.Times:
			timeDock.GetComponent<timeDock>().ResumePlayTime();
			break;
			
		default:
			Debug.LogWarning("type error "+levelEndData.type);
			break;
		}
	}
	
	//增加剩余步数或时间
	public void AddStep(int num,bool isRelive = false)
	{
		switch (levelEndData.type)
		{
		case LevelEndType.Steps:		
			stepDock.GetComponent<stepDock>().AddSteps(num,isRelive);
			break;
			
		case LevelEndType.Times:
			timeDock.GetComponent<timeDock>().AddTimes(GameDate._addTimeNum);
			timeDock.GetComponent<timeDock>().StartPlayTime();
			break;
			
		default:
			Debug.LogWarning("type error "+levelEndData.type);
			break;
		}
		
		SpriteManage.Instance.StartTimerForIdle();
	}
	
	//减去剩余步数或时间
	public void SubStep()
	{
		switch (levelEndData.type)
		{
		case LevelEndType.Steps:		
			stepDock.GetComponent<stepDock>().SubStep();
			break;
			
		case LevelEndType.Times:
			break;
			
		default:
			Debug.LogWarning("type error "+levelEndData.type);
			break;
		}
	}
	
	/// <summary>
	/// Shows nothing if the target was reached in the meantime; the activity level type gets its
	/// own end board.
	/// </summary>
	private void DspLoseBoard()
	{
		if (!TargetManage.Instance.isSuccess)
		{
			if (GridsManage.Instance.CurrentLevelType == LevelType.ActivetyPlay_01)
			{
				loseBoard = Instantiate(Resources.Load("ActiveEnd")) as GameObject;
			}
			else  
			{
				loseBoard = Instantiate(Resources.Load("LoseBoard")) as GameObject;
				
				//关卡失败后 广告播放配置
				if(GameDate.PlayTimes != 0 && GameDate.PlayTimes%2 == 0)
					Invoke("AD",0.1f);
			}
		}
	}
	
	/// <summary>
	/// The ad plays only after more than 6 big levels have been passed.
	/// </summary>
	private void AD()
	{
		if(GameDate.GetHasPassedBigLvNums()>6)
			PlatformInterface.getInstance().advertise(0);
	}

	//积分转技能方法 计时模式->剩余秒数 ，步数模式-> 剩余步数
	public void NumToScore()
	{
		int num = 0;
		switch (levelEndData.type)
		{
		case LevelEndType.Steps:
			num = stepDock.GetComponent<stepDock>().stepNum;
			break;
			
		case LevelEndType.Times:
			num = timeDock.GetComponent<timeDock>().TimeNum;
			break;
			
		default:
			Debug.LogWarning("type error "+levelEndData.type);
			break;
		}
		
		numForBurstTime = num;
		
		CreateRandomPoint(numForBurstTime);
		
		// The first effect plays after DataTween.bonusTimeOffset seconds, then one more every
		// scoreToSkill_rate seconds.
		InvokeRepeating("PlayMoveTrailEffect", DataTween.bonusTimeOffset, DataTween.scoreToSkill_rate);
	}
	
	private void PlayMoveTrailEffect()
	{
		SoundManage.Instance.PlaySound("U_Bounsstar");
		
		// Targets are taken from the end of the list: with 3 left, the ticks use indices 2, 1 and
		// 0 while the dock shows 2, 1 and 0.
		EffectManage.Instance.PlayScoreToSkillTrail(trailMove.position, deletList[numForBurstTime-1], DataTween.scoreToSkill_moveTime);
		
		numForBurstTime--;
		
		switch (levelEndData.type)
		{
		case LevelEndType.Steps:
			stepDock.GetComponent<stepDock>().DisplayNum(numForBurstTime);
			break;
			
		case LevelEndType.Times:
			timeDock.GetComponent<timeDock>().DisplayNum(numForBurstTime);
			break;
			
		default:
			Debug.LogWarning("type error "+levelEndData.type);
			break;
		}
		
		// After the last tick the repetition stops and SpriteManage's MoveYangeFen coroutine takes
		// over.
		if (numForBurstTime == 0)
		{		
			CancelInvoke("PlayMoveTrailEffect");
			
			StartCoroutine(SpriteManage.Instance.MoveYangeFen());
		}
	}
	
	/// <summary>
	/// Hands the target cells and the success-panel callback to the hero skill.
	/// </summary>
	private void PlayHeroSkill()
	{
		HeroManage.Instance.PlayHeroSkillBySteps(TargetManage.Instance.DspSuccessPan,deletList);
	}
	
	/// <summary>
	/// Candidates are cells with positive level data and an entry in the appearance buffer. If num
	/// is no larger than the candidate count, each pick is removed, so targets are distinct;
	/// otherwise cells can repeat. For example, 5 candidates and 3 steps give 3 distinct cells,
	/// while 5 candidates and 8 steps give 8 picks with repeats. With no candidates the list stays
	/// empty.
	/// </summary>
	private void CreateRandomPoint(int num)
	{
		saveList.Clear();
		deletList.Clear();
		for (int i=0; i<SpriteManage.Instance.rowNum; i++)
		{
			for (int j=0; j<SpriteManage.Instance.colNum; j++)
			{
				if (SpriteManage.Instance.levelData[i,j] > 0 && (SpriteManage.Instance.appearBuffer.IsHave(i, j) != null))
				{
					saveList.Add(new Vector2(i,j));	
				}
			}
		}
		
		int forBuffNum = saveList.Count;
		
		for(int i=0; i<num; i++)
		{
			if (saveList.Count > 0)
			{
				int randomNum = UnityEngine.Random.Range(0,saveList.Count);
				Vector2 nowVal = saveList[randomNum];
				if (num <= forBuffNum)
				{
					saveList.Remove(nowVal);
				}
				deletList.Add(nowVal);
			}
		}
	}
}
