/*
 * Plays a particle effect from a prefab: Start puts a copy under this transform, and PlayEffect
 * plays every ParticleSystem found in that copy.
 */
using UnityEngine;

public class SkillEffect : MonoBehaviour {
	public GameObject skillEffect;
	private ParticleSystem[] particleArr;

	// Use this for initialization
	void Start () {
		// The field is replaced by the new instance, so after Start it no longer refers to the
		// prefab.
		skillEffect=Instantiate(skillEffect)as GameObject;
		skillEffect.transform.parent=transform;

		// Collected once in Start, so PlayEffect must not be called before Start has run.
		particleArr = skillEffect.GetComponentsInChildren<ParticleSystem>();
	}

	public void PlayEffect()
	{
		for (int i=0; i<particleArr.Length;i++) {
			particleArr[i].Play();		
		}
	}
}
