/*
 * Holds debug values set in the inspector and hands them to other code through getters.
 * CreateLevelMapForDebuging rewrites level cells in SpriteManage.Instance.levelData to one chosen
 * type.
 */
using UnityEngine;

//调试管理类
public class DebugManage : MonoBehaviour {
	
	public LevelMapType downType;
	public LevelMapType levelMapType;
	public int heroAddBar;//英雄增益量
	
	public int toolNum;
	public int stepNum;//步数
	
	private static DebugManage inst = null;
	
	public DebugManage()
	{
	}
	public static DebugManage Instance{
		get{
			return inst;
		}
	}
	void Awake(){
		// Instance stays null until Awake runs.
		inst = this;
	}
	
	public void ReCreateLevelMap()
	{
	}
	
	//返回英雄增益值
	public int ReAddHeroGrowBar()
	{
		return heroAddBar;
	}
	
	//返回修改的下型精灵类型
	public LevelMapType ResetSpriteDownType()
	{
		return downType;
	}
	
	public int ResetToolNum()
	{
		return toolNum;
	}
	public int ResetStepNum()
	{
		return stepNum;
	}
	
	//---------------
	private void CreateLevelMapForDebuging(LevelMapType type)
	{
		//生成指定的精灵
		for(int row=0;row<SpriteManage.Instance.rowNum;row++){
			for(int col=0;col<SpriteManage.Instance.colNum;col++){
				//修改一类精灵
				if(SpriteManage.Instance.levelData[row,col]>0 && SpriteManage.Instance.levelData[row,col]<100){
					// Reached only for cells holding 1 to 99. Zero cells and values of 100 or more
					// are kept, so only those cells turn into the given type.
					SpriteManage.Instance.levelData[row,col] = (int)type;
				}
			}
		}
	}
}
