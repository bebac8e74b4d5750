/*
 * Drives the daily mission activity page: it shows the activity text, its start and end time and
 * the fake-coin total, keeps today's free-play count, and sends the join button either to a
 * game-ready menu or to a pay-gems prompt. InitSelf must run before any button handler. Its first
 * call wires this class to the exchange, game-ready and pay-gem child menus through their events,
 * and every call refreshes the free-play count. The handlers coordinate through
 * activitysListMenuManager.Instance.currDailyMissionPageShowState. It leaves Normal while a
 * sub-menu is open and returns to Normal when the sub-menu closes, so the page buttons ignore taps
 * in the meantime.
 */
using UnityEngine;

public class dailyMissionActivityMenu : MonoBehaviour
{
    public GameObject dailyMissionActivityMenuObj;
    public GameObject infoTextObj;
    
    public GameObject totalFakeCoinNumTextObj;
    
    public GameObject openTimeTextObj;
    
    public GameObject hasFreeNumBgObj;
    public GameObject hasFreeChanceNumObj;

    public GameObject exchangeMenuObj;
    
    public GameObject lessMoneyTipMenuObj;
    
    public GameObject gameReadyMenuObjForActive01;
    
    /// <summary>
    /// Created from the isPayForGameMenu resource on the first pay prompt and reused after that.
    /// The first InitSelf call resets it to null.
    /// </summary>
    private GameObject isPayGemToGetChanceMenuObj;
    private bool hasInit = false;
    /// <summary>
    /// Free plays left today. It is written back through GameDate.SetActive01Times whenever it
    /// changes, and on a day that is not new it is read back from GameDate.GetActive01Times.
    /// </summary>
    private int hasFreeChanceNum = 0;

    public void InitSelf()
    {
        // SetVabs subscribes to child-menu events, so it must run only once. The page activation
        // and the free-count refresh below run on every call.
        if (!hasInit)
        {
            hasInit = true;
            isPayGemToGetChanceMenuObj = null;
            
            SetVabs();
        }

        dailyMissionActivityMenuObj.SetActive(true);
        UpdateVabs();
        // Lets the exchange menu's showChange event, raised after each prop exchange, refresh the
        // coin total shown on this page.
        exchangeMenuObj.GetComponent<exchangeFakeCoinsMenu>().showChange += ShowTotalFakeCoinNumText;
    }
    
    void ShowTotalFakeCoinNumText()
    {
        if (totalFakeCoinNumTextObj != null)
        {
            string totalFakeCoinNumStr = GameDate.GetTotalFakeCoin01NumsStr();
            
            GameDate.SetOneTextMesh(totalFakeCoinNumTextObj.GetComponent<TextMesh>(), totalFakeCoinNumStr, 19);
        }
    }

