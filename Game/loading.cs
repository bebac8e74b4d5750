using UnityEngine;

// The loading scene's script: every scene change passes through this scene, which opens the
// scene GameDate names next. The music object learns of the loading scene here (its "loading"
// case starts the menu music on the way back from a level).
public class loading : MonoBehaviour {

	void Start () {
		if (CrossSceneBGM.instance != null) {
			CrossSceneBGM.instance.InitBGM();
		}
		Application.LoadLevelAsync(GameDate.NextLevelName());
	}
}
