/*
 * Runs a gem and special-bag purchase menu. Only the Android layout is shown. InitSelf anchors
 * that layout to a camera. On the first call for this component it also subscribes to the scene's
 * iapControl result events, fills price and count sprites, and arranges the buy buttons. Each buy
 * handler stores the chosen product, shows a grey background and asks iapControl to buy. The
 * success and fail callbacks act only while the menu is active and iapControl's current product is
 * one this shop sells. A success also grants the reward, shows a reusable success popup and raises
 * the gem-update event. OnDestroy removes both subscriptions.
 */
using UnityEngine;

using System.Text; //StringBuilder
using System.Security.Cryptography; 


public class iapGemBuyMenuPfb : MonoBehaviour {



	public GameObject	menuObjForIos ;
	public GameObject	menuObjForAndroid ;

	/// <summary>
	/// Camera passed to InitSelf. It is reused as the view camera for every Android button and for
	/// the success popup.
	/// </summary>
	private Camera mainCamera ;
	/// <summary>
	/// Set during the first InitSelf from the scene object named iapControl, or null when no such
	/// object exists then.
	/// </summary>
	private GameObject iapControlObj ;

	/// <summary>
	/// Created the first time a purchase succeeds, then kept and reactivated for later successes.
	/// </summary>
	private GameObject iapBuySuccessMenuObj;

	/// <summary>
	/// Product chosen by the last buy button pressed here. The shop check reads iapControl's own
	/// static product instead, but the reward and popup use this value.
	/// </summary>
	private iapControl.IapProductNo theIapProductNo ;

	/// <summary>
	/// Root of the Android layout. Its active state gates both purchase callbacks, and CloseSelf
	/// hides it.
	/// </summary>
	private Transform myTrans ;

	/// <summary>
	/// Keeps subscription, sprite setup and button layout to one run per component. A second run
	/// would add the success and fail handlers again, so each result would be handled twice.
	/// </summary>
	private bool hasInitMenu = false;

	//*******************
	//ios
	public GameObject iapPageBtnObj_ios ;
	public GameObject iapPageNameObj_ios ;

	public GameObject clientTelLabelObj_iapPage_ios ;

	public GameObject greyBgObj_whenAskIap_ios ;

	public GameObject closeMenuBtnObj_ios ;

	public	GameObject[] iapBuyBtnsArr_ios ;

	public GameObject[] specialBagsPriceLabelArr_ios;
	public GameObject[] rewardsNumArr_specialBag1_ios ;
	public GameObject[] rewardsNumArr_specialBag2_ios;

	public	GameObject[] gemNumsObj_iapGemArr_ios ;
	public	GameObject[] gemPriceObj_iapGemArr_ios ;

	public GameObject doubleRewardSignObj_gemBag1_ios ;
	public GameObject doubleRewardSignObj_spBag2_ios;

	//*******************
	//android
	public GameObject iapPageBtnObj_android ;
	public GameObject iapPageNameObj_android ;

	public GameObject clientTelLabelObj_iapPage_android ;

	public GameObject greyBgObj_whenAskIap_android ;

	public GameObject closeMenuBtnObj_android ;

	public	GameObject[] iapBuyBtnsArr_android ;

	public GameObject[] specialBagsPriceLabelArr_android;
	public GameObject[] rewardsNumArr_specialBag1_android ;
	public GameObject[] rewardsNumArr_specialBag2_android;

	public	GameObject[] gemNumsObj_iapGemArr_android ;
	public	GameObject[] gemPriceObj_iapGemArr_android ;

	public GameObject doubleRewardSignObj_gemBag1_android ;
	public GameObject doubleRewardSignObj_spBag2_android;

	
	public delegate void closeMenuPlaySoundHandleEvent() ;
	/// <summary>
	/// These events are invoked without a null check. A listener must be attached before the
	/// matching path runs (close, gem update, popup sound, cancel sound).
	/// </summary>
	public event closeMenuPlaySoundHandleEvent closeMenuPlaySoundEvent;

	public delegate void updateTotalGemHandleEvent() ;
	public event updateTotalGemHandleEvent updateTotalGemEvent;

