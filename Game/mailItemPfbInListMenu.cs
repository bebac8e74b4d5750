using UnityEngine;

using System.Text; //StringBuilder
using System.Security.Cryptography; 


/// <summary>
/// One row of the mail list. It reads its flags from TMailManager._Mails by mailId.
/// </summary>
public class mailItemPfbInListMenu : MonoBehaviour {



	public GameObject theMailTitleObj ;


	public GameObject waitReadOrGetRewardSignObj ;


	private long mailId ;
	
	/// <summary>
	/// One character shorter than the 14 allowed in the detail view.
	/// </summary>
	private int limitLenForMailTitleStr = 13 ;

	public delegate void toOpenTheMailHandleEvent(long theMailId);
	public event toOpenTheMailHandleEvent toOpenTheMailEvent;


	public void InitSelf(long oneMailId,string mailTitle)
	{
		mailId = oneMailId ;

		string mailTitleStr = mailTitle;
		mailTitleStr = CheckIsTitleTooLong (mailTitleStr);
		theMailTitleObj.GetComponent<TextMesh> ().text = mailTitleStr ;



		CheckIsShowWaitReadOrGetRewardSign ();

	}//InitSelf()

	string	CheckIsTitleTooLong(string oneString)
	{
		string newString = oneString ;
		if(oneString.Length>limitLenForMailTitleStr){
			newString=oneString.Substring(0,limitLenForMailTitleStr);
		}

		return newString;
	}//CheckIsTitleTooLong()



	void	OpenMailBtnPress()
	{
		// Raised without a null check, so the list must subscribe before rows can be tapped.
		toOpenTheMailEvent (mailId);
	}//OpenMailBtnPress()


	public long	GetTheMailId()
	{
		return mailId;
	}//GetTheMailId()

	public void	SetShowMailTitleOrNot(bool isShow)
	{
		theMailTitleObj.SetActive (isShow);
	}//SetShowMailTitleOrNot()


	/// <summary>
	/// Unread shows icon_yj01, whether or not there are items. Read with unclaimed items shows
	/// icon_yj02. Read with nothing left to claim hides the sign. It can be called again after the
	/// mail's flags change.
	/// </summary>
	public void CheckIsShowWaitReadOrGetRewardSign()
	{
		// _isRead and _isGet are ints, and only the value 1 counts as true.
		bool isRead = TMailManager._Mails [mailId]._isRead == 1 ? true : false;
		bool isHaveItem = TMailManager._Mails [mailId]._isHaveItem;
		bool isGet = TMailManager._Mails [mailId]._isGet == 1 ? true : false;

		string waitRewardSptName = "icon_yj02";
		string waitReadSptName = "icon_yj01";

		string sptName=waitReadSptName;

		if (!isRead) {//not read and have item, or not read and no item;

			waitReadOrGetRewardSignObj.SetActive (true);
			
			sptName=waitReadSptName;
			waitReadOrGetRewardSignObj.GetComponent<tk2dSprite>().spriteId
				=waitReadOrGetRewardSignObj.GetComponent<tk2dSprite>().GetSpriteIdByName(sptName);
		}else {//read
			if(isHaveItem){//read and have item,it can be that pick or not

				if(isGet){//the reward is picked.

					//show nothing
					waitReadOrGetRewardSignObj.SetActive (false);

				}else{//not get the reward , show a sign for get

					waitReadOrGetRewardSignObj.SetActive (true);
					sptName=waitRewardSptName;
					waitReadOrGetRewardSignObj.GetComponent<tk2dSprite>().spriteId
						=waitReadOrGetRewardSignObj.GetComponent<tk2dSprite>().GetSpriteIdByName(sptName);
				}


			}else{//read and no item
				waitReadOrGetRewardSignObj.SetActive (false);
			}
		}


	}//CheckIsShowWaitReadOrGetRewardSign()
}//mScript*************************
