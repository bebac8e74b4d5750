/*
 * Defines a component whose only method, Start, does nothing.
 */
using UnityEngine;

public class UpSysManage : MonoBehaviour {

	void Start () {
	
	}
	
}
