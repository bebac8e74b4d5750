/*
 * Runs a seven-day login streak panel. CheckDaysAndShow or CheckDaysAndShowInBigLv compares a
 * stored month/day/year string with today's date. It then advances, keeps or resets the streak
 * count, which lives in logKeepDay and in PlayerPrefs under "loginKeepDay_dx". After that,
 * ShowRewardByDays sets the state of the seven day cards. GainTheReward grants the prize for
 * whatever day logKeepDay holds, so one of the check methods must run first to load that field.
 * Both check methods set isInMainMenuScene, which decides how today's card is drawn, and both
 * finish by saving today's short date under "todayTime".
 */
using System;
using UnityEngine;
//注册奖励界面
public class rewardRegistDock : MonoBehaviour {

		/// <summary>
		/// Cards for days one to seven; every display call reads a oneDayForReg component from them
		/// with GetComponent, so each card must carry one.
		/// </summary>
		public GameObject dayCard1;
		public GameObject dayCard2;
		public GameObject dayCard3;
		public GameObject dayCard4;
		public GameObject dayCard5;
		public GameObject dayCard6;
		public GameObject dayCard7;

		/// <summary>
		/// Claim button; the check methods re-enable its tk2dButton and GainTheReward hides it.
		/// </summary>
		public GameObject getRewardBtnObj;

		/// <summary>
		/// Notice shown in place of the claim button once today's prize is taken.
		/// </summary>
		public GameObject canNotGetAward;
	
		/// <summary>
		/// Current streak day, normally 1 to 7, loaded from PlayerPrefs by the check methods. A
		/// value of 0, which GetInt returns when the key was never written, draws no cards until
		/// UpdateLoginKeepDay moves it to 1.
		/// </summary>
		private int logKeepDay;

		/// <summary>
		/// Set only by CheckDaysAndShowInBigLv; outside the main menu, ShowRewardByDays uses it to
		/// pick state 2 or 1 for today's card.
		/// </summary>
		private bool hasGetTodayRewardSign;

		/// <summary>
		/// True after CheckDaysAndShow, false after CheckDaysAndShowInBigLv.
		/// </summary>
		private bool isInMainMenuScene;

		// Use this for initialization
		void Start () {
	
		}

		//点击领奖按钮要做的处理
		public void GainTheReward(){

		//更新UI
		getRewardBtnObj.SetActive (false);
		// Swapping the button out first means a second press can't reach this method again while
		// the panel stays open.
		canNotGetAward.SetActive (true);

		int crystalNums = BagControls.getBagData ((int)PropBaseDataClass.PropID.gemStone);
		int leiDaTotalNums = GameDate.GetTotalLeiDaNums ();
		int bombTotalNums = GameDate.GetTotalBombNums ();
		int torchTotalNums = GameDate.GetTotalPropNumForTorch ();

		//通知埋点 RegistDayPoint
		BuriedPoint.CollectRegistDayPoint (logKeepDay);

		// Each case marks that day's card with state 2 and grants its prize: day 1 adds 20
		// FanqieYF, day 4 adds 80 and day 7 adds 200; day 2 adds one torch, day 3 one bomb, and
		// days 5 and 6 two HeroPosTrans each; any other value grants nothing.
		switch (logKeepDay) {
		case 1:
			dayCard1.GetComponent<oneDayForReg> ().ShowOneDayPart (1, 2);
			GameDate.UpdateOneYangFenTotalNums (VTYangFenType.FanqieYF, 20);
			// The nutrient total on mainMenu is refreshed only when that instance exists, so this
			// panel also works where no mainMenu is loaded.
			if (mainMenu.Instance != null) {
				mainMenu.Instance.UpdateTotalNutrientInBigLvScene ();
			}

			break;
		case 2:
			dayCard2.GetComponent<oneDayForReg> ().ShowOneDayPart (2, 2);

			// Read-modify-write on the total read before the switch: for example, 4 torches become
			// 5 and are written back.
			torchTotalNums ++;
			GameDate.SetTotalPropNumForTorch (torchTotalNums);

			break;
		case 3:
			dayCard3.GetComponent<oneDayForReg> ().ShowOneDayPart (3, 2);

				bombTotalNums++;
				GameDate.SetTotalBombNums (bombTotalNums);
			break;
		case 4:
			dayCard4.GetComponent<oneDayForReg> ().ShowOneDayPart (4, 2);
			GameDate.UpdateOneYangFenTotalNums (VTYangFenType.FanqieYF, 80);
			if (mainMenu.Instance != null) {
				mainMenu.Instance.UpdateTotalNutrientInBigLvScene ();
			}
			break;
		case 5:
			dayCard5.GetComponent<oneDayForReg> ().ShowOneDayPart (5, 2);

				GameDate.UpdateTotalPropNumsForHeroPosTrans (2);
			break;
		case 6:
			dayCard6.GetComponent<oneDayForReg> ().ShowOneDayPart (6, 2);
			GameDate.UpdateTotalPropNumsForHeroPosTrans (2);
			break;
		case 7:
			dayCard7.GetComponent<oneDayForReg> ().ShowOneDayPart (7, 2);
			GameDate.UpdateOneYangFenTotalNums (VTYangFenType.FanqieYF, 200);
			if (mainMenu.Instance != null) {
				mainMenu.Instance.UpdateTotalNutrientInBigLvScene ();
			}

			break;

		}
	}


