/*
 * Counts extra-step purchases made after losing. For a relive, it adds GameDate._addStepNum steps
 * 0.5 s later, with a sound and an effect at the dock. Instance is set in Start, so it is null
 * before then.
 */
using UnityEngine;
using Game.Data;

public class GameManage : MonoBehaviour {

	private static GameManage inst = null;
	
	public GameManage ()
	{

	}

	public static GameManage Instance
	{
		get
		{
			return GameManage.inst;
		}
	}

	private void Start ()
	{
		GameManage.inst = this; 
	}


	public void AddStepSave()
	{
		addStepNumForLose++;
	}

	public int AddStepNum()
	{
		return addStepNumForLose;
	}

	public void LoseGoBakByAddStep()
	{
		
		Invoke ("ApplyAddStep",0.5f);
	}

	private void ApplyAddStep()
	{
		FailureManage.Instance.AddStep(GameDate._addStepNum,true);
		SoundManage.Instance.PlaySound("V_plusS1");
		EffectManage.Instance.PlayAddStep(FailureManage.Instance.GetCenterPos());
	}

	private int addStepNumForLose;
}
