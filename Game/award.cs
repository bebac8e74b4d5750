/*
 * Shows a reward: maps a prop ID to a sprite name, sets the icon from it and draws the count into
 * the digit sprites.
 */
using UnityEngine;

public class award : MonoBehaviour {
	public tk2dSprite awardSprite;
	public tk2dSprite[] numArr;
	
	public void SetAward(PropBaseDataClass.PropID type, int num)
	{
		string spriteName = string.Empty;
		switch(type)
		{
		case PropBaseDataClass.PropID.allYf:
			spriteName = "UI_Nutrient_0";
			break;
		case PropBaseDataClass.PropID.bomb:
			spriteName = "UI_Prop_402";
			break;
		case PropBaseDataClass.PropID.radar:
			spriteName = "UI_Prop_401";
			break;
		case PropBaseDataClass.PropID.changePosition:
			spriteName = "UI_Prop_404";
			break;
		case PropBaseDataClass.PropID.stepNum:
			spriteName = "UI_Prop_403";
			break;
		case PropBaseDataClass.PropID.torch:
			spriteName = "UI_Prop_405";
			break;
		case PropBaseDataClass.PropID.bombSP:
			spriteName = "UI_Fragment_n06";
			break;
		case PropBaseDataClass.PropID.raderSP:
			spriteName = "UI_Fragment_n05";
			break;
		case PropBaseDataClass.PropID.changePositionSP:
			spriteName = "UI_Fragment_n11";
			break;
		case PropBaseDataClass.PropID.stepNumSP:
			spriteName = "UI_Fragment_n12";
			break;
		case PropBaseDataClass.PropID.torchSP:
			spriteName = "UI_Fragment_n13";
			break;
		case PropBaseDataClass.PropID.gemStone:
			spriteName = "icon_gem01";
			break;
		// An unmapped ID logs a warning and returns before either sprite changes, so the previous
		// icon and count stay on screen.
		default:
			Debug.LogWarning("type error " + type);
			return;
		}
		
		// GetSpriteIdByName searches awardSprite's own sprite collection, so each name above has
		// to exist in it.
		awardSprite.spriteId = awardSprite.GetSpriteIdByName(spriteName);		
		CommonMethods.DspNumTk2d(num,numArr,true);		
	}
}
