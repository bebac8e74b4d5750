/*
 * Runs the pause overlay. Start shows the current big-level number, spawns the randomYfBagGetMenu
 * prefab and the gift bag, sets the music and sound toggles from saved settings, and freezes play
 * by locking sprites and disabling the tools and the hero. Resuming undoes each freeze step and
 * destroys the board, while ending the game saves state and loads the "loading" scene. Each toggle
 * handle slides between local x -28 (on) and +28 (off), and the setting is saved only after the
 * tween ends, from where the handle stopped.
 */
using UnityEngine;
using DG.Tweening;

public class PauseBoard : MonoBehaviour {

	public Transform leftTopBan;
	public GameObject giftsBag;
	private GameObject yangfenMachine;
	public GameObject musicButton;
	public GameObject soundButton;

	public tk2dSprite levelNum01;
	public tk2dSprite levelNum02;
	private int levelNum=0;

	private float moveTime=0.5f;//音效按钮移动时间

	private GameObject buySpecialBagMenuObj;
	void Start () {
		levelNum=GameDate.bigLevelIndex;
		DspLeveNum();
		gameObject.GetComponent<tk2dCameraAnchor>().AnchorCamera=tk2dCamera.Instance.ScreenCamera;
		// Not parented to the board, so OnDestroy has to remove it itself.
		yangfenMachine=Instantiate(Resources.Load("randomYfBagGetMenu")) as GameObject;
		yangfenMachine.name="randomYfBagGetMenu";
		// Replaces the prefab reference in giftsBag with the spawned clone, so later SetActive
		// calls act on the clone placed under leftTopBan at local z -1.
		giftsBag=Instantiate(giftsBag,Vector3.zero,Quaternion.identity) as GameObject;
		giftsBag.transform.parent=leftTopBan;
		giftsBag.transform.localPosition= new Vector3(0,0,-1);
		PlayGiftEffect();
		bool musicIsOpen=GameDate.GetMusic();
		if(musicIsOpen){
			musicButton.transform.localPosition= new Vector3(-28.0f,musicButton.transform.localPosition.y,musicButton.transform.localPosition.z);
		}else{
			musicButton.transform.localPosition= new Vector3(28.0f,musicButton.transform.localPosition.y,musicButton.transform.localPosition.z);
		}
		
		bool soundIsOpen=GameDate.GetSound();
		if(soundIsOpen){
			soundButton.transform.localPosition= new Vector3(-28.0f,soundButton.transform.localPosition.y,soundButton.transform.localPosition.z);
		}else{
			soundButton.transform.localPosition= new Vector3(28.0f,soundButton.transform.localPosition.y,soundButton.transform.localPosition.z);
		}
		if(transform.FindChild("leftTopBan")){
			transform.FindChild("leftTopBan").gameObject.SetActive(true);
		}
		
		//时刻置于最顶层
		transform.position=new Vector3(transform.position.x,transform.position.y,-50.0f);
		yangfenMachine.transform.position=new Vector3(0,0,-60);
		
		SpriteManage.Instance.Lock();
		ToolsManage.Instance.DisableToolsButton();
		HeroManage.Instance.DisableHero();
	}
	void OnDestroy(){
		// Clear drops every active DOTween tween, not just this board's, so a toggle slide still
		// running is killed and its OnComplete never fires.
		DOTween.Clear();

		DestroyImmediate(yangfenMachine);
	}
	void PlayGiftEffect(){
		giftsBag.SetActive(true);
	}
	void StopGiftEffect(){
		giftsBag.SetActive(false);
	}
	void GoBackGameButtonPress () {
		SoundManage.Instance.PlaySound("U_clickS1");
		SpriteManage.Instance.UnLock();
		
		FailureManage.Instance.Resume();
		
		ToolsManage.Instance.EnableToolsButton();
		ToolsManage.Instance.ResetAllToolsNum();
		
		HeroManage.Instance.EnableHero();
		Destroy(this.gameObject);
	}
	
	void EndGameButtonPress () {
		SoundManage.Instance.PlaySound("U_clickS1");
		GameDate.PlayOver();//重玩本局游戏，如果只要重进游戏就不用调用这个
		GameDate.nowLevel="main";
		Application.LoadLevel("loading");
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		if(PlayerPrefs.GetInt("tryPlayLevel",0)==1){
			PlayerPrefs.SetInt("tryPlayLevel",0);
		}
		if(GameDate.GetLastUsefulTimeForInfinitePower()<=0){
			GameDate.SetStoreWholeTimeForLastRecoverPowerInGameReadyScene();
		}
	}
	
