using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GameDate, scenes and flow: which screen the menus show, the level being played, which scene
/// the loading scene opens next, and the small text helpers the menus share.
/// </summary>
public partial class GameDate
{
	#region scenes
	/// <summary>
	/// The scene being left when the loading scene starts: "mainMenu" when a level is started,
	/// "main" when a level is left. See NextLevelName.
	/// </summary>
	public static string nowLevel = "mainMenu";

	/// <summary>
	/// The level being played or chosen: map levels 1.., trial levels 10001-19999, additive levels
	/// 20000-29999, daily levels below -10 and -1 for the activity level.
	/// </summary>
	public static int bigLevelIndex = 1;

	/// <summary>
	/// Levels started in this run once more than six levels are passed; every second one shows an
	/// ad at its end.
	/// </summary>
	public static int PlayTimes = 0;

	/// <summary>
	/// Steps given by a relive on a step level, seconds given by one on a time level.
	/// </summary>
	public static int _addStepNum = 5;
	public static int _addTimeNum = 15;

	static SceneName currentSceneIndex = SceneName.Launch;
	static SceneName lastSceneIndex = SceneName.Launch;
	static BigLvShowState currBigLvShowState = BigLvShowState.Normal;

	/// <summary>
	/// The scene the loading scene opens: a level ("main") when the menus were left, the menus
	/// ("mainMenu") otherwise.
	/// </summary>
	public static string NextLevelName()
	{
		if (nowLevel == "mainMenu")
		{
			return "main";
		}
		return "mainMenu";
	}

	public static SceneName GetCurrentSceneIndex()
	{
		return currentSceneIndex;
	}

	public static void SetCurrentSceneIndex(SceneName sceneName)
	{
		currentSceneIndex = sceneName;
	}

	public static SceneName GetLastSceneIndex()
	{
		return lastSceneIndex;
	}

	public static void SetLastSceneIndex(SceneName sceneName)
	{
		lastSceneIndex = sceneName;
	}

	public static BigLvShowState GetCurrBigLvShowState()
	{
		return currBigLvShowState;
	}

	public static void SetCurrBigLvShowState(BigLvShowState showState)
	{
		currBigLvShowState = showState;
	}

	/// <summary>
	/// A level is over and the menus come back on the map.
	/// </summary>
	public static void PlayOver()
	{
		SetLastSceneIndex(SceneName.Game);
		SetCurrentSceneIndex(SceneName.BigLv);
	}

	/// <summary>
	/// A level is over and is to be played again: the menus come back on its ready menu.
	/// </summary>
	public static void WaitToGameReadyInPlayOver()
	{
		PlayOver();
		SetCurrentSceneIndex(SceneName.GameReady);
		SetCurrBigLvShowState(BigLvShowState.Normal);
	}
	#endregion

	#region menu text and sprites
	/// <summary>
	/// A text mesh does not wrap by itself: the text is broken into lines of at most
	/// oneLineLength characters (line breaks already in the text are kept). A length of 0 or less
	/// leaves the text on one line.
	/// </summary>
	public static void SetOneTextMesh(TextMesh textMesh, string text, int oneLineLength)
	{
		if (textMesh == null)
		{
			return;
		}
		if (text == null)
		{
			text = string.Empty;
		}
		if (oneLineLength <= 0)
		{
			textMesh.text = text;
			return;
		}

		List<string> lines = new List<string>();
		foreach (string oneLine in text.Split('\n'))
		{
			if (oneLine.Length == 0)
			{
				lines.Add(oneLine);
				continue;
			}
			for (int i = 0; i < oneLine.Length; i += oneLineLength)
			{
				lines.Add(oneLine.Substring(i, Mathf.Min(oneLineLength, oneLine.Length - i)));
			}
		}
		textMesh.text = string.Join("\n", lines.ToArray());
	}

	/// <summary>
	/// One part of a clock time (hour, minute or second) as two digits: 7 gives "07".
	/// </summary>
	public static string GetFormatTime(int timePart)
	{
		if (timePart >= 0 && timePart < 10)
		{
			return "0" + timePart;
		}
		return timePart.ToString();
	}

	/// <summary>
	/// The sprite for a number in the digit set numObj already shows: its sprite name without the
	/// trailing digits, then the number ("number4_1" and 3 give "number4_3").
	/// </summary>
	public static string GetNumberSptName(GameObject numObj, int num)
	{
		string prefix = "number_";
		tk2dSprite numSpt = numObj != null ? numObj.GetComponent<tk2dSprite>() : null;
		if (numSpt != null && numSpt.CurrentSprite != null && !string.IsNullOrEmpty(numSpt.CurrentSprite.name))
		{
			prefix = numSpt.CurrentSprite.name.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
		}
		return prefix + num;
	}

	/// <summary>
	/// The customer-service phone number is shown on the phone (Android) build only.
	/// </summary>
	public static bool IsAllowShowClientTelphoneSpt()
	{
		return Application.platform == RuntimePlatform.Android;
	}
	#endregion
}
