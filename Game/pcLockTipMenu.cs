/*
 * Runs the pop-up panels shown when the player taps a locked pc: a tutorial-lock notice, an
 * achievement lock that can be paid for with gems, and an IAP or gem purchase panel. Each Show
 * method saves the tapped pc index in tapPcType and fills its sprites from GameDate lookups. The
 * button handlers later read that same index to choose how to unlock, so a Show call must come
 * before its handlers. Gem purchases take gemstones from BagControls and unlock at once. IAP
 * purchases go through the iapControl object and finish in BuyIapSuccess, which only runs after
 * InitIapControlPart has subscribed it. Results go to the owner through the events, and a success
 * spawns a pcUnlockSuccessMenu prefab as a child.
 */
using UnityEngine;

public class pcLockTipMenu : MonoBehaviour {
	
	[HideInInspector]
	public GameObject lockPcForUnCompleteAchiMenuObj;
	
	[HideInInspector]
	public GameObject pcNameSptForAchiObj;
	[HideInInspector]
	public GameObject pcIcoForAchiObj;
	[HideInInspector]
	public GameObject achiPcPriceObj;
	
	[HideInInspector]
	public GameObject tipObj;
	
	[HideInInspector]
	public GameObject lockPcForUnIapBuyMenuObj;
	
	[HideInInspector]
	public GameObject iapPcIcoObj;
	[HideInInspector]
	public GameObject iapPcPriceObj;
	[HideInInspector]
	public GameObject clientTelephoneLabelObjInLockPcForIapMenu;
	[HideInInspector]
	public GameObject pcNameSptObj;
	
	[HideInInspector]
	public GameObject pcGemPriceParentObj;
	[HideInInspector]
	public GameObject pcGemPriceObj;
	
	[HideInInspector]
	public GameObject lockPcForUnTutorialMenuObj;
	
	[HideInInspector]
	public GameObject pcNameSptForTutorialObj;
	[HideInInspector]
	public GameObject pcIcoForTutorialObj;
	
	[HideInInspector]
	public GameObject tipObjForTutorialObj;
	
	[HideInInspector]
	public Camera anchorCamera;
	
	[HideInInspector]
	public AudioClip buyS;
	
	/// <summary>
	/// Index of the pc last passed to a Show method; the button handlers, the success menus and the
	/// delayed unlock sound all read it.
	/// </summary>
	private int tapPcType;
	/// <summary>
	/// Set only when an IAP-locked pc is shown; for other pcs it keeps its earlier value.
	/// OkBtnPressInLpfiM buys this product and ShowBuyIapSuccessMenu grants its reward.
	/// </summary>
	private iapControl.IapProductNo theIapProductNo;
	/// <summary>
	/// Object named "iapControl" found by InitIapControlPart, or null when none exists.
	/// </summary>
	private GameObject iapControlObj;
	
	/// <summary>
	/// Each event below is raised directly at its call site, so a subscriber must be attached
	/// before any handler that raises it runs.
	/// </summary>
	public delegate void closePopupMenuHandleEvent();
	public event closePopupMenuHandleEvent closePopupMenuEvent;
	
	public delegate void ClosePcLockTipMenuToOpenBuySuccessMenuDoneHandleEvent();
	public event ClosePcLockTipMenuToOpenBuySuccessMenuDoneHandleEvent ClosePcLockTipMenuToOpenBuySuccessMenuDoneEvent;
	
	public delegate void CloseLessMoneyMenuOrBuyPcSuccessMenuDoneHandleEvent();
	public event CloseLessMoneyMenuOrBuyPcSuccessMenuDoneHandleEvent CloseLessMoneyMenuOrBuyPcSuccessMenuDoneEvent;
	
	public delegate void playWindowSoundHandleEvent();
	public event playWindowSoundHandleEvent playWindowSoundEvent;
	
	public delegate void UpdatePcStateAfterUnlockOnePcHandleEvent();
	public event UpdatePcStateAfterUnlockOnePcHandleEvent UpdatePcStateAfterUnlockOnePcEvent;
	
	public delegate void ShowLessMoneyMenuHandleEvent();
	public event ShowLessMoneyMenuHandleEvent ShowLessMoneyMenuEvent;
	
	public bool hasInitSelf;
	
	/// <summary>
	/// Returns the component whose Start ran last; null until then.
	/// </summary>
	public static pcLockTipMenu Instance
	{
		get
		{
			return inst;
		}
	}
	private static pcLockTipMenu inst;
	
