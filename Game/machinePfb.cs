/*
 * Plays a popup machine animation as a timed chain of numbered states. InitSelf sets the static
 * showing flag and unlocks both buttons. It points the anchor and buttons at the camera, creates
 * the Spine object once and starts state 1. State 1 hides the previous menus and slides the
 * machine down 1100 units over 1 s. State 2 opens the door and then waits for a tap. The reward
 * button plays state 3 and then 4, while the close button jumps to 4. State 5 moves the machine
 * out, after which the previous menus return and the flag clears.
 */
using UnityEngine;

using System.Text; //StringBuilder
using System.Security.Cryptography; 



public class machinePfb : MonoBehaviour {

	
	public GameObject rewardPartObj ;
	public GameObject rewardYfPartObj ;

	public GameObject rightTopBtnObj ;
	public GameObject rightDownBtnObj ;

	public GameObject greyBtnObj ;
	
	private GameObject machineAniObj ;

	private GameObject lastMenu ;
	private GameObject buyIapBagMenuObj ;
	
	/// <summary>
	/// Both flags are set true by InitSelf and both cleared by whichever button is tapped first.
	/// </summary>
	private bool canTapCloseBtnSign ;
	private bool canTapGetRewardBtnSign ;

	public AudioClip closeDoorS;

	/// <summary>
	/// Static, so other code can tell a machine is showing. It is true from InitSelf until the exit
	/// move ends.
	/// </summary>
	public static bool isShowingRandomYfMachine=false ;
	

	public void InitSelf(Camera theCamera, GameObject needHideLastMenu, GameObject theBuyIapBagMenuObj)
	{
		isShowingRandomYfMachine = true;

		canTapCloseBtnSign = true ;
		canTapGetRewardBtnSign = true ;

		if (needHideLastMenu != null) {
			lastMenu = needHideLastMenu;
		}else{
			lastMenu =null ;
		}

		buyIapBagMenuObj = theBuyIapBagMenuObj;

		rewardPartObj.transform.GetComponent<tk2dCameraAnchor> ().AnchorCamera=theCamera;

		rightTopBtnObj.GetComponent<tk2dButton> ().viewCamera=theCamera;
		rightDownBtnObj.GetComponent<tk2dButton> ().viewCamera=theCamera;

		greyBtnObj.GetComponent<tk2dButton> ().viewCamera=theCamera;

		// The Spine object is created only on the first InitSelf. It is unparented, so it moves in
		// world space above rewardYfPartObj.
		if (machineAniObj == null) {
			machineAniObj=Instantiate( Resources.Load ( "spinePrefabs/PC_chouyangfen1" ) )as GameObject  ;
			machineAniObj.transform.parent=null ;
			machineAniObj.transform.position=new Vector3(rewardYfPartObj.transform.position.x,
			                                             rewardYfPartObj.transform.position.y+1100f,
			                                             rewardYfPartObj.transform.position.z-0.5f);

		}else{

		}

		ShowMachineAniByState (1);
	}//InitSelf()



	void	ShowMachineAniByState(int showState)
	{
		if (showState == 1) {

			if( lastMenu!=null ){
				// Both earlier menus are hidden here and reactivated only when
				// CloseSelfAndShowLastMenu runs.
				lastMenu.SetActive(false);
			}

			if( buyIapBagMenuObj!=null ){
				buyIapBagMenuObj.SetActive(false);
			}

			machineAniObj.transform.parent=null ;
			machineAniObj.transform.position=new Vector3(rewardYfPartObj.transform.position.x,
			                                             rewardYfPartObj.transform.position.y+1100f,
			                                             rewardYfPartObj.transform.position.z-0.5f);

			machineAniObj.GetComponent<SpineAnimation>().Play("move",true,true);

			Vector3 desPos=new Vector3(rewardYfPartObj.transform.position.x,
			                           rewardYfPartObj.transform.position.y,
			                           machineAniObj.transform.position.z);
			// The 1 s tween matches the 1 s Invoke. Each state hands off by Invoke with a method
			// name string, so renaming a handler breaks the chain silently.
			iTween.MoveTo(machineAniObj, iTween.Hash("position", desPos, "time", 1.0f, "easetype", "linear"));

			Invoke("MoveIntoScreenOver",1f);

		}else if(showState==2){
			// Parented to this transform while the door animations play. States 1 and 5 unparent
			// it again.
			machineAniObj.transform.parent=transform;
			machineAniObj.GetComponent<SpineAnimation>().Play("open",false,true);
			
			Invoke ("OpenDoorOver", 0.67f);
		}else if(showState==3){

			machineAniObj.GetComponent<SpineAnimation>().Play("sign",false,false);

			Invoke ("TapGetRewardBtnOver", 0.59f);

		}else if(showState==4){

			GameDate.PlaySound(this.audio, closeDoorS);
			machineAniObj.GetComponent<SpineAnimation>().Play("close",false,false);
			
			Invoke ("CloseDoorOver", 0.67f);
		}else if(showState==5){

			rewardYfPartObj.SetActive(false);
			machineAniObj.transform.parent=null ;
			machineAniObj.GetComponent<SpineAnimation>().Play("move",true,true);
			Invoke ("StartMoveOutOfScreen", 1.0f);
		}
	}//ShowMachineAniByState()


