/*
 * Keeps a pool of Spine animation objects for one map cell and shows and drives the one that
 * matches the current LevelMapType. CreateAnimations must run first: it loads each prefab from
 * Resources, parents it here, hides it and adds it to the pool. Setting Type hides every pooled
 * object, then shows those whose name contains the key from GetAnimNameByType. The playback
 * methods find the object for the current type through GetAnimByType and play a clip whose name is
 * built from the type.
 */
using UnityEngine;
using System.Collections.Generic;
public class SpriteAnimation : MonoBehaviour
{
	SpineAnimation spineAnimation;
	/// <summary>
	/// Filled only by CreateAnimations; lookups match a substring of the object name, so pooled
	/// names must contain the keys from GetAnimNameByType.
	/// </summary>
	List<GameObject> animaPool = new List<GameObject>();
	LevelMapType type;
	public LevelMapType Type{
		set{
			type=value;
			for(int i=0;i<animaPool.Count;i++){
				animaPool [i].SetActive (false);
			}
			// For example, Type = Tudou gives "tudou", so a pooled clone named "tudou(Clone)" is
			// shown.
			string animName = GetAnimNameByType(type);
			for(int i=0;i<animaPool.Count;i++){
				if(animaPool[i]==null){
					Debug.Log("animaPool[i] is null   i="+i+" type="+(int)type);
					continue;
				}
				// Matching is by substring, so every pooled object containing the key is shown,
				// not just the first.
				if(animaPool[i].name.Contains(animName))
					animaPool[i].SetActive(true);
			}
		}
		get{
			return type;
		}
	}

	/// <summary>
	/// Maps a type to the substring used to find its pooled object; types not listed, such as None
	/// or FullBomb, log a warning and yield null.
	/// </summary>
	string GetAnimNameByType(LevelMapType type){
		string animName=null;
		switch (type) {
		case LevelMapType.Fanqie:
		case LevelMapType.Tudou:
		case LevelMapType.Luobo:
		case LevelMapType.Yangcong:
		case LevelMapType.Mogu:
		case LevelMapType.Wandou:
		case LevelMapType.Qiezi:
		case LevelMapType.Lajiao:
			animName=type.ToString().ToLower();
			break;
		case LevelMapType.XiaoLanGuai:
			animName="PC_BM";
			break;
		case LevelMapType.ToolBomb:
			animName="bomb";
			break;
		case LevelMapType.SkillBomb:
			// The skill bomb clone is renamed "skillBomb" in CreateAnimations because its prefab
			// name varies with the hero.
			animName="skillBomb";
			break;
		default:
			Debug.LogWarning("type error "+type.ToString());
			break;
		}
		return animName;
	}
	/// <summary>
	/// Gets the animation by type.
	/// </summary>
	/// <returns>The animation by type.</returns>
	/// <param name="type">Type.</param>
	public GameObject GetAnimByType(LevelMapType type){
		// Unmapped types return null before the pool is searched.
		string animName=GetAnimNameByType(type);
		if(animName==null)
			return null;
		for(int i=0;i<animaPool.Count;i++){
			if(animaPool[i].name.Contains(animName)){
				// Returns the first match and activates it as well.
				animaPool[i].SetActive(true);
				return animaPool[i];
			}
		}
		Debug.LogWarning("animtion is null! "+(int)type);
		return null;
	}

	public void CreateAnimations(List<LevelMapType> allList){
		GameObject obj = null;
		for (int i = 0; i < allList.Count; i++) {
			switch (allList [i]) {
			case LevelMapType.Fanqie:
			case LevelMapType.Tudou:
			case LevelMapType.Luobo:
			case LevelMapType.Yangcong:
			case LevelMapType.Mogu:
			case LevelMapType.Wandou:
			case LevelMapType.Qiezi:
			case LevelMapType.Lajiao:
				obj = Instantiate (Resources.Load ("spinePrefabs/"+allList[i].ToString().ToLower())) as GameObject;
				break;
			case LevelMapType.XiaoLanGuai:
				obj = Instantiate (Resources.Load ("spinePrefabs/PC_BM")) as GameObject;
				break;
			case LevelMapType.ToolBomb:
				obj = Instantiate (Resources.Load ("spinePrefabs/bomb")) as GameObject;
				break;
			case LevelMapType.SkillBomb:
				// The path depends on the current hero: a hero type named X loads
				// "spinePrefabs/xbomb".
				string heroStr=HeroManage.Instance.HeroType.ToString().ToLower();
				obj = Instantiate (Resources.Load ("spinePrefabs/"+heroStr+"bomb")) as GameObject;
				obj.name="skillBomb";
				break;
			default:
				Debug.LogWarning("type error "+allList[i].ToString());
				break;
			}
			if (obj != null) {
				// Each clone sits at this object's origin with no local rotation and stays hidden
				// until Type selects it.
				obj.transform.parent = this.transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localRotation = Quaternion.identity;
				obj.SetActive(false);
				animaPool.Add (obj);
			} else {
				Debug.LogWarning("obj is null! "+allList[i].ToString());
			}
		}
	}

