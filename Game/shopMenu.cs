/*
 * Drives a four-page shop menu that sits in the main scene: an in-app purchase page, a gem-priced
 * prop list, an add-power page and a free-by-video page, selected by shopPage values 1 to 4 and
 * redrawn by showOnePage. InitShopMenu activates the menu on every open, but it wires listeners,
 * builds the prop list and lays out the iap buttons only on its first call. Purchases go two ways:
 * iap buttons call iapControl.BuyIap and wait for its success or fail events, while prop buys
 * spend gems from BagControls at once and open child popups that lock the page buttons. Drag
 * gestures from IT_Gesture scroll the prop list between limit objects, and the list position is
 * kept in PlayerPrefs between opens. The host scene must subscribe to the sound, gem and turntable
 * events before they fire, since they are invoked without null checks.
 */
using UnityEngine;

public class shopMenu : MonoBehaviour
{
		/// <summary>
		/// Optional top bar; every use is null-checked. On first init its TopUI add-gem and
		/// add-nutrient actions open the iap page, and its add-power action opens page 3.
		/// </summary>
		public GameObject topAddGemBtnAndAddPowerBtnObj;
		public GameObject commonBgObj;
	
		public GameObject iapPageObj;
		public GameObject iapPageBtnObj;
		public GameObject iapPageNameObj;
		public GameObject clientTelLabelObj_iapPage;
		public GameObject clientTelLabelObj_powerPage_android;	//充值页面和购买体力页面里显示客服电话用的文本对象。其它平台直接置空

		public GameObject propPageObj;
		public GameObject propPageBtnObj;
		public GameObject propPageNameObj;
	
		public GameObject addPowerPageObj;
		public GameObject addPowerPageBtnObj;
		public GameObject addPowerPageNameObj;
	
		public GameObject freeGetByVideoAdPageObj;
		public GameObject freeGetByVideoAdPageBtnObj;
		public GameObject freeGetByVideoAdPageNameObj;
	
		/// <summary>
		/// Shown while an iap request is pending so the page underneath is covered; hidden again by
		/// BuyIapSuccess, BuyIapFail and each InitShopMenu.
		/// </summary>
		public GameObject greyBgObj_whenAskIap;
	
		public GameObject closeMenuBtnObj;
	
		/// <summary>
		/// Popup shown when the gem count is below a prop's price; its ok and cancel handlers hide
		/// it and re-enable the page buttons.
		/// </summary>
		public GameObject lessMoneyMenuObj_forPropPage;
		public GameObject willMoreThanMaxNumMenuObj;
		public GameObject willMoreThanTextObj;	//willMoreThanMaxNumMenuObj对象上子对象的引用。是会超过道具最大限数时，那个菜单里的文本对象

		/// <summary>
		/// Entry i takes its sprite name from iapControl.iapSpBagPriceSptNameArr[i], so that array
		/// must be at least as long as this one.
		/// </summary>
		public GameObject[] specialBagsPriceLabelArr;
		public GameObject[] rewardsNumArr_specialBag1;	//超值礼包的奖励，宝石数为80个时，用到的用于显示奖励数字的数组对象
		public GameObject[] rewardsNumArr_specialBag2;	//豪华礼包的奖励，只用到体力，奖励数值为4时，用到的用于显示奖励数字的数组对象
		/// <summary>
		/// Gem bag price sprites, filled by index from iapControl.iapGemPriceSptNameArr; unlike the
		/// other arrays, neither it nor its entries are null-checked.
		/// </summary>
		public GameObject[] gemPriceObj_iapGemArr;

		/// <summary>
		/// Badges shown until the matching bag has been bought once, as read from GameDate in
		/// CheckIsShowDoubleRewardSigns.
		/// </summary>
		public GameObject doubleRewardSignObj_gemBag1;
		public GameObject doubleRewardSignObj_spBag2;

		/// <summary>
		/// One instantiated row per shop list entry, indexed from 0 in list order; read by the tap
		/// range check and the arrow check.
		/// </summary>
		private GameObject[] propItemsArr;

		public Camera topCamera;
		public Camera propListAnchorCamera;
		
		/// <summary>
		/// Its active state doubles as the child-popup-open flag: while it is active, prop buys and
		/// drags are ignored.
		/// </summary>
		public Camera childMenuInPropPageAnchorCamera;
	
		//
		private GameObject iapControlObj;
		private GameObject iapBuySuccessMenuObj;
		private GameObject propBuySuccessMenuObj;
	
		/// <summary>
		/// Product last requested from this menu; on success it is overwritten with iapControl's
		/// own current product before the reward is added.
		/// </summary>
		private iapControl.IapProductNo theIapProductNo;
		/// <summary>
		/// Row number and prop id of the last prop buy attempt, kept for the success and max-number
		/// popups.
		/// </summary>
		private int thePropNo;
		private int theSeltPropId;
	
		public delegate void updateTotalGemHandleEvent();	//update the total gem values when this event has been called.
		public event updateTotalGemHandleEvent updateTotalGemEvent;

		public delegate void playWindowSoundHandleEvent();	//play the window sound when this event has been called.
		public event playWindowSoundHandleEvent playWindowSoundEvent;

		public delegate void playCancelSoundHandleEvent();		//关闭弹出菜单时，让主scene播放菜单关闭时需要播放的音效
		public event playCancelSoundHandleEvent playCancelSoundEvent;

		public delegate void closeMenuPlaySoundHandleEvent();	//关闭商店菜单时，播放关闭菜单的音效
		public event closeMenuPlaySoundHandleEvent closeMenuPlaySoundEvent;

		//此代理用于处理出现体力不足提示，退出商店菜单到turntable scene时通知turnTableSceneScene的代理.
		public delegate void closeShopToTurnTableSceneHandleEvent();
		public event closeShopToTurnTableSceneHandleEvent closeShopToTurnTableSceneEvent;

		private Transform myTrans;
		/// <summary>
		/// Current page: 1 iap, 2 prop list, 3 add power; any other value shows the free-get page.
		/// </summary>
		private int shopPage;
		/// <summary>
		/// Guards the one-time setup in InitShopMenu so listeners and prop rows are not added again
		/// on later opens.
		/// </summary>
		private bool hasInitShopMenu;
		/////////////////
		public GameObject propItemsParentObj;
		public GameObject topLimitPosObj_list;		//道具列表可拖动范围的上限
		public GameObject downLimitPosObj_list;		//道具列表可拖动范围的下限
		public GameObject topLimitPosObj_showRect;	//cube列表可显示范围的上限
		public GameObject downLimitPosObj_showRect;		//cube列表可显示范围的下限

		/// <summary>
		/// Toggled by CheckShowUpOrDownArrowSign; if either arrow is unassigned that check does
		/// nothing.
		/// </summary>
		public GameObject upArrowSignObj_propPage;
		public GameObject downArrowSigObj_propPage;
		/////////////////
		private Vector3 hitPoint;
		/////////////////
		private Vector3 touchDownPos;
		/// <summary>
		/// These two counters pair StartTouch and EndTouch so the gesture handlers are added at
		/// most once; listening is on only while startTouch_num is greater than endTouch_num.
		/// </summary>
		private int startTouch_num;
		private int endTouch_num;
		/// <summary>
		/// Together with touchDownPos, lets IsTouchBtnsRect tell a short tap on the close button
		/// from a real drag.
		/// </summary>
		private float touchDownTime;
		/////////////////
		private Vector3 firstPropItemLocalPos;
		private Vector3 lastStoreListLocalPos;

