/*
 * Shows an error text looked up from an integer state through GameDate. Button cameras are wired
 * only on the first InitSelf, so theBtnViewCamera must be set before that call. Pressing close
 * only raises playCancelSoundEvent, and the menu does not hide itself.
 */
using UnityEngine;

public class errorTipMenu : MonoBehaviour {
	
	public GameObject greyBgObj;
	public GameObject okBtnObj;
	public GameObject tipTextObj;
	
	public Camera theBtnViewCamera;
	
	private bool hasInitSelf = false;
	
	public event playCancelSoundHandleEvent playCancelSoundEvent;
	
	public void InitSelf(int errorState){
		if(!hasInitSelf){
			if(theBtnViewCamera != null){
				greyBgObj.GetComponent<tk2dButton>().viewCamera = theBtnViewCamera;
				okBtnObj.GetComponent<tk2dButton>().viewCamera = theBtnViewCamera;
			}
			
			hasInitSelf = true;
		}
		
		ShowTipText(errorState);
	}
	
	private void ShowTipText(int errorState){
		string tipStr = GameDate.GetErrorStringByErrorState(errorState);
		GameDate.SetOneTextMesh(tipTextObj.GetComponent<TextMesh>(), tipStr, 11);
	}
	
	private void CloseBtnPress(){
		playCancelSoundEvent();
	}
	
	public delegate void playCancelSoundHandleEvent();
}
