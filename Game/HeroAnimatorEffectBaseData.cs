/*
 * Loads a JSON config table into a lazily created shared instance, keyed by map type. Each row
 * becomes a HeroAnimator holding the effect prefab names and parent paths for five actions.
 * InitDataByTable must run before getHeroEffectData, which HeroAnimatorEffect.Init calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroAnimatorEffectBaseData {

	private static HeroAnimatorEffectBaseData me;
	private Dictionary<LevelMapType, HeroAnimator> _basedata;
	
	public HeroAnimatorEffectBaseData () {}
	
	public static HeroAnimatorEffectBaseData Instance
	{
		get
		{
			if(me==null)
			{
				me = new HeroAnimatorEffectBaseData();
			}
			return me;
		}
	}
	
	public void InitDataByTable(bool blnLoacle)
	{
		_basedata = new Dictionary<LevelMapType, HeroAnimator>();
		Dictionary<string, object> tableInfo;
		// The flag selects the streaming-file reader instead of the regular one, for the same
		// table path.
		if(!blnLoacle)
		{
			tableInfo = TJSONReader.Instance.ReadJsonFile(TJsonFilePath.JsonTables[(int)ConfigTableName.HeroAnimator]);
		}
		else
		{
			tableInfo = TJSONReader.Instance.ReadJsonStreamingFile(TJsonFilePath.JsonTables[(int)ConfigTableName.HeroAnimator]);
		}
		
		// Rows are read by string keys "1" up to Count-1, so with Count 9 the rows are "1".."8".
		for(int j = 1; j < tableInfo.Count; j++)
		{
			Dictionary<string, object> table = tableInfo[j.ToString()] as Dictionary<string, object>;

			int _id = int.Parse((string)table["id"]);
			HeroAnimator hero = new HeroAnimator((string)table["VT"]);
			
			// Each cell is a '|'-separated list, so "a|b" with "root|c" yields two effects, one
			// under the root.
			hero.effectlist.Add(HeroAnimatorEnum.idle01, new HeroAnimator.InnerHeroEffect(((string)table["idle01"]).Split('|'), ((string)table["idle01Transform"]).Split('|')));
			hero.effectlist.Add(HeroAnimatorEnum.idle02, new HeroAnimator.InnerHeroEffect(((string)table["idle02"]).Split('|'), ((string)table["idle02Transform"]).Split('|')));
			hero.effectlist.Add(HeroAnimatorEnum.skill01, new HeroAnimator.InnerHeroEffect(((string)table["skill1"]).Split('|'), ((string)table["skill1Transform"]).Split('|')));
			hero.effectlist.Add(HeroAnimatorEnum.skill02, new HeroAnimator.InnerHeroEffect(((string)table["skill2"]).Split('|'), ((string)table["skill2Transform"]).Split('|')));
			hero.effectlist.Add(HeroAnimatorEnum.hh, new HeroAnimator.InnerHeroEffect(((string)table["HH"]).Split('|'), ((string)table["HHTransform"]).Split('|')));
			
			// A repeated id makes Dictionary.Add throw.
			_basedata.Add((LevelMapType)_id, hero);
		}
	}
	
	public HeroAnimator getHeroEffectData(LevelMapType type)
	{
		// Throws KeyNotFoundException for a type with no loaded row.
		return _basedata[type];
	}
}

public class HeroAnimator
{
	public string name;
	public Dictionary<HeroAnimatorEnum, InnerHeroEffect> effectlist;

	public HeroAnimator(string name)
	{
		this.name = name;
		effectlist = new Dictionary<HeroAnimatorEnum, InnerHeroEffect>();
	}
	
	public class InnerHeroEffect
	{
		public string[] effectName;
		public string[] effectTran;
		public InnerHeroEffect(string[] effectName, string[] effectTran)
		{
			this.effectName = effectName;
			this.effectTran = effectTran;
		}
	}
}