		/// <summary>
		/// Vertical spacing between rows, set to 125 in InitGemPage and also used to size the drag
		/// range.
		/// </summary>
		private float disHeight_items;
	
	
		/// <summary>
		/// Drops the gesture handlers and iap listeners so IT_Gesture and iapControl stop calling
		/// into a destroyed menu; iapControl is looked up by name again because the cached field
		/// can be null.
		/// </summary>
		void OnDestroy ()
		{	
				EndTouch();
				if (GameObject.Find ("iapControl") != null) {
						iapControlObj = GameObject.Find ("iapControl");
						iapControlObj.GetComponent<iapControl> ().iapSuccessEvent -= new iapControl.iapSuccessHandleEvent (BuyIapSuccess);
						iapControlObj.GetComponent<iapControl> ().iapFailEvent -= new iapControl.iapFailHandleEvent (BuyIapFail);
				}
		}

		// Use this for initialization
		void Start ()
		{
		}

		/// <summary>
		/// Opens the shop on the given page. Each call shows the shared objects, clears any grey
		/// cover or child popup, runs first-time setup once, refreshes the counters and then shows
		/// the chosen page.
		/// </summary>
		public void InitShopMenu (int theShopPage)
		{		
				this.gameObject.SetActive (true);
		
				if (topAddGemBtnAndAddPowerBtnObj != null) {
						topAddGemBtnAndAddPowerBtnObj.SetActive (true);
				}
	
				if (commonBgObj != null) {
						commonBgObj.SetActive (true);
				}
		
				if (closeMenuBtnObj != null) {
						closeMenuBtnObj.SetActive (true);
						// Points the close button at this object so its press is delivered here.
						closeMenuBtnObj.GetComponent<tk2dButton> ().targetObject = this.transform.gameObject;
				}

				this.shopPage = theShopPage;	//0、判断该显示哪一页
		
		
				//1 检查是否显示购买菜单
				GreyBgForIapShowOrNot (false);
				pageBtnsAndCloseBtnStateBy (false);
				lessMoneyMenuObj_forPropPage.SetActive (false);
				willMoreThanMaxNumMenuObj.SetActive (false);

		
				// One-time setup; later opens reuse the listeners, prop rows and button layout
				// built here.
				if (!hasInitShopMenu) {
						//1)有临时变量用于控制其它操作
						myTrans = this.transform;
						// The success popups are created lazily on first use; InitIapControlPart
						// fills iapControlObj right after.
						iapControlObj = null;
						iapBuySuccessMenuObj = null;
						propBuySuccessMenuObj = null;
		
						//2)
						if (topAddGemBtnAndAddPowerBtnObj != null) {
								topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI> ().addGemAction = ShowIapPageBtnPress;
								topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI> ().addPowerAction = ShowAddPowerPageBtnPress;
								topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI> ().addNutrientAction = ShowIapPageBtnPress;
						}
						
						//2.1)
						InitIapControlPart ();
		
						//2.2)
						InitIapPage ();
						InitGemPage ();
			
						//2.3)
						InitAddPowerPage ();
						InitFreeGetPage ();
						
						// A value of 0 hides all six gem buttons and moves the two special bags to
						// fixed positions; 1 keeps only gem buttons 1 and 2, side by side; any
						// other value keeps the scene layout.
						int isShowDiamond = PlatformInterface.getInstance ().isDiamondShow ();
						if (isShowDiamond == 0) {
							
								// 不显示钻石
								this.transform.Find ("bg_shopMenu/iapPageBg/iapGem1Btn").gameObject.SetActive (false);
								this.transform.Find ("bg_shopMenu/iapPageBg/iapGem2Btn").gameObject.SetActive (false);
								this.transform.Find ("bg_shopMenu/iapPageBg/iapGem3Btn").gameObject.SetActive (false);
								this.transform.Find ("bg_shopMenu/iapPageBg/iapGem4Btn").gameObject.SetActive (false);
								this.transform.Find ("bg_shopMenu/iapPageBg/iapGem5Btn").gameObject.SetActive (false);
								this.transform.Find ("bg_shopMenu/iapPageBg/iapGem6Btn").gameObject.SetActive (false);
									
							this.transform.Find ("bg_shopMenu/iapPageBg/specialBag1Bg").localPosition = new Vector3 (0f, -40f, -0.2f);
							this.transform.Find ("bg_shopMenu/iapPageBg/specialBag2Bg").localPosition = new Vector3 (0f, -240f, -0.2f);
							
						} else if (isShowDiamond == 1) {
								// 只显示前两个
								this.transform.Find ("bg_shopMenu/iapPageBg/iapGem3Btn").gameObject.SetActive (false);
								this.transform.Find ("bg_shopMenu/iapPageBg/iapGem4Btn").gameObject.SetActive (false);
								this.transform.Find ("bg_shopMenu/iapPageBg/iapGem5Btn").gameObject.SetActive (false);
								this.transform.Find ("bg_shopMenu/iapPageBg/iapGem6Btn").gameObject.SetActive (false);
					
								this.transform.Find ("bg_shopMenu/iapPageBg/iapGem1Btn").localPosition = new Vector3 (-100f, -300f, -0.2f);
								this.transform.Find ("bg_shopMenu/iapPageBg/iapGem2Btn").localPosition = new Vector3 (100f, -300f, -0.2f);
					
								this.transform.Find ("bg_shopMenu/iapPageBg/specialBag1Bg").localPosition = new Vector3 (0f, 20f, -0.2f);
								this.transform.Find ("bg_shopMenu/iapPageBg/specialBag2Bg").localPosition = new Vector3 (0f, -120f, -0.2f);
						}
						
				
						this.hasInitShopMenu = true;
				}
		
				// Runs on every open so the counters show current values, not those from the last
				// time the shop was open.
				if (topAddGemBtnAndAddPowerBtnObj != null) {
						//2)
						UpdateAllShowGemObjs ();
						UpdateAllNutrientObjs();
				}
		
		
		
				showOnePage ();
		}	

		/**商城菜单没有被制作成prefab，它是直接放在主scene里的，故不能像setAskForMenu.cs类里那样处理初始化工作
 		* 此函数是有控制的，就是只有在第一次调用InitShopMenu时才执行它里面的内容
		*/	
		private void InitIapControlPart ()
		{		
				// When no object named iapControl exists, iapControlObj is left null and no
				// success or fail events are received.
				if (GameObject.Find ("iapControl") != null) {
						iapControlObj = GameObject.Find ("iapControl");
						iapControlObj.GetComponent<iapControl> ().iapSuccessEvent += BuyIapSuccess;
						iapControlObj.GetComponent<iapControl> ().iapFailEvent += BuyIapFail;
				} else {
						iapControlObj = null;
				}
		}

		/// <summary>
		/// Fills the iap page's price sprites and reward numbers from iapControl's static tables by
		/// matching index, then sets the double-reward badges and the customer phone labels.
		/// </summary>
		private void InitIapPage ()
		{		
				if (specialBagsPriceLabelArr != null && specialBagsPriceLabelArr.Length > 0) {
						for (int i = 0; i < specialBagsPriceLabelArr.Length; i++) {
								if (specialBagsPriceLabelArr [i] != null) {
										string spName = iapControl.iapSpBagPriceSptNameArr [i];
										specialBagsPriceLabelArr [i].GetComponent<tk2dSprite> ().spriteId = specialBagsPriceLabelArr [i].GetComponent<tk2dSprite> ().GetSpriteIdByName (spName);
								}
						}
				}
		
				if (rewardsNumArr_specialBag1 != null && rewardsNumArr_specialBag1.Length > 0) {
						for (int i = 0; i < rewardsNumArr_specialBag1.Length; i++) {
								if (rewardsNumArr_specialBag1 [i] != null) {
										int num = iapControl.iapSpBag1RewardsNumsArr [i];
										rewardsNumArr_specialBag1 [i].GetComponent<numsDsp> ().SetNumsArrFromHighToLow (num, false);
								}
						}
				}
		
				if (rewardsNumArr_specialBag2 != null && rewardsNumArr_specialBag2.Length > 0) {
						for (int i = 0; i < rewardsNumArr_specialBag2.Length; i++) {
								if (rewardsNumArr_specialBag2 [i] != null) {
										int num = iapControl.iapSpBag2RewardsNumsArr [i];
										rewardsNumArr_specialBag2 [i].GetComponent<numsDsp> ().SetNumsArrFromHighToLow (num, false);
								}
						}
				}
		
				// Every gem price label needs a sprite name at the same index in
				// iapGemPriceSptNameArr.
				for (int i = 0; i < gemPriceObj_iapGemArr.Length; i++) {
						string theSptName = string.Empty;

						theSptName = iapControl.iapGemPriceSptNameArr [i];
						gemPriceObj_iapGemArr [i].GetComponent<tk2dSprite> ().spriteId = gemPriceObj_iapGemArr [i].GetComponent<tk2dSprite> ().GetSpriteIdByName (theSptName);
				}
		
				CheckIsShowDoubleRewardSigns ();
		
				//显示客服电话
				if (GameDate.IsAllowShowClientTelphoneSpt ()) {
						clientTelLabelObj_iapPage.SetActive (true);
						if (clientTelLabelObj_powerPage_android != null) {
								clientTelLabelObj_powerPage_android.SetActive (true);
						}
				} else {
						clientTelLabelObj_iapPage.SetActive (true);
		
				}
		}
		
