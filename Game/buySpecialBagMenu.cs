/*
 * Shows a purchase dialog for one of two special bag products, chosen by an index each time it
 * opens. Only the Android layout is turned on, and it is filled from iapControl's reward arrays.
 * The first InitSpecialBag subscribes to iapControl's purchase events, and OnDestroy removes them.
 * A static flag records whether the dialog is showing, and an optional calling menu is hidden
 * while it is open. A matching success grants the reward, opens a success child menu, refreshes
 * totals and checks an achievement. Closing the child menu only plays a sound and leaves this
 * dialog open.
 */
using UnityEngine;

public class buySpecialBagMenu : MonoBehaviour {
	public GameObject spBag1Parent_android;
	public GameObject specialBag1Spt_ios;
	public GameObject spBag2Parent_android;
	public GameObject specialBag2Spt_ios;
	
	public GameObject greyBgObj;
	public GameObject clientTelLabelObj;
	
	public GameObject sureBuyBtnObj;
	public GameObject closeSpBag1BtnObj_android;
	public GameObject closeSpBag1BtnObj_ios;
	public GameObject closeSpBag2BtnObj_android;
	public GameObject closeSpBag2BtnObj_ios;
	
	public GameObject priceIco_sp1_android;
	public GameObject info_sp1_android;
	public GameObject[] propIcoArr_sp1_android;
	public GameObject[] propNumArr_sp1_android;
	
	public GameObject priceIco_sp2_android;
	public GameObject info_sp2_android;
	public GameObject[] propIcoArr_sp2_android;
	public GameObject[] propNumArr_sp2_android;
	
	
	public GameObject priceIco_sp1_ios;
	public GameObject info_sp1_ios;
	public GameObject[] propIcoArr_sp1_ios;
	public GameObject[] propNumArr_sp1_ios;
	
	public GameObject priceIco_sp2_ios;
	public GameObject info_sp2_ios;
	public GameObject[] propIcoArr_sp2_ios;
	public GameObject[] propNumArr_sp2_ios;
	
	
	/// <summary>
	/// 1 selects the chaoZhi bag, and any other value, including 0, selects haoHua.
	/// </summary>
	private int specialBagIndex = 0;
	
	private GameObject iapControlObj;
	private GameObject iapBuySuccessMenuObj;
	/// <summary>
	/// The menu that opened this dialog, which may be null. It is hidden on open in the GameReady
	/// scene and reactivated on close.
	/// </summary>
	private GameObject showRandomYfMenuObj;
	
	/// <summary>
	/// Static, so all instances share it. It is set in InitSpecialBag and cleared in CloseSelf.
	/// </summary>
	public static bool isShowingBuySpecialBagMenu = false;
	
	public event closeBuySpecialBagMenuBtnPressHandleEvent closeBuySpecialBagMenuBtnPressEvent;
	public event closeMenuPlaySoundHandleEvent closeMenuPlaySoundEvent;
	public event playWindowSoundHandleEvent playWindowSoundEvent;
	public event updateTotalGemHandleEvent updateTotalGemEvent;
	
	private Transform myTrans;
	
	private bool hasInitSign = false;
	
	
	private iapControl.IapProductNo theIapProductNo;
	

