/*
 * A prize wheel popup with eight slots, spin credits kept in PlayerPrefs, and a five-minute
 * cooldown that is saved when the popup closes or the app quits or changes focus. StartTurntable
 * fills the static contents table and instantiates the prefab. Start then finds the child objects
 * and resumes any saved cooldown. A spin picks and grants the prize first, then animates the disc
 * to that slot's angle and shows the reward window; closing that window starts the countdown in
 * RefreshUI. Index i ties together a TURNTABLE_DATA row, a turntableName entry, a contents element
 * and angles[i].
 */
using UnityEngine;
using System.Collections;
using System;
using Random = UnityEngine.Random;

public class Turntable : MonoBehaviour
{
    /// <summary>
    /// When current power is at or below this value, a spin always lands on the slot whose id is
    /// 1002.
    /// </summary>
    private const int minPower = 4;
    /// <summary>
    /// Static so that the static Close can reach the callback and the instance it destroys.
    /// </summary>
    private static Action completeCallback;
    private static GameObject objInstance;
    private GameObject CoverLayer;

    /// <summary>
    /// Countdown in seconds: RefreshUI subtracts one per second and shows fixedTime/60 and
    /// fixedTime%60, so 300 is five minutes.
    /// </summary>
    private int fixedTime = 300;

    /// <summary>
    /// Slot i sits at 45*i degrees; RotateProcess stops the disc near angles[targetIndex].
    /// </summary>
    private readonly float[] angles = new[] { 0f, 45f, 90f, 135f, 180f, 225f, 270f, 315f };
    private bool isRotating;

    private bool isShowingWindow;
    private Transform transDisc;
    private GameObject btnFreePlay, btnPayPlay;
    private GameObject numObj1, numObj2, objGetWindow;
    public AudioClip soundRotate, soundGet;
    /// <summary>
    /// Static copy of the remaining seconds, so that static Close can save it.
    /// </summary>
    private static int fixedTime_1 = 0;

    /// <summary>
    /// Columns are item id, amount granted and drop weight. The weights sum to 100
    /// (3+30+7+30+10+7+10+3), matching the 0..99 roll in RotateProcess.
    /// </summary>
    private static readonly int[,] TURNTABLE_DATA =
    {
        {0, 15, 3},//金币
        {1002, 5, 30},//能量
        {402, 1, 7},//淘金
        {100, 50, 30},//营养液
        {405, 1, 10},//火箭
        {403, 1, 7},//磁铁
        {404, 1, 10},//时间膨胀
        {1100, 1, 3},//联合任务
    };

    private static readonly string[] turntableName =
    {
        "icon_gem01",//金币
        "icon_tl01",//能量
        "UI_Prop_402",//淘金
        "UI_Nutrient_0",//营养液
        "UI_Prop_405",//火箭
        "UI_Prop_403",//磁铁
        "UI_Prop_404",//时间膨胀
        "icon_xinup",//联合任务
    };

    private SpineAnimation bg;
    private SpineAnimation btn;

    private static TurntableContent[] contents = new TurntableContent[8];

    /// <summary>
    /// InitData rebuilds contents before the prefab is created. The callback is stored until Close
    /// runs it.
    /// </summary>
    public static void StartTurntable(Action callback = null)
    {
        completeCallback = callback;
        InitData();
        objInstance = (GameObject)Instantiate(Resources.Load("UIPrefabs/Turntable"));
        objInstance.name = "turntable";
    }

    /// <summary>
    /// Adds price to a running total stored under turntable_iap_count, starting from 0 when the key
    /// is missing.
    /// </summary>
    public static void AddIAPCount(float price)
    {
        PlayerPrefs.SetFloat("turntable_iap_count", PlayerPrefs.GetFloat("turntable_iap_count", 0f) + price);
    }

    private static void InitData()
    {
        for (int i = 0; i < contents.Length; i++)
        {
            contents[i] = new TurntableContent(TURNTABLE_DATA[i, 0], TURNTABLE_DATA[i, 1], TURNTABLE_DATA[i, 2],
                turntableName[i]);
        }
    }

    private static GameObject coverLayer_1;

