/*
 * Runs the power shop popup, which offers three priced options: refill up to the current cap,
 * timed infinite power and a raised cap, plus a separate add-power in-app purchase.
 * InitAddPowerMenu does one-time wiring (iapControl success/fail handlers, the three price-table
 * singletons, hiding the turn-table button) and, on every opening, resets the pending purchase and
 * the panels. A buy press checks eligibility: if the option is not allowed it shows a tip,
 * otherwise it stores the pending amount, price and minutes in fields, greys the screen and starts
 * the purchase. BuyIapForeverPowerSuccess later applies the reward from those fields according to
 * the product iapControl reports, and SureToBuyBtnPress applies the same rewards paid with gems.
 * Results go to GameDate and BagControls, while closing and gem-label refreshes leave through the
 * events.
 */
using UnityEngine;

public class addPowerMenu : MonoBehaviour {

	public GameObject addPowerMenuObj;
	public GameObject lessMoneyTipMenuObj;

	public GameObject isSureBuyMenuObj;

	public GameObject powerNumObj_isSureMenu;

	public GameObject greyBgObj_whenAskIap;

	public GameObject[] buyBtnObjArr;

	public GameObject priceNumObj_recoverPower;

	public GameObject priceNumObj_infinitePower;

	public GameObject priceNumObj_addLimitPower;


	public GameObject tipMenuForNotBuyPowerObj;
	public GameObject tipLabelForNotBuyPower;


	public GameObject iapControlObj;

	/// <summary>
	/// Raised when the player accepts the not-enough-gems prompt; like the other events here it is
	/// invoked without a null check, so a listener must be attached before the matching button can
	/// be pressed.
	/// </summary>
	public delegate void closeAddPowerMenuBtnToShopHandleEvent();
	public event closeAddPowerMenuBtnToShopHandleEvent closAddPowerMenuBtnToShopEvent;


	public delegate void closeAddPowerMenuBtnHandleEvent();

	public event closeAddPowerMenuBtnHandleEvent closAddPowerMenuBtnEvent;

	
	public delegate void closeShopToTurnTableSceneHandleEvent();
	public event closeShopToTurnTableSceneHandleEvent closeShopToTurnTableSceneEvent;

	public delegate void updateTotalGemHandleEvent();

	public event updateTotalGemHandleEvent updateTotalGemEvent;

	public delegate void closeChildMenuPlaySoundHandleEvent();
	
	public event closeChildMenuPlaySoundHandleEvent closeChildMenuPlaySoundEvent;
	
	int currPower;

	/// <summary>
	/// Pending purchase: the power to add, its gem price and the infinite-power minutes. BuyPower
	/// sets these, the purchase handlers read them, and they are zeroed on each menu opening, when
	/// an option is refused, and after a failed purchase of a product outside the three shop
	/// options.
	/// </summary>
	int toAddPowerNum;

	float lastUpdateCurrPowerTime;

	/// <summary>
	/// Guards the one-time setup, so repeated openings do not subscribe the iapControl handlers
	/// twice.
	/// </summary>
	bool hasInitSelf;

	int needGemNumToBuyPower;

	int usefullMinuteTime_toInfinitePower;

	BuyPowerStateEnum toBuyPowerState;

	PowerRecoverData thePowerRecoverDate;

	PowerInfiniteData thePowerInfiniteDate;

	PowerLimitData thePowerLimitDate;


	GameObject tutorialObj;



	/// <summary>
	/// Set to 0 on each opening and moved to 2 by CheckIsShowTutorial once no tutorial is showing;
	/// Update polls only while it is 1.
	/// </summary>
	int showTutorialState;

	void Start()
	{
		CheckIsAddPowerBtnsEnable ();
	}

	void OnDestroy()
	{
		if (iapControlObj != null)
		{
			// Removes the same handlers InitAddPowerMenu added, so iapControl no longer calls into
			// the destroyed menu.
			iapControlObj.GetComponent<iapControl>().iapSuccessEvent -= BuyIapForeverPowerSuccess;
			iapControlObj.GetComponent<iapControl>().iapFailEvent -= BuyIapForeverPowerFail;
		}
	}


