/*
 * Shows a board for the case of too few gems and hands off to the buy-special-bag menu. Start
 * moves the board to the scene root. In the scene named "main", the OK button loads that menu from
 * Resources, initializes it and subscribes four local handlers to its events. In every scene, OK
 * and close then destroy the board. Instance returns the instance most recently constructed.
 */
using UnityEngine;
using System;

public class NoGemsBoard : MonoBehaviour {
	
	private GameObject buySpecialBagMenuObj;
	public GameObject goToShopBtnObj;
	public GameObject closeNoGemsBoardBtnObj;
	private static NoGemsBoard inst = null;
	private NoGemsBoard() {
		inst = this;
	}
	public static NoGemsBoard Instance {
		get { return inst; }
	}
	
	void Start() {
		this.transform.parent = null;
		if(Application.loadedLevelName.Equals("main")){
		}else if(Application.loadedLevelName.Equals("mainMenu")){
		}
	}
	void OKButtonPress () {
		if(Application.loadedLevelName.Equals("main")){
			
			if(buySpecialBagMenuObj == null){
				buySpecialBagMenuObj = Instantiate(Resources.Load("buySpecialBagMenuPfb")) as GameObject;
				buySpecialBagMenuObj.transform.parent = transform;
				buySpecialBagMenuObj.transform.localPosition = new Vector3(0.0f,0.0f,-10.0f);
				// Parenting first places the menu at the board's position with z -10 relative to
				// it. Detaching afterwards keeps the menu alive when the board is destroyed at the
				// end of this method.
				buySpecialBagMenuObj.transform.parent=null;
			}
			buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().InitSpecialBag(2,tk2dCamera.Instance.ScreenCamera,this.gameObject);
			buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().closeMenuPlaySoundEvent+=new buySpecialBagMenu.closeMenuPlaySoundHandleEvent(PlaySoundOfCloseMenu);
			buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().playWindowSoundEvent+=new buySpecialBagMenu.playWindowSoundHandleEvent(PlaySoundOfPopupWindowMenu);
			buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().updateTotalGemEvent+=new buySpecialBagMenu.updateTotalGemHandleEvent(UpdateTotalGemLabel);
			buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().closeBuySpecialBagMenuBtnPressEvent+=new buySpecialBagMenu.closeBuySpecialBagMenuBtnPressHandleEvent(CloseBuySpecialBagMenu);
			
		}else if(Application.loadedLevelName.Equals("mainMenu")){
		}
		Destroy(this.gameObject);
	}
	void CloseBuySpecialBagMenu(){
		
	}
	void PlaySoundOfCloseMenu(){
		
	}
	void PlaySoundOfPopupWindowMenu(){
		
	}
	void UpdateTotalGemLabel(){
		
	}
	
	void CloseButtonPress () {
		if(Application.loadedLevelName.Equals("main")){
		}else if(Application.loadedLevelName.Equals("mainMenu")){
		}
		Destroy(this.gameObject);
	}
}
