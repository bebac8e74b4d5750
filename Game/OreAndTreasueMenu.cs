/*
 * Shows the reward for a mined ore or a treasure box and keeps the bag, map state and gem totals
 * in step. ShowMenuByProductId stores the product id and its count, then goes one of two ways. A
 * gem ore goes straight to ShowOreMenu, which grants the reward and removes the map button. A
 * treasure first shows a confirm panel. SureToOpenTreasureBtnPress charges gems from BagControls
 * and then runs the same ShowOreMenu path, or shows the not-enough panel instead. The close
 * handlers hide all three panels and raise the normal-state event.
 */
using UnityEngine;

public class OreAndTreasueMenu : MonoBehaviour
{
    public GameObject isOpenTMenuObj;
    public GameObject oneValueMenuObj;
    public GameObject closeOneValueMenuBtnObj;
    public GameObject lessMoneyForTMenuObj;

    public GameObject xSignObj;
    public GameObject numsObj;
    public GameObject oreIcoObj;

    public AudioClip giftS;

    private GameObject theOreOrTreasureBtnObj;

    /// <summary>
    /// Set by ShowMenuByProductId and kept after the panel closes. CheckIsShowRewardForRandomYfBag
    /// reads productId again when the reward panel is closed.
    /// </summary>
    private int productId;
    private int productNums;

    public Camera theMainCamera;

    /// <summary>
    /// Every event here is invoked without a null check, so each needs a subscriber before any
    /// method that raises it runs.
    /// </summary>
    public delegate void setBigLvStateNormalHandleEvent();
    public event setBigLvStateNormalHandleEvent setBigLvStateNormalEvent;
    public delegate void setBigLvStateShopHandleEvent();
    public event setBigLvStateShopHandleEvent setBigLvStateShopEvent;
    public delegate void updateBigLvStateGetOreHandleEvent();
    public event updateBigLvStateGetOreHandleEvent setBigLvStateGetOreEvent;
    public delegate void updateBigLvStateGetTreasureHandleEvent();
    public event updateBigLvStateGetTreasureHandleEvent setBigLvStateGetTreasureEvent;

    public delegate void updateTotalGemHandleEvent();
    public event updateTotalGemHandleEvent updateTotalGemEvent;

    public delegate void closeChildMenuPlaySoundHandleEvent();
    public event closeChildMenuPlaySoundHandleEvent closeChildMenuPlaySoundEvent;

    public delegate void showChildMenuPlaySoundHandleEvent();
    public event showChildMenuPlaySoundHandleEvent showChildMenuPlaySoundEvent;

    /// <summary>
    /// A null button argument leaves the previously stored button reference in place. After
    /// Destroy, Unity's == treats that object as null, so DestroyTheOreOrTreasureBtn then returns
    /// early.
    /// </summary>
    public void ShowMenuByProductId(int theProductId, GameObject oreOrTreasureBtnObj)
    {
        productId = theProductId;
        productNums = GetProductNumsById(productId);
        if (oreOrTreasureBtnObj != null)
        {
            theOreOrTreasureBtnObj = oreOrTreasureBtnObj;
        }

        if (OreDate.IsGemOre(productId))
        {
            ShowOreMenu();
        }
        else
        {
            ShowTreasureMenu();
        }
    }

    private void UpdateAllShowGemObjs()
    {
        updateTotalGemEvent();
    }

    /// <summary>
    /// Product ids are 1-based: id 1 reads index 0 of productNumsArr_whole. Id 0 or an id past the
    /// array's length throws IndexOutOfRangeException.
    /// </summary>
    private int GetProductNumsById(int productId)
    {
        int theId = productId - 1;
        return OreDate.productNumsArr_whole[theId];
    }

    /// <summary>
    /// The reward is added before the nutrient total is refreshed, so the scene shows the new
    /// amount. The button is destroyed before the get-ore state event is raised.
    /// </summary>
    private void ShowOreMenu()
    {
        isOpenTMenuObj.SetActive(false);
        oneValueMenuObj.SetActive(true);
        lessMoneyForTMenuObj.SetActive(false);

        showChildMenuPlaySoundEvent();

        SetSpt();
        numsObj.GetComponent<numsDsp>().SetNumsArrFromHighToLow(productNums, false);

        UpdateRewardNums(productId);

        mainMenu.Instance.UpdateTotalNutrientInBigLvScene();
        
        DestroyTheOreOrTreasureBtn();
        setBigLvStateGetOreEvent();
    }

    /// <summary>
    /// The x position shifts right by 12 for each digit fewer than six. A count of 250 has 3
    /// digits, giving -76 + 12 × 3 = -40; a 6-digit count stays at -76.
    /// </summary>
    private void SetNumsAndXSignPos()
    {
        int theNumsLength = productNums.ToString().Length;
        xSignObj.transform.localPosition = new Vector3(-76f + 12f*(6 - theNumsLength), xSignObj.transform.localPosition.y, xSignObj.transform.localPosition.z);
    }

    private void ShowTreasureMenu()
    {
        isOpenTMenuObj.SetActive(true);
        oneValueMenuObj.SetActive(false);
        lessMoneyForTMenuObj.SetActive(false);

        setBigLvStateGetTreasureEvent();
    }

