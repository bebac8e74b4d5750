/*
 * Drives one character button in the newer upgrade-menu UI. InitPcBtn reparents the bone animation
 * 20 units higher than the other menus use, and sets the icon and name sprites. For locked
 * characters it also sets a gem price number or an IAP price sprite. It then hides the lock spine
 * node, draws the state, and hides the power-skill button. SetPcStateChooseOrNot re-reads the
 * unlock flag and runs the same lock/unlock spine sequence as the choose-menu button. It then
 * shows either the level or the locked labels, toggles icon against bone animation, and during one
 * tutorial stage disables this button and the power-skill button. The upgrade/see and power-skill
 * presses store this character as the upgrade-menu selection and raise their events. The try-play
 * press opens a try-to-play screen for this character. All three presses are ignored while menu
 * taps are disallowed, a popup is open, or the menu's drag anchor camera is inactive.
 */
using UnityEngine;
using DG.Tweening;
using RALREREXGameSystem;

//角色菜单预制体(in pc upgrade menu for new menu ui)
public class pcBtnInPcUpgradeMenu_new : MonoBehaviour {

	public event playLockPcSoundHandleEvent playLockPcSoundEvent;
	public delegate void playLockPcSoundHandleEvent ();
	
	public event TapOnePcUpgradeOrSeeBtnHandleEvent TapOnePcUpgradeOrSeeBtnEvent;
	public delegate void TapOnePcUpgradeOrSeeBtnHandleEvent();
	
	public event TapOnePcPowerSkillBtnHandleEvent TapOnePcPowerSkillBtnEvent;
	public delegate void TapOnePcPowerSkillBtnHandleEvent();
	
	public GameObject pcIcoObj;					//角色头像sprite节点obj
	public GameObject pcSelectSignObj;			//角色被选择时候的标志obj
	public GameObject pcLvPartObj;				//角色等级块节点obj(包括等级图标和等级数字节点)
	public GameObject pcLvObj;					//角色等级sprite节点obj

	public GameObject pcTryPlayBtnObj;			//角色试玩按钮
	
	//角色未解锁的杠杠
	public GameObject lockSptObj;				//角色待解锁节点(gray rect with gray tool box)
	public GameObject lockSpineAniObj;          //角色未解锁骨骼动作控制节点对象
	
	//角色未解锁需要钻石解锁的杠杠
	public GameObject lockGemObj;				//角色价格钻石的杠杠(只在角色待解锁时启用)
	
	//角色未解锁需要购买iap的杠杠
	public GameObject lockIapObj;				//角色解锁价格节点
	
	//角色未解锁junpshipnoto杠杠
	public GameObject clientTelLabelObj_android;				//角色解锁价格节点
	
	public GameObject pcNameObj;				//角色名字sprite节点obj

	public GameObject upgradeBtnObj;			//角色yong用于升级的按钮(pc ready button menu)
	
	public GameObject powerSkilBtnObj;			//角色技能介绍菜单
	

	private GameObject pcBoneAniObj;            //角色骨骼动作node对象
	
	public bool hasInitSign=false;				//是否已经初始化了
	
	private bool isUnlockSign=false;			//是否已经解锁了
	
	public int thePcType=0;						//自己对应哪个角色的数据    如0是小鸟 1是火箭
	
	private float lastScaleUpgradePcBtnTime=0.0f;

	private int seltPcCurrYfNums;
	private int seltPcToNextLvNeedYfNums;
	
	#region 初始pcBtn及设置pcBtn状态函数
	
	void Update()
	{
		
	}
	
