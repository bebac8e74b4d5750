/*
 * Sets up one button for an additive level that belongs to a main level. Lock state comes from the
 * main level index, while the sprite, medal animation and the number sent on tap all use the
 * additive index. InitOneBtn takes effect only on its first call. Start later plays the medal
 * animation, using the one-shot version only for the level in GameDate.bigLevelIndex.
 */
using UnityEngine;

public class btnPfbForAdditive : MonoBehaviour
{
	private const string NUM_SPRITE_PREFIX = "number4_";
	private const float NUM_CHAR_WIDTH = 20f;
	
    public SpineAnimation spineStars;

	public GameObject recoverTimeObj;
	public GameObject minuteObj_recoverTime;
	public GameObject secondObjHigh_recoverTime;
	public GameObject secondObjLow_recoverTime;
	
	private static readonly string[] STR_STAR_ANIM_NAMES = { "goldenLoop", "silverLoop", "copperLoop", "goldenOnce", "silverOnce", "copperOnce" };
	
	/// <summary>
	/// Set after the first InitOneBtn, so later calls change nothing, not even the camera or the
	/// indices.
	/// </summary>
	private bool hasInitSelf;
	
	private bool isShowStarSign;
	
	private bool isLockSign;
	
    private bool isNormalBigLvSign;
    
	/// <summary>
	/// Filled from InitTimeLabel; while true, the button is disabled and taps are ignored.
	/// </summary>
	private bool isNeedShowTimeLabel;
	
	private Transform myTrans;
	
	private int theLvNo;

	private int theAdditiveLvNo;

	public delegate void tapOneSelectAdditiveBtnHandleEvent (int oneSelectAdditiveBtnIndex);
	public event tapOneSelectAdditiveBtnHandleEvent tapOneAdditiveLevelBtnEvent;
	
	public void InitOneBtn (Camera theCamera, int lvIndex, int additiveLvIndex)
	{
		if (!hasInitSelf)
		{
			// 自动生成的一些常规信息
			myTrans = transform;
			myTrans.GetComponent<tk2dCameraAnchor>().AnchorCamera = theCamera;
			myTrans.GetComponent<tk2dButton>().viewCamera = theCamera;
			// For example, main level 3 with additive level 12 gives "lvBtn_additive_3-12".
			myTrans.name = "lvBtn_additive_" + lvIndex + "-" + additiveLvIndex;
			int nextWaitForPassLvIndex = GameDate.GetNextWaitToPassLevelIndex();
			// The open/locked test uses the main level index, not the additive one.
			isShowStarSign = (lvIndex <= nextWaitForPassLvIndex) && (lvIndex <= GameDate.GetMaxLockLevel()); // 之前有levelmap的解锁记录
			isLockSign = !isShowStarSign; // 将会显示的关卡就不应该是上锁的关卡
			theLvNo = lvIndex;
			theAdditiveLvNo = additiveLvIndex;
			InitSpt();
			// InitTimeLabel must run before InitBtnEnableState, because the enable state reads
			// isNeedShowTimeLabel.
			isNeedShowTimeLabel = InitTimeLabel();
			InitBtnEnableState();
		}
		hasInitSelf = true;
	}
	
	void Update ()
	{
	}
	