	void MoveIntoScreenOver()
	{
		rewardYfPartObj.SetActive(true);
		rewardPartObj.GetComponent<randomYfBagDockInMachine>().InitSelf();

		// Clears the success popup's static double-reward flag once the machine arrives.
		if (iapBuySuccessMenu.isNeedShowDoubleRewardNums) {
			iapBuySuccessMenu.isNeedShowDoubleRewardNums = false;
		}
		ShowMachineAniByState (2);
	}//MoveIntoScreenOver()

	void 	OpenDoorOver()
	{
		machineAniObj.GetComponent<SpineAnimation>().Stop();

		//wait for tap reward button 
	}//OpenDoorOver()

	void	TapGetRewardBtnOver()
	{
		ShowMachineAniByState (4);
	}//TapGetRewardBtnOver()

	void	CloseDoorOver()
	{
		ShowMachineAniByState (5);
	}//CloseDoorOver()

	void	StartMoveOutOfScreen()
	{
		// The target is 1100 units below rewardPartObj, not rewardYfPartObj. The 1.1 s Invoke
		// below fires 0.1 s after the 1 s tween ends.
		Vector3 desPos=new Vector3(rewardPartObj.transform.position.x,
		                           rewardPartObj.transform.position.y-1100f,
		                           machineAniObj.transform.position.z);
		iTween.MoveTo(machineAniObj, iTween.Hash("position", desPos, "time", 1.0f, "easetype", "linear"));

		Invoke ("MoveOutScreenOver",1.1f);
	}//StartMoveOutOfScreen()

	void	MoveOutScreenOver()
	{
		CloseSelfAndShowLastMenu ();
	}//MoveOutScreenOver()


	void 	CloseSelfAndShowLastMenu()
	{
		//close self
		if(isShowingRandomYfMachine){


			if( lastMenu!=null ){
				lastMenu.SetActive(true);
			}

			if( buyIapBagMenuObj!=null ){
				buyIapBagMenuObj.SetActive(true);
			}
			isShowingRandomYfMachine=false ;

		}

	}//CloseSelfAndShowLastMenu()




	public void CloseBtnPress()
	{
		// The first tap on either button takes both, once per InitSelf. A close tap goes straight
		// to state 4 and skips the sign animation.
		if (canTapCloseBtnSign) {
			canTapCloseBtnSign=false ;
			canTapGetRewardBtnSign=false ;
		
			//close door first time
			ShowMachineAniByState(4);

		}else{
			//user tap the close button before the machine animation over;
			//ignore the button tap.

		}
	}//CloseBtnPress()

	public void RightDownBtnPress()
	{
		// Taps after the first, or before the next InitSelf, are ignored.
		if (canTapGetRewardBtnSign) {
			canTapGetRewardBtnSign=false ;
			canTapCloseBtnSign=false ;
			
			ShowMachineAniByState(3);
		}else{
			//user tap the reward button before the machine animation over;
			//ignore the button tap.
			
		}
	}//RightDownBtnPress()
	
	
}//mScript()*****************