	/// <summary>
	/// Unlike the one-time block, InitSpecialBagPart runs on every call, so reopening with a
	/// different index redoes the layout.
	/// </summary>
	public void InitSpecialBag(int theSpecialBagIndex, Camera btnViewCamera, GameObject currMenuObj = null){
		isShowingBuySpecialBagMenu = true;
		this.transform.name = "buySpecialBagMenuPfb";
		
		showRandomYfMenuObj = currMenuObj;
		
		this.gameObject.SetActive(true);
		
		specialBagIndex = theSpecialBagIndex;
		// Example: index 1 gives SpecialBag_chaoZhi, and index 2 gives SpecialBag_haoHua.
		theIapProductNo = (specialBagIndex == 1) ? iapControl.IapProductNo.SpecialBag_chaoZhi : iapControl.IapProductNo.SpecialBag_haoHua;
		
		InitSpecialBagPart();
		
		if(!hasInitSign){
			myTrans = transform;
			
			iapBuySuccessMenuObj = null;
			
			CheckIsShowClientTelLabel();
			
			InitIapControlPart();
			
			hasInitSign = true;
		}
		
		// The opener is hidden only in the GameReady scene, but CloseBtnPress reactivates it in
		// any scene whenever it is non-null.
		if(GameDate.GetCurrentSceneIndex() == GameDate.SceneName.GameReady && showRandomYfMenuObj != null){
			showRandomYfMenuObj.SetActive(false);
		}
		
		myTrans = transform;
		greyBgObj.GetComponent<tk2dButton>().viewCamera = btnViewCamera;
		sureBuyBtnObj.GetComponent<tk2dButton>().viewCamera = btnViewCamera;
		closeSpBag1BtnObj_android.GetComponent<tk2dButton>().viewCamera = btnViewCamera;
		closeSpBag1BtnObj_ios.GetComponent<tk2dButton>().viewCamera = btnViewCamera;
		
		closeSpBag2BtnObj_android.GetComponent<tk2dButton>().viewCamera = btnViewCamera;
		closeSpBag2BtnObj_ios.GetComponent<tk2dButton>().viewCamera = btnViewCamera;
	}
	
	/// <summary>
	/// Both iOS sprites are turned off in each branch. Only the Android parent for the chosen bag
	/// is turned on.
	/// </summary>
	private void InitSpecialBagPart(){
		if(specialBagIndex == 1){
			spBag2Parent_android.SetActive(false);
			specialBag2Spt_ios.SetActive(false);
			spBag1Parent_android.SetActive(true);
			specialBag1Spt_ios.SetActive(false);
			
			InitChaoZhiBagPartForAndroid();
		}
		else{
			spBag1Parent_android.SetActive(false);
			specialBag1Spt_ios.SetActive(false);
			spBag2Parent_android.SetActive(true);
			specialBag2Spt_ios.SetActive(false);
			
			InitHaoHuaBagPartForAndroid();
		}
	}
	
	/// <summary>
	/// The sprite names are fixed literals. The loop count comes from propIcoArr_sp1_android, and
	/// propNumArr_sp1_android and both iapSpBag1 arrays are read at the same index, so they need at
	/// least as many entries.
	/// </summary>
	private void InitChaoZhiBagPartForAndroid(){
		string priceIcoSptName = "ui_lb_di04";
		string infoSptName = "ui_tylb11_android";
		
		priceIco_sp1_android.GetComponent<tk2dSprite>().spriteId = priceIco_sp1_android.GetComponent<tk2dSprite>().GetSpriteIdByName(priceIcoSptName);
		info_sp1_android.GetComponent<tk2dSprite>().spriteId = info_sp1_android.GetComponent<tk2dSprite>().GetSpriteIdByName(infoSptName);
		
		for (int i = 0; i < propIcoArr_sp1_android.Length; i++) {
			string propSptName = iapControl.iapSpBag1RewardIcosNameArr[i];
			int propNum = iapControl.iapSpBag1RewardsNumsArr[i];
			
			propIcoArr_sp1_android[i].GetComponent<tk2dSprite>().spriteId = propIcoArr_sp1_android[i].GetComponent<tk2dSprite>().GetSpriteIdByName(propSptName);
			propNumArr_sp1_android[i].GetComponent<numsDsp>().SetNumsArrFromHighToLow(propNum);
		}
	}
	
