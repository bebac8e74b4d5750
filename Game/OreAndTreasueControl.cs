/*
 * Spawns up to four ore or treasure objects on the map and refreshes them once a randomly chosen
 * number of hours has passed since the last refresh time saved in GameDate. InitOreAndTreasure
 * must run first, because it sets the transform, array, interval and flags that Update,
 * OnApplicationFocus and CreateOneOreOrTreasure depend on. Each refresh clears the old objects and
 * picks a layout row through GetOreUpdateArrNo from the level count and a 1 to 100 roll. It then
 * creates one object for each slot not yet taken and saves the time. The chosen row and the taken
 * flags are stored in OreDate, so a restart within the same hour rebuilds the same set without the
 * slots already taken.
 */
using UnityEngine;
using System;
using System.Threading;

//矿产和宝箱
public class OreAndTreasueControl : MonoBehaviour {
	
	/// <summary>
	/// InitOreAndTreasure replaces this with a new four-slot array, so anything assigned in the
	/// Inspector is discarded.
	/// </summary>
	public GameObject[] fourOreObjArr;		//生成的矿产或者宝箱物体
	public Transform theMoveParentTrans;	//生成的矿产宝箱的父节点
	public Camera viewCamera;				//界面摄像机
	
	/// <summary>
	/// Handed to every spawned object. It stays null until InitOreAndTreasure runs, so
	/// CreateOneOreOrTreasure must not be called before that.
	/// </summary>
	Transform myTrans;
	/// <summary>
	/// Stays false until InitOreAndTreasure has finished, so focus events that arrive earlier are
	/// ignored.
	/// </summary>
	bool hasInitSelf;
	/// <summary>
	/// Set only in InitOreAndTreasure, so once the gap in Update is reached, the date check runs on
	/// every frame after that.
	/// </summary>
	float lastCheckHourTime;
	/// <summary>
	/// Gates the refresh in Update. It becomes true only at the end of InitOreAndTreasure, so
	/// Update does nothing before the first set of ores exists.
	/// </summary>
	bool allowCheckHourSign = false;
	/// <summary>
	/// Refresh interval drawn from LevelMapData. It is compared with whole-hour differences after a
	/// cast to int, and in Update with Time.time.
	/// </summary>
	float disCheckHourTime;

	void Start(){
	}

	//切到后台
	void OnApplicationFocus(bool isFocus){
		// Runs when the app regains focus after initialisation, because hours may have passed
		// while it was in the background.
		if (isFocus && hasInitSelf) {
			int nowHour = System.DateTime.Now.Hour;
			int nowPassNum = GameDate.GetHasPassedBigLvNums()+1;
			// A refresh happens only when GetHasPassedBigLvNums() is at least 4 and the slot array
			// exists.
			if(fourOreObjArr != null && fourOreObjArr.Length > 0 && nowPassNum > 4){
				if(IsNowTimeCanUpdateOreAndTreasure()){
					allowCheckHourSign = false;
					// Clearing must come first, because CreateOneOreOrTreasure overwrites slots
					// without destroying what is in them. The time is saved after showing, so the
					// next interval is measured from this refresh.
					CleanOreBtns();
					ShowCurrHourOres(nowHour, false);
					GameDate.SetLastUpdateKuangTime();
					Invoke("CheckIsShowOreTipArrows",0.5f);
					allowCheckHourSign = true;
				}
			}
		}
	}

	void Update() {
		// Time.time only starts the check; the actual decision comes from the wall-clock
		// comparison in IsNowTimeCanUpdateOreAndTreasure.
		if (allowCheckHourSign && Time.time - lastCheckHourTime >= disCheckHourTime) {
			int nowHour = System.DateTime.Now.Hour;
			int nowPassNum = GameDate.GetHasPassedBigLvNums()+1;
			// Same refresh sequence and level condition as the focus handler, so any change here
			// should be made in both places.
			if(nowPassNum > 4 && IsNowTimeCanUpdateOreAndTreasure()){
					allowCheckHourSign = false;
					CleanOreBtns();
					ShowCurrHourOres(nowHour, false);
					GameDate.SetLastUpdateKuangTime();
					Invoke("CheckIsShowOreTipArrows",0.5f);
					allowCheckHourSign = true;
			}
		}
	}

