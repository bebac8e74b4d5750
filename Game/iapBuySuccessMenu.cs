/*
 * Confirmation popup shown after a purchase. InitIapSuccessMenu stores the product and any menus
 * to restore later, wires the buttons once, and fills the gem labels. It then shows only the icon
 * slot that GetIapIndexBy maps the product to; for the two special bags it also fills their
 * per-item counts. Other code sets the static isNeedShowDoubleRewardNums flag before Init; it
 * doubles the first gem label and every special-bag count, and Init clears it at the end.
 * OkBtnPress plays the cancel sound, may reactivate the saved menus depending on the scene, then
 * hides the popup.
 */
using UnityEngine;

public class iapBuySuccessMenu : MonoBehaviour
{
    public delegate void playCancelSoundHandleEvent();
    public event playCancelSoundHandleEvent playCancelSoundEvent;

    public GameObject greyBgObj;
    public GameObject okBtnObj;
    public GameObject[] iapIcoObjArr;
    public GameObject[] gemNumsLabelArr_android;
    public GameObject[] gemNumsLabelArr_ios;
    public GameObject[] chaoZhiBagRewardNumsObjArr_android;
    public GameObject[] chaoZhiBagRewardNumsObjArr_ios;
    public GameObject[] haoHuaBagRewardNumsObjArr_android;
    public GameObject[] haoHuaBagRewardNumsObjArr_ios;
    public Camera theBtnViewCamera;
    /// <summary>
    /// Static, so every instance shares it; it is read during InitIapSuccessMenu and reset there.
    /// </summary>
    public static bool isNeedShowDoubleRewardNums = false;


    private iapControl.IapProductNo successIapNo_;

    private bool hasInitSelf_ = false;

    /// <summary>
    /// Both may be null; they are reactivated on OK only for the special bags.
    /// </summary>
    private GameObject showRandomYfMenuObj_;
    private GameObject buyIapBagMenuObj_;

    public void InitIapSuccessMenu(iapControl.IapProductNo theIapProductNo, GameObject currMenuObj = null, GameObject theBuyIapBagMenuObj = null)
    {
        successIapNo_ = theIapProductNo;

        showRandomYfMenuObj_ = currMenuObj;
        buyIapBagMenuObj_ = theBuyIapBagMenuObj;

        if (!hasInitSelf_)
        {
            if (theBtnViewCamera != null)
            {
                greyBgObj.GetComponent<tk2dButton>().viewCamera = theBtnViewCamera;
                okBtnObj.GetComponent<tk2dButton>().viewCamera = theBtnViewCamera;
            }

            hasInitSelf_ = true;
        }

        // Runs before the flag is cleared below so that doubling still applies.
        InitGemNumLabels();
        int temp = GetIapIndexBy(successIapNo_);
        // If temp is not less than the icon count, for example 17 for GemBag5 with fewer than 18
        // icons, no icon is shown.
        for (int i = 0; i < iapIcoObjArr.Length; i++)
        {
            if (temp == i)
            {
                iapIcoObjArr[i].SetActive(true);
                if (successIapNo_ == iapControl.IapProductNo.SpecialBag_chaoZhi || successIapNo_ == iapControl.IapProductNo.SpecialBag_haoHua)
                {
                    SetChaoZhiOrHaoHuaBagRewardNums(successIapNo_);
                }


            }
            else
            {
                iapIcoObjArr[i].SetActive(false);
            }
        }

        // Clears the flag so the next Init shows single values unless it is requested again.
        isNeedShowDoubleRewardNums = false;

    }

    /// <summary>
    /// Fills only the _android labels. Label i reads iapControl.iapGemNumsArr[i], so that array
    /// must be at least as long. Only label 0 is doubled: if entry 0 were 60 and the flag set, it
    /// shows 120.
    /// </summary>
    private void InitGemNumLabels()
    {

        int doubleValue = isNeedShowDoubleRewardNums ? 2 : 1;

        for (int i = 0; i < gemNumsLabelArr_android.Length; i++)
        {
            int tempNums = iapControl.iapGemNumsArr[i];

            if (i == 0)
            {
                tempNums *= doubleValue;
            }

            gemNumsLabelArr_android[i].GetComponent<numsDsp>().SetNumsArrFromHighToLow(tempNums, false);
        }
    }

