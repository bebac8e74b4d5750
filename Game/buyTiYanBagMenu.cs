/*
 * Sells one trial bag either through an in-app purchase or for gems, depending on the CorType
 * passed to InitTiYanBag. LIHUAN uses the real-money path through iapControl. Any other type
 * deducts iapControl.tiYanBagGemPrice from the gemStone count in BagControls. Too few gems opens a
 * tip panel: its cancel hides the panel, and its OK closes the dialog and raises a to-shop event.
 * Either path ends in ShowGetTiYanBagRewardsMenu, which fills a reward child menu, grants the
 * reward and refreshes the gem total. Closing that child menu closes this dialog as well.
 */
using UnityEngine;

public class buyTiYanBagMenu : MonoBehaviour {
	public GameObject tiYanBagPriceIcoObj;
	public GameObject tiYanBagInfoObj;
	
	public GameObject greyBgObj;
	public GameObject clientTelLabelObj;
	
	public GameObject sureBuyBtnObj;
	public GameObject closeSpBagBtnObj;
	
	public GameObject[] propIcoArr;
	public GameObject[] propNumArr;
	
	public GameObject lessMoneyTipMenuObj;
	public GameObject sureToShopBtnInLessMoneyTipMenu;
	public GameObject closeBtnInLessMoneyTipMenu;
	
	private CorSpecification.CorType tiYanBagCorType;
	
	/// <summary>
	/// True only for CorSpecification.CorType.LIHUAN. It selects the iapControl path over the gem
	/// path.
	/// </summary>
	private bool isRmbPrice;
	
	private GameObject iapControlObj;
	/// <summary>
	/// Created on the first reward and reused. Its cancel handler is attached only at creation.
	/// </summary>
	private GameObject getRewardMenuObj;
	
	public event closeBuySpecialBagMenuBtnPressHandleEvent closeBuySpecialBagMenuBtnPressEvent;
	public event closeMenuPlaySoundHandleEvent closeMenuPlaySoundEvent;
	public event playWindowSoundHandleEvent playWindowSoundEvent;
	public event updateTotalGemHandleEvent updateTotalGemEvent;
	public event closeTiYanMenuBtnToShopHandleEvent closeTiYanMenuBtnToShopEvent;
	
	private Transform myTrans;
	
	private bool hasInitSign = false;
	
	
	private iapControl.IapProductNo theIapProductNo;
	

	void OnDestroy(){
		if(iapControlObj != null){
			iapControlObj.GetComponent<iapControl>().iapSuccessEvent -= BuyIapSuccess;
			iapControlObj.GetComponent<iapControl>().iapFailEvent -= BuyIapFail;
		}
	}
	
	/// <summary>
	/// Example: CorType.LIHUAN sets isRmbPrice to true, and any other type sets it to false.
	/// </summary>
	public void InitTiYanBag(CorSpecification.CorType theTiYanBagCorType, Camera btnViewCamera){
		this.transform.name = "buySpecialBagMenuPfb";
		
		this.gameObject.SetActive(true);
		
		tiYanBagCorType = theTiYanBagCorType;
		isRmbPrice = (tiYanBagCorType == CorSpecification.CorType.LIHUAN) ? true : false;
		
		theIapProductNo = iapControl.IapProductNo.TiYanBag_1Jiao;
		
		InitTiYanBagPart();
		
		// The subscription depends on isRmbPrice at the first call only. If that call uses a
		// gem-priced type, later calls never subscribe.
		if(!hasInitSign){
			myTrans = transform;
			
			CheckIsShowClientTelLabel();
			
			InitIapControlPart();
			
			hasInitSign = true;
		}
		
		// The low-gems tip is hidden on every open, so a reopened dialog never starts on it.
		lessMoneyTipMenuObj.SetActive(false);
		
		
		myTrans = transform;
		greyBgObj.GetComponent<tk2dButton>().viewCamera = btnViewCamera;
		sureBuyBtnObj.GetComponent<tk2dButton>().viewCamera = btnViewCamera;
		closeSpBagBtnObj.GetComponent<tk2dButton>().viewCamera = btnViewCamera;
		
		sureToShopBtnInLessMoneyTipMenu.GetComponent<tk2dButton>().viewCamera = btnViewCamera;
		closeBtnInLessMoneyTipMenu.GetComponent<tk2dButton>().viewCamera = btnViewCamera;
	}
	
