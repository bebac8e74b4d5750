/*
 * Shows a popup for purchases whose rewards still have to be handed out and displayed, one product
 * at a time. InitBuDanMenu takes a product number, makes the GameDate, iapControl and in-game
 * reward calls, then lays out the reward icons and count labels for that product. Pressing OK
 * plays the cancel sound through an event and, after 0.1 seconds, asks the owner through
 * checkIsHasNextBuDanIapEvent for another product. A non-negative answer re-runs InitBuDanMenu on
 * this same menu; a negative one raises closeSelfMenuEvent and hides the menu. Products with
 * nothing to show skip the layout and go straight to that check.
 */
using UnityEngine;
using DG.Tweening;

public class buDanMenu : MonoBehaviour {

	/// <summary>
	/// Both this and okBtnObj must carry a tk2dButton, because the first InitBuDanMenu call reads
	/// that component to set its view camera.
	/// </summary>
	public GameObject greyBgObj;
	public GameObject okBtnObj;

	/// <summary>
	/// Exactly one of the two titles is active after InitIcosAndNumLabels, chosen by whether
	/// PlatformInterface reports isWxPaying() as 1.
	/// </summary>
	public GameObject titleObj_notForWX;
	public GameObject titleObj_forWX;
	/// <summary>
	/// Reward icon slots. Each entry must hold a tk2dSprite, and index i pairs with
	/// numsLabelArr[i]. The multi-reward bags fill slots by index, so this array needs at least as
	/// many entries as the longest reward list in iapControl.
	/// </summary>
	public GameObject[] icoObjArr;
	/// <summary>
	/// Count labels, each with a numsDsp component. Only the parent transform of entry 0 is moved,
	/// by ResetIco1NumLabelPos, to line up the first icon's number.
	/// </summary>
	public GameObject[] numsLabelArr;

	/// <summary>
	/// The owner must subscribe to all three events before OK is pressed or a zero-count product
	/// arrives, because they are invoked with no null check.
	/// </summary>
	public event playCancelSoundHandleEvent playCancelSoundEvent;
	public event checkIsHasNextBuDanIapHandleEvent checkIsHasNextBuDanIapEvent;
	public event closeSelfMenuHandleEvent closeSelfMenuEvent;

	/// <summary>
	/// Optional. When set, it is given to both buttons on the first InitBuDanMenu call; when null,
	/// the buttons keep the camera they already have.
	/// </summary>
	public Camera theBtnViewCamera;

	/// <summary>
	/// These three sprite scales are filled once in InitBuDanMenu and stay zero vectors until then;
	/// every path that applies them runs after that setup.
	/// </summary>
	private Vector3 gemOrYfSptScale;
	private Vector3 propSptScale;
	private Vector3 pcSptScale;

	/// <summary>
	/// The product currently being rewarded and displayed. InitBuDanMenu replaces it on each call,
	/// including calls chained from CheckIsHideSelfMenu.
	/// </summary>
	private iapControl.IapProductNo successIapNo;

	/// <summary>
	/// Guards the one-time camera and scale setup, so repeated InitBuDanMenu calls for queued
	/// products do not redo it.
	/// </summary>
	private bool hasInitSelf;

	/// <summary>
	/// The handler returns the next queued product number as an int. Any negative value means
	/// nothing is left, and the menu closes.
	/// </summary>
	public delegate int checkIsHasNextBuDanIapHandleEvent();
	public delegate void closeSelfMenuHandleEvent();

	public delegate void playCancelSoundHandleEvent();//播放取消音效的事件

	/// <summary>
	/// Entry point for each product, and also the re-entry point for every queued one. The GameDate
	/// and iapControl calls run for every product, even those that show no icons. The double-reward
	/// flag is cleared only after the display has read it.
	/// </summary>
	public void InitBuDanMenu(iapControl.IapProductNo theIapProductNo) {
		
		successIapNo = theIapProductNo;

		// This setup runs on the first call only; later calls for chained products go straight to
		// the reward steps below.
		if (hasInitSelf == false) {
			if (theBtnViewCamera != null) {
				greyBgObj.GetComponent<tk2dButton> ().viewCamera = theBtnViewCamera;
				okBtnObj.GetComponent<tk2dButton> ().viewCamera = theBtnViewCamera;
			}

			gemOrYfSptScale = new Vector3(1f, 1f, 1f);
			propSptScale = new Vector3(0.8f, 0.8f, 1f);
			pcSptScale = new Vector3(0.6f, 0.6f, 1f);

			hasInitSelf = true;
		}

		// Runs before any reward is added, for each product passed in, whether it came from the
		// outside caller or from the chain.
		GameDate.SubFirstBuDanIapNoInIapNosString();

		iapControl.AddRewardForOneIap(successIapNo);

		// This adds the local extras on top of the iapControl call above. Some products, such as
		// the gem bags, get nothing more here.
		AddRewardForOneIapInGame(successIapNo);

		// If the product has nothing to display, this call may re-enter InitBuDanMenu for the next
		// product before returning here.
		InitIcosAndNumLabels ();
		// Cleared after display so that a doubled view applies only to this one product and not to
		// any later purchase. The gem-bag and special-bag displays read it as a x2 multiplier.
		iapBuySuccessMenu.isNeedShowDoubleRewardNums = false;
	}

