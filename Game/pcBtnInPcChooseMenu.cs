/*
 * Drives one character button in the character choose menu. It shows either a static icon (locked)
 * or the supplied bone animation (unlocked), plus the level, the name, a selection mark and a
 * looping lock animation. InitPcBtn must run before the other methods, because it reparents
 * pcBoneAniObj under this button and they all use it. Every state refresh re-reads the unlock flag
 * from GameDate instead of trusting isUnlockSign. When a character that was drawn locked turns out
 * to be unlocked, the refresh plays the "unlock" spine clip and stops early. One second later the
 * lock node is hidden and the button is refreshed again, and that second pass draws the unlocked
 * layout. Presses are turned into the events below, which the owning menu handles.
 */
using UnityEngine;
using DG.Tweening;

//角色菜单预制体(in pc 准备菜单 in pc button 菜单)
public class pcBtnInPcChooseMenu : MonoBehaviour {

	/// <summary>
	/// Raised after an unlocked character becomes the in-game character. The three lock events each
	/// receive the pressed character's type.
	/// </summary>
	public event chooseOnePcHandleEvent chooseOnePcEvent;
	public delegate void chooseOnePcHandleEvent();
	
	public event chooseOnePcLockForAchiUnCompleteHandleEvent chooseOnePcLockForAchiUnCompleteEvent;
	public delegate void chooseOnePcLockForAchiUnCompleteHandleEvent (int pcType);
	
	public event chooseOnePcLockForIapHandleEvent chooseOnePcLockForIapEvent;
	public delegate void chooseOnePcLockForIapHandleEvent (int pcType);
	
	public event chooseOnePcLockForTutorialHandleEvent chooseOnePcLockForTutorialEvent;
	public delegate void chooseOnePcLockForTutorialHandleEvent (int pcType);
	
	public event ChooseOnePcToTopLvHandleEvent ChooseOnePcToTopLvEvent;
	public delegate void ChooseOnePcToTopLvHandleEvent (int pcType);
	
	public GameObject pcLvObj;					//角色等级节点obj
	public GameObject pcNameSptObj;				//角色名字spt节点obj
	public GameObject pcIcoObj;					//角色头像节点obj
	public GameObject lockSpineAniObj;          //角色未解锁骨骼动作控制节点对象
	
	public GameObject pcSelectSignObj;			//角色被选择时候的标志obj
	
	public GameObject upToTopBtnObj;			//启用 升级到最高级obj按钮(unlock状态中才能接受到拖动事件)
	public GameObject unlockBtnObj;				//启用 角色未解锁按钮(lock状态中才能接受到拖动事件)
	

	private GameObject pcBoneAniObj;            //角色骨骼动作node对象
	
	public bool hasInitSign=false;				//是否已经初始化了
	
	private bool isUnlockSign=false;			//是否已经解锁了
	
	public int thePcType=0;						//自己对应哪个角色的数据    如0是小鸟 1是火箭
	
