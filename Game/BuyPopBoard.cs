/*
 * Popup for unlocking one of three LevelMapType characters. SetType stores the type and fills in
 * icon, name and price, so it must run before the buy button. Qiezi and Lajiao are paid with gems
 * held in GameDate. Mogu is bought through iapControl, with the result arriving as events. On
 * success the unlock is written to GameDate and buySuccussBoard is shown; too few gems opens
 * NoGemsBoard.
 */
using UnityEngine;

public class BuyPopBoard : MonoBehaviour {
	public GameObject buySuccussBoard;
	
	public GameObject icoObj;
	public GameObject name;
	public GameObject RMB;
	public GameObject diamond;
	public GameObject xSignObj;
	public GameObject num01;
	public GameObject num02;
	public GameObject num03;
	public GameObject phoneNum;
	
	public GameObject buyBtnObj;
	public GameObject closeBuyPropBoardBtnObj;
	
	/// <summary>
	/// Gem prices, filled only while the matching character is locked, and 0 until then.
	/// </summary>
	private int numForQiezi;
	private int numForLajiao;
	
	private GameObject iapObj;

	private static BuyPopBoard inst;
	
	public static BuyPopBoard Instance {
		get{
			return inst;
		}
	}
	
	BuyPopBoard() {
		inst=this;
	}
	
	/// <summary>
	/// Read by BuyButtonPress and passed to BuySuccess, so it must be set through SetType first.
	/// </summary>
	LevelMapType type;
	
	public void SetType(LevelMapType type){
		this.type = type;
		switch (this.type) {
		case LevelMapType.Qiezi:
			SetQiezi();
			break;
		
		case LevelMapType.Lajiao:
			SetLajiao();
			break;
			
		case LevelMapType.Mogu:
			SetMogu();
			break;
		}
		
		// The phone number follows a GameDate flag, whatever the type.
		if(GameDate.IsAllowShowClientTelphoneSpt())
		{
			phoneNum.SetActive(true);
		}
		else
		{
			phoneNum.SetActive(false);
		}
		
		
	}
	
	
	/// <summary>
	/// Handles 0 to 999 digit by digit through sprites named "number10_" plus the digit. For 125:
	/// num01 gets 125/10/10 = 1, num02 (125/10)%10 = 2, num03 125%10 = 5. For 1000 or more only
	/// xSignObj stays visible.
	/// </summary>
	private void SetPriceForGem(int numDiamond)
	{
		xSignObj.SetActive(true);
		num01.SetActive(false);
		num02.SetActive(false);
		num03.SetActive(false);
	
		if(numDiamond < 10)
		{
			num01.SetActive(true);
			num01.GetComponent<tk2dSprite>().spriteId=num01.GetComponent<tk2dSprite>().GetSpriteIdByName("number10_"+numDiamond.ToString());
		}
		else if(numDiamond > 9 && numDiamond < 100)
		{
			num01.SetActive(true);
			num02.SetActive(true);
			num01.GetComponent<tk2dSprite>().spriteId=num01.GetComponent<tk2dSprite>().GetSpriteIdByName("number10_"+(numDiamond/10).ToString());
			num02.GetComponent<tk2dSprite>().spriteId=num02.GetComponent<tk2dSprite>().GetSpriteIdByName("number10_"+(numDiamond%10).ToString());
		}
		else if(numDiamond > 99 && numDiamond < 1000)
		{
			num01.SetActive(true);
			num02.SetActive(true);
			num03.SetActive(true);
			num01.GetComponent<tk2dSprite>().spriteId=num01.GetComponent<tk2dSprite>().GetSpriteIdByName("number10_"+(numDiamond/100).ToString());
			num02.GetComponent<tk2dSprite>().spriteId=num02.GetComponent<tk2dSprite>().GetSpriteIdByName("number10_"+((numDiamond/10)%10).ToString());
			num03.GetComponent<tk2dSprite>().spriteId=num03.GetComponent<tk2dSprite>().GetSpriteIdByName("number10_"+(numDiamond%10).ToString());
		}
	}
	
	private void SetQiezi(){
		GameDate.PcLockStateAndGetWay tempPLas = GameDate.GetPcLockStateAndGetWay(LevelMapType.Qiezi);
		
		// Already unlocked leaves the board and numForQiezi as they were.
		if(tempPLas.thelockStateForPc)
		{
			diamond.SetActive(true);
			numForQiezi = tempPLas.thePriceForPc;
			name.GetComponent<tk2dSprite>().spriteId = name.GetComponent<tk2dSprite>().GetSpriteIdByName("RoleName_7");
			icoObj.GetComponent<tk2dSprite>().spriteId = icoObj.GetComponent<tk2dSprite>().GetSpriteIdByName("Role_7");
			SetPriceForGem(numForQiezi);
			RMB.SetActive(false);
		}
	}	
		
	private void SetLajiao(){
		GameDate.PcLockStateAndGetWay tempPLas = GameDate.GetPcLockStateAndGetWay(LevelMapType.Lajiao);
		
		if(tempPLas.thelockStateForPc)
		{
			diamond.SetActive(true);
			numForLajiao = tempPLas.thePriceForPc;
			name.GetComponent<tk2dSprite>().spriteId = name.GetComponent<tk2dSprite>().GetSpriteIdByName("RoleName_8");
			icoObj.GetComponent<tk2dSprite>().spriteId = icoObj.GetComponent<tk2dSprite>().GetSpriteIdByName("Role_8");
			SetPriceForGem(numForLajiao);
			RMB.SetActive(false);
		}
		
	}	
	
