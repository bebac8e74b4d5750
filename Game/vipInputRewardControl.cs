/*
 * Lets the main menu request a VIP input reward from the platform and shows the granted rewards in
 * a popup. VipBtnPressInMainMenu checks that the main scene has no quit, settings or registration
 * panel open, arms a listener and calls the platform's inputRewardKey. Update then polls the
 * shared result in unityPlatformMessageHandle and sets it back to None once handled. On success
 * the popup is built once and reused, filled from vipRewardsStr, and each shown reward is stored;
 * closing the popup clears the static showing flag.
 */
using UnityEngine;
using belteNiaMessageId;

public class vipInputRewardControl : MonoBehaviour {

    /// <summary>
    /// Static, so other code can tell a reward popup is up. It is set on success and cleared on
    /// failure or close.
    /// </summary>
    public static bool isShowingVipInputRewardMenuSign = false;

    public Camera thePopMenuAnchorCamera;

    string rewardIdStr1;
    string rewardTypeStr1;
    string rewardNumStr1;

    string rewardIdStr2;
    string rewardTypeStr2;
    string rewardNumStr2;

    string rewardIdStr3;
    string rewardTypeStr3;
    string rewardNumStr3;

    string rewardIdStr4;
    string rewardTypeStr4;
    string rewardNumStr4;

    string rewardIdStr5;
    string rewardTypeStr5;
    string rewardNumStr5;

    string rewardIdStr6;
    string rewardTypeStr6;
    string rewardNumStr6;

    GameObject getRewardMenuObj;

    void OnGUI()
    {
    }

    Transform myTrans;

    /// <summary>
    /// True only between a button press and the first Success or Fail result. Results that arrive
    /// while it is false are left untouched.
    /// </summary>
    bool isNeedListen = false;

    void Update()
    {
        if (isNeedListen)
        {
            if (unityPlatformMessageHandle.inputRewardResultType == unityPlatformMessageHandle.UnityPlatformInputRewardType.Success)
            {
                isNeedListen = false;
                isShowingVipInputRewardMenuSign = true;
                // Setting the shared result back to None keeps the same success from being handled
                // again on the next frame.
                unityPlatformMessageHandle.inputRewardResultType = unityPlatformMessageHandle.UnityPlatformInputRewardType.None;
                GetVipRewardSuccess();
            }
            else if (unityPlatformMessageHandle.inputRewardResultType == unityPlatformMessageHandle.UnityPlatformInputRewardType.Fail)
            {
                isNeedListen = false;
                isShowingVipInputRewardMenuSign = false;
                unityPlatformMessageHandle.inputRewardResultType = unityPlatformMessageHandle.UnityPlatformInputRewardType.None;
                GetVipRewardFail();

            }
        }
    }

    private void VipBtnPressInMainMenu()
    {

        if (!(GameDate.GetCurrentSceneIndex() == GameDate.SceneName.Main
            && !mainMenu.Instance.QuitApp.activeSelf
            && !(mainMenu.Instance.settingMenuObj != null && mainMenu.Instance.settingMenuObj.activeSelf)
            && !(registDock.instance != null && registDock.instance.GetIsShowingRegistMachineForRegist())))
            return;

        // The transform is cached here because GetVipRewardSuccess parents the popup under
        // myTrans.parent, so a press must come before any reward.
        if (myTrans == null)
        {
            myTrans = this.transform;
        }
        if (!myTrans.gameObject.activeSelf)
        {
            return;
        }


        isNeedListen = true;

        PlatformInterface.getInstance().inputRewardKey();
    }

    void GetVipRewardFail()
    {

    }