	/// <summary>
	/// Finds iapControl by name again and removes both handlers, so later purchase results are not
	/// sent to this destroyed menu.
	/// </summary>
	private	void OnDestroy()
	{
		if(GameObject.Find("iapControl")!=null)
		{
			iapControlObj = GameObject.Find("iapControl");
			iapControlObj.GetComponent<iapControl>().iapSuccessEvent -= BuyIapSuccess;
			iapControlObj.GetComponent<iapControl>().iapFailEvent -= BuyIapFail;
		}
	}
	
	void Start () {
		
		// Hides all three panels so that none shows until its Show method is called.
		inst = this;
		
		lockPcForUnCompleteAchiMenuObj.SetActive(false);
		lockPcForUnIapBuyMenuObj.SetActive(false);
		
		lockPcForUnTutorialMenuObj.SetActive(false);
		
	}
	
	/// <summary>
	/// Subscribes the purchase callbacks. Each call adds another subscription, so it should run
	/// once per menu. If no iapControl object exists, the IAP buy button has no object to call.
	/// </summary>
	public void InitIapControlPart()
	{
		iapControlObj = null;
		if(GameObject.Find("iapControl")!=null)
		{
			iapControlObj = GameObject.Find("iapControl");
			iapControlObj.GetComponent<iapControl>().iapSuccessEvent += BuyIapSuccess;
			iapControlObj.GetComponent<iapControl>().iapFailEvent += BuyIapFail;
		}
		else
		{
			iapControlObj = null;
		}
	}
	
	
	//for unlock tutorial pc
	
	public void ShowPcLockForTutorialUnCompleteTipMenu(int theTapPcType)
	{
		// Opens the tutorial-lock panel and sets the name, icon and fixed tip sprites, each looked
		// up by name in its own tk2dSprite collection.
		tapPcType = theTapPcType;
		
		
		lockPcForUnTutorialMenuObj.SetActive(true);
		
		string pcNameSpt = GameDate.GetPcnameSptInPcLockMenu(tapPcType);
		pcNameSptForTutorialObj.GetComponent<tk2dSprite>().spriteId =  pcNameSptForTutorialObj.GetComponent<tk2dSprite>().GetSpriteIdByName(pcNameSpt);
		
		string pcSpt = GameDate.GetPcSptInShopAndReady(tapPcType);
		pcIcoForTutorialObj.GetComponent<tk2dSprite>().spriteId =  pcIcoForTutorialObj.GetComponent<tk2dSprite>().GetSpriteIdByName(pcSpt);
		
		string tipSpt = "word_pt70";
		tipObjForTutorialObj.GetComponent<tk2dSprite>().spriteId =  tipObjForTutorialObj.GetComponent<tk2dSprite>().GetSpriteIdByName(tipSpt);
	}
	
	
	void CloseBtnPressInLpfTutorialM()
	{
		// The owner is notified before the panel hides.
		closePopupMenuEvent();
		lockPcForUnTutorialMenuObj.SetActive(false);
	}
	
	
	//for lock for unFinish achievement pc
	
	public void ShowPcLockForAchiUnCompleteTipMenu(int theTapPcType)
	{
		// Opens the achievement-lock panel and fills in the name and icon for the tapped pc.
		tapPcType = theTapPcType;
		
		lockPcForUnCompleteAchiMenuObj.SetActive(true);
		
		string pcNameSpt = GameDate.GetPcnameSptInPcLockMenu(tapPcType);
		pcNameSptForAchiObj.GetComponent<tk2dSprite>().spriteId =  pcNameSptForAchiObj.GetComponent<tk2dSprite>().GetSpriteIdByName(pcNameSpt);
		
		string pcSpt = GameDate.GetPcSptInShopAndReady(tapPcType);
		pcIcoForAchiObj.GetComponent<tk2dSprite>().spriteId =  pcIcoForAchiObj.GetComponent<tk2dSprite>().GetSpriteIdByName(pcSpt);
		
		LevelMapType thePcType = GameDate.GetOnePcEnumType(tapPcType);
		
		// The price comes from the pc's lock record and is drawn digit by digit by numsDsp,
		// starting from the highest digit.
		GameDate.PcLockStateAndGetWay pstg = GameDate.GetPcLockStateAndGetWay(thePcType);
		achiPcPriceObj.GetComponent<numsDsp>().SetNumsArrFromHighToLow(pstg.thePriceForPc, false);
		
		string tipSpt = GameDate.IsPcWanDou(tapPcType)?"word_pt29":GameDate.IsPcTuDou(tapPcType)?"word_pt27":"word_pt29"; 
		tipObj.GetComponent<tk2dSprite>().spriteId =  tipObj.GetComponent<tk2dSprite>().GetSpriteIdByName(tipSpt);
		
	}
	
