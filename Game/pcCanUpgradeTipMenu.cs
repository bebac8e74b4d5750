/*
 * Shows a tip menu filled with localized text. The first time it is opened, it points its buttons
 * and screen anchor at the given camera. The OK button raises closeSelfMenuToPcUpgradeMenuEvent to
 * the owner, then hides the menu.
 */
using UnityEngine;

public class pcCanUpgradeTipMenu : MonoBehaviour
{
	public GameObject greyBgObj;			//必须加载自身上，供collider检测用
	public GameObject okBtnObj;				//知道了

	private Transform myTrans;
	private bool hasInitSelf = false;
	
	//此方法用来给外部宏观调用的，
	//必须传入theBtnCamera
	public void InitPcCanUpgradeTipMenu (Camera theBtnCamera)
	{
		if (null == myTrans) {
			myTrans = transform;
		}
		// Camera wiring and text are set only once; later calls just show the menu again.
		if (!hasInitSelf) {	
			if (null != theBtnCamera) {
				greyBgObj.GetComponent <tk2dButton> ().viewCamera = theBtnCamera;
				okBtnObj.GetComponent <tk2dButton> ().viewCamera = theBtnCamera;
				myTrans.GetComponent <tk2dCameraAnchor> ().AnchorCamera = theBtnCamera;
			}
			
			//设置msg
			myTrans.Find ("infoBg/text1").GetComponent <TextMesh> ().text = mulLanguageTextData.text1_pcCanUpgradeTipMenu;
			myTrans.Find ("infoBg/text2").GetComponent <TextMesh> ().text = mulLanguageTextData.text2_pcCanUpgradeTipMenu;
			hasInitSelf = true;
		}
		
		showOrHideSelfMenu (true);
	}
	
	private void showOrHideSelfMenu (bool isShow)
	{
		myTrans.gameObject.SetActive (isShow);
	}
	
	public delegate void closeSelfMenuToPcUpgradeMenuHandleEvent ();

	public event closeSelfMenuToPcUpgradeMenuHandleEvent closeSelfMenuToPcUpgradeMenuEvent;
	
	private void OkBtnPress ()
	{
		// Subscribers run while the menu is still active; it is hidden afterwards.
		closeSelfMenuToPcUpgradeMenuEvent ();
		showOrHideSelfMenu (false);
	}
}
