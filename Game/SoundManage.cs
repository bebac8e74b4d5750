/*
 * Plays named sound clips through the AudioSource on this GameObject. Clips are assigned to public
 * fields, and the static Instance points at the component. PlaySound maps a string to one of those
 * fields and hands the clip and the AudioSource to GameDate.PlaySound, which does the actual
 * playback. Callers depend only on the string names, so a case label and its field have to stay in
 * step.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManage : MonoBehaviour {
	/// <summary>
	/// Each clip is reached only through the PlaySound case whose string matches it. Renaming a
	/// field means changing that case's string and every caller that passes it.
	/// </summary>
	public  AudioClip V_tomatoS1;
	public  AudioClip V_tomatoS2;
	public  AudioClip V_onionS1;
	public  AudioClip V_onionS2;
	public  AudioClip V_radishS1;
	public  AudioClip V_radishS2;
	public  AudioClip V_potatoS1;
	public  AudioClip V_potatoS2;
	public  AudioClip V_pepperS1;
	public  AudioClip V_pepperS2;
	public  AudioClip V_eggplantS1;
	public  AudioClip V_eggplantS2;
	public  AudioClip V_peaS1;
	public  AudioClip V_peaS2;
	public  AudioClip V_mushroomS1;

	/// <summary>
	/// An unassigned clip is still passed on to GameDate.PlaySound when its name is requested.
	/// </summary>
	public  AudioClip V_mushroomS2;
	public  AudioClip V_radarS1;
	public  AudioClip V_bombS1;
	public  AudioClip V_LineS1;
	public  AudioClip V_LineS2;
	public  AudioClip V_LineS3;
	public  AudioClip V_LineS4;
	public  AudioClip V_LineS5;
	public  AudioClip V_LineS6;
	public  AudioClip V_LineS7;
	public  AudioClip V_LineS8;
	public  AudioClip V_skillS1;
	public  AudioClip V_downS1;
	public  AudioClip V_popS1;
	public  AudioClip V_energyS1;
	public  AudioClip V_energyS2;
	public  AudioClip U_winS1;
	public  AudioClip U_winS2;
	public  AudioClip U_winS3;
	public  AudioClip U_failS1;
	public  AudioClip U_onestar;
	public  AudioClip U_twostar;
	public  AudioClip U_threestar;

	/// <summary>
	/// The remaining clips follow the same rule: one case label per field.
	/// </summary>
	public  AudioClip U_clickS1;//按键点击
	public  AudioClip U_cancelS1;//取消操作
	public  AudioClip U_windowsS1;//弹出窗口
	public  AudioClip V_iceS1;//冰冻特效
	public AudioClip U_Bounsstar;//奖励星星爆炸



	public  AudioClip U_Bounstime;
	public  AudioClip V_changeS2;
	public  AudioClip V_plusS1;
	public  AudioClip U_darkS1;	
	public  AudioClip U_fivesteps;
	public  AudioClip U_Gasfrezz;
	public  AudioClip U_Gasclear1;
	public  AudioClip U_Gasclear2;
	public  AudioClip U_Gasup;
	public  AudioClip U_blueeat;
	public  AudioClip U_bluedead;
	public  AudioClip U_skillball;
	public  AudioClip audio_explo;
	/// <summary>
	/// The instance is set when Unity constructs the component, so Instance points at the most
	/// recently constructed SoundManage.
	/// </summary>
	private SoundManage()
	{
		inst = this;
	}
	static SoundManage inst=null;
	/// <summary>
	/// Null until a SoundManage has been constructed, so callers must not reach Instance before one
	/// exists in the scene.
	/// </summary>
	public static SoundManage Instance//实例化组件
	{
		get {
			return inst;
		}
		
	}
	static Dictionary<string,int> hm;

	/// <summary>
	/// Looks up the clip by exact, case-sensitive match on name. The AudioSource is fetched with
	/// GetComponent on each call, so one must sit on the same GameObject.
	/// </summary>
	public void  PlaySound(string name)
	{
		// Most case strings equal their field names; "explo" is the one that differs.
		switch (name)
		{
			case "V_tomatoS1":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_tomatoS1);
				break;
			case "V_tomatoS2":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_tomatoS2);
				break;
			case "V_onionS1":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_onionS1);
				break;
			case "V_onionS2":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_onionS2);
				break;
			case "V_radishS1":
			GameDate.PlaySound( GetComponent<AudioSource>(),V_radishS1);
				break;
			case "V_radishS2":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_radishS2);
				break;
			case "V_potatoS1":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_potatoS1);
				break;
			case "V_potatoS2":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_potatoS2);
				break;
			case "V_pepperS1":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_pepperS1);
				break;
			case "V_pepperS2":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_pepperS2);
				break;
			case "V_peaS1":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_peaS1);
				break;
			case "V_peaS2":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_peaS2);
				break;
			case "V_radarS1":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_radarS1);
				break;
			case "V_bombS1":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_bombS1);
				break;
			case "V_LineS1":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_LineS1);
				break;
			case "V_LineS2":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_LineS2);
				break;
			case "V_LineS3":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_LineS3);
				break;
			case "V_LineS4":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_LineS4);
				break;
			case "V_LineS5":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_LineS5);
				break;
			case "V_LineS6":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_LineS6);
				break;
			case "V_LineS7":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_LineS7);
				break;
			case "V_LineS8":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_LineS8);
				break;
			case "V_skillS1":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_skillS1);
				break;
			case "V_downS1":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_downS1);
				break;
			case "V_popS1":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_popS1);
				break;
			case "V_energyS1":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_energyS1);
				break;
			case "V_energyS2":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_energyS2);
				break;
			case "U_winS1":
				GameDate.PlaySound( GetComponent<AudioSource>(),U_winS1);
				break;
			case "U_winS2":
				GameDate.PlaySound( GetComponent<AudioSource>(),U_winS2);
				break;
			case "U_winS3":
				GameDate.PlaySound( GetComponent<AudioSource>(),U_winS3);
				break;
			
			case "U_onestar":
				GameDate.PlaySound( GetComponent<AudioSource>(),U_onestar);
				break;
			case "U_twostar":
				GameDate.PlaySound( GetComponent<AudioSource>(),U_twostar);
				break;
			case "U_threestar":
				GameDate.PlaySound( GetComponent<AudioSource>(),U_threestar);
				break;
			case "U_failS1":
				GameDate.PlaySound( GetComponent<AudioSource>(),U_failS1);
				break;
			case "U_clickS1":
				GameDate.PlaySound( GetComponent<AudioSource>(),U_clickS1);
				break;
			case "U_cancelS1":
				GameDate.PlaySound( GetComponent<AudioSource>(),U_cancelS1);
				break;
			case "U_windowsS1":
				GameDate.PlaySound( GetComponent<AudioSource>(),U_windowsS1);
				break;
			case "V_iceS1":
				GameDate.PlaySound(GetComponent<AudioSource>(),V_iceS1);
				break;
			case "U_Bounsstar":
				GameDate.PlaySound(GetComponent<AudioSource>(),U_Bounsstar);
				break;
				
			case "U_Bounstime":
				GameDate.PlaySound( GetComponent<AudioSource>(),U_Bounstime);
				break;
			
			case "V_changeS2":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_changeS2);
				break;
			
			case "V_plusS1":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_plusS1);
				break;
			
			case "U_darkS1":
				GameDate.PlaySound( GetComponent<AudioSource>(),U_darkS1);
				break;

			case "V_mushroomS1":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_mushroomS1);
				break;
			case "V_mushroomS2":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_mushroomS2);
				break;
			case "V_eggplantS1":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_eggplantS1);
				break;
			case "V_eggplantS2":
				GameDate.PlaySound( GetComponent<AudioSource>(),V_eggplantS2);
				break;
			case "U_fivesteps":
				GameDate.PlaySound( GetComponent<AudioSource>(),U_fivesteps);
					break;
			case "U_Gasfrezz":
				GameDate.PlaySound( GetComponent<AudioSource>(),U_Gasfrezz);
					break;
			case "U_Gasclear1":
				GameDate.PlaySound( GetComponent<AudioSource>(),U_Gasclear1);
					break;
			case "U_Gasclear2":
				GameDate.PlaySound( GetComponent<AudioSource>(),U_Gasclear2);
					break;
			case "U_Gasup":
				GameDate.PlaySound( GetComponent<AudioSource>(),U_Gasup);
					break;
			case "U_blueeat":
				GameDate.PlaySound( GetComponent<AudioSource>(),U_blueeat);
					break;
			case "U_bluedead":
				GameDate.PlaySound( GetComponent<AudioSource>(),U_bluedead);
					break;
			case "U_skillball":
				GameDate.PlaySound(GetComponent<AudioSource>(),U_skillball);
					break;
			// The key "explo" plays the audio_explo field.
			case "explo":
				GameDate.PlaySound( GetComponent<AudioSource>(),audio_explo);
			break;	

			// An unknown name logs a warning with the name, and nothing is played.
			default:
				Debug.LogWarning("PlaySound name error "+name);
				break;
		}
	}

}
