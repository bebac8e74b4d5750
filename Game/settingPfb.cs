/*
 * Settings popup. On its first InitSetting call, it points its anchor and three tk2d buttons at
 * the camera of the scene object named "tk2dCamera", then initialises the music and sound toggles.
 * Closing raises closSettingMenuBtnEvent and destroys the popup.
 */
using UnityEngine;

public class settingPfb : MonoBehaviour {
		
		public delegate void closeSettingMenuBtnHandleEvent();
		public event closeSettingMenuBtnHandleEvent closSettingMenuBtnEvent;

		//防止多次创建
		private bool hasInit = false;

		public GameObject musicBtn;
		public GameObject soundBtn;
		public GameObject closeSelfBtn;
		// Use this for initialization
		void Start () {
	
		}

		//传递camera
		public void InitSetting(){
		

			// Later calls return at once, so the camera lookup and toggle setup run once per
			// instance.
			if (hasInit) {
				return;
			} else {
				hasInit = true;
			}
				
				Camera theMjNguiCamera = GameObject.Find ("tk2dCamera").transform.GetComponent<tk2dCamera> ().camera;
				
				transform.GetComponent<tk2dCameraAnchor> ().AnchorCamera = theMjNguiCamera;
				
				musicBtn.GetComponent<tk2dButton> ().viewCamera = theMjNguiCamera;
				soundBtn.GetComponent<tk2dButton> ().viewCamera = theMjNguiCamera;
				closeSelfBtn.GetComponent<tk2dButton> ().viewCamera = theMjNguiCamera;
				

				//初始化musicAndSound的状态
				musicBtn.GetComponent<musicAndSoundControl>().InitSelf(true);
				soundBtn.GetComponent<musicAndSoundControl>().InitSelf(false);
			

		}

		public void CloseBtnPress(){
		closSettingMenuBtnEvent ();

		Destroy (gameObject);
	}
}
