/*
 * Draws a wire sphere of radius around this object in the editor, blue for an object named Bow,
 * otherwise green.
 */
using UnityEngine;
/// <summary>
/// Only for Gizmos' testing.
/// </summary>

public class Gizmo : MonoBehaviour {
	
	public float radius;
	
	void OnDrawGizmos(){
		
		if(gameObject.name=="Bow"){
			Gizmos.color = Color.blue;
		}else{
			Gizmos.color = Color.green;
		}
		
		Gizmos.DrawWireSphere(transform.position,radius);
		
		
	}
	
	
}
