/*
 * Drives a single on/off toggle for either music or sound, chosen by InitSelf. It reads the saved
 * setting and places the icon. Each toggle flips the state, tweens the icon over 0.3 s and saves
 * the new value. Music also calls CrossSceneBGM.SwitchMute, and sound plays a click.
 */
using UnityEngine;

using System.Text; //StringBuilder
using System.Security.Cryptography; 



public class musicAndSoundControl : MonoBehaviour {


	public GameObject IcoObj ;

	public GameObject offPosObj ;
	public GameObject onPosObj ;

	public AudioClip clickSound;

	private bool isMusicSign ;

	private bool isOpen ;

	public 	void	InitSelf(bool isMusic)
	{
		isMusicSign = isMusic ;
		if(isMusic){
			InitMusicFun();
		}else{
			InitSoundFun();
		}

		// When enabled, the icon sits at offPosObj, and when disabled it sits at onPosObj. The
		// toggles follow this same mapping.
		if (isOpen) {
			IcoObj.transform.position=offPosObj.transform.position;
		}else{

			IcoObj.transform.position=onPosObj.transform.position;
		}
	}//InitSelf()

	void	InitMusicFun()
	{
		isOpen = GameDate.IsMusic ();
	}//InitMusicFun()

	void	InitSoundFun()
	{
		isOpen = GameDate.IsSound ();
	}//InitSoundFun()


	void SetMusicOrSound ()
	{
		if (isMusicSign) {
			SetMusicFun();
		}else{
			SetSoundFun();
		}
	}//SetMusicOrSound()
	
	void	SetMusicFun()
	{
		if (isOpen) {
			isOpen=false;
			
			iTween.MoveTo(IcoObj, iTween.Hash("position",onPosObj.transform.position,"time",0.3f,"easetype", "linear"));
			
		}else{
			isOpen=true;
			
			iTween.MoveTo(IcoObj, iTween.Hash("position",offPosObj.transform.position,"time",0.3f,"easetype", "linear"));
		}

		GameDate.SetMusic (isOpen);

		// SwitchMute is called on every toggle rather than set from isOpen, so the saved value and
		// the mute state must start out in step.
		CrossSceneBGM.SwitchMute();

	}//SetMusicFun()
	
	void	SetSoundFun()
	{
		if (isOpen) {
			isOpen=false;
			
			iTween.MoveTo(IcoObj, iTween.Hash("position",onPosObj.transform.position,"time",0.3f,"easetype", "linear"));
			
		}else{
			isOpen=true;
			
			iTween.MoveTo(IcoObj, iTween.Hash("position",offPosObj.transform.position,"time",0.3f,"easetype", "linear"));
		}

		GameDate.SetSound (isOpen);
		
		// The click is played after the new sound setting has been saved.
		if (clickSound != null ) {
			GameDate.PlaySound(this.audio, clickSound);
		}
	}//SetSoundFun()

}//mScript*********************
