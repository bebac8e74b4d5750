/*
 * Shows a purchase dialog for one fixed in-app product and fills its reward icons and counts from
 * static arrays on iapControl. The first call to InitPcTiYanBag subscribes to iapControl's success
 * and fail events, and OnDestroy removes them again. Every menu subscribed to iapControl receives
 * every purchase result, so BuyIapSuccess checks the shared static state on iapControl before
 * acting. On a matching success it opens an unlock-success child menu, grants the reward and plays
 * an unlock sound a moment later. Closing the child menu closes this dialog as well.
 */
using UnityEngine;

public class buyPcTiYanBagMenu : MonoBehaviour {
	public GameObject greyBgObj;
	public GameObject clientTelLabelObj;
	
	public GameObject sureBuyBtnObj;
	public GameObject closeSpBagBtnObj;
	
	public GameObject[] rewardIcoArrInUpPart;
	
	public GameObject[] rewardIcoArrInList;
	public GameObject[] rewardNumArrInLis;
	
	/// <summary>
	/// Stays null when no object named "iapControl" existed at first init; OnDestroy then has
	/// nothing to unsubscribe.
	/// </summary>
	private GameObject iapControlObj;
	/// <summary>
	/// Created on the first successful purchase and reused afterwards, so its event handler is
	/// attached only once.
	/// </summary>
	private GameObject pcUnlockSuccessMenuObj;
	
	
	public event closeSelfMenuBtnPressHandleEvent closeSelfMenuBtnPressEvent;
	public event closeMenuPlaySoundHandleEvent closeMenuPlaySoundEvent;
	public event playWindowSoundHandleEvent playWindowSoundEvent;
	
	private Transform myTrans;
	
	/// <summary>
	/// Keeps the one-time subscription and reward layout from repeating when the menu is reopened,
	/// which would attach the handlers twice.
	/// </summary>
	private bool hasInitSign = false;
	
	
	/// <summary>
	/// Compared against iapControl.theIapProductNoInIapControl so that results for other products
	/// are ignored.
	/// </summary>
	private iapControl.IapProductNo theIapProductNo;
	

	void OnDestroy(){
		if(iapControlObj != null){
			iapControlObj.GetComponent<iapControl>().iapSuccessEvent -= BuyIapSuccess;
			iapControlObj.GetComponent<iapControl>().iapFailEvent -= BuyIapFail;
		}
	}
	
	/// <summary>
	/// Called on every open. The button cameras are reassigned each time, while subscription and
	/// icon setup run only on the first call.
	/// </summary>
	public void InitPcTiYanBag(Camera btnViewCamera){
		this.transform.name = "buyPcTiYanBagMenu";
		
		this.gameObject.SetActive(true);
		
		theIapProductNo = iapControl.IapProductNo.pcTiYanLiBao_yangCong;
		
		if(!hasInitSign){
			myTrans = transform;
			
			CheckIsShowClientTelLabel();
			
			InitIapControlPart();
		}
		
		myTrans = transform;
		greyBgObj.GetComponent<tk2dButton>().viewCamera = btnViewCamera;
		sureBuyBtnObj.GetComponent<tk2dButton>().viewCamera = btnViewCamera;
		closeSpBagBtnObj.GetComponent<tk2dButton>().viewCamera = btnViewCamera;
		
		hasInitSign = true;
	}
	

	

	
	private void CheckIsShowClientTelLabel(){
		clientTelLabelObj.SetActive(true);
	}
	
