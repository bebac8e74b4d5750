/*
 * Shows the player's current and total power as digit sprites, plus a four-digit mm:ss countdown.
 * The countdown runs either to the next recovered power point or to the end of timed infinite
 * power. On start, and again whenever the application regains focus, it first credits power for
 * the real time passed since the stored last-recovery moment, then reads power and refreshes the
 * timer and labels. After that, Update polls once per second: it asks GameDate to advance power,
 * redraws the label and picks which countdown, if any, to show. All power values and timers live
 * in GameDate; this component keeps only a poll clock and a cached power value.
 */
using UnityEngine;

public class addPowerBtn : MonoBehaviour {

	/// <summary>
	/// Digit sprites for the current power, ordered from the ones digit upward to match the
	/// reversed digit array in UpdateCurrPowerLabel; the element at index 0 is never hidden there,
	/// only re-skinned.
	/// </summary>
	public GameObject[] currPowerNumObj;
	public GameObject totalPowerNumObj;
	
	public GameObject timeDockObj;
	/// <summary>
	/// Exactly four sprites are read, in the order minute tens, minute ones, second tens, second
	/// ones.
	/// </summary>
	public GameObject[] timeNumsArr;
	
	/// <summary>
	/// Time.time of the last one-second poll; Start resets it, so the first poll after a start or
	/// refocus comes about a second later.
	/// </summary>
	float lastUpdateCurrPowerTime;
	
	bool isAllowUpdateCurrPower;


	/// <summary>
	/// Cached power, refreshed from GameDate by the label and timer methods; Update's branch choice
	/// uses the value UpdateCurrPowerLabel has just read.
	/// </summary>
	int currPower;

	void Start()
	{
		lastUpdateCurrPowerTime = Time.time;
		
		// Offline recovery must run before GetCurrPower so the cached value, the timer and the
		// label already include power earned while away.
		CheckIsMoreThanRecoverTime();
		
		currPower = GameDate.GetCurrPower();
		isAllowUpdateCurrPower = true;
		
		CheckIsShowTimeObj();
		
		UpdateCurrPowerLabel ();
	}

	void OnApplicationFocus(bool isFocus)
	{
		if (isFocus)
		{
			// Re-running Start on refocus credits the time spent out of focus through the same
			// date comparison and restarts the poll clock.
			Start();
		}
	}

	void Update () {

		if (isAllowUpdateCurrPower)
		{
			if ((Time.time - lastUpdateCurrPowerTime) >= 1.0f)
			{
				GameDate.UpdateCurrPower();
				UpdateCurrPowerLabel ();
				lastUpdateCurrPowerTime = Time.time;
				
				// Below MaxPower the recovery countdown is shown; at or above it, the
				// infinite-power countdown is shown while its seconds remain, otherwise the dock
				// is hidden.
				if (currPower < GameDate.MaxPower)
				{
					UpdateTimeObj();
				}
				else if (currPower >= GameDate.MaxPower && GameDate.GetLastUsefulTimeForInfinitePower() > 0)
				{
					UpdateInfinitePowerUsefullTimeObj();
				}
				else
				{
					timeDockObj.SetActive(false);
				}
			}
		}
	}

	void UpdateCurrPowerLabel()
	{
		currPower = GameDate.GetCurrPower();
		
		string spriteName;
		// Reversing the digits puts the ones digit at index 0. Example: 47 becomes the chars
		// '7','4', so object 0 gets number20_7 and object 1 gets number20_4.
		char[] currPowerCharArr = currPower.ToString().ToCharArray();
		System.Array.Reverse(currPowerCharArr);
		int currNumCount = (currPowerCharArr.Length);

		// Every digit object but the first is hidden before drawing, so a shorter number leaves no
		// stale digits behind.
		for (int i = 1; i < currPowerNumObj.Length; i++)
		{
			currPowerNumObj[i].SetActive(false);
		}

		for (int i = 0; i < currNumCount; i++)
		{
			// At 99 or more every drawn position shows 9; 120 has three digits and therefore needs
			// three objects, all showing 9.
			if (currPower >= 99)
			{
				currPowerNumObj[i].SetActive(true);
				spriteName = "number20_9";
				currPowerNumObj[i].GetComponent<tk2dSprite>().spriteId = currPowerNumObj[i].GetComponent<tk2dSprite>().GetSpriteIdByName(spriteName);
			}
			else
			{
				// Higher positions are switched on only for two-digit values; a single-digit value
				// only re-skins object 0.
				if (currPower > 9)
				{
					currPowerNumObj[i].SetActive(true);
				}
				
				
				
				spriteName = "number20_" + int.Parse(currPowerCharArr[i].ToString()).ToString();
				currPowerNumObj[i].GetComponent<tk2dSprite>().spriteId = currPowerNumObj[i].GetComponent<tk2dSprite>().GetSpriteIdByName(spriteName);
			}
		}
		
		int totalShowPower = GameDate.GetTotalPower();
		// The total is capped at 99 before numsDsp draws it.
		totalShowPower = totalShowPower > 99 ? 99 : totalShowPower;
		totalPowerNumObj.GetComponent<numsDsp>().SetNumsArrFromHighToLow(totalShowPower, false);
	}

