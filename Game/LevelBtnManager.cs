/*
 * Singleton that counts overlapping map animations and decides, once per new result, whether a
 * level's star animation may play.
 */
using UnityEngine;

public class LevelBtnManager {

	private static LevelBtnManager _instance ;
	public LevelBtnManager(){}
	static LevelBtnManager(){
		_instance = new LevelBtnManager();
	}
	public static LevelBtnManager instance{
		get{
			return _instance;
		}
	}

	private int cacheLastLevel;
	private int cacheLastStar;
	private bool _isAnim;
	public bool isAnim{
		get{
			return _isAnim;
		}
	}

	private int animStartCount;
	public void SetAnimStart(){
		_isAnim = true;
		animStartCount++;
	}

	public void SetAnimEnd(){
		animStartCount --;
		if (animStartCount <= 0 ) {
			animStartCount = 0 ;
			_isAnim = false;
		}
	}

	private bool isFirstTime = true;

	/// <summary>
	/// Only the frontier level qualifies, and only when it is above the cached level or has more
	/// stars. The cache updates even when fewer than two map inits make this return false.
	/// </summary>
	public bool CanShowAnim(int level , int star){
		if (level == GameDate.GetHasPassedBigLvNums()) {
			if ( (level > cacheLastLevel && star >0 ) || (level == cacheLastLevel && star > cacheLastStar) ) {
				cacheLastLevel = level;
				cacheLastStar = star;
				return MapScrollControl.mapInitCount >= 2 ? true : false;

			}
		} 
		return false;
	}
}