	private void SetMogu(){
		GameDate.PcLockStateAndGetWay tempPLas = GameDate.GetPcLockStateAndGetWay(LevelMapType.Mogu);
		
		if(tempPLas.thelockStateForPc)
		{
			// Mogu is paid in real money, so the RMB mark shows and every gem price element is
			// hidden.
			RMB.SetActive(true);
			name.GetComponent<tk2dSprite>().spriteId = name.GetComponent<tk2dSprite>().GetSpriteIdByName("RoleName_5");
			icoObj.GetComponent<tk2dSprite>().spriteId = icoObj.GetComponent<tk2dSprite>().GetSpriteIdByName("Role_5");
			diamond.SetActive(false);
			xSignObj.SetActive(false);
			num01.SetActive(false);
			num02.SetActive(false);
			num03.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// Dispatches on the type stored by SetType.
	/// </summary>
	private void BuyButtonPress(){
		switch (type) {
		case LevelMapType.Qiezi:
			BuyQiezi();
			break;
		
		case LevelMapType.Lajiao:
			BuyLajiao();
			break;
			
		case LevelMapType.Mogu:
			BuyMogu();
			break;
		}
		
	}
	
	private void BuyQiezi(){
		// A balance equal to the price is enough.
		if(GameDate.GetTotalGemNum() >= numForQiezi){
			// 通用减去总钻石数
			GameDate.SetTotalGemNum(GameDate.GetTotalGemNum()- numForQiezi);
			
			// The unlock is written only after the gems are deducted.
			GameDate.SetIsOnePcUnlock(LevelMapType.Qiezi);

             buySuccussBoard.SetActive(true);
			buySuccussBoard.GetComponent<BuySuccess>().SetType(type);
			
			// The gem label is refreshed only when the current scene is "mainMenu".
			CheckIsUpdateTotalGemLabelInMapScene();
		}else{
			NoGemsBoard.Instance.gameObject.SetActive(true);
		}
	}	
		
	private void BuyLajiao(){
		if(GameDate.GetTotalGemNum() >= numForLajiao){
			GameDate.SetTotalGemNum(GameDate.GetTotalGemNum() - numForLajiao);
			
			GameDate.SetIsOnePcUnlock(LevelMapType.Lajiao);
			
			buySuccussBoard.SetActive(true);
			buySuccussBoard.GetComponent<BuySuccess>().SetType(type);
			
			CheckIsUpdateTotalGemLabelInMapScene();
		}else{
			NoGemsBoard.Instance.gameObject.SetActive(true);
		}
	}	
	
	private void BuyMogu(){
		// 解锁蘑菇也进行联网请求获取数据
		// 发送与联网校验的 标志
		if(Application.loadedLevelName.Equals("main"))
		{
			// Found by tag in "main" and by name in "mainMenu". In any other scene iapObj keeps
			// its earlier value.
			iapObj = GameObject.FindGameObjectWithTag("iApControl");
	 	}
		else if(Application.loadedLevelName.Equals("mainMenu"))
		{
			iapObj = GameObject.Find("iapControl");
		}
		
		// 增加监听时间
		iapObj.GetComponent<iapControl>().iapSuccessEvent += BuyIAPSuccess;
		iapObj.GetComponent<iapControl>().iapFailEvent += BuyIAPFail;
		
		// Both handlers are attached before BuyIap runs, so a result raised during the call still
		// reaches them. Each handler later detaches only itself.
		iapObj.GetComponent<iapControl>().BuyIap(iapControl.IapProductNo.UnlockMoGu);
	}
	
	// 联网请求结算判断
	public bool IsRightNoIap(iapControl.IapProductNo type)
	{
		// True only for the UnlockMoGu product.
		if(type == iapControl.IapProductNo.UnlockMoGu)
		{
			return true;
		}
			
		return false;
	}
	
	public void BuyIAPSuccess()
	{
		// 错误的产品请求 返回
		if(!IsRightNoIap(iapControl.theIapProductNoInIapControl) || !iapControl.isWaittingAddIapReward)
		{
			// Ignores events for other products, and events that arrive while
			// isWaittingAddIapReward is false.
			return;
		}
		else
		{
			// Cleared before rewarding, so a repeated success event grants nothing more.
			iapControl.isWaittingAddIapReward = false;
		}
	
		// 移除监听事件
		iapObj.GetComponent<iapControl>().iapSuccessEvent -= BuyIAPSuccess;
		
		GameDate.SetIsOnePcUnlock(LevelMapType.Mogu);
		buySuccussBoard.SetActive(true);
		buySuccussBoard.GetComponent<BuySuccess>().SetType(type);
	}
	
	private void BuyIAPFail()
	{
		// 移除监听事件
		iapObj.GetComponent<iapControl>().iapFailEvent -= BuyIAPFail;
	}
	
	private void CloseButtonPress(){
		// Closing only hides the board; fields and type stay as they were.
		this.gameObject.SetActive(false);
	}
	
	private void CheckIsUpdateTotalGemLabelInMapScene(){
		// 背景为起始界面
		if(Application.loadedLevelName.Equals("mainMenu")){
			mainMenu.Instance.UpdateAllShowGemObjs();
		}
	}
}