	private void InitHaoHuaBagPartForAndroid(){
		string priceIcoSptName = "ui_lb_di03";
		string infoSptName = "ui_tylb09";
		
		priceIco_sp2_android.GetComponent<tk2dSprite>().spriteId = priceIco_sp2_android.GetComponent<tk2dSprite>().GetSpriteIdByName(priceIcoSptName);
		info_sp2_android.GetComponent<tk2dSprite>().spriteId = info_sp2_android.GetComponent<tk2dSprite>().GetSpriteIdByName(infoSptName);
		
		for (int i = 0; i < propIcoArr_sp2_android.Length; i++) {
			string propSptName = iapControl.iapSpBag2RewardIcosNameArr[i];
			int propNum = iapControl.iapSpBag2RewardsNumsArr[i];
			
			propIcoArr_sp2_android[i].GetComponent<tk2dSprite>().spriteId = propIcoArr_sp2_android[i].GetComponent<tk2dSprite>().GetSpriteIdByName(propSptName);
			propNumArr_sp2_android[i].GetComponent<numsDsp>().SetNumsArrFromHighToLow(propNum);
		}
	}
	
	/// <summary>
	/// Mirrors the Android setup but reads the _ios reward arrays and a different info sprite name.
	/// </summary>
	private void InitChaoZhiBagPartForIos(){
		string priceIcoSptName = "ui_lb_di04";
		string infoSptName = "ui_tylb11";
		
		priceIco_sp1_ios.GetComponent<tk2dSprite>().spriteId = priceIco_sp1_android.GetComponent<tk2dSprite>().GetSpriteIdByName(priceIcoSptName);
		info_sp1_ios.GetComponent<tk2dSprite>().spriteId = info_sp1_ios.GetComponent<tk2dSprite>().GetSpriteIdByName(infoSptName);
		
		for (int i = 0; i < propIcoArr_sp1_ios.Length; i++) {
			string propSptName = iapControl.iapSpBag1RewardIcosNameArr_ios[i];
			int propNum = iapControl.iapSpBag1RewardsNumsArr_ios[i];
			
			propIcoArr_sp1_ios[i].GetComponent<tk2dSprite>().spriteId = propIcoArr_sp1_ios[i].GetComponent<tk2dSprite>().GetSpriteIdByName(propSptName);
			propNumArr_sp1_ios[i].GetComponent<numsDsp>().SetNumsArrFromHighToLow(propNum);
		}
	}
	
	private void InitHaoHuaBagPartForIos(){
		string priceIcoSptName = "ui_lb_di03";
		string infoSptName = "ui_tylb09";
		
		priceIco_sp2_ios.GetComponent<tk2dSprite>().spriteId = priceIco_sp2_ios.GetComponent<tk2dSprite>().GetSpriteIdByName(priceIcoSptName);
		info_sp2_ios.GetComponent<tk2dSprite>().spriteId = info_sp2_ios.GetComponent<tk2dSprite>().GetSpriteIdByName(infoSptName);
		
		for (int i = 0; i < propIcoArr_sp2_ios.Length; i++) {
			string propSptName = iapControl.iapSpBag2RewardIcosNameArr_ios[i];
			int propNum = iapControl.iapSpBag2RewardsNumsArr_ios[i];
			
			propIcoArr_sp2_ios[i].GetComponent<tk2dSprite>().spriteId = propIcoArr_sp2_ios[i].GetComponent<tk2dSprite>().GetSpriteIdByName(propSptName);
			propNumArr_sp2_ios[i].GetComponent<numsDsp>().SetNumsArrFromHighToLow(propNum);
		}
	}
	
	
	private void CheckIsShowClientTelLabel(){
		clientTelLabelObj.SetActive(true);
	}
	
