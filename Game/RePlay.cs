using UnityEngine;
using MiniJSON;

public class RePlay : MonoBehaviour {
	private const string SY="lvBtn";
	private bool _lock;
	// Use this for initialization
	public RePlay() {
	}
	
	void Start () {
		_lock=false;
		// Survives scene loads. It destroys itself the first time mainMenu shows "lvBtn" +
		// bigLevelIndex, e.g. "lvBtn5". _lock stops it from calling Destroy again.
		DontDestroyOnLoad(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		if(!_lock){
			if(Application.loadedLevelName=="mainMenu"){
				GameObject go=GameObject.Find(SY+GameDate.bigLevelIndex);
				if(go){
					_lock=true;
					Destroy(this.gameObject);
				}
			}
		}
	}
}
