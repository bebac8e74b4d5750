/*
 * Drives in-game tutorials: it picks the current teach, waits for a trigger event, dims the
 * screen, shows the small or big board after the teach's delay, and ends the teach when a board
 * tap, tool event or game event fires. currentTeach is the single shared state. StartTeach
 * subscribes EndTeach to events chosen by board type, tool id and keyword, and CancelTeachEvent
 * must remove the same set while currentTeach still points at the ending teach. Completion is
 * stored as per-teach PlayerPrefs flags, and EndTeach chains to a follow-up teach when the data
 * names one. Setting the OpenTeach pref to "true" turns tutorials off.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeachManage : MonoBehaviour
{
    public GameObject TeachBoardSmall;
    public GameObject TeachBoardBig;
    public GameObject mainBlackBG;
	private bool allTeachOver = false;
	private TeachInfoMgr infoMgr;
	private TeachInfo currentTeach;  //当前教学
	
	private TeachManage(){
		// The static instance is set when the component is constructed, so Instance is null until
		// one exists.
		inst = this;
	}
	
	private static TeachManage inst = null;
	public static TeachManage Instance{
		get{
			return inst;
		}
	}

    void Start()
    {
        mainBlackBG.SetActive(false);
        TeachBoardSmall.SetActive(false);
        TeachBoardBig.SetActive(false);

        // When OpenTeach is "true", tutorials are skipped and no level teach is scheduled.
        if(PlayerPrefs.GetString("OpenTeach")!="true"){
			CheckTeach();
		}
    }
    
    public void OnDestroy()
    {
        
    }

	#region 教学类接口
	private void SetTeachComplete(TeachInfo info){		
		// Example: levelId 2 and keyword "openPackage" give the key
		// "hasFinishTutorial_lvl2_openPackage_dx". IsTeachComplete must build the same string.
		string key="hasFinishTutorial_lvl"+info.levelId +"_"+info.keyword+"_dx";
		PlayerPrefs.SetString(key, "true");
	}
	
	public static bool IsTeachComplete(TeachInfo info){
        // The OpenTeach switch overrides any stored flag. A missing key defaults to "false",
        // meaning not complete.
        if (PlayerPrefs.GetString("OpenTeach") == "true")
        {
            return true;
        }
		string key="hasFinishTutorial_lvl"+info.levelId +"_"+info.keyword+"_dx";
		string val = PlayerPrefs.GetString(key, "false");
		if(val == "true"){
			return true;
		}
		return false;
	}

	public static bool IsLevelTeachComplete(int levelId){
		// The list only holds teaches that were incomplete at load, so each one is rechecked
		// against PlayerPrefs. A level with none counts as complete.
		List<TeachInfo> list = TeachInfoMgr.Instance.GetLevelTeachList(levelId);
		if(list.Count == 0)
			return true;
		foreach(TeachInfo info in list){
			if(!IsTeachComplete(info)){
				return false;
			}
		}
		return true;
	}

	//判断对应道具的教学是否已经完成，默认为已完成
	public static bool IsToolTeachComplete(int toolPropId){
		List<TeachInfo> list = TeachInfoMgr.Instance.GetToolTeachList(toolPropId);
		if(list.Count == 0)
			return true;
		foreach(TeachInfo info in list){
			if(!IsTeachComplete(info)){
				return false;
			}
		}
		return true;
	}

	public bool CheckTeachingSpriteForPass(VTSprite sprite)
	{
		// With no teach running, every sprite passes. For a RowCol teach, the sprite's (Row, Col)
		// must appear in fingerPath as a Vector3 with z 0; for example, a path of (2,3,0) rejects
		// the sprite at row 2, col 4.
		if(CurrTeach == null)
			return true;
		if(Instance.CurrTeach != null && Instance.CurrTeach.fgPosType==FingerPosType.RowCol){
			if(!Instance.CurrTeach.fingerPath.Contains(new Vector3(sprite.Row, sprite.Col, 0)))
			{
				return false;
			}
            // For "cannotConnect_exchange", even a sprite on the path is rejected, and touching it
            // ends the teach.
            if(Instance.CurrTeach.keyword == "cannotConnect_exchange")
            {
                EndTeach();
                return false;
            }
        }
		return true;

	}

	public bool FinishPlayingTeach(){
		if(currentTeach == null)
			return true;
        // A teach with a finger path ends only once SpriteManage's touch list is at least as long
        // as the path. With 3 path points, 2 touches return false and keep the teach running,
        // while 3 touches end it. A teach with no path ends at once.
        if (currentTeach.fingerPath.Count > 0)
        {
            int pathCount = currentTeach.fingerPath.Count;
            if (SpriteManage.Instance.touchList.Count < pathCount)
                return false;
        }
        EndTeach();
		return true;
	}

	//正在播放的当前的教学
	public TeachInfo CurrTeach{
		get{ return currentTeach; }
	}

	public TeachInfo CheckAndPlayTeach(string keyword){
		if(PlayerPrefs.GetString("OpenTeach")=="true")
			return null;
		TeachInfo info = TeachInfoMgr.Instance.GetTeachInfo(keyword);
		if(info != null && !IsTeachComplete(info)){  
            // A levelId of 0 or less lets the teach play in any level; otherwise it must match
            // GameDate.bigLevelIndex. The teach is returned only when it was started.
            if(info.levelId <= 0 || info.levelId == GameDate.bigLevelIndex)
            {
               
               currentTeach = info;
                StartTeachDelay();
                return info;
            }
		}
		return null;
	}

    bool IsAutoPlay(TeachInfo info)
    {
        // CheckTeach does not schedule teaches with these keywords.
        if (info.keyword == "barrierShow_gas" || info.keyword == "barrierShow_gasStone" ||
            info.keyword == "RobertFind" || info.keyword == "RobertFindAgain")
            return false;
        return true;
    }

    //进入新关卡的教学
    void CheckTeach()
    {
        // Only the first incomplete teach that the level list yields is considered, and the method
        // returns after it even when nothing is scheduled. Night-mode teaches wait for
        // NightManage.MoveEndEvent; other auto-play teaches wait for TargetManage.EndPlay.
        List<TeachInfo> list = TeachInfoMgr.Instance.GetLevelTeachList(GridsManage.Instance.levelIndex);
        foreach(TeachInfo info in list)
        {
            if (!IsTeachComplete(info))
            {         
                if (info.keyword.Contains("nightMode"))
                {
                    currentTeach = info;
                    NightManage.Instance.MoveEndEvent += StartTeachDelay;
                }
                else if (IsAutoPlay(info))
                {
                    currentTeach = info;
                    TargetManage.Instance.EndPlay += StartTeachDelay;
                }
                return;
            }
        }
    }



    private void StartTeachDelay()
    {
        if (currentTeach != null)
        {
            mainBlackBG.SetActive(true);
            // Invoke calls StartTeach by name, so renaming that method breaks the delay. The dark
            // background stays visible during the wait.
            Invoke("StartTeach", currentTeach.beginDelay);
        }
    }
	
	private void StartTeach(){
		if(currentTeach == null){
			return;
		}
		// Events are registered before the board is shown. A boardType other than Small or Big
		// shows no board, but its events are still registered.
		RegisterTeachEvent();
		switch(currentTeach.boardType){
		case BoardType.Small:
                TeachBoardSmall.SetActive(true);
                TeachBoardSmall.GetComponent<TeachBoardSmall>().PlayTeach(currentTeach);
			break;
		case BoardType.Big:
                TeachBoardBig.SetActive(true);
                TeachBoardBig.GetComponent<TeachBoardBig>().PlayTeach(currentTeach);
			break;
		default:
			break;
		}
	}
	
	private void EndTeach(){
		if(currentTeach == null)
			return;
        mainBlackBG.SetActive(false);
        // Unsubscribing happens while currentTeach is still the ending teach, because
        // CancelTeachEvent picks events by that teach's board type, tool id and keyword.
        CancelTeachEvent();
		if(currentTeach.groupMembers.Count > 0){
			// In a group, only the last member's end marks every member complete; ending an
			// earlier member marks nothing. Members missing from the map, having been complete at
			// load, are skipped.
			if(currentTeach.id == currentTeach.groupMembers[currentTeach.groupMembers.Count-1]){
				foreach(int idx in currentTeach.groupMembers){
					TeachInfo info = TeachInfoMgr.Instance.GetTeachInfo(idx);
					if(info != null)
						SetTeachComplete(info);
				}
			}
		}	
		else 
			SetTeachComplete(currentTeach);
		// nextInfoId chains straight to the next teach after its delay. If that id is not in the
		// map, the chain ends with currentTeach set to null. nightModeGuide_hit is excluded so
		// that it takes its own branch below.
		if(currentTeach.nextInfoId > 0 && 
            currentTeach.keyword != "nightModeGuide_hit"){
			currentTeach = TeachInfoMgr.Instance.GetTeachInfo(currentTeach.nextInfoId);
			if(currentTeach != null){
				StartTeachDelay();
			}
        }else if(currentTeach.keyword == "openPackage")
        {
            // The teach after openPackage is the record with the next id. It is held as
            // currentTeach until JInnangManage.CloseEvent starts it.
            currentTeach = TeachInfoMgr.Instance.GetTeachInfo(currentTeach.id + 1);
            JInnangManage.Instance.CloseEvent += StartTeachDelay;
        }else if(currentTeach.keyword == "nightModeGuide_hit")
        {
            // Likewise, the teach after nightModeGuide_hit is the next id and waits for
            // NightManage.TeachConnectEvent.
            currentTeach = TeachInfoMgr.Instance.GetTeachInfo(currentTeach.id + 1);
            NightManage.Instance.TeachConnectEvent += StartTeachDelay;
        }
        else{
			currentTeach = null;
		}
	}

    void RegisterTeachEvent()
    {
        if (currentTeach == null)
            return;
        switch (currentTeach.boardType)
        {
            case BoardType.Small:
                // endByHit teaches end when the board raises EndPlayEvent, and tool events are
                // then not hooked.
                if (CurrTeach.endByHit)
                    TeachBoardSmall.GetComponent<TeachBoardSmall>().EndPlayEvent += EndTeach;
                break;
            case BoardType.Big:
                if (CurrTeach.endByHit)
                    TeachBoardBig.GetComponent<TeachBoardBig>().EndPlayEvent += EndTeach;
                break;
        }
        // For tool teaches, the keyword picks which tool event ends the teach: "toolBuy" means a
        // purchase, otherwise a button press. For the bomb, "toolHit" means a press and "toolUse"
        // a finished task, and a bomb keyword with none of these registers nothing. stepNum
        // teaches register no tool event.
        if (currentTeach.toolPropId > 0 && !CurrTeach.endByHit)
        {
            PropBaseDataClass.PropID toolID = (PropBaseDataClass.PropID)currentTeach.toolPropId;
            switch (toolID)
            {
                case PropBaseDataClass.PropID.radar:
                    if (currentTeach.keyword.Contains("toolBuy"))
                        RadarTool.Instance.BuySuccessEvent += EndTeach;
                    else
                        RadarTool.Instance.ButtonPressEvent += EndTeach;
                    break;
                case PropBaseDataClass.PropID.bomb:
                    if (currentTeach.keyword.Contains("toolHit"))
                        BombTool.Instance.ButtonPressEvent += EndTeach;
                    else if (currentTeach.keyword.Contains("toolBuy"))
                        BombTool.Instance.BuySuccessEvent += EndTeach;
                    else if (currentTeach.keyword.Contains("toolUse"))
                        BombTool.Instance.TaskFinishEvent += EndTeach;
                    break;
                case PropBaseDataClass.PropID.stepNum:
                    break;
                case PropBaseDataClass.PropID.changePosition:
                    if (currentTeach.keyword.Contains("toolBuy"))
                        ExchangeTool.Instance.BuySuccessEvent += EndTeach;
                    else
                        ExchangeTool.Instance.ButtonPressEvent += EndTeach;
                    break;
                case PropBaseDataClass.PropID.torch:
                    if (currentTeach.keyword.Contains("toolBuy"))
                        FireTool.Instance.BuySuccessEvent += EndTeach;
                    else
                        FireTool.Instance.ButtonPressEvent += EndTeach;
                    break;
            }
        }
        if (currentTeach.keyword == "openPackage")
        {
            JInnangManage.Instance.OpenEvent += EndTeach;
        }
        else if (currentTeach.keyword == "nightModeGuide_hit")
        {
            NightManage.Instance.TeachHitEvent += EndTeach;
        }
        else if (currentTeach.keyword == "nightModeGuide_3Connections")
        {
            // This keyword hooks no ending event of its own; it only starts the fire tip.
            NightManage.Instance.StartFireTip(0.0f, 0.5f);
        }
        else if (currentTeach.keyword == "toolUse_exchange_01")
        {
            ExchangeTool.Instance.EndExchangePickFirst += EndTeach;
        }
        else if (currentTeach.keyword == "toolUse_exchange_02")
        {
            ExchangeTool.Instance.EndExchangePickSecond += EndTeach;
        }
        else if (currentTeach.keyword == "RobertFind" || currentTeach.keyword == "RobertFindAgain")
        {
            WinBoard.Instance.CloseButtonPressEvent += EndTeach;

        }

    }

    void CancelTeachEvent()
    {
        if (currentTeach == null)
            return;
        switch (currentTeach.boardType)
        {
            case BoardType.Small:
                if (currentTeach.endByHit)
                    TeachBoardSmall.GetComponent<TeachBoardSmall>().EndPlayEvent -= EndTeach;
                TeachBoardSmall.GetComponent<TeachBoardSmall>().EndTeach(currentTeach);
                TeachBoardSmall.SetActive(false);
                break;
            case BoardType.Big:
                if (currentTeach.endByHit)
                    TeachBoardBig.GetComponent<TeachBoardBig>().EndPlayEvent -= EndTeach;
                TeachBoardBig.SetActive(false);
                break;
        }
        if (currentTeach.toolPropId > 0 && !CurrTeach.endByHit)
        {
            PropBaseDataClass.PropID toolID = (PropBaseDataClass.PropID)currentTeach.toolPropId;
            switch (toolID)
            {
                case PropBaseDataClass.PropID.radar:
                    if (currentTeach.keyword.Contains("toolBuy"))
                        RadarTool.Instance.BuySuccessEvent -= EndTeach;
                    else
                        RadarTool.Instance.ButtonPressEvent -= EndTeach;
                    break;
                case PropBaseDataClass.PropID.bomb:
                    if (currentTeach.keyword.Contains("toolHit"))
                        BombTool.Instance.ButtonPressEvent -= EndTeach;
                    else if (currentTeach.keyword.Contains("toolBuy"))
                        BombTool.Instance.BuySuccessEvent -= EndTeach;
                    else if (currentTeach.keyword.Contains("toolUse"))
                        BombTool.Instance.TaskFinishEvent -= EndTeach;
                    break;
                case PropBaseDataClass.PropID.stepNum:
                    break;
                case PropBaseDataClass.PropID.changePosition:
                    if (currentTeach.keyword.Contains("toolBuy"))
                        ExchangeTool.Instance.BuySuccessEvent -= EndTeach;
                    else
                        ExchangeTool.Instance.ButtonPressEvent -= EndTeach;
                    break;
                case PropBaseDataClass.PropID.torch:
                    if (currentTeach.keyword.Contains("toolBuy"))
                        FireTool.Instance.BuySuccessEvent -= EndTeach;
                    else
                        FireTool.Instance.ButtonPressEvent -= EndTeach;
                    break;
            }
        }
        if (currentTeach.keyword == "openPackage")
        {
            JInnangManage.Instance.OpenEvent -= EndTeach;
        }
        else if (currentTeach.keyword == "closePackage")
        {
            JInnangManage.Instance.CloseEvent -= StartTeachDelay;
        }
        else if (currentTeach.keyword.Contains("nightModeIntroduce"))
        {
            NightManage.Instance.MoveEndEvent -= StartTeachDelay;
        }
        else if (currentTeach.keyword == "nightModeGuide_hit")
        {
            NightManage.Instance.TeachHitEvent -= EndTeach;
        }
        else if (currentTeach.keyword == "nightModeGuide_3Connections")
        {
            NightManage.Instance.TeachConnectEvent -= StartTeachDelay;
        }
        else if (currentTeach.keyword == "toolUse_exchange_01")
        {
            ExchangeTool.Instance.EndExchangePickFirst -= EndTeach;
        }
        else if (currentTeach.keyword == "toolUse_exchange_02")
        {
            ExchangeTool.Instance.EndExchangePickSecond -= EndTeach;
        }
        else if (currentTeach.keyword == "RobertFind" || currentTeach.keyword == "RobertFindAgain")
        {
            WinBoard.Instance.CloseButtonPressEvent -= EndTeach;
        }
    }

    #endregion
}