	//清除之前的矿石按钮
	void CleanOreBtns(){
		// Returns early for a null or empty array, which happens when this runs before
		// InitOreAndTreasure.
		if (fourOreObjArr == null || fourOreObjArr.Length == 0) {
			return;
		}
		for(int num = 0; num < fourOreObjArr.Length; num++){
			if (fourOreObjArr[num] != null){
				// Destroy takes effect only at the end of the frame, so the object is hidden at
				// once. The slot is then set to null so that later passes skip it.
				fourOreObjArr[num].SetActive(false);
				Destroy(fourOreObjArr[num]);
				fourOreObjArr[num] = null;
			}
		}
	}

	// 根据当前时间进行判断，是否需要刷新矿石和宝箱
	bool IsNowTimeCanUpdateOreAndTreasure(){
		// Compares the current local time with the saved refresh time and returns true once at
		// least (int)disCheckHourTime whole hours have passed. The minutes are ignored.
		bool isNeedUpdate = false;
		int nowHour = System.DateTime.Now.Hour;
		int nowDay	= System.DateTime.Now.Day;
		int nowMonth= System.DateTime.Now.Month;
		int nowYear	= System.DateTime.Now.Year;
		
		int lastHour = GameDate.GetLastUpdateKuangHour();
		int lastDay  = GameDate.GetLastUpdateKuangDay();
		int lastMonth= GameDate.GetLastUpdateKuangMonth();
		int lastYear = GameDate.GetLastUpdateKuangYear();
		
		// Day count of the saved month, used to measure the day gap when the month has just
		// changed.
		int daysInMouth  = System.DateTime.DaysInMonth(lastYear, lastMonth);
		// Months between the two times. For example, a save in December followed by January of the
		// next year gives 1*12 + 1 - 12 = 1.
		int monthGap = (nowYear - lastYear) * 12 + nowMonth - lastMonth;

		// Same day: the hour difference decides. With a save at 9, now at 13 and an interval of 4,
		// 13 - 9 = 4 passes.
		if (nowYear == lastYear && nowMonth == lastMonth && nowDay  == lastDay  && nowHour - lastHour >= (int)disCheckHourTime) {
			isNeedUpdate = true;
		} else if (nowYear == lastYear && nowMonth == lastMonth && nowDay  - lastDay  > 1){
			isNeedUpdate = true;
		} else if (nowYear == lastYear && nowMonth == lastMonth && nowDay  - lastDay  == 1 && nowHour +24 - lastHour >= (int)disCheckHourTime) {
			isNeedUpdate = true;
		} else if (monthGap > 1){
			isNeedUpdate = true;
		} else if (monthGap == 1){
			// A one-month gap is turned into a day gap. A save on the 31st of a 31-day month with
			// now on the 1st gives 1 + 31 - 31 = 1, so the next-day hour rule applies.
			if(nowDay+daysInMouth - lastDay > 1){
				isNeedUpdate = true;
			} else if(nowDay+daysInMouth - lastDay == 1 && nowHour+24 - lastHour >= (int)disCheckHourTime){
				isNeedUpdate = true;
			}
		}
		
		// Any other case stays false, including a current time earlier than the saved one.
		return isNeedUpdate;
	}

	
	//初始化矿石和宝箱的逻辑
	public void InitOreAndTreasure(){
		myTrans 			= transform;
		// Cleared first so the focus handler stays idle while the set is being rebuilt.
		hasInitSelf			= false;
		fourOreObjArr 		= new GameObject[4];
		// Starting point for the Time.time gap that Update checks.
		lastCheckHourTime	= Time.time;
		allowCheckHourSign 	= false;
		
		int nowHour		= System.DateTime.Now.Hour;
		int nowDay		= System.DateTime.Now.Day;
		int nowMonth	= System.DateTime.Now.Month;
		int nowYear		= System.DateTime.Now.Year;
		
		int lastHour 	= GameDate.GetLastUpdateKuangHour();
		int lastDay  	= GameDate.GetLastUpdateKuangDay();
		int lastMonth	= GameDate.GetLastUpdateKuangMonth();
		int lastYear 	= GameDate.GetLastUpdateKuangYear();

		// The interval is drawn once for each call, so every initialisation can use a different
		// number of hours.
		disCheckHourTime = LevelMapData.Instance.getRandomMineralFlushTime();
		
		// Still within the saved hour: rebuild what was shown, passing true for
		// isNeedCheckAllOreTakenState. Otherwise spawn fresh only if the interval has passed; if
		// not, the ores of the saved hour are rebuilt.
		if(nowYear == lastYear && nowMonth == lastMonth && nowDay == lastDay && nowHour == lastHour){
			//小时相同直接生成上次退出时显示的矿和宝箱
			ShowCurrHourOres(nowHour, true);
			GameDate.SetLastUpdateKuangTime();
		} else if (IsNowTimeCanUpdateOreAndTreasure()) {
			ShowCurrHourOres(nowHour, false);
			// Saved only when spawned, so the next interval is measured from this refresh.
			GameDate.SetLastUpdateKuangTime();
		} else {
			ShowCurrHourOres(lastHour, true);
		}
		// Arrow check runs half a second later. It is the same delayed call that each refresh
		// makes.
		Invoke ("CheckIsShowOreTipArrows", 0.5f);

		// Both flags are set only after the first set is shown. From then on, Update and
		// OnApplicationFocus can refresh.
		allowCheckHourSign 	= true;
		hasInitSelf			= true;
	}

