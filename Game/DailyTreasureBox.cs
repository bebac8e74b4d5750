/*
 * Runs the daily treasure box screen: four boxes opened in order, each up to six times, with
 * progress kept as one PlayerPrefs counter that is cleared on a new day or once all 24 openings
 * are used. StartDailyTreasureBox loads the prefab and stores a completion callback. Start wires
 * the top bar, builds a BoxUnit per box, checks the day and draws the boxes. TreasureBoxClicked
 * charges gems, rolls a weighted prize, advances the counter and redraws through UpdateUI. A
 * first-time tutorial coroutine steers the player through box openings with fake gems and queued
 * rewards, and grants those rewards at its end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DailyTreasureBox : MonoBehaviour
{
	public AudioClip soundGetWindow;
	public GameObject objToonShine;

	/// <summary>
	/// BOX_NUM * BOX_MAX_OPEN (4 × 6 = 24) is the number of openings per day; UpdateUI wraps the
	/// counter at that value.
	/// </summary>
	private const int BOX_NUM = 4;
	private const int BOX_MAX_OPEN = 6;
	/// <summary>
	/// Gem cost of each opening of a box, indexed by how many times that box was already opened:
	/// the first two openings are free and the next four cost 5 each, so one box costs 20 gems in
	/// all.
	/// </summary>
	private static readonly int[] OPEN_PRICE = new int[] { 0, 0, 5, 5, 5, 5 };

	/// <summary>
	/// These statics are shared by the entry point and Close, so only one screen's callback and
	/// root object are tracked at a time.
	/// </summary>
	private static System.Action completeCallback;
	private static GameObject objInstance;
	private static DailyTreasureBox _instance;
	
	private TopUI topUI;

	/// <summary>
	/// Wraps the sprites and button of one box and shows one of three looks chosen by an integer
	/// state.
	/// </summary>
	private class BoxUnit
	{
		private const string NUM_SPRITE_PRICE = "number20_";
		private const string NUM_SPRITE_REMAIN = "number4_";

		private static int instanceCount = 0;
		
		private int instanceId;
		public tk2dSprite spriteBox;
		public tk2dButton btnBox;
		public tk2dSprite spriteKey;
		public tk2dSprite spriteKeyNum;
		public tk2dSprite spriteGem;
		public tk2dSprite spriteGemNum;
		public tk2dSprite spriteRemainNum;
		public string strSpriteNormal;
		public string strSpriteOpen;

		/// <summary>
		/// -1 matches no state, so the first SetBoxState call always applies its look.
		/// </summary>
		private int _state = -1;

		/// <summary>
		/// Looks up fixed child paths under trans: key, gem, gem/Num/number and numRemain must each
		/// exist, or the GetComponent call on the missing child throws.
		/// </summary>
		public BoxUnit(Transform trans, string spriteNormal, string spriteOpen)
		{
			instanceId = instanceCount++;

			strSpriteNormal = spriteNormal;
			strSpriteOpen = spriteOpen;

			spriteBox = trans.GetComponent<tk2dSprite>();
			btnBox = trans.GetComponent<tk2dButton>();
			spriteKey = trans.Find("key").GetComponent<tk2dSprite>();
			spriteGem = trans.Find("gem").GetComponent<tk2dSprite>();
			spriteGemNum = trans.Find("gem/Num/number").GetComponent<tk2dSprite>();
			spriteRemainNum = trans.Find("numRemain").GetComponent<tk2dSprite>();
		}

		/// <summary>
		/// State 0 or below is a locked box, 1 to 6 means the box is next to open and has been
		/// opened state-1 times, and 7 or above means it is used up. Example: state 3 selects
		/// OPEN_PRICE[2] = 5 and shows 6 + 1 - 3 = 4 openings left.
		/// </summary>
		public void SetBoxState(int state)
		{
			// Returning on a repeated state keeps the pulsing tween from being started again on
			// every UpdateUI.
			if (state == _state) return;

			if (state <= 0)
			{
				iTween.Stop(spriteBox.gameObject);
				spriteBox.SetSprite(strSpriteNormal);
				spriteBox.color = new Color(0.32f, 0.32f, 0.32f, 1f);
				// A locked box stays clickable so TreasureBoxClicked can show the info window for
				// it.
				btnBox.enabled = true;
				spriteKey.gameObject.SetActive(false);
				spriteGem.gameObject.SetActive(false);
				spriteRemainNum.gameObject.SetActive(false);
			}
			else if (state >= BOX_MAX_OPEN + 1)
			{
				iTween.Stop(spriteBox.gameObject);
				spriteBox.SetSprite(strSpriteOpen);
				spriteBox.color = Color.white;
				// A used-up box ignores taps.
				btnBox.enabled = false;
				spriteKey.gameObject.SetActive(false);
				spriteGem.gameObject.SetActive(false);
				spriteRemainNum.gameObject.SetActive(false);
			}
			else
			{
				iTween.ScaleTo(spriteBox.gameObject, iTween.Hash(
					"scale", new Vector3(1.1f, 1.1f, 1.1f),
					"time", 0.5f,
					"looptype", iTween.LoopType.pingPong,
					"easetype", iTween.EaseType.linear));
				spriteBox.SetSprite(strSpriteNormal);
				spriteBox.color = Color.white;
				btnBox.enabled = true;
				int price = OPEN_PRICE[state - 1];
				// Free openings show the key icon; paid ones show the gem icon with a price
				// sprite, so price 5 picks the sprite named number20_5.
				if (price <= 0)
				{
					spriteKey.gameObject.SetActive(true);
					spriteGem.gameObject.SetActive(false);
				}
				else
				{
					spriteKey.gameObject.SetActive(false);
					spriteGem.gameObject.SetActive(true);
					spriteGemNum.SetSprite(NUM_SPRITE_PRICE + price);
				}
				spriteRemainNum.gameObject.SetActive(true);
				spriteRemainNum.SetSprite(NUM_SPRITE_REMAIN + (BOX_MAX_OPEN + 1 - state));
			}
			_state = state;
		}

		public int GetCurrentState() { return _state; }
	}
	
	private BoxUnit[] boxUnits;

	private tk2dSprite[] spriteTargets;
	private tk2dSprite[] spriteArrows;

	private bool isShowingWindow = false;
	private GameObject objCurrWindow;

	/// <summary>
	/// Stores callback for Close and loads the prefab; Start on the new instance then builds the
	/// UI. Calling this again replaces both stored statics.
	/// </summary>
	public static void StartDailyTreasureBox(System.Action callback = null)
	{
		completeCallback = callback;
		objInstance = (GameObject)Instantiate(Resources.Load("UIPrefabs/DailyTreasureBox"));
	}

	// Use this for initialization
	private void Start()
	{
		_instance = this;
		topUI = transform.Find("TopUI_bycsf").GetComponent<TopUI>();
		// The gem and nutrient buttons open the purchase page. These handlers, like the power one,
		// destroy this object directly and not through Close, so completeCallback is not run on
		// that path.
		topUI.addGemAction = GotoShop;
		topUI.addNutrientAction = GotoShop;
		topUI.addPowerAction = () =>
		{
			mainMenu.Instance.SetBigLvSceneStateShowShopAddPowerPage();
			Destroy(this.gameObject);
		};

		boxUnits = new BoxUnit[BOX_NUM];
		string objBoxBasePath = "Box/BOX_";
		string spriteBoxBaseName = "ui_box0";
		// Box i uses child BOX_(i+1) and sprites ui_box0(2i+1) and ui_box0(2i+2); for i = 2 that
		// is BOX_3 with ui_box05 and ui_box06.
		for (int i = 0; i < BOX_NUM; ++i)
		{
			boxUnits[i] = new BoxUnit(transform.Find(objBoxBasePath + (i + 1)), spriteBoxBaseName + (i * 2 + 1), spriteBoxBaseName + (i * 2 + 2));
		}

		// Three targets and three arrows, one fewer than the boxes, found under child names
		// numbered from 01.
		spriteTargets = new tk2dSprite[BOX_NUM - 1];
		spriteArrows = new tk2dSprite[BOX_NUM - 1];
		for (int i = 0; i < BOX_NUM - 1; ++i)
		{
			spriteTargets[i] = transform.Find("Reward/Target/Target0" + (i + 1)).GetComponent<tk2dSprite>();
			spriteArrows[i] = transform.Find("Box/Arrow/Arrow0" + (i + 1)).GetComponent<tk2dSprite>();
		}

		InitTexts();
		// Runs before UpdateUI so that a counter cleared for a new day is what gets drawn.
		IsTodayLoggedIn();
		UpdateUI();
	}

	private void InitTexts()
	{
		Transform goRule1 = transform.Find("Describ/describ_01");
		Transform goRule2 = transform.Find("Describ/describ_02");
		Transform goRule3 = transform.Find("Describ/describ_03");
		Transform goTip = transform.Find("info/text");

		goRule1.GetComponent<TextMesh>().text = mulLanguageTextData.rule1_dailyTreasureBox;
		goRule2.GetComponent<TextMesh>().text = mulLanguageTextData.rule2_dailyTreasureBox;
		goRule3.GetComponent<TextMesh>().text = mulLanguageTextData.rule3_dailyTreasureBox;
		goTip.GetComponent<TextMesh>().text = mulLanguageTextData.tip_dailyTreasureBox;
	}

	/// <summary>
	/// Refreshes the top bar counts and derives every box state from the single open counter.
	/// Example: counter 8 gives box 8 / 6 = 1 with 8 % 6 = 2 openings done, so box 0 is drawn used
	/// up (7), box 1 as state 3, and boxes 2 and 3 locked.
	/// </summary>
	private void UpdateUI()
	{
		// During the tutorial the top bar shows real counts plus queued rewards and fake gems
		// instead of the bag totals.
		if (!isInTutorials)
		{
			topUI.UpdateGem();
			topUI.UpdateNutrient();
		}
		else
		{
			UpdateGemDisplayTut();
			UpdateNutrDisplayTut();
		}

		int time = PlayerPrefs.GetInt("dailytreasure_open_time", 0);

		// After 24 openings the counter is deleted and the method runs again; the key then reads
		// back as 0, so the recursion stops after one level.
		if (time >= BOX_NUM * BOX_MAX_OPEN)
		{
			PlayerPrefs.DeleteKey("dailytreasure_open_time");
			UpdateUI();
			return;
		}

		int boxId = time / BOX_MAX_OPEN;
		int boxState = time % BOX_MAX_OPEN;
		for (int i = 0; i < BOX_NUM; ++i)
		{
			if (boxId == i) boxUnits[i].SetBoxState(boxState + 1);
			else if (i < boxId) boxUnits[i].SetBoxState(BOX_MAX_OPEN + 1);
			else boxUnits[i].SetBoxState(0);
		}

		for (int i = 0; i < BOX_NUM - 1; ++i)
		{
			// Arrow i is full white once the current box index reaches i, otherwise dimmed; arrow
			// 0 is therefore always white.
			spriteArrows[i].color = (boxId >= i ? Color.white : new Color(0.7f, 0.7f, 0.7f, 1f));
		}
	}

	/// <summary>
	/// Compares today's year and shifted day of year with the values saved by the last call. On a
	/// new day it saves them and, outside the tutorial, deletes the open counter so all boxes start
	/// over; it returns whether the saved day already matched.
	/// </summary>
	private bool IsTodayLoggedIn()
	{
		int year = PlayerPrefs.GetInt("dailytreasure_logged_year", 2000);
		int day = PlayerPrefs.GetInt("dailytreasure_logged_day", 0);
		System.DateTime today = System.DateTime.Now;
		int yearNow = today.Year;
		int dayNow = today.DayOfYear;

		const int HOUR_24CLOCK = 0;
		// HOUR_24CLOCK is 0, so this condition holds for every hour and dayNow is always DayOfYear
		// + 1; the same shifted value is both stored and compared.
		if (today.Hour >= HOUR_24CLOCK) ++dayNow;

		if (year == yearNow && day == dayNow)
		{
			print("is logged today");
			return true;
		}

		PlayerPrefs.SetInt("dailytreasure_logged_year", yearNow);
		PlayerPrefs.SetInt("dailytreasure_logged_day", dayNow);
		// In the tutorial the new date is still saved but the counter is kept.
		if (isInTutorials) return true;
		PlayerPrefs.DeleteKey("dailytreasure_open_time");
		print("isn't logged");
		return false;
	}

	/// <summary>
	/// Handles a tap on box id using the stored counter. A later box than the current one shows the
	/// info window, and an earlier, used-up box does nothing. The current box is charged and
	/// rewarded, and the counter is advanced by one.
	/// </summary>
	private void TreasureBoxClicked(int id)
	{
		print("box clicked: " + id);
		int time = PlayerPrefs.GetInt("dailytreasure_open_time", 0);
		int boxId = time / BOX_MAX_OPEN;
		int boxState = time % BOX_MAX_OPEN;

		if (boxId < id)
		{
			objCurrWindow = transform.Find("info").gameObject;
			objCurrWindow.SetActive(true);
			isShowingWindow = true;
		}
		else if (boxId == id)
		{
			int stateThisBox = time % BOX_MAX_OPEN;
			// This is the same index as state minus one in SetBoxState, so the charged price
			// matches the one shown. The tutorial skips the real gem check and takes the price
			// from the fake gems instead.
			int price = OPEN_PRICE[stateThisBox];
			if (price > 0 && !isInTutorials)	// not the 1st free chance
			{
				// With too few gems the shop window is shown and the method returns before the
				// counter changes, so the opening can be tried again.
				if (BagControls.getBagData(PropBaseDataClass.PropID.gemStone) >= price)
				{
					BagControls.setBagData(PropBaseDataClass.PropID.gemStone, BagControls.getBagData(PropBaseDataClass.PropID.gemStone) - price);
					BuriedPoint.CollectGemItemPoint(BuriedPoint.GemCostType.openTreasureBox);
				}
				else
				{
					objCurrWindow = transform.Find("shopWindow").gameObject;
					objCurrWindow.SetActive(true);
					isShowingWindow = true;
					return;
				}
			}
			else if (isInTutorials)
			{
				// Clamped to 0..20; the tutorial's four paid openings of box 0 at 5 each use up
				// the 20 fake gems granted at its step 3.
				tutFakeGem = Mathf.Clamp(tutFakeGem - price, 0, 20);
			}
			// The counter is advanced before the prize roll, while boxState still holds the
			// pre-opening count used for the bonus below.
			PlayerPrefs.SetInt("dailytreasure_open_time", time + 1);

			List<ItemChestProp> prizes = ChestBaseData.Instance.getItemChestList(boxId + 1);

			ItemChestProp prop = null;
			// In the tutorial, counter 7 is the second opening of box 1, which always gives a
			// fixed prize instead of a roll.
			if (!isInTutorials || time != 7)
			{
				int totalDrop = 0;
				foreach (ItemChestProp _prop in prizes)
				{
					totalDrop += _prop.drop;
				}
				// Weighted pick: ran falls in [0, total), and the first entry whose running sum
				// exceeds it wins. Example: drops 50, 30 and 20 with ran 65 give running sums 50
				// then 80, so the second entry is chosen.
				int ran = UnityEngine.Random.Range(0, totalDrop);
				totalDrop = 0;
				for (int i = 0; i < prizes.Count; ++i)
				{
					totalDrop += prizes[i].drop;
					if (ran < totalDrop)
					{
						prop = new ItemChestProp(prizes[i].id, prizes[i].num, prizes[i].drop);
						break;
					}
				}
				// Reached when no running sum exceeds ran, as when every drop is 0 and
				// Random.Range returns 0; the last entry is used then.
				if (prop == null)
				{
					prop = new ItemChestProp(prizes[prizes.Count - 1].id, prizes[prizes.Count - 1].num, prizes[prizes.Count - 1].drop);
				}
				// Later openings add to the amount: boxState 2 adds 1 and boxState 5 adds 4, while
				// the first two openings and entries with id 100 get no bonus.
				int addNumDueOpenTimes = boxState;
				if (addNumDueOpenTimes > 1 && prop.id != 100)
				{
					prop.num += addNumDueOpenTimes - 1;
				}
			}
			else
			{
				prop = new ItemChestProp(403, 5, 0);
			}

			// Outside the tutorial the prize goes straight into the bag; in it, prizes are queued
			// in listTutGive and granted when the tutorial ends.
			if (!isInTutorials)
			{
				BagControls.setBagData((PropBaseDataClass.PropID)prop.id, BagControls.getBagData((PropBaseDataClass.PropID)prop.id) + prop.num);
			}
			else
			{
				listTutGive.Add(prop);
			}

			// Volume follows the game's sound setting at each opening, so with sound off the clip
			// still plays at volume 0.
			if (GameDate.IsSound()) audio.volume = 1f;
			else audio.volume = 0f;
			audio.PlayOneShot(soundGetWindow);
			objCurrWindow = transform.Find("getWindow").gameObject;
			objCurrWindow.SetActive(true);
			transform.Find("getWindow/propSets/set_normal/ico").GetComponent<tk2dSprite>().
				SetSprite(PropBaseDataClass.Instance.getPropData(prop.id).PropBaseData_iconName);
			transform.Find("getWindow/propSets/set_normal/num").GetComponent<numsDsp>().SetNumsArrFromHighToLow(prop.num, false);
			isShowingWindow = true;

			// Redraws the boxes from the advanced counter, which also wraps it after the 24th
			// opening.
			UpdateUI();
		}
	}

	private void GotoShop()
	{
		mainMenu.Instance.SetBigLvSceneStateShowShopAddIapPage();
		Destroy(this.gameObject);
	}

	/// <summary>
	/// Per-box handlers without arguments, one for each box index 0 to 3.
	/// </summary>
	private void TreasureBoxClicked0() { TreasureBoxClicked(0); }
	private void TreasureBoxClicked1() { TreasureBoxClicked(1); }
	private void TreasureBoxClicked2() { TreasureBoxClicked(2); }
	private void TreasureBoxClicked3() { TreasureBoxClicked(3); }

	private void CloseBtnClicked()
	{
		// Button actions run after a 0.15 second delay through WaitDo.
		StartCoroutine(WaitDo(0.15f, () => { Close(); }));
	}

	/// <summary>
	/// Runs the stored callback at most once and clears it, then destroys the root object created
	/// by StartDailyTreasureBox and frees unused assets.
	/// </summary>
	private static void Close()
	{
		if (completeCallback != null)
		{
			completeCallback();
			completeCallback = null;
		}

		Destroy(objInstance);
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	private void WindowCloseBtnClicked()
	{
		StartCoroutine(WaitDo(0.15f, () =>
		{
			if (objCurrWindow != null && isShowingWindow)
			{
				// In the tutorial, closing a reward window also clears isTutWaiting, which
				// releases the wait in TutorialFirstTime that follows a box tap.
				if (isInTutorials && isTutWaiting)
				{
					isTutWaiting = false;
					objCurrWindow.SetActive(false);
					objCurrWindow = null;
					isShowingWindow = false;
				}
				else
				{
					objCurrWindow.SetActive(false);
					objCurrWindow = null;
					isShowingWindow = false;
				}
			}
		}));
	}

	private void GotoShopBtnClicked()
	{
		StartCoroutine(WaitDo(0.15f, GotoShop));
	}

	private IEnumerator WaitDo(float duration, System.Action action)
	{
		yield return new WaitForSeconds(duration);
		action();
	}

	#region newbie tutorial
	
	//tutorial
	private bool isInTutorials;
	/// <summary>
	/// Set true before each wait loop in TutorialFirstTime; TouchContinue or WindowCloseBtnClicked
	/// clears it to let the coroutine go on.
	/// </summary>
	private bool isTutWaiting;
	private GameObject objTeachBoard;
	private TextMesh textTeachBoard;
	private GameObject objFinger;
	/// <summary>
	/// Rewards rolled during the tutorial, held back from the bag until its last steps.
	/// </summary>
	private List<ItemChestProp> listTutGive;
	/// <summary>
	/// Gems shown and spent only in the tutorial, added on top of the real count by
	/// UpdateGemDisplayTut.
	/// </summary>
	private int tutFakeGem;

	private static System.Action staticAction;
	
	/// <summary>
	/// One tutorial step with an optional text board and an optional finger pointer; both setters
	/// return the same object so they can be chained.
	/// </summary>
	private class TutorialData
	{
		public bool isShowMainBoard;
		public string textMainBoard;
		public Vector3 posMainBoard;
		public bool isShowFinger;
		public Vector3 posFinger;

		public TutorialData SetMainBoard(string text, Vector3 pos)
		{
			isShowMainBoard = true;
			textMainBoard = text;
			posMainBoard = pos;
			return this;
		}

		public TutorialData SetFinger(Vector3 pos)
		{
			isShowFinger = true;
			posFinger = pos;
			return this;
		}
	}
	
	/// <summary>
	/// Drives the first-time tutorial through the 13 steps built in listTutData. Text-only steps
	/// wait for a tap on the grey background. Box steps move the target box by z -100 and wait for
	/// its reward window to close, then hide the overlay and wait again.
	/// </summary>
	private IEnumerator TutorialFirstTime()
	{
		isInTutorials = true;
		
		listTutGive = new List<ItemChestProp>();
		
		GameObject objTutor = Instantiate(Resources.Load("tutorialPfb")) as GameObject;
		objTutor.transform.parent = transform;
		objTutor.transform.localPosition = new Vector3(320f, 580f, -100f);
		
		tk2dButton btnBlackBG = objTutor.transform.Find("greyBg_tutorial").GetComponent<tk2dButton>();
		objTeachBoard = objTutor.transform.Find("TeachBoardSmall").gameObject;
		textTeachBoard = objTutor.transform.Find("TeachBoardSmall/wordsBoard/words_boardSmall").GetComponent<TextMesh>();
		
		objTutor.transform.Find("TeachBoardSmall/buttonBoard").gameObject.SetActive(false);
		objTutor.transform.Find("finger").gameObject.SetActive(false);
		objFinger = Instantiate(Resources.Load("spinePrefabs/PC_Teach")) as GameObject;		
		objFinger.SetActive(true);
		objFinger.transform.parent = objTutor.transform;
		objFinger.GetComponent<SpineAnimation>().Play("finger01", true, true);
		
		List<TutorialData> listTutData = new List<TutorialData>();
		
		Vector3 posBoard4Box = new Vector3(0f, 50f, 0f);
		Vector3 dirFinger = new Vector3(0f, 0f, -105f);
		listTutData.Add (new TutorialData().SetMainBoard(teachWord.miJingBaoXiangJiaoXue_jieShaoGuiZe_99, new Vector3(0f, -100f, 0f)));
		listTutData.Add (new TutorialData().SetMainBoard(teachWord.miJingBaoXiangJiaoXue_kaiXiangZiA1_100, posBoard4Box).
		                 SetFinger(boxUnits[0].spriteBox.transform.position + dirFinger));
		listTutData.Add (new TutorialData().SetMainBoard(teachWord.miJingBaoXiangJiaoXue_kaiXiangZiA2_101, posBoard4Box).
		                 SetFinger(boxUnits[0].spriteBox.transform.position + dirFinger));
		listTutData.Add (new TutorialData().SetMainBoard(teachWord.miJingBaoXiangJiaoXue_kaiXiangZiA_zengSongYaoShi_102, Vector3.zero));
		listTutData.Add (new TutorialData().SetMainBoard(teachWord.miJingBaoXiangJiaoXue_kaiXiangZiA3_103, posBoard4Box).
		                 SetFinger(boxUnits[0].spriteBox.transform.position + dirFinger));
		listTutData.Add (new TutorialData().SetMainBoard(teachWord.miJingBaoXiangJiaoXue_kaiXiangZiA4_104, posBoard4Box).
		                 SetFinger(boxUnits[0].spriteBox.transform.position + dirFinger));
		listTutData.Add (new TutorialData().SetMainBoard(teachWord.miJingBaoXiangJiaoXue_kaiXiangZiA5_105, posBoard4Box).
		                 SetFinger(boxUnits[0].spriteBox.transform.position + dirFinger));
		listTutData.Add (new TutorialData().SetMainBoard(teachWord.miJingBaoXiangJiaoXue_kaiXiangZiA6_106, posBoard4Box).
		                 SetFinger(boxUnits[0].spriteBox.transform.position + dirFinger));
		listTutData.Add (new TutorialData().SetMainBoard(teachWord.xiangZiBKeKaiQiTiShi_107, Vector3.zero));
		listTutData.Add (new TutorialData().SetMainBoard(teachWord.xiangZiBKaiQi1_108, posBoard4Box).
		                 SetFinger(boxUnits[1].spriteBox.transform.position + dirFinger));
		listTutData.Add (new TutorialData().SetMainBoard(teachWord.xiangZiBKaiQi2_109, posBoard4Box).
		                 SetFinger(boxUnits[1].spriteBox.transform.position + dirFinger));
		listTutData.Add (new TutorialData().SetMainBoard(teachWord.jiaYiBuDaoJuJieShao_110, Vector3.zero));
		listTutData.Add (new TutorialData().SetMainBoard(teachWord.fanHuiDaDiTuYinDao_111, Vector3.zero).
		                 SetFinger(transform.Find("closeBtn").transform.position + new Vector3(50f, 60f, -105f)));
		
		Vector3 dirBox = new Vector3(0f, 0f, -100f);

		Transform transDesc = transform.Find("Describ");
		Vector3 posOrigin;
		posOrigin = transDesc.position;
		// The rules text is shifted by z -105 while step 0 is shown and put back after the tap.
		transDesc.position += dirFinger;
		
		SetTutorialObj(listTutData[0]);
		btnBlackBG.ButtonPressedEvent += TouchContinue;
		isTutWaiting = true;
		while(isTutWaiting) yield return null;
		
		transDesc.position = posOrigin;
		
		btnBlackBG.ButtonPressedEvent -= TouchContinue;

		// Steps 1 to 7 cover box 0: six box openings, plus step 3, which grants the fake gems
		// needed for the paid ones.
		for (int i = 1; i <= 7; i++)
		{
			if (i == 3)
			{
				SetTutorialObj(listTutData[i]);
				btnBlackBG.ButtonPressedEvent += TouchContinue;

				tutFakeGem = 20;
				UpdateGemDisplayTut();

				GameObject objTempPart;
				objTempPart = Instantiate(objToonShine) as GameObject;
				objTempPart.transform.position = topUI.transform.Find("gemboard").position + new Vector3(100f, 0f, -1f);
				foreach(Transform trans in objTempPart.transform)
				{
					if(trans.particleSystem) trans.particleSystem.Play();
				}
				StartCoroutine(WaitDo(3f, () => { Destroy(objTempPart); }));

				isTutWaiting = true;
				while(isTutWaiting) yield return null;
				
				btnBlackBG.ButtonPressedEvent -= TouchContinue;
			}
			else
			{
				// Finger positions are recomputed from the boxes' current world positions before
				// each box step; step indexes without a case in UpdateTutFingerPos keep their
				// data.
				UpdateAllFinger(listTutData);
				SetTutorialObj(listTutData[i]);
				posOrigin = boxUnits[0].spriteBox.transform.position;
				// The box moves by z -100 while the finger sits at z -105 from the box's resting
				// place, so the finger stays 5 units further along z than the raised box.
				boxUnits[0].spriteBox.transform.position += dirBox;
				isTutWaiting = true;
				while(isTutWaiting) yield return null;
				objTutor.SetActive(false);
				boxUnits[0].spriteBox.transform.position = posOrigin;
				isTutWaiting = true;
				while(isTutWaiting) yield return null;
				objTutor.SetActive(true);
			}
		}
		
		SetTutorialObj(listTutData[8]);
		btnBlackBG.ButtonPressedEvent += TouchContinue;
		isTutWaiting = true;
		while(isTutWaiting) yield return null;
		btnBlackBG.ButtonPressedEvent -= TouchContinue;

		// Steps 9 and 10 repeat the same pattern on box 1; the second of them is the counter-7
		// opening with the fixed prize.
		for (int i = 9; i <= 10; i++)
		{
			UpdateAllFinger(listTutData);
			SetTutorialObj(listTutData[i]);
			posOrigin = boxUnits[1].spriteBox.transform.position;
			boxUnits[1].spriteBox.transform.position += dirBox;
			isTutWaiting = true;
			while(isTutWaiting) yield return null;
			objTutor.SetActive(false);
			boxUnits[1].spriteBox.transform.position = posOrigin;
			isTutWaiting = true;
			while(isTutWaiting) yield return null;
			objTutor.SetActive(true);
		}

		SetTutorialObj(listTutData[11]);
		btnBlackBG.ButtonPressedEvent += TouchContinue;
		isTutWaiting = true;
		while(isTutWaiting) yield return null;
		btnBlackBG.ButtonPressedEvent -= TouchContinue;

		// Marks the tutorial as done and grants every queued reward at once.
		PlayerPrefs.SetInt("tutorialcsf_dailybox", 1);
		foreach (ItemChestProp prop in listTutGive)
		{
			BagControls.setBagData((PropBaseDataClass.PropID)prop.id, BagControls.getBagData((PropBaseDataClass.PropID)prop.id) + prop.num);
		}
		listTutGive.Clear();
		
		UpdateAllFinger(listTutData);
		SetTutorialObj(listTutData[12]);
		Transform transCloseBtn = transform.Find("closeBtn");
		posOrigin = transCloseBtn.position;
		// The close button is moved by z -100 for the last step and restored after the wait.
		transCloseBtn.position += dirBox;
		isTutWaiting = true;
		while(isTutWaiting) yield return null;
		transCloseBtn.position = posOrigin;
		
		Destroy(objTutor);
		
		print("tutorials end");
		isInTutorials = false;
	}

	private void UpdateTutFingerPos(TutorialData data, int id)
	{
		// Uses the same -105 z offset as the list built in TutorialFirstTime. Ids are step
		// indexes, and steps 0, 3, 8 and 11 have no case and keep no finger.
		Vector3 dirBox = new Vector3(0f, 0f, -105f);
		switch(id)
		{
			case 1:
			case 2:
			case 4:
			case 5:
			case 6:
			case 7:
				data.SetFinger(boxUnits[0].spriteBox.transform.position + dirBox);
				break;
			case 9:
			case 10:
				data.SetFinger(boxUnits[1].spriteBox.transform.position + dirBox);
				break;
			case 12:
				data.SetFinger(transform.Find("closeBtn").transform.position + new Vector3(50f, 60f, -105f));
				break;
		}
	}

	private void UpdateAllFinger(List<TutorialData> listData)
	{
		for (int i = 0; i < listData.Count; ++i)
		{
			UpdateTutFingerPos(listData[i], i);
		}
	}
	
	private void TouchContinue(tk2dButton source)
	{
		isTutWaiting = false;
	}
	
	/// <summary>
	/// Shows or hides the board and finger by the step's flags; text and positions are only updated
	/// for the parts shown.
	/// </summary>
	private void SetTutorialObj(TutorialData data)
	{
		objTeachBoard.SetActive(data.isShowMainBoard);
		if(data.isShowMainBoard) 
		{
			textTeachBoard.text = ConvertText(data.textMainBoard);
			objTeachBoard.transform.localPosition = data.posMainBoard;
		}
		objFinger.SetActive(data.isShowFinger);
		if(data.isShowFinger)
		{
			objFinger.transform.position = data.posFinger;
		}
	}
	
	/// <summary>
	/// Breaks text into lines of 13 characters. Each insert lands 14 places after the previous one
	/// to step over the newline just added, so a 30-character string gets newlines at 13 and 27. A
	/// length that is an exact multiple of 13 ends with a newline.
	/// </summary>
	private string ConvertText(string str)
	{
		System.Text.StringBuilder stb = new System.Text.StringBuilder();
		
		stb.Length = 0;
		stb.Append(str);	
		
		int len = stb.Length;
		int index_N = len / 13;
		for (int i = 1; i <= index_N; i++)
		{
			stb.Insert(13 * i + i - 1, "\n");
		}
		return stb.ToString();
	}

	/// <summary>
	/// Queued entries with id 0 count as gems here, and those with id 100 count as nutrient below,
	/// since queued rewards are not in the bag yet.
	/// </summary>
	private void UpdateGemDisplayTut()
	{
		int gems = BagControls.getBagData(PropBaseDataClass.PropID.gemStone);
		foreach (ItemChestProp prop in listTutGive)
		{
			if(prop.id == 0) gems += prop.num;
		}
		topUI.ManualSetGem(gems + tutFakeGem);
	}

	private void UpdateNutrDisplayTut()
	{
		int nutrs = BagControls.getBagData(PropBaseDataClass.PropID.allYf);
		foreach (ItemChestProp prop in listTutGive)
		{
			if(prop.id == 100) nutrs += prop.num;
		}
		topUI.ManualSetNutrient(nutrs);
	}

	#endregion newbie tutorial

	/// <summary>
	/// Static wrapper over Close with no extra steps.
	/// </summary>
	private static void InvokeClose()
	{
		Close();
	}
}
