/*
 * Opens the special bag purchase menu when its button is pressed and relays that menu's close,
 * sound and gem-total events to whoever subscribes here. OpenIapBagBtnPress first checks whether
 * the game ready scene has started and whether a tutorial blocks the press. It then creates the
 * menu prefab once, hands it the bag index from InitBuySpecialBagBtn plus a parent scene object,
 * and subscribes to the menu's events on the first open only. The menu's close event reaches
 * closeBuySpecialBagMenuDoneEvent 0.2 seconds later, after the close sound event.
 * InitBuySpecialBagBtn should run before the first press, so the menu gets the intended bag index.
 */
using UnityEngine;

public class IapBag : MonoBehaviour {

    public delegate void closeBuySpecialBagMenuDoneHandleEvent();
    public event closeBuySpecialBagMenuDoneHandleEvent closeBuySpecialBagMenuDoneEvent;
    
    public delegate void closeMenuPlaySoundHandleEvent();
    public event closeMenuPlaySoundHandleEvent closeMenuPlaySoundEvent;

    public delegate void playWindowSoundHandleEvent();
    public event playWindowSoundHandleEvent playWindowSoundEvent;
    
    
    public delegate void updateTotalGemHandleEvent();	
	public event updateTotalGemHandleEvent updateTotalGemEvent;
    
    public Camera viewCamera;

	/// <summary>
	/// Index passed to the menu on each open; it is zero until InitBuySpecialBagBtn sets it.
	/// </summary>
	int specialBagIndex;
	/// <summary>
	/// Menu instance is created on the first open and reused on later opens, so its state and event
	/// subscriptions carry over.
	/// </summary>
	GameObject buySpecialBagMenuObj;
	
	/// <summary>
	/// Set on the first open so the menu's events are subscribed once; subscribing again would make
	/// each relay fire more than once.
	/// </summary>
	bool hasInitSign = false;
	

	public void InitBuySpecialBagBtn (int theSpecialBagIndex)
	{
		specialBagIndex = theSpecialBagIndex;
		
	}
	
	public void OpenIapBagBtnPress ()
	{
     
        // A press does nothing while the ready scene reports _isStart.
        GameObject temp_gameReadyScene = GameObject.Find("gameReadyScene");
        if(temp_gameReadyScene != null && temp_gameReadyScene.GetComponent<gameReadyScene>()._isStart){
            return;
        }
#region tutorial for ready scene, 
		// In the ready scene with a tutorial showing and the tutorialPfb object present, the press
		// is ignored unless that tutorial can be closed.
		if (GameDate.GetCurrentSceneIndex () == GameDate.SceneName.GameReady && tutorialPfb.isShowingTutorial) {
			if (GameObject.Find ("tutorialPfb") != null) { //important
				if (tutorialPfb.IsShowingCanCloseTutorial) {
				} else {
					return ;
				}
			}
		}
        
        // Reached only when the tutorial is absent or closable, so this closes it before the menu
        // appears.
        CloseTutorial ();
        
        
#endregion
        
		// Loads the prefab from Resources by name on the first press only.
		if (buySpecialBagMenuObj == null) {
			buySpecialBagMenuObj = Instantiate (Resources.Load ("buySpecialBagMenuPfb")) as GameObject;
		}

        // In the ready scene the menu is tied to gameReadyScene and moved to z of -250; the daily
        // mission branch below does the same with its own ready scene object.
        if (GameDate.GetCurrentSceneIndex() == GameDate.SceneName.GameReady && GameObject.Find("gameReadyScene") != null)
        {
             buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().InitSpecialBag(specialBagIndex, viewCamera, GameObject.Find("gameReadyScene"));
              
              buySpecialBagMenuObj.transform.position = new Vector3(
            buySpecialBagMenuObj.transform.position.x,
            buySpecialBagMenuObj.transform.position.y,
            -250f
              );
        }
        else if (GameDate.GetCurrentSceneIndex() == GameDate.SceneName.BigLv && activitysListMenuManager.Instance.currListShowingPageState == AListShowState.ShowActivityPage_dailyMisson && activitysListMenuManager.Instance.currDailyMissionPageShowState == DailyMissionPageShowState.ShowGameReadyMenu && GameObject.Find("gameReadySceneForDailyMissionActivity") != null) {
            buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().InitSpecialBag(specialBagIndex, viewCamera, GameObject.Find("gameReadySceneForDailyMissionActivity"));
              
              buySpecialBagMenuObj.transform.position = new Vector3(
            buySpecialBagMenuObj.transform.position.x,
            buySpecialBagMenuObj.transform.position.y,
            -250f
              );
        } 
        else{
            // In any other case the menu gets no scene object and keeps its position.
            buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().InitSpecialBag(specialBagIndex, viewCamera, null);
        }
		

		// Subscriptions attach to the reused menu object, so later opens skip this block.
		if (!hasInitSign) {
			hasInitSign = true;
			buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().closeBuySpecialBagMenuBtnPressEvent += CloseBuySpecialBagMenuDone;
            buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().closeMenuPlaySoundEvent += PlaySoundOfCloseMenu;
            buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().playWindowSoundEvent += PlaySoundOfPopupWindowMenu;
            buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().updateTotalGemEvent += UpdateTotalGemLabel;
		}

	}
    
    private void CloseTutorial()
    {
         if (GameDate.GetCurrentSceneIndex() == GameDate.SceneName.GameReady && tutorialPfb.isShowingTutorial) {
			if (GameObject.Find ("tutorialPfb") != null) { //important
				
				if (tutorialPfb.IsShowingCanCloseTutorial) {
                    GameObject.Find ("tutorialPfb").GetComponent<tutorialPfb>().CloseTutorial();
				}
			}
		}
    }

	void CloseBuySpecialBagMenuDone ()
	{
		// Delays the relay by 0.2 seconds through a string-named Invoke; renaming
		// CloseBuySpBgMenuDone breaks this call.
		Invoke ("CloseBuySpBgMenuDone", 0.2f);
	}
	
	void CloseBuySpBgMenuDone ()
	{
        // Subscribers hear the close sound first, then the close-done notice.
        closeMenuPlaySoundEvent();
		closeBuySpecialBagMenuDoneEvent();
	}
    
    void PlaySoundOfCloseMenu ()
	{
        closeMenuPlaySoundEvent();
	}

    void PlaySoundOfPopupWindowMenu ()
	{
        playWindowSoundEvent();
	}
    
    void UpdateTotalGemLabel ()
	{
		updateTotalGemEvent ();
	}
    
} //End of Class
