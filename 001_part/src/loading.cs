using UnityEngine;

// The loading scene's script: every scene change passes through this scene, which opens the
// scene GameDate names next.
public class loading : MonoBehaviour {

	void Start () {
		Application.LoadLevelAsync(GameDate.NextLevelName());
	}
}
