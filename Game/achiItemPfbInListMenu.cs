/*
 * Fills one row of the achievements list: the icon (a locked placeholder until the achievement is
 * done), the rank sprite and its position, the reward icon and amount, and an optional progress
 * bar with a percentage. InitSelf binds the row to an id and draws it. UpdateOneAchiItem redraws
 * it after progress changes.
 */
using UnityEngine;

public class achiItemPfbInListMenu : MonoBehaviour
{
	public GameObject achiIcoObj1;
	public GameObject achiIcoObj2;
	public GameObject achiIcoObj3;
	public GameObject achiOrderObj;
	public GameObject rewardIcoObj;
	public GameObject rewardNumsObj;
	public GameObject percentPartObj;
	public GameObject percentLineObj;
	public GameObject completeCircleObj;
	public GameObject percentNumsObj;
	
	/// <summary>
	/// Refreshed from GameDate by CheckOneAchiIsFinish on every InitSelf and UpdateOneAchiItem.
	/// </summary>
	public bool hasFinishSelfAchi;
	
	private bool hasInitSelfSign;
	
	private int theAchiId;
	
	private Vector3 achiIcoScale;
	private Vector3 propScale_rewardIcoObj;
	private Vector3 gemScale_rewardIcoObj;
	
	public void InitSelf (int achiId)
	{
		theAchiId = achiId;
		// Completion is read before the guard, so the flag stays current even when the redraw is
		// skipped.
		CheckOneAchiIsFinish();
		// A row that has been initialised and is already finished is not redrawn by InitSelf;
		// UpdateOneAchiItem always redraws.
		if (!hasInitSelfSign || !hasFinishSelfAchi)
		{
			hasInitSelfSign = true;
			InitValues();
			InitOneAchiItem();
		}
	}
	
	public void UpdateOneAchiItem ()
	{
		CheckOneAchiIsFinish();
		InitOneAchiItem();
	}

	public void CheckOneAchiIsFinish ()
	{
		hasFinishSelfAchi = GameDate.GetOneAchiCompleteSign(theAchiId);
	}
	
	public int GetTheAchiId ()
	{
		return theAchiId;
	}
	
	private void InitValues ()
	{
		// The icon scales must be set before InitOneAchiItem runs, since that method applies them.
		achiIcoScale = new Vector3(0.35f, 0.35f, 1f);
		propScale_rewardIcoObj = new Vector3(0.6f, 0.6f, 1f);
		gemScale_rewardIcoObj = new Vector3(0.6f, 0.6f, 1f);
	}
	