    private void DestroyTheOreOrTreasureBtn()
    {
        if (theOreOrTreasureBtnObj == null)
        {
            return;
        }

        // Only oreNo 1 to 4 set a taken flag; any other number just destroys the button.
        int theOreNo = theOreOrTreasureBtnObj.GetComponent<oreOrTreasurePfb>().oreNo;
        if (theOreNo == 1)
        {
            OreDate.SetHasTakenUpdateOre1Sign(true);
        }
        else if (theOreNo == 2)
        {
            OreDate.SetHasTakenUpdateOre2Sign(true);
        }
        else if (theOreNo == 3)
        {
            OreDate.SetHasTakenUpdateOre3Sign(true);
        }
        else if (theOreNo == 4)
        {
            OreDate.SetHasTakenUpdateOre4Sign(true);
        }

        Destroy(theOreOrTreasureBtnObj);
    }

    private void SetSpt()
    {
        string theSptName = OreDate.GetOreOrTIcoName(productId, true);
        oreIcoObj.GetComponent<tk2dSprite>().spriteId = oreIcoObj.GetComponent<tk2dSprite>().GetSpriteIdByName(theSptName);
    }

    private void UpdateRewardNums(int theOreProductId)
    {
        OreDate.AddOneOreOrTreasureReward(theOreProductId);

        // Only gem ores raise the gem event here. A treasure reaches this point after
        // SureToOpenTreasureBtnPress has already raised it for the gem payment.
        if (OreDate.IsGemOre(theOreProductId))
        {
            updateTotalGemEvent();
        }
    }

    private void PlaySoundOfOpenOreBox()
    {
        GameDate.PlaySound(this.gameObject.audio, giftS);
    }

    private void SureToOpenTreasureBtnPress()
    {
        CloseTutorialForCanClose();

        int totalGemNums = BagControls.getBagData(PropBaseDataClass.PropID.gemStone);
        // Having exactly the price counts as enough. With 30 gems and a price of 20, 10 is written
        // back to the bag and the reward panel opens.
        if (totalGemNums >= OreDate.treasureOpenPrice)
        {
            PlaySoundOfOpenOreBox();

            int usedGemNums = 1 * OreDate.treasureOpenPrice;
            totalGemNums -= usedGemNums;
            BagControls.setBagData(PropBaseDataClass.PropID.gemStone, totalGemNums);
            updateTotalGemEvent();

            ShowOreMenu();
        }
        else
        {
            showChildMenuPlaySoundEvent();

            lessMoneyForTMenuObj.SetActive(true);
        }
    }

    public void CloseToOpenTreasureBtnPress()
    {
        CloseTutorialForCanClose();

        setBigLvStateNormalEvent();

        isOpenTMenuObj.SetActive(false);
        oneValueMenuObj.SetActive(false);
        lessMoneyForTMenuObj.SetActive(false);
    }

    public void CloseOneValueBtnPress()
    {
        CloseTutorialForCanClose();

        isOpenTMenuObj.SetActive(false);
        oneValueMenuObj.SetActive(false);
        lessMoneyForTMenuObj.SetActive(false);

        setBigLvStateNormalEvent();

        CheckIsShowRewardForRandomYfBag();
    }

    private void SureToShopBtnPress()
    {
        CloseTutorialForCanClose();

        isOpenTMenuObj.SetActive(false);
        oneValueMenuObj.SetActive(false);
        lessMoneyForTMenuObj.SetActive(false);

        // The stored show state is reset to Normal directly, then the shop event lets listeners
        // switch to the shop.
        GameDate.SetCurrBigLvShowState(GameDate.BigLvShowState.Normal);
        setBigLvStateShopEvent();
    }

    public void closeLessMenuBtnPress()
    {
        CloseTutorialForCanClose();

        closeChildMenuPlaySoundEvent();

        lessMoneyForTMenuObj.SetActive(false);
    }

    private void CheckIsShowRewardForRandomYfBag()
    {
        // A nutrient bag drew its nutrients into GameDate.RandomYfArr: the machine shows them over the map.
        if ((productId == OreDate.productIdArr_smallBagYf || productId == OreDate.productIdArr_bigBagYf) && GameObject.Find("randomYfBagGetMenu") != null)
        {
            GameObject.Find("randomYfBagGetMenu").GetComponent<randomYfBagGetMenu>().InitSelf(theMainCamera, null, null);
        }
    }

    private void CloseTutorial()
    {
        if (tutorialPfb.isShowingTutorial)
        {
            if (GameObject.Find("tutorialPfb") != null)
            {
                GameObject tutorialObj = GameObject.Find("tutorialPfb");
                tutorialObj.GetComponent<tutorialPfb>().CloseTutorial();
            }
        }
    }

    /// <summary>
    /// Tutorials close only while their can-close flag is set, so a press leaves any other tutorial
    /// open.
    /// </summary>
    private void CloseTutorialForCanClose()
    {
        if (tutorialPfb.IsShowingCanCloseTutorial)
        {
            CloseTutorial();
        }
    }
}