    void SetVabs()
    {
        
        string infoStr = activitysListMenuManager.Instance.theDailMissionActivity.Des;
        TActivityBean.TTime theSTime = activitysListMenuManager.Instance.theDailMissionActivity.STime;
        TActivityBean.TTime theETime = activitysListMenuManager.Instance.theDailMissionActivity.ETime;

        // When GameDate reports that this start date is a new opening, the per-reward taken flags
        // are cleared and the date is stored. This lets single-game rewards be claimed again in
        // the new activity period.
        if (GameDate.CheckIsNewActive01Open(theSTime._year, theSTime._month, theSTime._day))
        {
            GameDate.ResetAllRewardExchangeHasTakenSignForActive01();
            GameDate.StoreCurrOpenTimeForActive01(theSTime._year, theSTime._month, theSTime._day);
        }
        
        
        if (infoTextObj != null)
        {
            
            GameDate.SetOneTextMesh(infoTextObj.GetComponent<TextMesh>(), infoStr, 29);
        }
        
        ShowTotalFakeCoinNumText();
        
        if (openTimeTextObj)
        {
            // Year, month and day are joined without padding, while hour, minute and second go
            // through GameDate.GetFormatTime. Start and end are joined by "--".
            string openTimeDate = theSTime._year + "." + theSTime._month + "." + theSTime._day +" "
                + GameDate.GetFormatTime(theSTime._hour) +":" + GameDate.GetFormatTime(theSTime._minute) + ":" + GameDate.GetFormatTime(theSTime._second); 
            openTimeDate += "--" + theETime._year + "." + theETime._month + "." + theETime._day +" "
                + GameDate.GetFormatTime(theETime._hour) +":" + GameDate.GetFormatTime(theETime._minute) + ":" + GameDate.GetFormatTime(theETime._second);
            
            openTimeTextObj.GetComponent<TextMesh>().text = openTimeDate;
        }

        if (exchangeMenuObj != null)
        {
            // The exchange menu is initialised before the subscription so its totals and button
            // states are ready when first shown. Its close event hands control back to
            // CloseExchangeFakeCoinsMenu.
            exchangeMenuObj.GetComponent<exchangeFakeCoinsMenu>().InifSelf();
            exchangeMenuObj.GetComponent<exchangeFakeCoinsMenu>().CloseBtnPressEvent += CloseExchangeFakeCoinsMenu;
        }

        if (lessMoneyTipMenuObj != null)
        {
            lessMoneyTipMenuObj.SetActive(false);
        }

        if (gameReadyMenuObjForActive01 != null)
        {
            // The ready menu's start button leads to JumpToGameForActive01 and its close button to
            // CloseGameReadyScene. The menu stays hidden until a play is granted.
            gameReadyMenuObjForActive01.GetComponent<GameReadyMenuForActive>().InifSelf(-1);
            gameReadyMenuObjForActive01.GetComponent<GameReadyMenuForActive>().gameStartBtnEvent += JumpToGameForActive01;
            gameReadyMenuObjForActive01.GetComponent<GameReadyMenuForActive>().closeGameReadyMenuBtnEvent += CloseGameReadyScene;
            gameReadyMenuObjForActive01.SetActive(false);
        }
    }

    void UpdateVabs()
    {
        // On the first open of a new day, the count is reset to GameDate.MaxFreeTimesForActive01
        // and stored. On any other open, the count stored earlier today is reloaded.
        if (GameDate.IsNewDayForActive01())
        {
            GameDate.StoreTodayForPlayDayForActive01();
            hasFreeChanceNum = GameDate.MaxFreeTimesForActive01;
            GameDate.SetActive01Times(hasFreeChanceNum);
        }
        else
        {
            hasFreeChanceNum = GameDate.GetActive01Times();
        }
        
        UpdateHasFreeChanceNumPart();
    }

    void UpdateHasFreeChanceNumPart()
    {
        // The badge is hidden at zero, so numsDsp is only given a positive count.
        if (hasFreeChanceNum > 0)
        {
            hasFreeNumBgObj.SetActive(true);
            hasFreeChanceNumObj.GetComponent<numsDsp>().SetNumsArr(hasFreeChanceNum);
        }
        else
        {
            hasFreeNumBgObj.SetActive(false);
        }
    }
    
    void ExchangeBtnPress()
    {
        // Ignored while any sub-menu state is active. This handler only changes the state and
        // shows nothing itself.
        if (activitysListMenuManager.Instance.currDailyMissionPageShowState != DailyMissionPageShowState.Normal)
        {
            return;
        }
        
        activitysListMenuManager.Instance.currDailyMissionPageShowState = DailyMissionPageShowState.ShowExchangeRewardMenu;
    }

    void CloseExchangeFakeCoinsMenu()
    {
        if (exchangeMenuObj != null)
        {
            exchangeMenuObj.SetActive(false);
        }
        
        // The total is re-read because exchanges inside the menu spend coins. The state then
        // returns to Normal so the page buttons respond again.
        ShowTotalFakeCoinNumText();

        activitysListMenuManager.Instance.currDailyMissionPageShowState = DailyMissionPageShowState.Normal;
        activitysListMenuManager.Instance.PlayCancelSound();

        
        dailyMissionActivityMenuObj.SetActive(true);
        activitysListMenuManager.Instance.ShowPageBtnsAndArrowBtns();
    }