		/// <summary>
		/// Each badge is shown only while its bag has never been bought; called at init and after
		/// each iap success, so a badge hides right after the first purchase.
		/// </summary>
		private void CheckIsShowDoubleRewardSigns ()
		{
				bool hasBuyOnceSignForCheapestIapGemBag = GameDate.GetHasBuyOnceSignForCheapestIapGemBag ();
				doubleRewardSignObj_gemBag1.SetActive (!hasBuyOnceSignForCheapestIapGemBag);
		
				bool hasBuyOnceSignForIapHaoHuaBag = GameDate.GetHasBuyOnceSignForIapHaoHuaBag ();
				if (doubleRewardSignObj_spBag2 != null) {
						doubleRewardSignObj_spBag2.SetActive (!hasBuyOnceSignForIapHaoHuaBag);
				}
		}
		/// <summary>
		/// Builds the prop list: one prefab row per ItemShopBaseData entry stacked downward, then
		/// widens the drag range for the row count, restores the saved scroll position and sets the
		/// arrows. Without shop data no rows are built.
		/// </summary>
		private void InitGemPage ()
		{
				//0 init private vars 
				if (ScreenScale.Instance.scaleType == ScreenScale.ScaleType.ThreeAndFour) {
						firstPropItemLocalPos = new Vector3 (0f, 60f, 0f);
				} else {
						firstPropItemLocalPos = new Vector3 (0f, 60f, 0f);
				}
				
				disHeight_items = 125f;
		
				// Read before the top limit is moved below, so clamping uses the limit objects'
				// positions as placed in the scene.
				lastStoreListLocalPos = GetLastStoreListObjLocalPos ();
		
				//1、init the item's imgs in propItemsParentObj
				if (ItemShopBaseData.Instance != null && ItemShopBaseData.Instance.getItemShopList () != null) {
						int totalPgArrNum = ItemShopBaseData.Instance.getItemShopList ().Count;
						propItemsArr = new GameObject[totalPgArrNum];

						//重新计算可拖动范围
						float downY = downLimitPosObj_list.transform.position.y + (totalPgArrNum - 5) * disHeight_items;
						downY = downY < 0 ? (downLimitPosObj_list.transform.position.y + disHeight_items) : (downY + 20f);
						topLimitPosObj_list.transform.position = new Vector3 (topLimitPosObj_list.transform.position.x,
				                                                              downY,
				                                                              topLimitPosObj_list.transform.position.z);
				
						// Shop props are fetched by 1-based i and stored at i − 1.
						for (int i = 1; i <= totalPgArrNum; i++) {
								int thePgItemNo = i - 1;
								ItemShopProp theShopProp = ItemShopBaseData.Instance.getItemShopProp (i);
								GameObject propItemObj = Instantiate (Resources.Load ("propBuyItemPfb_byl"))as GameObject;
								propItemObj.name = "propBuyItemPfb";
								propItemObj.transform.parent = propItemsParentObj.transform;
								// Each row sits 125 below the previous one: row 0 at y 60, row 1
								// at −65, row 2 at −190.
								propItemObj.transform.localPosition = new Vector3 (firstPropItemLocalPos.x, 
					                                                               firstPropItemLocalPos.y + thePgItemNo * disHeight_items * -1, 
					                                                               firstPropItemLocalPos.z);
								// The same 0.88 scale is reapplied in
								// CheckTapItemIsOutOfItemsShowRect to get a row's height.
								propItemObj.transform.localScale = new Vector3 (0.88f, 0.88f, 1.0f);

								//-- > ico sprt
								string itemSptName = "ui_ty_ls14";
								propItemObj.GetComponent<tk2dSlicedSprite> ().spriteId = propItemObj.GetComponent<tk2dSlicedSprite> ().GetSpriteIdByName (itemSptName);
				
								//--> init price
								int wholePrice = theShopProp.num;

								//--> init img.
								int price = theShopProp.price;
								int theSeltpgId = theShopProp.id;
								string iconPgName = GameDate.GetPropIcoSptNameInShop (theSeltpgId);

								string infoPgName = GameDate.GetPropInfoSptNameInShop (theSeltpgId);
								// E.g. id 403 gives index 3.
								int arr_Index = theSeltpgId % 400;
				
								propItemObj.GetComponent<propBuyItemPfb> ().InitSelf (wholePrice, price, iconPgName, infoPgName, arr_Index, theSeltpgId, propListAnchorCamera);
								// Rows report taps by row number, or by row number and id; both
								// handlers check the popup state, the visible area and the gem
								// count before buying.
								propItemObj.GetComponent<propBuyItemPfb> ().buyBtnPressEvent += BuyOnePropBtnPress;
								propItemObj.GetComponent<propBuyItemPfb> ().buyBtnPressWithPropIdEvent += BuyOnePropBtnPressWithPropId;
				
								propItemsArr [thePgItemNo] = propItemObj;
						}
				} else {
						Debug.Log ("error!!! has no ItemShopBaseData");
				}
		
				//2、set all item's status 
				propItemsParentObj.transform.localPosition = lastStoreListLocalPos;
				//--> 2、设置上下箭头显示逻辑
				CheckShowUpOrDownArrowSign ();
		}

