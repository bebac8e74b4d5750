/*
 * Sets up one limited-time packet row. InitOneItemForLimitPacket stores the id and price, points
 * the buy button at the given camera, chooses price and tip sprites from the price, and fills the
 * award icon slots. BuyBtnPress hands the stored id to subscribers of
 * tapBuyOneLmtPacketItemBtnEvent.
 */
using UnityEngine;
using System;

using DG.Tweening;
using PathologicalGames;



public class limitTimePacketItemPfb : MonoBehaviour
{
	public GameObject priceObj;
	public GameObject tipObj;
	public GameObject buyBtnBgObj;
	public GameObject[] awardsIcoArr;
	public GameObject[] awardsNumArr;
	
	private int lmtTimePacketItemId;
	private int packetItemPrice;
	
	public void InitOneItemForLimitPacket(int theLmtTimePacketItemId, 
	                                      int packetPrice, 
	                                      LimitPacket.LPacketItem[] awardsArr, 
	                                      Camera theBtnCamera)
	{
		this.lmtTimePacketItemId = theLmtTimePacketItemId;
		this.packetItemPrice = packetPrice;
		Debug.Log("Init one itemForLmtPacket, itemId=" + this.lmtTimePacketItemId + ", price=" + this.packetItemPrice);
		
		// The buy button uses this camera for its input.
		this.buyBtnBgObj.GetComponent<tk2dButton>().viewCamera = theBtnCamera;
		
		InitPacketPriceObj();
		InitPacketTipObj();
		InitGetAwardPart(awardsArr);
	}
	
	
	void InitPacketPriceObj()
	{
		if(null != this.priceObj)
		{
			// The price sprite is chosen by the price value. This step is skipped when no price
			// object is set.
			string priceSptName = GameDate.GetLmtTimePacketPriceSptName(this.packetItemPrice);
			this.priceObj.GetComponent<tk2dSprite>().spriteId = this.priceObj.GetComponent<tk2dSprite>().GetSpriteIdByName(priceSptName);
		}
	}
	
	
	void InitPacketTipObj()
	{
		string tipSptName = GameDate.GetLmtTimePacketTipSptNameByPrice(this.packetItemPrice);
		this.tipObj.GetComponent<tk2dSprite>().spriteId = this.tipObj.GetComponent<tk2dSprite>().GetSpriteIdByName(tipSptName);
	}
	
	
	void InitGetAwardPart(LimitPacket.LPacketItem[] awardsArr)
	{
		// With no awards, every icon slot keeps whatever state the prefab gave it.
		if(awardsArr == null || awardsArr.Length == 0)
		{
			return;
		}
		
		// Slots beyond the award count are hidden, and awards beyond the slot count are not shown.
		// With 3 slots and 2 awards, slot 2 is hidden. awardsNumArr is indexed alongside, so it
		// needs at least as many entries for the shown slots.
		for(int idx = 0; idx < this.awardsIcoArr.Length; idx++)
		{
			if(idx < awardsArr.Length)
			{
				int propType = awardsArr[idx].Type;
				int propId = awardsArr[idx].Id;
				int propNum = awardsArr[idx].Num;
				string propIcoSptName = GameDate.GetMailRewardIcoSptName(propId, propType);
				
				this.awardsIcoArr[idx].SetActive(true);
				this.awardsIcoArr[idx].GetComponent<tk2dSprite>().spriteId = this.awardsIcoArr[idx].GetComponent<tk2dSprite>().GetSpriteIdByName(propIcoSptName);
				
				
				// Numbers are written only for shown slots. A hidden slot's number object is left
				// untouched.
				this.awardsNumArr[idx].GetComponent<numsDsp>().SetNumsArrFromHighToLow(propNum, false);
			}
			else
			{
				this.awardsIcoArr[idx].SetActive(false);
			}
		}
	}
	
	
	
	
	public delegate void tapBuyOneLmtPacketItemBtnHandleEvent(int theLmtPacketItemId);
	public event tapBuyOneLmtPacketItemBtnHandleEvent tapBuyOneLmtPacketItemBtnEvent;
	void BuyBtnPress()
	{
		Debug.Log(this.lmtTimePacketItemId);
		// Subscribers receive this row's stored packet id, not the price.
		tapBuyOneLmtPacketItemBtnEvent(this.lmtTimePacketItemId);
	}
	
}
