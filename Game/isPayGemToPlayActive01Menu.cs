/*
 * Passes the pay-gems prompt's two buttons on to its owner as events. InitSelf gives both buttons
 * their input camera, and the close and confirm callbacks raise the events directly, so
 * subscribers must exist first.
 */
using UnityEngine;

public class isPayGemToPlayActive01Menu : MonoBehaviour
{
    public GameObject okBtnObj;
    public GameObject closeBtnObj;
    
    public delegate void okForPayGemBtnPressHandleEvent();
    public event okForPayGemBtnPressHandleEvent okForPayGemBtnPressEvent;
    
    public delegate void closeIsPayGemMenuHandleEvent();
    public event closeIsPayGemMenuHandleEvent closeIsPayGemMenuEvent;

    
    public void InitSelf(Camera theBtnAnchorCamera)
    {
        okBtnObj.GetComponent<tk2dButton>().viewCamera = theBtnAnchorCamera;
        closeBtnObj.GetComponent<tk2dButton>().viewCamera = theBtnAnchorCamera;
    }
    
    void CloseButtonPress()
    {
        closeIsPayGemMenuEvent();
    }

    void GetButtonPress()
    {   
        okForPayGemBtnPressEvent();
        
    }
}