		/// <summary>
		/// Activates only the current page's content, keeps all four tab buttons visible and swaps
		/// each tab label between its selected and unselected sprite. Drag listening is turned on
		/// only for page 2, the scrolling prop list; the other pages call EndTouch.
		/// </summary>
		private void showOnePage ()
		{
				string iapPageNamePg = this.shopPage == 1 ? "word_bt14" : "word_bt15";	//在iap购买页面里 ,word_bt14表示这是选中状态,15表示这是非选中状态
				string gemPageNamePg = this.shopPage == 2 ? "word_bt16" : "word_bt17";	//在gem购买页面里 ,word_bt16表示这是选中状态,17表示这是非选中状态
				string addPowerPageNamePg = this.shopPage == 3 ? "word_bt48" : "word_bt49";	//在addPower 页面里 ,word_bt48表示这是选中状态,49表示这是非选中状态
				string freeGetPageNamePg = this.shopPage == 4 ? "word_bt50" : "word_bt59";	//在freeGet 页面里 , word_bt50表示这是选中状态,59表示这是非选中状态
		
				if (this.shopPage == 1) {	//show the iap page
						//1、控制状态属性
						iapPageObj.SetActive (true);
						iapPageBtnObj.SetActive (true);
						//2、控制对象属性
						propPageObj.SetActive (false);
						propPageBtnObj.SetActive (true);
						//3、关闭体力与免费获取页面
						addPowerPageObj.SetActive (false);
						addPowerPageBtnObj.SetActive (true);
						if (freeGetByVideoAdPageObj != null) {
								freeGetByVideoAdPageObj.SetActive (false);
						}
						if (freeGetByVideoAdPageBtnObj != null) {
								freeGetByVideoAdPageBtnObj.SetActive (true);
						}
						EndTouch ();
				} else if (this.shopPage == 2) {	//show the gem page

						iapPageObj.SetActive (false);
						iapPageBtnObj.SetActive (true);
			
						propPageObj.SetActive (true);
						propPageBtnObj.SetActive (true);
			
						addPowerPageObj.SetActive (false);
						addPowerPageBtnObj.SetActive (true);
			
						if (freeGetByVideoAdPageObj != null) {
								freeGetByVideoAdPageObj.SetActive (false);
						}
						if (freeGetByVideoAdPageBtnObj != null) {
								freeGetByVideoAdPageBtnObj.SetActive (true);
						}
			
						// StartTouch returns early when already listening, so entering page 2
						// repeatedly does not stack handlers.
						StartTouch ();
				} else if (this.shopPage == 3) {	//show the add power page
			
						iapPageObj.SetActive (false);
						iapPageBtnObj.SetActive (true);
			
						propPageObj.SetActive (false);
						propPageBtnObj.SetActive (true);
			
						addPowerPageObj.SetActive (true);
						addPowerPageBtnObj.SetActive (true);
			
						if (freeGetByVideoAdPageObj != null) {
								freeGetByVideoAdPageObj.SetActive (false);
						}
						if (freeGetByVideoAdPageBtnObj != null) {
								freeGetByVideoAdPageBtnObj.SetActive (true);
						}
						EndTouch ();
				} else {		//show the free get by video ad page.
			
						iapPageObj.SetActive (false);
						iapPageBtnObj.SetActive (true);
			
						propPageObj.SetActive (false);
						propPageBtnObj.SetActive (true);
			
						addPowerPageObj.SetActive (false);
						addPowerPageBtnObj.SetActive (true);
			
						if (freeGetByVideoAdPageObj != null) {
								freeGetByVideoAdPageObj.SetActive (true);
						}
						if (freeGetByVideoAdPageBtnObj != null) {
								freeGetByVideoAdPageBtnObj.SetActive (true);
						}
						EndTouch ();
				}
		
		
				iapPageNameObj.GetComponent<tk2dSprite> ().spriteId = iapPageNameObj.GetComponent<tk2dSprite> ().GetSpriteIdByName (iapPageNamePg);
				propPageNameObj.GetComponent<tk2dSprite> ().spriteId = propPageNameObj.GetComponent<tk2dSprite> ().GetSpriteIdByName (gemPageNamePg);
				addPowerPageNameObj.GetComponent<tk2dSprite> ().spriteId = addPowerPageNameObj.GetComponent<tk2dSprite> ().GetSpriteIdByName (addPowerPageNamePg);
		
				if (freeGetByVideoAdPageNameObj != null) {
						freeGetByVideoAdPageNameObj.GetComponent<tk2dSprite> ().spriteId = freeGetByVideoAdPageNameObj.GetComponent<tk2dSprite> ().GetSpriteIdByName (freeGetPageNamePg);
				}
		}

		// --------------------------------------------------------------------------------------------------- //
		//一 按钮事件控制区：
		private void ShowIapPageBtnPress ()
		{
				// Pressing the tab of the current page does nothing. This handler is also used by
				// the top bar, the less-money ok button and the add-power page's close-to-shop
				// event.
				if (this.shopPage == 1) {
						//if it is already on the iap page, just return
						return;
				}
		
				this.shopPage = 1;
				showOnePage ();
		}

		private void ShowGemPageBtnPress ()
		{
				// Reported to BuriedPoint on every press, even when already on this page.
				BuriedPoint.YouXiGongNengPoint(11);	//监听金币页菜单调用
				if (this.shopPage == 2) {
						//if it is already on the gem page, just return
						return;
				}
		
				this.shopPage = 2;
				showOnePage ();
		}

		private void ShowAddPowerPageBtnPress ()
		{
				BuriedPoint.YouXiGongNengPoint(10);	//监听购买体力页菜单调用
				if (this.shopPage == 3) {
						//if it is already on the add power page, just return
						return;
				}
		
				this.shopPage = 3;
				showOnePage ();
		}

		private void ShowFreeGetByVideoAdPageBtnPress ()
		{
				if (this.shopPage == 4) {
						//if it is already on the free get page, just return
						return;
				}
		
				this.shopPage = 4;
				showOnePage ();
		}

		/// <summary>
		/// Stops drag listening at once and raises the close sound, then hides the menu after 0.1 s
		/// through Invoke, which finds CloseSelf by its name string.
		/// </summary>
		public void CloseBtnPress ()
		{
				EndTouch ();

				//1)让主scene播放声音，播放菜单关闭时需要播放的音效
				closeMenuPlaySoundEvent ();
		
				//2)关闭自身
				Invoke ("CloseSelf", 0.1f);
		}
	
		/// <summary>
		/// Hides the shared objects that InitShopMenu activates, plus the menu itself; the next
		/// InitShopMenu shows them again.
		/// </summary>
		private void CloseSelf ()
		{
				if (topAddGemBtnAndAddPowerBtnObj != null) {
						topAddGemBtnAndAddPowerBtnObj.SetActive (false);
				}
		
				if (commonBgObj != null) {
						commonBgObj.SetActive (false);
				}
		
				if (closeMenuBtnObj != null) {
						closeMenuBtnObj.SetActive (false);
				}
		
				this.gameObject.SetActive (false);
		}
	
		//4 控制是否弹出购买购买处理菜单
		//1) 此函数用于控制变灰对象的是否显示
		private void GreyBgForIapShowOrNot (bool isShow)
		{
				greyBgObj_whenAskIap.SetActive (isShow);
		}
	
		//2) 此函数用于控制，页菜单上其它按钮是否被点击的函数
		private void pageBtnsAndCloseBtnStateBy (bool isShowPropChileMenu)
		{	
				// Passing true opens the child popup layer and disables every tab and the close
				// button so the popup is modal; false reverses it. Each prop popup opens and
				// closes through this.
				childMenuInPropPageAnchorCamera.gameObject.SetActive (isShowPropChileMenu);
				
				iapPageNameObj.GetComponent<tk2dButton> ().enabled = !isShowPropChileMenu;
				propPageNameObj.GetComponent<tk2dButton> ().enabled = !isShowPropChileMenu;
				addPowerPageNameObj.GetComponent<tk2dButton> ().enabled = !isShowPropChileMenu;
				if (freeGetByVideoAdPageNameObj != null) {
					freeGetByVideoAdPageNameObj.GetComponent<tk2dButton> ().enabled = !isShowPropChileMenu;
				}
				closeMenuBtnObj.GetComponent<tk2dButton> ().enabled = !isShowPropChileMenu;

		}

		private void BuySpecialBagBtn1Press ()
		{
				// Each iap button covers the page with the grey background, remembers the product
				// and asks iapControl to buy; the cover stays until BuyIapSuccess or BuyIapFail.
				// iapControlObj must have been found at init.
				GreyBgForIapShowOrNot (true);
				theIapProductNo = iapControl.IapProductNo.SpecialBag_chaoZhi;
				iapControlObj.GetComponent<iapControl> ().BuyIap (theIapProductNo);
		}
	
		private void BuySpecialBagBtn2Press ()
		{
				GreyBgForIapShowOrNot (true);
				theIapProductNo = iapControl.IapProductNo.SpecialBag_haoHua;
				iapControlObj.GetComponent<iapControl> ().BuyIap (theIapProductNo);
		}
	