    void JoinActive01BtnPress()
    {
        if (activitysListMenuManager.Instance.currDailyMissionPageShowState != DailyMissionPageShowState.Normal)
        {
            return;
        }

        // With free plays left, the ready menu opens directly. At zero, the player is offered a
        // play for gems.
        if (hasFreeChanceNum > 0)
        {
            ShowGameReadySceneForDailyMission();
        }
        else
        {
            ShowIsPayGemToPlayMenu();
        }
    }
    
    void ShowGameReadySceneForDailyMission()
    {   
         
        // Callers reach this from Normal (JoinActive01BtnPress) or from the pay-gem prompt state
        // (PayGemToGameForActive01), so the guard only stops a repeat while the ready menu is
        // already current.
        if (activitysListMenuManager.Instance.currDailyMissionPageShowState == DailyMissionPageShowState.ShowGameReadyMenu)
        {
            return;
        }
        activitysListMenuManager.Instance.currDailyMissionPageShowState = DailyMissionPageShowState.ShowGameReadyMenu;
        
        dailyMissionActivityMenuObj.SetActive(false);
        activitysListMenuManager.Instance.HidePageBtnsAndArrowBtns();
        
        gameReadyMenuObjForActive01.SetActive(true);

        // Hides the map objects and the exchange menu behind the ready menu. CloseGameReadyScene
        // shows both again.
        mainMenu.Instance.bigSelectSceneObj.GetComponent<MapScrollControl>().SetMap03MaObjsShowOrNot(false);
        exchangeMenuObj.SetActive(false);
        gameReadyMenuObjForActive01.GetComponent<GameReadyMenuForActive>().InitSelectPcPart();
        activitysListMenuManager.Instance.PlayWindowSound();
    }
    
    void JumpToGameForActive01()
    {
        activitysListMenuManager.Instance.currDailyMissionPageShowState = DailyMissionPageShowState.Normal;
        
        GameDate.bigLevelIndex = -1;
        // One play is used up before leaving. For example, a play bought in
        // PayGemToGameForActive01 raises the count from 0 to 1, and it ends back at 0 here.
        hasFreeChanceNum -= 1;
        GameDate.SetActive01Times(hasFreeChanceNum);
        UpdateHasFreeChanceNumPart();

        GameDate.CheckIsStoreBuriedPointForOneActive(0);
        
        // Invoke calls JumpToGame by its name after 0.1 s, so renaming that method would stop the
        // jump without any compile error.
        Invoke("JumpToGame", 0.1f);
    }

    void JumpToGame()
    {
        // Sets GameDate's scene state (last scene Main, current scene BigLv) before the
        // asynchronous load of the scene named loading.
        GameDate.SetCurrBigLvShowState(GameDate.BigLvShowState.Normal);
        GameDate.SetLastSceneIndex(GameDate.SceneName.Main);
        GameDate.SetCurrentSceneIndex(GameDate.SceneName.BigLv);
        GameDate.nowLevel = "mainMenu";
        Application.LoadLevelAsync("loading");
    }
    