	private void InitTiYanBagPart(){
		string priceIcoSptName = GameDate.GetTiYanBagPriceIcoSptNameBy(tiYanBagCorType);
		tiYanBagPriceIcoObj.SetActive(true);
		tiYanBagPriceIcoObj.GetComponent<tk2dSprite>().spriteId = tiYanBagPriceIcoObj.GetComponent<tk2dSprite>().GetSpriteIdByName(priceIcoSptName);
		
		string infoSptName = GameDate.GetTiYanBagInfoSptNameBy(tiYanBagCorType);
		tiYanBagInfoObj.SetActive(true);
		tiYanBagInfoObj.GetComponent<tk2dSprite>().spriteId = tiYanBagInfoObj.GetComponent<tk2dSprite>().GetSpriteIdByName(infoSptName);
		
		
		// The same index reads propNumArr and both iapTiYanBag arrays, so each needs at least
		// propIcoArr.Length entries.
		for (int i = 0; i < propIcoArr.Length; i++) {
			string propSptName = iapControl.iapTiYanBagRewardIcosNameArr[i];
			int propNum = iapControl.iapTiYanBagRewardsNumsArr[i];
			
			propIcoArr[i].GetComponent<tk2dSprite>().spriteId = propIcoArr[i].GetComponent<tk2dSprite>().GetSpriteIdByName(propSptName);
			propNumArr[i].GetComponent<numsDsp>().SetNumsArr(propNum);
		}
	}
	

	
	private void CheckIsShowClientTelLabel(){
		if (GameDate.IsAllowShowClientTelphoneSpt()) {
			clientTelLabelObj.SetActive(true);
		}
		else{
			clientTelLabelObj.SetActive(false);
		}
		
	}
	
	private void InitIapControlPart(){
		// The gem path needs no iapControl, so nothing is subscribed.
		if (!isRmbPrice) {
			iapControlObj = null;
			return;
		}
		
		if(GameObject.Find("iapControl")!=null){
			iapControlObj = GameObject.Find("iapControl");
			
			iapControlObj.GetComponent<iapControl>().iapSuccessEvent += BuyIapSuccess;
			iapControlObj.GetComponent<iapControl>().iapFailEvent += BuyIapFail;
		}
		else{
			iapControlObj = null;
		}
	}
	

	
	/// <summary>
	/// Gem path example: with 30 gems and a price of 20, 10 is written back. With exactly 20 gems
	/// the purchase succeeds and leaves 0. With 19 gems the tip panel opens.
	/// </summary>
	private void SureToBuyBtnPress(){
		if(isRmbPrice){
			iapControlObj.GetComponent<iapControl>().BuyIap(theIapProductNo);
		}
		else{
			int totalDollarsNumInBag = BagControls.getBagData(PropBaseDataClass.PropID.gemStone);
			
			if(totalDollarsNumInBag >= iapControl.tiYanBagGemPrice){
				totalDollarsNumInBag -= iapControl.tiYanBagGemPrice;
				BagControls.setBagData(PropBaseDataClass.PropID.gemStone, totalDollarsNumInBag);
				
				updateTotalGemEvent();
				
				// The gem purchase also goes through AddRewardForOneIap with the TiYanBag_1Jiao
				// product.
				ShowGetTiYanBagRewardsMenu();
			}
			else{
				lessMoneyTipMenuObj.SetActive(true);
			}
		}
	}
	
	public void CloseBtnPress(){
		closeBuySpecialBagMenuBtnPressEvent();
		Invoke("CloseSelf", 0.1f);
	}
	
	/// <summary>
	/// Handles the reward child menu's cancel sound and closes this dialog as well.
	/// </summary>
	private void CloseBuySuccessMenuDone(){
		closeMenuPlaySoundEvent();
		
		CloseBtnPress();
	}
	