	/// <summary>
	/// Pads a slash-separated short date so the fixed Substring offsets in the check methods line
	/// up. A 10-character string is returned as is. Otherwise it is split on '/', and a
	/// one-character first or second part gets a leading zero, e.g. parts 3 and 5 become 03 and 05;
	/// the third part is kept unchanged. Input with fewer than three parts throws
	/// IndexOutOfRangeException.
	/// </summary>
	public string GetRightFormatForDayTime(string theDayTimeStr){
		string theNewFormatStr = string.Empty;



		if (theDayTimeStr.Length == 10) {
			theNewFormatStr = theDayTimeStr;

		} else {
			string[] arrayDayTimeStr=theDayTimeStr.Split ('/');

			string monthStr=arrayDayTimeStr[0].Length == 1 ? ("0" + arrayDayTimeStr[0]) : arrayDayTimeStr[0];
			string dayTimeStr =arrayDayTimeStr[1].Length == 1 ? ("0" + arrayDayTimeStr[1]) : arrayDayTimeStr[1];

			theNewFormatStr = monthStr + "/" + dayTimeStr + "/" + arrayDayTimeStr[2];
		
		}

		return theNewFormatStr;	
	}


	//连续登录天数
	public void CheckDaysAndShow(string storeDayMonthYearStr,bool isFirstLoginToGetTodayReward){
			
			// Main-menu check. With isFirstLoginToGetTodayReward true, the streak goes up by one
			// when the stored date is exactly the day before today and is reset to 1 otherwise;
			// with it false, the saved count is only shown. Today's short date is padded so it can
			// be read at the same offsets as storeDayMonthYearStr, which must already be in
			// 10-character month/day/year form.
			string todayStr=System.DateTime.Today.ToShortDateString();

			string newTodayStr=GetRightFormatForDayTime (todayStr);

			isInMainMenuScene = true;

			// Fixed offsets read the month at 0, the day at 3 and the year at 6; a shorter string
			// or non-digits make Substring or int.Parse throw.
			int storeMonthInt = int.Parse (storeDayMonthYearStr.Substring (0, 2));
			int storeDayInt = int.Parse (storeDayMonthYearStr.Substring (3, 2));
			int storeYearInt = int.Parse (storeDayMonthYearStr.Substring (6, 4));

			int todayMonthInt = int.Parse (newTodayStr.Substring (0, 2));
			int todayDayInt = int.Parse (newTodayStr.Substring (3, 2)); 
			int todayYearInt = int.Parse (newTodayStr.Substring (6, 4));

			logKeepDay = PlayerPrefs.GetInt("loginKeepDay_dx");

			//默认false：以后点击按钮先置为true
			getRewardBtnObj.GetComponent<tk2dButton> ().enabled = true;
		    //来到这里表示：一定有领取奖励
		if (storeYearInt == todayYearInt) {//年份相同
			if (storeMonthInt == todayMonthInt) {//月份相同
				//1、差1天，天数+1	 2、同一天不处理，3、不相差1天 ，天数更改为1
				if (storeDayInt + 1 == todayDayInt) {
					//天数相差1天	
					if (isFirstLoginToGetTodayReward) {
						// UpdateLoginKeepDay changes the field and saves it, so ShowRewardByDays
						// below sees the new day.
						UpdateLoginKeepDay ();
					}

					ShowRewardByDays (logKeepDay);

					

				} else {//不相差1天（检查会不会有非正常登陆，比如使用修改系统时间的方式刷天数）

						// An equal stored and current day also lands in this branch, so with the
						// flag set a second visit on the same day resets the streak to 1.
						if (isFirstLoginToGetTodayReward) {
							logKeepDay = 1;
							PlayerPrefs.SetInt ("loginKeepDay_dx", logKeepDay);
						}
					ShowRewardByDays (logKeepDay);
				}
			} else { //月份不同
				//如果当前月≥存储月
					//检查存储日=当月天数 && 当前日=1 && 当前月=存储月+1

					/*
					 * 
					 * 			1/31 noLogin
					* 2/1   have  1
					* 
					* 2/7  noLogin
					* 2/8  have 1
					 * 
					 * */
						   bool isCurMonthAndStoreMonthLagOne = storeMonthInt + 1 == todayMonthInt ? true : false;
						   // A month change counts as consecutive only when today is the 1st, the
						   // stored day is the stored month's last day and the month went up by
						   // one. E.g. stored month 4 day 30 with today month 5 day 1 passes,
						   // while stored day 29 fails. DaysInMonth uses the stored year, so
						   // February's last day follows leap years.
						   int onMStoreDayNums = DateTime.DaysInMonth (storeYearInt, storeMonthInt);

						   if (todayDayInt == 1 && storeDayInt == onMStoreDayNums && isCurMonthAndStoreMonthLagOne) {
						   
						   //多加了天数判断
						   	if (isFirstLoginToGetTodayReward) {
						   		UpdateLoginKeepDay ();
						   	}
						   	
						   	ShowRewardByDays (logKeepDay);



						   } else {
						   //非正常登陆：不是相差一天

					   	  if (isFirstLoginToGetTodayReward) {
						   			logKeepDay = 1;
						   			PlayerPrefs.SetInt ("loginKeepDay_dx", logKeepDay);
						   }
						   ShowRewardByDays (logKeepDay);
						   
						   }	//相差一天部分判断


			}
		} else {//年份不同
			//上一年  存储月=12、当前月=1 ；存储日=当年当月天数；  存储年+1 = 当前年

			bool isCurDayAndStoreYearLagOne=(storeYearInt + 1 == todayYearInt && storeMonthInt==12 && todayMonthInt==1) ? true : false;
			// Across a year change, only stored month 12 day 31 followed by month 1 day 1 of the
			// next year counts as consecutive; any other gap resets to 1 when the flag is set.
			int onMStoreDayNums = DateTime.DaysInMonth (storeYearInt, storeMonthInt);

			if (todayDayInt == 1 && storeDayInt == onMStoreDayNums && isCurDayAndStoreYearLagOne) {
				
				//多加了天数判断
				if (isFirstLoginToGetTodayReward) {
					UpdateLoginKeepDay ();
				}
				
				ShowRewardByDays (logKeepDay);

				


			} else {
				//非正常登陆：不是相差一天
				if (isFirstLoginToGetTodayReward) {
						logKeepDay = 1;
						PlayerPrefs.SetInt ("loginKeepDay_dx", logKeepDay);
					}
				ShowRewardByDays (logKeepDay);

			}
		}//年份判断结束

			// The saved value is the raw short date, not the padded form built above.
			string theNewFormat= System.DateTime.Today.ToShortDateString();
		PlayerPrefs.SetString("todayTime",theNewFormat);//存储系统日期
		}


