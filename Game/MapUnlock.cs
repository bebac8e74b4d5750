/*
 * Lock marker for the map section above the current lock level. On start it shows the player's
 * stars against the required amount, unlockLevel / 30 * 80, and unlocks at once when that is met.
 * Otherwise the unlock button appears once the lock level itself has been passed. Unlocking raises
 * the lock level by 30, drops MapScrollControl's reference, and plays the unlock animation,
 * destroying this object when it ends.
 */
using UnityEngine;
using System.Collections;

public class MapUnlock : MonoBehaviour
{
    public const int STAR_PRICE = 2;

    private numsDsp numLeft;
    private numsDsp numRight;

    private int unlockLevel = 30;
    private bool isLocked = true;

    private IEnumerator Start()
    {
        unlockLevel = GameDate.GetMaxLockLevel();
        numLeft = transform.Find("nums/numLeft").GetComponent<numsDsp>();
        numRight = transform.Find("nums/numRight").GetComponent<numsDsp>();
        numLeft.SetNumsArr(GameDate.GetAllStarCount());
        // Integer division: lock levels 30 and 45 both need 80 stars, while 60 needs 160.
        numRight.SetNumsArrFromHighToLow(unlockLevel / 30 * 80);

        print("has passed lv: " + GameDate.GetHasPassedBigLvNums());
		if (GameDate.GetAllStarCount () >= unlockLevel / 30 * 80) {
			yield return null;
			Instantiate (Resources.Load ("MapBG/UnlockMessage"));
			UnlockMap ();
		} else {
			transform.Find ("unlockBtn").gameObject.SetActive (GameDate.GetHasPassedBigLvNums () >= unlockLevel);
		}
    }

    private void UnlockMap()
    {
        print("start unlock");
        numLeft.transform.parent.gameObject.SetActive(false);
        MapScrollControl.instance.objUnlock = null;
        isLocked = false;
        GameDate.SetMaxLockLevel(unlockLevel + 30);

        transform.Find("Map_Unlock").GetComponent<SpineAnimation>().PlayCallBackAction("unlock", () => {
            print("unlock callback");
            Destroy(gameObject);
        });

        if (mainMenu.Instance)
            mainMenu.Instance.UpdateAllShowGemObjs();
    }

    private void UnlockBtnClicked()
    {
        // isLocked stops a second purchase after unlocking.
        if (isLocked && GameDate.GetHasPassedBigLvNums() >= unlockLevel)
        {
            MapUnlockWindow.StartMapUnlockWindow((result) => {
                if (result)
                {
                    // Gems cost two per missing star, e.g. 80 needed and 60 owned costs 40. With
                    // no shortfall the unlock is free, and too few gems opens the shop page
                    // instead.
                    int price = (unlockLevel / 30 * 80 - GameDate.GetAllStarCount()) * STAR_PRICE;
                    if (price > 0)
                    {
                        if (BagControls.getBagData(PropBaseDataClass.PropID.gemStone) >= price)
                        {
                            BagControls.setBagData(PropBaseDataClass.PropID.gemStone, BagControls.getBagData(PropBaseDataClass.PropID.gemStone) - price);
                            UnlockMap();
                        }
                        else
                        {
                            mainMenu.Instance.SetBigLvSceneStateShowShopAddIapPage();
                        }
                    }
                    else
                    {
                        UnlockMap();
                    }
                }
            });
        }
    }


}