	/// <summary>
	/// Picks the title, then either hands off to CheckIsHideSelfMenu for products with no icons or
	/// lays out the slots and fills them. Layout must come first, because it deactivates every slot
	/// before activating the first showPrdNum.
	/// </summary>
	private void InitIcosAndNumLabels() {
		if (PlatformInterface.getInstance ().isWxPaying () == 1) {
			titleObj_notForWX.SetActive (false);
			titleObj_forWX.SetActive (true);
		}
		else {
			titleObj_notForWX.SetActive (true);
			titleObj_forWX.SetActive (false);
		}

		int showPrdNum = GetShowProductNum (successIapNo);
		// Zero means nothing to show. The menu then moves on right away, to the next queued
		// product or to closing, with no OK press needed.
		if (showPrdNum == 0) {
			CheckIsHideSelfMenu ();
			return;
		}
		else {
			SetIcoArrPos (showPrdNum);
		}

		SetIcoSptAndNum (successIapNo);
	}

	/// <summary>
	/// Only plays when a mainMenu instance exists, so scenes without it stay silent instead of
	/// failing.
	/// </summary>
	private void ToPlayUnlockPcSound(int pcType){
		if (mainMenu.Instance != null) {
			mainMenu.Instance.PlaySoundOfUnlockOnePc (pcType);
		}
	}