    /// <summary>
    /// Products not listed keep index 0, the same slot as SpecialBag_chaoZhi. UnlockMoGu also
    /// schedules ToPlayUnlockPcSound 0.1 s later through Invoke, which uses the method's name as a
    /// string, so renaming that method breaks the call.
    /// </summary>
    private int GetIapIndexBy(iapControl.IapProductNo theIapProductNo)
    {
        int theIndex = 0;
        Debug.Log("in UNITY_ANDROID");

        if (theIapProductNo == iapControl.IapProductNo.SpecialBag_chaoZhi)
        {
            theIndex = 0;
        }
        else if (theIapProductNo == iapControl.IapProductNo.SpecialBag_haoHua)
        {
            theIndex = 1;
        }
        else if (theIapProductNo == iapControl.IapProductNo.GemBag1)
        {
            theIndex = 2;
        }
        else if (theIapProductNo == iapControl.IapProductNo.GemBag2)
        {
            theIndex = 3;
        }
        else if (theIapProductNo == iapControl.IapProductNo.GemBag3)
        {
            theIndex = 4;
        }
        else if (theIapProductNo == iapControl.IapProductNo.GemBag4)
        {
            theIndex = 5;
        }
        else if (theIapProductNo == iapControl.IapProductNo.GemBag5)
        {
            theIndex = 17;
        }
        else if (theIapProductNo == iapControl.IapProductNo.GemBag6)
        {
            theIndex = 18;
        }
        else if (theIapProductNo == iapControl.IapProductNo.UnlockMoGu)
        {
            theIndex = 6;
            Invoke("ToPlayUnlockPcSound", 0.1f);
        }

        return theIndex;
    }

    private void ToPlayUnlockPcSound()
    {
        // Skips the sound when no mainMenu instance exists.
        if (mainMenu.Instance != null)
        {
            mainMenu.Instance.PlaySoundOfUnlockOnePc(5);
        }
    }

    /// <summary>
    /// Label i shows reward i of the matching bag times doubleValue. A null or empty label array
    /// returns early, and the reward array must be at least as long as the label array.
    /// </summary>
    private void SetChaoZhiOrHaoHuaBagRewardNums(iapControl.IapProductNo theIapProductNo)
    {
        int doubleValue = isNeedShowDoubleRewardNums ? 2 : 1;

        if (theIapProductNo == iapControl.IapProductNo.SpecialBag_chaoZhi)
        {
            if (chaoZhiBagRewardNumsObjArr_android == null || chaoZhiBagRewardNumsObjArr_android.Length == 0)
            {
                return;
            }

            for (int i = 0; i < chaoZhiBagRewardNumsObjArr_android.Length; i++)
            {
                int tempNums = iapControl.iapSpBag1RewardsNumsArr[i] * doubleValue;
                chaoZhiBagRewardNumsObjArr_android[i].GetComponent<numsDsp>().SetNumsArrFromHighToLow(tempNums, false);
            }
        }
        else if (theIapProductNo == iapControl.IapProductNo.SpecialBag_haoHua)
        {
            if (haoHuaBagRewardNumsObjArr_android == null || haoHuaBagRewardNumsObjArr_android.Length == 0)
            {
                return;
            }

            for (int i = 0; i < haoHuaBagRewardNumsObjArr_android.Length; i++)
            {
                int tempNums = iapControl.iapSpBag2RewardsNumsArr[i] * doubleValue;
                haoHuaBagRewardNumsObjArr_android[i].GetComponent<numsDsp>().SetNumsArrFromHighToLow(tempNums, false);
            }
        }
    }

