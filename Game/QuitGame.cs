/*
 * Button handlers: Quit exits the application, Cancel hides this object.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour {
	
	public QuitGame() {
	}
	
	void Quit(){
	    Application.Quit();
	}
	
	void Cancel(){
		gameObject.SetActive(false);
	}
	
}
