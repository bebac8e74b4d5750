/*
 * Shows a three-tier bomb purchase popup and reports a confirmed purchase through the callback
 * given to DisplayBoard. Each button stores its tier, attaches handlers to the iapControl found by
 * tag, and requests the matching product. When the success event arrives, BuyIAPSuccess checks the
 * product and the pending flag, then calls back with the stored tier and hides the board.
 */
using UnityEngine;
using System;
public class BombBuyPopBoard : MonoBehaviour {

    public enum BuyType
    {
        OneYuan,
        TwoYuan,
        TenYuan
    }
    /// <summary>
    /// Set by DisplayBoard. BuySuccess skips the call when it is null but still hides the board.
    /// </summary>
    Action<BuyType> BuySuccessCallback;
    BuyType buyType;
    GameObject iapObj;

    public GameObject buyButton1;
    #region Single Instance
    private BombBuyPopBoard() { inst = this; }
    static BombBuyPopBoard inst = null;
    public static BombBuyPopBoard Instance { get { return inst; } }
    #endregion

    /// <summary>
    /// Action By SUCCESS
    /// </summary>
    void BuySuccess()
    {
        if (BuySuccessCallback != null)
        {
            BuySuccessCallback.Invoke(buyType);
        }
        HideBoard();
    }

    /// <summary>
    /// Only the three in-game bomb products count, so success events for any other product are
    /// ignored here.
    /// </summary>
    public bool IsRightNoIap(iapControl.IapProductNo type)
    {
        if (type == iapControl.IapProductNo.BuyBombInGame)
        {
            return true;
        }
        if (type == iapControl.IapProductNo.BuyBombInGame_2rmb)
        {
            return true;
        }
        if (type == iapControl.IapProductNo.BuyBombInGame_10rmb)
        {
            return true;
        }
        return false;
    }

    #region IAP
    public void BuyIAPSuccess()
    {
        if(!IsRightNoIap(iapControl.theIapProductNoInIapControl))
        {
            return;
        }
        // The shared flag is cleared before the reward is granted, so a repeated success event
        // returns here without a second reward.
        if (!iapControl.isWaittingAddIapReward) {
            return;
        }
        iapControl.isWaittingAddIapReward = false;
        iapObj.GetComponent<iapControl> ().iapSuccessEvent -= new iapControl.iapSuccessHandleEvent (BuyIAPSuccess);
        BuySuccess();
    }

    void BuyIAPFail()
    {
        // Only detaches this handler; no callback runs and the board stays open.
        iapObj.GetComponent<iapControl> ().iapFailEvent -= new iapControl.iapFailHandleEvent (BuyIAPFail);
    }

    void SetIAPEvent()
    {
        // Must run before BuyIap so the handlers are attached when the purchase result is raised.
        iapObj=GameObject.FindGameObjectWithTag ("iApControl");
        iapObj.GetComponent<iapControl> ().iapSuccessEvent += new iapControl.iapSuccessHandleEvent (BuyIAPSuccess);
        iapObj.GetComponent<iapControl> ().iapFailEvent += new iapControl.iapFailHandleEvent (BuyIAPFail);
    }
    #endregion

    /// <summary>
    /// Reset the Camera Reference which this board's tk2d camera anchor need
    /// </summary>
    /// <param name="mainCamera"></param>
    public void ResetCameraAnchor(Camera mainCamera)
    {
        GetComponent<tk2dCameraAnchor>().AnchorCamera = mainCamera;
    }

    public void ButtonPressBy1Yuan()
    {
        buyType = BuyType.OneYuan;

        // During a tutorial step whose keyword contains "toolBuy", the one-yuan tier succeeds at
        // once without contacting the store.
        if (TeachManage.Instance.CurrTeach != null && TeachManage.Instance.CurrTeach.keyword.Contains("toolBuy"))
        {
            BuySuccess();
            return;
        }

        SetIAPEvent();
        iapObj.GetComponent<iapControl>().BuyIap(iapControl.IapProductNo.BuyBombInGame);
    }

    public void ButtonPressBy2Yuan()
    {
        buyType = BuyType.TwoYuan;

        SetIAPEvent();
        iapObj.GetComponent<iapControl>().BuyIap(iapControl.IapProductNo.BuyBombInGame_2rmb);
    }

    public void ButtonPressBy10Yuan()
    {
        buyType = BuyType.TenYuan;

        SetIAPEvent();
        iapObj.GetComponent<iapControl>().BuyIap(iapControl.IapProductNo.BuyBombInGame_10rmb);
    }
    public void DisplayBoard(Action<BuyType> callback)
    {
        base.gameObject.SetActive(true);
        this.BuySuccessCallback = callback;
    }
    
    public void ButtonPressByClose()
    {
        HideBoard();
    }
    /// <summary>
    /// hide this  board
    /// </summary>
    void HideBoard()
    {
        base.gameObject.SetActive(false);
    }
}
