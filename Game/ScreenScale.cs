using UnityEngine;

/// <summary>
/// The screen's shape, which some menus lay out by, and the app-start flag of the map.
/// </summary>
public class ScreenScale
{
	/// <summary>
	/// Screen shapes by the devices they were made for: iPhone 3/4 (2:3), iPhone 5 (9:16) and the
	/// pads (3:4).
	/// </summary>
	public enum ScaleType
	{
		ThreeAndFour,
		Five,
		Pad,
	}

	private static ScreenScale inst;

	public static ScreenScale Instance
	{
		get
		{
			if (inst == null)
			{
				inst = new ScreenScale();
			}
			return inst;
		}
	}

	public ScaleType scaleType;

	/// <summary>
	/// True until the map has had its first look at this run (the plant-upgrade tip shows then).
	/// </summary>
	public bool isFirstOpenApp = true;

	private ScreenScale()
	{
		scaleType = GetScaleType(Screen.width, Screen.height);
	}

	/// <summary>
	/// The shape nearest to the screen's long side over its short side: 4:3 is 1.33, 3:2 is 1.5 and
	/// 16:9 is 1.78; taller screens count as 16:9.
	/// </summary>
	private static ScaleType GetScaleType(int width, int height)
	{
		float shortSide = Mathf.Min(width, height);
		float longSide = Mathf.Max(width, height);
		float ratio = shortSide > 0 ? longSide / shortSide : 16f / 9f;
		if (ratio < (4f / 3f + 3f / 2f) / 2f)
		{
			return ScaleType.Pad;
		}
		if (ratio < (3f / 2f + 16f / 9f) / 2f)
		{
			return ScaleType.ThreeAndFour;
		}
		return ScaleType.Five;
	}
}