	/// <summary>
	/// Runs once, from the first InitSpecialBag. Without an "iapControl" object, no purchase
	/// results reach this menu.
	/// </summary>
	private void InitIapControlPart(){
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
	/// Clears the static showing flag, as CloseSelf also does.
	/// </summary>
	private void Destroy(){
		isShowingBuySpecialBagMenu = false;
	}
	
	private void SureToBuyBtnPress(){
		iapControlObj.GetComponent<iapControl>().BuyIap(theIapProductNo);
	}
	
	/// <summary>
	/// Restores the opener before raising the close event. The dialog is deactivated 0.1 s later
	/// through CloseSelf, which is invoked by name.
	/// </summary>
	public void CloseBtnPress(){
		if(showRandomYfMenuObj != null){
			showRandomYfMenuObj.SetActive(true);
		}
		
		closeBuySpecialBagMenuBtnPressEvent();
		Invoke("CloseSelf", 0.1f);
	}
	
	/// <summary>
	/// Forwards the success child menu's cancel to this menu's sound listeners without closing this
	/// dialog.
	/// </summary>
	private void PlaySoundOfCloseChildMenu(){
		closeMenuPlaySoundEvent();
	}
	
	/// <summary>
	/// The showing flag stays true through the 0.1 s delay after CloseBtnPress and is cleared only
	/// here.
	/// </summary>
	public void CloseSelf(){
		isShowingBuySpecialBagMenu = false;
		
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Skips a menu that was never initialised or is hidden. It also skips when the product is not
	/// a special bag or when no reward is pending on iapControl.
	/// </summary>
	private void BuyIapSuccess(){
		if(myTrans == null){
			return;
		}
		
		if(!this.transform.gameObject.activeSelf){
			return;
		}
		
		// Accepts either special-bag product instead of comparing against theIapProductNo.
		if(!IsBuyIapNoInShop()){
			return;
		}
		
		if(!iapControl.isWaittingAddIapReward){
			return;
		}
		
		ShowBuyIapSuccessMenu();
	}
	
	private void BuyIapFail(){
		if(myTrans == null){
			return;
		}
		
		if(!this.transform.gameObject.activeSelf){
			return;
		}
		
		if(!IsBuyIapNoInShop()){
			return;
		}
		
	}
	
	private bool IsBuyIapNoInShop(){
		if(iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.SpecialBag_chaoZhi &&
		   iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.SpecialBag_haoHua){
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// The reward is granted before the child menu is shown. The child receives the opener and this
	/// dialog's object.
	/// </summary>
	private void ShowBuyIapSuccessMenu(){
		playWindowSoundEvent();
		
		iapControl.AddRewardForOneIap(theIapProductNo);
		
		if(iapBuySuccessMenuObj == null){
			iapBuySuccessMenuObj = Instantiate(Resources.Load("iapBuySuccessMenuPfb_byj")) as GameObject;
			iapBuySuccessMenuObj.transform.parent = myTrans;
			iapBuySuccessMenuObj.transform.localPosition = new Vector3(0, 0, -1);
			
			// The camera is copied only when the child is created, so later InitSpecialBag calls
			// with another camera do not reach it.
			iapBuySuccessMenuObj.GetComponent<iapBuySuccessMenu>().theBtnViewCamera = greyBgObj.GetComponent<tk2dButton>().viewCamera;
			iapBuySuccessMenuObj.GetComponent<iapBuySuccessMenu>().playCancelSoundEvent += PlaySoundOfCloseChildMenu;
		}
		
		iapBuySuccessMenuObj.SetActive(true);
		iapBuySuccessMenuObj.GetComponent<iapBuySuccessMenu>().InitIapSuccessMenu(theIapProductNo, showRandomYfMenuObj, transform.gameObject);
		
		updateTotalGemEvent();
		
		// Both singletons are optional, and each call is skipped when its instance is missing.
		if(achiCheckObj.Instance != null){
			achiCheckObj.Instance.CheckAndShowCompleteAchiMenu(GameDate.AchievementIdName.BuyLeiDa100);
		}
		
		if(mainMenu.Instance != null){
			mainMenu.Instance.UpdateTotalNutrientInBigLvScene();
		}
	}
	
	void OnDestroy(){
		if(iapControlObj != null){
			iapControlObj.GetComponent<iapControl>().iapSuccessEvent -= BuyIapSuccess;
			iapControlObj.GetComponent<iapControl>().iapFailEvent -= BuyIapFail;
		}
	}
	
	
	public delegate void closeBuySpecialBagMenuBtnPressHandleEvent();
	
	public delegate void playWindowSoundHandleEvent();
	
	public delegate void closeMenuPlaySoundHandleEvent();
	
	public delegate void updateTotalGemHandleEvent();
}
