using UnityEngine;

/// <summary>
/// 游戏数据: the game's save, settings and rules hub, one static class split by area into the
/// GameDate*.cs files. State that must outlast a run lives in PlayerPrefs under keys of its own
/// (ending in "_dx", as the game's other keys do); counts of money and progress are saved at every
/// change. The rest (the scene the menus show, the level being played) lives in static fields,
/// which survive scene loads but not a restart.
/// </summary>
public partial class GameDate
{
	/// <summary>
	/// The screens of the game. Only Game is a scene of its own ("main"); the others are parts of
	/// the "mainMenu" scene, which restores the saved one when it loads again.
	/// </summary>
	public enum SceneName
	{
		Launch,			// before the start screen, or the level was entered from outside the menus
		Main,			// the start screen
		BigLv,			// the level map
		GameReady,		// the ready menu of one level
		Shop,
		Game			// playing a level
	}

	/// <summary>
	/// Which menu is open over the level map. Normal means none.
	/// </summary>
	public enum BigLvShowState
	{
		Normal,
		ShowBigLvUntilPass,
		PcUpgrade,
		activity,
		dayChalleng,
		GetOreMenu,
		GetTreasureMenu,
		gemGetMenu,
		buyLimitTimePropLiBaoMenu,
		lianXiKeFu,
		tiYanLiBao,
		SignMenu,
		pcTiYanLiBao,
		AddPowerMenu,
		Achievement,
		showPcCanUpgradeTipMenu,
		showBuDanMenu,
		SettingMenu,
		PieceExchange,
		mail,
		beiBao,
		mysteryShop,
		turnTable,
		mjBox,
		growTask
	}

	/// <summary>
	/// Reads one saved int, def when the key was never written.
	/// </summary>
	static int LoadInt(string key, int def)
	{
		return PlayerPrefs.GetInt(key, def);
	}

	/// <summary>
	/// Writes one saved int and saves at once, so a count survives a crash or a kill.
	/// </summary>
	static void SaveInt(string key, int v)
	{
		PlayerPrefs.SetInt(key, v);
		PlayerPrefs.Save();
	}
}
