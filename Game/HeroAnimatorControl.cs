/*
 * Drives a hero's Animator through bool parameters for skill 1, skill 2 and HH, pairing each with
 * an effect from the HeroAnimatorEffect on the same object. Awake sets up that effect with _type.
 * BeginIdle removes the effect and, when a repeat flag is set, replays that clip instead of
 * clearing the bools.
 */
using UnityEngine;

public class HeroAnimatorControl : MonoBehaviour {

	public Animator		_a;
	public LevelMapType	_type;


	private HeroAnimatorEffect	_effect;
	private bool repeatHH;
	private bool repeatSkill02;


	// Use this for initialization
	void Awake () 
	{
		_a = gameObject.GetComponent<Animator>();
		_effect = gameObject.GetComponent<HeroAnimatorEffect>();
		_effect.Init(_type);
		repeatHH = false;
		repeatSkill02 = false;
	}
	
	private void BeginIdle()
	{
		_effect.Remove();
		
		// HH is checked first, so it wins when both repeat flags are set.
		if (repeatHH) {
			PlayHH();
			return;
		}
		
		if (repeatSkill02) {
			PlaySkill2();
			return;
		}
		
		_a.SetBool("blnSkill1",false);
		_a.SetBool("blnSkill2",false);	
		_a.SetBool("blnHH",false);
	}
	
	public void PlaySkill1()
	{
		_effect.ShowEffect(HeroAnimatorEnum.skill01);
		_a.SetBool("blnSkill1",true);	
	}
	
	public void PlaySkill2()
	{
		_effect.ShowEffect(HeroAnimatorEnum.skill02);
		_a.SetBool("blnSkill2",true);
	}

	public void PlayHH()
	{
		_effect.ShowEffect(HeroAnimatorEnum.hh);
		_a.SetBool("blnHH",true);
	}
	
	public void PlayIdle1()
	{
	
	}

	public void PlayIdle2()
	{
		_effect.ShowEffect(HeroAnimatorEnum.idle02);
	}

	public void RepeatHH(bool repeat)
	{
		repeatHH = repeat;
		_a.SetBool("repeatHH", repeat);
	}

	public void RepeatSkill02(bool repeat)
	{
		repeatSkill02 = repeat;
		_a.SetBool("repeatSkill02", repeat);
	}

}
