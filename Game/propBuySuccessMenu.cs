/*
 * Shows a purchase result as an icon and a count, and moves the bag tutorial forward. At tutorial
 * index 3, Start finds the tutorial objects under the root Bag clone, moves the finger, hides the
 * small board and sets index 4. At index 4, the OK press opens the large board with a new sprite
 * and text, moves the finger again and sets index 5. It then raises playCancelSoundEvent and
 * destroys this menu.
 */
using UnityEngine;

public class propBuySuccessMenu : MonoBehaviour
{
	public GameObject greyBgObj;
	public GameObject okBtnObj;
	public GameObject iapIcoObj;
	public GameObject numsObj;
	public Camera theBtnViewCamera;
	
	private bool hasInitSelf = false;


	public delegate void playCancelSoundHandleEvent ();
	
	public event playCancelSoundHandleEvent playCancelSoundEvent;

	private GameObject bagUI;
	private GameObject bagTutorial;
	private GameObject fingerObj;
	private GameObject textShow;
	private GameObject convertInfomationScreen;

	void Start ()
	{
		if (BagControls.bagTutorialIndex == 3)
		{
			// The leading slash makes Find look only at root objects with this name.
			bagUI = GameObject.Find("/Bag(Clone)");
			bagTutorial = bagUI.transform.Find ("tutorialPfb").gameObject;
			if(bagTutorial!=null)
			{
				fingerObj = bagTutorial.transform.Find ("finger").gameObject;
				textShow = bagTutorial.transform.Find ("TeachBoardSmall").gameObject;
				convertInfomationScreen = bagTutorial.transform.Find ("TeachBoardBig").gameObject;
				fingerObj.transform.localPosition = new Vector3 (5, -195, -11);
				textShow.SetActive (false);
				BagControls.bagTutorialIndex = 4;
			}
		}
	}
	
	public void InitPropSuccessMenu (string propIcoSptName,  int propNum)
	{
		// Camera wiring happens once; the icon and count are refreshed on every call.
		if (!hasInitSelf) {
			if (null != theBtnViewCamera) {
				greyBgObj.GetComponent <tk2dButton> ().viewCamera = theBtnViewCamera;
				okBtnObj.GetComponent <tk2dButton> ().viewCamera = theBtnViewCamera;
			}
			
			hasInitSelf = true;
		}
		
		ShowIcoAndNums (propIcoSptName, propNum);
	}

	
	private void ShowIcoAndNums (string propIcoSptName, int propNum)
	{
		iapIcoObj.GetComponent <tk2dSprite> ().spriteId = iapIcoObj.GetComponent <tk2dSprite> ().GetSpriteIdByName (propIcoSptName);				
		numsObj.GetComponent <numsDsp> ().SetNumsArrFromHighToLow (propNum);
	}

	private void OkBtnPress ()
	{
		// Uses convertInfomationScreen and fingerObj, which Start assigns only when it saw index 3
		// on this same instance.
		if (BagControls.bagTutorialIndex == 4)
		{
			convertInfomationScreen.SetActive (true);
			convertInfomationScreen.transform.localPosition = new Vector3 (convertInfomationScreen.transform.localPosition.x, convertInfomationScreen.transform.localPosition.y, -4.5f);
			// The child indices depend on the TeachBoardBig hierarchy; reordering its children
			// breaks these lookups.
			convertInfomationScreen.transform.GetChild (1).gameObject.SetActive (false);
			convertInfomationScreen.transform.GetChild (0).GetChild (0).GetChild (0).GetChild (1).GetComponent <tk2dSprite> ().SetSprite ("sx_jc08");			
			GameDate.SetOneTextMesh (convertInfomationScreen.transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetComponent <TextMesh> (), teachWord.duiHuanGuiZeJieShao_117, 19);
			fingerObj.transform.localPosition = new Vector3 (0, -330, -11);
			BagControls.bagTutorialIndex = 5;

		}
		playCancelSoundEvent ();						//通知父类播放声音
		Destroy (gameObject);
	}
	
}