    void GetVipRewardSuccess()
    {
        if (getRewardMenuObj == null)
        {
            // The popup is built only on the first success and reused afterwards, so the close
            // handler below is subscribed only once.
            getRewardMenuObj = Instantiate(Resources.Load("getVipRewardsMenuPfb")) as GameObject;

            getRewardMenuObj.transform.parent = myTrans.parent;
            getRewardMenuObj.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);

            //获取道具窗在互动面板的子面板中创建，所以必要获取创建窗自身的摄像机用以创建自身带的图标
            getRewardMenuObj.GetComponent<getVipRewardsMenuPfb>().theBtnViewCamera = thePopMenuAnchorCamera;

            getRewardMenuObj.GetComponent<getVipRewardsMenuPfb>().playCancelSoundEvent +=
                CloseGetRewardMenu;

        }
        getRewardMenuObj.SetActive(true);
        getRewardMenuObj.GetComponent<getVipRewardsMenuPfb>().InitGetRewardMenu();

        InitRewardsInGetRwardMenu(unityPlatformMessageHandle.vipRewardsStr);


    }
    /// <summary>
    /// Parses entries of the form id*type*count, separated by '|'. For "3*1*5|7*2*10" it shows icon
    /// slot 0 with 5 and slot 1 with 10, and stores 5 of id 3 and 10 of id 7. A null or empty
    /// string hides the popup instead.
    /// </summary>
    void InitRewardsInGetRwardMenu(string vipRewardsListStr)
    {
        if (vipRewardsListStr == null || vipRewardsListStr.Length == 0)
        {
            getRewardMenuObj.SetActive(false);
            return;
        }

        int maxLenOfIcosArr = getRewardMenuObj.GetComponent<getVipRewardsMenuPfb>().GetIcoArrLen();


        int countIndexOfMailRewardIco = 0;
        if (vipRewardsListStr.Length > 0)
        {
            if (vipRewardsListStr.Contains("|"))
            {
                string[] rewardsStrArr = vipRewardsListStr.Split('|');
                foreach (string rewardsStr in rewardsStrArr)
                {
                    string[] typeAndNum = rewardsStr.Split('*');
                    // Once every icon slot is filled the loop stops, so any further entries are
                    // neither shown nor stored.
                    if (countIndexOfMailRewardIco < maxLenOfIcosArr)
                    {
                        int id=int.Parse(typeAndNum[0]);
                        int type = int.Parse(typeAndNum[1]);
                        int nums = int.Parse(typeAndNum[2]);

                        string icoSptName = GameDate.GetMailRewardIcoSptName(id ,type);
                                getRewardMenuObj.GetComponent<getVipRewardsMenuPfb>().ShowIcoAndNums(countIndexOfMailRewardIco, icoSptName, nums);
                        countIndexOfMailRewardIco++;

                        // Each reward is stored as soon as it is shown, without waiting for the
                        // popup to close.
                        GameDate.AddAndStoreReward(id, nums);
                    }
                    else
                    {
                        break;
                    }
                }
            }
            else
            {
                string[] typeAndNum = vipRewardsListStr.Split('*');
                if (countIndexOfMailRewardIco < maxLenOfIcosArr)
                {
                    int id=int.Parse(typeAndNum[0]);
                    int type = int.Parse(typeAndNum[1]);
                    int nums = int.Parse(typeAndNum[2]);

                    string icoSptName = GameDate.GetMailRewardIcoSptName(id ,type);
                    getRewardMenuObj.GetComponent<getVipRewardsMenuPfb>().ShowIcoAndNums(countIndexOfMailRewardIco, icoSptName, nums);
                    countIndexOfMailRewardIco++;

                    GameDate.AddAndStoreReward(id, nums);
                }
            }
        }

        // Passes the number of filled slots so the shown icons can be positioned.
        getRewardMenuObj.GetComponent<getRwardsMenu>().ResetShowingIapIcoObjPos(countIndexOfMailRewardIco);
    }

    void CloseGetRewardMenu()
    {
        isShowingVipInputRewardMenuSign = false;
        // The cancel sound plays only if the popup was still visible.
        if (getRewardMenuObj.activeSelf)
        {
            getRewardMenuObj.SetActive(false);
            mainMenu.Instance.PlaySoundOfCancelS();
        }
    }
}