	/// <summary>
	/// Also hides the tip panel, so it cannot stay visible on the next open.
	/// </summary>
	public void CloseSelf(){
		
		lessMoneyTipMenuObj.SetActive(false);
		
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Skips a menu that was never initialised or is hidden. It also skips when the product differs
	/// or when iapControl reports no pending reward.
	/// </summary>
	private void BuyIapSuccess(){
		if(myTrans == null){
			return;
		}
		
		if(!this.transform.gameObject.activeSelf){
			return;
		}
		
		if(iapControl.theIapProductNoInIapControl != theIapProductNo){
			return;
		}
		
		if(!iapControl.isWaittingAddIapReward){
			return;
		}
		
		ShowGetTiYanBagRewardsMenu();
	}
	
	private void BuyIapFail(){
		if(myTrans == null){
			return;
		}
		
		if(!this.transform.gameObject.activeSelf){
			return;
		}
		
		if(iapControl.theIapProductNoInIapControl != theIapProductNo){
			return;
		}
	}
	
	private void ShowGetTiYanBagRewardsMenu(){
		playWindowSoundEvent();
		
		if(getRewardMenuObj == null){
			getRewardMenuObj = Instantiate(Resources.Load("getRewardsMenuPfb")) as GameObject;
			getRewardMenuObj.transform.parent = myTrans;
			getRewardMenuObj.transform.localPosition = new Vector3(0, 0, -1);
			
			getRewardMenuObj.GetComponent<getRwardsMenu>().theBtnViewCamera = greyBgObj.GetComponent<tk2dButton>().viewCamera;
			
			getRewardMenuObj.GetComponent<getRwardsMenu>().playCancelSoundEvent += CloseBuySuccessMenuDone;
		}
		
		getRewardMenuObj.SetActive(true);
		getRewardMenuObj.GetComponent<getRwardsMenu>().InitGetRewardMenu();
		
		InitRewardsInGetRwardMenu();
		
		iapControl.AddRewardForOneIap(theIapProductNo);
		
		updateTotalGemEvent();
		
		if(achiCheckObj.Instance != null){
			achiCheckObj.Instance.CheckAndShowCompleteAchiMenu(GameDate.AchievementIdName.BuyLeiDa100);
		}
	}
	
	/// <summary>
	/// Stops at whichever is shorter, the reward list or the child's icon slots. Example: 5 rewards
	/// and 4 slots show indexes 0 to 3 and break at 4, yet ResetShowingIapIcoObjPos still receives
	/// 5.
	/// </summary>
	private void InitRewardsInGetRwardMenu(){
		int iconArrLen = getRewardMenuObj.GetComponent<getRwardsMenu>().GetIcoArrLen();
		
		for (int i = 0; i < iapControl.iapTiYanBagRewardsTypesArr.Length; i++) {
			if(i < iconArrLen){
				int rewardType = iapControl.iapTiYanBagRewardsTypesArr[i];
				int rewardId = iapControl.iapTiYanBagRewardsIdsArr[i];
				int rewardNum = iapControl.iapTiYanBagRewardsNumsArr[i];
				string iconSptName = iapControl.iapTiYanBagRewardIcosNameArr[i];
				
				getRewardMenuObj.GetComponent<getRwardsMenu>().ShowIcoAndNums(i, iconSptName, rewardNum);
			}
			else{
				break;
			}
		}
		
		getRewardMenuObj.GetComponent<getRwardsMenu>().ResetShowingIapIcoObjPos(iapControl.iapTiYanBagRewardsTypesArr.Length);
	}
	
	
	
	/// <summary>
	/// Hides only the tip panel and leaves the purchase dialog open.
	/// </summary>
	private void CancelBtnPressInLessMenu(){
		lessMoneyTipMenuObj.SetActive(false);
		
		closeMenuPlaySoundEvent();
	}
	
	/// <summary>
	/// Closes at once, without the 0.1 s delay or the close event. It resets the big-level show
	/// state to Normal before raising the to-shop event.
	/// </summary>
	private void OkBtnPressInLessMenu(){
		CloseSelf();
		
		GameDate.SetCurrBigLvShowState(GameDate.BigLvShowState.Normal);
		
		closeTiYanMenuBtnToShopEvent();
	}
	
	
	
	public delegate void closeBuySpecialBagMenuBtnPressHandleEvent();
	
	public delegate void playWindowSoundHandleEvent();

	public delegate void closeMenuPlaySoundHandleEvent();

	public delegate void updateTotalGemHandleEvent();
	
	public delegate void closeTiYanMenuBtnToShopHandleEvent();
}