		private void BuyIapGem1BtnPress ()
		{
				GreyBgForIapShowOrNot (true);
				theIapProductNo = iapControl.IapProductNo.GemBag1;
				iapControlObj.GetComponent<iapControl> ().BuyIap (theIapProductNo);
		}
	
		private void BuyIapGem2BtnPress ()
		{
				GreyBgForIapShowOrNot (true);
				theIapProductNo = iapControl.IapProductNo.GemBag2;
				iapControlObj.GetComponent<iapControl> ().BuyIap (theIapProductNo);
		}
	
		private void BuyIapGem3BtnPress ()
		{
				GreyBgForIapShowOrNot (true);
				theIapProductNo = iapControl.IapProductNo.GemBag3;
				iapControlObj.GetComponent<iapControl> ().BuyIap (theIapProductNo);
		}
	
		private void BuyIapGem4BtnPress ()
		{
				GreyBgForIapShowOrNot (true);
				theIapProductNo = iapControl.IapProductNo.GemBag4;
				iapControlObj.GetComponent<iapControl> ().BuyIap (theIapProductNo);
		}
	
		private void BuyIapGem5BtnPress ()
		{
				GreyBgForIapShowOrNot (true);
				theIapProductNo = iapControl.IapProductNo.GemBag5;
				iapControlObj.GetComponent<iapControl> ().BuyIap (theIapProductNo);
		}
	
		private void BuyIapGem6BtnPress ()
		{
				GreyBgForIapShowOrNot (true);
				theIapProductNo = iapControl.IapProductNo.GemBag6;
				iapControlObj.GetComponent<iapControl> ().BuyIap (theIapProductNo);
		}
	
		//3
		private void BuyOnePropBtnPress (int propNo)
		{
				//0
				if (childMenuInPropPageAnchorCamera.gameObject.activeSelf) {
						// A child popup is open, so the tap is ignored.
						return;
				}
		
				//1、判断点击的按钮是否超出可绘制范围
				if (CheckTapItemIsOutOfItemsShowRect (propNo)) {
						// Rows even partly outside the visible area don't buy.
						return;
				}
		
				//2、
				thePropNo = propNo;
				// The id is derived as 400 + row number, e.g. row 3 gives 403; the id-aware
				// handler below takes the id from the row instead.
				theSeltPropId = 400 + thePropNo;

				int onePropPriceInShop = GameDate.GetOnePropPriceInShop (propNo);
		
				int currGemNum = BagControls.getBagData (PropBaseDataClass.PropID.gemStone);
		
				// Gems are deducted only when affordable and the prop would stay within its max;
				// the prop itself is added later in ShowBuyPropSuccessMenu.
				if (currGemNum >= onePropPriceInShop) {
						//have enough gems to buy the prop
						//when runs here,we need to check the prop will more then prop's max value or not
						if (!GameDate.CheckOnePropWillMoreThanMaxNumOrNot (thePropNo)) {
								currGemNum = currGemNum - onePropPriceInShop;
								BagControls.setBagData (PropBaseDataClass.PropID.gemStone, currGemNum);
								ShowBuyPropSuccessMenu ();
						} else {
								ShowWillMoreThanMaxPropNumMenu ();
						}
				} else {
						//not enough to buy the prop		
						pageBtnsAndCloseBtnStateBy (true);
						lessMoneyMenuObj_forPropPage.SetActive (true);
				}
		}

		
		/// <summary>
		/// Buys the one prop btn press with prop identifier.
		/// </summary>
		/// <param name="propNo">Prop no.</param>
		/// <param name="propId">Prop identifier.</param>
		private void BuyOnePropBtnPressWithPropId (int propNo, int propId)
		{
			//0
			if (childMenuInPropPageAnchorCamera.gameObject.activeSelf) {
				return;
			}

			//1、判断点击的按钮是否超出可绘制范围
			if (CheckTapItemIsOutOfItemsShowRect (propNo)) {
				return;
			}

			//2、
			thePropNo = propNo;
			theSeltPropId = propId;
			bool needReadShopItem = false;
			// When the shop list exists, price and max checks go by prop id, so the row-number
			// price computed just below is replaced by the whole price for that id.
			if (ItemShopBaseData.Instance != null && ItemShopBaseData.Instance.getItemShopList () != null) {
				needReadShopItem = true;
			}
			int propPrice = GameDate.GetOnePropPriceInShop (thePropNo);
			if (needReadShopItem) {
				propPrice = GameDate.GetPropWholePriceInShop (theSeltPropId);
			}
			int currGemNum = BagControls.getBagData (PropBaseDataClass.PropID.gemStone);
			
			// E.g. 50 gems and a whole price of 30: if the id is under its max, 20 gems are stored
			// and the success popup opens; with 20 gems the less-money popup opens instead.
			if (currGemNum >= propPrice) {
				//have enough gems to buy the prop
				//when runs here,we need to check the prop will more then prop's max value or not
				if ((!needReadShopItem && !GameDate.CheckOnePropWillMoreThanMaxNumOrNot (thePropNo)) 
					|| (needReadShopItem && !GameDate.CheckOnePropWillMoreThanMaxNumOrNotWithPropId(theSeltPropId))) {
					currGemNum = currGemNum - propPrice;
					BagControls.setBagData (PropBaseDataClass.PropID.gemStone, currGemNum);
					ShowBuyPropSuccessMenu ();
				} else {
					ShowWillMoreThanMaxPropNumMenu ();
				}
			} else {
				//not enough to buy the prop		
				pageBtnsAndCloseBtnStateBy (true);
				lessMoneyMenuObj_forPropPage.SetActive (true);
			}
			
		}

		///////////////////////////////////////////////////////////////////////////////////////////////
		//4
		private void BuyIapSuccess ()
		{
				// Acts only when the menu is active, iapControl's current product is one sold on
				// this page and iapControl is still waiting to add the reward, so other purchases
				// are ignored here.
				if (!myTrans.gameObject.activeSelf || !IsBuyIapNoInShop () || !iapControl.isWaittingAddIapReward) {
						return;
				}
				//1)
				GreyBgForIapShowOrNot (false);
		
				//2)取得玩家正在购买的是哪件商品
				theIapProductNo = iapControl.theIapProductNoInIapControl;
		
				//3)给玩家弹出购买礼包成功的菜单
				ShowBuyIapSuccessMenu ();
		}
	
		private void BuyIapFail ()
		{
				// A failure only removes the grey cover; no popup is shown.
				if (!myTrans.gameObject.activeSelf || !IsBuyIapNoInShop ()) {
						return;
				}
		
				GreyBgForIapShowOrNot (false);
		}
	
		//4-1
		private bool IsBuyIapNoInShop ()
		{
				// True for the six gem bags, their _ios variants and the two special bags; any
				// other product is treated as not bought from this shop.
				if (iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.GemBag1 
					&& iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.GemBag2
					&& iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.GemBag3
					&& iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.GemBag4
					&& iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.GemBag5
					&& iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.GemBag6
					
					&& iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.GemBag1_ios
					&& iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.GemBag2_ios
					&& iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.GemBag3_ios
					&& iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.GemBag4_ios
					&& iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.GemBag5_ios
					&& iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.GemBag6_ios
					
					&& iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.SpecialBag_chaoZhi
					&& iapControl.theIapProductNoInIapControl != iapControl.IapProductNo.SpecialBag_haoHua
					) {
						return false;
				}
		
				return true;
		}
	
