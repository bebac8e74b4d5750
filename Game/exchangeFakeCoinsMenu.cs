/*
 * Builds the daily mission activity's fake-coin exchange menu and carries out the exchanges.
 * InifSelf runs once: it reads the accumulated and single-game fake-coin counts from GameDate,
 * creates the reward popup, and calls SetVabs. SetVabs reads exchange entries 1 to 8 and splits
 * them by Type into two groups. Prop-or-gem slots are paid from the accumulated total, and
 * single-game slots are unlocked by one game's coins. It then fills in the icons and labels and
 * enables or greys out each button. Button handlers turn their 1-based number into a slot, grant
 * the item through GameDate, refresh the buttons and show the popup. Prop exchanges also raise
 * showChange.
 */
using UnityEngine;

public class exchangeFakeCoinsMenu : MonoBehaviour
{
	public GameObject[] propOrGemIcoSptArr;
	
	public GameObject[] propOrGemIcoSptArr_1;
	
	public GameObject[] propOrGemNameTextArr;
	
	public GameObject[] propOrGemNeedFakeCoinNumTextArr;
	
	public GameObject[] propExchangeBtnArr;

	public GameObject[] canGetGemsNumArr;

	/// <summary>
	/// Parallel arrays indexed by prop slot, sized to propOrGemIcoSptArr.Length and filled in the
	/// order the Type 1 entries appear.
	/// </summary>
	private int[] propOrGemIdArr;
	private int[] propOrGemNumForExchangeArr;
	private int[] propOrGemNeedFakeCoinNumArr;
	
	public GameObject[] onceGameFakeCoinCanExchangeNumObjsArr;
	
	public GameObject[] onceGameFakeCoinExchangeBtnArr;
	/// <summary>
	/// Parallel arrays indexed by single-game slot, sized to
	/// onceGameFakeCoinCanExchangeNumObjsArr.Length.
	/// </summary>
	private int[] onceGameRewardIdArr;
	private int[] onceGameRewardNumForExchangeArr;
	private int[] onceGameRewardNeedFakeCoinNumArr;
	private int[] oneGameRewardCanGetGemsNum;
    
	private GameObject getRewardMenuObj;
	
	private bool hasInit = false;
	/// <summary>
	/// Read once in InifSelf. totalFakeCoins is then kept up to date locally and stored after each
	/// prop exchange, while onceGameFakeCoins is never changed here.
	/// </summary>
	private int  totalFakeCoins = 0;
	private int onceGameFakeCoins = 0;
	private Transform myTrans;

    public void InifSelf( )
    {
        // Later calls neither re-read the coin counts nor rebuild the slots.
        if (!hasInit)
        {
            myTrans = transform;
            hasInit = true;
            totalFakeCoins = GameDate.GetFakeCoin01ForAddUp();
            onceGameFakeCoins = GameDate.GetFakeCoin01ForOnce();
            InitGetRewardMenu();
            SetVabs();
        }
    }
    
    void InitGetRewardMenu()
    {
        if (getRewardMenuObj == null)
        {
            getRewardMenuObj = Instantiate(Resources.Load("propBuySuccessMenuPfb")) as GameObject;
            getRewardMenuObj.transform.parent = myTrans;
            getRewardMenuObj.transform.localPosition = new Vector3(0, 0, -6);
            // The popup takes its input camera from the first exchange button, so
            // propExchangeBtnArr must have at least one element.
            getRewardMenuObj.GetComponent<propBuySuccessMenu>().theBtnViewCamera = propExchangeBtnArr[0].GetComponent<tk2dButton>().viewCamera;
            getRewardMenuObj.GetComponent<propBuySuccessMenu>().playCancelSoundEvent += activitysListMenuManager.Instance.PlayCancelSound;
        }
        
        getRewardMenuObj.SetActive(false);
    }

    void ShowRewardMenu(string propOrGemIcoSptName, int propOrGemNum)
    {
        if (getRewardMenuObj == null)
        {
            InitGetRewardMenu();
        }
        
        getRewardMenuObj.SetActive(true);
        getRewardMenuObj.GetComponent<propBuySuccessMenu>().InitPropSuccessMenu(propOrGemIcoSptName, propOrGemNum);
    }