		/// <summary>
		/// Check used outside the main menu. If theTasGetTodayRewardSign says today's prize is
		/// already taken, it shows the claimed state and leaves the streak alone. Otherwise it
		/// re-shows the claim button and applies the same consecutive-day rules as
		/// CheckDaysAndShow, with canUpdateLoginKeepDaySign gating any change to the stored count.
		/// </summary>
		public void CheckDaysAndShowInBigLv(string storeDayMonthYearStr,bool canUpdateLoginKeepDaySign,bool theTasGetTodayRewardSign){

			hasGetTodayRewardSign = theTasGetTodayRewardSign;

			string todayStr=System.DateTime.Today.ToShortDateString();

			string newTodayStr=GetRightFormatForDayTime (todayStr);

			isInMainMenuScene = false;

			int storeMonthInt = int.Parse (storeDayMonthYearStr.Substring (0, 2));
			int storeDayInt = int.Parse (storeDayMonthYearStr.Substring (3, 2));
			int storeYearInt = int.Parse (storeDayMonthYearStr.Substring (6, 4));

			int todayMonthInt = int.Parse (newTodayStr.Substring (0, 2));
			int todayDayInt = int.Parse (newTodayStr.Substring (3, 2)); 
			int todayYearInt = int.Parse (newTodayStr.Substring (6, 4));




			logKeepDay = PlayerPrefs.GetInt("loginKeepDay_dx");	

			//默认false：以后点击按钮先置为true
			getRewardBtnObj.GetComponent<tk2dButton> ().enabled = true;
			// Already-claimed path: no date comparison and no change to the saved streak, though
			// todayTime is still rewritten at the end.
			if (hasGetTodayRewardSign) {
				getRewardBtnObj.SetActive (false);
				canNotGetAward.SetActive (true);

				ShowRewardByDays (logKeepDay);


			} else {//未领取今日奖励

				getRewardBtnObj.SetActive (true);
				canNotGetAward.SetActive (false);

				if (storeYearInt == todayYearInt) {//年份相同
					if (storeMonthInt == todayMonthInt) {//月份相同
						//1、差1天，天数+1	 2、同一天不处理，3、不相差1天 ，天数更改为1
						if (storeDayInt + 1 == todayDayInt) {
							//天数相差1天	
							if (canUpdateLoginKeepDaySign) {
								UpdateLoginKeepDay ();
							}

							ShowRewardByDays (logKeepDay);


						} else {//不相差1天（检查会不会有非正常登陆，比如使用修改系统时间的方式刷天数）

							// As in CheckDaysAndShow, an equal day also falls into this branch.
							if (canUpdateLoginKeepDaySign) {
								logKeepDay = 1;
								PlayerPrefs.SetInt ("loginKeepDay_dx", logKeepDay);
							}
							ShowRewardByDays (logKeepDay);
						}
					} else { //月份不同
						//如果当前月≥存储月
						//检查存储日=当月天数 && 当前日=1 && 当前月=存储月+1

						/*
					 * 
					 * 			1/31 noLogin
					* 2/1   have  1
					* 
					* 2/7  noLogin
					* 2/8  have 1
					 * 
					 * */
						bool isCurMonthAndStoreMonthLagOne = storeMonthInt + 1 == todayMonthInt ? true : false;
						int onMStoreDayNums = DateTime.DaysInMonth (storeYearInt, storeMonthInt);

						if (todayDayInt == 1 && storeDayInt == onMStoreDayNums && isCurMonthAndStoreMonthLagOne) {
							//多加了天数判断
							if (canUpdateLoginKeepDaySign) {
								UpdateLoginKeepDay ();
							}
							
							ShowRewardByDays (logKeepDay);
							
						} else {
							//非正常登陆：不是相差一天
							
							if (canUpdateLoginKeepDaySign) {
								logKeepDay = 1;
								PlayerPrefs.SetInt ("loginKeepDay_dx", logKeepDay);
							}
							ShowRewardByDays (logKeepDay);
							
								
						}	//相差一天部分判断
						
						
					}
				} else {//年份不同
					//上一年  存储月=12、当前月=1 ；存储日=当年当月天数；  存储年+1 = 当前年
					
					bool isCurDayAndStoreYearLagOne=(storeYearInt + 1 == todayYearInt && storeMonthInt==12 && todayMonthInt==1) ? true : false;
					int onMStoreDayNums = DateTime.DaysInMonth (storeYearInt, storeMonthInt);
					
					if (todayDayInt == 1 && storeDayInt == onMStoreDayNums && isCurDayAndStoreYearLagOne) {
						
						//多加了天数判断
						if (canUpdateLoginKeepDaySign) {
							UpdateLoginKeepDay ();
						}
						
						ShowRewardByDays (logKeepDay);
						
						
						
						
					} else {
						//非正常登陆：不是相差一天
						if (canUpdateLoginKeepDaySign) {
							logKeepDay = 1;
							PlayerPrefs.SetInt ("loginKeepDay_dx", logKeepDay);
						}
						ShowRewardByDays (logKeepDay);
						
							
					}
				}//年份判断结束
				
			}

			string theNewFormat= System.DateTime.Today.ToShortDateString();
			PlayerPrefs.SetString("todayTime",theNewFormat);//存储系统日期
		}
		//逻辑开始
		private void UpdateLoginKeepDay(){
		// Advances the streak one step and saves it: 0 through 6 go up by one, 7 wraps to 1, and
		// any other value is left unchanged and unsaved. E.g. 6 becomes 7, then the next
		// consecutive day turns 7 into 1.
		switch (logKeepDay) {
		case 0:
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
			logKeepDay++;
			PlayerPrefs.SetInt ("loginKeepDay_dx", logKeepDay);
			break;
		case 7:
			logKeepDay = 1;
			PlayerPrefs.SetInt ("loginKeepDay_dx", logKeepDay);
			break;
		default:
			break;
		}
	}

