/*
 * A button for one activity page. It stores its activity type, takes input through a supplied
 * camera, and reports presses through showActivityPageBtnPressEvent with that type.
 */
using UnityEngine;

public class activityPageBtnPfb : MonoBehaviour {

	private TActivityType theActivityType;

	public GameObject btnBgObj;
	public GameObject btnNameObj;
	public GameObject newTipObj;

	public delegate void showActivityPageBtnPressHandleEvent(TActivityType theAcType);
	public event showActivityPageBtnPressHandleEvent showActivityPageBtnPressEvent;
	/// <summary>
	/// Setting viewCamera makes the tk2d button take input through the given camera.
	/// </summary>
	public void InitActivityPageBtn(TActivityType theAcType,Camera theBtnCamera){
		theActivityType = theAcType;
		btnBgObj.GetComponent<tk2dButton> ().viewCamera = theBtnCamera;
    
        //初始化完成时，检测是否显示New Tip
        CheckIsShowNewTipSign (false);
	}
    
    //每当用户退出游戏关闭游戏，这个按钮都会被删除，所以这个函数会在下次登陆游戏后被初始化调用
    //那么根据服务器的数据检测是否是否显示New Tip
    private void CheckIsShowNewTipSign(bool isTappedSelfBtnNow){
        // A press tells the activity manager to update the new-tip state for this activity type.
        if(isTappedSelfBtnNow){
            activitysListMenuManager.Instance.CheckSetShowNewTipState(theActivityType);
        }else{
            if (activitysListMenuManager.Instance.IsNewTipCanShow(theActivityType)) {
            }
        }
    }

	private void SetBtnNameSpt(){
		string tempName = GameDate.GetActivityNameSptName (theActivityType);

		if (btnNameObj != null) {
				btnNameObj.GetComponent<tk2dSprite>().spriteId = btnNameObj.GetComponent<tk2dSprite>().GetSpriteIdByName(tempName);
		}	
	}

	public void SetBtnActiveState(bool isTapped){
		string tempBgName = "bt_ty14";
		if (isTapped) {
			tempBgName = "bt_ty15";
		} else {
			tempBgName = "bt_ty14";
		}
	}


	private void ShowAcPageBtnPress(){
		CheckIsShowNewTipSign (true);

		// Raised without a null check, so a subscriber must be attached before the first press.
		showActivityPageBtnPressEvent (theActivityType);
	}

	public TActivityType GetAcPageType(){
		return theActivityType;
	}
}
