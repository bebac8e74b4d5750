/*
 * Runs the mystery shop screen: Start looks up the shop activity, fills each slot's icon, price
 * and quantity from it, hooks the top bar's three add buttons and sets the two description lines.
 * Each buy handler checks the player's gems against its slot price, then adds the slot's item to
 * the bag, subtracts the price, refreshes the top bar and shows a success window. The prices, Num
 * and Propid arrays filled by InitInfo are state shared with the buy handlers by slot index, so
 * InitInfo must run before any purchase.
 */
using UnityEngine;

public class mysteryShopControl : MonoBehaviour {
    public AudioClip buyFailSound;
    public AudioClip buySuccessSound;

    public delegate void closeMenuBtnHandleEvent();
    public event closeMenuBtnHandleEvent closeMenuBtnEvent;

    public GameObject[] secretShop_icon;
    public GameObject[] secretShop_price;
    public GameObject[] secretShop_Num;

    private GameObject diamondAndPower_UI;

    void Start() {
        // FindChild looks only among direct children; the TopUI found here serves both the
        // subscriptions below and the gem refresh after each purchase.
        diamondAndPower_UI = transform.FindChild("TopUI_bycsf").gameObject;
        InitInfo();

        diamondAndPower_UI.GetComponent<TopUI>().addGemAction += addGems;
        diamondAndPower_UI.GetComponent<TopUI>().addPowerAction += addPower;
        diamondAndPower_UI.GetComponent<TopUI>().addNutrientAction += addNutrient;

        transform.Find("mysteryShopInfo/bg_bottom_word/describ1").GetComponent<TextMesh>().text = mulLanguageTextData.des1_mysteryShop;
        transform.Find("mysteryShopInfo/bg_bottom_word/describ2").GetComponent<TextMesh>().text = mulLanguageTextData.des2_mysteryShop;
    }

    /// <summary>
    /// Each top-bar action hands control to mainMenu and then destroys this shop, so the shop does
    /// not remain under the page it opens; addNutrient opens the same IAP page as addGems.
    /// </summary>
    private void addGems() {
        mainMenu.Instance.SetBigLvSceneStateShowShopAddIapPage();
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
    }

    private void addPower() {
        mainMenu.Instance.SetBigLvSceneStateShowShopAddPowerPage();
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
    }

    private void addNutrient() {
        mainMenu.Instance.SetBigLvSceneStateShowShopAddIapPage();
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
    }

    private int[] prices;
    private int[] Num;
    private int[] Propid;

    void InitInfo() {
        SecretShopMarketActivity seActivity = TActivityManager.Instance.GetSecretShopActivity();
        int shopItemListCount = seActivity.GetShopListCount();
        prices = new int[shopItemListCount];
        Num = new int[shopItemListCount];
        Propid = new int[shopItemListCount];
        for (int i = 0; i < shopItemListCount; i++) {
            // Shop items are fetched with a 1-based index while the local arrays are 0-based, so
            // slot i shows item i + 1. Only the first entry of each ItemList is shown and sold,
            // and secretShop_icon, secretShop_price and secretShop_Num must each hold at least as
            // many elements as the activity has items.
            SecretShopItem secretItem = seActivity.GetShopItem(i + 1);
            SecretShopItem.SShopItem[] sItem = secretItem.ItemList;
            string itemName = PropBaseDataClass.Instance.getPropData(sItem[0].Id)._iconName;
            secretShop_icon[i].GetComponent<tk2dSprite>().SetSprite(itemName);
            secretShop_price[i].GetComponent<numsDsp>().SetNumsArrFromHighToLow(secretItem.Percent, false);
            // The slot price comes from the item's Percent field, the same number drawn as its
            // price.
            prices[i] = secretItem.Percent;
            Num[i] = sItem[0].Num;
            Propid[i] = sItem[0].Id;
            secretShop_Num[i].GetComponent<numsDsp>().SetNumsArrFromHighToLow(Num[i], false);
        }
    }
     