	private void InitIapControlPart(){
		if(GameObject.Find("iapControl")!=null){
			iapControlObj = GameObject.Find("iapControl");
			
			iapControlObj.GetComponent<iapControl>().iapSuccessEvent += BuyIapSuccess;
			iapControlObj.GetComponent<iapControl>().iapFailEvent += BuyIapFail;
		}
		else{
			iapControlObj = null;
		}
		
		
		// The loop length comes from rewardIcoArrInUpPart, and the same index is used for the list
		// arrays and both iapControl arrays, so each of them needs at least that many entries.
		for (int i = 0; i < rewardIcoArrInUpPart.Length; i++) {
			string rewardIcoSptName = iapControl.iapPcTiYanLiBao_yangCongRewardIcosNameArr[i];
			int rewardNum = iapControl.iapPcTiYanLiBao_yangCongRewardNumsArr[i];
			
			rewardIcoArrInUpPart[i].GetComponent<tk2dSprite>().spriteId = rewardIcoArrInUpPart[i].GetComponent<tk2dSprite>().GetSpriteIdByName(rewardIcoSptName);
			
			rewardIcoArrInList[i].GetComponent<tk2dSprite>().spriteId = rewardIcoArrInList[i].GetComponent<tk2dSprite>().GetSpriteIdByName(rewardIcoSptName);
			rewardNumArrInLis[i].GetComponent<numsDsp>().SetNumsArr(rewardNum);
		}
		
	}
	

	

	
	
	private void SureToBuyBtnPress(){
		iapControlObj.GetComponent<iapControl>().BuyIap(theIapProductNo);
	}
	
	public void CloseBtnPress(){
		// CloseSelf is invoked by name after 0.1 s, so renaming it breaks closing.
		closeSelfMenuBtnPressEvent();
		Invoke("CloseSelf", 0.1f);
	}
	
	public void CloseSelf(){
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The checks skip a menu that was never initialised, is hidden, or is waiting on another
	/// product. They also skip when iapControl no longer reports a pending reward.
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
		
		ShowGetPcTiYanBagRewardsMenu();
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
	

	

	
	/// <summary>
	/// The total is refreshed here and again 0.1 s later in ToPlayUnlockPcSound, after
	/// AddRewardForOneIap has run.
	/// </summary>
	private void ShowGetPcTiYanBagRewardsMenu(){
		playWindowSoundEvent();
		

		if(pcUnlockSuccessMenuObj == null){
			pcUnlockSuccessMenuObj = Instantiate(Resources.Load("pcUnlockSuccessMenuPfb")) as GameObject;
			pcUnlockSuccessMenuObj.transform.parent = myTrans;
			pcUnlockSuccessMenuObj.transform.localPosition = new Vector3(0, 0, -1);
			
			pcUnlockSuccessMenuObj.GetComponent<pcUnlockSuccessMenu>().playCancelSoundEvent += CloseBuySuccessMenuDone;
		}
		
		// The 4 here matches the 4 passed to PlaySoundOfUnlockOnePc, so change both together.
		pcUnlockSuccessMenuObj.GetComponent<pcUnlockSuccessMenu>().InitPcUnlockSuccessMenu(greyBgObj.GetComponent<tk2dButton>().viewCamera, PcUnlockType.pcTiYanLiBaoUnlock, 4, null);
		
		
		mainMenu.Instance.UpdateTotalNutrientInBigLvScene();
		
		iapControl.AddRewardForOneIap(theIapProductNo);
		
		Invoke("ToPlayUnlockPcSound", 0.1f);
	}
	
	private void ToPlayUnlockPcSound(){
		// Runs later through Invoke, so the singleton is checked first.
		if (mainMenu.Instance != null) {
			mainMenu.Instance.PlaySoundOfUnlockOnePc(4);
			mainMenu.Instance.UpdateTotalNutrientInBigLvScene();
		}
	}
	

	
	/// <summary>
	/// Handles the child menu's cancel sound, so dismissing the success menu also closes this
	/// dialog.
	/// </summary>
	private void CloseBuySuccessMenuDone(){
		closeMenuPlaySoundEvent();
		
		CloseBtnPress();
	}
	
	
	
	public delegate void closeSelfMenuBtnPressHandleEvent();
	

	public delegate void playWindowSoundHandleEvent();
	
	public delegate void closeMenuPlaySoundHandleEvent();
	
}
