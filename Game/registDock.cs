using System;
using UnityEngine;

/// <summary>
/// The daily sign-in dock. It sits on mainMenu.registDockObj; RewardDock is its menu, which holds
/// rewardRegistDock (the seven day cards and the get-reward button). The dock decides when the
/// menu shows and what rewardRegistDock is told: on the start screen only on the first entry of a
/// day whose reward is not taken yet, on the map whenever the sign-in button is tapped. The menu's
/// buttons send GetRewardBtnPress and CloseRegistMenuBtnPress to this object.
/// </summary>
public class registDock : MonoBehaviour {

	public static registDock instance;

	public GameObject RewardDock;

	public delegate void closeRegistMenuToShowBigLvSceneHandleEvent();
	/// <summary>Raised when the menu shown on the start screen closes: the start goes on to the map.</summary>
	public event closeRegistMenuToShowBigLvSceneHandleEvent closeRegistMenuToShowBigLvSceneEvent;
	public delegate void closeRegistMenuBtnHandleEvent();
	/// <summary>Raised when the close button shuts the menu opened on the map.</summary>
	public event closeRegistMenuBtnHandleEvent closeRegistMenuBtnEvent;
	public delegate void updateTotalGemAndPropsHandleEvent();
	/// <summary>Raised after today's reward has been added.</summary>
	public event updateTotalGemAndPropsHandleEvent updateTotalGemAndPropsEvent;

	// Written by rewardRegistDock on every check: the day (ToShortDateString) the streak was last looked at.
	const string key_lastCheckDay = "todayTime";
	// The day (MM/DD/YYYY) whose reward was last taken.
	const string key_getRewardDay = "registRewardGetDay_dx";

	// Time the claimed card stays in view on the start screen before the menu closes by itself.
	const float closeDelayAfterGetRewardInMainScene = 0.5f;

	private bool isShowingRegistMenu;
	private bool isShowingInMainScene;

	void Awake()
	{
		instance = this;

		isShowingRegistMenu = false;
		RewardDock.SetActive(false);
	}

	void OnDestroy()
	{
		if (instance == this) {
			instance = null;
		}
	}

	private rewardRegistDock GetRewardRegistDock()
	{
		return RewardDock.GetComponent<rewardRegistDock>();
	}

	/// <summary>Today as MM/DD/YYYY, the way rewardRegistDock reads it.</summary>
	private string GetTodayStr()
	{
		return GetRewardRegistDock().GetRightFormatForDayTime(DateTime.Today.ToShortDateString());
	}

	/// <summary>
	/// The stored check day as MM/DD/YYYY. Before the first check ever it is yesterday, so the
	/// streak of a new player moves from 0 to day 1.
	/// </summary>
	private string GetStoreDayStr()
	{
		string storeDayStr = PlayerPrefs.GetString(key_lastCheckDay, string.Empty);
		if (storeDayStr.Length == 0) {
			storeDayStr = DateTime.Today.AddDays(-1).ToShortDateString();
		}
		return GetRewardRegistDock().GetRightFormatForDayTime(storeDayStr);
	}

	private bool HasGetTodayReward()
	{
		return PlayerPrefs.GetString(key_getRewardDay, string.Empty) == GetTodayStr();
	}

	private void ShowRegistMenu(bool isInMainScene)
	{
		CancelInvoke("CloseRegistMenuToShowBigLvScene");

		isShowingRegistMenu = true;
		isShowingInMainScene = isInMainScene;
		RewardDock.SetActive(true);
	}

	/// <summary>
	/// Start button on the start screen. Shows the menu and returns true on the first entry of a
	/// day whose reward is not taken; the start then goes on when the menu closes. Otherwise
	/// returns false and shows nothing.
	/// </summary>
	public bool CheckIsShowRegistMenuInMainScene()
	{
		if (isShowingRegistMenu) {
			return true;
		}

		string storeDayStr = GetStoreDayStr();
		if (storeDayStr == GetTodayStr() || HasGetTodayReward()) {
			return false;
		}

		ShowRegistMenu(true);

		// The menu may have been left in its claimed look by an earlier day on the map.
		rewardRegistDock theRewardDock = GetRewardRegistDock();
		theRewardDock.getRewardBtnObj.SetActive(true);
		theRewardDock.canNotGetAward.SetActive(false);
		theRewardDock.CheckDaysAndShow(storeDayStr, true);

		return true;
	}

	/// <summary>
	/// Sign-in button on the map (and the map restored in its sign-in state). The streak moves
	/// only on the first check of a day; a taken reward shows as claimed.
	/// </summary>
	public void CheckIsShowRegistMenuInBigLvScene()
	{
		string storeDayStr = GetStoreDayStr();
		bool canUpdateLoginKeepDaySign = storeDayStr != GetTodayStr();

		ShowRegistMenu(false);

		GetRewardRegistDock().CheckDaysAndShowInBigLv(storeDayStr, canUpdateLoginKeepDaySign, HasGetTodayReward());
	}

	/// <summary>Hides the menu and raises nothing; the caller sets its own state.</summary>
	public void CloseRegistMenu()
	{
		CancelInvoke("CloseRegistMenuToShowBigLvScene");

		isShowingRegistMenu = false;
		isShowingInMainScene = false;
		RewardDock.SetActive(false);
	}

	/// <summary>True while the sign-in menu is open, so the start screen's buttons wait.</summary>
	public bool GetIsShowingRegistMachineForRegist()
	{
		return isShowingRegistMenu;
	}

	/// <summary>
	/// Get-reward button: grants today's card once a day. On the start screen the menu then
	/// closes by itself and the start goes on to the map; on the map it stays until closed.
	/// </summary>
	private void GetRewardBtnPress()
	{
		if (!isShowingRegistMenu || HasGetTodayReward()) {
			return;
		}

		PlayerPrefs.SetString(key_getRewardDay, GetTodayStr());
		GetRewardRegistDock().GainTheReward();
		PlayerPrefs.Save();

		if (updateTotalGemAndPropsEvent != null) {
			updateTotalGemAndPropsEvent();
		}

		if (isShowingInMainScene) {
			Invoke("CloseRegistMenuToShowBigLvScene", closeDelayAfterGetRewardInMainScene);
		}
	}

	/// <summary>Close button: the start screen goes on to the map, the map returns to its normal state.</summary>
	private void CloseRegistMenuBtnPress()
	{
		if (!isShowingRegistMenu) {
			return;
		}

		if (isShowingInMainScene) {
			CloseRegistMenuToShowBigLvScene();
		} else {
			CloseRegistMenu();

			if (closeRegistMenuBtnEvent != null) {
				closeRegistMenuBtnEvent();
			}
		}
	}

	private void CloseRegistMenuToShowBigLvScene()
	{
		if (!isShowingRegistMenu) {
			return;
		}

		CloseRegistMenu();

		if (closeRegistMenuToShowBigLvSceneEvent != null) {
			closeRegistMenuToShowBigLvSceneEvent();
		}
	}
}