    void btnBackPressed() {
        // The event is invoked without a null check, so a handler must be attached before the back
        // button is used.
        closeMenuBtnEvent();
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Handles slot 0; the _2 to _4 handlers do the same for indices 1 to 3, so all four need at
    /// least that many shop items. The item is added before the gems are taken, and the display
    /// refresh comes last.
    /// </summary>
    void buyMysteryShop_1() {
        if (isCanBuy(prices[0])) {
            secretShop_icon[0].GetComponent<AudioSource>().PlayOneShot(buySuccessSound);
            BagControls.updateBagData((PropBaseDataClass.PropID)Propid[0], Num[0]);
            BagControls.updateBagData(PropBaseDataClass.PropID.gemStone, -prices[0]);
            deductDiamond();
            buySuccess(PropBaseDataClass.Instance.getPropData(Propid[0]).PropBaseData_iconName, Num[0]);
        }
        else {
            secretShop_icon[0].GetComponent<AudioSource>().PlayOneShot(buyFailSound);
        }
    }

    void buyMysteryShop_2() {
        if (isCanBuy(prices[1])) {
            secretShop_icon[1].GetComponent<AudioSource>().PlayOneShot(buySuccessSound);
            BagControls.updateBagData((PropBaseDataClass.PropID)Propid[1], Num[1]);
            BagControls.updateBagData(PropBaseDataClass.PropID.gemStone, -prices[1]);
            deductDiamond();
            buySuccess(PropBaseDataClass.Instance.getPropData(Propid[1]).PropBaseData_iconName, Num[1]);
        }
        else {
            secretShop_icon[1].GetComponent<AudioSource>().PlayOneShot(buyFailSound);
        }
    }

    void buyMysteryShop_3() {
        if (isCanBuy(prices[2])) {
            secretShop_icon[2].GetComponent<AudioSource>().PlayOneShot(buySuccessSound);
            BagControls.updateBagData((PropBaseDataClass.PropID)Propid[2], Num[2]);
            BagControls.updateBagData(PropBaseDataClass.PropID.gemStone, -prices[2]);
            deductDiamond();
            buySuccess(PropBaseDataClass.Instance.getPropData(Propid[2]).PropBaseData_iconName, Num[2]);
        }
        else {
            secretShop_icon[2].GetComponent<AudioSource>().PlayOneShot(buyFailSound);
        }
    }

    void buyMysteryShop_4() {
        if (isCanBuy(prices[3])) {
            secretShop_icon[3].GetComponent<AudioSource>().PlayOneShot(buySuccessSound);
            BagControls.updateBagData((PropBaseDataClass.PropID)Propid[3], Num[3]);
            BagControls.updateBagData(PropBaseDataClass.PropID.gemStone, -prices[3]);
            deductDiamond();
            buySuccess(PropBaseDataClass.Instance.getPropData(Propid[3]).PropBaseData_iconName, Num[3]);
        }
        else {
            secretShop_icon[3].GetComponent<AudioSource>().PlayOneShot(buyFailSound);
        }
    }

    /// <summary>
    /// 判断钻石是否足够
    /// </summary>
    private bool isCanBuy(int needDiamond) {
        int diamond = BagControls.getBagData(PropBaseDataClass.PropID.gemStone);

        // An exact match passes: with 30 gems and a price of 30 the purchase goes ahead and leaves
        // 0.
        if (diamond >= needDiamond) {
            return true;
        }

        return false;
    }
    /// <summary>
    /// 刷新钻石显示
    /// </summary>
    private void deductDiamond() {
        // Only redraws the top bar's gem count; the gems are removed by the updateBagData call
        // before it, so it must follow that call to show the new total.
        diamondAndPower_UI.GetComponent<TopUI>().UpdateGem();
    }

    private GameObject buySuccessWindow;

    /// <summary>
    /// 购买成功
    /// </summary>
    /// <param name="iconName"></param>
    /// <param name="getSpNum"></param>
    private void buySuccess(string iconName , int getSpNum) {
        // Created once and reused; Unity's equality treats a destroyed object as null, so if the
        // window has been destroyed a new one is loaded. Its local z is set to -25 while x and y
        // are kept.
        if (buySuccessWindow == null) {
            buySuccessWindow = Instantiate(Resources.Load("propBuySuccessMenuPfb")) as GameObject;
        }
        buySuccessWindow.transform.localPosition = new Vector3(buySuccessWindow.transform.localPosition.x, buySuccessWindow.transform.localPosition.y,-25);
        buySuccessWindow.GetComponent<propBuySuccessMenu>().playCancelSoundEvent += activitysListMenuManager.Instance.PlayCancelSound;
        buySuccessWindow.GetComponent<propBuySuccessMenu>().InitPropSuccessMenu(iconName, getSpNum);  
    }
}