	//初始角色菜单
	public void InitPcBtn(int pcType,GameObject thePcBoneAniObj){					//pcType的值从0开始
		
		hasInitSign=false;

		thePcType=pcType;
		LevelMapType seltPcEnumType=GameDate.GetOnePcEnumType(thePcType);
		isUnlockSign=GameDate.GetIsOnePcUnlock(seltPcEnumType);
		
		//获得角色骨骼动画node对象
		pcBoneAniObj=thePcBoneAniObj;
		pcBoneAniObj.transform.parent=transform;                   
		
		// For example, a GameDate offset of (10, 5, 0) becomes (10, 25, 0).
		Vector3 boneAniLocalPos=new Vector3(0.0f,20.0f,0.0f)+GameDate.GetOnePcBoneAniLocalPosInPcSelectGameReadyChildMenu(thePcType);     //获得自己的骨骼动作node在父Node下的坐标
		pcBoneAniObj.transform.localPosition=boneAniLocalPos;                                    //赋值自己骨骼动作node在父Node(当前交易菜单)下的坐标
		
		//设置角色头像
		string pcIcoNameSpt=GameDate.GetPcSptInShopAndReady(pcType);             //根据角色type获得角色头像
		
		pcIcoObj.GetComponent<tk2dSprite>().spriteId=pcIcoObj.GetComponent<tk2dSprite>().GetSpriteIdByName(pcIcoNameSpt);   //赋值头像
		

		//角色未解锁需要钻石解锁的杠杠
		if((lockGemObj!=null)&&(lockIapObj!=null))
		{
			GameDate.PcLockStateAndGetWay pcLockInfoOne=GameDate.GetPcLockStateAndGetWay(seltPcEnumType);
			// A locked character whose way is neither gem nor IAP leaves both labels in whatever
			// state they already had.
			if(pcLockInfoOne.thelockStateForPc)
			{
				
				if(pcLockInfoOne.theGetWayForPc == PcGetWayType.LockByGem)
				{
					lockGemObj.SetActive(true);
					lockIapObj.SetActive(false);
					
					// The gem count is the price stored in the lock info for this character.
					lockGemObj.GetComponent<numsDsp>().SetNumsArr(pcLockInfoOne.thePriceForPc);
				}else if(pcLockInfoOne.theGetWayForPc == PcGetWayType.LockByIap)
				{
					lockGemObj.SetActive(false);
					lockIapObj.SetActive(true);
					
					string pcIapPriceSpt=GameDate.GetOnePcIapPriceSptName(thePcType);
					lockIapObj.GetComponent<tk2dSprite>().spriteId=lockIapObj.GetComponent<tk2dSprite>().GetSpriteIdByName(pcIapPriceSpt);
					
				}
				
			}else{
				
				lockGemObj.SetActive(false);
				lockIapObj.SetActive(false);
				
			}
		}

		
		//角色名字
		string pcNameSptStr = GameDate.GetPcNameSptForPcListInPcUpgradeMenu(thePcType);
		pcNameObj.GetComponent<tk2dSprite>().spriteId=pcNameObj.GetComponent<tk2dSprite>().GetSpriteIdByName(pcNameSptStr);
		//角色未解锁的spine动作节点隐藏
		lockSpineAniObj.SetActive(false);
		
		//初始化 角色选中与否部分
		int seltPcType=GameDate.GetOnePcType(GameDate.GetLastStoreSeltPcEnumTypeInPcUpgradeMenu());
		// The lock spine node has just been hidden, so an already-unlocked character goes straight
		// to the unlocked layout on this first draw instead of replaying the unlock clip.
		if(seltPcType == thePcType){
			SetPcStateChooseOrNot(true);
		}else{
			SetPcStateChooseOrNot(false);
		}
		
		//单独设置角色power skill button 默认显示隐藏
		powerSkilBtnObj.SetActive(false);
		
		hasInitSign=true;
		
	}
	
	
	//设置角色状态 选中或者不选中
	public void SetPcStateChooseOrNot(bool isSelect){
		
		//如果是锁住的,那么就显示图标,角色等级和名字显示为gray,同时显示解锁按钮
		
		LevelMapType seltPcEnumType=GameDate.GetOnePcEnumType(thePcType);
		isUnlockSign=GameDate.GetIsOnePcUnlock(seltPcEnumType);
		
		pcSelectSignObj.SetActive(false);

		//截止此时,如果角色解锁立刻解锁了,就从播放lock Unlock动作开始,如果角色没有解锁立刻解锁,就播放从lock那
		if(CheckIsShowUnlockSpineAni()){
			return;
		}
		
		//角色已解锁
		if(isUnlockSign){			
			//切换启用模形动画部分
			pcLvObj.SetActive(isUnlockSign);
			//设置角色等级显示
			int thePcLv=GameDate.GetOnePcLv(thePcType);
			pcLvObj.GetComponent<numsDsp>().SetNumsArrFromHighToLow(thePcLv);
			
			//因为必须2位数了 比如11 12 调整角色第二下位数的位置
			if(thePcLv.ToString().Length>1){
				
				pcLvObj.transform.localPosition = new Vector3(0.0f,0.0f,pcLvObj.transform.localPosition.z);
				
			}
			
			if(clientTelLabelObj_android!=null){
			
				clientTelLabelObj_android.SetActive(false);
				
			}
			
		//角色没有解锁,切换模形动画部分
		}else{
			
			pcLvObj.SetActive(isUnlockSign);
			// While locked, the hidden level object is set to 1.
			pcLvObj.GetComponent<numsDsp>().SetNumsArrFromHighToLow(1);
			
			GameDate.PcLockStateAndGetWay pcLockInfoOne=GameDate.GetPcLockStateAndGetWay(seltPcEnumType);
			// The label is only turned on for IAP-locked characters.
			if(pcLockInfoOne.theGetWayForPc==PcGetWayType.LockByIap && clientTelLabelObj_android!=null){
				clientTelLabelObj_android.SetActive(true);
			}

			
		}
		
		//try play pc button
		if(pcTryPlayBtnObj!=null){
		
			pcTryPlayBtnObj.SetActive(false);
		
		}
		
		// These three nodes follow the unlock flag after either branch: icon when locked, bone
		// animation and level block when unlocked.
		pcIcoObj.SetActive(!isUnlockSign);
		pcBoneAniObj.SetActive(isUnlockSign);
		pcLvPartObj.SetActive(isUnlockSign);
		
		// The upgrade button is hidden on every refresh.
		upgradeBtnObj.SetActive(false);
		ShowOrHideSeePcLvInfoBtn(false);
		
		//如果处于教学阶段
		int thePcTypeToBigLv2IsTutorialPc=GameDate.GetHasPassedBigLvNums()+1;
		// Applies only when character 1 is below PcMaxLv, exactly two big levels are passed (2 + 1
		// = 3), the drag anchor camera is active and a tutorial is showing.
		if(GameDate.GetOnePcLv(1)<GameDate.PcMaxLv && thePcTypeToBigLv2IsTutorialPc==3 && pcUpgradeMenu_new.Instance.theDragAnchorCamera.gameObject.activeSelf && tutorialPfb.isShowingTutorial){
			// The inner check passes when the tap-upgrade step is unfinished, or when the
			// close-child-menu step is finished but the close-upgrade-menu step is not. When it
			// passes, this button and the power-skill button lose their tk2dButton input.
			if(!tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapFanQieUpgradeBtnInPcUpgradeMainMenu)
			   || (tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapClosePcUpgradeChildMenuBtn) && !tutorialData.GetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapCloseBtnInPcUpgradeMenu))){
				
				if(seltPcEnumType == LevelMapType.Fanqie){
					
					transform.GetComponent<tk2dButton>().enabled=false;
					powerSkilBtnObj.GetComponent<tk2dButton>().enabled=false;
					
				}else{
					
					transform.GetComponent<tk2dButton>().enabled=false;
					powerSkilBtnObj.GetComponent<tk2dButton>().enabled=false;
					
				}
				
			}

			
		}
		
	}
	
	
	//如果角色解锁动作在自己被选中的情况下播放了,那么不会播放解锁骨骼动作了 ,否则切换到此角色立刻executed解锁
	private bool CheckIsShowUnlockSpineAni()
	{
		
		if(lockSpineAniObj==null)                       //确保就算脚本中没有赋值lockSpineAniObj也不会执行此方法下面的代码,什么都不会做
		{
			return false;
		}
		
		bool sign=false;
		
		LevelMapType seltPcEnumType=GameDate.GetOnePcEnumType(thePcType);                        //判断角色是否解锁
		isUnlockSign=GameDate.GetIsOnePcUnlock(seltPcEnumType);
		
		if(!isUnlockSign)
		{
			sign=false;
			PlayLockSpineAni();
		}else{
			sign=PlayUnlockSpineAni();
		}
		
		return sign;
	}

	
	//执行lock动作
	void PlayLockSpineAni()
	{		
		
		// Repeat calls while the node is active do nothing, so the looping clip is not restarted.
		if(!lockSpineAniObj.activeSelf)
		{
			lockSpineAniObj.SetActive(true);
			// Each time it is shown, the lock node is placed at the button origin with z = -2.
			lockSpineAniObj.transform.localPosition = new Vector3(0.0f,0.0f,-2.0f);
			Invoke("ShowLockSpineAni",0.01f);
		}
		
	}
	
	
	//播放lock spine 动作
	void ShowLockSpineAni()
	{
		lockSpineAniObj.GetComponent<SpineAnimation>().Play("lock",true);
		
	}
	
	
	//执行Unlock动作,  返回一个角色是否从unlock动作开始
	bool PlayUnlockSpineAni()
	{
		bool sign=false;
		
		if(lockSpineAniObj.activeSelf)
		{
			sign=true;
			lockSpineAniObj.GetComponent<SpineAnimation>().Play("unlock",false);
			
			// Waits 1 second for the non-looping "unlock" clip. The callback is found by method
			// name.
			Invoke("PlayUnlockSpineAniOver",1f);
			
		}else{
			lockSpineAniObj.SetActive(false);
		}		
		
		return sign;
	}
	
	
	//解锁骨骼动作完毕的时候执行
	void PlayUnlockSpineAniOver()
	{
		lockSpineAniObj.SetActive(false);
		// The lock node is now inactive, so this refresh draws the unlocked layout.
		UpdatePcStateLockOrNot();
	}
	
	
	//根据加锁情况刷新pc的状态
	public void UpdatePcStateLockOrNot()
	{
		
		//判断角色是否解锁
		LevelMapType seltPcEnumType=GameDate.GetOnePcEnumType(thePcType);
		isUnlockSign=GameDate.GetIsOnePcUnlock(seltPcEnumType);
		
		int seltPcType=GameDate.GetOnePcType(GameDate.GetLastStoreSeltPcEnumTypeInPcUpgradeMenu());
		if(seltPcType == thePcType){
			SetPcStateChooseOrNot(true);
		}else{
			SetPcStateChooseOrNot(false);
		}
		
	}
	
	//显示或隐藏点击上按钮查看等级信息
	void ShowOrHideSeePcLvInfoBtn(bool isShowTheBtn){
		
		LevelMapType seltPcEnumType=GameDate.GetOnePcEnumType(thePcType);
		
	}
	
	
	#endregion
	
	#region pc btn touch pressed function
	//touch pc btn
	void ChoosePcBtnPress(){

	}
	
	
	//转换角色按钮被按下时
	void upOrSeeBtnPress(){
		
		// Ignored while taps are disallowed, while any popup is open, or while the drag anchor
		// camera's object is inactive.
		if(!pcUpgradeMenu_new.isAllowTapBtnInPcUpgradeMenu || pcUpgradeMenu_new.Instance.IsAnyPopupMenuShowing() || !pcUpgradeMenu_new.Instance.theDragAnchorCamera.gameObject.activeSelf){
			//防止游戏教学的过程中,pc choose menu的其他pcBtn被触点击
			//当前用于判断是否有菜单被启用,如果有菜单被启用，就不能点击back按钮
			//判断用于升级ui界面右边pcChildMenu是否被启用,只有被启用的时候才能按下相关按钮
			return;
		}
		
		//切换角色菜单正在操作的角色到自己 并更新角色菜单的相关的显示
		GameDate.SetLastStoreSeltPcEnumTypeInPcUpgradeMenu(thePcType);
		// The selection is stored first so that event handlers read this character.
		TapOnePcUpgradeOrSeeBtnEvent();

		
	}
	
	
	void pcPowerSkillBtnPress(){
		
		// Same gates as the upgrade/see press, plus any showing tutorial.
		if(!pcUpgradeMenu_new.isAllowTapBtnInPcUpgradeMenu || tutorialPfb.isShowingTutorial
			|| pcUpgradeMenu_new.Instance.IsAnyPopupMenuShowing() || !pcUpgradeMenu_new.Instance.theDragAnchorCamera.gameObject.activeSelf){               //防止游戏教学的过程中,pc choose menu的其他pcBtn被触点击
			//当前用于判断是否有菜单被启用,如果有菜单被启用，就不能点击back按钮
			//判断用于升级ui界面右边pcChildMenu是否被启用,只有被启用的时候才能按下相关按钮
			return;
		}
		
		BuriedPoint.CollectRoleTeachPoint();
		
		//切换角色菜单正在操作的角色到自己 并更新角色菜单的相关的显示
		GameDate.SetLastStoreSeltPcEnumTypeInPcUpgradeMenu(thePcType);
		TapOnePcPowerSkillBtnEvent();

	}
	
	
	//灰色的沿长按钮按下的时候   这个函数弃用
	void GreyRectBtnPress(){
		
	}


	//当试用按钮被按下的时候
	private void TryPlayPcBtnPress(){

		if(!pcUpgradeMenu_new.isAllowTapBtnInPcUpgradeMenu || pcUpgradeMenu_new.Instance.IsAnyPopupMenuShowing() || !pcUpgradeMenu_new.Instance.theDragAnchorCamera.gameObject.activeSelf){
			return;
		}

		// Unity's bool conversion is false for an unassigned or destroyed object.
		if(!pcTryPlayBtnObj){	//如果不存在试玩按钮
			return;
		}

		// While the try-play tutorial is pending, types 5, 7 and 8 also end that tutorial. Their
		// button is moved forward by 300 in z when it is below -100 (for example -250 → 50), the
		// close button is re-enabled, and the tutorial is closed. Other types go straight to the
		// screen.
		if(GameDate.CheckIsWaitTutorialForTapOnePcShiWanBtnInPcUpgradeMenu()){
			//孙悟空 哪之轮莉修, 或 纯粹电饭煲没有解锁且未打开教学前不能点击试玩
			if(thePcType == 5 || thePcType == 7 || thePcType == 8){
				
				if(pcTryPlayBtnObj.transform.position.z < -100){	//打开钢弹试玩
					pcTryPlayBtnObj.transform.position += new Vector3(0,0,300);
				}
				
				//启用关闭按钮
				if(!pcUpgradeMenu_new.Instance.closeBtnObj.GetComponent<tk2dButton>().enabled){
					pcUpgradeMenu_new.Instance.closeBtnObj.GetComponent<tk2dButton>().enabled=true;
				}
				
				pcUpgradeMenu_new.Instance.CloseTutorialForPcShiWan();
				
			}
		}


		// The prefab is instantiated without a parent, so this localPosition is its world
		// position.
		GameObject tryToPlayScreenObj=Instantiate(Resources.Load("commenPrefab/tryToPlayScreen")) as GameObject;
		tryToPlayScreenObj.transform.localPosition = new Vector3(-4008.0f, -6452.0f,-350.0f);
		tryToPlayScreenObj.name="tryToPlayScreen";

		// The try-play character type is stored before the menu's touch is ended.
		GameDate.SetUseShiWanPcTypeInGame(thePcType);

		pcUpgradeMenu_new.Instance.EndTouch();

	}
	
	#endregion                          
	
	
	
}