	public void SetColor(Color color){
	}
	/// <summary>
	/// Dim is skipped for None, ToolBomb, FullBomb, and a SkillBomb whose hero type equals the
	/// touched type; anything else plays "alphastd1".
	/// </summary>
	public void Dim(){
		if (type == LevelMapType.None)
			return;
		if (type == LevelMapType.ToolBomb)
			return;
		if (type == LevelMapType.FullBomb)
			return;
		if(type==LevelMapType.SkillBomb)
			if(SpriteManage.Instance.TouchType==HeroManage.Instance.HeroType)
				return;
		PlayAnimationByName ("alphastd1");
	}
	public void Std(){
		if (type == LevelMapType.None)
			return;
		if (type == LevelMapType.FullBomb)
			return;
		PlayAnimationByName ("std1");
	}
	public void Std2(){
		PlayAnimationByName ("std2");
	}
	public void Down(){
		PlayAnimationByName ("fail1");
	}
	public void Skill(){
		PlayAnimationByName ("skill1");
	}
	public void Line(){
		PlayAnimationByName ("line1");
	}
	public void DeathByFire(){
		PlayAnimationByName ("death1");
	}

	void PlayAnimationByName(string animName){
		GameObject obj = GetAnimByType (type);
		if (obj != null) {
			spineAnimation = obj.GetComponent<SpineAnimation> ();
			// The clip name is "<prefix>_<animName>": Luobo with "std1" plays "luobo_std1",
			// ToolBomb plays "bomb_std1", and a SkillBomb for hero type X plays "xbomb_std1".
			string typeName = type.ToString ().ToLower ();
			if (type == LevelMapType.ToolBomb)
				typeName = "bomb";
			else if (type == LevelMapType.SkillBomb) {
				string heroStr=HeroManage.Instance.HeroType.ToString().ToLower();
				typeName=heroStr+"bomb";
			}
			typeName += "_";
			spineAnimation.Play (typeName + animName, true, true);
		} else {
			Debug.LogWarning("obj is null!  type="+type.ToString());
		}
	}

	#region xiaolanguai
	/// <summary>
	/// pc_BM静止
	/// </summary>
	public void XiaoLanGuaiStd(){
		// XiaoLanGuai clips are played by bare name, with no type prefix.
		spineAnimation = GetAnimByType (LevelMapType.XiaoLanGuai).GetComponent<SpineAnimation>();
		spineAnimation.Play("std1", true);
	}
	/// <summary>
	/// 技能效果
	/// </summary>
	/// <param name="bPlaySound">If set to <c>true</c> b play sound.</param>
	public void XiaoLanGuaiSkill(bool bPlaySound=true){
		GameObject obj=GetAnimByType (LevelMapType.XiaoLanGuai);
		// Unlike XiaoLanGuaiSkill2, this moves the object to local z = -2 before playing "skill2"
		// and can play a sound; nothing here resets that position.
		obj.transform.localPosition=new Vector3(0,0,-2);
		obj.GetComponent<SpineAnimation>().Play("skill2", true);
		if (bPlaySound) {
			SoundManage.Instance.PlaySound ("U_blueeat");
		}
	}
	/// <summary>
	/// 下
	/// </summary>
	public void XiaoLanGuaiSkill1(){
		spineAnimation = GetAnimByType (LevelMapType.XiaoLanGuai).GetComponent<SpineAnimation>();
		spineAnimation.Play("skill1", true);
	}
	/// <summary>
	/// 中
	/// </summary>
	public void XiaoLanGuaiSkill2(){
		spineAnimation = GetAnimByType (LevelMapType.XiaoLanGuai).GetComponent<SpineAnimation>();
		spineAnimation.Play("skill2", true);
	}
	/// <summary>
	/// 死亡效果
	/// </summary>
	public void XiaoLanGuaiDeath(){
		spineAnimation = GetAnimByType (LevelMapType.XiaoLanGuai).GetComponent<SpineAnimation>();
		spineAnimation.Play("death1", true);
		// The death sound plays on every call.
		SoundManage.Instance.PlaySound("U_bluedead");
	}
	#endregion
}
