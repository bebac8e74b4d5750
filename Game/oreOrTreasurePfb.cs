/*
 * Sets up one map button for an ore or treasure, then opens the shared ore/treasure menu when it
 * is pressed. InitOreOrTreasure has to run first. It stores the menu transform and the product id
 * that the press handler reads later. It also picks the icon sprite for that product id, places
 * the icon from the position table, and shows exactly one of the two bone-animation nodes,
 * depending on whether the id is a gem ore. A press first checks the scene and menu state, then
 * closes any open tutorial, refreshes the icon, and passes the product id and this object to
 * OreAndTreasueMenu.
 */
using UnityEngine;
using DG.Tweening;

//宝石矿物预制体中的脚本
public class oreOrTreasurePfb : MonoBehaviour {
	
	//第几个矿物（从1开始）
	public int oreNo=0;				
	
	//此矿物的product id
	private int productId;
	
	private Transform myTrans;				//自己的trans
	private Transform oreAndTMenuTrans;		//矿物按钮载入的菜单
	
	public GameObject icoObj;			//图标节点对象
	
	public GameObject boneAniObjForGemOre;      //含骨骼动作节点对象(宝石)
	public GameObject boneAniObjForTreasure;     //含骨骼动作节点对象(宝物)
	
	/// <summary>
	/// 初始化
	/// </summary>
	//初始化矿物
	public void InitOreOrTreasure(Transform oreAndTreasureMenuTrans,Camera btnViewCamera,int theOreUpdateArrIndex,int theOrePosArrIndex,int theProductId){
		//获得自己的trans
		myTrans=transform;								
		//获得矿物菜单的trans
		oreAndTMenuTrans=oreAndTreasureMenuTrans;		
		
		//计算ore no
		myTrans.GetComponent<tk2dButton>().viewCamera=btnViewCamera;
		// oreNo is one-based, so an update-array index of 0 gives oreNo 1.
		oreNo=theOreUpdateArrIndex+1;
		
		productId=theProductId;
		
		//根据pid获得图标name
		string icoNameStr= OreDate.GetOreOrTIcoName(productId);
		
		//赋值给图标
		icoObj.GetComponent<tk2dSprite>().spriteId=icoObj.GetComponent<tk2dSprite>().GetSpriteIdByName(icoNameStr);
		
		//初始化位置
		icoObj.transform.localPosition = new Vector3(posInMainMenu.orePosArr[theOrePosArrIndex].x,-MapScrollControl.GetMapLength()+2000.0f-posInMainMenu.orePosArr[theOrePosArrIndex].y,8.5f);
		
		// The gem-ore node and the treasure node are always set opposite to each other, so exactly
		// one of them is visible after init.
		if(OreDate.IsGemOre(productId))
		{
			
			
			boneAniObjForGemOre.SetActive(true);
			boneAniObjForTreasure.SetActive(false);
			
		}
		else
		{
			
			boneAniObjForGemOre.SetActive(false);
			boneAniObjForTreasure.SetActive(true);
			
		}
		
		
	}
	
	/// <summary>
	/// 当按下矿物按钮的时候
	/// </summary>
	//按下矿物按钮时调用
	void OpenOreOrTBtnPress(){
		
		// Presses are ignored while the player flag is still moving on the map.
		if(mainMenu.isPlayerFlagMoving){
			return;
		}
		// Because && binds tighter than ||, this returns when the scene is not BigLv at all. It
		// also returns when the scene is BigLv but the show state is anything other than Normal,
		// GetOreMenu or GetTreasureMenu.
		if(GameDate.GetCurrentSceneIndex() == GameDate.SceneName.BigLv
		   && GameDate.GetCurrBigLvShowState() != (GameDate.BigLvShowState.Normal)
		   && GameDate.GetCurrBigLvShowState() != (GameDate.BigLvShowState.GetOreMenu)
		   && GameDate.GetCurrBigLvShowState() != (GameDate.BigLvShowState.GetTreasureMenu)
		   || GameDate.GetCurrentSceneIndex() != GameDate.SceneName.BigLv){
			return;
		}
		
		//是否在关闭矿物和宝石菜单教学过程中,是则关掉教学语句,反之什么都不做.
		CloseTutorial();
		
		
		//根据pid获得图标name
		string icoNameStr= OreDate.GetOreOrTIcoName(productId);
		
		//赋值给图标
		icoObj.GetComponent<tk2dSprite>().spriteId=icoObj.GetComponent<tk2dSprite>().GetSpriteIdByName(icoNameStr);
		
		//通过productid获得菜单中要显示的数据
		oreAndTMenuTrans.GetComponent<OreAndTreasueMenu>().ShowMenuByProductId(productId,myTrans.gameObject);
		
	}
	
	
	
	//关闭矿物和宝物菜单内的教学内容
	private void CloseTutorial(){
		//是否在矿物和宝物菜单中
		if(tutorialPfb.isShowingTutorial){
			// Only acts while a tutorial is showing and a scene object named exactly "tutorialPfb"
			// exists. The same Find is run twice here.
			if(GameObject.Find("tutorialPfb")!=null){
				GameObject tutorialObj=GameObject.Find("tutorialPfb");
				tutorialObj.GetComponent<tutorialPfb>().CloseTutorial();
			}
		}
	}
	
}