	void UpdateTotalGemLabel(){
	}
	
	void CheckIsShowOreTipArrows(){
	}

	/// <summary>
	/// Uses the row saved in OreDate and creates objects only in the slots whose taken flag is
	/// false. A fresh refresh resets the flags, so all four slots are created.
	/// </summary>
	void ShowCurrHourOres(int nowHour, bool isNeedCheckAllOreTakenState){
		// A refresh draws a new set (index -1 asks for one); the same hour rebuilds the stored set
		// without the ores already taken.
		if (!isNeedCheckAllOreTakenState) {
			// With every flag cleared, all four slots count as not taken for a newly drawn set.
			OreDate.ResetFourHasTakenUpdateOreSign();
		}
		int oreUpdateArrIndex = OreDate.GetLastStoreOreUpdateArrIndex();
		if (oreUpdateArrIndex < 0) {
			// The ids from GetOreUpdateArrNo are treated as one-based. Subtracting 1 gives the row
			// in the OreDate position and product tables.
			oreUpdateArrIndex = GetOreUpdateArrNo() - 1;
			// The row is stored so that a restart within the same hour reuses it instead of
			// rolling again.
			OreDate.SetLastStoreOreUpdateArrIndex(oreUpdateArrIndex);
		}
		// Flags are listed in slot order 1 to 4 to match the loop index. The loop runs over the
		// four slots set up in InitOreAndTreasure.
		bool[] hasTakenSigns = { OreDate.GetHasTakenUpdateOre1Sign(), OreDate.GetHasTakenUpdateOre2Sign(), OreDate.GetHasTakenUpdateOre3Sign(), OreDate.GetHasTakenUpdateOre4Sign() };
		for (int i = 0; i < fourOreObjArr.Length; i++) {
			if (!hasTakenSigns[i]) {
				// Slot i reads column i of the chosen row: a position id and a product id. A taken
				// slot keeps its null entry.
				CreateOneOreOrTreasure(i, OreDate.oreUpdateArrPosArr[oreUpdateArrIndex, i], OreDate.oreUpdateArrProductIdArr[oreUpdateArrIndex, i]);
			}
		}
	}