    private void OkBtnPress()
    {
        playCancelSoundEvent();

        // Order: sound first, then restore the saved menus, then deactivate this popup.
        CheckIsShowRewardForRandomYfBag();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Acts only for the two special bags, and only while GameObject.Find locates an active object
    /// named randomYfBagGetMenu. Shop and Game restore both saved menus, and GameReady restores
    /// nothing. BigLv in the activity state restores both only when the daily-mission page is
    /// showing its game-ready menu. BigLv with the ore or treasure menu restores isOpenTMenuObj and
    /// showRandomYfMenuObj_, but not buyIapBagMenuObj_.
    /// </summary>
    private void CheckIsShowRewardForRandomYfBag()
    {
        if (successIapNo_ == iapControl.IapProductNo.SpecialBag_chaoZhi || successIapNo_ == iapControl.IapProductNo.SpecialBag_haoHua)
        {
            if (GameObject.Find("randomYfBagGetMenu") != null)
            {

                if (GameDate.GetCurrentSceneIndex() == GameDate.SceneName.Shop)
                {
                    if (showRandomYfMenuObj_ != null)
                    {
                        showRandomYfMenuObj_.SetActive(true);
                    }

                    if (buyIapBagMenuObj_ != null)
                    {
                        buyIapBagMenuObj_.SetActive(true);
                    }
                }
                else if (GameDate.GetCurrentSceneIndex() == GameDate.SceneName.GameReady)
                {
                }
                else if (GameDate.GetCurrentSceneIndex() == GameDate.SceneName.BigLv && GameDate.GetCurrBigLvShowState() == GameDate.BigLvShowState.activity)
                {
                    if ((GameDate.GetCurrentSceneIndex() == GameDate.SceneName.BigLv) && (activitysListMenuManager.Instance.currListShowingPageState == AListShowState.ShowActivityPage_dailyMisson) && (activitysListMenuManager.Instance.currDailyMissionPageShowState == DailyMissionPageShowState.ShowGameReadyMenu) && GameObject.Find("gameReadySceneForDailyMissionActivity") != null)
                    {
                        if (showRandomYfMenuObj_ != null)
                        {
                            showRandomYfMenuObj_.SetActive(true);
                        }



                        if (buyIapBagMenuObj_ != null)
                        {
                            buyIapBagMenuObj_.SetActive(true);
                        }
                    }
                }
                else
                {
                    if ((GameDate.GetCurrentSceneIndex() == GameDate.SceneName.BigLv) &&
                        (GameDate.GetCurrBigLvShowState() == GameDate.BigLvShowState.GetOreMenu ||
                        GameDate.GetCurrBigLvShowState() == GameDate.BigLvShowState.GetTreasureMenu))
                    {
                        // The OreAndTreasueMenu component is fetched twice; the object is
                        // reactivated only if isOpenTMenuObj is set.
                        if (mainMenu.Instance.oreAndTreasureMenuObj.GetComponent<OreAndTreasueMenu>().isOpenTMenuObj != null)
                        {
                            mainMenu.Instance.oreAndTreasureMenuObj.GetComponent<OreAndTreasueMenu>().isOpenTMenuObj.SetActive(true);
                        }


                        if (showRandomYfMenuObj_ != null)
                        {
                            showRandomYfMenuObj_.SetActive(true);
                        }
                    }
                    else if (GameDate.GetCurrentSceneIndex() == GameDate.SceneName.Game)
                    {
                        if (showRandomYfMenuObj_ != null)
                        {
                            showRandomYfMenuObj_.SetActive(true);
                        }
                        if (buyIapBagMenuObj_ != null)
                        {
                            buyIapBagMenuObj_.SetActive(true);
                        }
                    }

                }
            }

        }
        else
        {
            // For other products the flag is cleared here too, although Init has already reset it.
            if (isNeedShowDoubleRewardNums)
            {
                isNeedShowDoubleRewardNums = false;
            }
        }

    }

}