	void BuyNowBtnPressInLpfcM()
	{
		
		// The panel hides and the buy sound plays before the price check, so the panel closes even
		// when the player is short of gems.
		lockPcForUnCompleteAchiMenuObj.SetActive(false);
		
		PlaySoundOfBuyS();
		
		LevelMapType thePcType = GameDate.GetOnePcEnumType(tapPcType);
			GameDate.PcLockStateAndGetWay pstg = GameDate.GetPcLockStateAndGetWay(thePcType);
			// Only LockByAchievementWithPrice pcs are charged here; with any other way of getting
			// the pc, the panel just closes.
			if(pstg.theGetWayForPc == PcGetWayType.LockByAchievementWithPrice)
			{
				int bb = BagControls.getBagData(PropBaseDataClass.PropID.gemStone);
				// For example, 120 gems and a price of 100 leave 20 stored, refresh the gem
				// displays and show the success menu. With 80 gems nothing is deducted and the
				// less-money path runs.
				if(bb >= pstg.thePriceForPc)
				{
					bb -= pstg.thePriceForPc;
					
					BagControls.setBagData(PropBaseDataClass.PropID.gemStone, bb);

					mainMenu.Instance.UpdateAllShowGemObjs();
					
					ShowBuyAchievementPcSuccessMenu();
				}
				else
				{
					ShowLessMoneyMenu();
				}
			}
	}
	
	
	void CloseBtnPressInLpfcaM()
	{
		closePopupMenuEvent();
		lockPcForUnCompleteAchiMenuObj.SetActive(false);
	}
	
	
	
	//for lock for iap
	
	public void ShowPcLockForIapTipMenu(int theTapPcType)
	{
		// Opens the purchase panel. The lock record decides between a price-sprite layout for IAP
		// pcs and a text gem price for gem pcs.
		tapPcType = theTapPcType;
		
		lockPcForUnIapBuyMenuObj.SetActive(true);
		
		string pcSpt = GameDate.GetPcSptInShopAndReady(tapPcType);
		string pcNameSpt = GameDate.GetPcnameSptInPcLockMenu(tapPcType);
		
		iapPcIcoObj.GetComponent<tk2dSprite>().spriteId =  iapPcIcoObj.GetComponent<tk2dSprite>().GetSpriteIdByName(pcSpt);
		pcNameSptObj.GetComponent<tk2dSprite>().spriteId =  pcNameSptObj.GetComponent<tk2dSprite>().GetSpriteIdByName(pcNameSpt);
		
		LevelMapType thePcType = GameDate.GetOnePcEnumType(tapPcType);
		GameDate.PcLockStateAndGetWay pstg = GameDate.GetPcLockStateAndGetWay(thePcType);
		
			// Other ways of getting the pc match neither branch, so the price objects keep the
			// visibility set by the previous call.
			if(pstg.theGetWayForPc == PcGetWayType.LockByIap)
			{
				if(GameDate.IsAllowShowClientTelphoneSpt())
				{
					clientTelephoneLabelObjInLockPcForIapMenu.SetActive(true);
				}
				else
				{
					clientTelephoneLabelObjInLockPcForIapMenu.SetActive(false);
				}
				
				// Saves the product to buy later, when OK is pressed.
				theIapProductNo = GameDate.GetUnlockPcIapNoBySeltPcEnumType(thePcType);
				
				iapPcPriceObj.SetActive(true);
				pcGemPriceParentObj.SetActive(false);
				
				string priceSpt = GameDate.GetOnePcIapPriceSptName(tapPcType);

				iapPcPriceObj.GetComponent<tk2dSprite>().spriteId =  iapPcPriceObj.GetComponent<tk2dSprite>().GetSpriteIdByName(priceSpt);
			}
			else if(pstg.theGetWayForPc == PcGetWayType.LockByGem)
			{
				clientTelephoneLabelObjInLockPcForIapMenu.SetActive(false);
				
				iapPcPriceObj.SetActive(false);
				pcGemPriceParentObj.SetActive(true);
				
				int priceInt = pstg.thePriceForPc;
				
				// The gem price is shown as a plain decimal, e.g. 300 shows "300".
				pcGemPriceObj.GetComponent<TextMesh>().text = priceInt.ToString();
			}

	}
	
	
	private void PlaySoundOfBuyS()
	{
		// Plays buyS through this object's own AudioSource.
		GameDate.PlaySound(audio, buyS);
	}
	