		//4-2
		private void ShowBuyIapSuccessMenu ()
		{		 
				//0、声音
				playWindowSoundEvent ();
		
				//1、添加奖励
				iapControl.AddRewardForOneIap (theIapProductNo);
		
				//2
				if (iapBuySuccessMenuObj == null) {
						// Created once under this menu at z −8; its sound event is subscribed only
						// here, so reusing the popup adds no duplicate subscribers.
						iapBuySuccessMenuObj = Instantiate (Resources.Load ("iapBuySuccessMenuPfb_byj"))as GameObject;
						iapBuySuccessMenuObj.transform.parent = this.transform;
						iapBuySuccessMenuObj.transform.localPosition = new Vector3 (0f, 0f, -8);
						iapBuySuccessMenuObj.GetComponent<iapBuySuccessMenu> ().theBtnViewCamera = topCamera;
						iapBuySuccessMenuObj.GetComponent<iapBuySuccessMenu> ().playCancelSoundEvent += PlayClosePopMenuSound;
				} 
		
				iapBuySuccessMenuObj.SetActive (true);
				iapBuySuccessMenuObj.GetComponent<iapBuySuccessMenu> ().InitIapSuccessMenu (theIapProductNo, this.transform.gameObject, null);
		
		
				//3
				UpdateAllShowGemObjs ();
				UpdateAllNutrientObjs();
				
				//check have achievement need to menu pop up or not.
				if (theIapProductNo == iapControl.IapProductNo.SpecialBag_chaoZhi 
						|| theIapProductNo == iapControl.IapProductNo.SpecialBag_haoHua) {
					CheckIsShowAchiCompleteMenu ();
				}	
				CheckIsShowDoubleRewardSigns ();
		}
	
		//4-3
		private void ShowBuyPropSuccessMenu ()
		{
				//1 add reward for hero
				int bougthPropNum = GameDate.GetOnePropNumInShop (theSeltPropId);

				AddRewardForOneProp (bougthPropNum);
		
				//2、
				int propBuyBtnBg_no = thePropNo - 1;
				if (thePropNo == 1) {
						propBuyBtnBg_no = 1;
				} else if (thePropNo == 2) {
						propBuyBtnBg_no = 0;
				}
				bool needReadShopItem = false;
				if (ItemShopBaseData.Instance != null && ItemShopBaseData.Instance.getItemShopList () != null) {
					needReadShopItem = true;
				}
				//获得道具购买菜单左边的图
				string iconPgName = !needReadShopItem ? GameDate.propIcoSptNamesArr_new [propBuyBtnBg_no] : GameDate.GetPropIcoSptNameInShop (theSeltPropId);
				
				//3、
				pageBtnsAndCloseBtnStateBy (true);
		
				//4、
				playWindowSoundEvent ();
		
				if (propBuySuccessMenuObj == null) {
						// Placed at the less-money popup's parent and position; its close event
						// goes to ClosePropBuySuccessMenu, which re-enables the tabs.
						propBuySuccessMenuObj = Instantiate (Resources.Load ("propBuySuccessMenuPfb"))as GameObject;
						propBuySuccessMenuObj.transform.parent = lessMoneyMenuObj_forPropPage.transform.parent;
						propBuySuccessMenuObj.transform.position = lessMoneyMenuObj_forPropPage.transform.position;
						propBuySuccessMenuObj.GetComponent<propBuySuccessMenu> ().theBtnViewCamera = childMenuInPropPageAnchorCamera;
						propBuySuccessMenuObj.GetComponent<propBuySuccessMenu> ().playCancelSoundEvent += ClosePropBuySuccessMenu;
				} 
		
				propBuySuccessMenuObj.SetActive (true);
				propBuySuccessMenuObj.GetComponent<propBuySuccessMenu> ().InitPropSuccessMenu (iconPgName, bougthPropNum);
		
				//5、
				UpdateAllShowGemObjs ();
		
				UpdateAllNutrientObjs();

				//check have achievement need to menu pop up or not.
				if (theSeltPropId == 402 || theSeltPropId == 401) {
						CheckIsShowAchiCompleteMenu ();
				}
		}
	
		private void ShowWillMoreThanMaxPropNumMenu ()
		{
				// Gems are left untouched; the popup text comes from GameDate by prop id and is
				// split at length − 6, e.g. a 20-character text splits at 14.
				pageBtnsAndCloseBtnStateBy (true);
				willMoreThanMaxNumMenuObj.SetActive (true);
		
				//set text
				string theText = GameDate.GetOnePropWillMoreThanMaxNumText (theSeltPropId);
				int lastIndex = theText.Length - 6;
		
				//seperate theText to desc_top and desc_bottom
				GameDate.SetOneTextMesh (willMoreThanTextObj.GetComponent<TextMesh> (), theText, lastIndex);
		}
	
		/// <summary>
		/// Closes the max-number popup and re-enables the tabs.
		/// </summary>
		private void CloseWillMoreThanMenuBtnPress ()
		{
				pageBtnsAndCloseBtnStateBy (false);
				willMoreThanMaxNumMenuObj.SetActive (false);
		}

		private void CheckIsShowAchiCompleteMenu ()
		{
				if (achiCheckObj.Instance != null) {
						achiCheckObj.Instance.CheckAndShowCompleteAchiMenu(GameDate.AchievementIdName.BuyLeiDa100);
				}
		}
	
		private void AddRewardForOneProp (int propNum)
		{
				// Routes the amount by prop id: 402 and 401 add to their totals and achievement
				// progress, while 403, 404 and 405 go to their own GameDate counters; any other id
				// adds nothing.
				if (theSeltPropId == 402) {
						int totalBombNum = GameDate.GetTotalBombNums () + propNum;
						GameDate.SetTotalBombNums (totalBombNum);
						//achievement
						GameDate.UpdateOneAchiCurrNum (GameDate.AchievementIdName.BuyBomb100, propNum);

				} else if (theSeltPropId == 401) {
						int totalLeiDaNum = GameDate.GetTotalLeiDaNums () + propNum;
						GameDate.SetTotalLeiDaNums (totalLeiDaNum);
						//achievement
						GameDate.UpdateOneAchiCurrNum (GameDate.AchievementIdName.BuyLeiDa100, propNum);
				} else if(theSeltPropId == 403){
					GameDate.UpdateTotalPropNumsForAddStepsForOne(propNum);
				}else if(theSeltPropId == 404){
					GameDate.UpdateTotalPropNumsForHeroPosTrans(propNum);
					 BuriedPoint.CollectGemItemPoint (3);	//主角移动从此商店购入
				}else if(theSeltPropId == 405){
					GameDate.UpdateTotalPropNumsForTorch(propNum);
					 BuriedPoint.CollectGemItemPoint (4);	//火炬购入处
				}
		}

		private void ClosePropBuySuccessMenu ()
		{
				// Re-enables the tabs before playing the cancel sound.
				pageBtnsAndCloseBtnStateBy (false);
		
				//play the cancel sound
				playCancelSoundEvent ();
		}

		private void PlayClosePopMenuSound ()
		{
				playCancelSoundEvent ();
		}

		private void CancelBtnPressInLessMenu ()
		{
				// Closes the less-money popup without a purchase.
				PlayClosePopMenuSound ();
				pageBtnsAndCloseBtnStateBy (false);
				lessMoneyMenuObj_forPropPage.SetActive (false);
		}
	
		private void OkBtnPressInLessMenu ()
		{
				pageBtnsAndCloseBtnStateBy (false);
				lessMoneyMenuObj_forPropPage.SetActive (false);
				// Sends the player to the iap page to get more gems.
				ShowIapPageBtnPress ();
		}

		private void ShowRewardForRandomYfBag ()
		{
				// Only acts when a randomYfBagGetMenu object exists and the current scene is Shop.
				if (GameObject.Find ("randomYfBagGetMenu") != null && GameDate.GetCurrentSceneIndex () == GameDate.SceneName.Shop) {
						GameObject.Find ("randomYfBagGetMenu").GetComponent<randomYfBagGetMenu> ().InitSelf (topCamera, this.transform.gameObject, null);
				}
		}
	