	public delegate void playWindowSoundHandleEvent() ;
	public event playWindowSoundHandleEvent playWindowSoundEvent;

	public delegate void playCancelSoundHandleEvent() ;
	public event playCancelSoundHandleEvent playCancelSoundEvent;
	
	


	/// <summary>
	/// Finds iapControl by name again rather than using the cached field. It unsubscribes so that
	/// later results no longer call into this destroyed menu.
	/// </summary>
	void OnDestroy()
	{
		if (GameObject.Find ("iapControl")!=null) {
			iapControlObj=GameObject.Find("iapControl");
			iapControlObj.GetComponent<iapControl>().iapSuccessEvent -=BuyIapSuccess;
			iapControlObj.GetComponent<iapControl>().iapFailEvent -=BuyIapFail;
		}
	}

	public	void	InitSelf(Camera theAnchorCamera)
	{
		// Must be set before anything else, because the purchase callbacks and CloseSelf read it.
		myTrans = menuObjForAndroid.transform ;
		
		
		menuObjForIos.SetActive( false );
		menuObjForAndroid.SetActive( true );


		menuObjForAndroid.GetComponent<tk2dCameraAnchor>().AnchorCamera = theAnchorCamera ;
		mainCamera = theAnchorCamera;

		// Hidden on every open, so a grey background left from an unfinished purchase does not
		// carry over into the reopened menu.
		GreyBgForIapShowOrNot( false );

		if (!hasInitMenu) {
			iapControlObj = null;
			iapBuySuccessMenuObj = null;

			InitIapControlPart();

			InitIapPage ();
			
			
			SetBtnsViewCamera();
			
			hasInitMenu=true;
		}

		// Runs on every InitSelf, including calls after the first.
		showIapPageLabel ();
	}//InitSelf()

	/// <summary>
	/// tk2dButton uses viewCamera for its taps. Only the Android close and buy buttons are set.
	/// </summary>
	void SetBtnsViewCamera()
	{
		closeMenuBtnObj_android.GetComponent<tk2dButton> ().viewCamera = mainCamera;

		for (int i=0;i<iapBuyBtnsArr_android.Length;i++)
		{
			iapBuyBtnsArr_android[i].GetComponent<tk2dButton> ().viewCamera = mainCamera;
		}
	}



	void	InitIapControlPart()
	{
		if(GameObject.Find ("iapControl")!=null)
		{
			iapControlObj=GameObject.Find("iapControl");
			iapControlObj.GetComponent<iapControl>().iapSuccessEvent +=BuyIapSuccess;
			iapControlObj.GetComponent<iapControl>().iapFailEvent +=BuyIapFail;
		}else{
			iapControlObj=null;
		}
	}