	#region 初始pcBtn及设置pcBtn状态函数
	//初始角色菜单
	public void InitPcBtn(int pcType,GameObject thePcBoneAniObj){					//pcType的值从0开始
		
		hasInitSign=false;
		thePcType=pcType;
		
		//判断角色是否解锁
		LevelMapType seltPcEnumType=GameDate.GetOnePcEnumType(thePcType);
		isUnlockSign=GameDate.GetIsOnePcUnlock(seltPcEnumType);
		
		//获得角色骨骼动画node对象
		pcBoneAniObj=thePcBoneAniObj;
		// Reparenting comes before the localPosition assignment, so the offset from GameDate is
		// applied relative to this button.
		pcBoneAniObj.transform.parent=transform;                   
		
		Vector3 boneAniLocalPos=GameDate.GetOnePcBoneAniLocalPosInPcSelectGameReadyChildMenu(thePcType);     //获得自己的骨骼动作node在父Node下的坐标
		pcBoneAniObj.transform.localPosition=boneAniLocalPos;                                    //赋值自己骨骼动作node在父Node(当前交易菜单)下的坐标
		
		//设置角色头像
		string pcIcoNameSpt=GameDate.GetPcSptInShopAndReady(pcType);             //根据角色type获得角色头像
		
		pcIcoObj.GetComponent<tk2dSprite>().spriteId=pcIcoObj.GetComponent<tk2dSprite>().GetSpriteIdByName(pcIcoNameSpt);   //赋值头像
		

		//设置角色等级
		int thePcLv=GameDate.GetOnePcLv(thePcType);
		pcLvObj.GetComponent<numsDsp>().SetNumsArrFromHighToLow(thePcLv);
		
		//角色名字
		string pcNameStr=GameDate.GetPcNameStrInPcChooseMenu(pcType);
		pcNameSptObj.GetComponent<TextMesh>().text=pcNameStr;
		
		//角色未解锁的spine动作节点隐藏
		lockSpineAniObj.SetActive(false);
		
		//初始化 角色选中与否部分
		int seltPcType=GameDate.GetUsePcTypeInGame();
		// The button counts as selected when its type equals GameDate's in-game character type.
		if(seltPcType == thePcType){
			SetPcStateChooseOrNot(true);
		}else{
			SetPcStateChooseOrNot(false);
		}
		
		// hasInitSign only becomes true after the selection state has been drawn, and it is reset
		// to false at the start of each re-init.
		hasInitSign=true;
		
	}
	
	
	//设置角色状态 选中或者不选中
	public void SetPcStateChooseOrNot(bool isSelect){            
		
		//判断角色是否解锁
		LevelMapType seltPcEnumType=GameDate.GetOnePcEnumType(thePcType);
		isUnlockSign=GameDate.GetIsOnePcUnlock(seltPcEnumType);
		
		// The selection mark follows isSelect whether or not the character is locked.
		pcSelectSignObj.SetActive(isSelect);
		
		//截止此时,如果角色解锁立刻解锁了,就从播放lock Unlock动作开始,如果角色没有解锁立刻解锁,就播放从lock那
		if(CheckIsShowUnlockSpineAni()){
			return;
		}
		
		//如果是锁住的,那么就显示图标,角色等级和名字显示为gray,同时显示解锁按钮
		//角色已解锁
		if(isUnlockSign){			
			//切换启用模形动画部分
			pcIcoObj.SetActive(false);
			pcBoneAniObj.SetActive(true);
			
			if(unlockBtnObj!=null){
				unlockBtnObj.SetActive(false);
			}
			
			if(upToTopBtnObj!=null){
				upToTopBtnObj.SetActive(false);
			}
			
			//如果这个角色是被他人选择的...
			if(isSelect){
				// The skill animation plays only for the selected, unlocked character. Unselected
				// unlocked characters keep whatever animation they already had.
				pcBoneAniObj.GetComponent<HeroAnimatorControl>().PlaySkill1();							//设置动作为开始游戏动作
			}
			
		//角色没有解锁,切换模形动画部分
		}else{
			
			//如果角色没有解锁就启用pcIcoObj.不启用骨骼模形动画
			pcIcoObj.SetActive(true);
			pcBoneAniObj.SetActive(false);
			
			if(upToTopBtnObj!=null)                                                              //确保(有写角色是没有up to top lv btn的)不报错
			{
				upToTopBtnObj.SetActive(false);
			}
			
			if(unlockBtnObj!=null){
				unlockBtnObj.SetActive(true);
			}
		}
		
		//设置角色等级显示
		int thePcLv=GameDate.GetOnePcLv(thePcType);
		// The level display is refreshed on both the locked and the unlocked path.
		pcLvObj.GetComponent<numsDsp>().SetNumsArrFromHighToLow(thePcLv);
		
	}
	
	
	//如果角色解锁动作在自己被选中的情况下播放了,那么不会播放解锁骨骼动作了 ,否则切换到此角色立刻executed解锁
	private bool CheckIsShowUnlockSpineAni()
	{
		
		// Without this guard, the PlayLockSpineAni and PlayUnlockSpineAni calls below would
		// dereference a missing object.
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
			// A locked character returns false, so the caller still draws the locked layout while
			// the lock clip loops on top of it.
			PlayLockSpineAni();
		}else{
			// An unlocked character returns true only when the lock node is still active, meaning
			// the previous refresh drew it as locked.
			sign=PlayUnlockSpineAni();
		}
		
