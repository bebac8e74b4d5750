/*
 * VIP reward popup following the same pattern as getRwardsMenu. On the first InitGetRewardMenu
 * call with a camera set, it points both buttons and this object's tk2dCameraAnchor at that
 * camera; every call then hides all icons so ShowIcoAndNums can fill slots by index. OkBtnPress
 * raises playCancelSoundEvent with no state check.
 */
using UnityEngine;

public class getVipRewardsMenuPfb : MonoBehaviour
{
    public delegate void playCancelSoundHandleEvent();
    public event playCancelSoundHandleEvent playCancelSoundEvent;

    public GameObject greyBgObj;
    public GameObject okBtnObj;
    public GameObject[] icoObjArr;
    public GameObject[] numsObjArr;
    public Camera theBtnViewCamera;

    private Transform myTrans;
    private bool hasInitSelf_ = false;

    public void InitGetRewardMenu()
    {
        // The transform is cached on the first Init call and then used for the anchor lookup.
        if (myTrans == null)
        {
            myTrans = transform;
        }


        if (!hasInitSelf_)
        {
            if (theBtnViewCamera != null)
            {
                greyBgObj.GetComponent<tk2dButton>().viewCamera = theBtnViewCamera;
                okBtnObj.GetComponent<tk2dButton>().viewCamera = theBtnViewCamera;
                // Needs a tk2dCameraAnchor on this object; otherwise GetComponent returns null and
                // this line throws.
                myTrans.GetComponent<tk2dCameraAnchor>().AnchorCamera = theBtnViewCamera;
            }

            hasInitSelf_ = true;
        }

        HideAllRewards();
    }

    public void ShowIcoAndNums(int icoArrIndex, string icoSptName, int rNum)
    {
        icoObjArr[icoArrIndex].SetActive(true);
        icoObjArr[icoArrIndex].GetComponent<tk2dSprite>().spriteId = icoObjArr[icoArrIndex].GetComponent<tk2dSprite>().GetSpriteIdByName(icoSptName);
        numsObjArr[icoArrIndex].GetComponent<numsDsp>().SetNumsArrFromHighToLow(rNum, false);
    }

    public int GetIcoArrLen()
    {
        if (icoObjArr == null)
        {
            return 0;
        }
        else
        {
            return icoObjArr.Length;
        }
    }

    private void HideAllRewards()
    {
        if (icoObjArr != null)
        {
            for (int i = 0; i < icoObjArr.Length; i++)
            {
                icoObjArr[i].SetActive(false);
            }
        }
    }

    private void OkBtnPress()
    {
        // Throws if no handler is subscribed.
        playCancelSoundEvent();
    }

}