	private void InitSpt ()
	{
        // Level type and medal state are looked up by the additive index.
        isNormalBigLvSign = (LevelMapData.Instance.CreateLevelType(theAdditiveLvNo) == LevelType.Normal);

        GameBigLvStateEnum currBigLvState = GameDate.GetOneBigLvStateSign(theAdditiveLvNo);

        if (!isNormalBigLvSign)   // 特殊关卡只区分未完成/完成过
        {
            // 未完成
            if (currBigLvState == GameBigLvStateEnum.NONE)
            {
                myTrans.GetComponent<tk2dSprite>().SetSprite("icon_xgfz02");
            }
            else     // 完成过
            {
                myTrans.GetComponent<tk2dSprite>().SetSprite("icon_xgfz01");
            }
        }
        else
        {
            // Normal levels are further split by sub type; a sub type other than the three handled
            // here leaves the sprite as it is.
            SubLevelType currLvType = LevelMapData.Instance.CreateSubLevelType(theAdditiveLvNo);

            if (currLvType == SubLevelType.General)     // 普通
            {
                if (currBigLvState == GameBigLvStateEnum.NONE)
                {
                    myTrans.GetComponent<tk2dSprite>().SetSprite("icon_xg08");
                }
                else
                {
                    myTrans.GetComponent<tk2dSprite>().SetSprite("icon_xg04");
                }
            }
            else if (currLvType == SubLevelType.ScoreStage)     // 积分
            {
                if (currBigLvState == GameBigLvStateEnum.NONE)
                {
                    myTrans.GetComponent<tk2dSprite>().SetSprite("icon_xgfz06");
                }
                else
                {
                    myTrans.GetComponent<tk2dSprite>().SetSprite("icon_xgfz05");
                }
            }
            else if (currLvType == SubLevelType.TimeStage)      // 限定时间
            {
                if (currBigLvState == GameBigLvStateEnum.NONE)
                {
                    myTrans.GetComponent<tk2dSprite>().SetSprite("icon_xgfz04");
                }
                else
                {
                    myTrans.GetComponent<tk2dSprite>().SetSprite("icon_xgfz03");
                }
            }
        }
	}
	
	private bool InitTimeLabel ()
	{
		bool isNeedShowTimeLabel = false;
		HideRecoverTimeLabel();
		// Hides the recover-time label and returns false, so the enable state rests on the lock
		// flag alone.
		return isNeedShowTimeLabel;
	}
	
	private void InitBtnEnableState()
	{
		// The non-short-circuit & gives the same result as &&, because both operands are plain
		// bools.
		myTrans.GetComponent<tk2dButton>().enabled = !isLockSign & !isNeedShowTimeLabel;
	}
	
	private void btnPress ()
	{
		// The guard comes before the tracking point, so only taps that go through are counted.
		if (isLockSign || isNeedShowTimeLabel)
		{
			return;
		}
		BuriedPoint.YouXiGongNengPoint(0); // bp11 一键过
		
		// Listeners receive the additive level index, not the main one.
		tapOneAdditiveLevelBtnEvent(theAdditiveLvNo);
	}
	
	void Start ()
	{
        GameBigLvStateEnum theState = GameDate.GetOneBigLvStateSign(theAdditiveLvNo);

        if (theState == GameBigLvStateEnum.NONE) 
        {
            spineStars.gameObject.SetActive(false);
            return;
        }
        int subNum = (theState == GameBigLvStateEnum.GOLD) ? 3 : ((theState == GameBigLvStateEnum.SILVER) ? 2 : ((theState == GameBigLvStateEnum.COPPER) ? 1 : 0));
		if (subNum == 0)
		{
			spineStars.gameObject.SetActive(false);
		}
		else if (GameDate.bigLevelIndex == theAdditiveLvNo)
		{
			LevelBtnManager.instance.SetAnimStart();
			spineStars.gameObject.SetActive(true);
			// Same indexing as the loop list: entry v + 2 is the "Once" clip three slots after the
			// "Loop" clip at v − 1. SetAnimStart and SetAnimEnd bracket the one-shot clip.
			spineStars.PlayCallBackAction(STR_STAR_ANIM_NAMES[(int)theState + 2], () => {
				spineStars.Play(STR_STAR_ANIM_NAMES[(int)theState - 1], true, true);
				LevelBtnManager.instance.SetAnimEnd();
			}, false, true, false);
		}
		else
		{
			spineStars.gameObject.SetActive(true);
			spineStars.Play(STR_STAR_ANIM_NAMES[(int)theState - 1], true, true);
		}
    }

	private void DoUpdateForRecoverTime ()
	{
	}
	
	private void ToUpdateForRecoverTime ()
	{
	}
	
	private void HideRecoverTimeLabel ()
	{
		// recoverTimeObj must be assigned, since it is used without a null check.
		recoverTimeObj.SetActive(false);
	}
	
	private void UpdateRecoverTimeLabel ()
	{
	}
}
