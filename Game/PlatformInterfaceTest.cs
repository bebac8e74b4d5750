/*
 * Debug screen that draws buttons calling the shared PlatformInterface and shows the last message
 * the handler received.
 */
using UnityEngine;

public class PlatformInterfaceTest : MonoBehaviour {

	/// <summary>
	/// Label text. After the pay button it holds PlatformMessageHandle.ls, which is the check JSON
	/// built by pay, because paynotify does not go through handle.
	/// </summary>
	private string p = "start";
	void Start () {
		
	}
	
	void Update () {
		
	}

    void OnGUI()
    {
      
        
        GUI.Label(new Rect(120, 120, 1000, 1000), p);
        int w = 80;
        int h = 20;
        int left = 20;
        int count = 0;
        int top;
        // count++ spaces the buttons 30 pixels apart from y 40, so the four buttons land at 40,
        // 70, 100 and 130.
        top = 40 + (h + 10) * count++;

        if (GUI.Button(new Rect(left, top, w, h), "print"))
        {
            PlatformInterface.getInstance().print("测试一下");
        }

        top = 40 + (h + 10) * count++;
        if (GUI.Button(new Rect(left, top, w, h), "isPriceEnable"))
        {
            PlatformInterface.getInstance().isPriceEnable("1");
        }

        top = 40 + (h + 10) * count++;
        if (GUI.Button(new Rect(left, top, w, h), "pay( int id, string order,  int promotion)"))
        {
            PlatformInterface.getInstance().pay(1, "order", 1);

		    p = PlatformMessageHandle.ls ;
        }

        top = 40 + (h + 10) * count++;
        if (GUI.Button(new Rect(left, top, w, h), "isRewardEnable()"))
        {
            PlatformInterface.getInstance().isRewardEnable();
        }

       
    }
}
