/*
 * Plays a timed sequence of reward screens after a character unlock, one step every two seconds,
 * then removes itself. InitPcUnlockSuccessMenu records the unlock type, derives the step count and
 * starts ShowPcUnlockSuccessMenu, which reschedules itself with Invoke. Each step either spawns a
 * character spine model beside icoObj or shows an item icon with a count, and any earlier model is
 * destroyed first. When the count is reached, CloseSelf raises playCancelSoundEvent, runs the
 * stored callback once, removes the model and destroys the object after 0.1 s.
 */
using UnityEngine;
using System;

public class pcUnlockSuccessMenu : MonoBehaviour
{
	public GameObject greyBgObj;
	public GameObject icoObj;
	public GameObject numsObj;
	private GameObject pcSpineObj;
	
	private Camera theBtnViewCamera;
	
	
	private PcUnlockType thePcUnlockType;
	private int pcType;
	//统一处理所有pc的解锁状态
	//一键轮回，必定是解锁pc				const int len = 1
	//三件礼包，解锁pc(有multi奖励)		const int len = 3
	//小礼包，解锁pc + 补发的数值(有修改界面，比如qw超过10000)			const int len = 2
	private int showStep;
	private int totalStep;
	
	private bool hasInitSelf = false;

	public delegate void playCancelSoundHandleEvent ();

	public event playCancelSoundHandleEvent playCancelSoundEvent;
	
	/// <summary>
	/// Static, so the value is shared by every instance; a later Init replaces a callback that has
	/// not run yet.
	/// </summary>
	private static Action completeCallback;
	
	/// <summary>
	/// 这几个pc解锁状态的类型，区分pc，如果是修改界面，也放这里面
	/// </summary>
	/// <param name="theBtnViewCamera">The button view camera.</param>
	/// <param name="pcUnlockType">Pc unlock type.三种解锁状态</param>
	/// <param name="thePcType">The pc type.需要展示的pc</param>
	public void InitPcUnlockSuccessMenu (Camera theBtnViewCamera, PcUnlockType pcUnlockType, int thePcType, Action callback = null)
	{
		if (!hasInitSelf) {
			if (null != theBtnViewCamera) {
				greyBgObj.GetComponent <tk2dButton> ().viewCamera = theBtnViewCamera;
			}
			
			hasInitSelf = true;
		}
		
		// Must be set before InitTotalStep, which reads it.
		thePcUnlockType = pcUnlockType;
		showStep = 0;
		totalStep = InitTotalStep ();
		pcType = thePcType;
		completeCallback = callback;
		pcSpineObj = null;
		icoObj.SetActive (false);
		ShowPcUnlockSuccessMenu ();

	}
	
	private int InitTotalStep ()
	{
		int tempStep = 0;
		// An unlock type not listed here gives 0 steps, so the first show call closes the menu at
		// once.
		if (PcUnlockType.oneKeySumUnlock == thePcUnlockType) {							//oneKeySumUnlock = 0
			tempStep = 1;
		} else if (PcUnlockType.threePcsUnlock == thePcUnlockType) {
			tempStep = 3;
		} else if (PcUnlockType.pcTiYanLiBaoUnlock == thePcUnlockType) {
			tempStep = 2;
		} else if (PcUnlockType.newPlayerLiBaoUnlock == thePcUnlockType) {
			tempStep = 2;
		}
		return tempStep;
	}
	