    void SetVabs()
    {
        int propOrGemCount = propOrGemIcoSptArr.Length;
		propOrGemIdArr = new int[propOrGemCount];
		propOrGemNumForExchangeArr = new int[propOrGemCount];
		propOrGemNeedFakeCoinNumArr = new int[propOrGemCount];

        int tempCount = 0;
		 int onceGameRewardCount = onceGameFakeCoinCanExchangeNumObjsArr.Length;
		 onceGameRewardIdArr = new int[onceGameRewardCount];
		 onceGameRewardNumForExchangeArr = new int[onceGameRewardCount];
		 onceGameRewardNeedFakeCoinNumArr = new int[onceGameRewardCount];
		 oneGameRewardCanGetGemsNum = new int[onceGameRewardCount];

		  int tempCount_1 = 0;
        // Entries that are missing or have no items are skipped. Type 1 fills the next prop slot
        // and Type 2 the next single-game slot, and only the first item of each entry is used. For
        // example, Types 1,2,1,2,1,2,1,2 put entries 1,3,5,7 into prop slots 0 to 3 and entries
        // 2,4,6,8 into single-game slots 0 to 3. The activity must not supply more entries of a
        // type than there are slots for it.
        for (int i = 0; i < 8;i++)
        {
			int tempIndex = i+1;
            DailyMissonExchange tempExchang = activitysListMenuManager.Instance.theDailMissionActivity.GetExchange(tempIndex);
			if (tempExchang!= null && tempExchang.ExchangeItemList != null && tempExchang.ExchangeItemList.Length > 0)
            {
                if (tempExchang.Type == 1)
                {//道具或钻石兑换
                    propOrGemIdArr[tempCount] = tempExchang.ExchangeItemList[0].Id;
                    propOrGemNumForExchangeArr[tempCount] = tempExchang.ExchangeItemList[0].Num;
                    propOrGemNeedFakeCoinNumArr[tempCount] = tempExchang.Num;
                    tempCount += 1;
                }
                else if (tempExchang.Type == 2)
                {//单局红包币兑换
                    onceGameRewardIdArr[tempCount_1] = tempExchang.ExchangeItemList[0].Id;
                    onceGameRewardNumForExchangeArr[tempCount_1] = tempExchang.ExchangeItemList[0].Num;
                    onceGameRewardNeedFakeCoinNumArr[tempCount_1] = tempExchang.Num;
                    tempCount_1 += 1;
                }
            }
        }

        // A slot with no matching entry keeps id 0, count 0 and cost 0, and is still drawn.
        for (int i = 0; i < propOrGemCount; i++)
        {
            string propIcoSprteNameStr = GameDate.GetOneWebRewardIcoSptName(propOrGemIdArr[i]);
            string propOrGemNameStr = GameDate.GetOneWebRewardNameStr(propOrGemIdArr[i], propOrGemNumForExchangeArr[i]);
            string neeFakeCoinTextStr = GameDate.GetOneRewardNeedFakeCoinTextStr(propOrGemNeedFakeCoinNumArr[i]);
            
            propOrGemIcoSptArr[i].GetComponent<tk2dSprite>().spriteId = propOrGemIcoSptArr[i].GetComponent<tk2dSprite>().GetSpriteIdByName(propIcoSprteNameStr);
            propOrGemNameTextArr[i].GetComponent<TextMesh>().text = propOrGemNameStr;
            propOrGemNeedFakeCoinNumTextArr[i].GetComponent<TextMesh>().text = neeFakeCoinTextStr;
        }

        for (int i = 0; i < onceGameRewardCount; i++)
        {
            int CurrentForNum = onceGameRewardNumForExchangeArr[i];
            int currNeedFakeCoin = onceGameRewardNeedFakeCoinNumArr[i];
            onceGameFakeCoinCanExchangeNumObjsArr[i].GetComponent<TextMesh>().text = currNeedFakeCoin.ToString();
            canGetGemsNumArr[i].GetComponent<numsDsp>().SetNumsArr(CurrentForNum);
            string itemNameStr = GameDate.GetOneWebRewardIcoSptName(onceGameRewardIdArr[i]);
            
            propOrGemIcoSptArr_1[i].GetComponent<tk2dSprite>().spriteId = propOrGemIcoSptArr_1[i].GetComponent<tk2dSprite>().GetSpriteIdByName(itemNameStr);
        }

        UpdatePropExchangeBtnBgArrAndBtnState();
        UpdateOnceGameFakeCoinExchangeBtnBgArrAndBtnState();
    }

