/*
 * Replaces the gasEffect prefab reference with a spawned copy parented under this object.
 */
using UnityEngine;

public class Gas : MonoBehaviour {

	public tk2dSprite	stone;

	public GameObject gasEffect;

	// Use this for initialization
	void Start ()
	{
		gasEffect = Instantiate(gasEffect) as GameObject;
		gasEffect.transform.parent = gameObject.transform;
	}
}
