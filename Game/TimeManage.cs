/*
 * Holds a time limit that other components read and write through LimitTime, and exposes the last
 * constructed instance through Instance; Start does nothing.
 */
using UnityEngine;

public class TimeManage : MonoBehaviour {
    public GameObject loseBoard;
    public tk2dSprite num1Sprite;
    public tk2dSprite num2Sprite;
    public Transform trailMove;

    private int limitTime;
    private static TimeManage inst;

    private TimeManage()
    {
        inst = this;
    }

    public int LimitTime
    {
        get { return limitTime; }
        set { limitTime = value; }
    }


    public static TimeManage Instance
    {
        get{ return inst;}
    }

	// Use this for initialization
	void Start () {
	
	}
}
