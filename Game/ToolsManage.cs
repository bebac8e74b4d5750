/*
 * Owns the five in-game tool buttons: at Start it decides which are visible for the level. Its
 * other methods fan a shine, count reset, cancel or enable/disable request out to each button,
 * acting only on buttons whose GameObject is active. During tutorials, SetToolForTeach picks the
 * tool a teach needs, stores it as currTool and reveals it. GetBuyConfirmButton and
 * ResetToolForTeach then act on that stored tool.
 */
using UnityEngine;

public class ToolsManage : MonoBehaviour {

    public GameObject bombButton;
    public GameObject radarButton;
    public GameObject exchangeButton;
    public GameObject addStepButton;
    public GameObject fireButton;


    private static ToolsManage inst;
    private AllTools currTool;
    
    private ToolsManage(){
        // Instance is set when the component is constructed and is null until then.
        inst = this;
    }

    public static ToolsManage Instance{
        get{return inst;}
    }
	// Use this for initialization
	void Start () {
        // The radar button starts hidden; SetToolForTeach can reveal it.
        radarButton.gameObject.SetActive(false);       
        // Levels that end by time hide add-step. Otherwise add-step is shown once its teach is
        // complete, and left in its scene state before that.
        if(FailureManage.Instance.EndType() == LevelEndType.Times)
            addStepButton.SetActive(false);
        else if(addStepButton.GetComponent<AddStepTool>().IsTeachComplete())
            addStepButton.SetActive(true);
        // Day levels hide the torch and night levels hide the exchange tool. The other tool of the
        // pair shows only after its teach is complete.
        if(GridsManage.Instance.CurrentLevelType == LevelType.Day)
        {
            fireButton.SetActive(false);
            if (exchangeButton.GetComponent<ExchangeTool>().IsTeachComplete())
                exchangeButton.SetActive(true);
        }
        else if (GridsManage.Instance.CurrentLevelType == LevelType.Night)
        {
            exchangeButton.SetActive(false);
            if(fireButton.GetComponent<FireTool>().IsTeachComplete())
                fireButton.SetActive(true);
        }

        // A bigLevelIndex of -1 hides the torch whatever the level type.
        if(GameDate.bigLevelIndex == -1)
        {
            fireButton.SetActive(false);

        }
        // Tool shines are replayed each time TargetManage.EndPlay fires.
        TargetManage.Instance.EndPlay += PlayRelatedToolShine;
    }


    #region Tools interface
    public void CheckFireToolSteps()
    {
        if (GridsManage.Instance.CurrentLevelType == LevelType.Night)
            fireButton.GetComponent<FireTool>().CheckSteps();
    }

    public void PlayRelatedToolShine()
    {
        // The radar shines when the board holds boxes, and the torch shines on night levels.
        // PlayToolShineEffect ignores hidden buttons, so a hidden radar does not shine.
        if (BoxManage.Instance.HasBox())
        {
            PlayToolShineEffect(ToolIndex.IDX_RADAR);
        }
        if(GridsManage.Instance.CurrentLevelType == LevelType.Night)
        {
            PlayToolShineEffect(ToolIndex.IDX_FIRE);            
        }
    }
    
    public void PlayToolShineEffect(ToolIndex idx){
    	// Each case checks activeSelf first, so a request for a hidden button does nothing.
    	switch(idx){
    	case ToolIndex.IDX_BOMB:{
            if (bombButton.activeSelf)
                bombButton.GetComponent<BombTool>().PlayToolShineEffect();
            break;
        }
        case ToolIndex.IDX_RADAR:{
            if (radarButton.activeSelf)
                radarButton.GetComponent<RadarTool>().PlayToolShineEffect();
            break;
        }
        case ToolIndex.IDX_EXCHA:{
            if (exchangeButton.activeSelf)
                exchangeButton.GetComponent<ExchangeTool>().PlayToolShineEffect();
            break;
        }
        case ToolIndex.IDX_FIRE:{
            if (fireButton.activeSelf)
                fireButton.GetComponent<FireTool>().PlayToolShineEffect();
            break;
        }
        case ToolIndex.IDX_ADDSTEP: {
            if (addStepButton.activeSelf)
                addStepButton.GetComponent<AddStepTool>().PlayToolShineEffect();
                break;
        }
    	
    	}
    }

    public void ResetAllToolsNum()
    {
        // Goes through the tools' static Instance and leaves the torch out, while UpdateToolsNum
        // uses the button components and includes the torch.
        if (radarButton.activeSelf)
            RadarTool.Instance.ResetToolNum();
        if (bombButton.activeSelf)
            BombTool.Instance.ResetToolNum();
        if (exchangeButton.activeSelf)
            ExchangeTool.Instance.ResetToolNum();
        if (addStepButton.activeSelf)
            AddStepTool.Instance.ResetToolNum();
    }

    public void CancelToolsTask(){
        if (bombButton.activeSelf)
            bombButton.GetComponent<BombTool>().CancelTask();
        if (radarButton.activeSelf)
            radarButton.GetComponent<RadarTool>().CancelTask();
        if (exchangeButton.activeSelf)
            exchangeButton.GetComponent<ExchangeTool>().CancelTask();
        if (addStepButton.activeSelf)
            addStepButton.GetComponent<AddStepTool>().CancelTask();
        if (fireButton.activeSelf)
            fireButton.GetComponent<FireTool>().CancelTask();
    }