	void Update()
	{
		if (showTutorialState == 1)
		{
			CheckIsShowTutorial();
		}
	}
	

	
	void CheckIsShowTutorial()
	{
		if (!tutorialPfb.isShowingTutorial)
		{
			showTutorialState = 2;
		}
	}
		



	public void InitAddPowerMenu()
	{
		showTutorialState = 0;
		
		toAddPowerNum = 0;
		needGemNumToBuyPower = 0;

		toBuyPowerState = BuyPowerStateEnum.None;


		lastUpdateCurrPowerTime = Time.time;
		
		if (!hasInitSelf)
		{
			if (iapControlObj != null)
			{
				iapControlObj.GetComponent<iapControl>().iapSuccessEvent += BuyIapForeverPowerSuccess;
				iapControlObj.GetComponent<iapControl>().iapFailEvent += BuyIapForeverPowerFail;
			}
		
			thePowerRecoverDate = PowerRecoverData.Instance;
			thePowerInfiniteDate = PowerInfiniteData.Instance;
			thePowerLimitDate = PowerLimitData.Instance;


			// Requires a direct child named goToTurnTableBtn; transform.Find returns null
			// otherwise and the call throws.
			transform.Find("goToTurnTableBtn").gameObject.SetActive(false);
		}
		
		hasInitSelf = true;


		
		// A new opening clears any grey overlay left over from a purchase that was still in
		// progress.
		GreyBgForIapShowOrNot (false);


		CheckIsAddPowerBtnsEnable ();

		addPowerMenuObj.SetActive(true);
		lessMoneyTipMenuObj.SetActive(false);
		isSureBuyMenuObj.SetActive(false);


		CheckIsShowTutorial ();
	}

	/// <summary>
	/// Switches on all three buttons in buyBtnObjArr and resets their price sprites; whether an
	/// option may actually be bought is checked again in BuyPower, which shows a tip instead.
	/// </summary>
	void CheckIsAddPowerBtnsEnable()
	{
		bool isAllowTap_recoverPower = IsAllowTapBtnForRecoverPower ();
		buyBtnObjArr [0].GetComponent<tk2dButton> ().enabled = true;
		UpdatePriceLabelForBuyRecoverPower ();
		
		bool isAllowTap_Infinite = IsAllowTapBtnForInfinitePower ();
		buyBtnObjArr [1].GetComponent<tk2dButton> ().enabled = true;
		UpdatePriceLabelForBuyInfinitePower ();

		bool isAllowTap_UpLimitAdcPower = IsAllowTapBtnForUpLimitPowerAdd ();
		buyBtnObjArr [2].GetComponent<tk2dButton> ().enabled = true;
		UpdatePriceLabelForBuyUpLimitAddPower ();
	}

	void UpdatePriceLabelForBuyRecoverPower()
	{
		priceNumObj_recoverPower.GetComponent<tk2dSprite>().spriteId = priceNumObj_recoverPower.GetComponent<tk2dSprite>().GetSpriteIdByName("word_an85");
	}

	void UpdatePriceLabelForBuyInfinitePower()
	{
		priceNumObj_infinitePower.GetComponent<tk2dSprite>().spriteId = priceNumObj_infinitePower.GetComponent<tk2dSprite>().GetSpriteIdByName("word_an86");
	}

	void UpdatePriceLabelForBuyUpLimitAddPower()
	{
		// Uses the same price sprite name as the refill option.
		priceNumObj_addLimitPower.GetComponent<tk2dSprite>().spriteId = priceNumObj_addLimitPower.GetComponent<tk2dSprite>().GetSpriteIdByName("word_an85");
	}
	




	//设置添加体力的btn能否点击
	bool IsAllowTapBtnForRecoverPower()
	{
		bool isAllowTapToRecoverPower = true;


		
		currPower = GameDate.GetCurrPower();
		
		int totalPower = GameDate.GetTotalPower();
		
		// Refill is refused once current power has reached the cap, e.g. 5 of 5.
		if (currPower >= totalPower)
		{
			isAllowTapToRecoverPower = false;
		}

		
		return isAllowTapToRecoverPower;
	}
	
