/*
 * Drives a reward menu where players claim gems, a character unlock or nutrients once their total
 * star count reaches each row of REWARD_DATA, with claims stored as PlayerPrefs keys. Static
 * helpers record the first open time and decide whether the entry button and its tip show, within
 * a seven-day window and while some row is unclaimed. Start builds one list item per unclaimed
 * row, and GetReward grants a row, removes its item and runs a coroutine that shows an unlock
 * window and then a reward popup. Dismissing the last popup closes the menu through Close, which
 * fires the stored callback once. A first-visit tutorial coroutine pauses on isTutWaiting, which
 * TouchContinue, GetReward and CloseWindowBtnClicked clear.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text;


public class StarGemBagMenu : MonoBehaviour
{
    private const float ITEM_HEIGHT = 150;
    private const float ITEM_STAR_NUM_WIDTH = 18;
    private const string NUM_SPRITE_PREFIX = "number11_";
    private const float UPDATE_TIME = 1f;

    public static StarGemBagMenu instance;

    public AudioClip soundGetWindow;

    private static Action completeCallback;
    private static GameObject objInstance;

    TopUI topUI;
    GameObject objItemPrefab;
    List<GameObject> listItems;
    List<int> listItemId;

    private tk2dUIScrollableArea scrollArea;
    private bool isListInit;
    private int currStar;

    GameObject objWindow;

    private numsDsp numHour;
    private tk2dSprite[] numMinute;
    private tk2dSprite[] numSecond;
    private DateTime dateTarget;

    bool isTutWaiting;
    bool isInTutorials;

    /// <summary>
    /// Each row is one reward tier: column 0 is the star threshold, column 1 the gem amount, column
    /// 2 a character index (-1 for none) and column 3 a nutrient amount given when that character
    /// is already unlocked. Row index i is also the suffix of the "stargembagget_" claim key.
    /// </summary>
    private static readonly int[,] REWARD_DATA = new int[,] { {3, 5, -1, 0}, {60, 0, 6, 10}, {100, 15, -1, 0}, {150, 0, 2, 15}, {200, 30, -1, 0}, { 270, 50, -1, 0 } };
    //星星数量   钻石数量   角色，养分数量


    public static void StartStarGemBagMenu(Action callback = null)
    {
        // The callback is kept in a static field because Close is static and runs after this
        // menu's own instance may be gone.
        completeCallback = callback;
        objInstance = Instantiate(Resources.Load("UIPrefabs/StarGemBag")) as GameObject;
    }

    static void Close()
    {
        // The callback is nulled after it runs, so a second Close does not invoke it again.
        if (completeCallback != null)
        {
            completeCallback();
            completeCallback = null;
        }
        if (mainMenu.Instance)
        {
            // Refreshes the main menu's entry button so it can hide itself once the window or
            // every reward is done.
            mainMenu.Instance.gemGetBtn.GetComponent<StarGemBagBtn>().UpdateOpenState();
        }
        // Destroys the instantiated prefab root stored by StartStarGemBagMenu.
        Destroy(objInstance);
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }


    public static void SetOpenTime()
    {
        // Only the first call stores a time, so the seven-day window counts from the first open
        // and never restarts.
        if (!PlayerPrefs.HasKey("stargembag_opentime"))
        {
            DateTime time = DateTime.Now;
            // Stored as six comma-separated local-time fields in the order LoadOpenTime parses
            // them back.
            string strTime = time.Year + "," + time.Month + "," + time.Day + "," + time.Hour + "," + time.Minute + "," + time.Second;
            PlayerPrefs.SetString("stargembag_opentime", strTime);
        }
    }
    public static DateTime LoadOpenTime()
    {
        // Throws if the key is missing or malformed, so callers check HasKey first.
        string[] str = PlayerPrefs.GetString("stargembag_opentime").Split(',');
        DateTime time = new DateTime(
            int.Parse(str[0]),
            int.Parse(str[1]),
            int.Parse(str[2]),
            int.Parse(str[3]),
            int.Parse(str[4]),
            int.Parse(str[5])
            );
        return time;
    }
    public static bool CanShowBtn()
    {
        // Hidden when no open time was recorded or every tier is claimed; otherwise shown for
        // under seven days after the first open.
        if (!PlayerPrefs.HasKey("stargembag_opentime") || IsAllGet())
        {
            return false;
        }
        else
        {
            DateTime now = DateTime.Now;
            DateTime target = LoadOpenTime();
            TimeSpan span = now - target;
            return span.TotalDays < 7;
        }
    }
    public static bool CanShowTip()
    {
        // True as soon as any unclaimed tier is reachable; with 65 stars and row 0 claimed, row 1
        // (threshold 60) is unclaimed and qualifies.
        int star = GameDate.GetAllStarCount();
        for (int i = 0; i < REWARD_DATA.GetLength(0); i++)
        {
            if (star >= REWARD_DATA[i, 0] && !PlayerPrefs.HasKey("stargembagget_" + i.ToString()))
            {
                return true;
            }
        }
        return false;
    }
    private static bool IsAllGet()
    {
        // True only when every row has its claim key; one missing key is enough to return false.
        bool b = true;
        for (int i = 0; i < REWARD_DATA.GetLength(0); i++)
        {
            if (!PlayerPrefs.HasKey("stargembagget_" + i.ToString()))
            {
                b = false;
                break;
            }
        }
        return b;
    }










    void Awake()
    {
        // GetReward is reached through this static reference by the per-item button handlers.
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        topUI = transform.Find("TopUI_bycsf").GetComponent<TopUI>();

        // Both the gem and the nutrient add buttons lead to the same shop page, and leaving for
        // the shop destroys this menu.
        topUI.addGemAction = GotoShop;
        topUI.addNutrientAction = GotoShop;
        topUI.addPowerAction = () =>
        {
            mainMenu.Instance.SetBigLvSceneStateShowShopAddPowerPage();
            Destroy(gameObject);
        };

        numHour = transform.Find("Info/time/numHour").GetComponent<numsDsp>();
        numMinute = new tk2dSprite[2];
        numSecond = new tk2dSprite[2];
        for (int i = 0; i < 2; i++)
        {
            numMinute[i] = transform.Find("Info/time/numMinute/num" + (i + 1).ToString()).GetComponent<tk2dSprite>();
            numSecond[i] = transform.Find("Info/time/numSecond/num" + (i + 1).ToString()).GetComponent<tk2dSprite>();
        }

        // Records the first open time if none exists, then counts down to seven days after it,
        // matching the window CanShowBtn uses.
        if (!PlayerPrefs.HasKey("stargembag_opentime"))
        {
            DateTime time = DateTime.Now;
            string strTime = time.Year + "," + time.Month + "," + time.Day + "," + time.Hour + "," + time.Minute + "," + time.Second;
            PlayerPrefs.SetString("stargembag_opentime", strTime);
            dateTarget = time.AddDays(7);
        }
        else
        {
            dateTarget = LoadOpenTime().AddDays(7);
        }



        //List
        objItemPrefab = transform.Find("ItemList/prefab/item").gameObject;
        scrollArea = transform.Find("ItemList/ScrollableArea").GetComponent<tk2dUIScrollableArea>();
        // InitList runs after scrollArea and objItemPrefab are found, since it clones the prefab
        // and sets the scroll length.
        InitList();


        //玩家通过3关以后，一进入五角星蓝钻礼包界面，界面背景为灰色(黑色半透明)+提示按钮3的提示语
        if (GameDate.GetHasPassedBigLvNums() == 3 && !PlayerPrefs.HasKey("tutorialcsf_stargembag1"))
        {
            // Shown only when exactly three big levels are passed and the tutorial key is absent,
            // so it plays at most once.
            StartCoroutine(TutorialsFirstTime());
        }








    }





    IEnumerator TutorialsFirstTime()
    {
        isInTutorials = true;












        // The tutorial runs four waits: a tap on the overlay, a claim on the first item, dismissal
        // of the reward popup, and a final wait while pointing at the close button.
        GameObject objTutor = Instantiate(Resources.Load("tutorialPfb")) as GameObject;
        objTutor.transform.parent = this.transform;
        objTutor.transform.localPosition = new Vector3(320f, 580f, -100);
        tk2dSlicedSprite spriteBlackBG = objTutor.transform.Find("greyBg_tutorial").GetComponent<tk2dSlicedSprite>();
        GameObject objTeachBoard = objTutor.transform.Find("TeachBoardSmall").gameObject;
        TextMesh textTeachBoard = objTutor.transform.Find("TeachBoardSmall/wordsBoard/words_boardSmall").GetComponent<TextMesh>();

        objTeachBoard.transform.Find("buttonBoard").gameObject.SetActive(false);
        objTutor.transform.Find("finger").gameObject.SetActive(false);

        spriteBlackBG.color = new Color(1f, 1f, 1f, 0f);
        objTeachBoard.transform.localPosition = new Vector3(0, -180, 0);
        objTeachBoard.SetActive(true);
        textTeachBoard.text = ConvertText(teachWord.zuanShiLiBaoJieMianJieShao_lv3Over);
        // The overlay button only ends the first wait; the handler is removed right after so later
        // steps move on through GetReward and CloseWindowBtnClicked instead.
        spriteBlackBG.GetComponent<tk2dButton>().ButtonPressedEvent += TouchContinue;
        isTutWaiting = true;
        while (isTutWaiting)
        {
            yield return null;
        }
        spriteBlackBG.GetComponent<tk2dButton>().ButtonPressedEvent -= TouchContinue;
        objTeachBoard.SetActive(false);


        yield return new WaitForSeconds(0.5f);




        // Shifts the first item by -100 in z and puts its original position back once the claim
        // wait ends.
        Vector3 posOrigin = listItems[0].transform.position;
        listItems[0].transform.position += new Vector3(0f, 0f, -100f);
        GameObject objFinger = Instantiate(Resources.Load("spinePrefabs/PC_Teach")) as GameObject;
        objFinger.SetActive(true);
        objFinger.transform.parent = objTutor.transform;
        objFinger.GetComponent<SpineAnimation>().Play("finger01", true, true);
        objFinger.transform.position = listItems[0].transform.Find("btn").position + new Vector3(0f, 0f, -5f);
        
        spriteBlackBG.color = new Color(1f, 1f, 1f, 1f);
        objTeachBoard.SetActive(true);
        textTeachBoard.text = ConvertText(teachWord.lingQuDangQianJiangLi_inZuanShiLiBaoJieMian);
        isTutWaiting = true;
        while (isTutWaiting)
        {
            yield return null;
        }
        listItems[0].transform.position = posOrigin;
        objFinger.SetActive(false);








        spriteBlackBG.color = new Color(1f, 1f, 1f, 0f);
        spriteBlackBG.gameObject.SetActive(false);

        objTeachBoard.SetActive(false);
        // The tutorial key is saved after the claim step, so leaving later does not replay the
        // tutorial.
        PlayerPrefs.SetInt("tutorialcsf_stargembag1", 1);

        isTutWaiting = true;
        while (isTutWaiting)
        {
            yield return null;
        }
        // Reactivates the overlay, hidden while the reward popup was open, to frame the close
        // button.
        spriteBlackBG.gameObject.SetActive(true);


        Transform transCloseBtn = transform.Find("closeBtn");
        posOrigin = transCloseBtn.position;
        transCloseBtn.position += new Vector3(0f, 0f, -100f);
        objFinger.transform.position = transCloseBtn.position + new Vector3(50f, 60f, -5f);
        objFinger.SetActive(true);

        spriteBlackBG.color = new Color(1f, 1f, 1f, 1f);
        objTeachBoard.SetActive(true);
        textTeachBoard.text = ConvertText(teachWord.fanHuiDaDiTu_fromZuanShiLiBaoJieMian);
        isTutWaiting = true;
        while (isTutWaiting)
        {
            yield return null;
        }




        Destroy(objTutor);
        isInTutorials = false;
    }
    void TouchContinue(tk2dButton source)
    {
        isTutWaiting = false;
    }


    /// <summary>
    /// Inserts a line break after every 13 characters; for a 30-character string j runs 1 to 2 and
    /// breaks go in at 13 and 27, the extra 1 accounting for the first inserted break.
    /// </summary>
    private string ConvertText(string str)
    {
        StringBuilder sb = new StringBuilder();
        sb.Length = 0;
        sb.Append(str);
        for (int i = sb.Length, j = 1; j <= i / 13; j++)
        {
            sb.Insert(13 * j + (j - 1), "\n");
        }
        return sb.ToString();
    }












    void InitList()
    {
        // listItemId runs parallel to listItems and maps each list position to its REWARD_DATA
        // row, since claimed rows get no item and positions shift as items are removed.
        listItems = new List<GameObject>();
        listItemId = new List<int>();
        Transform transContent = transform.Find("ItemList/ScrollableArea/Container");

        currStar = GameDate.GetAllStarCount();
        // The total star count is read once here; currStar is what both the star marker and the
        // button state compare against.
        transform.Find("Info/num").GetComponent<numsDsp>().SetNumsArrFromHighToLow(currStar, false);
        for (int i = 0; i < REWARD_DATA.GetLength(0); i++)
        {
            if (!PlayerPrefs.HasKey("stargembagget_" + i.ToString()))
            {
                GameObject obj = Instantiate(objItemPrefab) as GameObject;
                listItems.Add(obj);
                obj.transform.parent = transContent;
                listItemId.Add(i);
                UpdateOneItem(i);
            }
        }
        SetAllItemPosition();
        // Set only after every item is built, so later UpdateOneItem calls skip the reward icons
        // and do not attach a second click handler.
        isListInit = true;
    }
    void SetAllItemPosition()
    {
        for (int i = 0; i < listItems.Count; i++)
        {
            // Items stack downward 150 units apart; four items sit at 0, -150, -300, -450 with a
            // content length of 600.
            listItems[i].transform.localPosition = new Vector3(0f, -i * ITEM_HEIGHT, 0f);
        }
        scrollArea.ContentLength = listItems.Count * ITEM_HEIGHT;
    }
    void UpdateOneItem(int id)
    {
        // Returns early for a row that has no item, such as one already claimed.
        int index = listItemId.IndexOf(id);
        if (index < 0 || index >= listItems.Count)
        {
            return;
        }
        GameObject obj = listItems[index];
        bool isGot = PlayerPrefs.HasKey("stargembagget_" + id.ToString());
        if (isGot)
        {
            // A claimed row's item is destroyed and the list re-laid out, closing the gap.
            Destroy(listItems[index]);
            listItems.RemoveAt(index);
            listItemId.RemoveAt(index);
            SetAllItemPosition();
        }

        //star
        string starStr = REWARD_DATA[id, 0].ToString();
        // Shows up to four digit sprites centred on zero; for "150" the offsets are -18, 0 and 18.
        for (int i = 0; i < 4; i++)
        {
            tk2dSprite spriteNum = obj.transform.Find("num/num" + (i + 1).ToString()).GetComponent<tk2dSprite>();
            if (i >= starStr.Length)
            {
                spriteNum.gameObject.SetActive(false);
            }
            else
            {
                spriteNum.gameObject.SetActive(true);
                spriteNum.transform.localPosition = new Vector3((i - (starStr.Length - 1f) / 2f) * ITEM_STAR_NUM_WIDTH, 0f, 0f);
                spriteNum.SetSprite(NUM_SPRITE_PREFIX + starStr[i]);
            }
        }
        obj.transform.Find("star_on").gameObject.SetActive(currStar >= REWARD_DATA[id, 0]);
        //gem
        if (!isListInit)
        {
            if (REWARD_DATA[id, 1] > 0)
            {
                obj.transform.Find("content/gem").gameObject.SetActive(true);
                obj.transform.Find("content/gem/num").GetComponent<numsDsp>().SetNumsArrFromHighToLow(REWARD_DATA[id, 1], false);
            }
            else
            {
                obj.transform.Find("content/gem").gameObject.SetActive(false);
            }
            // The character icon shows only for a row that names a character still locked; an
            // unlocked character hides it.
            if (REWARD_DATA[id, 2] < 0 || GameDate.GetIsOnePcUnlock((LevelMapType)(REWARD_DATA[id, 2])))
            {
                obj.transform.Find("content/chara").gameObject.SetActive(false);
            }
            else
            {
                obj.transform.Find("content/chara").gameObject.SetActive(true);
                obj.transform.Find("content/chara/ico").GetComponent<tk2dSprite>().SetSprite("Role_" + REWARD_DATA[id, 2]);
            }
            // Nutrients appear only in place of a character that is already unlocked; for row {60,
            // 0, 6, 10} with character 6 unlocked, this shows 10 nutrients instead of the icon.
            if (REWARD_DATA[id, 2] >= 0 && GameDate.GetIsOnePcUnlock((LevelMapType)(REWARD_DATA[id, 2])) && REWARD_DATA[id, 3] > 0)
            {
                obj.transform.Find("content/nutr").gameObject.SetActive(true);
                obj.transform.Find("content/nutr/num").GetComponent<numsDsp>().SetNumsArrFromHighToLow(REWARD_DATA[id, 3], false);
            }
            else
            {
                obj.transform.Find("content/nutr").gameObject.SetActive(false);
            }
        }


        //btn
        if (currStar < REWARD_DATA[id, 0])
        {
            obj.transform.Find("btn").gameObject.SetActive(false);
        }
        else
        {
            obj.transform.Find("btn").gameObject.SetActive(true);
            obj.transform.Find("btn").GetComponent<tk2dSlicedSprite>().SetSprite(isGot ? "bt_ty03" : "bt_ty17");
            obj.transform.Find("btn").GetComponent<tk2dButton>().enabled = !isGot;
            obj.transform.Find("btn/text1").gameObject.SetActive(!isGot);
            obj.transform.Find("btn/text2").gameObject.SetActive(isGot);
            if (!isGot && !isListInit)
            {
                // Each button gets its own ListButtonEvent so the handler carries this row's id.
                obj.transform.Find("btn").GetComponent<tk2dButton>().ButtonPressedEvent += new ListButtonEvent(id).clickEvent;
            }
        }




    }

    public void GetReward(int id)
    {
        // A claim during the tutorial's wait on the first item moves the tutorial on.
        if (isInTutorials && isTutWaiting)
        {
            isTutWaiting = false;
        }


        // A repeat claim of the same row does nothing, so rewards are granted once per row.
        if (PlayerPrefs.HasKey("stargembagget_" + id.ToString()))
        {
            return;
        }
        if (REWARD_DATA[id, 1] > 0)
        {
            BagControls.setBagData(PropBaseDataClass.PropID.gemStone, BagControls.getBagData(PropBaseDataClass.PropID.gemStone) + REWARD_DATA[id, 1]);
        }
        int role = -1;
        // A locked character is unlocked and its index kept in role; if already unlocked, the
        // row's nutrients go to the bag instead.
        if (REWARD_DATA[id, 2] > 0)
        {
            if (!GameDate.GetIsOnePcUnlock((LevelMapType)(REWARD_DATA[id, 2])))
            {
                role = REWARD_DATA[id, 2];
                GameDate.SetIsOnePcUnlock((LevelMapType)(REWARD_DATA[id, 2]));
            }
            else if (REWARD_DATA[id, 3] > 0)
            {
                BagControls.setBagData(PropBaseDataClass.PropID.allYf, BagControls.getBagData(PropBaseDataClass.PropID.allYf) + REWARD_DATA[id, 3]);
            }
        }
        // The claim key is written before UpdateOneItem, which then sees the row as claimed and
        // removes its item.
        PlayerPrefs.SetInt("stargembagget_" + id.ToString(), 1);
        BuriedPoint.XZLiBaoPoint(id);
        UpdateOneItem(id);
        topUI.UpdateGem();
        topUI.UpdateNutrient();

        // role stays -1 unless a character was unlocked just now, which tells the coroutine to
        // show the unlock window first.
        StartCoroutine(GetRewardCoroutine(id, role));
    }


    IEnumerator GetRewardCoroutine(int id, int role = -1)
    {
        bool isShowingUnlock = false;
        // Waits until the unlock window's close callback clears isShowingUnlock; the unlock sound
        // plays 0.1 seconds after the window opens.
        if (role > 0)
        {
            isShowingUnlock = true;

            GameObject objUnlockWindow = Instantiate(Resources.Load("pcUnlockSuccessMenuPfb")) as GameObject;
            Vector3 posWindow = objUnlockWindow.transform.position;
            posWindow.z = -35f;
            objUnlockWindow.transform.position = posWindow;
            pcUnlockSuccessMenu pcunlock = objUnlockWindow.GetComponent<pcUnlockSuccessMenu>();
            pcunlock.InitPcUnlockSuccessMenu(
                Camera.main,
                PcUnlockType.OnePcUnlock,
                role,
                () => { isShowingUnlock = false; }
            );
            pcunlock.playCancelSoundEvent += () => {};

            StartCoroutine(WaitDo(0.1f, () =>
            {
                if (mainMenu.Instance != null)
                {
                    mainMenu.Instance.PlaySoundOfUnlockOnePc(role);
                }
            }));
        }

        while (isShowingUnlock)
        {
            yield return null;
        }

        // Gems take the popup first; otherwise nutrients show only when they were granted instead
        // of a character. For row {60, 0, 6, 10} with character 6 newly unlocked, role is 6 and no
        // popup opens.
        if (REWARD_DATA[id, 1] > 0)
        {
            objWindow = transform.Find("getWindow").gameObject;
            objWindow.SetActive(true);
            transform.Find("getWindow/content").GetComponent<tk2dSprite>().SetSprite("icon_gem01");
            transform.Find("getWindow/content/num").GetComponent<numsDsp>().SetNumsArrFromHighToLow(REWARD_DATA[id, 1], false);
            yield return null;
        }
        else if (REWARD_DATA[id, 3] > 0 && REWARD_DATA[id, 2] != role)
        {
            objWindow = transform.Find("getWindow").gameObject;
            objWindow.SetActive(true);
            transform.Find("getWindow/content").GetComponent<tk2dSprite>().SetSprite("UI_Nutrient_0");
            transform.Find("getWindow/content/num").GetComponent<numsDsp>().SetNumsArrFromHighToLow(REWARD_DATA[id, 3], false);
        }
    }








    /// <summary>
    /// Opens the main menu's shop page, then destroys this menu without running Close, so the
    /// stored callback is not fired.
    /// </summary>
    void GotoShop()
    {
        mainMenu.Instance.SetBigLvSceneStateShowShopAddIapPage();
        Destroy(gameObject);
    }
    void CheckAllGet()
    {
        // Closes the menu 0.15 seconds after the last row is claimed.
        if (IsAllGet())
        {
            StartCoroutine(WaitDo(0.15f, () =>
            {
                Close();
            }));
        }
    }
    IEnumerator WaitDo(float duration, Action action)
    {
        yield return new WaitForSeconds(duration);
        action();
    }


    void CloseBtnClicked()
    {
        StartCoroutine(WaitDo(0.15f, () =>
            {
                Close();
            }));
    }
    void CloseWindowBtnClicked()
    {
        StartCoroutine(WaitDo(0.15f, () =>
            {
                // Runs after a 0.15 second delay; it also ends the tutorial's wait on the popup,
                // and checking IsAllGet here closes the menu once the final reward popup is
                // dismissed.
                if (isInTutorials && isTutWaiting)
                {
                    isTutWaiting = false;
                }
                if (objWindow != null)
                {
                    objWindow.SetActive(false);
                    objWindow = null;
                    CheckAllGet();
                }
            }));
    }


    void Update()
    {
        // Refreshes the countdown once per second; with 2 days 3 h 5 min 9 s left it shows 51
        // hours, minutes 0 5 and seconds 0 9. After the target passes, the last drawn time stays.
        if (Time.time - lastUpdate >= UPDATE_TIME)
        {
            lastUpdate = Time.time;
            TimeSpan span = dateTarget - DateTime.Now;
            if (span.TotalSeconds >= 0)
            {
                int hour = (int)span.TotalHours;
                int minute = span.Minutes;
                int second = span.Seconds;
                numHour.SetNumsArr(hour);
                numMinute[0].SetSprite(NUM_SPRITE_PREFIX + Mathf.Clamp(minute / 10, 0, 5).ToString());
                numMinute[1].SetSprite(NUM_SPRITE_PREFIX + (minute % 10).ToString());
                numSecond[0].SetSprite(NUM_SPRITE_PREFIX + Mathf.Clamp(second / 10, 0, 5).ToString());
                numSecond[1].SetSprite(NUM_SPRITE_PREFIX + (second % 10).ToString());
            }
        }
    }





    /// <summary>
    /// Time.time of the last countdown refresh; it starts at zero, so the first refresh waits until
    /// one second of game time has passed.
    /// </summary>
    private float lastUpdate;
    /// <summary>
    /// Holds one row id per list button so each button's handler claims its own row through the
    /// static instance.
    /// </summary>
    class ListButtonEvent
    {
        private int id;
        public tk2dButton.ButtonHandlerDelegate clickEvent;
        public ListButtonEvent(int _id)
        {
            id = _id;
            clickEvent = (source) =>
            {
                StarGemBagMenu.instance.GetReward(id);
                Debug.Log("list btn clicked: " + id);
            };
        }
    }
}