		return sign;
	}

	
	//执行lock动作
	void PlayLockSpineAni()
	{		
		
		if(!lockSpineAniObj.activeSelf)
		{
			lockSpineAniObj.SetActive(true);
			// Playback starts through Invoke a moment after activation rather than in this call.
			// Repeat calls while the node is already active do nothing, so the looping clip is not
			// restarted.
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
		
		// An active lock node is the only signal that this character was drawn locked on an
		// earlier refresh.
		if(lockSpineAniObj.activeSelf)
		{
			sign=true;
			lockSpineAniObj.GetComponent<SpineAnimation>().Play("unlock",false);
			
			// Waits 1 second for the non-looping "unlock" clip, then finishes up. The callback is
			// found by method name, so renaming PlayUnlockSpineAniOver breaks it.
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
		// On this second refresh the lock node is already inactive, so PlayUnlockSpineAni returns
		// false and the normal unlocked layout is drawn.
		UpdatePcStateLockOrNot();
	}
	
	
	//根据加锁情况刷新pc的状态
	public void UpdatePcStateLockOrNot()
	{
		
		//判断角色是否解锁
		LevelMapType seltPcEnumType=GameDate.GetOnePcEnumType(thePcType);
		isUnlockSign=GameDate.GetIsOnePcUnlock(seltPcEnumType);
		
		int usePcTypeInGame=GameDate.GetUsePcTypeInGame();
		
		if(usePcTypeInGame == thePcType){
			SetPcStateChooseOrNot(true);
		}else{
			SetPcStateChooseOrNot(false);
		}
		
	}
	
	//当角色升级到顶级的时候,会调用当前函数
	public void ShowPcUpToTopLvSpine()
	{
		
		// Reaching the top level only triggers the normal lock/selection refresh here.
		UpdatePcStateLockOrNot();                                //根据加锁情况刷新pc的状态
		
	}
	
	
	#endregion
	
	#region pc btn touch pressed function
	//touch pc btn
	void ChoosePcBtnPress(){
		
		// This static flag on the menu blocks all character-button presses while it is false.
		if(!pcChooseMenuInGameReady.isAllowTapBtnInPcBtn){               //防止游戏教学的过程中,pc choose menu的其他pcBtn被触点击
			return;
		}
		
		//如果角色是解锁的
		if (isUnlockSign) {
			
			//切换游戏使用的角色到自己
			GameDate.SetUsePcTypeInGame(thePcType);
			
			//刷新角色菜单节点中的角色状态
			chooseOnePcEvent();
						
		} else {
			
			LevelMapType seltPcEnumType=GameDate.GetOnePcEnumType(thePcType);
			// For a locked character, the way to obtain it decides the event: gem and IAP locks
			// share the IAP event, tutorial and achievement-with-price locks have their own
			// events, and any other way raises nothing.
			GameDate.PcLockStateAndGetWay lockOneInfo=GameDate.GetPcLockStateAndGetWay(seltPcEnumType);
			
			//当前角色是需要解锁的
			if(lockOneInfo.theGetWayForPc==PcGetWayType.LockByGem || lockOneInfo.theGetWayForPc == PcGetWayType.LockByIap)
			{
				
				chooseOnePcLockForIapEvent(thePcType);
				
			}
			else if(lockOneInfo.theGetWayForPc==PcGetWayType.LockByTutorial) //到了第一次事选择机器人的教学入口
			{
				chooseOnePcLockForTutorialEvent(thePcType);
				
			}
			else if(lockOneInfo.theGetWayForPc==PcGetWayType.LockByAchievementWithPrice)
			{
				chooseOnePcLockForAchiUnCompleteEvent(thePcType);
				
			}
		}
		
	}
	
	
	//up to top btn pressed
	void UpToTopBtnPress(){
		
		if(!pcChooseMenuInGameReady.isAllowTapBtnInPcBtn){               //防止游戏教学的过程中,pc choose menu的其他pcBtn被触点击
			return;
		}
		
		// Raised whatever the lock state is; only the tap-allowed flag is checked first.
		ChooseOnePcToTopLvEvent(thePcType);
	}

	#endregion
	
	
	


}
