/*
 * Shows the icon of a bought item together with a particle effect. SetType picks a role sprite
 * from LevelMapType, plays every particle system in the effect clone and detaches the menu from
 * its parent. CloseButtonPress destroys the whole object.
 */
using UnityEngine;

//购买道具成功之后
//---------由BuyPopByPropInGame.cs调用	
public class BuySuccess : MonoBehaviour {
	public GameObject icoObj;
	
	public GameObject effectObj;
	
	public GameObject closeBuySuccessMenuBtnObj;
	
	
	private static BuySuccess inst = null;
	private BuySuccess(){
		inst = this;
	}
	public static BuySuccess Instance{
		get{
			return inst;
		}
	}
	
	
	// Use this for initialization
	void Start () {
		// Replaces the prefab reference with a clone parented here, so PlayEffect plays the
		// clone's particles and not the prefab's.
		effectObj = (GameObject)Instantiate(effectObj);
		effectObj.transform.parent = this.transform;
		effectObj.transform.localPosition = new Vector3(0, 0, 5);
	}
	
	void PlayEffect(){
		ParticleSystem[] lizi = effectObj.GetComponentsInChildren<ParticleSystem>();
		
		for(int num = 0; num < lizi.Length; num++){
			lizi[num].Play();
		}
	}
	
	public void SetType(LevelMapType type){//设置为特定道具
		// Stays null for any LevelMapType other than the three listed.
		string spriteName = null;
		switch(type){
		case LevelMapType.Qiezi:
			spriteName = "Role_7";
			break;
		case LevelMapType.Lajiao:
			spriteName = "Role_8";
			break;
		case LevelMapType.Mogu:
			spriteName = "Role_5";
			break;
		}
		icoObj.GetComponent<tk2dSprite>().spriteId = 
			icoObj.GetComponent<tk2dSprite>().GetSpriteIdByName(spriteName);
		
		PlayEffect();
		HideParentBoard();
	}
	
	//--------
	//隐藏上级菜单，该购买菜单，即向下滑动，从屏幕消失	
	public void HideParentBoard()
	{
		// With no parent, moving or hiding the former parent board no longer carries this menu
		// along.
		this.transform.parent = null;
		
		if(Application.loadedLevelName.Equals("main")){
		}else if(Application.loadedLevelName.Equals("mainMenu")){
		}
	}
	
	void CloseButtonPress(){
		if(Application.loadedLevelName.Equals("mainMenu")){
		}
		Destroy(this.gameObject);
	}
}
