using UnityEngine;

/// <summary>
/// The "new" red points on the map's buttons. It sits on the mainMenu object; each point is the
/// child named newTip_... of its button (as on the star bag buttons) and shows when there is
/// something waiting behind the button: a mail not read or with rewards not taken, an activity
/// page not opened yet, an achievement reached and not yet shown, a plant with enough nutrient
/// to upgrade.
/// </summary>
public class redPointSignControl : MonoBehaviour {

	const string newTipName_mailBtn = "newTip_mailBtn";
	const string newTipName_activityBtn = "newTip_activityBtn";
	const string newTipName_achiBtn = "newTip_achiBtn";
	const string newTipName_pcUpgradeBtn = "newTip_pcUpgradeBtn";

	public void UpdateAllRedPointSigns()
	{
		mainMenu theMainMenu = GetComponent<mainMenu>();

		SetOneRedPointSign(theMainMenu.mailBtnObj, newTipName_mailBtn, HasAnyMailWaiting());
		SetOneRedPointSign(theMainMenu.activityBtnObj, newTipName_activityBtn, HasAnyActivityPageNew(theMainMenu));
		SetOneRedPointSign(theMainMenu.achiBtnObj, newTipName_achiBtn, HasAnyAchiWaitingToShow());
		SetOneRedPointSign(theMainMenu.pcUpgradeBtnObj, newTipName_pcUpgradeBtn, GameDate.HasAnyYfEnoughToUpgradePc());
	}

	private void SetOneRedPointSign(GameObject theBtnObj, string newTipName, bool isShow)
	{
		if (theBtnObj == null) {
			return;
		}

		Transform newTipTrans = theBtnObj.transform.Find(newTipName);
		if (newTipTrans != null) {
			newTipTrans.gameObject.SetActive(isShow);
		}
	}

	/// <summary>The mails the mail list still shows: unread, or with rewards not taken.</summary>
	private bool HasAnyMailWaiting()
	{
		if (TMailManager._Mails == null) {
			return false;
		}

		foreach (TMail oneMail in TMailManager._Mails.Values) {
			if (oneMail._isRead == 0 || (oneMail._isHaveItem && oneMail._isGet == 0)) {
				return true;
			}
		}
		return false;
	}

	private bool HasAnyActivityPageNew(mainMenu theMainMenu)
	{
		if (theMainMenu.activitysMenuObj == null) {
			return false;
		}

		return theMainMenu.activitysMenuObj.GetComponent<activitysListMenuManager>().isAnyPageBtnNewTipShowing();
	}

	private bool HasAnyAchiWaitingToShow()
	{
		for (int achiId = 1; achiId <= GameDate.achievementNums; achiId++) {
			if (GameDate.CheckIsShowAchievementCompleteMenu(achiId)) {
				return true;
			}
		}
		return false;
	}
}
