using System;
using UnityEngine;

/// <summary>
/// GameDate, power (stamina). Starting a level costs power. Below the player's total (MaxPower)
/// one point comes back every eachPowerRecoverTime seconds, counted from the stored recover time:
/// the moment the last point came back, or the moment power dropped below the total. Purchases may
/// lift power above the total; nothing recovers then. The total itself can be raised up to
/// MaxLimitPower. Infinite power makes levels free for a bought number of seconds.
/// </summary>
public partial class GameDate
{
	public const int eachPowerRecoverTime = 300;		// seconds for one point
	public const int MaxLimitPower = 20;				// highest total power
	const int initTotalPower = 5;						// total power of a new player
	const int powerCostForOneLevel = 1;
	const int activityLvNo = -1;						// the activity level, entered by its own rules

	const string key_currPower = "currPower_dx";
	const string key_totalPower = "totalPower_dx";
	const string key_lastRecoverPowerTime = "lastRecoverPowerTime_dx";
	const string key_infinitePowerStartTime = "infinitePowerStartTime_dx";
	const string key_infinitePowerKeepTime = "infinitePowerKeepTime_dx";

	/// <summary>
	/// Recovery fills power up to this: the player's total power.
	/// </summary>
	public static int MaxPower
	{
		get { return GetTotalPower(); }
	}

	#region current and total power
	public static int GetCurrPower()
	{
		return LoadInt(key_currPower, GetTotalPower());
	}

	/// <summary>
	/// Never below 0. When power drops from full to below the total, recovery starts now.
	/// </summary>
	public static void SetCurrPower(int power)
	{
		power = Mathf.Max(0, power);
		int maxPower = MaxPower;
		if (GetCurrPower() >= maxPower && power < maxPower)
		{
			StoreLastRecoverPowerTime(DateTime.Now);
		}
		SaveInt(key_currPower, power);
	}

	public static void AddCurrPower(int addPower)
	{
		SetCurrPower(GetCurrPower() + addPower);
	}

	public static int GetTotalPower()
	{
		return LoadInt(key_totalPower, initTotalPower);
	}

	/// <summary>
	/// Kept within 0..MaxLimitPower. A full power that is now below the raised total starts
	/// recovering now.
	/// </summary>
	public static void SetTotalPower(int totalPower)
	{
		totalPower = Mathf.Clamp(totalPower, 0, MaxLimitPower);
		int currPower = GetCurrPower();
		if (currPower >= GetTotalPower() && currPower < totalPower)
		{
			StoreLastRecoverPowerTime(DateTime.Now);
		}
		SaveInt(key_totalPower, totalPower);
	}

	public static void AddTotalPower(int addPower)
	{
		SetTotalPower(GetTotalPower() + addPower);
	}

	/// <summary>
	/// What starting the level being played costs: nothing for trial levels and the activity
	/// level, one point for any other.
	/// </summary>
	public static int GetSubPowerNumInGameByThePlayingBigLvNo()
	{
		if (bigLevelIndex == activityLvNo || IsTrialLvNo(bigLevelIndex))
		{
			return 0;
		}
		return powerCostForOneLevel;
	}
	#endregion

	#region recovery
	/// <summary>
	/// Credits the points that came back since the stored recover time, up to MaxPower, and moves
	/// the stored time on by the time they took (to now once power is full).
	/// </summary>
	public static void UpdateCurrPower()
	{
		int currPower = GetCurrPower();
		int maxPower = MaxPower;
		if (currPower >= maxPower)
		{
			return;
		}

		DateTime now = DateTime.Now;
		DateTime lastTime = GetLastRecoverPowerTime();
		double passedSeconds = (now - lastTime).TotalSeconds;
		if (passedSeconds < 0)
		{
			// The clock was put back: recovery counts again from now.
			StoreLastRecoverPowerTime(now);
			return;
		}

		int recoverPoints = (int)(passedSeconds / eachPowerRecoverTime);
		if (recoverPoints <= 0)
		{
			return;
		}

		int newPower = Mathf.Min(maxPower, currPower + recoverPoints);
		SaveInt(key_currPower, newPower);
		if (newPower >= maxPower)
		{
			StoreLastRecoverPowerTime(now);
		}
		else
		{
			StoreLastRecoverPowerTime(lastTime.AddSeconds((double)recoverPoints * eachPowerRecoverTime));
		}
	}

	/// <summary>
	/// Seconds until the next point comes back; a full period while power is full.
	/// </summary>
	public static int GetTimeForRecoverPower()
	{
		if (GetCurrPower() >= MaxPower)
		{
			return eachPowerRecoverTime;
		}
		int passedSeconds = (int)(DateTime.Now - GetLastRecoverPowerTime()).TotalSeconds;
		return Mathf.Clamp(eachPowerRecoverTime - passedSeconds, 0, eachPowerRecoverTime);
	}

