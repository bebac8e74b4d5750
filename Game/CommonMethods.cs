using UnityEngine;

/// <summary>
/// Small helpers shared by the menus and boards.
/// </summary>
public static class CommonMethods
{
	/// <summary>
	/// Writes num into a row of digit sprites. The digit sprites are named by one prefix and the
	/// digit, and the prefix is read from the first sprite's current sprite (its name without the
	/// digit at its end, as BtnPfb reads its level digits), so the row keeps its own font. With
	/// highToLow, sprite 0 holds the highest digit; otherwise sprite 0 holds the lowest. Sprites
	/// past the number's digits are hidden, or, with fillZero, show leading zeros. A negative num
	/// changes nothing.
	/// </summary>
	public static void DspNumTk2d(int num, tk2dSprite[] numArr, bool highToLow = true, bool fillZero = false)
	{
		if (num < 0 || numArr == null || numArr.Length == 0)
		{
			return;
		}

		string prefix = numArr[0].CurrentSprite.name ?? string.Empty;
		if (prefix.Length > 0 && char.IsDigit(prefix[prefix.Length - 1]))
		{
			prefix = prefix.Substring(0, prefix.Length - 1);	// 去掉数字后缀
		}

		string numStr = num.ToString();
		if (fillZero && numStr.Length < numArr.Length)
		{
			numStr = numStr.PadLeft(numArr.Length, '0');
		}

		for (int i = 0; i < numArr.Length; i++)
		{
			if (i < numStr.Length)
			{
				char digit = highToLow ? numStr[i] : numStr[numStr.Length - 1 - i];
				numArr[i].gameObject.SetActive(true);
				numArr[i].SetSprite(prefix + digit);
			}
			else
			{
				numArr[i].gameObject.SetActive(false);
			}
		}
	}

	public static bool IsAndroidPlatform()
	{
		return Application.platform == RuntimePlatform.Android;
	}
}
