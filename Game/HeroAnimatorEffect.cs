/*
 * Plays the effect prefabs configured for one hero action on this object's transform hierarchy.
 * Init must run first: it looks up the hero's effect table for a map type. Each ShowEffect
 * destroys the previous effects, then instantiates every configured prefab and zeroes its local
 * position under its target.
 */
using UnityEngine;

public class HeroAnimatorEffect : MonoBehaviour {

	private GameObject[] _effect;
	private HeroAnimator _heroAnimator;
	
	public HeroAnimatorEffect(){}
	
	public void Init(LevelMapType type)
	{
		_effect = new GameObject[2];
		_heroAnimator = HeroAnimatorEffectBaseData.Instance.getHeroEffectData(type);
	}
	
	public void ShowEffect(HeroAnimatorEnum action)
	{
		ResetEffect();
		HeroAnimator.InnerHeroEffect effect = _heroAnimator.effectlist[action];
		string[] effect_name = effect.effectName;
		string[] effect_tran = effect.effectTran;
		for(int i=0;i<effect_name.Length;i++)
		{
			// Entries spelled "Null" mean no effect; index i pairs each prefab name with its
			// parent path.
			if(effect_name[i].Equals("Null"))
			{
				continue;
			}
			_effect[i] = Instantiate(Resources.Load(effect_name[i])) as GameObject;
			if(effect_tran[i].Equals("root"))
			{
				_effect[i].transform.parent = transform;
			}
			else
			{
				_effect[i].transform.parent = transform.Find(effect_tran[i]);
			}
			_effect[i].transform.localPosition = Vector3.zero;
		}
	}
	
	public void Remove()
	{
		ResetEffect();
	}
	
	private void ResetEffect()
	{
		foreach(GameObject obj in _effect)
		{
			Destroy(obj);
		}
	}
}