	/// <summary>
	/// Sprite names come from iapControl's static arrays by position. Those arrays must be at least
	/// as long as the label arrays. The gem loop runs over gemNumsObj_iapGemArr_android's length
	/// for both the count and the price arrays, so the price array must be at least that long.
	/// </summary>
	void	InitIapPage()
	{ 
		//special bags price
		if(specialBagsPriceLabelArr_android!=null && specialBagsPriceLabelArr_android.Length>0)
		{
			for(int i=0;i<specialBagsPriceLabelArr_android.Length;i++)
			{
				string price_sptName=iapControl.iapSpBagPriceSptNameArr[i];
				specialBagsPriceLabelArr_android[i].GetComponent<tk2dSprite>().spriteId
					=specialBagsPriceLabelArr_android[i].GetComponent<tk2dSprite>().GetSpriteIdByName(price_sptName);
			}
		}

		//gem bags
		for(int i=0;i<gemNumsObj_iapGemArr_android.Length;i++)
		{
			string numLabel_sptName=iapControl.iapGemNumSptNameArr[i];
			string price_sptName=iapControl.iapGemPriceSptNameArr[i];
			
			gemNumsObj_iapGemArr_android[i].GetComponent<tk2dSprite>().spriteId
				=gemNumsObj_iapGemArr_android[i].GetComponent<tk2dSprite>().GetSpriteIdByName(numLabel_sptName);
			gemPriceObj_iapGemArr_android[i].GetComponent<tk2dSprite>().spriteId
				=gemPriceObj_iapGemArr_android[i].GetComponent<tk2dSprite>().GetSpriteIdByName(price_sptName);


		}

		//then, set position
		int isDimShow=PlatformInterface.getInstance().isDiamondShow();
		// A value of 0 hides buttons 0 to 5 and stacks 6 and 7 at y 100 and y -100. A value of 1
		// hides 2 to 5, puts 0 and 1 side by side at x -100 and x 100 (y -100), and moves 6 and 7
		// to y 253 and y 103. Any other value keeps the editor layout. The array needs at least
		// eight entries.
		if(isDimShow==0)
		{

			iapBuyBtnsArr_android[0].SetActive( false );
			iapBuyBtnsArr_android[1].gameObject.SetActive(false);
			iapBuyBtnsArr_android[2].gameObject.SetActive(false);
			iapBuyBtnsArr_android[3].gameObject.SetActive(false);
			iapBuyBtnsArr_android[4].gameObject.SetActive(false);
			iapBuyBtnsArr_android[5].gameObject.SetActive(false);


			iapBuyBtnsArr_android[6].transform.localPosition=new Vector3(0f,100f,-0.1f);
			iapBuyBtnsArr_android[7].transform.localPosition=new Vector3(0f,-100f,-0.1f);
		}else if(isDimShow==1){

			iapBuyBtnsArr_android[2].SetActive( false );
			iapBuyBtnsArr_android[3].SetActive( false );
			iapBuyBtnsArr_android[4].SetActive( false );
			iapBuyBtnsArr_android[5].SetActive( false );

			iapBuyBtnsArr_android[0].transform.localPosition=new Vector3(-100,-100f,-0.1f);
			iapBuyBtnsArr_android[1].transform.localPosition=new Vector3(100,-100f,-0.1f);
			iapBuyBtnsArr_android[6].transform.localPosition=new Vector3(0,253f,-0.1f);
			iapBuyBtnsArr_android[7].transform.localPosition=new Vector3(0,103f,-0.1f);
			
		}

		CheckIsShowDoubleRewardSigns ();

		if (GameDate.IsAllowShowClientTelphoneSpt ()) {
			clientTelLabelObj_iapPage_android.SetActive(true);
		}else{
			clientTelLabelObj_iapPage_android.SetActive(true);
		}
		
	}//InitIapPage()


	/// <summary>
	/// Each sign shows while its bought-once flag is false, for example flag false gives sign
	/// visible. The gem-bag-1 sign is required, but the second special-bag sign is optional and
	/// null-checked.
	/// </summary>
	void CheckIsShowDoubleRewardSigns()
	{
		bool bag1BoSign = GameDate.GetHasBuyOnceSignForCheapestIapGemBag();

		bool spBag2BuySign =GameDate.GetHasBuyOnceSignForIapHaoHuaBag();
		
		doubleRewardSignObj_gemBag1_android.SetActive (!bag1BoSign);

		if (doubleRewardSignObj_spBag2_android != null) {
			doubleRewardSignObj_spBag2_android.SetActive (!spBag2BuySign);
		}

	}//CheckIsShowDoubleRewardSigns()

	void	showIapPageLabel()
	{
		string page_iapLabel_sptName="ui_ty_ls08";//menu name label

		string page_tapToBuyIap ="word_bt40";//word hint
	}//showIapPageLabel()



	public void CloseBtnPress()
	{
		playCancelSoundEvent ();
		// Invoke looks the method up by its name string, so renaming CloseSelf would silently stop
		// the close. The 0.1 s delay comes after the cancel sound has been raised.
		Invoke ("CloseSelf",0.1f);
	}

	void CloseSelf()
	{
		Debug.Log ("CloseSelf");
		// Hides the Android layout root, not the GameObject this component sits on.
		myTrans.gameObject.SetActive (false);
		closeMenuPlaySoundEvent ();
	}

	void GreyBgForIapShowOrNot(bool isShow)
	{
		greyBgObj_whenAskIap_android.SetActive (isShow);

	}//GreyBgForIapShowOrNot


