/*
 * With enough gems, the get button spends 30, calls SetActive01Times(1) and loads the "loading"
 * scene. When gems fall short, it opens the buy-special-bag menu and hides the board until that
 * menu closes. Close hands over to ActiveEnd and destroys the dialog. SetActive is also called
 * from PopDlgForNoDiamond to show the board again.
 */
using UnityEngine;

public class PopDlgForTime : MonoBehaviour {
	private GameObject buySpecialBagMenuObj;
	public GameObject board;
	
	private static PopDlgForTime inst = null;
	private PopDlgForTime() {
		inst = this;
	}
	public static PopDlgForTime Instance {
		get { return inst; }
	}
	// Use this for initialization
	void Start () {
		board.GetComponent<tk2dCameraAnchor>().AnchorCamera=tk2dCamera.Instance.ScreenCamera;
	}
	
	
	
	void CloseButtonPress () {
		ActiveEnd.Instance.SetActive();
		Destroy(this.gameObject);
	}
	
	void GetButtonPress(){
		// The total is cast to int, dropping any fraction before the comparison.
		int num = (int)GameDate.GetTotalGemNum();
		if(num >=30){//表示钻石够
			// For example, 45 gems leaves 15 saved before the scene load, and exactly 30 leaves 0.
			num -= 30;
			GameDate.SetTotalGemNum(num);
			GameDate.SetActive01Times(1);
			GameDate.nowLevel="main";
			Application.LoadLevelAsync("loading");
		}else{
			if(buySpecialBagMenuObj == null){
				buySpecialBagMenuObj = Instantiate(Resources.Load("buySpecialBagMenuPfb")) as GameObject;
				buySpecialBagMenuObj.transform.parent = transform;
				// Local position takes the board's world x and y, with z -10 relative to this
				// dialog.
				buySpecialBagMenuObj.transform.localPosition = new Vector3(board.transform.position.x ,board.transform.position.y,-10.0f);
			}
			buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().InitSpecialBag(2,tk2dCamera.Instance.ScreenCamera,this.gameObject);
			buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().closeMenuPlaySoundEvent+=new buySpecialBagMenu.closeMenuPlaySoundHandleEvent(PlaySoundOfCloseMenu);
			buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().playWindowSoundEvent+=new buySpecialBagMenu.playWindowSoundHandleEvent(PlaySoundOfPopupWindowMenu);
			buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().updateTotalGemEvent+=new buySpecialBagMenu.updateTotalGemHandleEvent(UpdateTotalGemLabel);
			buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().closeBuySpecialBagMenuBtnPressEvent+=new buySpecialBagMenu.closeBuySpecialBagMenuBtnPressHandleEvent(CloseBuySpecialBagMenu);
			
			// Hidden here and shown again by CloseBuySpecialBagMenu through SetActive.
			board.SetActive(false);
		}
	}
	void CloseBuySpecialBagMenu(){
		SetActive();
	}
	void PlaySoundOfCloseMenu(){
		
	}
	void PlaySoundOfPopupWindowMenu(){
		
	}
	void UpdateTotalGemLabel(){
		
	}
	public void SetActive(){
		board.SetActive(true);
	}
}