    void UpdatePropExchangeBtnBgArrAndBtnState()
    {
        if (propExchangeBtnArr == null)
        {
            return;
        }

        // A prop button is enabled only while the accumulated total covers its cost. For example,
        // a total of 50 enables a 40-coin slot and greys an 80-coin slot with the bt_ty03 sprite.
        for (int i = 0; i < propExchangeBtnArr.Length; i++)
        {
            int currNeedFakeCoin = propOrGemNeedFakeCoinNumArr[i];
            bool isBtnEnable = false;
            string bgBtnSpName = "bt_ty17";
            if (totalFakeCoins >= currNeedFakeCoin)
            {
                isBtnEnable = true;
                bgBtnSpName = "bt_ty17";
            }
            else
            {
                isBtnEnable = false;
                bgBtnSpName = "bt_ty03";
            }

            propExchangeBtnArr[i].GetComponent<tk2dSlicedSprite>().spriteId = propExchangeBtnArr[i].GetComponent<tk2dSlicedSprite>().GetSpriteIdByName(bgBtnSpName);
            propExchangeBtnArr[i].GetComponent<tk2dButton>().enabled = isBtnEnable;
        }
        activitysListMenuManager.Instance.UpdateTotalGem();
    }

    void UpdateOnceGameFakeCoinExchangeBtnBgArrAndBtnState()
    {
        if (onceGameFakeCoinExchangeBtnArr == null)
        {
            return;
        }

        for (int i = 0; i < onceGameFakeCoinExchangeBtnArr.Length; i++)
        {
            int currNeedFakeCoin = onceGameRewardNeedFakeCoinNumArr[i];
            bool isBtnEnable = false;
            string bgBtnSpName = "bt_ty17";
            
            // A single-game slot unlocks when one game's coins reach its cost and it has not been
            // taken in this activity period. The unlock is stored as an enable sign, so the button
            // stays enabled on later refreshes until claimed, even if onceGameFakeCoins no longer
            // qualifies.
            bool isEnableOnce = false;
            if (onceGameFakeCoins >= currNeedFakeCoin)
            {
                if (!GameDate.GetOneRewardExchangeHasTakenForActive01(i))
                {
                    isEnableOnce = true;
                    GameDate.SetOneRewardExchangeEnableSign(i, true);
                }
            }
            if (isEnableOnce || GameDate.GetOneRewardExchangeEnableSign(i))
            {
                isBtnEnable = true;
                bgBtnSpName = "bt_ty17";
            }
            else
            {
                isBtnEnable = false;
                bgBtnSpName = "bt_ty03";
            }

            onceGameFakeCoinExchangeBtnArr[i].GetComponent<tk2dSlicedSprite>().spriteId = onceGameFakeCoinExchangeBtnArr[i].GetComponent<tk2dSlicedSprite>().GetSpriteIdByName(bgBtnSpName);
            onceGameFakeCoinExchangeBtnArr[i].GetComponent<tk2dButton>().enabled = isBtnEnable;
        }
        activitysListMenuManager.Instance.UpdateTotalGem();
    }
	
	public delegate void CloseBtnPressHandleEvent();
    public event CloseBtnPressHandleEvent CloseBtnPressEvent;
    
    /// <summary>
    /// The event is invoked directly, so a subscriber must be attached before the close button can
    /// be pressed.
    /// </summary>
    void CloseBtnPress()
    {
        CloseBtnPressEvent();
    }

	public delegate void changeSpShowEvent();

	public event changeSpShowEvent showChange;
    
    /// <summary>
    /// These button callbacks pass slot numbers 1 to 4.
    /// </summary>
    void ExchangeBtn1Press()
    {
        ExchangeOneProp(1);
    }
    
    void ExchangeBtn2Press()
    {
        ExchangeOneProp(2);
    }

    void ExchangeBtn3Press()
    {
        ExchangeOneProp(3);
    }

    void ExchangeBtn4Press()
    {
        ExchangeOneProp(4);
    }

