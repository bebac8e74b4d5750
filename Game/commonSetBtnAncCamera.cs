using UnityEngine;

public class commonSetBtnAncCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Binds this object's button and camera anchor to Camera.main. Either component may be
		// absent.
		tk2dButton btn = GetComponent<tk2dButton>();
		if (btn != null)
		{
			btn.viewCamera = Camera.main;
		}
		
		
		
		tk2dCameraAnchor tka = GetComponent<tk2dCameraAnchor>();
		if (tka != null)
		{
			tka.AnchorCamera = Camera.main;
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