		private void InitAddPowerPage ()
		{
				// Both branches show the label when it is assigned.
				if (clientTelLabelObj_powerPage_android != null) {
						if (GameDate.IsAllowShowClientTelphoneSpt ()) {
								clientTelLabelObj_powerPage_android.SetActive (true);
						} else {
								clientTelLabelObj_powerPage_android.SetActive (true);
						}
				}
		
				// Initialises the add-power page and subscribes to its events; runs only from
				// first init. Its close-to-shop event switches to the iap page, and its turntable
				// event closes the shop.
				addPowerPageObj.GetComponent<addPowerMenu> ().InitAddPowerMenu ();
				addPowerPageObj.GetComponent<addPowerMenu> ().closAddPowerMenuBtnToShopEvent += SetBigLvSceneStateShowShop;
				addPowerPageObj.GetComponent<addPowerMenu> ().closAddPowerMenuBtnEvent += SetBigLvSceneStateNormal;
				addPowerPageObj.GetComponent<addPowerMenu> ().closeShopToTurnTableSceneEvent += CloseAddPowerPageAndShopSceneToTurnTableScene;
				addPowerPageObj.GetComponent<addPowerMenu> ().updateTotalGemEvent += UpdateAllShowGemObjs;
				addPowerPageObj.GetComponent<addPowerMenu> ().closeChildMenuPlaySoundEvent += PlaySoundOfCancelS;
		}
	
		private void SetBigLvSceneStateShowShop ()
		{
				ShowIapPageBtnPress ();
		}

		private void SetBigLvSceneStateNormal ()
		{
		}

		/// <summary>
		/// Refreshes the top bar and raises updateTotalGemEvent for the host scene; the add-power
		/// and free-get pages also call it through their gem events.
		/// </summary>
		private void UpdateAllShowGemObjs ()
		{
				if (topAddGemBtnAndAddPowerBtnObj != null) {
						topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI> ().UpdateGem ();
				}
				updateTotalGemEvent ();
		}
		
		private void UpdateAllNutrientObjs(){
				// Requires mainMenu.Instance to be set; refreshes the scene's nutrient total and
				// then the top bar.
				mainMenu.Instance.UpdateTotalNutrientInBigLvScene ();
				if (topAddGemBtnAndAddPowerBtnObj != null) {
						topAddGemBtnAndAddPowerBtnObj.GetComponent<TopUI> ().UpdateNutrient ();
				}		
		}

		private void PlaySoundOfCancelS ()
		{
				playCancelSoundEvent ();
		}

		/// <summary>
		/// Closes with the same delay as CloseBtnPress but without the close sound, and raises the
		/// turntable event right away, before the menu is hidden.
		/// </summary>
		private void CloseAddPowerPageAndShopSceneToTurnTableScene ()
		{
				EndTouch ();				

				//1)关闭自身
				Invoke ("CloseSelf", 0.1f);
		
				//2 close shop menu scene to turntable scene.
				closeShopToTurnTableSceneEvent ();
		}

		private void InitFreeGetPage ()
		{
				// The free-get page is optional; when it is assigned, its gem, nutrient and sound
				// events are wired once.
				if (freeGetByVideoAdPageObj == null) {
						return;
				}
		
				freeGetByVideoAdPageObj.GetComponent<showVideoAdPageMenu> ().InitFreeGetByVideoAdMenu ();
				freeGetByVideoAdPageObj.GetComponent<showVideoAdPageMenu> ().updateTotalGemEvent += UpdateAllShowGemObjs;
				freeGetByVideoAdPageObj.GetComponent<showVideoAdPageMenu> ().updateTotalNutrientEvent += UpdateAllNutrientObjs;
				freeGetByVideoAdPageObj.GetComponent<showVideoAdPageMenu> ().OpenChildMenuPlaySoundEvent += PlayWindowSoundFun;
				freeGetByVideoAdPageObj.GetComponent<showVideoAdPageMenu> ().closeChildMenuPlaySoundEvent += PlaySoundOfCancelS;
		}
	
		private void PlayWindowSoundFun ()
		{
				playWindowSoundEvent ();
		}
	
		///////////////////////////////////////////////////////////////////
		//此函数是用于处理道具页面位置当从游戏场景中进入到商店菜单时，它的位置不是默认位置，而是用户上次拖动的位置。
		private Vector3 GetLastStoreListObjLocalPos ()
		{
				//从PlayerPrefs中读取上次保存的位置，默认值为-1
				float tempPosX = PlayerPrefs.GetFloat ("lastStorePropListObjLocalPosX_dx", -1);
				float tempPosY = PlayerPrefs.GetFloat ("lastStorePropListObjLocalPosY_dx", -1);
				float tempPosZ = PlayerPrefs.GetFloat ("lastStorePropListObjLocalPosZ_dx", -1);			
				Vector3 tempLocalPos = new Vector3 (tempPosX, tempPosY, tempPosZ);
		
				// Returns the list's saved local position. A value of −1 on all three axes means
				// nothing was saved and gives the down limit; a saved y below the down limit or
				// above the top limit is replaced by that limit's full local position. E.g. saved
				// y 500 with top limit y 95 returns the top limit position.
				if (tempLocalPos.x == -1 && tempLocalPos.y == -1 && tempLocalPos.z == -1) {
						tempLocalPos = new Vector3 (downLimitPosObj_list.transform.localPosition.x,
			                            downLimitPosObj_list.transform.localPosition.y,
			                            downLimitPosObj_list.transform.localPosition.z);
				} else if (tempLocalPos.y < downLimitPosObj_list.transform.localPosition.y) {
						tempLocalPos = new Vector3 (downLimitPosObj_list.transform.localPosition.x,
			                            downLimitPosObj_list.transform.localPosition.y,
			                            downLimitPosObj_list.transform.localPosition.z);
				} else if (tempLocalPos.y > topLimitPosObj_list.transform.localPosition.y) {
						tempLocalPos = new Vector3 (topLimitPosObj_list.transform.localPosition.x,
			                            topLimitPosObj_list.transform.localPosition.y,
			                            topLimitPosObj_list.transform.localPosition.z);
				}
				
				return tempLocalPos;
		}
	
		private void SetLastStoreListObjLocalPos (Vector3 localPos)
		{
				// Writes the same three keys that GetLastStoreListObjLocalPos reads.
				PlayerPrefs.SetFloat ("lastStorePropListObjLocalPosX_dx", localPos.x);
				PlayerPrefs.SetFloat ("lastStorePropListObjLocalPosY_dx", localPos.y);
				PlayerPrefs.SetFloat ("lastStorePropListObjLocalPosZ_dx", localPos.z);
		}

		/// <summary>
		/// Adds the drag handlers only when not already listening; e.g. two StartTouch calls in a
		/// row leave start 1 and end 0, because the second returns early.
		/// </summary>
		public void StartTouch ()
		{
				if (startTouch_num > endTouch_num) {        
						return;
				}
	
				startTouch_num++;

				IT_Gesture.onDraggingStartE += OnDraggingStart;
				IT_Gesture.onDraggingE += OnDragging;
				IT_Gesture.onDraggingEndE += OnDraggingEnd;
		}
	
		/// <summary>
		/// Removes the handlers only while listening, so the repeated calls from page switches,
		/// closing and OnDestroy have no further effect.
		/// </summary>
		public void EndTouch ()
		{
				if (endTouch_num >= startTouch_num) {
						return;
				}
				endTouch_num++;
	
				IT_Gesture.onDraggingStartE -= OnDraggingStart;
				IT_Gesture.onDraggingE -= OnDragging;
				IT_Gesture.onDraggingEndE -= OnDraggingEnd;
		}
	
		/// <summary>
		/// Records the drag start in topCamera world space plus the time, for tap detection at drag
		/// end.
		/// </summary>
		private void OnDraggingStart (DragInfo dragInfo)
		{
				if (endTouch_num >= startTouch_num || childMenuInPropPageAnchorCamera.gameObject.activeSelf) {
						return;
				}
	
				hitPoint = topCamera.ScreenToWorldPoint (dragInfo.pos);
				touchDownPos = hitPoint;
				touchDownTime = Time.time;
		}
	
