/*
 * One row of a shop list. InitSelf fills the icon, description sprite, quantity digits and price
 * digits, and stores the prop number, id and price for the getters. A buy press raises one of two
 * events to the owner. The event that carries the id is chosen when ItemShopBaseData has an item
 * list loaded.
 */
using UnityEngine;

public class propBuyItemPfb : MonoBehaviour
{
	public GameObject icoObj;
	public GameObject infoSptObj;
	public GameObject numsObj;
	public GameObject priceNumsObj;

	public GameObject buyBtnObj;
	public GameObject priceNumsForTextMesh;
	public GameObject numForTextMesh;
	private int thePropNo;							//0 ~ 3
	private int thePropId;							// for new iap
	private int thePropPrice;

	public delegate void buyBtnPressHandleEvent (int onePropNo);
	public delegate void buyBtnPressWithPropIdHandleEvent (int onePropNo, int onePropId);

	public event buyBtnPressHandleEvent buyBtnPressEvent;
	public event buyBtnPressWithPropIdHandleEvent buyBtnPressWithPropIdEvent;

	public void InitSelf (int onePropNums, int onePropPrice, string onePropIcoSptName, 
	                      string onePropInfoSptName, int onePropNo, int onePropId, Camera theCamera)
	{
		buyBtnObj.GetComponent <tk2dButton> ().viewCamera = theCamera;
		
		thePropNo = onePropNo;
		thePropPrice = onePropPrice;
		thePropId = onePropId;

		// These two icons are shrunk to 70%. Scale is not reset for other names, so a reused row
		// keeps 0.7.
		if(onePropIcoSptName.Equals ("shop_icon09") || onePropIcoSptName.Equals ("shop_icon10"))
		{
			icoObj.GetComponent <tk2dSprite> ().scale=new Vector3(0.7f, 0.7f, 1);
		}

		icoObj.GetComponent <tk2dSprite> ().spriteId = icoObj.GetComponent <tk2dSprite> ().GetSpriteIdByName (onePropIcoSptName);
		infoSptObj.GetComponent <tk2dSprite> ().spriteId = infoSptObj.GetComponent <tk2dSprite> ().GetSpriteIdByName (onePropInfoSptName);
		// The quantity fills from the highest digit and the price from the lowest, matching how
		// each digit row is laid out.
		numsObj.GetComponent <numsDsp> ().SetNumsArrFromHighToLow (onePropNums);
		priceNumsObj.GetComponent <numsDsp> ().SetNumsArr (onePropPrice);
	}
	
	void BuyBtnPress ()
	{
		// A press during a drag is ignored, so scrolling the list does not buy.
		if (limitShopActivityMenu.blnDragging)
			return;

		// The owner must subscribe to whichever event this condition selects.
		if (ItemShopBaseData.Instance != null && ItemShopBaseData.Instance.getItemShopList() != null)
		{
			buyBtnPressWithPropIdEvent(thePropNo, thePropId);
		}
		else
		{
			buyBtnPressEvent (thePropNo);
		}
	}

	public int GetThePropNo ()
	{
		return thePropNo;
	}
	
	public int GetThePropId ()
	{
		return thePropId;
	}
	
	public int GetThePropPrice ()
	{
		return thePropPrice;
	}
	
}
