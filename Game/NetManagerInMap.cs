/*
 * Empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class NetManagerInMap : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
