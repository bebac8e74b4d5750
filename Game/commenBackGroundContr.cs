/*
 * Points every tk2dCameraAnchor on this object's direct children at the Camera on the root object
 * named tk2dCamera, once on start.
 */
using UnityEngine;

public class commenBackGroundContr : MonoBehaviour {

	void Start () 
	{
		SetCameraAnchor ();
	}
	
	void Update () 
	{
	
	}

	void SetCameraAnchor()
	{


		GameObject maincamera = GameObject.Find ("/tk2dCamera");
		
		int bgChildCount = gameObject.transform.childCount;
		// Deeper descendants are not scanned.
		for (int i = 0; i < bgChildCount; i++)
		{
			GameObject bgChildObj = gameObject.transform.GetChild (i).gameObject;
			if (bgChildObj.GetComponent<tk2dCameraAnchor> () != null)
			{
				bgChildObj.GetComponent<tk2dCameraAnchor> ().AnchorCamera = maincamera.GetComponent<Camera>();
			}
		}
	}
}
