/*
 * Shows a number from 0 to 9999 as up to four digit sprites whose names are nameID followed by the
 * digit. The digits rise 5 units while fading in, then fade out, and the object hides itself after
 * 2.5 seconds. SetNUmResName must run first: it sets the name prefix and measures the widths of
 * digits "1" and "0". SetNumLocation uses those widths to place the first two digits, but
 * DisplayNum does not call it.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

//显示物品出场时的数字

public class DspNum : MonoBehaviour {
	public tk2dSprite num01;
	public tk2dSprite num02;
	public tk2dSprite num03;
	public tk2dSprite num04;
	
	public string nameID;
	
	/// <summary>
	/// Widths of the untrimmed bounds of digit 1 and digit 0. SetNumLocation uses the "0" width for
	/// every digit other than 1.
	/// </summary>
	private float num_1_Wide;
	private float num_0_Wide;
	
	public enum AlignType{
		Left = 0,
		Middle = 1,//居中
		Right //右
	}
	/// <summary>
	/// Middle unless SetAlignType changes it.
	/// </summary>
	private AlignType alignType = AlignType.Middle;
	
	private float moveTime = 0.15f;//飞行时间
	
	void Start () {
	}
	
	public void OnDestroy()
	{
		DG.Tweening.DOTween.Clear();
	}
	
	public void SetNUmResName(string name)
	{
		nameID = name;
		SetWide();
	}
	
	public void SetAlignType(AlignType type)
	{
		alignType = type;
	}
	
	
	private void SetWide()
	{
		//计算宽
		num01.spriteId = num01.GetSpriteIdByName(nameID +1.ToString());
		Bounds bounds = num01.GetUntrimmedBounds();
		float wide = bounds.max.x - bounds.min.x;
		num_1_Wide = wide;
		
		num01.spriteId = num01.GetSpriteIdByName(nameID +0.ToString());
		bounds = num01.GetUntrimmedBounds();
		wide = bounds.max.x - bounds.min.x;
		num_0_Wide = wide;
	}
	
	public void SetNumLocation(int num01Var,int num02Var,int num03Var,int num04Var)
	{
		// Only num01 and num02 are placed, and num03 and num04 keep their positions. Left and
		// Right use the same layout: num01 is centred half its own width from the origin, and
		// num02 starts where num01 ends.
		switch(alignType){
		case AlignType.Left:
			if(num01Var==1){
				num01.transform.localPosition = new Vector3(num_1_Wide*0.5f,0f,0f);
			}else{
				num01.transform.localPosition = new Vector3(num_0_Wide*0.5f,0f,0f);
			}
			if(num02Var==1){
				if(num01Var==1){
					num02.transform.localPosition = new Vector3(num_1_Wide + num_1_Wide*0.5f,0f,0f);
				}else{
					num02.transform.localPosition = new Vector3(num_0_Wide + num_1_Wide*0.5f,0f,0f);
				}
			}else{
				if(num01Var==1){
					num02.transform.localPosition = new Vector3(num_1_Wide + num_0_Wide*0.5f,0f,0f);
				}else{
					num02.transform.localPosition = new Vector3(num_0_Wide + num_0_Wide*0.5f,0f,0f);
				}
			}
			break;
		case AlignType.Middle:
			if(num01Var==1 && num02Var ==1){
				num01.transform.localPosition = new Vector3(-num_1_Wide*0.5f, 0f, 0f);
				num02.transform.localPosition = new Vector3(num_1_Wide*0.5f, 0f, 0f);
			}else if(num01Var==1 && num02Var !=1){
				// Example with a 1 width of 10 and a 0 width of 20: num01 goes to -((30*0.5)-10+5)
				// = -10, spanning -15 to -5, and num02 goes to 10-15+10 = 5, spanning -5 to 15, so
				// the pair is centred on 0.
				num01.transform.localPosition = new Vector3(-((num_1_Wide+num_0_Wide)*0.5f - num_1_Wide + num_1_Wide*0.5f ), 0f, 0f);
				num02.transform.localPosition = new Vector3(num_1_Wide-(num_1_Wide+num_0_Wide)*0.5f + num_0_Wide*0.5f, 0f, 0f);
			}else if(num01Var != 1 && num02Var ==1){
				// Same widths, digits 0 then 1: num01 goes to -(15-10) = -5, spanning -15 to 5,
				// and num02 goes to 20-15+5 = 10, spanning 5 to 15.
				num01.transform.localPosition = new Vector3(-((num_1_Wide+num_0_Wide)*0.5f - num_0_Wide*0.5f ), 0f, 0f);
				num02.transform.localPosition = new Vector3(num_0_Wide-(num_1_Wide+num_0_Wide)*0.5f + num_1_Wide*0.5f, 0f, 0f);
			}else if(num01Var != 1 && num02Var !=1){
				num01.transform.localPosition = new Vector3(-num_0_Wide*0.5f, 0f, 0f);
				num02.transform.localPosition = new Vector3(num_0_Wide*0.5f, 0f, 0f);
			}
			break;
		case AlignType.Right:
			if(num01Var==1){
				num01.transform.localPosition = new Vector3(num_1_Wide*0.5f,0f,0f);
			}else{
				num01.transform.localPosition = new Vector3(num_0_Wide*0.5f,0f,0f);
			}
			if(num02Var==1){
				if(num01Var==1){
					num02.transform.localPosition = new Vector3(num_1_Wide + num_1_Wide*0.5f,0f,0f);
				}else{
					num02.transform.localPosition = new Vector3(num_0_Wide + num_1_Wide*0.5f,0f,0f);
				}
			}else{
				if(num01Var==1){
					num02.transform.localPosition = new Vector3(num_1_Wide + num_0_Wide*0.5f,0f,0f);
				}else{
					num02.transform.localPosition = new Vector3(num_0_Wide + num_0_Wide*0.5f,0f,0f);
				}
			}
			break;
		}
	}
	
	//显示数量
	public void DisplayNum(int num,Vector3 pos)
	{
		// With a negative num the object is neither moved nor changed, yet the rise tween and the
		// fades below still run.
		if(num >= 0){
			//1-10000
			int num01Var = -1,num02Var = -1,num03Var = -1, num04Var = -1;
			
			//定位
			pos = new Vector3(pos.x, pos.y-5,-5);
			this.transform.position = pos;
			
			num01.gameObject.SetActive(false);
			num02.gameObject.SetActive(false);
			num03.gameObject.SetActive(false);
			num04.gameObject.SetActive(false);
			
			if(num==0){
				num01Var = 0;
				num02Var = 0;
				num02.gameObject.SetActive(true);
				// Every id is looked up through num01, so all four digit sprites must share
				// num01's sprite collection. Both 0 and 1 to 9 show a single digit in the num02
				// slot.
				num02.spriteId = num01.GetSpriteIdByName(nameID +num02Var.ToString());
			}else if(num>0 && num<10){
				num01Var = 0;
				num02Var = num;
				num02.gameObject.SetActive(true);
				num02.spriteId = num01.GetSpriteIdByName(nameID +num02Var.ToString());
			}else if(num>=10 && num<100){
				// Example: 47 gives digits 4 and 7, and the number is shifted 20 units along its
				// own x.
				num01Var = num/10;
				num02Var = num%10;
				num01.gameObject.SetActive(true);
				num02.gameObject.SetActive(true);
				
				num01.spriteId = num01.GetSpriteIdByName(nameID + num01Var.ToString());
				num02.spriteId = num01.GetSpriteIdByName(nameID + num02Var.ToString());
				
				this.transform.Translate(new Vector3(20f,0f,0f));
			}else if(num>=100 && num<1000){
				// Example: 305 gives 3, 0 and 5, shifted 10 units.
				num01Var = num/100;
				num02Var = num/10%10;
				num03Var = num%10;
				num01.gameObject.SetActive(true);
				num02.gameObject.SetActive(true);
				num03.gameObject.SetActive(true);
				
				num01.spriteId = num01.GetSpriteIdByName(nameID + num01Var.ToString());
				num02.spriteId = num01.GetSpriteIdByName(nameID + num02Var.ToString());
				num03.spriteId = num01.GetSpriteIdByName(nameID + num03Var.ToString());
				
				this.transform.Translate(new Vector3(10f,0f,0f));
			}
			else if(num>=1000 && num<10000){
				// Example: 1234 gives 1, 2, 3 and 4, with no shift. A value of 10000 or more
				// matches no branch, so every digit stays hidden.
				num01Var = num/1000;
				num02Var = num/100%10;
				num03Var = num/10%10;
				num04Var = num%10;
				num01.gameObject.SetActive(true);
				num02.gameObject.SetActive(true);
				num03.gameObject.SetActive(true);
				num04.gameObject.SetActive(true);
				
				num01.spriteId = num01.GetSpriteIdByName(nameID + num01Var.ToString());
				num02.spriteId = num01.GetSpriteIdByName(nameID + num02Var.ToString());
				num03.spriteId = num01.GetSpriteIdByName(nameID + num03Var.ToString());
				num04.spriteId = num01.GetSpriteIdByName(nameID + num04Var.ToString());
			}
		}
		

		// After the 0.15 s rise, with snapping on, MoveEnd starts the fade-out.
		transform.DOMoveY(pos.y+5,moveTime,true).SetEase(Ease.Linear).OnComplete(MoveEnd);
		if(num01.gameObject.activeSelf){
			StartCoroutine(fadeIn(num01,2f));
		}
		if(num02.gameObject.activeSelf){
			StartCoroutine(fadeIn(num02,2f));
		}
		if(num03.gameObject.activeSelf){
			StartCoroutine(fadeIn(num03,2f));
		}
		if(num04.gameObject.activeSelf){
			StartCoroutine(fadeIn(num04,2f));
		}
	}
		
	IEnumerator fadeIn(tk2dSprite sprite, float time) {
		Color color = new Color(255, 255,255, 0);
		while (color.a < 1) {
			// At a rate of 2 the alpha goes from 0 to 1 in about 0.5 s.
			color.a+= Time.deltaTime*time;
			sprite.color = color;
			yield return null;
		}
	}
	IEnumerator fadeOut(tk2dSprite sprite, float time) {
		// Waits 0.4 s, then fades over about 0.5 s at a rate of 2. That is well before End runs at
		// 2.5 s.
		yield return new WaitForSeconds(0.4f);
		Color color = new Color(255, 255,255, 1);
		while (color.a > 0.0001f) {
			color.a-= Time.deltaTime*time;
			sprite.color = color;
			yield return null;
		}
	}
	
	private void MoveEnd()
	{
		if(num01.gameObject.activeSelf){
			StartCoroutine(fadeOut(num01,2f));
		}
		if(num02.gameObject.activeSelf){
			StartCoroutine(fadeOut(num02,2f));
		}
		if(num03.gameObject.activeSelf){
			StartCoroutine(fadeOut(num03,2f));
		}
		if(num04.gameObject.activeSelf){
			StartCoroutine(fadeOut(num04,2f));
		}
		// End puts the object back at local zero and hides it, so each display needs the object to
		// be active again.
		Invoke("End",2.5f);
	}
	
	private void End()
	{
		//回到原位置
		this.transform.localPosition = Vector3.zero;
		//隐藏自己
		this.gameObject.SetActive(false);
	}
}
