/*
 * Counts a level timer down once a second and shows it as four mm:ss digits, raising TimeOverEvent
 * once the count drops below zero. StartPlayTime schedules Display with InvokeRepeating, and
 * PausePlayTime cancels it. ResumePlayTime just schedules it again with a fresh one-second delay.
 */
using UnityEngine;
using T.Cheat;

public class timeDock : SpriteFade {
	public GameObject trailPos;
	
	public tk2dSprite num1;	// ten min
	public tk2dSprite num2;   // min
	public tk2dSprite num3;  // ten sec
    public tk2dSprite num4;     // sec

    public delegate void TimeOverDelegate();
    public event TimeOverDelegate TimeOverEvent;
	
	public Transform screenAnimatePos;

    private string modelPath = "spinePrefabs/TS_shengshimiao01";
    private GameObject screenAnimate;

    public T.Cheat.Type.TInt TimeNum;
	
	void Start()
	{		
		CreateScreenAnimate();
	}
	
	void CreateScreenAnimate()
	{	
		screenAnimate = Instantiate(Resources.Load(modelPath)) as GameObject;
		screenAnimate.transform.parent = screenAnimatePos;
		screenAnimate.transform.localPosition = new Vector3(0,0,-100);
		screenAnimate.SetActive(false);
	}
	
	void PlayScreenAnimate()
	{
		if (!screenAnimate.activeSelf)
		{
			screenAnimate.SetActive(true);
		}
		
		screenAnimate.GetComponent<SpineAnimation>().Play("std", true);
	}
	
	public void StartPlayTime()
	{
		InvokeRepeating("Display",1,1);
	}

    public void PausePlayTime()
    {
        CancelInvoke("Display");
    }

    public void ResumePlayTime()
    {
        StartPlayTime();
    }
	
	public Vector3 GetCenterPos()
	{
		return trailPos.transform.position;
	}
	
	// add time
	public void AddTimes(int num)
	{		
		// The TInt is cast to int, the seconds added and the result cast back before redrawing.
		TimeNum = (T.Cheat.Type.TInt)((int)TimeNum + num);
		
		DisplayNum((int)TimeNum);
	}
	
	// display num
	public void Display()
	{
		TimeNum = (T.Cheat.Type.TInt)((int)TimeNum - 1);

        DisplayNum((int)TimeNum);
	}
	
	// display time icon
	public void DisplayNum(int num)
	{
		// Zero is still drawn as 00:00, and the next tick at -1 lands here and stops the timer.
		// With a subscriber and the target unmet, the event fires and TimeNum resets to 0; without
		// one, TimeNum stays negative.
		if(num < 0)
		{     
            PausePlayTime();

			if (TimeOverEvent != null && !TargetManage.Instance.isSuccess)
			{
                PausePlayTime();

                TimeOverEvent();

                TimeNum = (T.Cheat.Type.TInt)0;
			}
			
			return;
		}
		
		// Ten seconds or less pulses the digits; exactly 10 also plays the warning sound and the
		// screen animation.
		if (num <= 10)
		{	
			numIDName = "num01_n";
			StartFadeNums();
			
			if (num == 10 && !TargetManage.Instance.isSuccess)
			{
				SoundManage.Instance.PlaySound("U_fivesteps");
				
				PlayScreenAnimate();
			}
		}
		else 
		{
			numIDName = "num01_n";
			StopFadeNums();
		}
		
		// Splits seconds into minutes and seconds: 125 gives minute digits 0 and 2 and second
		// digits 0 and 5, shown as 02:05.
		SetNumSpriteId(num1, num / 60 / 10);
        SetNumSpriteId(num2, num / 60 % 10);
        SetNumSpriteId(num3, num % 60 / 10);
        SetNumSpriteId(num4, num % 60 % 10);
	}
	
	private void StartFadeNums()
	{
		StartFadeInOut(num1, 0.4f);
		StartFadeInOut(num2, 0.4f);	
        StartFadeInOut(num3, 0.4f);
        StartFadeInOut(num4, 0.4f);
	}
	
	private void StopFadeNums()
	{
		StopFadeInOut(num1);
		StopFadeInOut(num2);				
        StopFadeInOut(num3);
        StopFadeInOut(num4);              
	}
}
