/*
 * Hides this error panel and resumes touch on the linked drag control.
 */
using UnityEngine;

/***
仅用于处理报错后“OK”按钮消失
***/
public class NetError : MonoBehaviour {

	public DraggingControl _drag;

	void Cancel()
	{
		gameObject.SetActive(false);
		if (_drag != null)
			_drag.StartTouch();
	}
}