	private void OkBtnPressInLpfiM()
	{
		// The panel hides and the sound plays before the purchase, whatever the way of getting the
		// pc.
		lockPcForUnIapBuyMenuObj.SetActive(false);
		
		PlaySoundOfBuyS();
		
		LevelMapType thePcType = GameDate.GetOnePcEnumType(tapPcType);
		GameDate.PcLockStateAndGetWay pstg = GameDate.GetPcLockStateAndGetWay(thePcType);
			
			if(pstg.theGetWayForPc == PcGetWayType.LockByIap)
			{
				// remember 该语句必须要在写到这个里面，否则信号发过来出现在controls里面报错
				iapControlObj.GetComponent<iapControl>().BuyIap(theIapProductNo);
			}
			else if(pstg.theGetWayForPc == PcGetWayType.LockByGem)
			{
				// Same deduction as the achievement path: the price is taken only when the bag
				// holds at least that many gemstones.
				int bb = BagControls.getBagData(PropBaseDataClass.PropID.gemStone);
				if(bb >= pstg.thePriceForPc)
				{
					bb -= pstg.thePriceForPc;
					
					BagControls.setBagData(PropBaseDataClass.PropID.gemStone, bb);
					
					mainMenu.Instance.UpdateAllShowGemObjs();
					
					ShowBuyGemPcSuccessMenu();
				}
				else
				{
					ShowLessMoneyMenu();
				}
			}
	}
	
	
	private void CloseBtnPressInlpfiM()
	{
		closePopupMenuEvent();
		lockPcForUnIapBuyMenuObj.SetActive(false);
	}

	/// <summary>
	/// The result arrives later through iapControl's event. It is ignored unless the product is one
	/// this menu sells, and the success menu opens only while iapControl is waiting to grant a
	/// reward.
	/// </summary>
	void BuyIapSuccess()
	{
		if(!IsBuyIapNoInShop())
		{
			return;
		}
		
		if(iapControl.isWaittingAddIapReward)
		{
			ShowBuyIapSuccessMenu();
		}
	}
	
	/// <summary>
	/// A failed purchase for one of this menu's products just tells the owner to close the popup.
	/// </summary>
	void BuyIapFail()
	{
		if(!IsBuyIapNoInShop())
		{
			return;
		}
		
		closePopupMenuEvent();
	}
	
	bool IsBuyIapNoInShop()
	{
		// True only for UnlockMoGu or UnlockLaJiao, so results for other products, which also
		// reach this subscriber, are dropped.
		if(iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.UnlockMoGu//unlock mogu
			&& iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.UnlockLaJiao)
		{
			return false;
		}
		
		return true;
	}
	
	private void ShowBuyIapSuccessMenu()
	{
		// Order: window sound, tell the owner the lock panel is closing, spawn the success menu in
		// front of this menu at z -1, grant the IAP reward, then refresh pc state.
		playWindowSoundEvent();
		
		ClosePcLockTipMenuToOpenBuySuccessMenuDoneEvent();
		
		
		GameObject theNewButlerMenu = (GameObject)Instantiate(Resources.Load("pcUnlockSuccessMenuPfb"));
		theNewButlerMenu.transform.parent = transform;
		theNewButlerMenu.transform.localPosition = new Vector3(0, 0, -1);
		
		// An empty handler is attached so the success menu's cancel-sound event has a subscriber.
		theNewButlerMenu.GetComponent<pcUnlockSuccessMenu>().playCancelSoundEvent += funNull;
		
		// ClosePcBuySuccessMenuDown is passed as the callback to run when the success menu closes.
		theNewButlerMenu.GetComponent<pcUnlockSuccessMenu>().InitPcUnlockSuccessMenu(anchorCamera, PcUnlockType.OnePcUnlock, tapPcType, ClosePcBuySuccessMenuDown);
		
		
		
		// For IAP pcs the reward is granted through iapControl instead of
		// GameDate.SetIsOnePcUnlock.
		iapControl.AddRewardForOneIap(theIapProductNo);
		
		//close all store things to back to normal state
		UpdatePcStateAfterUnlockOnePcEvent();
	}
	
	void funNull()
	{}
	
