/*
 * Shows one level target's score and counts it as cleared blocks fly in. Init chooses between the
 * big countdown of the remaining goal (ScoreType.Score) and the small running total
 * (ScoreType.Small), and records where fly effects should land. For each hit, ReduceScore adds to
 * a pending total at once, marks completion as soon as pending reaches the goal, and after a delay
 * starts DspNum, which applies the numbers and redraws the digits. Completion of a Score target
 * hides the digits, shows the complete flag and asks TargetManage to check all targets.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

// ItemTarget类被调用检查场景 Init->
public class TargetScore : MonoBehaviour
{
	// 两种的目标分数和显示分数
	public GameObject bigScore;
	public GameObject smallScore;
	public GameObject  numScore_popUp;
	public GameObject completeFlag;
	public tk2dSprite[] scoreNumArr_big;
	public tk2dSprite[] scoreNumArr_smallOnce;//大号滚字上的小数字
	public tk2dSprite[] scoreNumArr_smallTotal;
	public tk2dSprite[] scoreNumArr_popUpSmall;//方块飞字上的小数字
	public tk2dSprite[] scoreNumArr_popUpBig;//方块飞字上的小数字
	private int targetScore;
	private int nowSocre;
	private numsDsp targetNums;
	private ScoreType mType;
	private Vector3 flyEffectTarget;
	
	[HideInInspector]
	public bool isComplete;
	/// <summary>
	/// willReduceScore sums hits that ReduceScore has announced but whose DspNum has not yet run,
	/// so completion can be decided before the animation lands. mWillAddScore is set only for Small
	/// targets and shrinks as their hits arrive.
	/// </summary>
	private int mWillAddScore;
	private int willReduceScore;
	

	//方块飞到目标时的短语音控制开关
	public static bool bFlayEffect = false;
		
	// Use this for initialization
	//Init调用是同时于Start()前面
	void Start ()
	{
		isComplete = false;
		targetNums = GetComponent<numsDsp>();
		
		//合体后目标飞字Pop up不显示
		numScore_popUp.SetActive(false);
		completeFlag.SetActive(false);
	}
	
	//Init 是被ITemTarget调用,调用时间在start()之前
	public void Init(int score, ScoreType type )
	{

		// mType must be set before SetNumPosition runs, because that method only moves
		// flyEffectTarget for Score targets. A type other than Small or Score leaves both displays
		// untouched.
		targetScore = score;
		nowSocre = 0;
		
		//隐藏在LevelTarget(Clone)目标外的目标数字显示
		numScore_popUp.SetActive(true);

		int sprNum = 0;
		mType = type;
		//ScoreType.Small
		if (type == ScoreType.Small)
		{
			
			CommonMethods.DspNumTk2d(nowSocre, scoreNumArr_smallTotal);
			bigScore.SetActive(false);
			
			//显示方块飞字的数字
			CommonMethods.DspNumTk2d(score, scoreNumArr_popUpSmall);
			SetNumPosition_PopUp(scoreNumArr_popUpSmall);
			
			flyEffectTarget = smallScore.transform.position;
			
		}
		//ScoreType.Score
		else if (type == ScoreType.Score)
		{
			CommonMethods.DspNumTk2d(score, scoreNumArr_big);
			
			//数字计数
			foreach(tk2dSprite spr in scoreNumArr_big)
			{
				if(spr.gameObject.activeSelf)
				{
					sprNum++;
				}
			}
			SetNumPosition(sprNum);
			
			//显示方块飞字的数字
			CommonMethods.DspNumTk2d(score, scoreNumArr_popUpBig);
			SetNumPosition_PopUp(scoreNumArr_popUpBig);
			
			
			bigScore.SetActive(true);
			smallScore.SetActive(false);
		}  
	}
	
	public void SetWillAddScore(int willAddScore)
	{
		if(mType == ScoreType.Small)
		{
			mWillAddScore = willAddScore;
			smallScore.SetActive(true);
		}
	}
	
	public void HideSmallScores()
	{
		smallScore.SetActive(false);
	}
	
	public void HideScoreNums()
	{
		foreach(tk2dSprite spr in scoreNumArr_big)
		{
			if(spr.gameObject.activeSelf)
			{
				spr.gameObject.SetActive(false);
			}
		}
	}
	
	//当飞目标到达时
	public IEnumerator DspNum(int reduceScore, float delay, bool bComplete = false)
	{
		//param:float delay = 0.4f, 飞过来时间，持续tween时刻。
		//roll score num 
		yield return new WaitForSeconds(delay);  
		
		// Runs after the fly-in delay and applies one hit. Example: goal 10, with two hits of 6
		// announced together. ReduceScore saw pending 12 >= 10 and passed bComplete only for the
		// second hit. The first DspNum shows 4 and leaves pending at 6; the second DspNum calls
		// Complete instead of drawing a number.
		targetScore -= reduceScore;
		willReduceScore -= reduceScore;
		nowSocre += reduceScore;
		
		if(mType == ScoreType.Score)
		{
			if(bComplete)
			{
				willReduceScore = 0;
				Complete();
				yield return new WaitForEndOfFrame();
			}
			else
			{
				CommonMethods.DspNumTk2d(targetScore, scoreNumArr_big);
				
				//数字计数,并且设置摇晃效果
				int numCount = 0;
				foreach(tk2dSprite ts in scoreNumArr_big)
				{
					if(ts.gameObject.activeSelf)
					{
						ts.transform.localScale = Vector3.one;
						ts.transform.DOKill();
						ts.transform.DOShakeScale(1f, 1f, 10, 90f); //进入时摇晃效果, 达到数值
						numCount++;
					}
				}
				
				SetNumPosition(numCount);
			}
		}
		else
		{
			mWillAddScore -= reduceScore;
			CommonMethods.DspNumTk2d(nowSocre, scoreNumArr_smallTotal);
		}
	}

	/// <summary>
	/// Once a Score target is complete, further hits only wait one frame. Otherwise pending grows
	/// before any delay, so several hits in flight are judged together, and for Score targets only
	/// the hit that first pushes pending to the goal carries completedHere.
	/// </summary>
	public IEnumerator ReduceScore(int scoreNum, Vector3 pos, float delayTime)
	{
		//ItemTarget.SetTarget-> if while's yield return
		if(isComplete && mType == ScoreType.Score)
		{
			yield return new WaitForEndOfFrame();
		}
		else
		{
			willReduceScore +=scoreNum;
			bool completedHere = false;
			if(targetScore <= willReduceScore)
			{
				isComplete = true;
				completedHere = true;
				TargetManage.Instance.CheckIsAllTargetComplete();
			}
		
			yield return new WaitForSeconds(delayTime);  //有飞出去的CUBE，延迟到FlyToTargetEffect()的flyTime时间一样，和DspNum要相同。
			
			//Add score inhere     EffectManage用的是单件	
			if(bFlayEffect)
			{
				// The 0.4 s flight matches the 0.4 s delay passed to DspNum, so the digits change
				// as the effect arrives.
				EffectManage.Instance.FlyToTargetEffect(pos, flyEffectTarget, 0.4f, null);
			}
			
			StartCoroutine(DspNum(scoreNum, 0.4f, completedHere)); 
		}
	}
	
	//当接到有一个目标完成时，设置满足完成时条件
	private void Complete()
	{
		// Called only from DspNum, for Score targets. TargetManage is also notified in ReduceScore
		// at the moment pending reaches the goal.
		isComplete = true;
		HideScoreNums();
		completeFlag.SetActive(true);
		
		//终点effect
		if(mType == ScoreType.Score)
		{
			EffectManage.Instance.PlayTargetComplete(flyEffectTarget);
		}
		
		//检查是否所有目标完成
		TargetManage.Instance.CheckIsAllTargetComplete();  //归总"游戏是否完成"
	}
	
	
	//Set position at target score board left
	private void SetNumPosition(int numCount)
	{
		
		//不同数量的position
		float pos = 0;
		// Shifts the board's local x as the digit count changes and picks the x offset where fly
		// effects land. Counts outside 1 to 8 leave both values at zero. Example: 3 digits give x
		// 0 and aim 25 to the right of the board.
		float popUpPos = 0;
		switch(numCount)
		{
		case 1:
			pos = 30;
			popUpPos = 5;
			break;
		case 2:
			pos = 15;
			popUpPos = 15;
			break;
		case 3:
			pos = 0;
			popUpPos = 25;
			break;
		case 4:
			pos = -15;
			popUpPos = 40;
			break;
		case 5:
			pos = -30;
			popUpPos = 53;
			break;
		case 6:
			pos = -45;
			popUpPos = 65;
			break;
		case 7:
			pos = -50;
			popUpPos = 80;
			break;
		case 8:
			pos = -65;
			popUpPos = 93;
			break;
		}
		
		transform.localPosition = new Vector3(pos, transform.localPosition.y, transform.localPosition.z);
		
		//打方块飞到TARGET, Popup目标数字移动坐标设置
		if(mType == ScoreType.Score)
		{
			flyEffectTarget = transform.position;
			flyEffectTarget.x += popUpPos;  //飞字大的数字在背景放大环境下
		}	
	}
	
	//方块飞字中的popup目标分数的位置设置
	private void SetNumPosition_PopUp(tk2dSprite[] numArr)
	{
		//target popup score id设置
		int sprNum = 0;
		// Slides the parent of the popup digits left by a fixed step for each extra active digit.
		// The array is matched by reference, so any other array is only counted. Example: 3 small
		// digits give -32, and 3 big ones give -42.
		foreach(tk2dSprite spr in numArr)
		{
			if(spr.gameObject.activeSelf)
			{
				sprNum++;
			}
		}
		
		//TargetScore pos target 挪动
		float offset = 0;
		if(numArr == scoreNumArr_popUpSmall)
		{
			offset = -16f;
			scoreNumArr_popUpSmall[0].transform.parent.SetLocalPositionX((sprNum - 1) * offset);
		}
		else if(numArr == scoreNumArr_popUpBig)
		{
			offset = -18;
			scoreNumArr_popUpBig[0].transform.parent.SetLocalPositionX((sprNum - 1) * offset - 6);
		}
	}
}