    /// <summary>
    /// An active cover layer means a cooldown is running, so the current time and the remaining
    /// seconds are saved. Otherwise the marker "null" and -1 tell Start there is nothing to resume.
    /// The callback is cleared after use, so it fires at most once per StartTurntable.
    /// </summary>
    private static void Close()
    {
        if (coverLayer_1.gameObject.activeInHierarchy)
        {
            PlayerPrefs.SetString("closeTurnTableTime", DateTime.Now.ToString());
            PlayerPrefs.SetInt("closeTurnTableFixedNum", fixedTime_1);
        }
        else
        {
            PlayerPrefs.SetString("closeTurnTableTime", "null");
            PlayerPrefs.SetInt("closeTurnTableFixedNum", -1);
        }
        if (completeCallback != null)
        {
            completeCallback();
            completeCallback = null;
        }
        Destroy(objInstance);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

	/// <summary>
	/// Saves the same keys as Close, so a running cooldown survives quitting the app.
	/// </summary>
	private void OnApplicationQuit(){
		if (coverLayer_1.gameObject.activeInHierarchy) {
			PlayerPrefs.SetString("closeTurnTableTime", DateTime.Now.ToString());
			PlayerPrefs.SetInt("closeTurnTableFixedNum", fixedTime_1);
		}else{
			PlayerPrefs.SetString("closeTurnTableTime", "null");
			PlayerPrefs.SetInt("closeTurnTableFixedNum", -1);
		}
	}

    private struct TurntableContent
    {
        public int id;
        public int num;
        public int drop;
        public string name;

        public TurntableContent(int id, int num, int drop, string iconName)
        {
            this.id = id;
            this.num = num;
            this.drop = drop;
            name = iconName;
        }
    }

    // Use this for initialization
    void Start()
    {
        CoverLayer = transform.FindChild("CoverLayer").gameObject;
        coverLayer_1 = CoverLayer;
        transDisc = transform.Find("center/disc");
        btnFreePlay = transform.Find("bottom/playBtn").gameObject;
        btnPayPlay = transform.Find("bottom/payBtn").gameObject;
        numObj1 = btnFreePlay.transform.Find("num1").gameObject;
        numObj2 = btnFreePlay.transform.Find("num2").gameObject;
        objGetWindow = transform.Find("getWindow").gameObject;
        transform.Find("bottom/psInfo").GetComponent<TextMesh>().text = mulLanguageTextData.psInfo_turnTable;

        bg = transform.Find("blueBg/UI_ZP").GetComponent<SpineAnimation>();
        bg.setLoop(true);
        bg.Play("std1");
        btn = transform.Find("center/UI_ZPbutton").GetComponent<SpineAnimation>();
        btn.setLoop(true);
        btn.Play("std1");


        // inPastTime is how much of the 300 seconds had already run when the state was saved.
        // Example: saved with 200 left and reopened 60 s later gives inPastTime 100. Since 60+100
        // < 300, fixedTime becomes 140, and RefreshUI's immediate first call shows 139. If the sum
        // reaches 300, the cover stays hidden.
        if ((PlayerPrefs.GetString("closeTurnTableTime", string.Empty) != "null") && (PlayerPrefs.GetString("closeTurnTableTime") != string.Empty))
        {
			DateTime readTime = DateTime.Parse(PlayerPrefs.GetString("closeTurnTableTime"));
            DateTime nowTime = DateTime.Now;
			 int seconds=(int)(nowTime-readTime).TotalSeconds;
			int inPastTime = fixedTime-PlayerPrefs.GetInt("closeTurnTableFixedNum",0);
			if(seconds+inPastTime<fixedTime){
				CoverLayer.SetActive(true);
				fixedTime=fixedTime-seconds-inPastTime;
				InvokeRepeating("RefreshUI", 0f, 1f);
				btn.Play("std1");
                btn.setLoop(true);
			}else{
				CoverLayer.SetActive(false);
			}
		}
    }

    /// <summary>
    /// Runs once per second through InvokeRepeating and decrements before displaying. For example,
    /// 139 shows 2 minutes and 19 seconds. At zero it hides the cover, cancels itself and resets
    /// both counters to 300.
    /// </summary>
    private void RefreshUI()
    {
        CoverLayer.SetActive(true);
        fixedTime--;
        fixedTime_1 = fixedTime;
        numsDsp min = CoverLayer.transform.FindChild("minute").GetComponent<numsDsp>();
        min.SetNumsArrFromHighToLow(fixedTime / 60 % 60, true);
        numsDsp second = CoverLayer.transform.FindChild("second").GetComponent<numsDsp>();
        second.SetNumsArrFromHighToLow(fixedTime % 60, true);
        if (fixedTime == 0)
        {
            CoverLayer.SetActive(false);
            CancelInvoke("RefreshUI");
            fixedTime = 300;
            fixedTime_1 = fixedTime;
        }
    }

    private IEnumerator RotateProcess()
    {
        isRotating = true;
        float rotateSpeed = 0.2f;
        int targetIndex = 0;
        int randomNum = Random.Range(0, 100);//[0. 100)
        int sum = 0;
        // At minPower or below, the roll is ignored and targetIndex becomes the slot whose id is
        // 1002.
        if (GameDate.GetCurrPower() <= minPower)
        {
            for (int i = 0; i < contents.Length; i++)
            {
                if (contents[i].id == 1002)
                {
                    targetIndex = i;
                    break;
                }
            }
        }
        else
        {
            // Weighted pick: the loop adds drop weights until the roll falls below the running
            // sum. Example: roll 35 passes sums 3 and 33, then falls below 40, so index 2 wins.
            // Rows with weight 0 are never picked.
            for (int i = 0; i < contents.Length; i++)
            {
                if (contents[i].drop == 0)
                {
                    continue;
                }
                sum += contents[i].drop;
                if (randomNum < sum)
                {
                    targetIndex = i;
                    break;
                }
            }
        }

        // The prize is granted before the animation. Id 1002 adds to current power, 1100 adds to
        // total power, and any other id is a bag prop id whose count rises by num.
        if (contents[targetIndex].id == 1002)
        {
            GameDate.AddCurrPower(contents[targetIndex].num);
            BuriedPoint.TurntableTimesPoint(); 
        }
        else if (contents[targetIndex].id == 1100)
        {
            //联合任务次数通过数量领取
            GameDate.AddTotalPower(contents[targetIndex].num);
            BuriedPoint.TurntableTimesPoint(); 
        }
        else
        {			
            BagControls.setBagData((PropBaseDataClass.PropID)contents[targetIndex].id, BagControls.getBagData((PropBaseDataClass.PropID)contents[targetIndex].id) + contents[targetIndex].num);
            BuriedPoint.TurntableTimesPoint(); 
        }
        float targetAngle = angles[targetIndex];

        // First phase: a small positive turn of about 3.9 degrees over 40 frames (0.195 down to 0
        // per frame). After a pause, 30 frames speed up in the negative direction to -11.6 degrees
        // per frame.
        for (int i = 0; i < 40; i++)
        {
            rotateSpeed -= 0.005f;
            RotateDisc(rotateSpeed);
            yield return null;
        }
        yield return new WaitForSeconds(0.2f);
        if (GameDate.IsSound())
        {
            audio.volume = 1f;
        }
        else
        {
            audio.volume = 0f;
        }
        audio.PlayOneShot(soundRotate);
        rotateSpeed = 0f;
        for (int i = 0; i < 30; i++)
        {
            RotateDisc(rotateSpeed);
            yield return null;
            rotateSpeed -= 0.4f;
        }
        // Spins at -12 degrees per frame until the disc first enters the 45-degree window centred
        // on the target; localEulerAngles.z is read in the 0..360 range.
        rotateSpeed = -12f;

        while (true)
        {
            float currZ = transDisc.localEulerAngles.z;
            if (currZ > targetAngle - 22.5f && currZ < targetAngle + 22.5f)
            {
                break;
            }
            RotateDisc(rotateSpeed);
            yield return null;
        }
        // Slows by 0.05 per frame, never beyond -1.1. It stops only once the speed is -3 or slower
        // and the disc is inside the target window again; from -12 that takes at least 180 frames.
        while (rotateSpeed < 0)
        {
            float currZ = transDisc.localEulerAngles.z;
            if (rotateSpeed >= -3f && currZ >= targetAngle - 22.5f && currZ <= targetAngle + 22.5f)
            {
                break;
            }
            RotateDisc(rotateSpeed);
            yield return null;
            if (rotateSpeed < -1.1f)
            {
                rotateSpeed += 0.05f;
            }
        }

        // Final creep: the disc keeps turning and eases toward -0.05 per frame until the angle
        // reaches target+2 degrees or less.
        while (true)
        {
            RotateDisc(rotateSpeed);
            float currZ = transDisc.localEulerAngles.z;
            if (currZ <= targetAngle + 2f)
            {
                break;
            }
            yield return null;
            if (rotateSpeed < -0.05f)
            {
                rotateSpeed += 0.03f;
            }
        }

        yield return new WaitForSeconds(1f);
        Transform transPresentSet = transform.Find("getWindow/propSets/set0/info");
        numsDsp getWindowNum = transform.Find("getWindow/propSets/set0/info/x/num").GetComponent<numsDsp>();
        // The reward window shows the prize's icon, taken from contents name, and its amount.
        transPresentSet.GetComponent<tk2dSprite>().SetSprite(contents[targetIndex].name);
        getWindowNum.SetNumsArrFromHighToLow(contents[targetIndex].num,false); 
        if (transPresentSet != null)
        {
            if (GameDate.IsSound())
            {
                audio.volume = 1f;
            }
            else
            {
                audio.volume = 0f;
            }
            audio.PlayOneShot(soundGet);
            objGetWindow.SetActive(true);
            UpdateAchievementsForUsedTurnTableTimes ();
            transPresentSet.gameObject.SetActive(true);
            isShowingWindow = true;
            // The window stays up for at least one second. After that it closes when
            // WindowCloseBtnClicked clears isShowingWindow between frames. Each pass sets the flag
            // back to true before yielding, so a clear within the first second is overwritten.
            float startTime = Time.time;
            while (isShowingWindow || (Time.time-startTime < 1f))
            {
                isShowingWindow = true;
                yield return null;
            }
            transPresentSet.gameObject.SetActive(false);
           
            objGetWindow.SetActive(false);
            // The main menu counters are refreshed only when that instance exists.
            if (mainMenu.Instance) {
                mainMenu.Instance.UpdateAllShowGemObjs();
                mainMenu.Instance.UpdateTotalNutrientInBigLvScene();
            }
        }

        isRotating = false;
    }

    private void RotateDisc(float degree)
    {
        transDisc.Rotate(Vector3.forward, degree);
	}

	/// <summary>
	/// Runs action after duration seconds; the button handlers below use it to delay their work by
	/// 0.15 s.
	/// </summary>
	private IEnumerator WaitDo(float duration, Action action)
	{
		yield return new WaitForSeconds(duration);
		action();
	}

	#region buttonEvent

	private void CloseBtnClicked()
	{
		// Ignores the press while the achievement camera object is active, and while a spin is
		// running.
		if ((achiCheckObj.Instance != null)&&(achiCheckObj.Instance.theAnchorCameraObj.activeSelf)) {
			return;
		}

		if (!isRotating) {
			StartCoroutine (WaitDo (0.15f, () => {
				Close ();		
			}));
		}
	}

	private void PlayBtnClcked()
	{
		if (!isRotating)
		{
			// turntable_free_played counts spin credits. A press spends one and spins. With none
			// left, it mutes ad audio, requests an ad and polls the result every 0.1 s.
			if (PlayerPrefs.GetInt("turntable_free_played", 0) > 0)
			{
				PlayerPrefs.SetInt("turntable_free_played", PlayerPrefs.GetInt("turntable_free_played", 0) - 1);
                btn.Play("std2");
                StartCoroutine(RotateProcess());
			}
			else
			{
                GameDate.CloseAdsAudio();
                PlatformInterface.getInstance().advertisement();
                InvokeRepeating("gerAdvertisementResult", 0f, 0.1f);
			}
		}
	}

    /// <summary>
    /// Polls the static result set by the platform message handler. Success adds one credit without
    /// spinning, so another press is needed. Both outcomes restore audio, stop polling and reset
    /// the result to None, so the next poll does not read an old value.
    /// </summary>
    private void gerAdvertisementResult()
    {
        if (unityPlatformMessageHandle.AdvertisementResultType == unityPlatformMessageHandle.UnityPlatformAdvertisementResultType.Success)
        {
            GameDate.OpenAdsAudio();
            PlayerPrefs.SetInt("turntable_free_played", PlayerPrefs.GetInt("turntable_free_played", 0) + 1);
            CancelInvoke("gerAdvertisementResult");
            unityPlatformMessageHandle.AdvertisementResultType = unityPlatformMessageHandle.UnityPlatformAdvertisementResultType.None;
        }
        else if (unityPlatformMessageHandle.AdvertisementResultType == unityPlatformMessageHandle.UnityPlatformAdvertisementResultType.Fail)
        {
            GameDate.OpenAdsAudio();
            Debug.Log("advertisement is faild");
            CancelInvoke("gerAdvertisementResult");
            unityPlatformMessageHandle.AdvertisementResultType = unityPlatformMessageHandle.UnityPlatformAdvertisementResultType.None;
        }

    }

	private void PayBtnClicked()
	{
		if (!isRotating)
		{
			isShowingWindow = true;
			transform.Find("payWindow").gameObject.SetActive(true);
			transform.Find("payWindow/text1").GetComponent<TextMesh>().text 
                = mulLanguageTextData.payWindowText1_turnTable;
			// Levels left until the next multiple of five: 7 passed shows 3, and 10 passed shows
			// 5.
			transform.Find("payWindow/textNum").GetComponent<TextMesh>().text 
                = (5 - GameDate.GetHasPassedBigLvNums() % 5).ToString();
			transform.Find("payWindow/text2").GetComponent<TextMesh>().text 
                = mulLanguageTextData.payWindowText2_turnTable; 
		}
	}

	private void InfoBtnClicked()
	{
		if ((achiCheckObj.Instance != null)&&(achiCheckObj.Instance.theAnchorCameraObj.activeSelf)) {
			return;
		}

		if (!isRotating)
		{
			transform.Find("info").gameObject.SetActive(true);
			transform.Find("info/text").GetComponent<TextMesh>().text = mulLanguageTextData.textInfo_turnTable;
		}
	}

	private void InfoCloseBtnClicked()
	{
		StartCoroutine (WaitDo (0.15f, () => {
			transform.Find("info").gameObject.SetActive(false);
		}));
	}

	private void WindowCloseBtnClicked()
	{
		StartCoroutine (WaitDo (0.15f, () => {
			// Clearing the flag releases the reward window loop, and the cooldown countdown starts
			// here.
			isShowingWindow = false;
			InvokeRepeating("RefreshUI", 0f, 1f);
			CheckIsShowAchiCompleteMenu();
		}));
	}

	private void GotoPlayBtnClicked()
	{
		StartCoroutine (WaitDo (0.15f, () => {
			BuriedPoint.TurntableGetNewPoint(0);
			Close ();		
		}));
	}

	private void GotoShopBtnClicked()
	{
		// Destroys the popup directly instead of calling Close, so the completion callback does
		// not run and no cooldown keys are written on this path.
		StartCoroutine (WaitDo (0.15f, () => {
			BuriedPoint.TurntableGetNewPoint(1);
			mainMenu.Instance.SetBigLvSceneStateShowShopAddIapPage();
			Destroy(gameObject);		
		}));
	}

	private void PayWindowCloseBtnClicked()
	{
		transform.Find("payWindow").gameObject.SetActive(false);
		isShowingWindow = false;
	}

	private bool isWatchAdvertisement()
	{
		return false;
	}

	private bool tenMinutes()
	{
		return false;
	}

    /// <summary>
    /// Each finished spin advances all three spin-count achievements. Only UsedTurnTableTimes3 is
    /// checked for a completion menu afterwards.
    /// </summary>
    private void UpdateAchievementsForUsedTurnTableTimes(){
        GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.UsedTurnTableTimes3);
        GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.UsedTurnTableTimes6);
        GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.UsedTurnTableTimes9);
    }

    private void CheckIsShowAchiCompleteMenu()
    {
        if(achiCheckObj.Instance!=null){
            achiCheckObj.Instance.CheckAndShowCompleteAchiMenu(GameDate.AchievementIdName.UsedTurnTableTimes3);
        }
    }

	#endregion



	/// <summary>
	/// Writes the same keys as Close each time Unity calls it, keeping the saved cooldown current.
	/// </summary>
	private void OnApplicationFocus()
	{
		if (coverLayer_1.gameObject.activeInHierarchy)
		{
			PlayerPrefs.SetString("closeTurnTableTime", DateTime.Now.ToString());
			PlayerPrefs.SetInt("closeTurnTableFixedNum", fixedTime_1);
		}
		else
		{
			PlayerPrefs.SetString("closeTurnTableTime", "null");
			PlayerPrefs.SetInt("closeTurnTableFixedNum", -1);
		}

	}
}
