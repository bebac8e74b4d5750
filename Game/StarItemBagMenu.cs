/*
 * Runs a star-bag offer window: the player pays gems once, then claims three of each of five props
 * whenever their total star count reaches a rising target. Progress is kept in PlayerPrefs under
 * "staritembag_purchased", "staritembag_nextid" and "staritembag_opentime", which the static
 * checks read so the main menu can decide whether to show the button or a tip.
 * StartStarItemBagMenu stores a callback and instantiates the prefab, and Start fills the UI.
 * Close runs the callback, refreshes the main-menu button and destroys the window.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;

public class StarItemBagMenu : MonoBehaviour
{
	//////////////////////////////////////////////
	//static area.
	//////////////////////////////////////////////
	private const int BAG_PRICE = 960;
	/// <summary>
	/// Props granted by each reward claim; GetRewardBtnClick adds 3 to every entry.
	/// </summary>
	static readonly PropBaseDataClass.PropID[] PROP_TYPES = {
		PropBaseDataClass.PropID.bomb, PropBaseDataClass.PropID.torch,
		PropBaseDataClass.PropID.radar, PropBaseDataClass.PropID.changePosition,
		PropBaseDataClass.PropID.stepNum
	};
	/// <summary>
	/// Shared by the static Close, so only one callback and window are tracked; a second
	/// StartStarItemBagMenu call replaces both.
	/// </summary>
	static System.Action completeCallback;
	static GameObject objInstance;
    
	/// <summary>
	/// Once purchased the button always shows; before that it shows only within one hour of the
	/// time Start first recorded, and not at all if none was recorded.
	/// </summary>
	public static bool CanShowBtn()
	{
		if (PlayerPrefs.GetInt("staritembag_purchased", 0) != 0) {
			return true;
		}
		if (!PlayerPrefs.HasKey("staritembag_opentime")) {
			return false;
		}
		
		DateTime openTime = LoadOpenTime();
		double hourAfterOpen = (DateTime.Now - openTime).TotalHours;
		return hourAfterOpen < 1;
	}
	public static bool CanShowTip()
	{
		int num = GetTargetStarNum(PlayerPrefs.GetInt("staritembag_nextid", 0));
		return GameDate.GetAllStarCount() >= num;
	}
	/// <summary>
	/// Parses the six comma-separated local-time fields written in Start; the key must exist, as
	/// CanShowBtn checks first.
	/// </summary>
	public static DateTime LoadOpenTime()
	{
        string[] split = PlayerPrefs.GetString("staritembag_opentime").Split(',');
		DateTime time = new DateTime(int.Parse(split[0]), int.Parse(split[1]), int.Parse(split[2]),
		                             int.Parse(split[3]), int.Parse(split[4]), int.Parse(split[5]));
		return time;
	}
	public static void StartStarItemBagMenu(System.Action callback = null)
	{
		completeCallback = callback;
		objInstance = (GameObject)GameObject.Instantiate(Resources.Load("UIPrefabs/buyStarBagMenuPfb"));
	}
	
	/// <summary>
	/// The callback is cleared after it runs, so it fires at most once per StartStarItemBagMenu
	/// call.
	/// </summary>
	static void Close()
	{
		if (completeCallback != null) {
			completeCallback.Invoke();
			completeCallback = null;
		}
		
		if(mainMenu.Instance)
		{
			mainMenu.Instance.limitTimePropLiBaoBtn.GetComponent<StarItemBagBtn>().UpdateOpenState();
		}
		GameObject.Destroy(objInstance);
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}
	//////////////////////////////////////////////
	//dynamic area.
	//////////////////////////////////////////////
	numsDsp numCurrStar;
	numsDsp numTargetStar;
	GameObject objWindow;
	public AudioClip soundGetWindow;
	
	void Start () 
	{
        //get Compnent.
		numCurrStar = transform.Find("getStarBagPrize/numCurrent").GetComponent<numsDsp>();
		numTargetStar = transform.Find("getStarBagPrize/numTarget").GetComponent<numsDsp>();
		
        //init ui state.
		UpdateUI();

        //first time to show,check if need to tutorial.
		if (!PlayerPrefs.HasKey("staritembag_opentime")) {
			DateTime now = DateTime.Now;
            // Written only on the first showing, which starts the one-hour window checked by
            // CanShowBtn.
            string destr = now.Year + "," + now.Month + "," + now.Day + "," + now.Hour + "," + now.Minute + "," + now.Second;
            PlayerPrefs.SetString("staritembag_opentime", destr);
			
			StartCoroutine(TutorialFirstTime());
		}
	}
	IEnumerator TutorialFirstTime()
	{
		GameObject objTutor = (GameObject)Instantiate(Resources.Load("tutorialPfb"));
		objTutor.transform.parent = transform;
		objTutor.transform.localPosition = new Vector3(0, 100, -50);//让原本位置上的按钮不能点击.
		tk2dButton btnBlackBG = objTutor.transform.Find("greyBg_tutorial").GetComponent<tk2dButton>();
		GameObject objTeachBoard = objTutor.transform.Find("TeachBoardSmall").gameObject;
        TextMesh textTeachBoard = objTutor.transform.Find("TeachBoardSmall/wordsBoard/words_boardSmall").GetComponent<TextMesh>();
		objTeachBoard.transform.Find("buttonBoard").gameObject.SetActive(false);
		objTutor.transform.Find("finger").gameObject.SetActive(false);
		
		objTeachBoard.SetActive(true);
		textTeachBoard.text = ConvertText(teachWord.xianShiXingXingLiBaoGouMaiTiShi_112);
		
		// Tapping the grey background removes the overlay; the coroutine itself ends after one
		// frame.
		btnBlackBG.ButtonPressedEvent += delegate(tk2dButton source){
			Destroy(objTutor);
		};
		yield return null;
	}
	/// <summary>
	/// Inserts a newline after every 13 characters, and the (i - 1) offset skips the newlines
	/// already inserted: for 30 characters, 30 / 13 = 2, so newlines go at 13 and 27. A length that
	/// is an exact multiple of 13 ends with a newline.
	/// </summary>
	string ConvertText(string str)
	{		
		StringBuilder sBuilder = new StringBuilder ();
		sBuilder.Length = 0;
		sBuilder.Append (str);
		const int maxWordForEachLine = 13;
		int oldLen = sBuilder.Length;
		for (int i = 1; i <= oldLen / maxWordForEachLine; i++) {
			sBuilder.Insert (maxWordForEachLine * i + (i - 1), "\n");
		}
		return sBuilder.ToString ();
	}
	/// <summary>
	/// Before purchase only the buy panel shows; after it, the claim button gets the "bt_ty04"
	/// sprite and is enabled only when the star total reaches the current target.
	/// </summary>
	void UpdateUI()
	{
		bool purchased = PlayerPrefs.GetInt("staritembag_purchased", 0) != 0;
		transform.Find("buyStarBag").gameObject.SetActive(!purchased);
		transform.Find("getStarBagPrize").gameObject.SetActive(purchased);
		
		if (purchased) {
			int allStar = GameDate.GetAllStarCount();
			int nextId = PlayerPrefs.GetInt("staritembag_nextid", 0);
			numCurrStar.SetNumsArr(allStar);
			numTargetStar.SetNumsArr(GetTargetStarNum(nextId));
			bool enough = allStar >= GetTargetStarNum(nextId);
			transform.Find("getStarBagPrize/sureTogetSBBtn").GetComponent<tk2dSlicedSprite>().SetSprite(enough ? "bt_ty04" : "bt_ty03");
			transform.Find("getStarBagPrize/sureTogetSBBtn").GetComponent<tk2dButton>().enabled = enough;
		}
	}	
	void UpdateMainMenu()
	{
		if (mainMenu.Instance) {
			mainMenu.Instance.UpdateAllShowGemObjs();
			mainMenu.Instance.UpdateTotalNutrientInBigLvScene();
		}
	}
	/// <summary>
	/// Target for the nth claim: 50, 65, then 125 plus 60 per further claim, so id 3 gives 185.
	/// </summary>
	static int GetTargetStarNum(int id)
	{
		if (id == 0) {
			return 50;
		} else if (id == 1) {
			return 65;
		} else {
			return 125 + (id - 2) * 60;
		}
	}
	
	IEnumerator WaitDo(float duration, System.Action action)
	{
		yield return new WaitForSeconds(duration);
		action.Invoke();
	}
	
	/// <summary>
	/// With too few gems, opens the IAP shop page and destroys this window directly, without going
	/// through Close, so the stored callback does not run.
	/// </summary>
	void BuyStarBagBtnClick()
	{
		if (BagControls.getBagData(PropBaseDataClass.PropID.gemStone) >= BAG_PRICE) {
			BagControls.setBagData(PropBaseDataClass.PropID.gemStone, BagControls.getBagData(PropBaseDataClass.PropID.gemStone) - BAG_PRICE);
			PlayerPrefs.SetInt("staritembag_purchased", 1);
			UpdateUI();
		} else {
			mainMenu.Instance.SetBigLvSceneStateShowShopAddIapPage();
			GameObject.Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Advancing nextid raises the target for the next claim, and UpdateUI then redraws against it.
	/// </summary>
	void GetRewardBtnClick()
	{
		int id = PlayerPrefs.GetInt("staritembag_nextid", 0);
        if (GameDate.GetAllStarCount() >= GetTargetStarNum(id)) {
			foreach (var one in PROP_TYPES) {
				BagControls.setBagData(one, BagControls.getBagData(one) + 3);
			}
			PlayerPrefs.SetInt("staritembag_nextid", id + 1);
			objWindow = transform.Find("getWindow").gameObject;
			objWindow.SetActive(true);
			UpdateUI();
			UpdateMainMenu();
		}
	}
	void CloseBtnClicked()
	{
		StartCoroutine(WaitDo(0.15f, delegate{
			Close();
		}));
	}
	/// <summary>
	/// Hides the popup opened by GetRewardBtnClick after a 0.15-second delay; the null check makes
	/// a repeated tap do nothing.
	/// </summary>
	void CloseWindowBtnClicked()
	{
		StartCoroutine(WaitDo(0.15f, delegate{
			if(objWindow != null) {
				objWindow.SetActive (false);
				objWindow = null;
			}
		}));
	}
}
