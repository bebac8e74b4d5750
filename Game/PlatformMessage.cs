/*
 * Forwards a message string delivered to this Unity component to the shared PlatformMessageHandle.
 */
using UnityEngine;

public class PlatformMessage : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}

    public void handleMessage(string msg)
    {
        PlatformMessageHandle.getInstance().handle(msg);
    }
}
