/*
 * Anchors every direct child to the tk2d screen camera, so each child needs a tk2dCameraAnchor. It
 * then sets pixel offsets of zero for cloud, (0,-160) for top and (0,100) for bottom, skipping any
 * part left unassigned.
 */
using UnityEngine;

public class PlayBG : MonoBehaviour {
	
	private static PlayBG inst = null;
	private PlayBG() {
		inst = this;
	}
	public static PlayBG Instance {
		get { return inst; }
	}
	public GameObject cloud;
	public GameObject top;
	public GameObject bottom;
	// Use this for initialization
	void Start () {
		foreach (Transform ch in transform) { 
			ch.GetComponent<tk2dCameraAnchor>().AnchorCamera=tk2dCamera.Instance.ScreenCamera;
		}
		if (cloud != null) {
			cloud.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels=Vector2.zero;
		}
		if (top != null) {
			top.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels=new Vector2(0.0f,-160.0f);
		}
		if (bottom != null) {
			bottom.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels=new Vector2(0.0f,100.0f);
		}
	}
	
	
}
