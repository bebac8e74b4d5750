/*
 * Shows a purchase popup for one in-game tool or step pack and carries out the purchase.
 * DisplayBuyPop picks the layout from BuyType, shows the gem price from ItemShopBaseData, stores a
 * callback and hides the hero. BuyButtonPress then does one of two things. For tools it deducts
 * gems through BuyForIos. For step packs it starts a store purchase on the iapControl object and
 * waits for that object's success event. Both success paths end in BuySuccess, which runs the
 * stored callback and then Close, which re-enables the hero and hides the popup. buyType and
 * BuySuccessCallback are shared between the display step and the buy step, so DisplayBuyPop or
 * Buy5Steps must set buyType before a purchase.
 */
using UnityEngine;
using T.Cheat.Type;

public class BuyPopByTools : MonoBehaviour
{
	
	public GameObject title;
	public GameObject icoAdd5Steps;
	public GameObject icoTools;
	public GameObject icoTools_x;
	public GameObject icoTools_1;
	
	public GameObject RMB;//显示人民币
	public GameObject GEM;//显示宝石
	/// <summary>
	/// Digit sprites that CommonMethods.DspNumTk2d fills in to show the gem price passed to
	/// DisplayGem.
	/// </summary>
	public tk2dSprite[] NumArr_GEM;
	public GameObject phoneNum;
	public GameObject buyButton;// 载入界面的时候，变灰购买按钮
	
	
	
	
	
	
	/// <summary>
	/// Object tagged "iApControl". Start looks it up, and BuyButtonPress looks it up again if it is
	/// still null, so a purchase made before Start has run can still reach the store.
	/// </summary>
	private GameObject iapObj;
	
	/// <summary>
	/// Set by DisplayBuyPop and called with this popup's GameObject on success. Close does not
	/// clear it, so a later Buy5Steps, which sets no callback, runs the last one stored.
	/// </summary>
	private System.Action<GameObject> BuySuccessCallback;
	
	/// <summary>
	/// Add5Steps, Add5Steps2 and Add10Steps differ only in the sprite DisplayBuyPop shows.
	/// BuyButtonPress sends all three through BuyAdd5Steps, which requests the AddStepsForFive
	/// product.
	/// </summary>
	public enum BuyType {
		Bomb,//炸弹
		 Radar ,//雷达
		 AddOneStep ,//加1步 
		 Exchange   ,//交换
		 Fire  ,//火炬
		 Add5Steps , //5步
		 Add5Steps2 , //5步   恢复步数用的
		 Add10Steps
	}
	private BuyType buyType;
	
	private GameObject buySpecialBagMenuObj;
	
	private static BuyPopByTools inst = null;
	/// <summary>
	/// The singleton reference is set when the component is constructed, so Instance is null until
	/// one exists and afterwards points at the most recently constructed one.
	/// </summary>
	private BuyPopByTools(){
		inst = this;
	}
	public static BuyPopByTools Instance{
		get{
			return inst;
		}
	}
	void Start () {
		
		//使用Ios版本的时候，没用companyVersion
		iapObj = GameObject.FindGameObjectWithTag("iApControl");
		
		// Keeps the popup and both price displays hidden until DisplayBuyPop turns them on.
		this.gameObject.SetActive(false);
		RMB.SetActive(false);
		GEM.SetActive(false);
	}
	
	private void DisplayGem(int num){
		// Only GEM is turned on here. RMB stays as Start left it.
		GEM.SetActive(true);
		CommonMethods.DspNumTk2d(num, NumArr_GEM, true, false);
	}
	
	
	//供场景以及菜单人物调用
	public GameObject GetBuyConfirmBtn(){
		return buyButton;
	}
	
	//教学引导调用
	public void Buy5Steps(BuyType type)
	{
		// Buys straight away without showing the popup or storing a new callback.
		buyType = type;
		BuyButtonPress();
	}
	
