/*
 * Fades a TextMesh from fully transparent to opaque and back, then destroys the object. Start runs
 * as a coroutine: it sets the text, waits timeDelay, fades in, holds for timeWait, fades out. With
 * the default values the object lasts about 4.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class TextFadeInOut : MonoBehaviour {
	
	public float timeDelay = 1.0f;
	public float timeFadeIn = 0.5f;
	public float timeWait = 2.0f;
	public float timeFadeOut = 1.0f;
	
	Color textColor;
	TextMesh textMesh;
	
	IEnumerator Start() {
		textMesh = GetComponent<TextMesh>();
		
		textColor = textMesh.color;
		textColor.a = 0.0f;		
		textMesh.color = textColor;
		
		textMesh.text = mulLanguageTextData.text_textFadeInOut;
		
		yield return new WaitForSeconds(timeDelay);
	    float startTime = Time.time;
	    // Alpha rises linearly, so with timeFadeIn 0.5 it is 0.5 after 0.25 seconds; a zero
	    // duration skips the loop.
	    while (Time.time-startTime < timeFadeIn) {
			
			textColor.a = Mathf.Clamp01((Time.time-startTime)/timeFadeIn);
			textMesh.color = textColor;
			
			yield return null;
		}
		
		textColor.a = 1.0f;
		textMesh.color = textColor;
		
		yield return new WaitForSeconds(timeWait);
		
		startTime = Time.time;
		
		while (Time.time-startTime < timeFadeOut) {
			
			textColor.a = 1 - Mathf.Clamp01((Time.time-startTime)/timeFadeOut);
			textMesh.color = textColor;
			
			yield return null;
		}
		
		Destroy (gameObject);
	}
}