	bool IsAllowTapBtnForInfinitePower()
	{
		bool isAllowTapToInfinitePower = true;


		
		// Infinite power cannot be bought again while any of its time remains.
		if (GameDate.GetLastUsefulTimeForInfinitePower() > 0)
		{
			isAllowTapToInfinitePower = false;
		}

		
		return isAllowTapToInfinitePower;
	}

	bool IsAllowTapBtnForUpLimitPowerAdd()
	{
		bool isAllowTapFoAdd = true;
		
		int totalPower = GameDate.GetTotalPower();
		
		// The cap cannot be raised once it has reached MaxLimitPower.
		if (totalPower >= GameDate.MaxLimitPower)
		{
			isAllowTapFoAdd = false;
		}
		
		return isAllowTapFoAdd;
	}


	void BuyPowerBtn1Press()
	{
		BuyPower (BuyPowerStateEnum.powerRecover);
	}
	void BuyPowerBtn2Press()
	{
		BuyPower (BuyPowerStateEnum.powerInfinite);
	}
	void BuyPowerBtn3Press()
	{
		BuyPower (BuyPowerStateEnum.powerUpLimitAdd);
	}



	/// <summary>
	/// Starts the AddPower product, which is not among the products the success and fail handlers
	/// in this class react to.
	/// </summary>
	void BuyPowerBtn4Press()
	{
		if (iapControlObj != null)
		{
			GreyBgForIapShowOrNot (true);

			iapControlObj.GetComponent<iapControl>().BuyIap(iapControl.IapProductNo.AddPower);
			
		}
	}


	void GotoTurnTableBtnPress()
	{
		closeShopToTurnTableSceneEvent ();
	}


	/// <summary>
	/// Sets toBuyPowerState first; tipState 2 marks a refused option, which clears the pending
	/// fields and shows that option's tip.
	/// </summary>
	void BuyPower(BuyPowerStateEnum theBuyPowerState)
	{
		int gemNumInStore = BagControls.getBagData(PropBaseDataClass.PropID.gemStone);
		
		
		currPower = GameDate.GetCurrPower();
		int totalPower = GameDate.GetTotalPower();

		int tipState = 0;
		toBuyPowerState = theBuyPowerState;

		if (theBuyPowerState == BuyPowerStateEnum.powerRecover)
		{
			//设置能否按下添加体力按钮
			bool isAllowTapToRecoverPower = IsAllowTapBtnForRecoverPower ();
			

			if (!isAllowTapToRecoverPower)
			{
				tipState = 2;
			}
			else 
			{
				// The price comes from the refill table row picked by current power.
				PowerRecoverData.PowerRecoverUnit theRecoverPowerUnit = thePowerRecoverDate.getPowerLimitUnit (currPower);
				
				// Refill amount is the gap to the cap, e.g. 3 of 8 gives 5.
				toAddPowerNum = currPower >= totalPower ? 0 : totalPower - currPower;
				needGemNumToBuyPower = theRecoverPowerUnit.price;



				
				if (iapControlObj != null)
				{
					GreyBgForIapShowOrNot (true);
					
					
					iapControlObj.GetComponent<iapControl>().BuyIap(iapControl.IapProductNo.PowerRecover);

				}

			}
		}
		else if (theBuyPowerState == BuyPowerStateEnum.powerInfinite)
		{
			//设置能否按下添加体力按钮
			bool isAllowTapToInfinitePower = IsAllowTapBtnForInfinitePower ();


			if (!isAllowTapToInfinitePower)
			{
				tipState = 2;
			}
			else 
			{
				PowerInfiniteData.PowerInfiniteUnit theInfiniteUnit = thePowerInfiniteDate.getPowerInfiniteUnit (currPower);
				
				// Infinite power also carries the refill amount, plus its duration in minutes from
				// the table.
				toAddPowerNum = currPower >= totalPower ? 0 : totalPower - currPower;
				needGemNumToBuyPower = theInfiniteUnit.price;
				usefullMinuteTime_toInfinitePower = theInfiniteUnit.minute;


				if (iapControlObj != null)
				{



					GreyBgForIapShowOrNot (true);
					
					
					iapControlObj.GetComponent<iapControl>().BuyIap(iapControl.IapProductNo.PowerInfinite);
					

				}

			}
		}
		else if (theBuyPowerState == BuyPowerStateEnum.powerUpLimitAdd)
		{
			//设置能否按下添加体力按钮
			bool isAllowTapToUpLimitPowerAdd = IsAllowTapBtnForUpLimitPowerAdd ();
			
			
			if (!isAllowTapToUpLimitPowerAdd)
			{
				tipState = 2;
			}
			else 
			{
				PowerLimitData.PowerLimitUnit theLimitPowerUnit = thePowerLimitDate.getPowerLimitUnit (currPower);


				// Raising the cap adds the fixed amount iapControl.iapReward_powerUpLimitAdd3, not
				// a gap.
				toAddPowerNum = iapControl.iapReward_powerUpLimitAdd3;
				needGemNumToBuyPower = theLimitPowerUnit.price;



				
				if (iapControlObj != null)
				{
					GreyBgForIapShowOrNot (true);
					
					
					iapControlObj.GetComponent<iapControl>().BuyIap(iapControl.IapProductNo.PowerUpLimitAdd3);
					

				}

			}
		}


		if (tipState == 2)
		{
			toAddPowerNum = 0;
			needGemNumToBuyPower = 0;
			usefullMinuteTime_toInfinitePower = 0;

			toBuyPowerState = BuyPowerStateEnum.None;

			ShowTipMenuByTheBuyPowerState(theBuyPowerState);
		}
	}
	
	
	
	
	