		/// <summary>
		/// Moves the list by the y change since the last sample; e.g. previous y 100 and current
		/// 112 moves it up 12.
		/// </summary>
		private void OnDragging (DragInfo dragInfo)
		{
				if (endTouch_num >= startTouch_num || childMenuInPropPageAnchorCamera.gameObject.activeSelf) {
						return;
				}
	
				Vector3 currPnt = topCamera.ScreenToWorldPoint (dragInfo.pos);
				if (currPnt.y > hitPoint.y) {	//drag up
		    			
						illsMoveDirY (currPnt.y - hitPoint.y);
							
				} else if (currPnt.y < hitPoint.y) {	//drag down
				
						illsMoveDirY (currPnt.y - hitPoint.y);
							
				} else {
				}
				hitPoint = currPnt;
		}
	
		/// <summary>
		/// Applies the last y change unless the drag counts as a quick tap on the close button,
		/// then saves the list position; that tap case returns before saving.
		/// </summary>
		private void OnDraggingEnd (DragInfo dragInfo)
		{
				if (childMenuInPropPageAnchorCamera.gameObject.activeSelf) {
						return;
				}
        		
				Vector3 currPnt = topCamera.ScreenToWorldPoint (dragInfo.pos);
				if (currPnt.y > hitPoint.y) {	//drag up
						if (IsTouchBtnsRect (currPnt)) {
								return;
						}
		    			
						illsMoveDirY (currPnt.y - hitPoint.y);
			
				} else if (currPnt.y < hitPoint.y) {	//drag down
						if (IsTouchBtnsRect (currPnt)) {
								return;
						}
				
						illsMoveDirY (currPnt.y - hitPoint.y);
			
				} else {
				}
		
				//save the last store list obj local pos
				SetLastStoreListObjLocalPos (propItemsParentObj.transform.localPosition);
		}

		/// <summary>
		/// A move that would leave the range is dropped entirely rather than clamped to the limit.
		/// </summary>
		private void illsMoveDirY (float dragDisY)
		{	
				//三、判斷拖動后是否已經超出上下限
				if (IsOutOfDragRange (dragDisY)) {
						return;
				}
		
				//四、位移
				propItemsParentObj.transform.position = new Vector3 (propItemsParentObj.transform.position.x,
		                                                     propItemsParentObj.transform.position.y + dragDisY,
		                                                     propItemsParentObj.transform.position.z);
		
				//五、设置上下箭头显示逻辑
				CheckShowUpOrDownArrowSign ();
		}

		private bool IsOutOfDragRange (float moveDisY)
		{
				// The list may go up to 20 beyond either limit; e.g. a top limit at y 95 allows up
				// to 115.
				if (propItemsParentObj.transform.position.y + moveDisY > topLimitPosObj_list.transform.position.y + 20 ||
			propItemsParentObj.transform.position.y + moveDisY < downLimitPosObj_list.transform.position.y - 20) {
						return true;
				}
		
				return false;
		}

		//为了让购买之后拖动时能够判断出与购买页的返回按钮的范围对象的矩形上是否有被点击
		private bool IsTouchBtnsRect (Vector3 currPnt)
		{
				// A hit needs the point inside a 44 × 44 box centred on the close button, at most
				// 0.6 s since drag start and at most 20 of movement on each axis.
				bool isTouchBtnsRect = false;
		
				float returnBtnPgWidth = 44;
				float returnBtnPgHeight = 44;
				float returnBtnPg_pntX = closeMenuBtnObj.transform.position.x - returnBtnPgWidth * 0.5f;
				float returnBtnPg_pntY = closeMenuBtnObj.transform.position.y + returnBtnPgHeight * 0.5f;
		
				if (currPnt.x >= returnBtnPg_pntX && currPnt.x <= (returnBtnPg_pntX + returnBtnPgWidth)
			&& currPnt.y >= (returnBtnPg_pntY - returnBtnPgHeight) && currPnt.y <= returnBtnPg_pntY
			&& Time.time - touchDownTime <= 0.6f && Mathf.Abs (currPnt.x - touchDownPos.x) <= 20 && Mathf.Abs (currPnt.y - touchDownPos.y) <= 20) {
						isTouchBtnsRect = true;
				} else {
				}
		
				return isTouchBtnsRect;
		}
	
		private bool CheckTapItemIsOutOfItemsShowRect (int propNo)
		{
				bool isOutOfRang = false;
		
				// Row index is propNo − 1, except propNo 5, which also maps to index 3.
				int thePgItemNo = propNo - 1;
				if (propNo == 5) {
						thePgItemNo--;
				}
				Vector3 theBuyBtnItemPos = propItemsArr [thePgItemNo].GetComponent<propBuyItemPfb> ().buyBtnObj.transform.position;
				// Row height is 0.88 × sprite height, centred on the buy button. E.g. button y 0
				// and sprite height 100 give top 44 and bottom −44; with a visible top of 40 the
				// row straddles it, so the tap is refused.
				float itemH = 0.88f * propItemsArr [thePgItemNo].GetComponent<tk2dSlicedSprite> ().dimensions.y;
				float itemTopY = theBuyBtnItemPos.y + itemH * 0.5f;
				float itemBtmY = theBuyBtnItemPos.y - itemH * 0.5f;
		
				// The four cases cover rows wholly below, wholly above or straddling either edge,
				// so only rows fully inside the visible area can be bought.
				if (itemTopY <= downLimitPosObj_showRect.transform.position.y) {
						isOutOfRang = true;
				} else if (itemBtmY >= topLimitPosObj_showRect.transform.position.y) {
						isOutOfRang = true;
				} else if (itemTopY > topLimitPosObj_showRect.transform.position.y 
			&& itemBtmY <= topLimitPosObj_showRect.transform.position.y) {
						isOutOfRang = true;
				} else if (itemTopY >= downLimitPosObj_showRect.transform.position.y 
			&& itemBtmY < downLimitPosObj_showRect.transform.position.y) {
						isOutOfRang = true;
				}
				return isOutOfRang;
		}
	
		//此方法专门用于动态地刷新上下箭头的显示逻辑。
		//这里的代码还需要在启动时调用一次，这样才能在显示或是重新加载时动态地刷新上下箭头的状态。
		private void CheckShowUpOrDownArrowSign ()
		{		
				// Hides both arrows, then shows the down arrow if any row lies fully below the
				// visible area and the up arrow if any row lies fully above it, stopping once both
				// are on. It uses a fixed row height, not the sprite's.
				if (upArrowSignObj_propPage == null || downArrowSigObj_propPage == null) {
						return;
				}
		
				//1、部分设置上下箭头显示逻辑释放前的准备工作
				upArrowSignObj_propPage.SetActive (false);
				downArrowSigObj_propPage.SetActive (false);
				//---》一、若有item在可视区域上下限外，显示对应方向的箭头
				//1、设置上下箭头显示逻辑
				for (int i = 0; i < propItemsArr.Length; i++) {
						Vector3 theBuyBtnItemPos = propItemsArr [i].GetComponent<propBuyItemPfb> ().buyBtnObj.transform.position;
						float itemH = 96.8f;
						float itemTopY = theBuyBtnItemPos.y + itemH * 0.5f;
						float itemBtmY = theBuyBtnItemPos.y - itemH * 0.5f;
			
						if (itemTopY <= downLimitPosObj_showRect.transform.position.y) {
								//--->bottom:	
								downArrowSigObj_propPage.SetActive (true);
				
						} else if (itemBtmY >= topLimitPosObj_showRect.transform.position.y) {
								//--->top
								upArrowSignObj_propPage.SetActive (true);
				
						} 
			
						if (upArrowSignObj_propPage.activeSelf && downArrowSigObj_propPage.activeSelf) {
								break;
						}
				}
		}
}
