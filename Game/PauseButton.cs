/*
 * Opens the pause board from the on-screen button or, on Android, from the Escape key, after
 * stopping play through FailureManage.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {
	
	private static PauseButton inst = null;
	private GameObject pauseBoard;
	private Vector3 cameraPos;
	private Vector3 cameraDir;
	private int BlackBGMask;
	private PauseButton() {
		inst = this;
	}
	public static PauseButton Instance {
		get { return inst; }
	}
	// Use this for initialization
	void Start () {
		cameraPos =GameObject.FindGameObjectWithTag("MainCamera").transform.position;
		cameraDir =GameObject.FindGameObjectWithTag("MainCamera").transform.forward;
		BlackBGMask=LayerMask.GetMask("BlackBG");
	}
	
	public void DisanblePauseButton(){
		gameObject.GetComponent<tk2dButton>().enabled=false;
	}
	
	public void EnablePauseButton(){
		gameObject.GetComponent<tk2dButton>().enabled=true;
	}
	
	bool GetPauseButton(){
		return gameObject.GetComponent<tk2dButton>().enabled;
	}
	
	void PauseButtonPress () {
		// Ignored while blnLook() is true or the level is already won.
		if(SpriteManage.Instance.blnLook() || TargetManage.Instance.isSuccess) {
			return;
		}
		CreatePauseBoard();
	}
	
	void CreatePauseBoard(){
		//停止游戏
		FailureManage.Instance.Stop();
		
		
		pauseBoard=Instantiate(Resources.Load("PauseBoard")) as GameObject;
		// Invoke calls AD by name, so renaming AD breaks this call.
		Invoke("AD",0.1f);
	}
	void AD(){
		if(GameDate.GetHasPassedBigLvNums()>6){
		}
	}
	bool IsBlackBGCover(){
		// Uses the camera position and direction cached once in Start and hits only the BlackBG
		// layer.
		Ray ray=new Ray(cameraPos,cameraDir);
		if(Physics.Raycast(ray,Mathf.Infinity,BlackBGMask)){
			return true;
		}else{
			return false;
		}
	}
	void Update(){
		//mac上不可能有esc这个键
		if(GetPauseButton() && CommonMethods.IsAndroidPlatform() && Input.GetKeyDown(KeyCode.Escape) && pauseBoard==null && !IsBlackBGCover()){
			CreatePauseBoard();
		}
	}
}