	public void CloseAddMenuBtnPress()
	{
		addPowerMenuObj.SetActive(false);
		lessMoneyTipMenuObj.SetActive(false);
		isSureBuyMenuObj.SetActive(false);


		// Panels are hidden before the event fires, so listeners see the menu already closed.
		closAddPowerMenuBtnEvent ();
	}



	void ShowTipMenuByTheBuyPowerState(BuyPowerStateEnum theBuyPowerState)
	{
		tipMenuForNotBuyPowerObj.SetActive(true);

		if (theBuyPowerState == BuyPowerStateEnum.powerRecover)
		{
			// Each refused option gets its own localized message; 12 is passed unchanged to
			// SetOneTextMesh.
			GameDate.SetOneTextMesh(tipLabelForNotBuyPower.GetComponent<TextMesh>(), 
			                        mulLanguageTextData.powerFullTip_inAddPowerMenu, 12);
		}
		else if (theBuyPowerState == BuyPowerStateEnum.powerInfinite)
		{
			GameDate.SetOneTextMesh(tipLabelForNotBuyPower.GetComponent<TextMesh>(), 
			                        mulLanguageTextData.powerInfiniteTimeTip_inAddPowerMenu, 12);
		}
		else if (theBuyPowerState == BuyPowerStateEnum.powerUpLimitAdd)
		{
			GameDate.SetOneTextMesh(tipLabelForNotBuyPower.GetComponent<TextMesh>(), 
			                        mulLanguageTextData.powerUpLimitTip_inAddPowerMenu, 12);
		}
	}


	void CloseTipMenuBtnPressForNotBuyPowerBtn()
	{
		tipMenuForNotBuyPowerObj.SetActive(false);
	}



	void ShowIsSureBuyMenu()
	{
		InitIsSureBuyMenu();
	}



	void InitIsSureBuyMenu()
	{
		isSureBuyMenuObj.SetActive(true);

		// Shows the pending power amount on the confirm panel.
		powerNumObj_isSureMenu.GetComponent<numsDsp> ().SetNumsArr (toAddPowerNum);
	}
	