    void ExchangeOneProp(int tappedPropItemBtnId)
    {
        // The number becomes a 0-based index and the cost is deducted. This relies on
        // UpdatePropExchangeBtnBgArrAndBtnState having disabled buttons the player cannot afford.
        // For example, a total of 50 and a cost of 40 leave 10, which is stored.
        tappedPropItemBtnId -= 1;
        int currNeedFackCoin = propOrGemNeedFakeCoinNumArr[tappedPropItemBtnId];
        totalFakeCoins -= currNeedFackCoin;
        GameDate.SetTotalFakeCoins01(totalFakeCoins);

        GameDate.CheckIsStoreBuriedPointForOneActive(1);
        
        //it's time to get item for exchange
        if (AddPropOrGemForExchange(tappedPropItemBtnId))
        {
            activitysListMenuManager.Instance.UpdateTotalGem();
        }

        // Re-checks every prop button against the new total, so slots that are no longer
        // affordable grey out.
        UpdatePropExchangeBtnBgArrAndBtnState();

        BuriedPoint.CollectActivityShuCaiQiYuanDuiHuanPoint(tappedPropItemBtnId);
        
        int propOrGemId = propOrGemIdArr[tappedPropItemBtnId];
        string propOrGemSpName = GameDate.GetOneWebRewardIcoSptName(propOrGemId);
        int propOrGemNum = propOrGemNumForExchangeArr[tappedPropItemBtnId];

        ShowRewardMenu(propOrGemSpName, propOrGemNum);

		// Tells the subscriber, the daily mission page, to refresh its coin text. The event is
		// invoked directly, so a subscriber is required.
		showChange();
    }

    bool AddPropOrGemForExchange(int arrIndex)
    {
        int count = propOrGemNumForExchangeArr[arrIndex];
        int id = propOrGemIdArr[arrIndex];
        bool hasAdded = GameDate.AddPropOrGemForExchangeByTotalFakeCoins(id, count);
        
        return hasAdded;
    }

    void OnceGameFakeCoinBtn1Press()
    {
        ExchangeOneLevelFakeCoinReward(1);
    }
    
    void OnceGameFakeCoinBtn2Press()
    {
        ExchangeOneLevelFakeCoinReward(2);
    }

    void OnceGameFakeCoinBtn3Press()
    {
        ExchangeOneLevelFakeCoinReward(3);
    }

    void OnceGameFakeCoinBtn4Press()
    {
        ExchangeOneLevelFakeCoinReward(4);
    }
    
    void ExchangeOneLevelFakeCoinReward(int tappedGetRewardItemBtnId)
    {
        // No coins are spent here, because a single-game reward is earned by reaching the
        // threshold. Its enable sign is then cleared and it is marked taken, so it stays disabled
        // until a new activity period clears the taken flags.
        tappedGetRewardItemBtnId -= 1;
        GameDate.CheckIsStoreBuriedPointForOneActive(2);
        
        //it's time to get item or gems/props for exchange
        if (AddOnceGameRewardForExchagne(tappedGetRewardItemBtnId))
        {
            activitysListMenuManager.Instance.UpdateTotalGem();
        }
        
        //remove the enable Sign
        
        GameDate.SetOneRewardExchangeEnableSign(tappedGetRewardItemBtnId, false);
        GameDate.SetOneRewardExchangeHasTakenForActive01(tappedGetRewardItemBtnId);
        UpdateOnceGameFakeCoinExchangeBtnBgArrAndBtnState();

        // Offset by 4 so single-game slots report as 4 to 7, after the prop slots' 0 to 3.
        BuriedPoint.CollectActivityShuCaiQiYuanDuiHuanPoint(tappedGetRewardItemBtnId+4);
        
        int propOrGemId = onceGameRewardIdArr[tappedGetRewardItemBtnId];
        string propOrGemSpName = GameDate.GetOneWebRewardIcoSptName(propOrGemId);
        int propOrGemNum = onceGameRewardNumForExchangeArr[tappedGetRewardItemBtnId];

        ShowRewardMenu(propOrGemSpName, propOrGemNum);
    }

    bool AddOnceGameRewardForExchagne(int arrIndex)
    {
        int count = onceGameRewardNumForExchangeArr[arrIndex];
        int id = onceGameRewardIdArr[arrIndex];
        // Single-game rewards are granted through the same GameDate call as prop exchanges. Its
        // result only decides whether the gem display is refreshed.
        bool hasAdded = GameDate.AddPropOrGemForExchangeByTotalFakeCoins(id, count);
        
        return hasAdded; 
    }
}