	/// <summary>
	/// Every buy handler keeps the same order: show the grey background, record the product, then
	/// call BuyIap. The result arrives later through BuyIapSuccess or BuyIapFail.
	/// </summary>
	void	BuySpecialBagBtn1Press()
	{
		GreyBgForIapShowOrNot (true);
		theIapProductNo = iapControl.IapProductNo.SpecialBag_chaoZhi ;
		iapControlObj.GetComponent<iapControl> ().BuyIap (theIapProductNo);
	}//BuySpecialBagBtn1Press()

	void	BuySpecialBagBtn2Press()
	{
		GreyBgForIapShowOrNot (true);
		theIapProductNo = iapControl.IapProductNo.SpecialBag_haoHua ;
		iapControlObj.GetComponent<iapControl> ().BuyIap (theIapProductNo);


	}//BuySpecialBagBtn2Press()


	void	BuyIapGem1BtnPress()
	{
		GreyBgForIapShowOrNot (true);

		theIapProductNo = iapControl.IapProductNo.GemBag1;
		iapControlObj.GetComponent<iapControl> ().BuyIap (theIapProductNo);
	}//BuyIapGem1BtnPress()
	void	BuyIapGem2BtnPress()
	{
		GreyBgForIapShowOrNot (true);

		theIapProductNo = iapControl.IapProductNo.GemBag2;
		iapControlObj.GetComponent<iapControl> ().BuyIap (theIapProductNo);
	}//BuyIapGem2BtnPress()
	void	BuyIapGem3BtnPress()
	{
		GreyBgForIapShowOrNot (true);

		theIapProductNo = iapControl.IapProductNo.GemBag3;
		iapControlObj.GetComponent<iapControl> ().BuyIap (theIapProductNo);
	}//BuyIapGem3BtnPress()
	void	BuyIapGem4BtnPress()
	{
		GreyBgForIapShowOrNot (true);

		theIapProductNo = iapControl.IapProductNo.GemBag4;
		iapControlObj.GetComponent<iapControl> ().BuyIap (theIapProductNo);
	}//BuyIapGem4BtnPress()
	void	BuyIapGem5BtnPress()
	{
		GreyBgForIapShowOrNot (true);

		theIapProductNo = iapControl.IapProductNo.GemBag5;
		iapControlObj.GetComponent<iapControl> ().BuyIap (theIapProductNo);
	}//BuyIapGem5BtnPress()
	void	BuyIapGem6BtnPress()
	{
		GreyBgForIapShowOrNot (true);

		theIapProductNo = iapControl.IapProductNo.GemBag6;
		iapControlObj.GetComponent<iapControl> ().BuyIap (theIapProductNo);
	}//BuyIapGem6BtnPress()


	/// <summary>
	/// Three guards must all pass: the menu is active, the product belongs to this shop, and
	/// iapControl is still waiting to add a reward. If only the last guard fails, the grey
	/// background stays up.
	/// </summary>
	void	BuyIapSuccess()
	{
		if (!myTrans.gameObject.activeSelf ) {
			return;
		}

		if (!IsBuyIapNoInShop ()) {
			return;
		}//judge whether this menu monitor the iap event success

		if(!iapControl.isWaittingAddIapReward){
			return;
		}
		
		GreyBgForIapShowOrNot (false);
		
		ShowBuyIapSuccessMenu ();
	}//BuyIapSuccess()


	/// <summary>
	/// Unlike success, this skips the waiting-reward check and only hides the grey background.
	/// </summary>
	void	BuyIapFail()
	{
		if (!myTrans.gameObject.activeSelf ) {
			return;
		}
		
		if (!IsBuyIapNoInShop ()) {
			return;
		}//judge whether this menu monitor the iap event success

		
		GreyBgForIapShowOrNot (false);
	}//BuyIapFail()