	void SureToBuyBtnPress()
	{
		// With too few gems only the warning panel opens; nothing is deducted and the pending
		// state stays.
		if (BagControls.getBagData(PropBaseDataClass.PropID.gemStone) < needGemNumToBuyPower)
		{
			lessMoneyTipMenuObj.SetActive(true);
			return;
		}
		int newGemNum = BagControls.getBagData(PropBaseDataClass.PropID.gemStone) - needGemNumToBuyPower;
		// The pending amount is added for every option, including a cap raise, before the
		// option-specific steps.
		currPower = GameDate.GetCurrPower() + toAddPowerNum;
		
		BagControls.setBagData(PropBaseDataClass.PropID.gemStone, newGemNum);
		GameDate.SetCurrPower (currPower);



		if (toBuyPowerState == BuyPowerStateEnum.powerRecover)
		{
			BuriedPoint.CollectGemItemPoint (7);
		}
		else if (toBuyPowerState == BuyPowerStateEnum.powerInfinite)
		{
			BuriedPoint.CollectGemItemPoint (7);
			
			// Minutes become seconds, e.g. 30 minutes gives 1800 s, stored as both the remaining
			// and the kept duration.
			int usefullSecondTime = usefullMinuteTime_toInfinitePower * 60;
			
			GameDate.SetStoreStartTimeForLastInfinitePowerInShop ();
			GameDate.SetLastUsefulTimeForInfinitePower (usefullSecondTime);
			GameDate.SetUsefulKeepTimeForInfinitePower (usefullSecondTime);
		}
		else if (toBuyPowerState == BuyPowerStateEnum.powerUpLimitAdd)
		{
			BuriedPoint.CollectGemItemPoint (7);


			int addedTotalPower = GameDate.GetTotalPower() + toAddPowerNum;
			
			// Example: total 8 plus 3 with MaxLimitPower 10 gives 10; current 4+3 = 7 is then
			// lifted to 10 so it is never below the new cap.
			addedTotalPower = addedTotalPower > GameDate.MaxLimitPower ? GameDate.MaxLimitPower : addedTotalPower;
			
			GameDate.SetTotalPower(addedTotalPower);
			

			currPower = currPower > addedTotalPower ? currPower : addedTotalPower;
			
			GameDate.SetCurrPower (currPower);
		}

		// At full power the recovery countdown is reset to a whole interval, as addPowerBtn also
		// does when it reaches the maximum.
		if (currPower >= GameDate.MaxPower)
		{
			GameDate.SetTimeForRecoverPower(GameDate.eachPowerRecoverTime);
			GameDate.SetStoreWholeTimeForLastRecoverPowerInBigLv();
		}


		CheckIsAddPowerBtnsEnable ();


		isSureBuyMenuObj.SetActive(false);
		

		updateTotalGemEvent ();
	}