	private void InitOneAchiItem ()
	{
		// 成就解锁icon
		string achiIcoSptName = "icon_hg06";
		if (hasFinishSelfAchi)
		{
			achiIcoSptName = GameDate.GetAchievementIcoName(theAchiId);
			// Same id ranges as the pop-up: 1–5 use slot 1, 6–14 slot 2, the rest slot 3. A
			// finished icon is drawn at 0.35 scale.
			int achiIcoSptColl = GetAchiIcoSptColl();
			if (achiIcoSptColl == 1)
			{
				achiIcoObj1.SetActive(true);
				achiIcoObj2.SetActive(false);
				achiIcoObj3.SetActive(false);
				
				achiIcoObj1.GetComponent<tk2dSprite>().scale = achiIcoScale;
				achiIcoObj1.GetComponent<tk2dSprite>().spriteId = achiIcoObj1.GetComponent<tk2dSprite>().GetSpriteIdByName(achiIcoSptName);
			}
			else if (achiIcoSptColl == 2)
			{
				achiIcoObj1.SetActive(false);
				achiIcoObj2.SetActive(true);
				achiIcoObj3.SetActive(false);
				
				achiIcoObj2.GetComponent<tk2dSprite>().scale = achiIcoScale;
				achiIcoObj2.GetComponent<tk2dSprite>().spriteId = achiIcoObj2.GetComponent<tk2dSprite>().GetSpriteIdByName(achiIcoSptName);
			}
			else
			{
				achiIcoObj1.SetActive(false);
				achiIcoObj2.SetActive(false);
				achiIcoObj3.SetActive(true);
				
				achiIcoObj3.GetComponent<tk2dSprite>().scale = achiIcoScale;
				achiIcoObj3.GetComponent<tk2dSprite>().spriteId = achiIcoObj3.GetComponent<tk2dSprite>().GetSpriteIdByName(achiIcoSptName);
			}
		}
		else
		{
			achiIcoObj1.SetActive(true);
			achiIcoObj2.SetActive(false);
			achiIcoObj3.SetActive(false);
			
			achiIcoObj1.GetComponent<tk2dSprite>().scale = new Vector3(1f, 1f, 1f);
			achiIcoObj1.GetComponent<tk2dSprite>().spriteId = achiIcoObj1.GetComponent<tk2dSprite>().GetSpriteIdByName(achiIcoSptName);
		}
		
		// 成就rank
		string achiOrderSptName = GameDate.GetAchievementOrderSptNameInAchiListMenu(theAchiId);
		achiOrderObj.GetComponent<tk2dSprite>().spriteId = achiOrderObj.GetComponent<tk2dSprite>().GetSpriteIdByName(achiOrderSptName);
		achiOrderObj.transform.localPosition = GameDate.GetOneAchiItemOrderSptLocalPos(theAchiId);
		
		// 该成就的奖励图标
		string achiRewardIcoSptName = GameDate.GetAchiRewardIcoNameByAchiId(theAchiId);
		rewardIcoObj.GetComponent<tk2dSprite>().spriteId = rewardIcoObj.GetComponent<tk2dSprite>().GetSpriteIdByName(achiRewardIcoSptName);
		bool isGem = GameDate.IsOneAchiRewardGem(theAchiId);
		if (isGem)
		{
			rewardIcoObj.GetComponent<tk2dSprite>().scale = gemScale_rewardIcoObj;
		}
		else 
		{
			rewardIcoObj.GetComponent<tk2dSprite>().scale = propScale_rewardIcoObj;
		}
		
		// 该成就的奖励数量
		int achiRewardNum = GameDate.GetAchiRewardNumsByAchiId(theAchiId);
		rewardNumsObj.GetComponent<numsDsp>().SetNumsArrFromHighToLow(achiRewardNum,false);
		
		// 百分比进度
		bool isShowPercentProcess = GameDate.IsShowPercentPartInAchiListMenu(theAchiId);
		if (isShowPercentProcess)
		{
			percentPartObj.SetActive(true);
			
			int currNum = GameDate.GetOneAchiCurrNum(theAchiId);
			int needNum = GameDate.GetOneAchiCompleteNeedNum(theAchiId);
			// Integer division comes before scaling. For example, 7 of 30 gives 700 / 30 = 23,
			// then 0.23, so the bar moves in whole-percent steps and is capped at 1.
			float realCoefficientForShowPercent = currNum * 100 / needNum * 0.01f;
			realCoefficientForShowPercent = realCoefficientForShowPercent > 1 ? 1 : realCoefficientForShowPercent;
			// 紫色进度条
			if (realCoefficientForShowPercent < 1)
			{
				percentLineObj.GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0,0,realCoefficientForShowPercent,1);
			}
			else 
			{
				percentLineObj.GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0,0,1,1);
			}
			
			// 百分比进度文字
			int percentNum = currNum * 100 / needNum;
			percentNum = percentNum>100 ? 100 : percentNum;
			string str = percentNum.ToString();
			// Turning the number into a string and parsing it back yields the same value.
			int numValue = int.Parse(str);
			percentNumsObj.GetComponent<numsDsp>().SetNumsArr(numValue);
		}
		else 
		{
			percentPartObj.SetActive(false);
		}
	}
	
	/// <summary>
	/// Ids 1–5 map to 1, 6–14 to 2, and every other id to 3.
	/// </summary>
	private int GetAchiIcoSptColl ()
	{
		if (theAchiId >= 1 && theAchiId <= 5)
		{
			return 1;
		}
		else if (theAchiId >= 6 && theAchiId <= 14)
		{
			return 2;
		}
		else
		{
			return 3;
		}
	}
}
