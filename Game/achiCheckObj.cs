/*
 * Drives a chain of achievement pop-ups. Starting from a given achievement id, it walks upward
 * through the ids. For the first one GameDate says to show, it opens the "achievement reached"
 * menu, then the reward menu, and after a share the share-reward menu. Once the player closes the
 * last menu, the walk moves on to the next id. showingState tracks which menu is up. Share results
 * arrive through a static field on unityPlatformMessageHandle that Update polls while isNeedListen
 * is set. When the ids run out, CloseSelf hides everything and raises
 * closePopupAchiCompleteMenuEvent.
 */
using UnityEngine;

public class achiCheckObj : MonoBehaviour
{
	public GameObject achiCompleteMenuObj;
	public GameObject okLabelSptForGetAchiRewardBtnObj;
	public GameObject achiIco1Obj;
	public GameObject achiIco2Obj;
	public GameObject achiIco3Obj;
	public GameObject achiOrderObj;
	public GameObject achiRewardMenuObj;
	public GameObject achiRewardIcoObj;
	public GameObject achiRewardNumsObj;

	public GameObject shareBtnParentObj_android;
	public GameObject shareBtnParentObj_ios;
	public GameObject shareRewardMenuObj;
	public GameObject shareRewardIcoObj;
	public GameObject shareRewardNumsObj;
	
	public GameObject theAnchorCameraObj;
	
	public AudioClip clickS;
	public AudioClip cancelS;
	public AudioClip popUpS;
	public AudioClip keyS;
	
	private int achiId;
	
	/// <summary>
	/// True for achievements that have no reward step; OK on the first menu then skips straight to
	/// the next id.
	/// </summary>
	private bool isAchiRewardHasTaken;
	
	/// <summary>
	/// Set when a share starts and cleared once Update has seen a result, which also blocks a
	/// second share meanwhile.
	/// </summary>
	private bool isNeedListen;
	
	public int showingState; // 0:没有显示任何窗口，1:达成成就，2:领取成就奖励，3:成就分享奖励
	
	private static achiCheckObj inst = null;
	/// <summary>
	/// Each new instance overwrites the static, so Instance returns the most recently constructed
	/// one.
	/// </summary>
	achiCheckObj()
	{
		inst = this;
	}
	public static achiCheckObj Instance { get {return inst;} }
	
	public delegate void closePopupAchiCompleteMenuHandleEvent ();
	public event closePopupAchiCompleteMenuHandleEvent closePopupAchiCompleteMenuEvent;
	
	public delegate void updateTotalGemAndPropsHandleEvent ();
	public event updateTotalGemAndPropsHandleEvent updateTotalGemAndPropsEvent;
	
	void Update()
	{
		if (isNeedListen) 
		{
			if(unityPlatformMessageHandle.shareAchievementResultType==unityPlatformMessageHandle.UnityPlatformShareAchievementResultType.Success)
			{
				isNeedListen=false;
				// The shared result is reset to None before it is handled, so each result is acted
				// on only once.
				unityPlatformMessageHandle.shareAchievementResultType=unityPlatformMessageHandle.UnityPlatformShareAchievementResultType.None;
				GetShareResultSuccess();
			}
			else if (unityPlatformMessageHandle.shareAchievementResultType==unityPlatformMessageHandle.UnityPlatformShareAchievementResultType.Fail) 
			{
				isNeedListen = false;
				unityPlatformMessageHandle.shareAchievementResultType=unityPlatformMessageHandle.UnityPlatformShareAchievementResultType.None;
				GetShareResultFail();
			} 
		}
	}

	public void CheckAndShowCompleteAchiMenu (GameDate.AchievementIdName oneAchiEnumName)
	{
		// The anchor camera stays hidden unless an achievement is actually shown.
		showingState = 0;
		theAnchorCameraObj.SetActive(false);
		
		achiId = GameDate.GetOneAchiIdByEnumName(oneAchiEnumName);
		CheckOneAchiState();
	}
	
	private void CheckOneAchiState ()
	{
		bool isShow = false;
		isAchiRewardHasTaken = false;
		// An id past achievementNums is never shown; the else branches below then close the
		// pop-up.
		if (achiId <= GameDate.achievementNums)
		{
			isShow = GameDate.CheckIsShowAchievementCompleteMenu(achiId);
		}
		
		if (isShow)
		{
			ShowAchiCompleteMenu();
			// Tracking ids are zero-based, one less than the achievement id.
			int buriedAchiId = achiId - 1;
			// Ids 1, 14, 16, 18 and 19 get no tracking point; the same ids skip the reward menu
			// further down.
			if (achiId != 1 && achiId != 18 && achiId != 19 && achiId != 14 && achiId != 16) {
				BuriedPoint.CollectAchivePoint(buriedAchiId); // bp4 观看解锁成就页面
			}
		}
		else if (achiId < GameDate.achievementNums)
		{
			// CheckOneAchiState and CheckNextAchiState call each other until one id is shown or
			// the last id is reached. For example, with 24 achievements and a start at 20 where
			// none apply, ids 20 to 24 are checked and then CloseSelf is scheduled.
			CheckNextAchiState();
		}
		else 
		{
			// CloseSelf is delayed by a tiny Invoke instead of being called directly.
			Invoke("CloseSelf", 0.01f);
		}
	}
	