	void MusicButtonPress(){
		SoundManage.Instance.PlaySound("U_clickS1");
		musicButton.GetComponent<tk2dButton>().enabled=false;
		if(musicButton.transform.localPosition.x<0){
			// Slides from on (x<0) to off at +28 in moveTime seconds, snapping to whole units. The
			// final state is decided in MusicMoveEnd, not here.
			musicButton.transform.DOLocalMoveX(28.0f, moveTime, true).SetEase(Ease.Linear).OnComplete(MusicMoveEnd);
		}else{
			musicButton.transform.DOLocalMoveX(-28.0f, moveTime, true).SetEase(Ease.Linear).OnComplete(MusicMoveEnd);
		}
	}
	
	void MusicMoveEnd(){
		musicButton.GetComponent<tk2dButton>().enabled=true;
		// Reads the state from where the handle ended: x<0 turns music on and starts the
		// background track, otherwise it saves off and stops the track.
		if(musicButton.transform.localPosition.x<0){
			GameDate.SetMusic(true);
			BGManage.Instance.StartBGMusic();
		}else{
			GameDate.SetMusic(false);
			BGManage.Instance.StopBGMusic();
		}
	}
	
	void SoundButtonPress(){
		soundButton.GetComponent<tk2dButton>().enabled=false;
		if(soundButton.transform.localPosition.x<0){
			// The click plays only on the on-to-off slide; the off-to-on slide is silent.
			SoundManage.Instance.PlaySound("U_clickS1");
			soundButton.transform.DOLocalMoveX(28.0f, moveTime, true).SetEase(Ease.Linear).OnComplete(SoundMoveEnd);
		}else{
			soundButton.transform.DOLocalMoveX(-28.0f, moveTime, true).SetEase(Ease.Linear).OnComplete(SoundMoveEnd);
		}
	}
	
	void SoundMoveEnd(){
		soundButton.GetComponent<tk2dButton>().enabled=true;
		if(soundButton.transform.localPosition.x<0){
			GameDate.SetSound(true);
		}else{
			GameDate.SetSound(false);
		}
	}
	
	void GiftButtonPress(){
		SoundManage.Instance.PlaySound("U_clickS1");
		// Reuses the menu while it still exists; it is parented to the board, so destroying the
		// board destroys the menu too.
		if(buySpecialBagMenuObj == null){
			buySpecialBagMenuObj = Instantiate(Resources.Load("buySpecialBagMenuPfb")) as GameObject;
			buySpecialBagMenuObj.transform.parent = transform;
			buySpecialBagMenuObj.transform.localPosition = new Vector3(0.0f,0.0f,-10.0f);
		}
		buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().InitSpecialBag(2,tk2dCamera.Instance.ScreenCamera,this.gameObject);
		buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().closeMenuPlaySoundEvent+=new buySpecialBagMenu.closeMenuPlaySoundHandleEvent(PlaySoundOfCloseMenu);
		buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().playWindowSoundEvent+=new buySpecialBagMenu.playWindowSoundHandleEvent(PlaySoundOfPopupWindowMenu);
		buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().updateTotalGemEvent+=new buySpecialBagMenu.updateTotalGemHandleEvent(UpdateTotalGemLabel);
		buySpecialBagMenuObj.GetComponent<buySpecialBagMenu>().closeBuySpecialBagMenuBtnPressEvent+=new buySpecialBagMenu.closeBuySpecialBagMenuBtnPressHandleEvent(CloseBuySpecialBagMenu);
		
		// The gift bag stays hidden until the menu raises its close event, which calls
		// CloseBuySpecialBagMenu.
		StopGiftEffect();
	}

	void CloseBuySpecialBagMenu(){
		PlayGiftEffect();
	}
	void PlaySoundOfCloseMenu(){
		
	}
	void PlaySoundOfPopupWindowMenu(){
		
	}
	void UpdateTotalGemLabel(){
		
	}

	/// <summary>
	/// Builds the number from "play_num_9" plus a digit. From 1 to 9, one sprite is moved to
	/// (70,25,-1) and the second is hidden. From 10 to 99, the value splits into tens and ones,
	/// e.g. 37 gives "play_num_93" and "play_num_97". Values of 0 or 100 and up leave both sprites
	/// as they are.
	/// </summary>
	void DspLeveNum(){
		if(levelNum>0 && levelNum<10){
			levelNum01.spriteId=levelNum01.GetSpriteIdByName("play_num_9"+levelNum);
			levelNum01.transform.localPosition=new Vector3(70.0f,25.0f,-1.0f);
			levelNum02.gameObject.SetActive(false);
		}else if(levelNum>=10 && levelNum<100){
			levelNum01.spriteId=levelNum01.GetSpriteIdByName("play_num_9"+levelNum/10);
			levelNum02.spriteId=levelNum02.GetSpriteIdByName("play_num_9"+levelNum%10);
		}
	}
}