	//===========================
	//--------------------------
	//
	//添加玩家道具（仅APP中使用，在游戏关卡中）
	//
	//--------------------------
	//===========================
	private void AddRewardForOneIapInGame(iapControl.IapProductNo theIapProductNo) {

		// Each branch adds to one stored total and returns, so a product matches at most one
		// branch. Products not listed here fall through and get nothing.
		if (theIapProductNo == iapControl.IapProductNo.BuyLeiDaInGame) {
			int leiDaNum = GameDate.GetTotalLeiDaNums () + 1;
			GameDate.SetTotalLeiDaNums (leiDaNum);
			return;
		}

		if (theIapProductNo == iapControl.IapProductNo.BuyBombInGame) {
			int bombNum = GameDate.GetTotalBombNums () + 1;
			GameDate.SetTotalBombNums (bombNum);
			return;
		}

		if (theIapProductNo == iapControl.IapProductNo.BuyBombInGame_2rmb) {
			// The bomb packs add iapControl's per-pack counts. SetPropRewardBuyInGame shows those
			// same constants, so the amount granted and the amount shown stay equal.
			int bombNum = GameDate.GetTotalBombNums () + iapControl.iapRewardNum_BuyBombInGame_2rmb_android;
			GameDate.SetTotalBombNums (bombNum);
			return;
		}

		if (theIapProductNo == iapControl.IapProductNo.BuyBombInGame_10rmb) {
			int bombNum = GameDate.GetTotalBombNums () + iapControl.iapRewardNum_BuyBombInGame_10rmb_android;
			GameDate.SetTotalBombNums (bombNum);
			return;
		}

		if (theIapProductNo == iapControl.IapProductNo.AddStepsForOneInGame) {
			GameDate.UpdateTotalPropNumsForAddStepsForOne (1);
			return;
		}

		if (theIapProductNo == iapControl.IapProductNo.HeroPosTransPropInGame) {
			GameDate.UpdateTotalPropNumsForHeroPosTrans (1);
			return;
		}

		if (theIapProductNo == iapControl.IapProductNo.BuyTorchInGame) {
			GameDate.UpdateTotalPropNumsForTorch (1);
			return;
		}

		// These products return without any local grant in this method.
		if ((theIapProductNo == iapControl.IapProductNo.GemBag1)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag2)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag3)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag4)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag5)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag6)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag1_ios)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag2_ios)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag3_ios)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag4_ios)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag5_ios)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag6_ios)
			|| (theIapProductNo == iapControl.IapProductNo.SpecialBag_chaoZhi)
			|| (theIapProductNo == iapControl.IapProductNo.SpecialBag_haoHua)
			|| (theIapProductNo == iapControl.IapProductNo.TiYanBag_1Jiao)
			|| (theIapProductNo == iapControl.IapProductNo.pcTiYanLiBao_yangCong)) {

			return;
		}

		// The gems granted are 20 times the product's price constant; a price constant of 6 would
		// add 120 gems. SetPowerReward and SetBuDanRewardWithGem show the same products' amounts
		// with the same formula, so both must change together.
		if (theIapProductNo == iapControl.IapProductNo.PowerRecover) {
			BagControls.updateBagData (PropBaseDataClass.PropID.gemStone, iapControl.iapPrice_powerRecover * 20);
			return;
		}

		if (theIapProductNo == iapControl.IapProductNo.PowerInfinite) {
			BagControls.updateBagData (PropBaseDataClass.PropID.gemStone, iapControl.iapPrice_powerInfinite * 20);
			return;
		}

		if (theIapProductNo == iapControl.IapProductNo.PowerUpLimitAdd3) {
			BagControls.updateBagData (PropBaseDataClass.PropID.gemStone, iapControl.iapPrice_powerUpLimitAdd3 * 20);
			return;
		}

		if (theIapProductNo == iapControl.IapProductNo.AddStepsForFive) {
			BagControls.updateBagData (PropBaseDataClass.PropID.gemStone, iapControl.iapPrice_AddStepsForFive * 20);
			return;
		}

		if (theIapProductNo == iapControl.IapProductNo.UnlockLaJiao) {
			BagControls.updateBagData (PropBaseDataClass.PropID.gemStone, iapControl.iapPrice_UnlockLaJiao * 20);
			return;
		}

		if (theIapProductNo == iapControl.IapProductNo.ThreeKeys_inNineBox) {
			BagControls.updateBagData (PropBaseDataClass.PropID.gemStone, iapControl.iapPrice_threeKeysInNineBox * 20);
			return;
		}
	}

	/// <summary>
	/// Returns how many icon slots the product uses: 0 (hide and continue), 1, 2, 4 or 6. Products
	/// not listed also get 0. The value feeds SetIcoArrPos, and the fill methods then write that
	/// many slots by index.
	/// </summary>
	private int GetShowProductNum(iapControl.IapProductNo theIapProductNo) {

		int productNum = 0;

		// The enum's default value is listed with the limited-time and other products that have no
		// icon layout here, so an unset product number shows nothing.
		if ((theIapProductNo == default(iapControl.IapProductNo)
			|| (theIapProductNo == iapControl.IapProductNo.Rmb3Bag_limitTimeBagActivity)
			|| (theIapProductNo == iapControl.IapProductNo.Rmb20Bag_limitTimeBagActivity)
			|| (theIapProductNo == iapControl.IapProductNo.Rmb1Bag_ios_limitTimeBagActivity)
			|| (theIapProductNo == iapControl.IapProductNo.Rmb3Bag_ios_limitTimeBagActivity)
			|| (theIapProductNo == iapControl.IapProductNo.UpToTopPcLv)
			|| (theIapProductNo == iapControl.IapProductNo.AddStepsForFive_2)
			|| (theIapProductNo == iapControl.IapProductNo.AddStepsForFive_3)
			|| (theIapProductNo == iapControl.IapProductNo.UnlockMoGu))) {
			productNum = 0;
		}
		else if ((theIapProductNo == iapControl.IapProductNo.GemBag1)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag2)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag3)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag4)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag5)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag6)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag1_ios)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag2_ios)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag3_ios)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag4_ios)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag5_ios)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag6_ios)) {
			productNum = 1;
		}
		else if ((theIapProductNo == iapControl.IapProductNo.BuyLeiDaInGame)
		        || (theIapProductNo == iapControl.IapProductNo.BuyBombInGame)
		        || (theIapProductNo == iapControl.IapProductNo.AddStepsForOneInGame)
		        || (theIapProductNo == iapControl.IapProductNo.BuyBombInGame_2rmb)
		        || (theIapProductNo == iapControl.IapProductNo.BuyBombInGame_10rmb)
		        || (theIapProductNo == iapControl.IapProductNo.BuyTorchInGame)
		        || (theIapProductNo == iapControl.IapProductNo.HeroPosTransPropInGame)) {
			
			productNum = 1;
		}
		else if (theIapProductNo == iapControl.IapProductNo.SpecialBag_chaoZhi
			|| theIapProductNo == iapControl.IapProductNo.SpecialBag_haoHua) {

			// Six slots for the two special bags. SetChaoZhiOrHaoHuaBagReward fills slots up to
			// the length of each bag's reward array.
			productNum = 6;
		}
		else if (theIapProductNo == iapControl.IapProductNo.TiYanBag_1Jiao) {//体验礼包
			productNum = 4;
		}
		else if (theIapProductNo == iapControl.IapProductNo.pcTiYanLiBao_yangCong) {
			productNum = 2;
		}
		else if ((theIapProductNo == iapControl.IapProductNo.PowerRecover)
			|| (theIapProductNo == iapControl.IapProductNo.PowerInfinite)
			|| (theIapProductNo == iapControl.IapProductNo.PowerUpLimitAdd3)) {
			productNum = 1;
		}
		else if (theIapProductNo == iapControl.IapProductNo.AddStepsForFive) {
			productNum = 1;
		}
		else if (theIapProductNo == iapControl.IapProductNo.UnlockLaJiao) {
			productNum = 1;
		}
		else if (theIapProductNo == iapControl.IapProductNo.ThreeKeys_inNineBox) {
			productNum = 1;
		}

		return productNum;
	}

	/// <summary>
	/// Hides every slot, then activates and positions the first showNum slots. Slots sit on a grid
	/// with 130 units between columns and 65 or 135 units from center for rows, all at z -1. Any
	/// count outside 1 to 7 leaves all slots hidden.
	/// </summary>
	private void SetIcoArrPos(int showNum) {
		// A null array skips the layout here. The fill methods still index icoObjArr directly
		// afterward.
		if (icoObjArr == null) {
			return;
		}
		
		int icoArrLen = icoObjArr.Length;
		for (int i = 0; i < icoArrLen; i++) {
			icoObjArr[i].SetActive(false);
		}

		// One icon sits at the center. Two are spread at x -65 and 65, and three at -130, 0 and
		// 130.
		if (showNum == 1) {
			icoObjArr [0].SetActive (true);
			icoObjArr [0].transform.localPosition = new Vector3 (0, 0, -1f);
		} 
		else if (showNum == 2) {
			icoObjArr [0].SetActive (true);
			icoObjArr [0].transform.localPosition = new Vector3 (-65, 0, -1f);
			icoObjArr[1].SetActive(true);
			icoObjArr[1].transform.localPosition = new Vector3(65, 0, -1f);
		} 
		else if (showNum == 3) {
			icoObjArr [0].SetActive (true);
			icoObjArr [0].transform.localPosition = new Vector3 (-130, 0, -1f);
			icoObjArr [1].SetActive (true);
			icoObjArr [1].transform.localPosition = new Vector3 (0, 0, -1f);
			icoObjArr [2].SetActive (true);
			icoObjArr [2].transform.localPosition = new Vector3 (130, 0, -1f);
		}
		else if (showNum == 4) {
			icoObjArr [0].SetActive (true);
			icoObjArr [0].transform.localPosition = new Vector3 (-65, 65, -1f);
			icoObjArr [1].SetActive (true);
			icoObjArr [1].transform.localPosition = new Vector3 (65, 65, -1f);
			icoObjArr [2].SetActive (true);
			icoObjArr [2].transform.localPosition = new Vector3 (-65, -65, -1f);
			icoObjArr [3].SetActive (true);
			icoObjArr [3].transform.localPosition = new Vector3 (65, -65, -1f);
		}
		else if (showNum == 5) {
			icoObjArr [0].SetActive (true);
			icoObjArr [0].transform.localPosition = new Vector3 (-130, 65, -1f);
			icoObjArr [1].SetActive (true);
			icoObjArr [1].transform.localPosition = new Vector3 (0, 65, -1f);
			icoObjArr [2].SetActive (true);
			icoObjArr [2].transform.localPosition = new Vector3 (-130, 65, -1f);
			icoObjArr [3].SetActive (true);
			icoObjArr [3].transform.localPosition = new Vector3 (-65, -65, -1f);
			icoObjArr [4].SetActive (true);
			icoObjArr [4].transform.localPosition = new Vector3 (65, -65, -1f);
		}
		else if (showNum == 6) {
			icoObjArr [0].SetActive (true);
			icoObjArr [0].transform.localPosition = new Vector3 (-130, 65, -1f);
			icoObjArr [1].SetActive (true);
			icoObjArr [1].transform.localPosition = new Vector3 (0, 65, -1f);
			icoObjArr [2].SetActive (true);
			icoObjArr [2].transform.localPosition = new Vector3 (130, 65, -1f);
			icoObjArr [3].SetActive (true);			
			icoObjArr [3].transform.localPosition = new Vector3 (-130, -65, -1f);
			icoObjArr [4].SetActive (true);
			icoObjArr [4].transform.localPosition = new Vector3 (0, -65, -1f);
			icoObjArr [5].SetActive (true);
			icoObjArr [5].transform.localPosition = new Vector3 (130, -65, -1f);
		}
		else if (showNum == 7) {
			icoObjArr [0].SetActive (true);
			icoObjArr [0].transform.localPosition = new Vector3 (-130, 135, -1f);
			icoObjArr [1].SetActive (true);
			icoObjArr [1].transform.localPosition = new Vector3 (0, 135, -1f);
			icoObjArr [2].SetActive (true);
			icoObjArr [2].transform.localPosition = new Vector3 (130, 135, -1f);
			icoObjArr [3].SetActive (true);			
			icoObjArr [3].transform.localPosition = new Vector3 (-130, 0, -1f);
			icoObjArr [4].SetActive (true);
			icoObjArr [4].transform.localPosition = new Vector3 (0, 0, -1f);
			icoObjArr [5].SetActive (true);
			icoObjArr [5].transform.localPosition = new Vector3 (130, 0, -1f);
			icoObjArr [6].SetActive (true);
			icoObjArr [6].transform.localPosition = new Vector3 (0, -135, -1f);
		}
	}

	/// <summary>
	/// Sends the product to the fill method for its group. Branch membership here must match
	/// GetShowProductNum, or the active slots and the filled slots will not line up. Once the
	/// branch finishes, mainMenu's gem and nutrient displays are refreshed, so the values just
	/// granted show outside the popup.
	/// </summary>
	private void SetIcoSptAndNum(iapControl.IapProductNo theIapProductNo) {
		
		//宝石礼包
		if ((theIapProductNo == iapControl.IapProductNo.GemBag1)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag2)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag3)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag4)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag5)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag6)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag1_ios)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag2_ios)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag3_ios)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag4_ios)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag5_ios)
			|| (theIapProductNo == iapControl.IapProductNo.GemBag6_ios)) {

			SetGemBagReward (theIapProductNo);
		}
		else if ((theIapProductNo == iapControl.IapProductNo.BuyLeiDaInGame)
		        || (theIapProductNo == iapControl.IapProductNo.BuyBombInGame)
		        || (theIapProductNo == iapControl.IapProductNo.AddStepsForOneInGame)
		        || (theIapProductNo == iapControl.IapProductNo.BuyBombInGame_2rmb)
		        || (theIapProductNo == iapControl.IapProductNo.BuyBombInGame_10rmb)
		        || (theIapProductNo == iapControl.IapProductNo.BuyTorchInGame)
		        || (theIapProductNo == iapControl.IapProductNo.HeroPosTransPropInGame)) {

			SetPropRewardBuyInGame (theIapProductNo);
		}
		else if (theIapProductNo == iapControl.IapProductNo.SpecialBag_chaoZhi
		        || theIapProductNo == iapControl.IapProductNo.SpecialBag_haoHua) {

			SetChaoZhiOrHaoHuaBagReward (theIapProductNo);
		}
		else if (theIapProductNo == iapControl.IapProductNo.TiYanBag_1Jiao) {//体验礼包
			SetTiYanBagReward();
		}
		else if (theIapProductNo == iapControl.IapProductNo.pcTiYanLiBao_yangCong) {
			// The unlock sound is played before the icons are filled, and only for this product.
			ToPlayUnlockPcSound(4);
			SetPcTiYanBagReward();
		}
		else if (theIapProductNo == iapControl.IapProductNo.PowerRecover
			|| theIapProductNo == iapControl.IapProductNo.PowerInfinite
			|| theIapProductNo == iapControl.IapProductNo.PowerUpLimitAdd3) {
			
			SetPowerReward (theIapProductNo);
		}
		else if (theIapProductNo == iapControl.IapProductNo.AddStepsForFive) {
			
			SetBuDanRewardWithGem (theIapProductNo);
		}
		else if (theIapProductNo == iapControl.IapProductNo.UnlockLaJiao) {
			
			SetBuDanRewardWithGem (theIapProductNo);
		}
		else if (theIapProductNo == iapControl.IapProductNo.ThreeKeys_inNineBox) {
			
			SetBuDanRewardWithGem (theIapProductNo);
		}

		// This refresh runs after every branch, including products that matched none of them.
		if (mainMenu.Instance != null) {
			mainMenu.Instance.UpdateAllShowGemObjs ();
			mainMenu.Instance.UpdateTotalNutrientInBigLvScene ();
		}
	}

	/// <summary>
	/// Shows one gem icon at full scale with the bag's gem count, doubled when the
	/// iapBuySuccessMenu flag is set.
	/// </summary>
	private void SetGemBagReward(iapControl.IapProductNo theIapProductNo) {

		int theGemBagCode = iapBuySuccessMenu.isNeedShowDoubleRewardNums ? 2 : 1;

		// The Android and iOS variants of each bag share one index into iapControl.iapGemNumsArr.
		// An unmatched product stays at index 0.
		int iapIndex = 0;
		if ((theIapProductNo == iapControl.IapProductNo.GemBag1) || (theIapProductNo == iapControl.IapProductNo.GemBag1_ios)) {
			iapIndex = 0;
		}
		else if ((theIapProductNo == iapControl.IapProductNo.GemBag2) || (theIapProductNo == iapControl.IapProductNo.GemBag2_ios)) {
			iapIndex = 1;
		}
		else if ((theIapProductNo == iapControl.IapProductNo.GemBag3) || (theIapProductNo == iapControl.IapProductNo.GemBag3_ios)) {
			iapIndex = 2;
		}
		else if ((theIapProductNo == iapControl.IapProductNo.GemBag4) || (theIapProductNo == iapControl.IapProductNo.GemBag4_ios)) {
			iapIndex = 3;
		}
		else if ((theIapProductNo == iapControl.IapProductNo.GemBag5) || (theIapProductNo == iapControl.IapProductNo.GemBag5_ios)) {
			iapIndex = 4;
		}
		else if ((theIapProductNo == iapControl.IapProductNo.GemBag6) || (theIapProductNo == iapControl.IapProductNo.GemBag6_ios)) {
			iapIndex = 5;
		}

		//宝石
		string spriteName = iapControl.iapGemRewardIcoName;
		icoObjArr [0].GetComponent<tk2dSprite> ().spriteId = icoObjArr [0].GetComponent<tk2dSprite> ().GetSpriteIdByName (spriteName);
		icoObjArr [0].GetComponent<tk2dSprite> ().scale = gemOrYfSptScale;

		// For example, if the bag's entry were 300 and the double flag were on, the label would
		// read 600. Its three digits then move the label to x -26 in ResetIco1NumLabelPos.
		int tempGemNum = iapControl.iapGemNumsArr [iapIndex];
		tempGemNum *= theGemBagCode;
		numsLabelArr [0].GetComponent<numsDsp> ().SetNumsArrFromHighToLow (tempGemNum);
		ResetIco1NumLabelPos (tempGemNum);
	}

	//===========================
	//--------------------------
	//
	//在游戏关卡中购买的单个道具
	//
	//--------------------------
	//===========================
	private void SetPropRewardBuyInGame(iapControl.IapProductNo theIapProductNo) {
		
		// The radar icon and a count of 1 are the starting values, so a product that matches no
		// branch shows those.
		string rewardIcoName = iapControl.iapLeiDaRewardIcoName;
		int propNums = 1;

		if (theIapProductNo == iapControl.IapProductNo.BuyLeiDaInGame) {
			rewardIcoName = iapControl.iapLeiDaRewardIcoName;
			propNums = 1;
		}
		else if (theIapProductNo == iapControl.IapProductNo.BuyBombInGame) {
			rewardIcoName = iapControl.iapBombRewardIcoName;
			propNums = 1;
		}
		else if (theIapProductNo == iapControl.IapProductNo.AddStepsForOneInGame) {
			rewardIcoName = iapControl.iapAddStepsForOneRewardIcoName;
			propNums = 1;
		}
		else if (theIapProductNo == iapControl.IapProductNo.HeroPosTransPropInGame) {
			rewardIcoName = iapControl.iapHeroPosTransRewardIcoName;
			propNums = 1;
		}
		else if (theIapProductNo == iapControl.IapProductNo.BuyBombInGame_2rmb) {
			rewardIcoName = iapControl.iapBombRewardIcoName;
			propNums = iapControl.iapRewardNum_BuyBombInGame_2rmb_android;
		}
		else if (theIapProductNo == iapControl.IapProductNo.BuyBombInGame_10rmb) {
			rewardIcoName = iapControl.iapBombRewardIcoName;
			propNums = iapControl.iapRewardNum_BuyBombInGame_10rmb_android;
		}
		else if (theIapProductNo == iapControl.IapProductNo.BuyTorchInGame) {
			rewardIcoName = iapControl.iapTorchRewardIcoName;
			propNums = 1;
		}

		icoObjArr [0].GetComponent<tk2dSprite> ().spriteId = icoObjArr [0].GetComponent<tk2dSprite> ().GetSpriteIdByName (rewardIcoName);
		numsLabelArr [0].GetComponent<numsDsp> ().SetNumsArrFromHighToLow (propNums);
		icoObjArr [0].GetComponent<tk2dSprite> ().scale = propSptScale;

		ResetIco1NumLabelPos (propNums);
	}

	/// <summary>
	/// Each special bag has parallel icon-name and count arrays in iapControl. The loop length
	/// comes from the count array, so the icon-name array must be at least as long. Counts are
	/// doubled by the same flag as the gem bags.
	/// </summary>
	private void SetChaoZhiOrHaoHuaBagReward(iapControl.IapProductNo theIapProductNo) {

		int theGemBagCode = iapBuySuccessMenu.isNeedShowDoubleRewardNums ? 2 : 1;

		if (theIapProductNo == iapControl.IapProductNo.SpecialBag_chaoZhi) {

			for (int rewardIndex = 0; rewardIndex < iapControl.iapSpBag1RewardsNumsArr.Length; rewardIndex++) {

				string rewardIcoName = iapControl.iapSpBag1RewardIcosNameArr [rewardIndex];
				int propNums = iapControl.iapSpBag1RewardsNumsArr [rewardIndex];
				propNums *= theGemBagCode;

				icoObjArr [rewardIndex].GetComponent<tk2dSprite> ().spriteId = icoObjArr [rewardIndex].GetComponent<tk2dSprite> ().GetSpriteIdByName (rewardIcoName);
				numsLabelArr [rewardIndex].GetComponent<numsDsp> ().SetNumsArrFromHighToLow (propNums);
				// Slots 0 and 4 keep full scale and the rest use 0.8, so the bag's reward list
				// must place its full-size items at those positions.
				if (rewardIndex == 0 || rewardIndex == 4) {
					icoObjArr [rewardIndex].GetComponent<tk2dSprite> ().scale = gemOrYfSptScale;
				}
				else {
					icoObjArr [rewardIndex].GetComponent<tk2dSprite> ().scale = propSptScale;
				}

				// Only slot 0's label has a position correction, so it alone is re-aligned for its
				// digit count.
				if (rewardIndex == 0) {
					ResetIco1NumLabelPos (propNums);
				}
			}
		}
		else if (theIapProductNo == iapControl.IapProductNo.SpecialBag_haoHua) {

			for (int rewardIndex = 0; rewardIndex < iapControl.iapSpBag2RewardsNumsArr.Length; rewardIndex++) {

				string rewardIcoName = iapControl.iapSpBag2RewardIcosNameArr [rewardIndex];
				int propNums = iapControl.iapSpBag2RewardsNumsArr [rewardIndex];
				propNums *= theGemBagCode;
				
				icoObjArr [rewardIndex].GetComponent<tk2dSprite> ().spriteId = icoObjArr [rewardIndex].GetComponent<tk2dSprite> ().GetSpriteIdByName (rewardIcoName);
				numsLabelArr [rewardIndex].GetComponent<numsDsp> ().SetNumsArrFromHighToLow (propNums);
				if (rewardIndex == 0 || rewardIndex == 4) {
					icoObjArr [rewardIndex].GetComponent<tk2dSprite> ().scale = gemOrYfSptScale;
				}
				else {
					icoObjArr [rewardIndex].GetComponent<tk2dSprite> ().scale = propSptScale;
				}

				if (rewardIndex == 0) {
					ResetIco1NumLabelPos (propNums);
				}
			}
		}
	}

	/// <summary>
	/// Four slots, each filled with its icon and count from iapControl's trial-bag arrays and all
	/// at 0.8 scale. There is no doubling here. The loop runs over the icon-name array, so the
	/// count array must be at least as long.
	/// </summary>
	private void SetTiYanBagReward() {
		for (int rewardIndex = 0; rewardIndex < iapControl.iapTiYanBagRewardIcosNameArr.Length; rewardIndex++) {
			
			string rewardIcoName = iapControl.iapTiYanBagRewardIcosNameArr [rewardIndex];
			int propNums = iapControl.iapTiYanBagRewardsNumsArr [rewardIndex];
			
			icoObjArr [rewardIndex].GetComponent<tk2dSprite> ().spriteId = icoObjArr [rewardIndex].GetComponent<tk2dSprite> ().GetSpriteIdByName (rewardIcoName);
			numsLabelArr [rewardIndex].GetComponent<numsDsp> ().SetNumsArrFromHighToLow (propNums);
			icoObjArr [rewardIndex].GetComponent<tk2dSprite> ().scale = propSptScale;
			
			if (rewardIndex == 0) {
				ResetIco1NumLabelPos (propNums);
			}
		}
	}

	/// <summary>
	/// Two slots: slot 0 at 0.6 scale and the others at full scale. The loop runs over the
	/// icon-name array, and the count array must match it.
	/// </summary>
	private void SetPcTiYanBagReward() {
		
		for (int rewardIndex = 0; rewardIndex < iapControl.iapPcTiYanLiBao_yangCongRewardIcosNameArr.Length; rewardIndex++) {
			
			string rewardIcoName = iapControl.iapPcTiYanLiBao_yangCongRewardIcosNameArr [rewardIndex];
			int propNums = iapControl.iapPcTiYanLiBao_yangCongRewardNumsArr [rewardIndex];
			
			icoObjArr [rewardIndex].GetComponent<tk2dSprite> ().spriteId = icoObjArr [rewardIndex].GetComponent<tk2dSprite> ().GetSpriteIdByName (rewardIcoName);
			numsLabelArr [rewardIndex].GetComponent<numsDsp> ().SetNumsArrFromHighToLow (propNums);
			if (rewardIndex == 0) {
				icoObjArr [rewardIndex].GetComponent<tk2dSprite> ().scale = pcSptScale;
			}
			else {
				icoObjArr [rewardIndex].GetComponent<tk2dSprite> ().scale = gemOrYfSptScale;
			}
			
			if (rewardIndex == 0) {
				ResetIco1NumLabelPos (propNums);
			}
		}
	}

	/// <summary>
	/// Shows the gem icon with 20 times the product's price constant, the same value
	/// AddRewardForOneIapInGame adds to the bag. An unmatched product would show 1.
	/// </summary>
	private void SetPowerReward(iapControl.IapProductNo theIapProductNo) {

		string spriteName = iapControl.iapGemRewardIcoName;
		int propNums = 1;

		if (theIapProductNo == iapControl.IapProductNo.PowerRecover) {
			propNums = iapControl.iapPrice_powerRecover * 20;
		}
		else if (theIapProductNo == iapControl.IapProductNo.PowerInfinite) {
			propNums = iapControl.iapPrice_powerInfinite * 20;
		}
		else if (theIapProductNo == iapControl.IapProductNo.PowerUpLimitAdd3) {
			propNums = iapControl.iapPrice_powerUpLimitAdd3 * 20;
		}

		icoObjArr [0].GetComponent<tk2dSprite> ().spriteId = icoObjArr [0].GetComponent<tk2dSprite> ().GetSpriteIdByName (spriteName);
		numsLabelArr [0].GetComponent<numsDsp> ().SetNumsArrFromHighToLow (propNums);
		icoObjArr [0].GetComponent<tk2dSprite> ().scale = gemOrYfSptScale;

		ResetIco1NumLabelPos (propNums);
	}

	//===========================
	//--------------------------
	//
	//同时宝石购买的部队
	//
	//--------------------------
	//===========================
	private void SetBuDanRewardWithGem(iapControl.IapProductNo theIapProduceNo) {
		
		// Despite its name, iapIndex holds the gem count shown, 20 times the price constant. An
		// unmatched product shows 0.
		int iapIndex = 0;
		if (theIapProduceNo == iapControl.IapProductNo.AddStepsForFive) {
			iapIndex = iapControl.iapPrice_AddStepsForFive * 20;
		} 
		else if (theIapProduceNo == iapControl.IapProductNo.UnlockLaJiao) {
			iapIndex = iapControl.iapPrice_UnlockLaJiao * 20;
		}
		else if (theIapProduceNo == iapControl.IapProductNo.ThreeKeys_inNineBox) {
			iapIndex = iapControl.iapPrice_threeKeysInNineBox * 20;
		}

		//宝石
		string spriteName = iapControl.iapGemRewardIcoName;
		icoObjArr [0].GetComponent<tk2dSprite> ().spriteId = icoObjArr [0].GetComponent<tk2dSprite> ().GetSpriteIdByName (spriteName);
		icoObjArr [0].GetComponent<tk2dSprite> ().scale = gemOrYfSptScale;
		
		numsLabelArr [0].GetComponent<numsDsp> ().SetNumsArrFromHighToLow (iapIndex);
		ResetIco1NumLabelPos (iapIndex);
	}

	/// <summary>
	/// Moves the parent of label 0 so numbers of different widths sit in place under icon 0. The
	/// base is x -34, and the offset is (4 - digits) * 10 - 2. One or two digits give +18 (x -16),
	/// three digits give +8 (x -26), and four digits use the base. Numbers of five or more digits
	/// leave the position unchanged.
	/// </summary>
	private void ResetIco1NumLabelPos(int num) {
		
		int alignedWidthForInterval = 4;
		// The digit count is taken from the decimal string, so a minus sign would count as a
		// character.
		int numLen = num.ToString().Length;//ico1的数量
		Vector3 normalIco1NumTransParentPos = new Vector3(-34f, -32f, -1f);
		
		if (numLen < alignedWidthForInterval) {
			// One-digit numbers share the two-digit offset, so 5 and 50 land at the same x.
			if (numLen == 1 || numLen == 2) {
				numsLabelArr[0].transform.parent.localPosition = normalIco1NumTransParentPos + new Vector3((alignedWidthForInterval - 2) * 10f - 2f, 0f, 0f);
			}
			else {
				numsLabelArr[0].transform.parent.localPosition = normalIco1NumTransParentPos + new Vector3((alignedWidthForInterval - numLen) * 10f - 2f, 0f, 0f);
			}
		}
		else if (numLen == alignedWidthForInterval) {
			numsLabelArr[0].transform.parent.localPosition = normalIco1NumTransParentPos;
		}
	}

	//===========================
	//--------------------------
	//
	//ok按键按下
	//
	//--------------------------
	//===========================
	private void OkBtnPress() {
		
		// The cancel sound plays at once; the menu's next step waits 0.1 seconds.
		playCancelSoundEvent ();

		// The delay is started by method name as a string, so renaming CheckIsHideSelfMenu would
		// silently stop the menu from advancing.
		Invoke ("CheckIsHideSelfMenu", 0.1f);
	}

	/// <summary>
	/// Decides whether the popup stays open with a new product or closes. It runs after OK and also
	/// at once for products with no icons, so the queue can advance through several products in one
	/// frame through recursion.
	/// </summary>
	private void CheckIsHideSelfMenu() {

		int tempNextIapNo = checkIsHasNextBuDanIapEvent ();
		// A non-negative result is cast back to a product number, and the whole flow runs again on
		// the same instance, including the data calls in InitBuDanMenu.
		if (tempNextIapNo >= 0) {
			InitBuDanMenu ((iapControl.IapProductNo)tempNextIapNo);
		}
		else {
			// The owner is told before this object deactivates itself.
			closeSelfMenuEvent ();
			this.gameObject.SetActive(false);
		}
	}
}
