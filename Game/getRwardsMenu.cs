/*
 * Reward popup that shows up to five reward icons, each with a numeric count, behind tk2d buttons.
 * InitGetRewardMenu must run first: on its first call it points both buttons at theBtnViewCamera,
 * and on every call it hides all icons. Callers then fill slots with ShowIcoAndNums and place the
 * shown icons with ResetShowingIapIcoObjPos. OkBtnPress raises playCancelSoundEvent unless
 * achiCheckObj.Instance reports a showing state other than none.
 */
using UnityEngine;

public class getRwardsMenu : MonoBehaviour
{
    public delegate void playCancelSoundHandleEvent();
    public event playCancelSoundHandleEvent playCancelSoundEvent;

    public GameObject greyBgObj;
    public GameObject okBtnObj;
    public GameObject[] iapIcoObjArr;
    public GameObject[] numsObjArr;
    public Camera theBtnViewCamera;

    /// <summary>
    /// Makes the camera wiring happen once per component; later InitGetRewardMenu calls only
    /// re-hide the icons.
    /// </summary>
    private bool hasInitSelf_ = false;

    public void InitGetRewardMenu()
    {
        if (!hasInitSelf_)
        {
            // With no camera assigned, the buttons keep whatever viewCamera they already had.
            if (theBtnViewCamera != null)
            {
                greyBgObj.GetComponent<tk2dButton>().viewCamera = theBtnViewCamera;
                okBtnObj.GetComponent<tk2dButton>().viewCamera = theBtnViewCamera;
            }

            hasInitSelf_ = true;
        }

        HideAllRewards();
    }

    public void ShowIcoAndNums(int icoArrIndex, string icoSptName, int rNum)
    {
        // The same index selects both the icon and its count display, so it must be in range for
        // both arrays.
        iapIcoObjArr[icoArrIndex].SetActive(true);
        iapIcoObjArr[icoArrIndex].GetComponent<tk2dSprite>().spriteId = iapIcoObjArr[icoArrIndex].GetComponent<tk2dSprite>().GetSpriteIdByName(icoSptName);
        numsObjArr[icoArrIndex].GetComponent<numsDsp>().SetNumsArrFromHighToLow(rNum, false);
    }

    public int GetIcoArrLen()
    {
        if (iapIcoObjArr == null)
        {
            return 0;
        }
        else
        {
            return iapIcoObjArr.Length;
        }
    }

    /// <summary>
    /// Only moves icons and does not activate them. X is -200 plus a multiple of 100: one item sits
    /// at 0; two at -100 and 100; three at -100, 0 and 100; four are shifted by 55 to -145, -45, 55
    /// and 155; any other count, including 0, lays out five slots from -200 to 200, which needs at
    /// least five icons.
    /// </summary>
    public void ResetShowingIapIcoObjPos(int showItemNums)
    {
        Vector3 firstPos = new Vector3(-200, 40f, -1f);
        float interv = 100f;

        if (showItemNums == 1)
        {
            iapIcoObjArr[0].transform.localPosition = firstPos + new Vector3(2 * interv, 0, 0);
        }
        else if (showItemNums == 2)
        {
            iapIcoObjArr[0].transform.localPosition = firstPos + new Vector3(1 * interv, 0, 0);
            iapIcoObjArr[1].transform.localPosition = firstPos + new Vector3(3 * interv, 0, 0);
        }
        else if (showItemNums == 3)
        {
            iapIcoObjArr[0].transform.localPosition = firstPos + new Vector3(1 * interv, 0, 0);
            iapIcoObjArr[1].transform.localPosition = firstPos + new Vector3(2 * interv, 0, 0);
            iapIcoObjArr[2].transform.localPosition = firstPos + new Vector3(3 * interv, 0, 0);
        }
        else if (showItemNums == 4)
        {
            iapIcoObjArr[0].transform.localPosition = firstPos + new Vector3(55, 0, 0);
            iapIcoObjArr[1].transform.localPosition = firstPos + new Vector3(1 * interv, 0, 0) + new Vector3(55, 0, 0);
            iapIcoObjArr[2].transform.localPosition = firstPos + new Vector3(2 * interv, 0, 0) + new Vector3(55, 0, 0);
            iapIcoObjArr[3].transform.localPosition = firstPos + new Vector3(3 * interv, 0, 0) + new Vector3(55, 0, 0);
        }
        else
        {
            iapIcoObjArr[0].transform.localPosition = firstPos;
            iapIcoObjArr[1].transform.localPosition = firstPos + new Vector3(1 * interv, 0, 0);
            iapIcoObjArr[2].transform.localPosition = firstPos + new Vector3(2 * interv, 0, 0);
            iapIcoObjArr[3].transform.localPosition = firstPos + new Vector3(3 * interv, 0, 0);
            iapIcoObjArr[4].transform.localPosition = firstPos + new Vector3(4 * interv, 0, 0);
        }
    }

    private void HideAllRewards()
    {
        if (iapIcoObjArr != null)
        {
            for (int i = 0; i < iapIcoObjArr.Length; i++)
            {
                iapIcoObjArr[i].SetActive(false);
            }
        }
    }

    private void OkBtnPress()
    {

        // While that showing state is not none, the press is ignored and no sound plays.
        if (achiCheckObj.Instance.showingState != AchiShowingState.none)
        {
            return;
        }

        // Raising the event with no subscribers throws a NullReferenceException, so a handler must
        // be attached before the button can be pressed.
        playCancelSoundEvent();
    }

}
