/*
 * Shows the large tutorial panel: a sprite image picked by name, optional hard-wrapped text, and
 * per-image position and scale tweaks. Pressing its button plays a click and raises EndPlayEvent.
 */
using UnityEngine;
using System.Text;

//@teachBoardBig
public class TeachBoardBig : MonoBehaviour {
	
	public tk2dSprite image;
	public GameObject dialog;  //image Graphic
	public TextMesh text;
	
	
	public int maxNumOneLine = 14;
	public Vector2 txtPos = new Vector2(-7.5f, 39.5f);
	private float minHeightDialogBg = 100;
	
	private StringBuilder contentText = new StringBuilder();

	public delegate void EndPlayDelegate();
	public event EndPlayDelegate EndPlayEvent;
	
	/// <summary>
	/// Sets only the image's local y for the listed sprite names; any other name keeps the y left
	/// by the previous step.
	/// </summary>
	private void SetImgPos(string imgName)
	{
		switch(imgName)
		{
		case "sx_jc01":
		{
			image.transform.SetLocalPositionY(-35);
		}
			break;
		case "sx_jc02":
		{
			image.transform.SetLocalPositionY(-70);
		}
			break;
			
		case "sx_jc03":
		{
			image.transform.SetLocalPositionY(20);
		}
			break;
		
		case "sx_jc05":
		{
			image.transform.SetLocalPositionY(-77);
		}
			break;
		
		case "sx_jc06":
		{
			image.transform.SetLocalPositionY(-77);
		}
			break;
		case "sx_jc07":
		{
			image.transform.SetLocalPositionY(-30);
		}
			break;

		case "sx_jc09a":
		case "sx_jc09b":
		case "sx_jc09c":
		{
			image.transform.SetLocalPositionY(-4);
		}
			break;

			
		case "sx_jc10":
		{
			image.transform.SetLocalPositionY(-30);
		}
			break;

			
		case "sx_jc11":
		{
			image.transform.SetLocalPositionY(-77);
		}
			break;
		
		case "sx_jc15":
		{
			image.transform.SetLocalPositionY(16.2f);
		}
			break;
		
		case "sx_jc17":
		{
			image.transform.SetLocalPositionY(4.6f);
		}
			break;
		default:
			break;
		}
	}
	
	public void PlayTeach(TeachInfo info)
	{
		image.gameObject.SetActive(true);
		image.spriteId = image.GetSpriteIdByName(info.imageName);
		if(info.contentNameList.Count>0)
		{
			dialog.SetActive(true);
			SetText(info.Content(), new Vector2(0,0), maxNumOneLine);
		}
		else
		{
			dialog.SetActive(false);
		}
		
		//图片和文字调整.
		//路障出现时
		SetImgPos(info.imageName);
		if(info.imageName == "sx_jc15")
		{
			image.scale = new Vector3(0.85f, 0.85f, 1);
		}
		else if(info.imageName.Contains("sx_jc09"))
		{
			image.scale = new Vector3(1.2f, 1.2f, 1);
		}
		else
		{
			image.scale = Vector3.one;
		}
	}
	
	/// <summary>
	/// Wraps by character count. The loop bound uses the length before any insertion, and the (j -
	/// 1) term skips newlines already added. Example: 30 characters at 14 per line get breaks at 14
	/// and 29.
	/// </summary>
	private void SetText(string str, Vector2 pos, int length)
	{
		
		contentText.Length = 0;
		contentText.Append(str);
		for(int i = contentText.Length, j = 1; j <= i / length; j++)  //第j行
		{
			contentText.Insert(length * j + (j - 1), "\n");
		}
		
		text.gameObject.SetActive(true);
		text.gameObject.transform.SetLocalPositionXY(txtPos.x, txtPos.y);
		text.text = contentText.ToString();
	}
	
	void ButtonPress()
	{
		SoundManage.Instance.PlaySound("U_clickS1");
		// Listeners are optional; with none, the press only plays the sound.
		if (EndPlayEvent != null)  
		{
			EndPlayEvent();
		}
	}
}
