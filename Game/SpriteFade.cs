/*
 * Base for the dock displays: fades tk2d digit sprites in and out and picks digit sprites by a
 * name prefix plus the digit.
 */
using UnityEngine;
using System.Collections;

public class SpriteFade : MonoBehaviour {	
	protected string numIDName = "play_num_12";
	
	/// <summary>
	/// Static, so all instances share one flag; StopFadeInOut on any of them ends every fade loop
	/// at its next frame.
	/// </summary>
	static bool isRun = false;
	
	/// <summary>
	/// t starts at 1, so the sprite starts transparent, is opaque after time seconds and completes
	/// a cycle every 2 * time.
	/// </summary>
	IEnumerator FadeInOut(tk2dSprite sprite, float time)
	{
		Color col1 = new Color(1, 1, 1, 1);
		Color col2 = new Color(1, 1, 1, 0);
		
		float t = 1;
		
		while(isRun)
		{
			sprite.color = Color.Lerp(col1, col2, Mathf.PingPong(t, 1));
			
			yield return new WaitForSeconds(0);
			
			t += Time.deltaTime / time;
		}
	}
	
	public void StartFadeInOut(tk2dSprite sprite, float time)
	{
		isRun = true;
		StartCoroutine(FadeInOut(sprite, time));
	}
	
	public void StopFadeInOut(tk2dSprite sprite)
	{
		sprite.color = new Color(1, 1, 1, 1);
		
		if(isRun)
		{
			StopAllCoroutines();
			isRun = false;
		}
	}
	
	protected void SetNumSpriteId(tk2dSprite sprite, int num)
	{
		sprite.spriteId = sprite.GetSpriteIdByName(numIDName + num);
	}	
}