	/// <summary>
	/// Returns true for 14 products: six gem bags, their six _ios variants and two special bags.
	/// For example, GemBag3_ios gives true. It reads iapControl's static product, so a purchase
	/// started elsewhere for another product is ignored here.
	/// </summary>
	bool	IsBuyIapNoInShop()
	{
		if(iapControl.theIapProductNoInIapControl!=iapControl.IapProductNo.GemBag1 
		   && iapControl.theIapProductNoInIapControl!=iapControl.IapProductNo.GemBag2
		   && iapControl.theIapProductNoInIapControl!=iapControl.IapProductNo.GemBag3
		   && iapControl.theIapProductNoInIapControl!=iapControl.IapProductNo.GemBag4
		   && iapControl.theIapProductNoInIapControl!=iapControl.IapProductNo.GemBag5
		   && iapControl.theIapProductNoInIapControl!=iapControl.IapProductNo.GemBag6
		   && iapControl.theIapProductNoInIapControl!=iapControl.IapProductNo.GemBag1_ios 
		   && iapControl.theIapProductNoInIapControl!=iapControl.IapProductNo.GemBag2_ios
		   && iapControl.theIapProductNoInIapControl!=iapControl.IapProductNo.GemBag3_ios
		   && iapControl.theIapProductNoInIapControl!=iapControl.IapProductNo.GemBag4_ios
		   && iapControl.theIapProductNoInIapControl!=iapControl.IapProductNo.GemBag5_ios
		   && iapControl.theIapProductNoInIapControl!=iapControl.IapProductNo.GemBag6_ios
		   && iapControl.theIapProductNoInIapControl!=iapControl.IapProductNo.SpecialBag_chaoZhi
		   && iapControl.theIapProductNoInIapControl!=iapControl.IapProductNo.SpecialBag_haoHua
		   ){
			return false;
		}
		
		return true;
	}//IsBuyIapNoInShop()



	void ShowBuyIapSuccessMenu ()
	{
		bool needUpdateGem = true ;

		playWindowSoundEvent ();//play window popped sound

		// The reward is granted before the popup is built or the gem total is refreshed, so both
		// see the new state.
		iapControl.AddRewardForOneIap(theIapProductNo);


		if(iapBuySuccessMenuObj == null )
		{
			// Loaded from Resources, parented under the layout root at z -4, and given the shared
			// camera. The cancel-sound handler is attached only here, so reusing the popup never
			// attaches it twice.
			iapBuySuccessMenuObj=Instantiate( Resources.Load("iapBuySuccessMenuPfb_byj") )as GameObject ;

			iapBuySuccessMenuObj.transform.parent=myTrans ;
			iapBuySuccessMenuObj.transform.localPosition=new Vector3(0,0,-4);

			iapBuySuccessMenuObj.GetComponent<iapBuySuccessMenu>().theBtnViewCamera=mainCamera;
			
			iapBuySuccessMenuObj.GetComponent<iapBuySuccessMenu>().playCancelSoundEvent +=PlayClosePopMenuSound;
		}

		iapBuySuccessMenuObj.SetActive(true);
		iapBuySuccessMenuObj.GetComponent<iapBuySuccessMenu>().InitIapSuccessMenu(theIapProductNo,myTrans.gameObject,null);

		
		if (needUpdateGem) {
			updateTotalGemEvent();
		}

		// The achievement check follows only the two special bags, not the gem bags.
		if (theIapProductNo == iapControl.IapProductNo.SpecialBag_chaoZhi || theIapProductNo == iapControl.IapProductNo.SpecialBag_haoHua ) {
			CheckIsShowAchiCompleteMenu();
		}

		// Bought-once flags are re-read last, so any change made while granting the reward shows
		// on the signs.
		CheckIsShowDoubleRewardSigns ();
	}//ShowBuyIapSuccessMenu


	void	CheckIsShowAchiCompleteMenu()
	{
		// Skipped when no achiCheckObj instance exists.
		if(achiCheckObj.Instance!=null){
			achiCheckObj.Instance.CheckAndShowCompleteAchiMenu(GameDate.AchievementIdName.BuyLeiDa100);
		}
	}//CheckIsShowAchiCompleteMenu()



	void	PlayClosePopMenuSound()//callback
	{
		playCancelSoundEvent ();
	}//PlayClosePopMenuSound()




}//mScript****************************
