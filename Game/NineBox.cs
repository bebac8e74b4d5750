/*
 * Runs a nine-box reward screen in which each key opens one box. StartNineBox creates the screen
 * at most once per level. Start marks the level as used, grants three keys and shows a get window.
 * After that window closes it fills the boxes through ResetBoxes and GetRandomProps. Those fill
 * listStates with tiered rewards and decide in advance which reward the first, second and later
 * openings reveal. BoxClicked pays out one reward per key, and once all nine boxes are open,
 * RefreshAllBox waits for the animations to settle and then refills the board. Animation
 * coroutines share a lock counter, and isShowing blocks clicks while the board is busy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class NineBox : MonoBehaviour
{
	private int KEY_PRICE;
	private const int SPECIAL_ID = 2000;
	private static readonly int[] ITEM_QUANTITY = new int[] { 0, 2, 3, 4 };

	private int getKeyPriceNum = 0;
	private const int power_1 = 3;
	private const int power_2 = 5;
	private const int power_3 = 10;
	private const int sudokuCount = 9;
	private int level;
	/// <summary>
	/// Static so that StartNineBox can store it before the screen exists. CloseBtnClicked invokes
	/// it once and then clears it.
	/// </summary>
	private static Action completeCallback = null;

	/// <summary>
	/// The screen created by StartNineBox. Close destroys it.
	/// </summary>
	private static GameObject objInstance = null;
	/// <summary>
	/// One reward slot. state is 0 while free, 1 once GetRandomProps assigns it to an opening turn,
	/// and 2 once a box has revealed it; ShowListItem ticks entries in state 2.
	/// </summary>
	private class BoxContentState
	{
		public DropItemUnit content;
		public int state;

		public BoxContentState(DropItemUnit _content)
		{
			content = _content;
			state = 0;
		}
	}

	/// <summary>
	/// Rewards grouped by tier in ITEM_QUANTITY order. With quantities 0, 2, 3 and 4, indices 0–1
	/// hold tier 1, 2–4 hold tier 2, and 5–8 hold tier 3.
	/// </summary>
	private List<BoxContentState> listStates;

	/// <summary>
	/// Tracks which of the nine boxes the player has opened. This is indexed by box position, not
	/// by opening order.
	/// </summary>
	private bool[] boxOpen;
	/// <summary>
	/// Counts openings since the last refill. It picks the next entry of contentIdByTime, so the
	/// reward depends on how many boxes are already open, not on which box is clicked.
	/// </summary>
	private int openTime;
	/// <summary>
	/// Maps opening turn (0–8) to an index in listStates.
	/// </summary>
	private int[] contentIdByTime;
	private bool isShowing = false;
	private bool isShowingWindow = false;
	private bool hasListShow = false;

	private GameObject objWindow;

	private bool isBoxAnimating = false;
	/// <summary>
	/// Number of running box animations. isBoxAnimating stays true until this drops back to zero.
	/// </summary>
	private int animLockCount = 0;
	/// <summary>
	/// Level id handed from StartNineBox to the instance. Start uses it to mark the level as used.
	/// </summary>
	private static int currLevel = 0;


	private GameObject objHasKey;//拥有钥匙时
	private GameObject objHasKey_JiaHao;//拥有钥匙时
	private GameObject objKeyBg;
	private GameObject objPayKey;
	private GameObject objBuyKeyBtn;

	private GameObject bgKeyPartObj_android;
	private GameObject infoObj_android;
	private GameObject iapPriceObj_android;


	private GameObject objPayBtn;//没钥匙时
	private GameObject objBuykeyWindow;//提醒买钥匙。
	private GameObject objBuyKeyWindowText;//没有钥匙提示框，里面的文本。

	public AudioClip soundOpenBox;
	public AudioClip soundCloseBox;
	public AudioClip soundGet;

	private Transform[] transBoxes = new Transform[9];

	private int nextMulti = 1;

	private numsDsp numKey;
	private TopUI currTopUI;


	public GameObject objToonShine;


	public GameObject clientTelLabelObj_android;


	private bool isInTutorials = false;
	private bool isTutWaiting = false;


	//---------------------------------iap 进入相关代码。
	private GameObject iapGemBagsBuyMenuObj;


	//-----------此界面购买情况处理
	private GameObject iapControlObj;
	private iapControl.IapProductNo theIapProductNo;

	void Awake()
	{
		getKeyPriceNum = 0;
	}


	/// <summary>
	/// Returns true while the per-level PlayerPrefs flag is still 0. Start sets that flag to 1.
	/// </summary>
	public static bool CanShow9Box(int levelId)
	{
		return (PlayerPrefs.GetInt("9boxlevel" + levelId, 0) == 0) ? true : false;
	}

	public static void StartNineBox(int levelId, Action callback = null)
	{
		// When the level has already been used, no screen is created and the callback runs at
		// once.
		if (PlayerPrefs.GetInt("9boxlevel" + levelId, 0) != 0)
		{
			if (callback != null)
			{
				callback();
			}
			return;
		}
		completeCallback = callback;

		currLevel = levelId;
		objInstance = (GameObject)GameObject.Instantiate(Resources.Load("UIPrefabs/9BoxScreen"));
	}

	private static void Close()
	{
		Destroy(objInstance);
		Resources.UnloadUnusedAssets();
	}

	IEnumerator Start()
	{
		for (int i = 0; i < 9; i++)
		{
			transBoxes[i] = transform.Find("boxes/box" + i);
		}

		objHasKey = transform.Find("keyboard").gameObject;
		objBuyKeyBtn = objHasKey.transform.Find("board").gameObject;
		numKey = objBuyKeyBtn.transform.Find("numKey").GetComponent<numsDsp>();
		objHasKey_JiaHao = objBuyKeyBtn.transform.Find("+").gameObject;
		objKeyBg = objHasKey.transform.Find("keyboardbg").gameObject;

		bgKeyPartObj_android = objHasKey.transform.Find("bgKeyPart_android").gameObject;
		infoObj_android = objHasKey.transform.Find("info_android").gameObject;
		iapPriceObj_android = objBuyKeyBtn.transform.Find("iapPriceInfo_android").gameObject;

		objPayKey = transform.Find("PayForKey").gameObject;
		objPayBtn = transform.Find("PayForKey/board").gameObject;

		currTopUI = transform.Find("TopUI_bycsf").GetComponent<TopUI>();

		objBuykeyWindow = transform.Find("buyKeyWindow").gameObject;
		objBuyKeyWindowText = objBuykeyWindow.transform.Find("info/text1").gameObject;
		objBuykeyWindow.SetActive(false);



		currTopUI.addGemAction = ShowIAPShop;

		
		// Every time the screen opens, the key count is set (not added) to three, and the level is
		// flagged so later calls to StartNineBox skip it.
		PlayerPrefs.SetInt("9box_key", 3);
		PlayerPrefs.SetInt("9boxlevel" + currLevel.ToString(), 1);
		UpdateUI();

		// isShowing stays true while the get window is up, so BoxClicked ignores clicks. Boxes are
		// filled only after the window closes.
		isShowing = true;


		yield return StartCoroutine(ShowWindow(true, new DropItemUnit(0, 0)));
		isShowing = false;
		ResetBoxes();


		iapControlObj=null;

		// Subscribes to purchase events. CloseBtnClicked removes these handlers before the screen
		// is destroyed.
		InitIapControlPart();
	}

	private void ShowOrNotClientTelephoneObj(bool isToShow)
	{
		if (clientTelLabelObj_android!=null)
		{
			// The label shows only when the caller asks for it and GameDate allows it. UpdateUI
			// asks for it only when the player has no keys.
			if (GameDate.IsAllowShowClientTelphoneSpt()&&isToShow)
			{
				clientTelLabelObj_android.SetActive(true);
			}
			else
			{
				clientTelLabelObj_android.SetActive(false);
			}
		}

	}

	private void InitIapControlPart()
	{
		// When no iapControl object exists, iapControlObj is left null.
		if (GameObject.Find("iapControl")!=null)
		{
			iapControlObj=GameObject.Find("iapControl");
			iapControlObj.GetComponent<iapControl>().iapSuccessEvent+=BuyIapSuccess;
			iapControlObj.GetComponent<iapControl>().iapFailEvent+=BuyIapFail;
			
		}
		else
		{
			iapControlObj=null;
		}
	}

	/// <summary>
	/// Scripted tutorial that waits for three box openings and then a close tap. Each wait loops
	/// until isTutWaiting is cleared by BoxClicked or CloseBtnClicked.
	/// </summary>
	private IEnumerator TutorialsFixedReward()
	{
		isInTutorials=true;
		// Records that this level's tutorial has been shown.
		PlayerPrefs.SetInt("tutorialcsf_9box"+currLevel, 1);
		Transform transBlackBG=TeachManage.Instance.transform.Find("BlackBG");
		Vector3 v3BlackBGLocal=transBlackBG.localPosition;
		// Pushes the dimming background to z −450. The box and the close button are each moved 100
		// units toward the camera so they sit above it and stay tappable.
		transBlackBG.localPosition=new Vector3(320f, 480f, -450f);
		transBlackBG.gameObject.SetActive(true);
		TeachBoardSmall.Instance.gameObject.SetActive(true);
		foreach(Transform t in TeachBoardSmall.Instance.transform)
		{
			t.gameObject.SetActive(false);
		}


		Vector3 v3BoxOrigin=transBoxes[0].position;
		// Brings box 0 forward and puts the finger pointer 20 units in front of it. The original
		// position is restored after the tap.
		transBoxes[0].position+=new Vector3(0f, 0f, -100f);
		TeachBoardSmall.Instance.fingerAnimation.SetActive(true);
		TeachBoardSmall.Instance.fingerAnimation.transform.position=transBoxes[0].position-Vector3.forward*20f;
		TeachBoardSmall.Instance.fingerAnimation.GetComponent<SpineAnimation>().Play("finger01", true, true);
		isTutWaiting=true;
		while(isTutWaiting)
		{
			yield return null;
		}



		transBoxes[0].position=v3BoxOrigin;
		TeachBoardSmall.Instance.fingerAnimation.SetActive(false);
		yield return new WaitForSeconds(0.5f);


		v3BoxOrigin=transBoxes[1].position;
		transBoxes[1].position+=new Vector3(0f, 0f, -100f);
		TeachBoardSmall.Instance.fingerAnimation.SetActive(true);
		TeachBoardSmall.Instance.fingerAnimation.transform.position=transBoxes[1].position-Vector3.forward*20f;
		isTutWaiting=true;
		while(isTutWaiting)
		{
			yield return null;
		}
		transBoxes[1].position=v3BoxOrigin;
		TeachBoardSmall.Instance.fingerAnimation.SetActive(false);
		yield return new WaitForSeconds(0.5f);



		v3BoxOrigin=transBoxes[2].position;
		transBoxes[2].position+=new Vector3(0f, 0f, -100f);
		TeachBoardSmall.Instance.fingerAnimation.SetActive(true);
		TeachBoardSmall.Instance.fingerAnimation.transform.position=transBoxes[2].position-Vector3.forward*20f;
		isTutWaiting=true;
		while(isTutWaiting)
		{
			yield return null;
		}
		transBoxes[2].position=v3BoxOrigin;
		TeachBoardSmall.Instance.fingerAnimation.SetActive(false);
		yield return new WaitForSeconds(1f);

		// The last step points at the close button. Its tap releases the wait and also starts
		// closing the screen.
		Transform transCloseBtn=transform.Find("closeBtn");
		transCloseBtn.position+=new Vector3(0f, 0f, -100f);
		TeachBoardSmall.Instance.fingerAnimation.SetActive(true);
		TeachBoardSmall.Instance.fingerAnimation.transform.position=transCloseBtn.position+new Vector3(0f, 0f, -20f);



		isTutWaiting=true;
		while(isTutWaiting)
		{
			yield return null;
		}


		// Puts the shared tutorial objects back where they were, because TeachManage and
		// TeachBoardSmall outlive this screen.
		transBlackBG.localPosition=v3BlackBGLocal;
		transBlackBG.gameObject.SetActive(false);
		TeachBoardSmall.Instance.gameObject.SetActive(false);

		isInTutorials=false;
	}

	/// <summary>
	/// Same three-box lead-in as TutorialsFixedReward, followed by text panels. It also gives gems
	/// so the player can buy keys, points at a fourth box, and ends on the close button.
	/// </summary>
	private IEnumerator TutorialsLevel3()
	{
		isInTutorials=true;
		PlayerPrefs.SetInt("tutorialcsf_9box3", 1);
		Transform transBlackBG=TeachManage.Instance.transform.Find("BlackBG");
		Vector3 v3BlackBGLocal=transBlackBG.localPosition;
		transBlackBG.localPosition=new Vector3(320f, 480f, -450f);
		transBlackBG.gameObject.SetActive(true);
		TeachBoardSmall.Instance.gameObject.SetActive(true);
		foreach(Transform t in TeachBoardSmall.Instance.transform)
		{
			t.gameObject.SetActive(false);
		}


		Vector3 v3BoxOrigin=transBoxes[0].position;
		transBoxes[0].position+=new Vector3(0f, 0f, -100f);
		TeachBoardSmall.Instance.fingerAnimation.SetActive(true);
		TeachBoardSmall.Instance.fingerAnimation.transform.position=transBoxes[0].position-Vector3.forward*20f;
		TeachBoardSmall.Instance.fingerAnimation.GetComponent<SpineAnimation>().Play("finger01", true, true);
		isTutWaiting=true;
		while(isTutWaiting)
		{
			yield return null;
		}



		transBoxes[0].position=v3BoxOrigin;
		TeachBoardSmall.Instance.fingerAnimation.SetActive(false);
		yield return new WaitForSeconds(0.5f);


		v3BoxOrigin=transBoxes[1].position;
		transBoxes[1].position+=new Vector3(0f, 0f, -100f);
		TeachBoardSmall.Instance.fingerAnimation.SetActive(true);
		TeachBoardSmall.Instance.fingerAnimation.transform.position=transBoxes[1].position-Vector3.forward*20f;
		isTutWaiting=true;
		while(isTutWaiting)
		{
			yield return null;
		}
		transBoxes[1].position=v3BoxOrigin;
		TeachBoardSmall.Instance.fingerAnimation.SetActive(false);
		yield return new WaitForSeconds(0.5f);



		v3BoxOrigin=transBoxes[2].position;
		transBoxes[2].position+=new Vector3(0f, 0f, -100f);
		TeachBoardSmall.Instance.fingerAnimation.SetActive(true);
		TeachBoardSmall.Instance.fingerAnimation.transform.position=transBoxes[2].position-Vector3.forward*20f;
		isTutWaiting=true;
		while(isTutWaiting)
		{
			yield return null;
		}
		transBoxes[2].position=v3BoxOrigin;
		TeachBoardSmall.Instance.fingerAnimation.SetActive(false);
		yield return new WaitForSeconds(1f);

		#region strory LV3


		Transform transBlackBGS=TeachBoardSmall.Instance.transform.Find("BlackBG");
		tk2dSprite spriteBlackBGS=transBlackBGS.GetComponent<tk2dSprite>();
		// The small board's background is made fully transparent but stays active. Its button
		// handler then acts as a tap-anywhere-to-continue for the text panels.
		spriteBlackBGS.color=new Color(1f, 1f, 1f, 0f);
		
		Vector3 v3BBGS=transBlackBGS.position;
		transBlackBGS.gameObject.SetActive(true);
		
		transBlackBGS.localPosition=new Vector3(0f, 200f, -240f);
		// This handler is added on every run of this coroutine and is never removed.
		transBlackBGS.GetComponent<tk2dButton>().ButtonPressedEvent+=delegate(tk2dButton source) {
			isTutWaiting=false;
		};
		
		Transform transMainBoard=TeachBoardSmall.Instance.transform.Find("mainBoard");
		Vector3 v3MainBoard=transMainBoard.position;
		transMainBoard.gameObject.SetActive(true);
		
		transMainBoard.localPosition=new Vector3(0f, -280f, -250f);
		
		transMainBoard.Find("wordsBoard/words").GetComponent<TextMesh>().text=ConvertText(teachWord.KaiChuShuangBei_SudukoLV3Over);
		
		isTutWaiting=true;
		while(isTutWaiting)
		{
			yield return null;
		}
		
		transBlackBGS.gameObject.SetActive(false);
		transMainBoard.gameObject.SetActive(false);
		
		yield return new WaitForSeconds(0.5f);
		
		transBlackBGS.gameObject.SetActive(true);
		transMainBoard.gameObject.SetActive(true);
		
		transMainBoard.Find("wordsBoard/words").GetComponent<TextMesh>().text=ConvertText(teachWord.yaoShiBuZuSongZuanShiMaiYaoShiYinDao_lv3Over);
		
		// Adds gems equal to the tier-0 key price for the current big level. UpdateUI then
		// refreshes the gem counter.
		BagControls.setBagData(PropBaseDataClass.PropID.gemStone, BagControls.getBagData(PropBaseDataClass.PropID.gemStone)+SudokuItemBaseData.Instance.getkeyPrice(0,GameDate.bigLevelIndex));

		UpdateUI();

		GameObject objTempPart=Instantiate(objToonShine) as GameObject;
		objTempPart.transform.position=currTopUI.transform.Find("gemboard").position+new Vector3(100f, 0f, -1f);
		foreach (Transform t in objTempPart.transform)
		{
			if (t.particleSystem)
			{
				t.particleSystem.Play();
			}
		}
		// Destroys the shine effect after three seconds.
		StartCoroutine(WaitDo(3, ()=>{
			Destroy(objTempPart);}));

		isTutWaiting=true;
		while(isTutWaiting)
		{
			yield return null;
		}
		
		transBlackBGS.gameObject.SetActive(false);
		transMainBoard.gameObject.SetActive(false);

		#endregion


		yield return new WaitForSeconds(0.5f);

		#region jiuGongGe
		v3BoxOrigin=transBoxes[3].position;
		transBoxes[3].position+=new Vector3(0f, 0f, -100f);
		TeachBoardSmall.Instance.fingerAnimation.SetActive(true);
		TeachBoardSmall.Instance.fingerAnimation.transform.position=transBoxes[3].position-Vector3.forward*20f;
		isTutWaiting=true;
		while(isTutWaiting)
		{
			yield return null;
		}
		transBoxes[3].position=v3BoxOrigin;
		TeachBoardSmall.Instance.fingerAnimation.SetActive(false);
		
		yield return new WaitForSeconds(0.5f);
		
		transBlackBGS.gameObject.SetActive(true);
		transMainBoard.gameObject.SetActive(true);
		
		transMainBoard.Find("wordsBoard/words").GetComponent<TextMesh>().text=ConvertText(teachWord.jiuGongGeGuiZe_lv3Over);
		
		isTutWaiting=true;
		while(isTutWaiting)
		{
			yield return null;
		}
		
		transBlackBGS.gameObject.SetActive(false);
		transBlackBGS.position=v3BBGS;
		transMainBoard.gameObject.SetActive(false);
		transMainBoard.position=v3MainBoard;
		
		yield return new WaitForSeconds(1f);
#endregion

		Transform transCloseBtn=transform.Find("closeBtn");
		transCloseBtn.position+=new Vector3(0f, 0f, -100f);
		TeachBoardSmall.Instance.fingerAnimation.SetActive(true);
		TeachBoardSmall.Instance.fingerAnimation.transform.position=transCloseBtn.position+new Vector3(0f, 0f, -20f);
		isTutWaiting=true;
		while(isTutWaiting)
		{
			yield return null;
		}
		
		
		transBlackBG.localPosition=v3BlackBGLocal;
		transBlackBG.gameObject.SetActive(false);
		TeachBoardSmall.Instance.gameObject.SetActive(false);
		
		isInTutorials=false;
	}

	/// <summary>
	/// Breaks text into lines of 13 characters. Each insert point is shifted by the newlines
	/// already added. For example, 30 characters give len/13 = 2, so newlines go at 13 and then at
	/// 13·2+1 = 27.
	/// </summary>
	private string ConvertText(string str)
	{
		StringBuilder sb=new StringBuilder();
		
		sb.Length=0;
		sb.Append(str);
		int len=sb.Length; 
		for(int i=1; i<=len/13; i++)
		{
			sb.Insert(13*i+(i-1), "\n");
		}

		return sb.ToString();
	}

	private void UpdateUI()
	{
		transform.Find("TopUI_bycsf").GetComponent<TopUI>().UpdateGem();

		// Everything below depends on whether at least one key remains.
		bool hasKey=PlayerPrefs.GetInt("9box_key", 0)>0;

		objHasKey_JiaHao.SetActive(false);
		objPayKey.SetActive(false);

		numKey.gameObject.SetActive(hasKey);

		bgKeyPartObj_android.SetActive(!hasKey);
		infoObj_android.SetActive(!hasKey);
		iapPriceObj_android.SetActive(!hasKey);

		if (hasKey)
		{
			// The key board and its background use fixed layout positions in each state. With no
			// keys they move aside to make room for the purchase info.
			objBuyKeyBtn.transform.localPosition=new Vector3(-75.94629f,-26.37561f,2f);
			objKeyBg.transform.localPosition=new Vector3(-61.71365f,27.45038f,1f);
		}
		else
		{
			objBuyKeyBtn.transform.localPosition=new Vector3(15.94629f,-20.37561f,2f);
			objKeyBg.transform.localPosition=new Vector3(-191.71365f,27.45038f,1f);
		}

		if (hasKey)
		{
			numKey.SetNumsArrFromHighToLow(PlayerPrefs.GetInt("9box_key",0),false);
			ShowOrNotClientTelephoneObj(false);
		}
		else
		{
			ShowOrNotClientTelephoneObj(true);
		}

	}

	private void ShowIAPShop()
	{
		// The menu is created only on first use. Closing it destroys the object, so Unity's null
		// check makes the next call rebuild it.
		if(iapGemBagsBuyMenuObj==null)
		{
			iapGemBagsBuyMenuObj=Instantiate( Resources.Load("iapGemBuyMenuPfb")) as GameObject;
			iapGemBagsBuyMenuObj.transform.parent=null;
			
			// Placed 5 units in front of this screen on z so it draws on top.
			iapGemBagsBuyMenuObj.transform.position=new Vector3(0f, 0f, this.transform.position.z-5f);
			iapGemBagsBuyMenuObj.GetComponent<iapGemBuyMenuPfb>().InitSelf(Camera.main);
			
			iapGemBagsBuyMenuObj.GetComponent<iapGemBuyMenuPfb>().closeMenuPlaySoundEvent+=delegate {
				
				currTopUI.UpdateGem();
				Destroy(iapGemBagsBuyMenuObj);
			};
			iapGemBagsBuyMenuObj.GetComponent<iapGemBuyMenuPfb>().updateTotalGemEvent+=delegate {
				
				currTopUI.UpdateGem();
			};
			iapGemBagsBuyMenuObj.GetComponent<iapGemBuyMenuPfb>().playWindowSoundEvent+=delegate {
			};
			iapGemBagsBuyMenuObj.GetComponent<iapGemBuyMenuPfb>().playCancelSoundEvent+=delegate {
			};
			
		}
		iapGemBagsBuyMenuObj.SetActive(true);
	}

	/// <summary>
	/// Resets the counter that getRandomKeyPrices and the close-button rule read, then rebuilds the
	/// board's contents.
	/// </summary>
	private void ResetBoxes()
	{
		getKeyPriceNum = 0;
		GetRandomProps();

	}

	private void GetRandomProps()
	{
		// Makes the next ShowList redraw item icons for the new contents.
		hasListShow = false;

		boxOpen = new bool[9];
		listStates = new List<BoxContentState>();

		openTime = 0;
		contentIdByTime = new int[9];
		for (int i = 0; i < 0; i++)
		{
			contentIdByTime[i] = -1;
			boxOpen[i] = false;
		}



		// During a level-1 or level-2 tutorial, all nine slots hold the same fixed reward.
		// Otherwise each tier contributes its ITEM_QUANTITY count of random picks from that tier's
		// item list.
		if ((currLevel==1&&isInTutorials)||(currLevel==2&&isInTutorials))
		{
			//第一关完成之后，土豪金给予玩家的9宫格奖励。
			for (int i=0; i<9; i++)
			{
				listStates.Add(new BoxContentState(new DropItemUnit(100, 2)));

			}
		}
		else
		{

			for (int i = 0; i < SudokuItemBaseData.Instance.getLevelCount(); i++)
			{
				DropItemUnit[] list = SudokuItemBaseData.Instance.getItemDatas(i,GameDate.bigLevelIndex);

				// Tiers with quantity 0 add nothing, so tier 0 never appears on the board.
				if (ITEM_QUANTITY[i] != 0)
				{
					for (int j = 0; j < ITEM_QUANTITY[i]; j++)
					{
						listStates.Add(new BoxContentState(list[UnityEngine.Random.Range(0, list.Length)]));
					}
				}

			}
		}


		// Decides, for each opening turn i, which slot will be revealed. It rolls a tier from
		// getLevelDrop(i+1) and retries until that tier still has a free slot.
		for (int i = 0; i < 9; i++)
		{
			int probIndex = 0;
			bool isProbOk = false;
			int startI = 0;
			int endI = 0;
			do
			{
				// The roll is 0–99, and the per-tier drop weights are summed until the roll falls
				// under the running total. If it never does, probIndex ends as the last tier.
				int prob = UnityEngine.Random.Range(0, 100);
				int probBorder = 0;
				for (int k = 0; k < SudokuItemBaseData.Instance.getLevelCount(); k++)
				{

					probBorder += SudokuBaseData.Instance.getLevelDrop(i + 1)[k];
					probIndex = k;

					if (prob < probBorder)
					{
						break;
					}
				}

				isProbOk = false;
				// Converts the tier into its slot range. For tier 2, startI = 0+2 = 2 and endI =
				// 0+2+3 = 5, giving slots 2–4. Tier 0 yields the empty range 0–0 and forces a
				// reroll, and the last tier always ends at slot 9.
				startI = probIndex == 0 ? 0 : GetArraySumFromStart(ITEM_QUANTITY, probIndex - 1);
				endI = probIndex == ITEM_QUANTITY.Length - 1 ? sudokuCount : GetArraySumFromStart(ITEM_QUANTITY, probIndex);
				for (int k = startI; k < endI; k++)
				{
					if (listStates[k].state == 0)
					{
						isProbOk = true;
						break;
					}
				}

			} while (!isProbOk);
			// Picks uniformly among the free slots in the chosen tier. Marking the slot with state
			// 1 stops later turns from picking it again.
			List<int> tempList = new List<int>();
			for (int j = startI; j < endI; j++)
			{
				if (listStates[j].state == 0)
				{
					tempList.Add(j);
				}
			}
			int index = GetRandomFromArray(tempList);
			contentIdByTime[i] = index;
			listStates[index].state = 1;
		}

	}

	private void SwapContent(int id1, int id2)
	{
		int temp = contentIdByTime[id1];
		contentIdByTime[id1] = contentIdByTime[id2];
		contentIdByTime[id2] = temp;
	}

	//-------------------------------数组相关

	private int GetRandomFromArray(int[] arr)
	{
		// An empty or null input gives 0 rather than an error.
		if (arr == null || arr.Length == 0)
		{
			return 0;
		}
		else
		{
			return arr[UnityEngine.Random.Range(0, arr.Length)];
		}
	}

	private int GetRandomFromArray(List<int> arr)
	{
		if (arr == null || arr.Count == 0)
		{
			return 0;
		}
		else
		{
			return arr[UnityEngine.Random.Range(0, arr.Count)];
		}
	}

	private int GetArraySum(int[] arr, int startI, int endI)
	{
		// Both ends are inclusive. Any index outside the array makes the whole result 0.
		if (arr == null || arr.Length == 0 || startI < 0 || startI > arr.Length - 1 || endI < 0 || endI > arr.Length - 1)
		{
			return 0;
		}

		int sum = 0;
		for (int i = startI; i <= endI; i++)
		{
			sum += arr[i];
		}
		return sum;
	}

	private int GetArraySumFromStart(int[] arr, int endI)
	{
		// Sums from index 0 through endI. For example, ITEM_QUANTITY with endI 2 gives 0+2+3 = 5.
		return GetArraySum(arr, 0, endI);
	}

	//-------------------------------切换显示状态

	private void SetBoxItemDisplay(int boxId, DropItemUnit c)
	{
		// Rewards with SPECIAL_ID show the box's "special" object instead of an icon and count.
		if (c.id != SPECIAL_ID)
		{
			PropClass itemData=PropBaseDataClass.Instance.getPropData(c.id);
			transBoxes[boxId].Find("content").gameObject.SetActive(true);
			transBoxes[boxId].Find("special").gameObject.SetActive(false);

			tk2dSprite spr = transBoxes[boxId].Find("content/ico").GetComponent<tk2dSprite>();
			spr.SetSprite(itemData.PropBaseData_iconName);
			// Gold and gem icons are drawn at 1.4 scale and all other items at 1.0.
			spr.scale=(itemData.PropBaseData_type==(int)PropBaseDataClass.PropType.gold||itemData.PropBaseData_type==(int)PropBaseDataClass.PropType.gem)?new Vector3(1.4f,1.4f,1.4f): new Vector3(1.0f,1.0f,1.0f);

			tk2dSprite[] nums = new tk2dSprite[3];
			for (int i = 0; i < 1; i++)
			{
				nums[i] = transBoxes[boxId].Find("content/num" + i).GetComponent<tk2dSprite>();
			}
			nums[0].gameObject.SetActive(true);
			string spriteName = nums[0].GetCurrentSpriteDef().name;

			numsDsp numsDspTemp=transBoxes[boxId].Find("content/num").GetComponent<numsDsp>();
			// Shows the item count as stored. nextMulti is applied only when the bag is credited.
			numsDspTemp.SetNumsArrFromHighToLow(c.num,false);
		}
		else
		{
			transBoxes[boxId].Find("content").gameObject.SetActive(false);
			transBoxes[boxId].Find("special").gameObject.SetActive(true);
		}
	}

	private void BoxClicked(int id)
	{
		// With keys, a click opens the box. Without keys, a click on an unopened box only brings
		// up the buy-key prompt.
		if (PlayerPrefs.GetInt("9box_key",0)>0)
		{
			// Ignored while the board is refilling or the get window is up, and for boxes that are
			// already open.
			if (isShowing || boxOpen[id])
			{
				return;
			}
			else
			{
				// Counts openings since the last reset. It wraps to 0 once it passes 9, and from
				// the third opening the close button becomes visible.
				getKeyPriceNum++;
				if (getKeyPriceNum>9)
				{
					getKeyPriceNum=0;
				}

				if (getKeyPriceNum>=3)
				{
					transform.Find("closeBtn").gameObject.SetActive(true);
				}



				boxOpen[id] = true;
				
				// Takes the reward planned for this opening turn, marks it revealed with state 2,
				// and moves to the next turn.
				DropItemUnit data = listStates[contentIdByTime[openTime]].content;
				listStates[contentIdByTime[openTime]].state = 2;
				openTime++;
				
				SetBoxItemDisplay(id, data);



				// Ordinary items go to the bag, scaled by nextMulti. The three gold-key kinds add
				// current power at 3, 5 or 10 per unit, so 2 of goldKey_2 gives 10. moreKey raises
				// total power by its count.
				if (data.id !=(int) PropBaseDataClass.PropID.goldKey_1
				    && data.id !=(int) PropBaseDataClass.PropID.goldKey_2
				    && data.id !=(int) PropBaseDataClass.PropID.goldKey_3
				    && data.id !=(int) PropBaseDataClass.PropID.moreKey)
				{
					BagControls.setBagData((PropBaseDataClass.PropID)data.id, BagControls.getBagData((PropBaseDataClass.PropID)data.id) + data.num * nextMulti);
				}
				else if (data.id == (int)PropBaseDataClass.PropID.goldKey_1)
				{
					GameDate.AddCurrPower(data.num* power_1);
				}
				else if (data.id == (int)PropBaseDataClass.PropID.goldKey_2)
				{
					GameDate.AddCurrPower(data.num* power_2);
				}
				else if (data.id == (int)PropBaseDataClass.PropID.goldKey_3)
				{
					GameDate.AddCurrPower(data.num * power_3);
				}
				else if (data.id == (int)PropBaseDataClass.PropID.moreKey)
				{
					GameDate.AddTotalPower(data.num);
				}




				// Spends one key. The count is kept within 0–999.
				PlayerPrefs.SetInt("9box_key", Mathf.Clamp(PlayerPrefs.GetInt("9box_key", 0) - 1, 0, 999));

				UpdateUI();

				#region TUTORIALS
				// Releases a tutorial step that is waiting for a box tap.
				if(isInTutorials)
				{
					isTutWaiting=false;
				}
				#endregion

				StartCoroutine(BoxClickedProcess(id));



				bool isAllOpen = true;
				for (int i = 0; i < 9; i++)
				{
					if (!boxOpen[i])
					{
						isAllOpen = false;
						break;
					}
				}
				
				// When all nine boxes are open, the board is closed and refilled.
				if (isAllOpen)
				{
					StartCoroutine(RefreshAllBox());
				}
			}
		}
		else
		{
			if (boxOpen[id])
			{

				return;
			}
			else
			{
				objBuykeyWindow.SetActive(true);
				objBuyKeyWindowText.GetComponent<TextMesh>().text=ConvertText(mulLanguageTextData.buyKeyWindonText_nineBox);
			}
		}

	}

	/// <summary>
	/// Reference-counted lock for box animations. Each coroutine turns it on at its start and off
	/// at its end, so overlapping animations keep isBoxAnimating true until the last one finishes.
	/// </summary>
	private void SwitchBoxAnim(bool isOn)
	{
		if (isOn)
		{
			isBoxAnimating = true;
			animLockCount++;
		}
		else
		{
			animLockCount--;
			if (animLockCount <= 0)
			{
				isBoxAnimating = false;
			}
		}
	}

	private IEnumerator BoxClickedProcess(int id)
	{
		SwitchBoxAnim(true);
		// Playback is muted rather than skipped when sound is off.
		if (GameDate.IsSound())
		{
			this.audio.volume=1f;
		}
		else
		{
			this.audio.volume=0f;
		}
		this.audio.PlayOneShot(soundOpenBox);
		transBoxes[id].Find("Sudoku_box1").GetComponent<SkeletonAnimation>().state.AddAnimation(0, "Open_n01", false, 0);
		GameObject objBox2 = transBoxes[id].Find("Sudoku_box2").gameObject;
		objBox2.SetActive(true);
		objBox2.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "Lightshine_n01", true, 0);
		// The lock is held for 1.5 seconds while the opening animation plays.
		yield return new WaitForSeconds(1.5f);
		SwitchBoxAnim(false);
	}

	private IEnumerator RefreshAllBox()
	{
		// Blocks clicks, closing and the list until the refill finishes.
		isShowing = true;

		// Waits for any opening animations still running.
		while (isBoxAnimating)
		{
			yield return null;
		}




		if (GameDate.IsSound())
		{
			this.audio.volume=1f;
		}
		else
		{
			this.audio.volume=0f;
		}
		this.audio.PlayOneShot(soundCloseBox);
		for (int i = 0; i < 9; i++)
		{
			StartCoroutine(RefreshBox(i));
		}
		
		// One frame lets every RefreshBox coroutine take the lock before the wait below checks
		// isBoxAnimating.
		yield return null;

		while (isBoxAnimating)
		{
			yield return null;
		}

		// The contents are rebuilt only after all nine boxes have finished closing, which takes
		// about 2.1 seconds.
		ResetBoxes();

		isShowing = false;
	}

	private IEnumerator RefreshBox(int id)
	{
		SwitchBoxAnim(true);
		SkeletonAnimation boxCoverAnim = transBoxes[id].Find("Sudoku_box1").GetComponent<SkeletonAnimation>();
		boxCoverAnim.state.AddAnimation(0, "Close_n01", false, 0);
		// Hides the glow and the reward display partway through the close animation, before the
		// refresh animation starts.
		yield return new WaitForSeconds(0.35f);
		transBoxes[id].Find("Sudoku_box2").gameObject.SetActive(false);
		transBoxes[id].Find("content").gameObject.SetActive(false);
		transBoxes[id].Find("special").gameObject.SetActive(false);
		
		yield return new WaitForSeconds(0.55f);
		
		boxCoverAnim.state.AddAnimation(0, "Refresh_n01", false, 0);
		yield return new WaitForSeconds(1.2f);
		SwitchBoxAnim(false);
	}

	private IEnumerator ShowWindow(bool isKey, DropItemUnit cont)
	{

		if (GameDate.IsSound())
		{
			this.audio.volume=1f;
		}
		else
		{
			this.audio.volume=0f;
		}
		this.audio.PlayOneShot(soundGet);
		// Shows the get window and then waits until WindowCloseBtnClicked clears isShowingWindow.
		// Start depends on this wait before it fills the boxes.
		objWindow = transform.Find("getWindow").gameObject;
		objWindow.SetActive(true);

		// isKey chooses between the key-reward set and the single-item set. The displayed amount
		// is set to 3.
		objWindow.transform.Find("propSets/set0").gameObject.SetActive(isKey);
		numsDsp num = objWindow.transform.Find("propSets/set0/infoIco4_spBag1/xSign_infoIco4_spBag1/info4Nums_spBag1").GetComponent<numsDsp>();
		num.SetNumsArrFromHighToLow(3, false);

		objWindow.transform.Find("propSets/set_normal").gameObject.SetActive(!isKey);
		if (!isKey)
		{
			PropClass prop=PropBaseDataClass.Instance.getPropData(cont.id);
			tk2dSprite propIcon = objWindow.transform.Find("propSets/set_normal/ico").GetComponent<tk2dSprite>();
			numsDsp numProp = objWindow.transform.Find("propSets/set_normal/num").GetComponent<numsDsp>();
			propIcon.SetSprite(prop.PropBaseData_iconName);
			numProp.SetNumsArrFromHighToLow(3, false);
		}

		isShowingWindow = true;
		while (isShowingWindow)
		{
			yield return null;
		}
		isShowingWindow = false;
	}

	private IEnumerator ButtonNormalScale()
	{
		// Stops earlier tweens and resets the scale, then waits one frame before starting a 1.05
		// ping-pong pulse on the pay button.
		iTween.Stop(objPayBtn);
		objPayBtn.transform.localScale = new Vector3(1f, 1f, 1f);
		yield return null;
		iTween.ScaleTo(objPayBtn, iTween.Hash("scale", new Vector3(1.05f, 1.05f, 1.05f), "time", 0.5f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
	}

	private IEnumerator ButtonWarnScale()
	{
		// Pauses the pay button's pulse while the PayForKey group pops to 1.5 scale and back over
		// 0.6 seconds.
		iTween.Pause(objPayBtn);
		iTween.ScaleTo(objPayKey, iTween.Hash("scale", new Vector3(1.5f, 1.5f, 1.5f), "time", 0.3f, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.easeOutQuad));
		yield return new WaitForSeconds(0.3f);
		iTween.ScaleTo(objPayKey, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.3f, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.easeInQuad));
		iTween.Resume(objPayBtn);
	}

	private void ShowList()
	{
		objWindow = transform.Find("listWindow").gameObject;
		objWindow.SetActive(true);

		int listI = 0;
		// Starts the list at the first slot after tier 0 and wraps around to the tier-0 slots.
		// With ITEM_QUANTITY[0] at 0, the order matches listStates.
		for (int i = ITEM_QUANTITY[0]; i < 9; i++)
		{
			ShowListItem(listI, i);
			listI++;
		}
		for (int i = 0; i < ITEM_QUANTITY[0]; i++)
		{
			ShowListItem(listI, i);
			listI++;
		}
		hasListShow = true;
	}

	private void ShowListItem(int listI, int dataI)
	{
		Transform transItem = transform.Find("listWindow/items/item" + listI);

		// Icons and counts are drawn only on the first show after a refill. Check marks are
		// updated on every show.
		if (!hasListShow)
		{
			transItem.Find("content").gameObject.SetActive(listStates[dataI].content.id != SPECIAL_ID);
			transItem.Find("special").gameObject.SetActive(listStates[dataI].content.id == SPECIAL_ID);

			if (listStates[dataI].content.id != SPECIAL_ID)
			{
				PropClass itemData=PropBaseDataClass.Instance.getPropData(listStates[dataI].content.id);

				tk2dSprite spr = transItem.Find("content/icon").GetComponent<tk2dSprite>();
				spr.SetSprite(itemData.PropBaseData_iconName);
				// In the list, gold and gem icons use 0.75 scale and all other items 0.55.
				spr.scale=(itemData.PropBaseData_type==(int)PropBaseDataClass.PropType.gold||itemData.PropBaseData_type==(int)PropBaseDataClass.PropType.gem)?new Vector3(0.75f,0.75f,0.75f): new Vector3(0.55f,0.55f,0.55f);

				transItem.Find("content/num").GetComponent<numsDsp>().SetNumsArrFromHighToLow(listStates[dataI].content.num, false);
			}
		}

		transItem.Find("checked").gameObject.SetActive(listStates[dataI].state == 2);
	}

	//-----------------------------------------延时调用

	private IEnumerator WaitDo(float duration, Action action)
	{
		// Runs the action after a delay. If this object is destroyed first, the coroutine stops
		// and the action never runs.
		yield return new WaitForSeconds(duration);
		action();
	}

	//-------------------------------------按钮事件

	private void CloseBtnClicked()
	{
		// Ignored while the board is busy.
		if (isShowing)
			return;

		#region TUTORIALS
		if(isInTutorials)
		{
			isTutWaiting=false;
		}
		#endregion

		// The caller's callback runs at once and only once. The screen itself is destroyed one
		// second later.
		if (completeCallback != null)
		{
			completeCallback();
			completeCallback = null;
		}

		StartCoroutine(WaitDo(1f, delegate {

			// Removes the purchase handlers added in InitIapControlPart so the destroyed screen is
			// not called back.
			if (GameObject.Find("iapControl")!=null)
			{
				iapControlObj=GameObject.Find("iapControl");
				iapControlObj.GetComponent<iapControl>().iapSuccessEvent-=BuyIapSuccess;
				iapControlObj.GetComponent<iapControl>().iapFailEvent-=BuyIapFail;
			}

			
			Close();
		}));
	}

	private void ConfirmCloseBtnClicked()
	{
		objBuykeyWindow.SetActive(false);
	}

	/// <summary>
	/// One handler per box, each passing its box index 0–8 to BoxClicked.
	/// </summary>
	private void BocClicked00()
	{
		BoxClicked(0);
	}

	private void BocClicked01()
	{
		BoxClicked(1);
	}

	private void BocClicked02()
	{
		BoxClicked(2);
	}

	private void BocClicked03()
	{
		BoxClicked(3);
	}

	private void BocClicked04()
	{
		BoxClicked(4);
	}

	private void BocClicked05()
	{
		BoxClicked(5);
	}

	private void BocClicked06()
	{
		BoxClicked(6);
	}

	private void BocClicked07()
	{
		BoxClicked(7);
	}

	private void BocClicked08()
	{
		BoxClicked(8);
	}

	private void WindowCloseBtnClicked()
	{
		// Hides the window after 0.15 seconds and releases the wait in ShowWindow.
		StartCoroutine(WaitDo(0.15f, delegate {

			if (objWindow != null)
			{
				objWindow.SetActive(false);
				objWindow = null;
			}
			isShowingWindow = false;
		}));
	}

	private void BuyKeyBtnClicked()
	{

	}



	private void ListBtnClicked()
	{
		// Ignored while the board is busy.
		if (isShowing)
			return;

		ShowList();
	}


	public int getRandomKeyPrices()
	{

		// Picks a price tier from the drop table for the current opening count and returns that
		// tier's key price for the current big level.
		int keyPrices =999;

		int prob=UnityEngine.Random.Range(0, 100);
		int probBorder=0;
		level=0;
		int[] LevelDictDB=new int[] {0,0,0,0};
		// Outside openings 1–9, the table stays all zero and the tier stays 0.
		if (getKeyPriceNum>0 && getKeyPriceNum<10)
		{
			LevelDictDB=SudokuBaseData.Instance.getLevelDrop(getKeyPriceNum);
		}
		
		
		
		// Maps the 0–99 roll onto the cumulative table. With weights 10, 20, 30 and 40, a roll of
		// 25 falls in (10, 30] and gives tier 1. A roll of 0, or any roll above the total, keeps
		// tier 0.
		if (prob > 0 && prob <= LevelDictDB[0] )
		{
			level=0;
		}
		else if (prob > LevelDictDB[0] && prob <= LevelDictDB[0]+LevelDictDB[1])
		{
			level=1;
		}
		else if (prob <= LevelDictDB[1]+LevelDictDB[0]+LevelDictDB[2] && prob > LevelDictDB[0]+LevelDictDB[1])
		{
			level=2;
		}
		else if (prob > LevelDictDB[0]+LevelDictDB[1]+LevelDictDB[2] && prob <= LevelDictDB[0]+LevelDictDB[1]+LevelDictDB[2]+LevelDictDB[3])
		{
			level=3;
		}
		keyPrices=SudokuItemBaseData.Instance.getkeyPrice(level,GameDate.bigLevelIndex);
		return keyPrices;
	}

	private void buyThreeKey()
	{

		// A purchase is started only when no keys remain. The product number is stored so the
		// result handlers can recognise it.
		if (PlayerPrefs.GetInt("9box_key", 0)<=0)
		{
			theIapProductNo=iapControl.IapProductNo.ThreeKeys_inNineBox;
			iapControlObj.GetComponent<iapControl>().BuyIap(theIapProductNo);
			
		}
		
	}

	private void BuyIapSuccess()
	{
		// Acts only when this screen is active, the completed purchase is the one this screen
		// asked for, and iapControl is still waiting to give the reward.
		if (this.gameObject.activeSelf==false||iapControl.theIapProductNoInIapControl!=theIapProductNo||!iapControl.isWaittingAddIapReward)
		{
			return;
		}
		
		// A successful purchase sets the key count to three rather than adding three.
		PlayerPrefs.SetInt("9box_key",3);
		UpdateUI();

	}
	
	private void BuyIapFail()
	{
		// Ignores failures unless this screen is active and the failed purchase is the one it
		// requested.
		if (this.gameObject.activeSelf==false||iapControl.theIapProductNoInIapControl!=theIapProductNo)
		{
			return;
		}
		
	}
}