	/// <summary>
	/// Picks a layout id from OreDate.oreUpdateArrIdArr for the current level count (passed count +
	/// 1). Each level has three possible entries chosen by a percentage roll, and the letter
	/// comments name those entries.
	/// </summary>
	int GetOreUpdateArrNo(){
		int nowPassNum = GameDate.GetHasPassedBigLvNums()+1;
		// The integer Range excludes its upper bound, so the roll is 1 to 100 and each threshold
		// is a cumulative percentage.
		int randomOrePeilv = UnityEngine.Random.Range (1, 101);
		int returnOreUpdateArrNo = 0;

		// Level 1: rolls 1-10 give A (10%), 11-20 give B (10%) and 21-100 give C (80%). Levels 1
		// to 10 draw only from entries 0 to 5.
		if (nowPassNum == 1) {
			if(randomOrePeilv <= 10){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[0];//A
			} else if (randomOrePeilv <= 20) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[1];//B
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[2];//C
			}
		} else if (nowPassNum == 2) {
			if(randomOrePeilv <= 20){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[1];//B
			} else if (randomOrePeilv <= 50) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[2];//C
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[3];//D
			}			
		} else if (nowPassNum == 3) {
			// Level 3: A for 1-30 (30%), C for 31-90 (60%), D for 91-100 (10%).
			if(randomOrePeilv <= 30){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[0];//A
			} else if (randomOrePeilv <= 90) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[2];//C
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[3];//D
			}
		} else if (nowPassNum == 4) {
			if(randomOrePeilv <= 40){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[0];//A
			} else if (randomOrePeilv <= 80) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[1];//B
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[5];//F
			}
		} else if (nowPassNum == 5) {
			if(randomOrePeilv <= 50){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[0];//A
			} else if (randomOrePeilv <= 70) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[2];//C
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[5];//F
			}
		} else if (nowPassNum == 6) {
			if(randomOrePeilv <= 60){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[0];//A
			} else if (randomOrePeilv <= 70) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[3];//D
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[5];//F
			}
		} else if (nowPassNum == 7) {
			if(randomOrePeilv <= 70){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[0];//A
			} else if (randomOrePeilv <= 85) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[4];//E
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[5];//F
			}
		} else if (nowPassNum == 8) {
			if(randomOrePeilv <= 80){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[2];//C
			} else if (randomOrePeilv <= 90) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[3];//D
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[4];//E
			}
		} else if (nowPassNum == 9) {
			if(randomOrePeilv <= 90){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[3];//D
			} else if (randomOrePeilv <= 95) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[4];//E
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[5];//F
			}
		} else if (nowPassNum == 10) {
			if(randomOrePeilv <= 15){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[2];//C
			} else if (randomOrePeilv <= 50) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[3];//D
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[5];//F
			}
		} else if (nowPassNum == 11) {
			// Levels 11 to 20 draw only from entries 6 to 11.
			if(randomOrePeilv <= 25){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[6];//G
			} else if (randomOrePeilv <= 80) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[7];//H
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[8];//I
			}
		} else if (nowPassNum == 12) {
			if(randomOrePeilv <= 35){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[7];//H
			} else if (randomOrePeilv <= 70) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[8];//I
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[9];//J
			}
		} else if (nowPassNum == 13) {
			if(randomOrePeilv <= 45){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[9];//J
			} else if (randomOrePeilv <= 85) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[10];//K
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[11];//L
			}
		} else if (nowPassNum == 14) {
			if(randomOrePeilv <= 55){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[6];//G
			} else if (randomOrePeilv <= 65) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[8];//I
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[10];//K
			}
		} else if (nowPassNum == 15) {
			if(randomOrePeilv <= 65){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[7];//H
			} else if (randomOrePeilv <= 95) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[9];//J
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[11];//L
			}
		} else if (nowPassNum == 16) {
			if(randomOrePeilv <= 75){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[6];//G
			} else if (randomOrePeilv <= 80) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[8];//I
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[11];//L
			}
		} else if (nowPassNum == 17) {
			if(randomOrePeilv <= 85){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[7];//H
			} else if (randomOrePeilv <= 95) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[9];//J
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[10];//K
			}
		} else if (nowPassNum == 18) {
			if(randomOrePeilv <= 95){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[8];//I
			} else if (randomOrePeilv <= 97) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[9];//J
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[10];//K
			}
		} else if (nowPassNum == 19) {
			if(randomOrePeilv <= 5){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[8];//I
			} else if (randomOrePeilv <= 13) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[9];//J
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[11];//L
			}
		} else if (nowPassNum == 20) {
			if(randomOrePeilv <= 20){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[7];//H
			} else if (randomOrePeilv <= 50) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[10];//K
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[11];//L
			}
		} else if (nowPassNum == 21) {
			// Levels 21 to 30 draw only from entries 12 to 17.
			if(randomOrePeilv <= 20){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[12];//M
			} else if (randomOrePeilv <= 50) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[13];//N
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[14];//O
			}
		} else if (nowPassNum == 22) {
			if(randomOrePeilv <= 20){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[15];//P
			} else if (randomOrePeilv <= 50) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[16];//Q
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[17];//R
			}
		} else if (nowPassNum == 23) {
			if(randomOrePeilv <= 20){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[13];//N
			} else if (randomOrePeilv <= 50) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[14];//O
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[15];//P
			}
		} else if (nowPassNum == 24) {
			if(randomOrePeilv <= 20){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[14];//O
			} else if (randomOrePeilv <= 50) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[15];//P
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[16];//Q
			}
		} else if (nowPassNum == 25) {
			if(randomOrePeilv <= 15){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[12];//M
			} else if (randomOrePeilv <= 50) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[14];//O
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[16];//Q
			}
		} else if (nowPassNum == 26) {
			if(randomOrePeilv <= 10){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[13];//N
			} else if (randomOrePeilv <= 25) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[15];//P
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[17];//R
			}
		} else if (nowPassNum == 27) {
			if(randomOrePeilv <= 35){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[13];//N
			} else if (randomOrePeilv <= 60) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[14];//O
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[17];//R
			}
		} else if (nowPassNum == 28) {
			if(randomOrePeilv <= 12){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[14];//O
			} else if (randomOrePeilv <= 40) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[15];//P
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[17];//R
			}
		} else if (nowPassNum == 29) {
			if(randomOrePeilv <= 70){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[14];//O
			} else if (randomOrePeilv <= 80) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[16];//Q
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[16];//Q
			}
		} else if (nowPassNum == 30) {
			if(randomOrePeilv <= 10){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[12];//M
			} else if (randomOrePeilv <= 50) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[14];//O
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[17];//R
			}
		} else if (nowPassNum == 31) {
			// Levels 31 to 40 draw only from entries 18 to 23.
			if(randomOrePeilv <= 38){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[18];//S
			} else if (randomOrePeilv <= 50) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[19];//T
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[20];//U
			}
		} else if (nowPassNum == 32) {
			// Level 32: V for rolls 1-2 (2%), W for 3-10 (8%), X for the remaining 90%.
			if(randomOrePeilv <= 2){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[21];//V
			} else if (randomOrePeilv <= 10) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[22];//W
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[23];//X
			}
		} else if (nowPassNum == 33) {
			if(randomOrePeilv <= 54){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[19];//T
			} else if (randomOrePeilv <= 78) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[20];//U
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[21];//V
			}
		} else if (nowPassNum == 34) {
			if(randomOrePeilv <= 45){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[20];//U
			} else if (randomOrePeilv <= 90) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[21];//V
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[22];//W
			}
		} else if (nowPassNum == 35) {
			if(randomOrePeilv <= 60){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[18];//S
			} else if (randomOrePeilv <= 81) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[22];//W
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[23];//X
			}
		} else if (nowPassNum == 36) {
			if(randomOrePeilv <= 57){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[18];//S
			} else if (randomOrePeilv <= 87) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[20];//U
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[21];//V
			}
		} else if (nowPassNum == 37) {
			if(randomOrePeilv <= 60){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[19];//T
			} else if (randomOrePeilv <= 82) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[21];//V
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[23];//X
			}
		} else if (nowPassNum == 38) {
			if(randomOrePeilv <= 85){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[18];//S
			} else if (randomOrePeilv <= 95) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[20];//U
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[22];//W
			}
		} else if (nowPassNum == 39) {
			if(randomOrePeilv <= 2){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[19];//T
			} else if (randomOrePeilv <= 63) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[22];//W
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[23];//X
			}
		} else if (nowPassNum == 40) {
			if(randomOrePeilv <= 28){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[19];//T
			} else if (randomOrePeilv <= 54) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[20];//U
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[23];//X
			}
		} else if (nowPassNum == 41) {
			// Levels 41 to 50 mostly use entries 24 to 29. Levels 45 and 46 also draw entries 21
			// and 23.
			if(randomOrePeilv <= 64){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[24];//Y
			} else if (randomOrePeilv <= 82) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[25];//Z
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[26];//ZA
			}
		} else if (nowPassNum == 42) {
			if(randomOrePeilv <= 58){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[27];//ZB
			} else if (randomOrePeilv <= 88) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[28];//ZC
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[29];//ZD
			}
		} else if (nowPassNum == 43) {
			if(randomOrePeilv <= 74){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[24];//Y
			} else if (randomOrePeilv <= 82) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[26];//ZA
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[28];//ZC
			}			
		} else if (nowPassNum == 44) {
			if(randomOrePeilv <= 14){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[25];//Z
			} else if (randomOrePeilv <= 48) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[27];//ZB
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[29];//ZD
			}
		} else if (nowPassNum == 45) {
			if(randomOrePeilv <= 38){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[24];//Y
			} else if (randomOrePeilv <= 49) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[21];//V
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[23];//X
			}
		} else if (nowPassNum == 46) {
			if(randomOrePeilv <= 68){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[24];//Y
			} else if (randomOrePeilv <= 80) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[23];//X
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[25];//Z
			}
		} else if (nowPassNum == 47) {
			if(randomOrePeilv <= 10){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[25];//Z
			} else if (randomOrePeilv <= 72) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[26];//ZA
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[28];//ZC
			}
		} else if (nowPassNum == 48) {
			if(randomOrePeilv <= 19){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[25];//Z
			} else if (randomOrePeilv <= 38) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[26];//ZA
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[29];//ZD
			}
		} else if (nowPassNum == 49) {
			if(randomOrePeilv <= 9){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[24];//Y
			} else if (randomOrePeilv <= 29) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[25];//Z
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[29];//ZD
			}
		} else if (nowPassNum == 50) {
			if(randomOrePeilv <= 27){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[24];//Y
			} else if (randomOrePeilv <= 65) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[28];//ZC
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[29];//ZD
			}
		} else if (nowPassNum == 51) {
			// Levels 51 to 60 draw only from entries 30 to 35.
			if(randomOrePeilv <= 5){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[30];//ZE
			} else if (randomOrePeilv <= 20) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[31];//ZF
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[32];//ZG
			}
		} else if (nowPassNum == 52) {
			// Level 52: only a roll of exactly 100 gives ZJ (1%). Rolls 45-99 give ZI (55%).
			if(randomOrePeilv <= 44){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[33];//ZH
			} else if (randomOrePeilv <= 99) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[34];//ZI
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[35];//ZJ
			}
		} else if (nowPassNum == 53) {
			if(randomOrePeilv <= 18){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[30];//ZE
			} else if (randomOrePeilv <= 46) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[32];//ZG
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[34];//ZI
			}
		} else if (nowPassNum == 54) {
			if(randomOrePeilv <= 2){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[31];//ZF
			} else if (randomOrePeilv <= 5) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[33];//ZH
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[35];//ZJ
			}
		} else if (nowPassNum == 55) {
			if(randomOrePeilv <= 66){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[30];//ZE
			} else if (randomOrePeilv <= 88) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[33];//ZH
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[35];//ZJ
			}
		} else if (nowPassNum == 56) {
			if(randomOrePeilv <= 11){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[30];//ZE
			} else if (randomOrePeilv <= 23) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[33];//ZH
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[34];//ZI
			}
		} else if (nowPassNum == 57) {
			if(randomOrePeilv <= 58){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[30];//ZE
			} else if (randomOrePeilv <= 94) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[32];//ZG
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[33];//ZH
			}
		} else if (nowPassNum == 58) {
			if(randomOrePeilv <= 11){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[31];//ZF
			} else if (randomOrePeilv <= 41) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[34];//ZI
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[35];//ZJ
			}
		} else if (nowPassNum == 59) {
			if(randomOrePeilv <= 22){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[31];//ZF
			} else if (randomOrePeilv <= 77) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[33];//ZH
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[34];//ZI
			}
		} else if (nowPassNum == 60) {
			if(randomOrePeilv <= 24){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[31];//ZF
			} else if (randomOrePeilv <= 42) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[32];//ZG
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[33];//ZH
			}
		} else if (nowPassNum == 61) {
			// Levels 61 to 70 draw only from entries 36 to 41.
			if(randomOrePeilv <= 10){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[36];//ZK
			} else if (randomOrePeilv <= 20) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[41];//ZP
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[37];//ZL
			}
		} else if (nowPassNum == 62) {
			if(randomOrePeilv <= 20){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[39];//ZN
			} else if (randomOrePeilv <= 50) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[40];//ZO
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[38];//ZM
			}
		} else if (nowPassNum == 63) {
			if(randomOrePeilv <= 30){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[36];//ZK
			} else if (randomOrePeilv <= 90) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[41];//ZP
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[37];//ZL
			}
		} else if (nowPassNum == 64) {
			if(randomOrePeilv <= 40){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[36];//ZK
			} else if (randomOrePeilv <= 80) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[41];//ZP
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[40];//ZO
			}
		} else if (nowPassNum == 65) {
			if(randomOrePeilv <= 50){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[41];//ZP
			} else if (randomOrePeilv <= 70) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[40];//ZO
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[39];//ZN
			}
		} else if (nowPassNum == 66) {
			if(randomOrePeilv <= 60){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[37];//ZL
			} else if (randomOrePeilv <= 70) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[39];//ZN
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[38];//ZM
			}
		} else if (nowPassNum == 67) {
			if(randomOrePeilv <= 70){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[36];//ZK
			} else if (randomOrePeilv <= 85) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[39];//ZN
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[41];//ZP
			}
		} else if (nowPassNum == 68) {
			if(randomOrePeilv <= 80){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[37];//ZL
			} else if (randomOrePeilv <= 90) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[38];//ZM
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[40];//ZO
			}
		} else if (nowPassNum == 69) {
			if(randomOrePeilv <= 90){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[36];//ZK
			} else if (randomOrePeilv <= 95) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[38];//ZM
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[39];//ZN
			}
		} else if (nowPassNum == 70) {
			if(randomOrePeilv <= 15){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[37];//ZL
			} else if (randomOrePeilv <= 50) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[39];//ZN
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[41];//ZP
			}
		} else if (nowPassNum == 71) {
			// Levels 71 to 79 draw only from entries 42 to 47.
			if(randomOrePeilv <= 5){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[42];//ZQ
			} else if (randomOrePeilv <= 20) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[43];//ZR
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[44];//ZS
			}
		} else if (nowPassNum == 72) {
			if(randomOrePeilv <= 44){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[47];//ZV
			} else if (randomOrePeilv <= 99) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[46];//ZU
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[45];//ZT
			}
		} else if (nowPassNum == 73) {
			if(randomOrePeilv <= 18){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[43];//ZR
			} else if (randomOrePeilv <= 46) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[45];//ZT
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[47];//ZV
			}
		} else if (nowPassNum == 74) {
			if(randomOrePeilv <= 2){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[42];//ZQ
			} else if (randomOrePeilv <= 5) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[44];//ZS
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[46];//ZU
			}
		} else if (nowPassNum == 75) {
			if(randomOrePeilv <= 66){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[43];//ZR
			} else if (randomOrePeilv <= 88) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[44];//ZS
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[45];//ZT
			}
		} else if (nowPassNum == 76) {
			if(randomOrePeilv <= 11){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[45];//ZT
			} else if (randomOrePeilv <= 23) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[46];//ZU
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[47];//ZV
			}
		} else if (nowPassNum == 77) {
			if(randomOrePeilv <= 58){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[47];//ZV
			} else if (randomOrePeilv <= 94) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[43];//ZR
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[44];//ZS
			}
		} else if (nowPassNum == 78) {
			if(randomOrePeilv <= 11){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[45];//ZT
			} else if (randomOrePeilv <= 41) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[46];//ZU
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[47];//ZV
			}
		} else if (nowPassNum == 79) {
			if(randomOrePeilv <= 22){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[47];//ZV
			} else if (randomOrePeilv <= 77) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[42];//ZQ
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[44];//ZS
			}
		} else if (nowPassNum >= 80) {
			if(randomOrePeilv <= 24){
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[45];//ZT
			} else if (randomOrePeilv <= 42) {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[42];//ZQ
			} else {
				returnOreUpdateArrNo = OreDate.oreUpdateArrIdArr[44];//ZS
			}
		}

		return returnOreUpdateArrNo;
	}





	//生成一个矿石或宝箱
	void CreateOneOreOrTreasure(int oreArrIndex, int oneOrePosId, int oneProductId){
		// Loads the prefab from Resources and fills slot oreArrIndex. Whatever the slot held
		// before is replaced, not destroyed.
		fourOreObjArr[oreArrIndex] = Instantiate(Resources.Load("oreOrTreasurePfb")) as GameObject;
		fourOreObjArr[oreArrIndex].transform.parent = theMoveParentTrans;
		// Passes this controller's transform, the view camera, the slot index and the chosen
		// position and product ids to the spawned object's InitOreOrTreasure.
		fourOreObjArr[oreArrIndex].GetComponent<oreOrTreasurePfb>().InitOreOrTreasure(myTrans, viewCamera, oreArrIndex, oneOrePosId, oneProductId);
	}
}
