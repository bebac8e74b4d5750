/*
 * Shows remaining steps as two digits and raises StepOverEvent at zero. AddSteps and SubStep
 * change the TInt counter and redraw through DisplayNum. At five or fewer steps the digits pulse,
 * and exactly five plays a warning sound, a tool shine and a looping animation that Start creates
 * hidden.
 */
using UnityEngine;
using T.Cheat;

public class stepDock : SpriteFade {
	public GameObject trailPos;
	
	public tk2dSprite num1;
	public tk2dSprite num2;
	
	public T.Cheat.Type.TInt stepNum;
	
	public delegate void StepOverDelegate();
    public event StepOverDelegate StepOverEvent;
	
	public Transform screenAnimatePos;

    private string modelPath = "spinePrefabs/TS_shengwubu01";
    private GameObject screenAnimate;
	
	static stepDock inst;
	public static stepDock Instance
	{
		get
		{
			return inst;
		}
	}
	
	public int reliveNum = 0;
	
	/// <summary>
	/// Instance is set in the constructor, so it refers to the last stepDock constructed.
	/// </summary>
	stepDock()
	{
		inst = this;
	}
	
	void Start()
	{		
		CreateScreenAnimate();
	}
	
	void CreateScreenAnimate()
	{	
		screenAnimate = Instantiate(Resources.Load(modelPath)) as GameObject;
		screenAnimate.transform.parent = screenAnimatePos;
		screenAnimate.transform.localPosition = new Vector3(0,0,-50);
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
	
	
	public Vector3 GetCenterPos()
	{
		return trailPos.transform.position;
	}
	
	// add steps
	public void AddSteps(int addStep, bool isRelive=false)
	{
		if (isRelive)
		{
			reliveNum++;
		}
		
		// The TInt is cast to int, summed and cast back; a relive also increments reliveNum.
		stepNum = (T.Cheat.Type.TInt)((int)stepNum + addStep);
		
		DisplayNum((int)stepNum);
	}
	
	// deduct steps
	public void SubStep()
	{
		stepNum--;
		
		DisplayNum((int)stepNum);
		
		// Achievement and fire-tool tracking run only while the count is still zero or more after
		// the decrement.
		if ((int)stepNum >= 0)
		{
			AchievementManage.Instance.UseStep();
			
			ToolsManage.Instance.CheckFireToolSteps();
		}
	}
	
	// display steps icon
	public void DisplayNum(int num)
	{
		if(num < 0)
		{
			return;
		}
		
		if (num <= 5)
		{	
			numIDName = "num01_n";
			StartFadeNums();
			
			if (num == 5 && !TargetManage.Instance.isSuccess)
			{			
				SoundManage.Instance.PlaySound("U_fivesteps");
	
                ToolsManage.Instance.PlayToolShineEffect(ToolIndex.IDX_ADDSTEP);
				
				PlayScreenAnimate();
			}
		}
		else 
		{
			numIDName = "num01_n";
			StopFadeNums();
		}
		
		// Two digits hold at most 99, so 123 draws as 9 and 9, while 47 becomes 4 (47 / 10) and 7
		// (47 % 10).
		if(num <= 99)
		{
			SetNumSpriteId(num1, num / 10);
			SetNumSpriteId(num2, num % 10);
		}
		else 
		{
			num = 99;
			SetNumSpriteId(num1, num / 10);
			SetNumSpriteId(num2, num % 10);
		}
		
		// Zero fires StepOverEvent only when there is a subscriber and the target is not met; the
		// pulsing is stopped only on that path.
		if(num == 0 && !TargetManage.Instance.isSuccess)
        {
            if (StepOverEvent != null)
            {
                StepOverEvent();

                StopFadeNums();
            }
		}		
	}
	
	private void StartFadeNums()
	{
		StartFadeInOut(num1, 0.4f);
		StartFadeInOut(num2, 0.4f);	
	}
	
	private void StopFadeNums()
	{
		StopFadeInOut(num1);
		StopFadeInOut(num2);				
	}
}