	//供支线任务，直接调用
	public void DisplayBuyPop(System.Action<GameObject> callback, BuyType type)
	{
		//判断，是否将电话购买道具的描述展示出来。
		if(GameDate.IsAllowShowClientTelphoneSpt() ){
			phoneNum.SetActive(true);
		}else{
			phoneNum.SetActive(false);
		}
		
		buyType = type;
		// Each Set method switches the title, icon and price for its type. Any other value leaves
		// the layout from the previous call.
		switch(buyType){
		case BuyType.Bomb:
			SetBomb();
			break;
		case BuyType.Radar:
			SetRadar();
			break;
		case BuyType.AddOneStep:
			SetAddOneStep();
			break;
		case BuyType.Exchange:
			SetExchange();
			break;
		case BuyType.Fire:
			SetFire();
			break;
		case BuyType.Add5Steps:
			SetAdd5Steps();
			break;
		case BuyType.Add5Steps2:
			SetAdd5Steps2();
			break;
		case BuyType.Add10Steps:
			SetAdd10Steps();
			break;
		}
		BuySuccessCallback = callback;
		// Activated last, after the layout and callback are ready, and the hero is hidden while
		// the popup is up.
		this.gameObject.SetActive(true);
		//隐藏_主角
		HeroManage.Instance.DisableHero();
	}
	
	//-------------------------------------
	
	private void SetBomb(){
		icoAdd5Steps.SetActive(false);
		
		title.SetActive(true);
		//字“炸弹”
		title.GetComponent<tk2dSprite>().spriteId = title.GetComponent<tk2dSprite>().GetSpriteIdByName("word_bt66");
		icoTools.SetActive(true);
		//图片“炸弹”
		icoTools.GetComponent<tk2dSprite>().spriteId = icoTools.GetComponent<tk2dSprite>().GetSpriteIdByName("UI_Prop_402");
		icoTools_x.SetActive(true);
		icoTools_1.SetActive(true);
		ItemShopProp skillInfo = ItemShopBaseData.Instance.getItemShopPropById(402);
		// Bomb uses prop id 402 both for the price shown here and for the amount BuyBomb charges.
		DisplayGem(skillInfo.price);
	}
	private void SetRadar(){
		icoAdd5Steps.SetActive(false);
		
		title.SetActive(true);
		//字“雷达”
		title.GetComponent<tk2dSprite>().spriteId = title.GetComponent<tk2dSprite>().GetSpriteIdByName("word_bt67");
		icoTools.SetActive(true);
		//图片“雷达”
		icoTools.GetComponent<tk2dSprite>().spriteId = icoTools.GetComponent<tk2dSprite>().GetSpriteIdByName("UI_Prop_401");
		icoTools_x.SetActive(true);
		icoTools_1.SetActive(true);
		DisplayGem(0);
	}
	private void SetAddOneStep(){
		icoAdd5Steps.SetActive(false);
		
		title.SetActive(true);
		//字“增加一步”
		title.GetComponent<tk2dSprite>().spriteId = title.GetComponent<tk2dSprite>().GetSpriteIdByName("word_bt68");
		icoTools.SetActive(true);
		//图片“增加一步”
		icoTools.GetComponent<tk2dSprite>().spriteId = icoTools.GetComponent<tk2dSprite>().GetSpriteIdByName("UI_Prop_403");
		icoTools_x.SetActive(true);
		icoTools_1.SetActive(true);
		ItemShopProp skillInfo = ItemShopBaseData.Instance.getItemShopPropById(403);
		DisplayGem(skillInfo.price);
	}
	private void SetFire(){
		icoAdd5Steps.SetActive(false);
		
		title.SetActive(true);
		//字“火炬”
		title.GetComponent<tk2dSprite>().spriteId = title.GetComponent<tk2dSprite>().GetSpriteIdByName("word_bt70");
		icoTools.SetActive(true);
		//图片“火炬”
		icoTools.GetComponent<tk2dSprite>().spriteId = icoTools.GetComponent<tk2dSprite>().GetSpriteIdByName("UI_Prop_405");
		icoTools_x.SetActive(true);
		icoTools_1.SetActive(true);
		ItemShopProp propInfo = ItemShopBaseData.Instance.getItemShopPropById(405);
		DisplayGem(propInfo.price);
	}
	private void SetExchange(){
		icoAdd5Steps.SetActive(false);
		
		title.SetActive(true);
		//字“交换”
		title.GetComponent<tk2dSprite>().spriteId = title.GetComponent<tk2dSprite>().GetSpriteIdByName("word_bt69");
		icoTools.SetActive(true);
		//图片“交换”
		icoTools.GetComponent<tk2dSprite>().spriteId = icoTools.GetComponent<tk2dSprite>().GetSpriteIdByName("UI_Prop_404");
		icoTools_x.SetActive(true);
		icoTools_1.SetActive(true);
		ItemShopProp skillInfo = ItemShopBaseData.Instance.getItemShopPropById(404);
		DisplayGem(skillInfo.price);
	}
	private void SetAdd5Steps(){
		// Step-pack layout: the title and the tool icons are hidden, and the single icoAdd5Steps
		// sprite is shown in their place.
		title.SetActive(false);
		icoTools.SetActive(false);
		icoTools_x.SetActive(false);
		icoTools_1.SetActive(false);
		
		icoAdd5Steps.SetActive(true);
		icoAdd5Steps.GetComponent<tk2dSprite>().SetSprite("word_an15");
		ItemShopProp skillInfo = ItemShopBaseData.Instance.getItemShopPropById(403);
		// The price shown for this pack is taken from prop 403.
		DisplayGem(skillInfo.price);
	}
	private void SetAdd5Steps2(){
		// No price is drawn here, so GEM keeps whatever visibility and digits Start or an earlier
		// DisplayBuyPop left it with.
		title.SetActive(false);
		icoTools.SetActive(false);
		icoTools_x.SetActive(false);
		icoTools_1.SetActive(false);
		
		icoAdd5Steps.SetActive(true);
		icoAdd5Steps.GetComponent<tk2dSprite>().SetSprite("word_an69");
	}
	private void SetAdd10Steps(){
		title.SetActive(false);
		icoTools.SetActive(false);
		icoTools_x.SetActive(false);
		icoTools_1.SetActive(false);
		
		icoAdd5Steps.SetActive(true);
		icoAdd5Steps.GetComponent<tk2dSprite>().SetSprite("word_an68");
	}
	//----------------------
	