	//主界面时是否领取 传入从2-3
	private void ShowRewardByDays(int logKeepDay){

		// Draws the week for the given day; the parameter hides the field of the same name. Cards
		// before that day get state 2, the state GainTheReward gives a claimed card, and cards
		// after it get 0. Today's card gets 1 in the main menu; elsewhere it gets 2 if
		// hasGetTodayRewardSign is set and 1 if not. E.g. day 3 outside the main menu, unclaimed,
		// gives 2, 2, 1, 0, 0, 0, 0. A value outside 1 to 7 changes no card.
		if (logKeepDay == 1) {
			if (isInMainMenuScene) {
				dayCard1.GetComponent<oneDayForReg> ().ShowOneDayPart (1, 1);
			} else {
				int nextFlagInt = hasGetTodayRewardSign ? 2 : 1;
				dayCard1.GetComponent<oneDayForReg> ().ShowOneDayPart (1, nextFlagInt);
			}

			dayCard2.GetComponent<oneDayForReg> ().ShowOneDayPart (2, 0);
			dayCard3.GetComponent<oneDayForReg> ().ShowOneDayPart (3, 0);
			dayCard4.GetComponent<oneDayForReg> ().ShowOneDayPart (4, 0);
			dayCard5.GetComponent<oneDayForReg> ().ShowOneDayPart (5, 0);
			dayCard6.GetComponent<oneDayForReg> ().ShowOneDayPart (6, 0);
			dayCard7.GetComponent<oneDayForReg> ().ShowOneDayPart (7, 0);


		} else if (logKeepDay == 2) {
			dayCard1.GetComponent<oneDayForReg> ().ShowOneDayPart (1, 2);

			if (isInMainMenuScene) {
				dayCard2.GetComponent<oneDayForReg> ().ShowOneDayPart (2, 1);
			} else {
				int nextFlagInt = hasGetTodayRewardSign ? 2 : 1;
				dayCard2.GetComponent<oneDayForReg> ().ShowOneDayPart (2, nextFlagInt);
			}

			dayCard3.GetComponent<oneDayForReg> ().ShowOneDayPart (3, 0);
			dayCard4.GetComponent<oneDayForReg> ().ShowOneDayPart (4, 0);
			dayCard5.GetComponent<oneDayForReg> ().ShowOneDayPart (5, 0);
			dayCard6.GetComponent<oneDayForReg> ().ShowOneDayPart (6, 0);
			dayCard7.GetComponent<oneDayForReg> ().ShowOneDayPart (7, 0);
		} else if (logKeepDay == 3) {
			dayCard1.GetComponent<oneDayForReg> ().ShowOneDayPart (1, 2);
			dayCard2.GetComponent<oneDayForReg> ().ShowOneDayPart (2, 2);

			if (isInMainMenuScene) {
				dayCard3.GetComponent<oneDayForReg> ().ShowOneDayPart (3, 1);
			} else {
				int nextFlagInt = hasGetTodayRewardSign ? 2 : 1;
				dayCard3.GetComponent<oneDayForReg> ().ShowOneDayPart (3, nextFlagInt);
			}
			dayCard4.GetComponent<oneDayForReg> ().ShowOneDayPart (4, 0);
			dayCard5.GetComponent<oneDayForReg> ().ShowOneDayPart (5, 0);
			dayCard6.GetComponent<oneDayForReg> ().ShowOneDayPart (6, 0);
			dayCard7.GetComponent<oneDayForReg> ().ShowOneDayPart (7, 0); 
		} else if (logKeepDay == 4) {
			dayCard1.GetComponent<oneDayForReg> ().ShowOneDayPart (1, 2);
			dayCard2.GetComponent<oneDayForReg> ().ShowOneDayPart (2, 2);
			dayCard3.GetComponent<oneDayForReg> ().ShowOneDayPart (3, 2);

			if (isInMainMenuScene) {
				dayCard4.GetComponent<oneDayForReg> ().ShowOneDayPart (4, 1);
			} else {
				int nextFlagInt = hasGetTodayRewardSign ? 2 : 1;
				dayCard4.GetComponent<oneDayForReg> ().ShowOneDayPart (4, nextFlagInt);
			}

			dayCard5.GetComponent<oneDayForReg> ().ShowOneDayPart (5, 0);
			dayCard6.GetComponent<oneDayForReg> ().ShowOneDayPart (6, 0);
			dayCard7.GetComponent<oneDayForReg> ().ShowOneDayPart (7, 0);
		} else if (logKeepDay == 5) {
			dayCard1.GetComponent<oneDayForReg> ().ShowOneDayPart (1, 2);
			dayCard2.GetComponent<oneDayForReg> ().ShowOneDayPart (2, 2);
			dayCard3.GetComponent<oneDayForReg> ().ShowOneDayPart (3, 2);
			dayCard4.GetComponent<oneDayForReg> ().ShowOneDayPart (4, 2);

			if (isInMainMenuScene) {
				dayCard5.GetComponent<oneDayForReg> ().ShowOneDayPart (5, 1);
			} else {
				int nextFlagInt = hasGetTodayRewardSign ? 2 : 1;
				dayCard5.GetComponent<oneDayForReg> ().ShowOneDayPart (5, nextFlagInt);
			}

			dayCard6.GetComponent<oneDayForReg> ().ShowOneDayPart (6, 0);
			dayCard7.GetComponent<oneDayForReg> ().ShowOneDayPart (7, 0);
		} else if (logKeepDay == 6) {
			dayCard1.GetComponent<oneDayForReg> ().ShowOneDayPart (1, 2);
			dayCard2.GetComponent<oneDayForReg> ().ShowOneDayPart (2, 2);
			dayCard3.GetComponent<oneDayForReg> ().ShowOneDayPart (3, 2);
			dayCard4.GetComponent<oneDayForReg> ().ShowOneDayPart (4, 2);
			dayCard5.GetComponent<oneDayForReg> ().ShowOneDayPart (5, 2);

			if (isInMainMenuScene) {
				dayCard6.GetComponent<oneDayForReg> ().ShowOneDayPart (6, 1);
			} else {
				int nextFlagInt = hasGetTodayRewardSign ? 2 : 1;
				dayCard6.GetComponent<oneDayForReg> ().ShowOneDayPart (6, nextFlagInt);
			}
			
			dayCard7.GetComponent<oneDayForReg> ().ShowOneDayPart (7, 0);
		} else if (logKeepDay == 7) {
			dayCard1.GetComponent<oneDayForReg> ().ShowOneDayPart (1, 2);
			dayCard2.GetComponent<oneDayForReg> ().ShowOneDayPart (2, 2);
			dayCard3.GetComponent<oneDayForReg> ().ShowOneDayPart (3, 2);
			dayCard4.GetComponent<oneDayForReg> ().ShowOneDayPart (4, 2);
			dayCard5.GetComponent<oneDayForReg> ().ShowOneDayPart (5, 2);
			dayCard6.GetComponent<oneDayForReg> ().ShowOneDayPart (6, 2);

			if (isInMainMenuScene) {
				dayCard7.GetComponent<oneDayForReg> ().ShowOneDayPart (7, 1);
			} else {
				// Day 7 has no later cards to clear.
				int nextFlagInt = hasGetTodayRewardSign ? 2 : 1;

				dayCard7.GetComponent<oneDayForReg> ().ShowOneDayPart (7, nextFlagInt);
			}
		}
	}


}