	private void CheckNextAchiState ()
	{
		achiId++;
		CheckOneAchiState();
	}
	
	private void ShowAchiCompleteMenu ()
	{
		theAnchorCameraObj.SetActive(true);
		showingState=1;
		// The completion sign is recorded as soon as the menu opens, before any button is pressed.
		GameDate.SetOneAchiCompleteSign(achiId);
		ShowAchiCompleteMenuOrNot(true);
		ShowAchiRewardMenuOrNot(false);
		ShowShareRewardMenuOrNot(false);
	}
	
	/// <summary>
	/// Chooses which of the three icon objects (each with its own sprite collection) holds this
	/// id's icon: ids 1–5 use 1, 6–14 use 2, and all others, including 0 or ids above 14, use 3.
	/// </summary>
	private int GetAchiIcoSptColl ()
	{
		if (achiId >= 1 && achiId <= 5)
		{
			return 1;
		}
		else if (achiId >= 6 && achiId <= 14)
		{
			return 2;
		}
		else
		{
			return 3;
		}
	}
	
	private void ShowAchiCompleteMenuOrNot (bool isShow)
	{
		if (isShow)
		{
			PlaySoundOfShowAchiReachMenu();
		}
		
		if (!isShow)
		{
			achiCompleteMenuObj.SetActive(false);
		}
		else
		{
			achiCompleteMenuObj.SetActive(true);
			
			string achiIcoSptName = GameDate.GetAchievementIcoName(achiId);
			
			int achiIcoSptColl = GetAchiIcoSptColl();
			
			if (achiIcoSptColl == 1)
			{
				achiIco1Obj.SetActive(true);
				achiIco2Obj.SetActive(false);
				achiIco3Obj.SetActive(false);
				achiIco1Obj.GetComponent<tk2dSprite>().spriteId = achiIco1Obj.GetComponent<tk2dSprite>().GetSpriteIdByName(achiIcoSptName);
			}
			else if (achiIcoSptColl == 2)
			{
				achiIco1Obj.SetActive(false);
				achiIco2Obj.SetActive(true);
				achiIco3Obj.SetActive(false);
				achiIco2Obj.GetComponent<tk2dSprite>().spriteId = achiIco2Obj.GetComponent<tk2dSprite>().GetSpriteIdByName(achiIcoSptName);
			}
			else
			{
				achiIco1Obj.SetActive(false);
				achiIco2Obj.SetActive(false);
				achiIco3Obj.SetActive(true);
				achiIco3Obj.GetComponent<tk2dSprite>().spriteId = achiIco3Obj.GetComponent<tk2dSprite>().GetSpriteIdByName(achiIcoSptName);
			}
			
			achiOrderObj.SetActive(false);
			
			if ((achiId == 1) || (achiId == 18) || (achiId == 19) || (achiId == 14) || (achiId == 16))
			{
				isAchiRewardHasTaken = true;
			}
			
			SetOkBtnLabelForGetAchiRewardBtn();
		}
	}
	
	private void SetOkBtnLabelForGetAchiRewardBtn ()
	{
		// With no reward left to take, the OK label uses another sprite at 1.5× scale.
		string okLabelSptName = !isAchiRewardHasTaken ? "word_an47" : "word_an17";
		Vector3 okLabelScale = !isAchiRewardHasTaken ? new Vector3(1f, 1f, 0f) : new Vector3(1.5f, 1.5f, 0f);
		okLabelSptForGetAchiRewardBtnObj.GetComponent<tk2dSprite>().spriteId = okLabelSptForGetAchiRewardBtnObj.GetComponent<tk2dSprite>().GetSpriteIdByName(okLabelSptName);
		okLabelSptForGetAchiRewardBtnObj.GetComponent<tk2dSprite>().scale = okLabelScale;
	}
	