	private void ShowPcUnlockSuccessMenu ()
	{
		//有回调的话，先回调，而不是现调用自身的释放。
		if (showStep == totalStep) {
			CloseSelf ();
			return;
		}
		
		//跟据thePcUnlockType先来显示pc，如果是小礼包，需要修改界面
		if (PcUnlockType.oneKeySumUnlock == thePcUnlockType) {
			// pcType counts from 1 here, so it is reduced to the 0-based index.
			int thePcIndex = pcType - 1;				//神装pc = 6 库伯 index = 5
			CreatePc3dModel (thePcIndex);
		} else if (PcUnlockType.threePcsUnlock == thePcUnlockType) {
			//第一步
			if (0 == showStep) {
				int thePcIndex = 4;						//希拉 极品
				CreatePc3dModel (thePcIndex);
			} else if (1 == showStep) {
				//第二步
				DestroyPc3dModel ();
				int thePcIndex = 6;									//女战士
				CreatePc3dModel (thePcIndex);
			} else if (2 == showStep) {
				//第三步
				DestroyPc3dModel ();
				int thePcIndex = 7;									//小女孩
				CreatePc3dModel (thePcIndex);
			} 
		} else if (PcUnlockType.pcTiYanLiBaoUnlock == thePcUnlockType) {
			//第一步
			if (0 == showStep) {
				int thePcIndex = 3;						//塞拉斯
				CreatePc3dModel (thePcIndex);
			} else if (1 == showStep) {
				//第二步
				DestroyPc3dModel ();
				// Reads entry 1 of the reward icon-name and count arrays.
				string yfIcoSptName = iapControl.iapPcTiYanLiBao_yangCongRewardIcosNameArr [1];
				int yfNum = iapControl.iapPcTiYanLiBao_yangCongRewardNumsArr [1];
				ShowIcoAndNums (yfIcoSptName, yfNum);
			}
		} else if (PcUnlockType.newPlayerLiBaoUnlock == thePcUnlockType) {
			//第一步
			if (0 == showStep) {
				int thePcIndex = 2;						//女巫
				CreatePc3dModel (thePcIndex);
			} else if (1 == showStep) {
				//第二步
				DestroyPc3dModel ();
				string yfIcoSptName = iapControl.iapPcTiYanLiBao_yangCongRewardIcosNameArr [1];
				int yfNum = 5;									//固定的显示值
				ShowIcoAndNums (yfIcoSptName, yfNum);
			}
		}
		
		// Counting up before scheduling makes the next call land on the next step.
		showStep = showStep + 1;
		// Invoke finds the method by name, so this string must match the method name.
		Invoke ("ShowPcUnlockSuccessMenu", 2.0f);
	}

	private void CreatePc3dModel (int pcIndex)
	{
		pcSpineObj = Instantiate (GameDate.GetPcSpineFromLoadSpinePfb (pcIndex)) as GameObject;
		pcSpineObj.transform.parent = icoObj.transform.parent;
		// The model sits 70 below the icon and at -100 on z from it, under the same parent.
		Vector3 tempThePosV3 = icoObj.transform.localPosition + new Vector3 (0, -70, -100);
		pcSpineObj.transform.localPosition = tempThePosV3;
		
		pcSpineObj.GetComponent <HeroAnimatorControl> ().RepeatHH (true);
	}
	
	private void ShowIcoAndNums (string propIcoSptName, int propNum)
	{
		icoObj.SetActive (true);
		icoObj.GetComponent <tk2dSprite> ().spriteId = icoObj.GetComponent <tk2dSprite> ().GetSpriteIdByName (propIcoSptName);
		numsObj.GetComponent <numsDsp> ().SetNumsArrFromHighToLow (propNum);
	}

	/// <summary>
	/// 回调不由自己的方法调用，而是用于展示完成后调用
	/// </summary>
	void CloseSelf ()
	{
		// Raised on every close; a subscriber must be attached beforehand.
		playCancelSoundEvent ();						//通知父类播放声音
		if (completeCallback != null) {
			completeCallback ();
			// Cleared after it runs, so the callback cannot fire twice.
			completeCallback = null;
		}		
		DestroyPc3dModel ();
		Invoke ("DestroySelf", 0.1f);
	}

	//为了流程控制，统一了removePc的方法。
	void DestroyPc3dModel ()
	{
		if (pcSpineObj != null) {
			pcSpineObj.GetComponent <HeroAnimatorControl> ().RepeatHH (false);
			Destroy (pcSpineObj);
			// Clearing the field lets the next step or CloseSelf skip a model that is already
			// destroyed.
			pcSpineObj = null;
		}
	}

	void DestroySelf ()
	{	
		Destroy (gameObject);
	}

}