	void BuyIapForeverPowerSuccess()
	{
		//当购买成功时
		if (iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.None
		    && (iapControl.theIapProductNoInIapControl == iapControl.IapProductNo.ForeverPower
		    || iapControl.theIapProductNoInIapControl == iapControl.IapProductNo.PowerRecover
		    || iapControl.theIapProductNoInIapControl == iapControl.IapProductNo.PowerInfinite
		    || iapControl.theIapProductNoInIapControl == iapControl.IapProductNo.PowerUpLimitAdd3))
		{
			// Clearing this flag first means one purchase grants its reward only once, even if the
			// event is raised again.
			if (iapControl.isWaittingAddIapReward)
			{
				iapControl.isWaittingAddIapReward = false;


				GreyBgForIapShowOrNot (false);


				currPower = GameDate.GetCurrPower();
				int totalPower = GameDate.GetTotalPower();

				
				// The permanent purchase is recorded and power is filled straight to MaxPower
				// rather than using the pending amount.
				if (iapControl.theIapProductNoInIapControl == iapControl.IapProductNo.ForeverPower)
				{
					//保存“已充值”标识
					GameDate.SetHasBuyIapForeverPowerSign();
					
					
					//加满当前体力
					currPower = GameDate.MaxPower;
					
					GameDate.SetCurrPower(currPower);
					
					
					GameDate.SetTimeForRecoverPower(GameDate.eachPowerRecoverTime);
					GameDate.SetStoreWholeTimeForLastRecoverPowerInBigLv();
					
					
					CheckIsAddPowerBtnsEnable ();
				}
				else if (iapControl.theIapProductNoInIapControl == iapControl.IapProductNo.PowerRecover)
				{
					// Purchase rewards here add the pending amount but deduct no gems, unlike
					// SureToBuyBtnPress.
					BuriedPoint.CollectGemItemPoint (7);
					
					currPower = GameDate.GetCurrPower() + toAddPowerNum;
					GameDate.SetCurrPower (currPower);
				}
				else if (iapControl.theIapProductNoInIapControl == iapControl.IapProductNo.PowerInfinite)
				{
					BuriedPoint.CollectGemItemPoint (7);


					currPower = GameDate.GetCurrPower() + toAddPowerNum;
					GameDate.SetCurrPower (currPower);

					
					int usefullSecondTime = usefullMinuteTime_toInfinitePower * 60;
					
					GameDate.SetStoreStartTimeForLastInfinitePowerInShop ();
					GameDate.SetLastUsefulTimeForInfinitePower (usefullSecondTime);
					GameDate.SetUsefulKeepTimeForInfinitePower (usefullSecondTime);
				}
				else if (iapControl.theIapProductNoInIapControl == iapControl.IapProductNo.PowerUpLimitAdd3)
				{
					BuriedPoint.CollectGemItemPoint (7);



					// Same cap-raise steps as the gem path: the current value is added first, then
					// the new cap is clamped and current power is lifted to at least that cap.
					currPower = GameDate.GetCurrPower() + toAddPowerNum;
					GameDate.SetCurrPower (currPower);


					int addedTotalPower = GameDate.GetTotalPower() + toAddPowerNum;
					
					addedTotalPower = addedTotalPower > GameDate.MaxLimitPower ? GameDate.MaxLimitPower : addedTotalPower;
					
					GameDate.SetTotalPower(addedTotalPower);
					
					
					currPower = currPower > addedTotalPower ? currPower : addedTotalPower;
					
					GameDate.SetCurrPower (currPower);
				}

				if (currPower >= GameDate.MaxPower)
				{
					GameDate.SetTimeForRecoverPower(GameDate.eachPowerRecoverTime);
					GameDate.SetStoreWholeTimeForLastRecoverPowerInBigLv();
				}


				
				CheckIsAddPowerBtnsEnable ();
				
				
				isSureBuyMenuObj.SetActive(false);


				updateTotalGemEvent ();
			}
		}
	}

	
	void UpdateTotalGemLabelInBigSelectScene()
	{
		updateTotalGemEvent ();
	}
	
	void BuyIapForeverPowerFail()
	{
		//当购买失败时
		if (iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.None
		    && (iapControl.theIapProductNoInIapControl == iapControl.IapProductNo.ForeverPower
		    || iapControl.theIapProductNoInIapControl == iapControl.IapProductNo.PowerRecover
		    || iapControl.theIapProductNoInIapControl == iapControl.IapProductNo.PowerInfinite
		    || iapControl.theIapProductNoInIapControl == iapControl.IapProductNo.PowerUpLimitAdd3))
		{
			GreyBgForIapShowOrNot(false);


			// Only a failed ForeverPower purchase clears the pending state; for the three shop
			// options the stored amount and price are kept.
			if (iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.PowerRecover
			    && iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.PowerInfinite
			    && iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.PowerUpLimitAdd3)
			{
				toAddPowerNum = 0;
				needGemNumToBuyPower = 0;
				usefullMinuteTime_toInfinitePower = 0;

				toBuyPowerState = BuyPowerStateEnum.None;
			}
		}
	}
	




	void GreyBgForIapShowOrNot(bool isShow)
	{
		// The overlay reference may be null; every show or hide is skipped in that case.
		if (greyBgObj_whenAskIap != null)
		{
			greyBgObj_whenAskIap.SetActive(isShow);
		}
	}






	
	void CancelBuyBtnPress()
	{
		isSureBuyMenuObj.SetActive(false);


		closeChildMenuPlaySoundEvent ();
	}
	




	void OkBtnPressInLessMenu()
	{
		lessMoneyTipMenuObj.SetActive(false);

		addPowerMenuObj.SetActive(false);

		// Resets the level display state before handing over to the shop through the event.
		GameDate.SetCurrBigLvShowState (GameDate.BigLvShowState.Normal);

		closAddPowerMenuBtnToShopEvent ();
	}
	
	void CancelBtnPressInLessMenu()
	{
		lessMoneyTipMenuObj.SetActive(false);



		closeChildMenuPlaySoundEvent ();
	}
}
