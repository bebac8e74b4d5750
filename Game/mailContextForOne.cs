/*
 * Shows one mail, looked up by id in TMailManager._Mails. The title is cut to 14 characters and
 * the body is laid out by GameDate.SetOneTextMesh with 23 characters per line. The reward icons
 * and collect button appear only for a mail that has items not yet collected. The collect and
 * close buttons only raise events, one carrying the mail id, and listeners act on them.
 */
using UnityEngine;

using System;
using System.Text; //StringBuilder
using System.Security.Cryptography; 






public class mailContextForOne : MonoBehaviour {


	public GameObject mailTitleObj ;
	public GameObject mailTextObj ;
	public GameObject mailRewardObj;

	public GameObject getOneMailRewardBtnParentObj;
	public GameObject getOneMailRewardBtnObj ;

	public GameObject closeOneMailBtnObj ;


	public GameObject[] mRewardIcoObjArr ;
	public GameObject[] mRewardNumObjArr ;


	private long mailId ;

	/// <summary>
	/// A 20-character title keeps its first 14 characters. A title of 14 or fewer is unchanged.
	/// </summary>
	private int limitLenForMailTitleStr =14;
	private int limitLenForOneLineStr =23;



	public delegate void toGetTheMailRewardHandleEvent(long theMailId);
	public event toGetTheMailRewardHandleEvent toGetTheMailRewardEvent;
	
	public delegate void CloseOneMailMenuHandleEvent();
	public event CloseOneMailMenuHandleEvent CloseOneMailMenuEvent;
	

	/// <summary>
	/// The mail id must be present in TMailManager._Mails, since every lookup indexes it directly.
	/// </summary>
	public void	InitSelf(long theMailId)
	{
		mailId = theMailId;

		string mailTitleStr = TMailManager._Mails [mailId]._title ;
		mailTitleStr = CheckIsTitleTooLong (mailTitleStr);
		mailTitleObj.GetComponent<TextMesh> ().text = mailTitleStr ;

		string mailTextStr = TMailManager._Mails [mailId]._content ;

		GameDate.SetOneTextMesh (mailTextObj.GetComponent<TextMesh> (),mailTextStr,limitLenForOneLineStr);


		CheckIsShowRewardPartAndGetRewardBtn ();

	}//InitSelf()
	
	
	
	void	GetOneMailRewardBtnPress()
	{
		//send event to listener
		toGetTheMailRewardEvent (mailId);
	}//GetOneMailRewardBtnPress()
	
	void	CloseOneMailBtnPress()
	{
		CloseOneMailMenuEvent ();
	}//CloseOneMailBtnPress()
	


	string	CheckIsTitleTooLong(string oneString)
	{
		string newString = oneString ;
		if(oneString.Length>limitLenForMailTitleStr){
			newString=oneString.Substring(0,limitLenForMailTitleStr);
		}

		return newString;
	}//CheckIsTitleTooLong()



	void CheckIsShowRewardPartAndGetRewardBtn()
	{
		bool isHaveReward = TMailManager._Mails [mailId]._isHaveItem ;

		// The reward part is shown only when the mail has items and _isGet is 0. This check uses
		// GetMailById, while the rest of the class indexes _Mails.
		if (isHaveReward && TMailManager.GetMailById(mailId)._isGet==0) {
			mailRewardObj.SetActive(isHaveReward);
			getOneMailRewardBtnParentObj.SetActive(isHaveReward);

			SetMailRewardPart();
			
		}else{
			mailRewardObj.SetActive(false);
			getOneMailRewardBtnParentObj.SetActive(false);
		}

	}//CheckIsShowRewardPartAndGetRewardBtn()


	void SetMailRewardPart()
	{
		// Returns early on null or empty items and leaves the slots as they were.
		if ( TMailManager._Mails [mailId]._items==null ||
		    TMailManager._Mails [mailId]._items.Count<=0 ) {
			return;}

		// Slot i shows the i-th key in the items dictionary's enumeration order. The inner loop
		// walks the keys from the start for each slot. With 2 items and 4 slots, slots 2 and 3 are
		// hidden. Items beyond the slot count are not shown.
		for (int i=0;i<mRewardIcoObjArr.Length; i++) {
			
			if(i>=TMailManager._Mails [mailId]._items.Count){
				mRewardIcoObjArr[i].SetActive(false);
			}else{
				int keyIndex = 0 ;
				foreach (int itemId in TMailManager._Mails [mailId]._items.Keys) {
					
					if(keyIndex==i){
						
						int singleItemId= itemId ;
						TMail.TMailItem singleItem = TMailManager._Mails [mailId]._items [singleItemId];//get single item
						
						int mailItemType = singleItem.Type;
						int mailItemNum = singleItem.Num ;
						string mailRewardIcoSptName = GameDate.GetMailRewardIcoSptName (singleItemId, mailItemType);
						
						mRewardIcoObjArr[i].SetActive (true);
						mRewardIcoObjArr[i].GetComponent<tk2dSprite>().spriteId
							=mRewardIcoObjArr[i].GetComponent<tk2dSprite>().GetSpriteIdByName(mailRewardIcoSptName);
						
						mRewardNumObjArr[i].GetComponent<numsDsp>().SetNumsArrFromHighToLow(mailItemNum,false);
						
						break ;
					}
					keyIndex++ ;
					
					
				}
				
			}


		}//for
		
	}//SetMailRewardPart()

	public long	GetTheMailId()
	{
		return mailId;
	}//GetTheMailId()
}//mScript****************