	void CheckIsShowTimeObj()
	{
		UpdateTimeObj();
	}

	/// <summary>
	/// Hides the dock and returns early when power is full; otherwise shows the dock with the
	/// recovery countdown.
	/// </summary>
	void UpdateTimeObj()
	{
		currPower = GameDate.GetCurrPower();
		
		if (currPower >= GameDate.MaxPower)
		{
			timeDockObj.SetActive(false);
			return;
		}
		
		timeDockObj.SetActive(true);
		
		ShowTimeForPowerRecover (0);
	}
	
	/// <summary>
	/// Shows the infinite-power countdown only while power is full and infinite time remains; any
	/// other state hides the dock.
	/// </summary>
	void UpdateInfinitePowerUsefullTimeObj()
	{
		currPower = GameDate.GetCurrPower();
		
		if (currPower >= GameDate.MaxPower && GameDate.GetLastUsefulTimeForInfinitePower() > 0)
		{
			timeDockObj.SetActive(true);
			
			ShowTimeForPowerRecover(1);
		}
		else
		{
			timeDockObj.SetActive(false);
		}
	}

	/// <summary>
	/// A showTimeState of 0 reads the seconds until the next recovery; any other value reads the
	/// remaining infinite-power seconds.
	/// </summary>
	void ShowTimeForPowerRecover(int showTimeState)
	{
		int wholeSec = 0;

		if (showTimeState == 0)
		{
			wholeSec = GameDate.GetTimeForRecoverPower();
		}
		else
		{
			wholeSec = GameDate.GetLastUsefulTimeForInfinitePower();
		}

		// Example: 754 s gives 754/60 = 12 minutes, so minTen 1 and minOnes 2; then (754-720)/10 =
		// 3 and 754-720-30 = 4, shown as 12:34.
		int minTen = wholeSec / 60 / 10;

		int minOnes = wholeSec / 60 % 10;

		int secTen = (wholeSec - (minTen * 10 + minOnes) * 60) / 10;
		int secOnes = wholeSec - (minTen * 10 + minOnes) * 60 - (secTen) * 10;
		
		
		string minTenSpriteName = "number4_" + minTen.ToString ();
		string minOnesSpriteName = "number4_" + minOnes.ToString ();
		string secTenSpriteName = "number4_" + secTen.ToString ();
		string secOnesSpriteName = "number4_" + secOnes.ToString ();
		
		timeNumsArr[0].GetComponent<tk2dSprite>().spriteId = timeNumsArr [0].GetComponent<tk2dSprite> ().GetSpriteIdByName(minTenSpriteName);
		timeNumsArr[1].GetComponent<tk2dSprite>().spriteId = timeNumsArr [1].GetComponent<tk2dSprite> ().GetSpriteIdByName(minOnesSpriteName);
		timeNumsArr[2].GetComponent<tk2dSprite>().spriteId = timeNumsArr [2].GetComponent<tk2dSprite> ().GetSpriteIdByName(secTenSpriteName);
		timeNumsArr[3].GetComponent<tk2dSprite>().spriteId = timeNumsArr [3].GetComponent<tk2dSprite> ().GetSpriteIdByName(secOnesSpriteName);
	}

	/// <summary>
	/// Zero-pads the first two slash-separated fields of a date string, so a one-digit month such
	/// as 3 becomes 03; a string that is already 10 characters long is returned unchanged. The
	/// input needs two slashes for the Substring bounds to hold.
	/// </summary>
	string GetFormatForDayTime(string theDayTimeStr)
	{
		string theFormatStr = string.Empty;
		if (theDayTimeStr.Length == 10)
		{
			theFormatStr = theDayTimeStr;
		}
		else
		{
			int index_1 = theDayTimeStr.IndexOf("/");
			int index_2 = index_1 + 1 + theDayTimeStr.Substring(index_1 + 1).IndexOf("/");
			
			
			string monthStr = theDayTimeStr.Substring(0, index_1);
			string dayStr = theDayTimeStr.Substring(index_1 + 1, index_2 - index_1 - 1);
			string yearStr = theDayTimeStr.Substring(index_2 + 1);
			
			if (monthStr.Length == 1)
			{
				monthStr = "0" + monthStr;
			}
			
			if (dayStr.Length == 1)
			{
				dayStr = "0" + dayStr;
			}
			
			theFormatStr = monthStr + "/" + dayStr + "/" + yearStr;
		}
		
		return theFormatStr;
	}

