/*
 * Dialog for too few diamonds. Close shows the PopDlgForTime board again and destroys this dialog.
 * OK sets GameDate.nowLevel to "main" and loads the "loading" scene asynchronously, leaving this
 * dialog in place.
 */
using UnityEngine;

public class PopDlgForNoDiamond : MonoBehaviour {
	
	public GameObject board;
	
	private static PopDlgForNoDiamond inst = null;
	private PopDlgForNoDiamond() {
		inst = this;
	}
	public static PopDlgForNoDiamond Instance {
		get { return inst; }
	}
	// Use this for initialization
	void Start () {
		board.GetComponent<tk2dCameraAnchor>().AnchorCamera=tk2dCamera.Instance.ScreenCamera;
	}
	
	
	
	void CloseButtonPress () {
		PopDlgForTime.Instance.SetActive();
		Destroy(this.gameObject);
	}
	
	void OKButtonPress(){
		GameDate.nowLevel="main";
		Application.LoadLevelAsync("loading");
	}
	
}
