using UnityEngine;

/// <summary>
/// 主菜单(大地图)上的位置.
/// </summary>
public class posInMainMenu
{
	/// <summary>
	/// Places of the ores and treasures on the map, by the position ids of OreDate.oreUpdateArrPosArr
	/// (0 to 79). x is across the map; y is measured downward from 2000 above the map's bottom edge,
	/// as oreOrTreasurePfb places them (local y = 2000 - mapLength - y). The ten places of ids 10k
	/// to 10k+9 lie beside map levels 10k+1 to 10k+10, the levels whose ore sets use them: a map
	/// part of 1228.8 holds 15 levels, above the bottom pad (1.25 parts) and, from level 61, the
	/// 192 high transition piece; the places alternate left and right of the level path.
	/// </summary>
	public static Vector2[] orePosArr = new Vector2[] {
		// 0-9: levels 1 to 10
		new Vector2(-220, 423), new Vector2(220, 341), new Vector2(-220, 259), new Vector2(220, 177), new Vector2(-220, 95),
		new Vector2(220, 13), new Vector2(-220, -68), new Vector2(220, -150), new Vector2(-220, -232), new Vector2(220, -314),
		// 10-19: levels 11 to 20
		new Vector2(-220, -396), new Vector2(220, -478), new Vector2(-220, -560), new Vector2(220, -642), new Vector2(-220, -724),
		new Vector2(220, -806), new Vector2(-220, -888), new Vector2(220, -970), new Vector2(-220, -1052), new Vector2(220, -1133),
		// 20-29: levels 21 to 30
		new Vector2(-220, -1215), new Vector2(220, -1297), new Vector2(-220, -1379), new Vector2(220, -1461), new Vector2(-220, -1543),
		new Vector2(220, -1625), new Vector2(-220, -1707), new Vector2(220, -1789), new Vector2(-220, -1871), new Vector2(220, -1953),
		// 30-39: levels 31 to 40
		new Vector2(-220, -2035), new Vector2(220, -2116), new Vector2(-220, -2198), new Vector2(220, -2280), new Vector2(-220, -2362),
		new Vector2(220, -2444), new Vector2(-220, -2526), new Vector2(220, -2608), new Vector2(-220, -2690), new Vector2(220, -2772),
		// 40-49: levels 41 to 50
		new Vector2(-220, -2854), new Vector2(220, -2936), new Vector2(-220, -3018), new Vector2(220, -3100), new Vector2(-220, -3181),
		new Vector2(220, -3263), new Vector2(-220, -3345), new Vector2(220, -3427), new Vector2(-220, -3509), new Vector2(220, -3591),
		// 50-59: levels 51 to 60
		new Vector2(-220, -3673), new Vector2(220, -3755), new Vector2(-220, -3837), new Vector2(220, -3919), new Vector2(-220, -4001),
		new Vector2(220, -4083), new Vector2(-220, -4164), new Vector2(220, -4246), new Vector2(-220, -4328), new Vector2(220, -4410),
		// 60-69: levels 61 to 70
		new Vector2(-220, -4684), new Vector2(220, -4766), new Vector2(-220, -4848), new Vector2(220, -4930), new Vector2(-220, -5012),
		new Vector2(220, -5094), new Vector2(-220, -5176), new Vector2(220, -5258), new Vector2(-220, -5340), new Vector2(220, -5421),
		// 70-79: levels 71 to 80
		new Vector2(-220, -5503), new Vector2(220, -5585), new Vector2(-220, -5667), new Vector2(220, -5749), new Vector2(-220, -5831),
		new Vector2(220, -5913), new Vector2(-220, -5995), new Vector2(220, -6077), new Vector2(-220, -6159), new Vector2(220, -6241),
	};
}