	public bool IsRightNoIap(iapControl.IapProductNo type)
	{
		// Returns true only for the six product numbers this popup handles, so BuyIAPSuccess
		// ignores store successes meant for other menus.
		if(type == iapControl.IapProductNo.BuyBombInGame ){return true;}
		if(type == iapControl.IapProductNo.BuyLeiDaInGame ){return true;}
		if(type == iapControl.IapProductNo.AddStepsForOneInGame ){return true;}
		if(type == iapControl.IapProductNo.HeroPosTransPropInGame ){return true;}
		if(type == iapControl.IapProductNo.AddStepsForFive ){return true;}
		if(type == iapControl.IapProductNo.BuyTorchInGame ){return true;}
		return false;
	}
	
	//------------------------------------
	//以下IOS版本
	//for company version,we don't need to write in the callback function
	//only Itunes Store call it,if the customer buy it 	
	public void BuyIAPSuccess()
	{
		// The product number and the waiting flag are read from iapControl's statics. The flag is
		// cleared and the handler detached before BuySuccess, so a second firing of the event
		// finds the flag false and grants nothing more.
		if(IsRightNoIap(iapControl.theIapProductNoInIapControl) && iapControl.isWaittingAddIapReward){
			iapControl.isWaittingAddIapReward = false;
			iapObj.GetComponent<iapControl>().iapSuccessEvent-=BuyIAPSuccess;
			BuySuccess();
		}
	}
	
	void BuySuccess()
	{
		//成功后，调用
		if(BuySuccessCallback != null){
			BuySuccessCallback(this.gameObject);
		}
		Close();
	}
	
	
	//provide by Itunes,if the customer fail to buy a iap
	void BuyIAPFail()
	{
		// Only the fail handler is detached here. The success handler stays attached and the popup
		// stays open.
		iapObj.GetComponent<iapControl>().iapFailEvent-=BuyIAPFail;
	}
	
	void SetIAPEvent()
	{	//这两个事件会被iap激活，使用公司版本的时候不能加入这个事件
		// The handlers are added again on every BuyAdd5Steps call, and a C# event invokes a
		// handler once for each time it was added. The waiting-flag check in BuyIAPSuccess keeps
		// repeated invocations from granting twice.
		iapObj.GetComponent<iapControl>().iapSuccessEvent+=BuyIAPSuccess;
		iapObj.GetComponent<iapControl>().iapFailEvent+=BuyIAPFail;
	}
	
	//非公司版本，iPhone设备购买
	//for the customer version,when the customer try to buy a iap items on a iphone device 
	//the gameSetting animation
	void BuyForIos(int gemNum)
	{
		// Example: with 120 gems and a price of 50, the total becomes 70 and the purchase
		// succeeds. With 30 gems nothing is deducted and the gift-bag menu opens over this popup,
		// which stays open.
		if(GameDate.GetTotalGemNum()>= gemNum){//宝石足够购买一个道具
			GameDate.SetTotalGemNum(GameDate.GetTotalGemNum()-gemNum);
			BuySuccess();
		}else{
			DisplayBigGiftBag();
		}
	}