	private void ShowAchiRewardMenuOrNot (bool isShow)
	{
		if (isShow)
		{
			PlaySoundOfPopUpS();
		}
		
		if (!isShow)
		{
			achiRewardMenuObj.SetActive(false);
		}
		else
		{
			achiRewardMenuObj.SetActive(true);
			
			// The reward is added whenever this menu is shown, so each call with true grants it
			// again.
			AddAndStoreOneAchiReward();
			
			string achiRewardIcoSptName = GameDate.GetAchiRewardIcoNameByAchiId(achiId);
			achiRewardIcoObj.GetComponent<tk2dSprite>().spriteId = achiRewardIcoObj.GetComponent<tk2dSprite>().GetSpriteIdByName(achiRewardIcoSptName);
			
			int achiRewardNum = GameDate.GetAchiRewardNumsByAchiId(achiId);
			achiRewardNumsObj.GetComponent<numsDsp>().SetNumsArrFromHighToLow(achiRewardNum,false);
			
			CheckIsShowShareBtn();
		}
	}
	
	private void CheckIsShowShareBtn ()
	{
		// If the platform does not allow sharing, or the share reward is zero or less, both share
		// buttons stay hidden; only the Android parent is ever shown here.
		if (!PlatformInterface.getInstance().isShareEnable())
		{
			shareBtnParentObj_android.SetActive(false);
			shareBtnParentObj_ios.SetActive(false);
		}
		else
		{
			int achiShareGemNum = GameDate.GetShareAchiRewardNumsByAchiId(achiId);
			if (achiShareGemNum <= 0)
			{
				shareBtnParentObj_android.SetActive(false);
				shareBtnParentObj_ios.SetActive(false);
			}
			else
			{
				shareBtnParentObj_android.SetActive(true);
				shareBtnParentObj_ios.SetActive(false);
			}      
		}
	}
	
	private void ShowShareRewardMenuOrNot (bool isShow)
	{
		if (isShow)
		{
			PlaySoundOfPopUpS();
		}
		
		if (!isShow)
		{
			shareRewardMenuObj.SetActive(false);
		}
		else
		{
			shareRewardMenuObj.SetActive(true);
			
			string achiShareRewardIcoSptName = GameDate.GetShareAchiRewardIcoNameByAchiId(achiId);
			shareRewardIcoObj.GetComponent<tk2dSprite>().spriteId = shareRewardIcoObj.GetComponent<tk2dSprite>().GetSpriteIdByName(achiShareRewardIcoSptName);
			
			int achiShareRewardNum = GameDate.GetShareAchiRewardNumsByAchiId(achiId);
			shareRewardNumsObj.GetComponent<numsDsp>().SetNumsArrFromHighToLow(achiShareRewardNum,false);
			
			AddAndStoreOneAchiShareReward(achiShareRewardIcoSptName, achiShareRewardNum);
		}
	}
	
	private void AddAndStoreOneAchiReward ()
	{
		int totalCurrNums = 0;
		int thisGetNums = 0;
		
		totalCurrNums = BagControls.getBagData(PropBaseDataClass.PropID.gemStone);
		thisGetNums = GameDate.GetAchiRewardNumsByAchiId(achiId);
		// Ids 2–13, 17 and 20–24 add gems to the bag and notify listeners; id 15 adds bombs
		// without notifying anyone; every other id grants nothing here.
		if(achiId >= 2 && achiId <= 13)
		{
			totalCurrNums += thisGetNums;
			BagControls.setBagData(PropBaseDataClass.PropID.gemStone, totalCurrNums); // 成就奖励宝石都是一样的奖励
			updateTotalGemAndPropsEvent.Invoke();
		}
		else if (achiId == 15)
		{
			int totalBombNums = GameDate.GetTotalBombNums() + thisGetNums;
			GameDate.SetTotalBombNums(totalBombNums);
		}
		else if (achiId == 17)
		{
			totalCurrNums += thisGetNums;
			BagControls.setBagData(PropBaseDataClass.PropID.gemStone, totalCurrNums); // 成就奖励宝石都是一样的奖励
			updateTotalGemAndPropsEvent.Invoke();
		}
		else if (achiId == 20 || achiId == 21)
		{
			totalCurrNums += thisGetNums;
			BagControls.setBagData(PropBaseDataClass.PropID.gemStone, totalCurrNums); // 成就奖励宝石都是一样的奖励
			updateTotalGemAndPropsEvent.Invoke();
		}
		else if (achiId >= 22 && achiId <= 24)
		{
			totalCurrNums += thisGetNums;
			BagControls.setBagData(PropBaseDataClass.PropID.gemStone, totalCurrNums); // 成就奖励宝石都是一样的奖励
			updateTotalGemAndPropsEvent.Invoke();
		}
	}
	
