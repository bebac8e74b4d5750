/*
 * Runs a try-play popup. When GameDate reports a tutorial step waiting on this button, Start
 * builds a transparent tutorial overlay with an animated finger. Confirming picks a level from the
 * try-play pc type, records it in GameDate and PlayerPrefs and loads the loading scene; closing
 * resumes touches on pcUpgradeMenu_new. Both paths destroy this object.
 */
using UnityEngine;

public class tryToPlayContro : MonoBehaviour {
	
	GameObject tutorialObj;
	GameObject fingerObj;

	void Start () {

		if (GameDate.CheckIsWaitTutorialForTapOnePcShiWanBtnInPcUpgradeMenu ())
		{
			Transform mainBoard = transform.GetChild (2);
			// The z values -9 for the board, -8 for the overlay and -10 for the finger set their
			// depth order.
			mainBoard.transform.localPosition = 
				new Vector3 (mainBoard.transform.localPosition.x, mainBoard.transform.localPosition.y, -9f);


			GameObject tutorialObj = (GameObject)Instantiate(Resources.Load("tutorialPfb"));
			
			// Alpha 0 makes the overlay's first sprite fully transparent.
			tutorialObj.transform.GetChild (0).GetComponent<tk2dSlicedSprite> ().color = new Color (255f, 255f, 255f, 0.0f);
			
			tutorialObj.transform.parent = gameObject.transform;
			tutorialObj.transform.localPosition = new Vector3(0, 0, - 8f);
			
			tutorialObj.name = "tutorialPfb";
			
			

			fingerObj = tutorialObj.transform.Find ("finger").gameObject;
			
			
			GameObject fingerPfb = (GameObject)Instantiate (Resources.Load ("spinePrefabs/PC_Teach"));
			fingerPfb.SetActive (true);
			fingerPfb.transform.parent = fingerObj.transform;
			fingerPfb.transform.localPosition = new Vector3 (0, 0, 0);
			
			

			fingerPfb.GetComponent<SpineAnimation>().Play("finger01", true, true);




			fingerObj.transform.localPosition = new Vector3 (8, -70, -10);
		}
	}

	void certainTryPaly()
	{
		int levelIndex = 0;
		
		int pcType = GameDate.GetUseShiWanPcTypeInGame ();
		// Type 5 maps to 10005, 7 to 10007 and 8 to 10008; any other type falls back to 10007.
		switch (pcType) 
		{
			case 5:
				levelIndex = 10005;
				break;

			case 7:
				levelIndex = 10007;
				break;

			case 8:
				levelIndex = 10008;
				break;

			default:
				levelIndex = 10007;
				break;
		}


		LevelType levelType = LevelMapData.Instance.CreateLevelType (levelIndex);
		
		GameDate.bigLevelIndex = levelIndex;
		
		GameTargetDate.GetLevelTargets (levelIndex);
		
		// Stores 1 under the PlayerPrefs key tryPlayLevel.
		PlayerPrefs.SetInt ("tryPlayLevel", 1);


		JumpToGame ();
		
		// The object is destroyed after the asynchronous load has been started.
		Destroy (gameObject);
		Resources.UnloadUnusedAssets(); 
	}
	
	void closeTryPlayScreen()
	{
		pcUpgradeMenu_new.Instance.StartTouch ();
		
		Destroy (gameObject);
		Resources.UnloadUnusedAssets(); 
	}
	
	void JumpToGame() 
	{

		GameDate.SetCurrBigLvShowState (GameDate.BigLvShowState.Normal);
		// Records the move from Launch to Game before the loading scene is requested.
		GameDate.SetLastSceneIndex (GameDate.SceneName.Launch);
		
		GameDate.SetCurrentSceneIndex (GameDate.SceneName.Game);
		
		GameDate.nowLevel = "mainMenu";
		Application.LoadLevelAsync("loading");

	}
}