	private void DisplayBigGiftBag(){
		// The prefab is loaded and instantiated only once, then reused. It is placed at z -10
		// under this popup.
		if(buySpecialBagMenuObj == null){
			buySpecialBagMenuObj = (GameObject)Instantiate(Resources.Load("buySpecialBagMenuPfb"));
			buySpecialBagMenuObj.transform.parent = this.transform;
			buySpecialBagMenuObj.transform.localPosition = new Vector3(0, 0, -10);
		}
		buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().InitSpecialBag(2, tk2dCamera.Instance.ScreenCamera ,this.gameObject);
		// These subscriptions are added on every call, so each reopening adds another copy of each
		// handler.
		buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().closeMenuPlaySoundEvent += PlaySoundOfCloseMenu;
		buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().playWindowSoundEvent +=PlaySoundOfPopupWindowMenu;
		buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().updateTotalGemEvent += UpdateTotalGemLabel;
		
		buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().closeBuySpecialBagMenuBtnPressEvent += CloseBuySpecialBagMenu;
	}
	
	private void CloseBuySpecialBagMenu(){
	}
	
	void PlaySoundOfCloseMenu(){
	}
	
	void PlaySoundOfPopupWindowMenu(){
	}
	
	void UpdateTotalGemLabel(){
		// Called after the gift-bag menu changes the gem total.
		ToolsManage.Instance.UpdateToolsNum();
	}
	//公司版本	
	void BuyBomb()
	{
		// Price lookup by prop id (bomb 402, radar 401, one step 403, exchange 404, fire 405),
		// then paid in gems.
		ItemShopProp skillInfo = ItemShopBaseData.Instance.getItemShopPropById(402);
		BuyForIos(skillInfo.price);
	}
	void BuyRadar()
	{
		ItemShopProp skillInfo = ItemShopBaseData.Instance.getItemShopPropById(401);
		BuyForIos(skillInfo.price);
	}

	void BuyAddOneStep()
	{
		ItemShopProp skillInfo = ItemShopBaseData.Instance.getItemShopPropById(403);
		BuyForIos(skillInfo.price);
	}
	void BuyExchange()
	{
		ItemShopProp skillInfo = ItemShopBaseData.Instance.getItemShopPropById(404);
		BuyForIos(skillInfo.price);
	}
	void BuyFire()
	{
		ItemShopProp propInfo = ItemShopBaseData.Instance.getItemShopPropById(405);
		BuyForIos(propInfo.price);
	}
	void BuyAdd5Steps()
	{
		// Events are attached before the request so the store's answer reaches this popup. The
		// teaching step is finished right after the request, without waiting for the result.
		SetIAPEvent();
		iapObj.GetComponent<iapControl>().BuyIap(iapControl.IapProductNo.AddStepsForFive);
		TeachManage.Instance.FinishPlayingTeach();
	}
	
	
	
	void BuyButtonPress()
	{
		// During a teaching step whose keyword contains "toolBuy", the purchase succeeds at once.
		// No gems are deducted and the store is never contacted.
		if(TeachManage.Instance.CurrTeach!=null && TeachManage.Instance.CurrTeach.keyword.Contains("toolBuy")){
			BuySuccess();
			return;
		}
		
		if(iapObj == null ){
			iapObj = GameObject.FindGameObjectWithTag("iApControl");
		}
		
		switch(buyType){
		case BuyType.Bomb:
			BuyBomb();
			break;
		case BuyType.Radar:
			BuyRadar();
			break;
		case BuyType.AddOneStep:
			BuyAddOneStep();
			break;
		case BuyType.Exchange:
			BuyExchange();
			break;
		case BuyType.Fire:
			BuyFire();
			break;
		case BuyType.Add5Steps:
			BuyAdd5Steps();
			break;
		case BuyType.Add5Steps2:
			BuyAdd5Steps();
			break;
		case BuyType.Add10Steps:
			BuyAdd5Steps();
			break;
		}
	}
	
	/// <summary>
	/// Closes without running the callback.
	/// </summary>
	void CancelButtonPress(){
		Close();
	}
	
	void Close()
	{
		// Undoes DisplayBuyPop's hiding of the hero.
		HeroManage.Instance.EnableHero();
		this.gameObject.SetActive(false);
	}
}