	/// <summary>
	/// Sets the seconds until the next point by moving the stored recover time to match.
	/// </summary>
	public static void SetTimeForRecoverPower(int seconds)
	{
		seconds = Mathf.Clamp(seconds, 0, eachPowerRecoverTime);
		DateTime now = DateTime.Now;
		if (GetCurrPower() >= MaxPower)
		{
			StoreLastRecoverPowerTime(now);
		}
		else
		{
			StoreLastRecoverPowerTime(now.AddSeconds(-(eachPowerRecoverTime - seconds)));
		}
	}

	/// <summary>
	/// On the map, after points were credited or power was filled: recovery counts from now.
	/// </summary>
	public static void SetStoreWholeTimeForLastRecoverPowerInBigLv()
	{
		StoreLastRecoverPowerTime(DateTime.Now);
	}

	/// <summary>
	/// When a level was paid for or is left: the points due are credited, and a full power counts
	/// from now. A recovery under way keeps its time.
	/// </summary>
	public static void SetStoreWholeTimeForLastRecoverPowerInGameReadyScene()
	{
		UpdateCurrPower();
		if (GetCurrPower() >= MaxPower)
		{
			StoreLastRecoverPowerTime(DateTime.Now);
		}
	}

	public static int GetStoreYearForLastRecoverPower()
	{
		return GetLastRecoverPowerTime().Year;
	}

	public static int GetStoreMonthForLastRecoverPower()
	{
		return GetLastRecoverPowerTime().Month;
	}

	public static int GetStoreDayForLastRecoverPower()
	{
		return GetLastRecoverPowerTime().Day;
	}

	public static int GetStoreHourForLastRecoverPower()
	{
		return GetLastRecoverPowerTime().Hour;
	}

	public static int GetStoreMinuteForLastRecoverPower()
	{
		return GetLastRecoverPowerTime().Minute;
	}

	public static int GetStoreSecondForLastRecoverPower()
	{
		return GetLastRecoverPowerTime().Second;
	}

	/// <summary>
	/// The stored recover time (local time); stored as now the first time it is asked for.
	/// </summary>
	static DateTime GetLastRecoverPowerTime()
	{
		DateTime storedTime;
		if (TryLoadTime(key_lastRecoverPowerTime, out storedTime))
		{
			return storedTime;
		}
		DateTime now = DateTime.Now;
		StoreLastRecoverPowerTime(now);
		return now;
	}

	static void StoreLastRecoverPowerTime(DateTime time)
	{
		SaveTime(key_lastRecoverPowerTime, time);
	}
	#endregion

	#region infinite power
	/// <summary>
	/// The bought infinite power starts now.
	/// </summary>
	public static void SetStoreStartTimeForLastInfinitePowerInShop()
	{
		SaveTime(key_infinitePowerStartTime, DateTime.Now);
	}

	/// <summary>
	/// How long the infinite power bought at the stored start lasts, in seconds.
	/// </summary>
	public static void SetUsefulKeepTimeForInfinitePower(int seconds)
	{
		SaveInt(key_infinitePowerKeepTime, Mathf.Max(0, seconds));
	}

	/// <summary>
	/// Lets the infinite power last the given seconds from now.
	/// </summary>
	public static void SetLastUsefulTimeForInfinitePower(int seconds)
	{
		SaveInt(key_infinitePowerKeepTime, GetPassedSecondsOfInfinitePower() + Mathf.Max(0, seconds));
	}

	/// <summary>
	/// Seconds of infinite power left; 0 when none was bought or it has run out.
	/// </summary>
	public static int GetLastUsefulTimeForInfinitePower()
	{
		DateTime startTime;
		if (!TryLoadTime(key_infinitePowerStartTime, out startTime))
		{
			return 0;
		}
		int keepSeconds = LoadInt(key_infinitePowerKeepTime, 0);
		return Mathf.Clamp(keepSeconds - GetPassedSecondsOfInfinitePower(), 0, keepSeconds);
	}

	static int GetPassedSecondsOfInfinitePower()
	{
		DateTime startTime;
		if (!TryLoadTime(key_infinitePowerStartTime, out startTime))
		{
			return 0;
		}
		double passedSeconds = (DateTime.Now - startTime).TotalSeconds;
		return passedSeconds <= 0 ? 0 : (int)Math.Min(passedSeconds, int.MaxValue / 2);
	}
	#endregion

	static bool TryLoadTime(string key, out DateTime time)
	{
		long ticks;
		if (long.TryParse(PlayerPrefs.GetString(key, string.Empty), out ticks) && ticks >= DateTime.MinValue.Ticks && ticks <= DateTime.MaxValue.Ticks)
		{
			time = new DateTime(ticks);
			return true;
		}
		time = DateTime.Now;
		return false;
	}

	static void SaveTime(string key, DateTime time)
	{
		PlayerPrefs.SetString(key, time.Ticks.ToString());
		PlayerPrefs.Save();
	}
}