	private void ShowBuyAchievementPcSuccessMenu()
	{
		playWindowSoundEvent();
		
		ClosePcLockTipMenuToOpenBuySuccessMenuDoneEvent();
		
		LevelMapType thePcType = GameDate.GetOnePcEnumType(tapPcType);
		
		string pcSpt = GameDate.GetPcSptInShopAndReady(tapPcType);
		
		GameObject theNewButlerMenu = (GameObject)Instantiate(Resources.Load("pcUnlockSuccessMenuPfb"));
		theNewButlerMenu.transform.parent = transform;
		theNewButlerMenu.transform.localPosition = new Vector3(0, 0, -1);
		
		theNewButlerMenu.GetComponent<pcUnlockSuccessMenu>().playCancelSoundEvent += funNull;
		
		theNewButlerMenu.GetComponent<pcUnlockSuccessMenu>().InitPcUnlockSuccessMenu(anchorCamera, PcUnlockType.OnePcUnlock, tapPcType, ClosePcBuySuccessMenuDown);
		
		
		
		// The unlock is recorded before UpdatePcStateAfterUnlockOnePcEvent so that listeners see
		// the new state.
		GameDate.SetIsOnePcUnlock(thePcType);
		
		UpdatePcStateAfterUnlockOnePcEvent();
		
		// Invoke finds the method by its name string, so renaming ToPlayUnlockPcSound stops the
		// sound without a compile error.
		Invoke("ToPlayUnlockPcSound", 0.1f);
	}
	
	private void ClosePcBuySuccessMenuDown()
	{
		// Tells the owner the success menu closed, then raises closePopupMenuEvent through
		// PlaySoundOfClosePopupMenu.
		CloseLessMoneyMenuOrBuyPcSuccessMenuDoneEvent();
		PlaySoundOfClosePopupMenu();
	}
	
	/// <summary>
	/// Same flow as the achievement success, plus a BuriedPoint report for the pc type.
	/// </summary>
	void ShowBuyGemPcSuccessMenu()
	{
		playWindowSoundEvent();
		
		ClosePcLockTipMenuToOpenBuySuccessMenuDoneEvent();
		
		LevelMapType thePcType = GameDate.GetOnePcEnumType(tapPcType);
		
		string pcSpt = GameDate.GetPcSptInShopAndReady(tapPcType);
		
		GameObject theNewButlerMenu = (GameObject)Instantiate(Resources.Load("pcUnlockSuccessMenuPfb"));
		theNewButlerMenu.transform.parent = transform;
		theNewButlerMenu.transform.localPosition = new Vector3(0, 0, -1);
		
		theNewButlerMenu.GetComponent<pcUnlockSuccessMenu>().playCancelSoundEvent += funNull;
		
		theNewButlerMenu.GetComponent<pcUnlockSuccessMenu>().InitPcUnlockSuccessMenu(anchorCamera, PcUnlockType.OnePcUnlock, tapPcType, ClosePcBuySuccessMenuDown);
		
		
		
		GameDate.SetIsOnePcUnlock(thePcType);
		
		// Each listed pc type sends its own fixed code to BuriedPoint; types not listed send
		// nothing.
		if(thePcType == LevelMapType.Luobo)
		{
			BuriedPoint.CollectGemItemPoint(14);
		}
		else if(thePcType == LevelMapType.Tudou)
		{
			BuriedPoint.CollectGemItemPoint(9);
		}
		else if(thePcType == LevelMapType.Yangcong)
		{
			BuriedPoint.CollectGemItemPoint(10);
		}
		else if(thePcType == LevelMapType.Wandou)
		{
			BuriedPoint.CollectGemItemPoint(8);
		}
		else if(thePcType == LevelMapType.Mogu)
		{
			BuriedPoint.CollectGemItemPoint(11);
		}
		else if(thePcType == LevelMapType.Qiezi)
		{
			BuriedPoint.CollectGemItemPoint(13);
		}
		else if(thePcType == LevelMapType.Lajiao)
		{
			BuriedPoint.CollectGemItemPoint(12);
		}
		
		UpdatePcStateAfterUnlockOnePcEvent();
		
		Invoke("ToPlayUnlockPcSound", 0.1f);
	}
	
	void ToPlayUnlockPcSound()
	{
		// Runs 0.1 s after the unlock and reads tapPcType at that moment. It is skipped when no
		// mainMenu instance exists.
		if(mainMenu.Instance != null)
		{
			mainMenu.Instance.PlaySoundOfUnlockOnePc(tapPcType);
		}
	}
	
	void ShowLessMoneyMenu()
	{
		// Closes the lock panel in the same way as a success, then asks the owner to show the
		// less-money menu.
		playWindowSoundEvent();
		
		ClosePcLockTipMenuToOpenBuySuccessMenuDoneEvent();
		
		ShowLessMoneyMenuEvent();
	}
	
	
	private void PlaySoundOfClosePopupMenu()
	{
		// Closing the popup only raises closePopupMenuEvent; any sound comes from that event's
		// subscribers.
		closePopupMenuEvent();
	}
	
	
}
