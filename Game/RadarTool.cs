/*
 * Radar tool built on AllTools. A button press with radars in stock runs the scan at once at grid
 * cell (3,3), while the touch path scans where the touch ends if a sprite is selected. Running
 * uses up one radar and schedules TaskFinished a second later. With no stock, the press opens the
 * buy pop-up, and BuySuccess adds one radar.
 */
using UnityEngine;

public class RadarTool : AllTools {
	private static RadarTool inst = null;
	private RadarTool() {
		inst = this;
	}
	public static RadarTool Instance {
		get { return inst; }
	}
	
	public delegate void EventDelegate();
	public event EventDelegate ButtonPressEvent;
	public event EventDelegate BuySuccessEvent;
	public override void Start(){
		base.Start();
	}
	
	public override void CreateToolType(){
		type=PropBaseDataClass.PropID.radar;
		idx_useItemPoint=0;
	}
	
	public override void CreateToolEffect(){
		EffectManage.Instance.CreateRadarEffect();
	}
	
	void BuySuccess (GameObject obj) {
		// When something subscribes to BuySuccessEvent, it replaces the bag save, buried point and
		// achievement update below.
		toolNum++;
		DisplayNum(toolNum);
		EffectManage.Instance.PlaySplash(this.transform.position);
		if(BuySuccessEvent!=null){
			BuySuccessEvent();
		}else{
			BagControls.setBagData(type,toolNum);
			CreateBuyItemBuriedPoint();
			GameDate.UpdateOneAchiCurrNum(GameDate.AchievementIdName.BuyLeiDa100,1);
		}
	}
	
	public override void TaskFinished(){
		IsUsing=false;
		ReBackOthers();
		CreateTaskFinishBuriedPoint();
	}
	
	public override void CancelTask(){
		StopToolIcoEffect();
		StopToolIcoImage ();
		TaskFinished();
	}
	
	public override void OnTouchDown(Vector2 pos){
		if(IsCancelTouch(pos)){
			return;
		}
		PlayToolIcoImage(pos);
		SetVgbSelectedBoardPos(pos);
	}
	
	public override void OnTouch(Vector2 pos){
		if(IsCancelTouch(pos)){
			return;
		}
		PlayToolIcoImage(pos);
		SetVgbSelectedBoardPos(pos);
	}
	
	public override void OnTouchUp(Vector2 pos){
		if (IsCancelTouch (pos)) {
			return;
		}
		SpriteManage.Instance.SaveradarTarget();
		SpriteManage.Instance.RemoveTouchPan(false);
		if (SpriteManage.Instance.IsHaveSelected ()) {
			if(TeachManage.Instance.CurrTeach!=null){
				// Recorded only while a teaching step is active.
				BuriedPoint.YouXiGongNengPoint(12);
			}
			RunRadar(pos);
		} else {
			CancelTask();
		}
		// Runs on both the scan and the cancel path, but not when the touch was cancelled above.
		NightManage.Instance.StartFireTip(2f,12);
	}
	
	void RunRadar(Vector3 pos){
		SpriteManage.Instance.SaveradarTarget();
		SpriteManage.Instance.RemoveTouchPan(false);
		SpriteManage.Instance.PlayRadarAnimationScaning(pos);
		
		SubToolNum();
		StopToolIcoEffect();
		StopToolIcoImage ();
		
		AchievementManage.Instance.UseRadar();
		
		EndTouch();
		
		// Invoked by name after 1 second, so renaming TaskFinished breaks the finish step.
		Invoke ("TaskFinished",1f);
	}
	
	public override void ButtonPress(){
		if(IsCancelButton()){
			return;
		}
		if(ButtonPressEvent!=null){
			ButtonPressEvent();
		}
		
		if(toolNum>0){
			HideOthers();
			ReadyPlay();
			SpriteManage.Instance.SaveradarTarget();
			// The scan point is the map position of cell (3,3) with z set to 0.
			Vector3 radarTipPos =GridsManage.Instance.GetMapPos(3,3);
			radarTipPos.z = 0f;
			RunRadar(radarTipPos);
			NightManage.Instance.StartFireTip(2f,12);
		}else{
			DisplayBuyCheckBoard();
		}
	}
	
	public override void DisplayBuyCheckBoard(){
		BuyPopByTools.Instance.DisplayBuyPop(BuySuccess,BuyPopByTools.BuyType.Radar);
	}
}