	void CheckIsMoreThanRecoverTime()
	{
		int currPowerTemp = GameDate.GetCurrPower();
		int oldPower = currPowerTemp;
		// Fallback elapsed time used when the date gap cannot be computed: one interval more than
		// the total power, enough to refill from zero. Example: total 5 and 300 s per point give
		// 1800 s.
		int wTotalTimeTemp = (GameDate.GetTotalPower() + 1) * GameDate.eachPowerRecoverTime;
		
		// Only runs when power is below MaxPower; at full power nothing is credited and the stored
		// timer is left as it is.
		if (currPowerTemp < GameDate.MaxPower)
		{
			int theCurrYear = System.DateTime.Now.Year;
			int theCurrMonth = System.DateTime.Now.Month;
			int theCurrDay = System.DateTime.Now.Day;
			
			int theCurrHour = System.DateTime.Now.Hour;
			int theCurrMinute = System.DateTime.Now.Minute;
			int theCurrSecond = System.DateTime.Now.Second;
			
			int theStoreYear = GameDate.GetStoreYearForLastRecoverPower();
			int theStoreMonth = GameDate.GetStoreMonthForLastRecoverPower();
			int theStoreDay = GameDate.GetStoreDayForLastRecoverPower();
			
			int theStoreHour = GameDate.GetStoreHourForLastRecoverPower();
			int theStoreMinute = GameDate.GetStoreMinuteForLastRecoverPower();
			int theStoreSecond = GameDate.GetStoreSecondForLastRecoverPower();
			
			int theWholeSeconds = 0;
			
			// Elapsed time is a field-by-field difference. An adjacent month is counted by the
			// stored month's length, and a gap of two or more months or years takes the fallback.
			if (theCurrYear == theStoreYear)
			{
				if (theCurrMonth == theStoreMonth)
				{
					if (theCurrDay == theStoreDay)
					{
						if (theCurrHour == theStoreHour)
						{
							if (theCurrMinute == theStoreMinute)
							{
								theWholeSeconds = (theCurrSecond - theStoreSecond);
							}
							else
							{
								theWholeSeconds = (theCurrMinute - theStoreMinute) * 60
									+ (theCurrSecond - theStoreSecond);
							}
						}
						else
						{
							theWholeSeconds = (theCurrHour - theStoreHour) * 60 * 60
								+ (theCurrMinute - theStoreMinute) * 60
									+ (theCurrSecond - theStoreSecond);
						}
					}
					else
					{
						theWholeSeconds =
							(theCurrDay - theStoreDay) * 24 * 60 * 60
								+ (theCurrHour - theStoreHour) * 60 * 60 
									+ (theCurrMinute - theStoreMinute) * 60
										+ (theCurrSecond - theStoreSecond);
					}
				}
				else if (Mathf.Abs(theCurrMonth - theStoreMonth) == 1)
				{
					// Example: stored on the 30th of a 30-day month at 10:00:00, now the 2nd of
					// the next month at 10:00:00, gives (30+2-30) = 2 days = 172800 s.
					theWholeSeconds =
						(System.DateTime.DaysInMonth(theStoreYear, theStoreMonth) + theCurrDay - theStoreDay) * 24 * 60 * 60
							+ (theCurrHour - theStoreHour) * 60 * 60 
								+ (theCurrMinute - theStoreMinute) * 60
									+ (theCurrSecond - theStoreSecond);
				}
				else
				{
					theWholeSeconds = wTotalTimeTemp;
				}
			}
			else if (Mathf.Abs(theCurrYear - theStoreYear) == 1)
			{
				// Across a year boundary, only December to January counts, using December's
				// length.
				if ((theCurrMonth == 1) && (theStoreMonth == 12))
				{
					theWholeSeconds =
						(System.DateTime.DaysInMonth(theStoreYear, theStoreMonth) + theCurrDay - theStoreDay) * 24 * 60 * 60
							+ (theCurrHour - theStoreHour) * 60 * 60 
								+ (theCurrMinute - theStoreMinute) * 60
									+ (theCurrSecond - theStoreSecond);
				}
				else
				{
					theWholeSeconds = wTotalTimeTemp;
				}
			}
			else
			{
				theWholeSeconds = wTotalTimeTemp;
			}
			
			// Example with 300 s per point: 750 s elapsed at power 2 (max 5) adds 750/300 = 2
			// points, giving 4, and leaves 300 - 750%300 = 150 s on the countdown.
			if (theWholeSeconds > GameDate.eachPowerRecoverTime)
			{
				currPowerTemp = currPowerTemp + theWholeSeconds / GameDate.eachPowerRecoverTime;
				currPowerTemp = currPowerTemp >= GameDate.MaxPower ? GameDate.MaxPower : currPowerTemp;
				
				// Once power is full, the countdown is reset to a whole interval instead of the
				// remainder.
				theWholeSeconds = currPowerTemp == GameDate.MaxPower ? GameDate.eachPowerRecoverTime :
					GameDate.eachPowerRecoverTime - (theWholeSeconds % GameDate.eachPowerRecoverTime);
				
				GameDate.SetCurrPower(currPowerTemp);

				// The recovery store call is made only when power reached the maximum or actually
				// rose.
				if (currPowerTemp == GameDate.MaxPower || oldPower < currPowerTemp)
				{
					GameDate.SetStoreWholeTimeForLastRecoverPowerInBigLv();
				}
			}
			else
			{
				// No point has been earned yet, so the countdown is the rest of the interval, e.g.
				// 120 s elapsed leaves 180 s.
				theWholeSeconds = GameDate.eachPowerRecoverTime - theWholeSeconds;
			}
			
			GameDate.SetTimeForRecoverPower(theWholeSeconds);
		}
	} 
}