    public void UpdateToolsNum(){
    	if(bombButton.activeSelf)
        	bombButton.GetComponent<BombTool>().ResetToolNum();
        if (radarButton.activeSelf)
            radarButton.GetComponent<RadarTool>().ResetToolNum();
        if (exchangeButton.activeSelf)
            exchangeButton.GetComponent<ExchangeTool>().ResetToolNum();
        if (addStepButton.activeSelf)
            addStepButton.GetComponent<AddStepTool>().ResetToolNum();
        if (fireButton.activeSelf)
            fireButton.GetComponent<FireTool>().ResetToolNum();
    }
    #endregion
    
    #region
    /// <summary>
    /// Each helper goes through the tool's static Instance and skips hidden buttons.
    /// </summary>
    public void DisableToolsButton()
    {
        RadarDisactive();
        BombDisactive();
        ExchangeDisactive();
        AddStepDisactive();
        TorchDisactive();
    }

    public void EnableToolsButton()
    {
        RadarActive();
        BombActive();
        ExchangeActive();
        AddStepActive();
        TorchActive();
    }
    private void RadarActive()
    {
        if (radarButton.activeSelf)
            RadarTool.Instance.ButtonEnable();
    }
    private void RadarDisactive()
    {
        if (radarButton.activeSelf)
            RadarTool.Instance.ButtonDisable();
    }
    
    private void BombActive()
    {
        if (bombButton.activeSelf)
            BombTool.Instance.ButtonEnable();
    }
    private void BombDisactive()
    {
        if (bombButton.activeSelf)
            BombTool.Instance.ButtonDisable();
    }

    private void ExchangeActive()
    {
        if (exchangeButton.activeSelf)
            ExchangeTool.Instance.ButtonEnable();
    }
    private void ExchangeDisactive()
    {
        if (exchangeButton.activeSelf)
            ExchangeTool.Instance.ButtonDisable();
    }

    private void AddStepActive()
    {
        if (addStepButton.activeSelf)
            AddStepTool.Instance.ButtonEnable();
    }
    private void AddStepDisactive()
    {
        if (addStepButton.activeSelf)
            AddStepTool.Instance.ButtonDisable();
    }

    private void TorchActive()
    {
        if (fireButton.activeSelf)
            FireTool.Instance.ButtonEnable();
    }
    private void TorchDisactive()
    {
        if (fireButton.activeSelf)
            FireTool.Instance.ButtonDisable();
    }
	
    #endregion	
	
	/// <summary>
	/// Unknown ids return null.
	/// </summary>
	private AllTools GetToolByPropId(PropBaseDataClass.PropID ID){
		switch(ID){
		case PropBaseDataClass.PropID.radar:return radarButton.GetComponent<RadarTool>();		
		case PropBaseDataClass.PropID.bomb:return bombButton.GetComponent<BombTool>();
		case PropBaseDataClass.PropID.stepNum:return addStepButton.GetComponent<AddStepTool>();
		case PropBaseDataClass.PropID.changePosition:return exchangeButton.GetComponent<ExchangeTool>();
		case PropBaseDataClass.PropID.torch:return fireButton.GetComponent<FireTool>();
		}
		return null;
	}

	//教学中用到的tool
	public AllTools currtTeachTool {
		get{ return currTool; }
	}

	public GameObject GetBuyConfirmButton(){
		// The bomb has its own confirm button, while the other tools share the one from
		// BuyPopByTools. Returns null when no teach tool is set or its button is hidden.
		if(currTool != null && currTool.gameObject.activeSelf){
            if (currTool.ToolType == PropBaseDataClass.PropID.bomb)
            {
                return bombButton.GetComponent<BombTool>().GetBuyConfirmBtn();
            }else
			    return BuyPopByTools.Instance.GetBuyConfirmBtn();
		}
		return null;		
	}
	
	public GameObject SetToolForTeach(int propID){
		// Negative ids return null without touching currTool. An id with no matching tool sets
		// currTool to null.
		if(propID<0)
			return null;
		PropBaseDataClass.PropID pPropId =  (PropBaseDataClass.PropID)propID;		
		currTool = GetToolByPropId(pPropId);

	    if(currTool != null)
        {
            // Only a hidden tool is revealed, shines after 0.5 s and gets its teach count. A tool
            // that is already visible is left as it is.
            if (!currTool.gameObject.activeSelf)
            {
                currTool.gameObject.SetActive(true);
                currTool.PlayToolShineEffectDelay(0.5f);
                currTool.SetToolNumForTeach();
            }
            
        }
        

		return currTool != null ? currTool.gameObject : null;
	}
	
	public void ResetToolForTeach(){
		// Restores the teach tool's position, then sets its local z to -1.
		if(currTool != null){			
			currTool.ResetPosition();
            currTool.transform.SetLocalPositionZ(-1);
		}
	}

}