    void CloseGameReadyScene()
    {
        gameReadyMenuObjForActive01.SetActive(false);

        
        mainMenu.Instance.bigSelectSceneObj.GetComponent<MapScrollControl>().SetMap03MaObjsShowOrNot(true);
        exchangeMenuObj.SetActive(true);
        activitysListMenuManager.Instance.currDailyMissionPageShowState = DailyMissionPageShowState.Normal;
        
        activitysListMenuManager.Instance.PlayCancelSound();
        dailyMissionActivityMenuObj.SetActive(true);
        activitysListMenuManager.Instance.ShowPageBtnsAndArrowBtns();
    }
    
    
    void ShowIsPayGemToPlayMenu()
    {
        activitysListMenuManager.Instance.currDailyMissionPageShowState = DailyMissionPageShowState.ShowIsPayGemToGetChanceMenu;
        activitysListMenuManager.Instance.HidePageBtnsAndArrowBtns();
        
        // The prompt is built once and parented two levels above infoTextObj, and its buttons use
        // the page camera. The event subscriptions happen only inside this branch, so showing the
        // prompt again adds no duplicate handlers.
        if (isPayGemToGetChanceMenuObj == null)
        {
            isPayGemToGetChanceMenuObj = Instantiate(Resources.Load("isPayForGameMenu")) as GameObject;
            isPayGemToGetChanceMenuObj.transform.parent = infoTextObj.transform.parent.parent;
            isPayGemToGetChanceMenuObj.transform.localPosition = new Vector3(0, -213, -65);
            
            isPayGemToGetChanceMenuObj.GetComponent<isPayGemToPlayActive01Menu>().InitSelf(activitysListMenuManager.Instance.pageCameraObj.GetComponent<tk2dCamera>().camera);
            isPayGemToGetChanceMenuObj.GetComponent<isPayGemToPlayActive01Menu>().okForPayGemBtnPressEvent += PayGemToGameForActive01;
            isPayGemToGetChanceMenuObj.GetComponent<isPayGemToPlayActive01Menu>().closeIsPayGemMenuEvent += CloseIsPayGemToGetChanceMenu;
        }
        
        isPayGemToGetChanceMenuObj.SetActive(true);
    }

    void PayGemToGameForActive01()
    {
        // The page buttons are restored first in both branches. The failure branch hides them
        // again if it shows the low-gem tip.
        activitysListMenuManager.Instance.ShowPageBtnsAndArrowBtns();
        if (GameDate.CheckIsGemEnoughToPayForJoinActive01())
        {
            isPayGemToGetChanceMenuObj.SetActive(false);
            activitysListMenuManager.Instance.UpdateTotalGem();

            // On success one play is added, for example 0 becomes 1, and it is stored. The state
            // is still ShowIsPayGemToGetChanceMenu at this point, so
            // ShowGameReadySceneForDailyMission's guard lets the ready menu open.
            hasFreeChanceNum += 1;
            GameDate.SetActive01Times(hasFreeChanceNum);
            UpdateHasFreeChanceNumPart();

            ShowGameReadySceneForDailyMission();
        }
        else
        {
            // The state is left as it is here. The tip's OK or Cancel handler resets it to Normal.
            isPayGemToGetChanceMenuObj.SetActive(false);
            activitysListMenuManager.Instance.PlayWindowSound();
            
            if (lessMoneyTipMenuObj != null)
            {
                activitysListMenuManager.Instance.HidePageBtnsAndArrowBtns();
                 lessMoneyTipMenuObj.SetActive(true);
            }
        }
    }

    void CloseIsPayGemToGetChanceMenu()
    {
        isPayGemToGetChanceMenuObj.SetActive(false);
        activitysListMenuManager.Instance.currDailyMissionPageShowState = DailyMissionPageShowState.Normal;
        activitysListMenuManager.Instance.PlayCancelSound();
        activitysListMenuManager.Instance.ShowPageBtnsAndArrowBtns();
    }

    /// <summary>
    /// Closes the tip, returns to Normal and asks the manager to leave the activity list for the
    /// shop scene.
    /// </summary>
    void OkBtnPressInLessMenu()
    {
        lessMoneyTipMenuObj.SetActive(false);
        activitysListMenuManager.Instance.PlayWindowSound();
        
        activitysListMenuManager.Instance.currDailyMissionPageShowState = DailyMissionPageShowState.Normal;
        activitysListMenuManager.Instance.ShowPageBtnsAndArrowBtns();
        activitysListMenuManager.Instance.CloseActivityListMenuAndShowShopScene();
    }
    
    void CancelBtnPressInLessMenu()
    {
        // Closes the tip and returns to Normal without leaving the page.
        lessMoneyTipMenuObj.SetActive(false);
        activitysListMenuManager.Instance.PlayCancelSound();

        activitysListMenuManager.Instance.currDailyMissionPageShowState = DailyMissionPageShowState.Normal;
        activitysListMenuManager.Instance.ShowPageBtnsAndArrowBtns();
    }
}