	private void AddAndStoreOneAchiShareReward (string shareRewardIcoName, int shareRewardNum)
	{
		int totalCurrGemNums = BagControls.getBagData(PropBaseDataClass.PropID.gemStone);
		int thisGetGemNum = 0;
		// The share reward is added only when its icon is the gem icon; any other icon grants
		// nothing.
		if (shareRewardIcoName.Equals("icon_gem01"))
		{
			thisGetGemNum = shareRewardNum;
			totalCurrGemNums += thisGetGemNum;
			BagControls.setBagData(PropBaseDataClass.PropID.gemStone, totalCurrGemNums);
			updateTotalGemAndPropsEvent.Invoke();
		}
	}
	
	public void OkBtnInCompleteAchiMenuPress ()
	{
		PlaySoundOfClickS();
		if (isAchiRewardHasTaken)
		{
			if (achiId < GameDate.achievementNums)
			{
				CheckNextAchiState();
			}
			else 
			{
				Invoke("CloseSelf", 0.01f);
			}
		}
		else 
		{
			// Moves from state 1 to 2: the reward menu takes over and grants the reward as it
			// opens.
			showingState=2;
			ShowAchiCompleteMenuOrNot(false);
			ShowAchiRewardMenuOrNot(true);
		}
	}
	
	public void OkBtnInAchiRewardMenuPress ()
	{
		PlaySoundOfCancelS();
		ShowAchiRewardMenuOrNot(false);
		if (achiId < GameDate.achievementNums)
		{
			CheckNextAchiState();
		}
		else 
		{
			Invoke("CloseSelf", 0.01f);
		}
	}
	
	private void ShareBtnForAndroidPress ()
	{
		// Ignored while a share is pending or when the button's parent is hidden. The same guard
		// appears in the iOS handlers, which check the iOS parent.
		if (isNeedListen || !shareBtnParentObj_android.activeSelf)
		{
			return;
		}
		PlaySoundOfClickS();
		
		// Setting this makes Update poll for the platform's share result.
		isNeedListen=true;
		
		PlatformInterface.getInstance().share(string.Empty, string.Empty);
	}
	
	private void ShareBtnForIosWeiXinFriendsPress ()
	{
		if (isNeedListen || !shareBtnParentObj_ios.activeSelf)
		{
			return;
		}
		PlaySoundOfClickS();
		
		isNeedListen=true;
		
		PlatformInterface.getInstance().share("dialog", string.Empty);
	}
	
	private void ShareBtnForIosWeiXinFriendCirclePress ()
	{
		if (isNeedListen || !shareBtnParentObj_ios.activeSelf)
		{
			return;
		}
		PlaySoundOfClickS();
		
		isNeedListen=true;
		
		PlatformInterface.getInstance().share("circle", string.Empty);
	}
	
	 #region 监听分享
    private void GetShareResultSuccess ()
    {
        // If this achievement has no share reward, a successful share just moves on; otherwise the
        // share-reward menu (state 3) opens and grants its gems.
        int achiShareGemNum = GameDate.GetShareAchiRewardNumsByAchiId(achiId);
		if (achiShareGemNum <= 0)
		{
			if (achiId < GameDate.achievementNums)
			{
				CheckNextAchiState();
			}
			else 
			{
				Invoke("CloseSelf", 0.01f);
			}
		}
		else 
		{
			showingState=3;
			ShowAchiRewardMenuOrNot(false);
			ShowShareRewardMenuOrNot(true);
		}
	}
	
	private void GetShareResultFail ()
	{
		// A failed share goes through the same path as closing the share-reward menu: it plays the
		// cancel sound and moves to the next id.
		OkBtnInShareRewardMenuPress();
	}
	
	public void OkBtnInShareRewardMenuPress ()
	{
		PlaySoundOfCancelS();
		ShowShareRewardMenuOrNot(false);
		if (achiId < GameDate.achievementNums)
		{
			CheckNextAchiState();
		}
		else 
		{
			Invoke("CloseSelf", 0.01f);
		}
	}
    #endregion
	
	private void CloseSelf ()
	{
		// The cancel sound plays only when someone is subscribed to the close event.
		if (closePopupAchiCompleteMenuEvent != null)
		{
			PlaySoundOfCancelS();
			closePopupAchiCompleteMenuEvent();
		}
		
		theAnchorCameraObj.SetActive(false);
		showingState=0;
		
		ShowAchiCompleteMenuOrNot(false);
		ShowAchiRewardMenuOrNot(false);
		ShowShareRewardMenuOrNot(false);
	}
	
	private void PlaySoundOfClickS ()
	{
		// Plays through this object's own audio source.
		GameDate.PlaySound(audio, clickS);
	}
	
	private void PlaySoundOfCancelS ()
	{
		GameDate.PlaySound(audio, cancelS);
	}
	
	private void PlaySoundOfPopUpS ()
	{
		GameDate.PlaySound(audio, popUpS);
	}
	
	private void PlaySoundOfShowAchiReachMenu ()
	{
		GameDate.PlaySound(audio, keyS);
	}
}
