/*
 * Drives one character button in the upgrade menu's character list. Its selection follows the
 * character last stored for the upgrade menu in GameDate, not the in-game character. InitPcBtn
 * reparents and places the bone animation, sets the icon and name sprites, and then draws the
 * selection state, so it must run first. Unlocked characters show the bone animation and the level
 * block, while locked ones show the icon and hide the level block. A press on an unlocked button
 * stores it as the upgrade-menu character and raises chooseOnePcEvent. The grey lock rectangle
 * does the same for a locked character, after a sound event and a shake, so a locked character can
 * still be opened in the menu.
 */
using UnityEngine;
using DG.Tweening;

//角色菜单预制体(in pc 准备菜单 in pc button 菜单)
public class pcBtnInPcUpgradeMenu : MonoBehaviour {

	public event chooseOnePcHandleEvent chooseOnePcEvent;
	public delegate void chooseOnePcHandleEvent();
	
	public event chooseOnePcLockForAchiUnCompleteHandleEvent chooseOnePcLockForAchiUnCompleteEvent;
	public delegate void chooseOnePcLockForAchiUnCompleteHandleEvent (int pcType);
	
	public event chooseOnePcLockForIapHandleEvent chooseOnePcLockForIapEvent;
	public delegate void chooseOnePcLockForIapHandleEvent (int pcType);
	
	public event chooseOnePcLockForTutorialHandleEvent chooseOnePcLockForTutorialEvent;
	public delegate void chooseOnePcLockForTutorialHandleEvent (int pcType);
	
	public event playLockPcSoundHandleEvent playLockPcSoundEvent;
	public delegate void playLockPcSoundHandleEvent ();
	
	public GameObject pcIcoObj;					//角色头像sprite节点obj
	public GameObject pcSelectSignObj;			//角色被选择时候的标志obj
	public GameObject pcLvPartObj;				//角色等级块节点obj(包括等级图标和等级数字节点)
	public GameObject pcLvObj;					//角色等级sprite节点obj
	public GameObject lockSptObj;				//角色待解锁节点(gray rect with gray tool box)

	public GameObject pcNameObj;				//角色名字spt节点obj
	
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
		// Reparenting comes before the localPosition assignment, so the GameDate offset is
		// relative to this button.
		pcBoneAniObj.transform.parent=transform;                   
		
		Vector3 boneAniLocalPos=GameDate.GetOnePcBoneAniLocalPosInPcSelectGameReadyChildMenu(thePcType);     //获得自己的骨骼动作node在父Node下的坐标
		pcBoneAniObj.transform.localPosition=boneAniLocalPos;                                    //赋值自己骨骼动作node在父Node(当前交易菜单)下的坐标
		
		//设置角色头像
		string pcIcoNameSpt=GameDate.GetPcSptInShopAndReady(pcType);             //根据角色type获得角色头像
		
		pcIcoObj.GetComponent<tk2dSprite>().spriteId=pcIcoObj.GetComponent<tk2dSprite>().GetSpriteIdByName(pcIcoNameSpt);   //赋值头像
		

		
		//角色名字
		string pcNameSptStr = GameDate.GetPcNameSptForPcListInShopAndReady(thePcType);
		pcNameObj.GetComponent<tk2dSprite>().spriteId=pcNameObj.GetComponent<tk2dSprite>().GetSpriteIdByName(pcNameSptStr);
		
		//初始化 角色选中与否部分
		int seltPcType=GameDate.GetOnePcType(GameDate.GetLastStoreSeltPcEnumTypeInPcUpgradeMenu());
		if(seltPcType == thePcType){
			SetPcStateChooseOrNot(true);
		}else{
			SetPcStateChooseOrNot(false);
		}
		
		hasInitSign=true;
		
	}
	
	
	//设置角色状态 选中或者不选中
	public void SetPcStateChooseOrNot(bool isSelect){
		
		//如果是解锁的
		LevelMapType seltPcEnumType=GameDate.GetOnePcEnumType(thePcType);
		isUnlockSign=GameDate.GetIsOnePcUnlock(seltPcEnumType);
		
		// The selection mark follows isSelect even for locked characters.
		pcSelectSignObj.SetActive(isSelect);
		
		//如果是锁住的,那么就显示图标,角色等级和名字显示为gray,同时显示解锁按钮
		//角色已解锁
		if(isUnlockSign){			
			//切换启用模形动画部分
			pcIcoObj.SetActive(false);
			pcBoneAniObj.SetActive(true);
			// The level block and the bone animation are only shown when unlocked, and the level
			// number is only refreshed on this path.
			pcLvPartObj.SetActive(true);
			
			//设置角色等级显示
			int thePcLv=GameDate.GetOnePcLv(thePcType);
			pcLvObj.GetComponent<numsDsp>().SetNumsArrFromHighToLow(thePcLv);
			
		//角色没有解锁,切换模形动画部分
		}else{
			
			//如果角色没有解锁就启用pcIcoObj.不启用骨骼模形动画
			pcIcoObj.SetActive(true);
			pcBoneAniObj.SetActive(false);
			pcLvPartObj.SetActive(false);
			
		}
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
	
	#endregion
	
	#region pc btn touch pressed function
	//touch pc btn
	void ChoosePcBtnPress(){
		
		// Presses are also ignored while any tutorial is showing.
		if(!pcUpgradeMenu_new.isAllowTapBtnInPcUpgradeMenu || tutorialPfb.isShowingTutorial){               //防止游戏教学的过程中,pc choose menu的其他pcBtn被触点击
			return;
		}
		
		//如果角色是解锁的
		if (isUnlockSign) {
			
			//切换角色菜单正在操作的角色到自己 并更新角色菜单的相关的显示
			GameDate.SetLastStoreSeltPcEnumTypeInPcUpgradeMenu(thePcType);
			// The stored character is updated before the event, so handlers read the new
			// selection.
			chooseOnePcEvent();
						
		}
		
	}
	
	
	
	//灰色的短按钮按下的时候
	void GreyRectBtnPress(){
		
		
		// Presses are also ignored while the lock-tip popup or the low-money / buy-success popup
		// is open.
		if(!pcUpgradeMenu_new.isAllowTapBtnInPcUpgradeMenu || tutorialPfb.isShowingTutorial || pcUpgradeMenu_new.Instance.isShowingPcLockTipMenu ||pcUpgradeMenu_new.Instance.isShowingLessMoneyMenuOrBuyPcSuccessMenu){               //防止游戏教学的过程中,pc choose menu的其他pcBtn被触点击
			return;
		}
		
		//判断角色是否解锁
		
		LevelMapType seltPcEnumType=GameDate.GetOnePcEnumType(thePcType);
		// The unlock flag is re-read here, so a character unlocked since the last refresh makes
		// this press do nothing.
		isUnlockSign=GameDate.GetIsOnePcUnlock(seltPcEnumType);
		
		//角色未解锁
		if(!isUnlockSign){
			
			//声效
			playLockPcSoundEvent();
			
			
			//抖动角色锁符号
			lockSptObj.transform.DOShakePosition(1.0f, new Vector3(5.0f,5.0f,0), 30, 90, false);
			

			//刷新角色pc信息菜单
			GameDate.SetLastStoreSeltPcEnumTypeInPcUpgradeMenu(thePcType);
			// The shake started just above lasts 1 s, moves up to 5 units in x and y with vibrato
			// 30 and randomness 90, and keeps running while the menu refreshes for this locked
			// character.
			chooseOnePcEvent();
			
		}
		
	}
	
	#endregion                          
	
	
	


}
