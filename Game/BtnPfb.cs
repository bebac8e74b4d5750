/*
 * Sets up one level-select button: on InitOneBtn it decides from saved progress whether the level
 * is locked, then picks the button sprite, lock and unlock-animation objects, digit sprites and
 * whether the tk2d button takes taps. Start then shows the level's medal animation, asking
 * LevelBtnManager whether the one-shot version may play. A tap on an unlocked button raises
 * tapOneLevelBtnEvent with the level number.
 */
using UnityEngine;

public class btnPfb : MonoBehaviour
{
	/// <summary>
	/// Horizontal spacing between digit sprites, in local units.
	/// </summary>
	private const float NUM_CHAR_WIDTH = 20f;
	
	public GameObject lockIcoObj;
    public GameObject unlockBoneAniObj;
    public GameObject unlockBoneDarkAniObj;
	public GameObject[] lvNosArr;
	public SpineAnimation spineStars;
	
	private static readonly string[] STR_STAR_ANIM_NAMES = { "goldenLoop", "silverLoop", "copperLoop", "goldenOnce", "silverOnce", "copperOnce" };
	
	private bool isShowStarSign;
	
	private bool isLockSign;
    
    private bool isNormalBigLvSign;
	
	private Transform myTrans;
	
	private int theLvNo;

	public delegate void tapOneSelectBtnHandleEvent (int oneSelectIndex);
	public event tapOneSelectBtnHandleEvent tapOneLevelBtnEvent;
	
	public void InitOneBtn (Camera theCamera, int lvIndex)
	{
		// 自动生成的一些常规信息
		myTrans = transform;
		myTrans.GetComponent<tk2dCameraAnchor>().AnchorCamera = theCamera;
		myTrans.GetComponent<tk2dButton>().viewCamera = theCamera;
		myTrans.name = "lvBtn" + lvIndex.ToString();
		int nextWaitForPassLvIndex = GameDate.GetNextWaitToPassLevelIndex();
		// The level is open only if it is no further than the next level to pass and no further
		// than the max lock level. For example, with next = 5 and max = 10, level 6 is locked.
		isShowStarSign = (lvIndex <= nextWaitForPassLvIndex) && (lvIndex <= GameDate.GetMaxLockLevel()); // 之前有levelmap的解锁记录
		isLockSign = !isShowStarSign; // 将会显示的关卡就不应该是上锁的关卡
		theLvNo = lvIndex;
		// The Init steps rely on myTrans, theLvNo and the lock flags set above, so they must run
		// after those assignments.
		InitSpt();
		InitLockObj();
		InitLvNoLabel();
		InitBtnEnableState();
	}
	
	private void InitSpt ()
	{
        isNormalBigLvSign = LevelMapData.Instance.CreateLevelType(theLvNo) == LevelType.Normal;
        
        GameBigLvStateEnum currBigLvState = GameDate.GetOneBigLvStateSign(theLvNo);
		
        if (isLockSign || currBigLvState == GameBigLvStateEnum.NONE) {
            myTrans.GetComponent<tk2dSprite>().SetSprite(isNormalBigLvSign ? "icon_xg08" : "icon_xgfz02"); // 未完成过的关卡
        } else {
            myTrans.GetComponent<tk2dSprite>().SetSprite(isNormalBigLvSign ? "icon_xg04" : "icon_xgfz01"); // 完成过的关卡
        }
	}
	
	private void InitLockObj ()
	{
		if (lockIcoObj != null)
		{
			lockIcoObj.SetActive(isLockSign);
		}
		
        // 首个带解锁效果的大关，解锁动画效果的骨骼动画
        if (unlockBoneAniObj != null && unlockBoneDarkAniObj != null) {
            if (isLockSign) {
                unlockBoneAniObj.SetActive(!isLockSign);
                unlockBoneDarkAniObj.SetActive(!isLockSign);
            } else if (theLvNo == GameDate.GetNextWaitToPassLevelIndex()) {
                unlockBoneAniObj.SetActive(isNormalBigLvSign);
                unlockBoneDarkAniObj.SetActive(!isNormalBigLvSign);
            } else {
                unlockBoneAniObj.SetActive(false);
                unlockBoneDarkAniObj.SetActive(false);
            }
        }
    }


    private void InitLvNoLabel ()
    {
        // 将数字图层变成所需要的数字图层
        if (lvNosArr != null)
        {
            // The first digit object's current sprite name gives the font prefix; dropping its
            // last character leaves a base that any digit character can be appended to.
            string rawSptName = lvNosArr[0].transform.GetComponent<tk2dSprite>().CurrentSprite.name;
            rawSptName = rawSptName.Substring(0, rawSptName.Length - 1); // 去掉数字后缀
            string theLvNoStr = theLvNo.ToString();
            for (int i = 0; i < lvNosArr.Length; i++)
            {
                if (isLockSign || !isShowStarSign || i > theLvNoStr.Length - 1)
                {
                    lvNosArr[i].SetActive(false);
                }
                else
                {
                    lvNosArr[i].SetActive(true);
                    // Digits are filled from the right, so slot 0 holds the units digit.
                    char oneChar = theLvNoStr[theLvNoStr.Length - 1 - i];
                    lvNosArr[i].GetComponent<tk2dSprite>().SetSprite(rawSptName + oneChar);

                    // localPosition设置到中轴两边
                    Vector3 tempV3 = lvNosArr[i].transform.localPosition;
                    // Centres the number on the button. For "12": slot 0 ('2') gets x = (1 − 0 −
                    // 0.5) × 20 = 10 and slot 1 ('1') gets −10; for "7", x = 0.
                    tempV3.x = (theLvNoStr.Length / 2f - i - 0.5f) * NUM_CHAR_WIDTH;
                    lvNosArr[i].transform.localPosition = tempV3;
                }
            }
        }
    }
    
    private void InitBtnEnableState()
    {
        myTrans.GetComponent<tk2dButton>().enabled = !isLockSign;
	}
	
	private void btnPress ()
	{
		// The tracking point is recorded before the lock check, so taps on locked buttons are
		// counted too.
		BuriedPoint.YouXiGongNengPoint(0); // bp11 一键过
		if (isLockSign) 
		{
			return;
		}
		tapOneLevelBtnEvent(theLvNo);
	}
	
	void Start ()
	{
        GameBigLvStateEnum theState = GameDate.GetOneBigLvStateSign(theLvNo);

        if (theState == GameBigLvStateEnum.NONE) // 没有星级，不显示任何被动效果动画并不亮金银铜提示
        {
            spineStars.gameObject.SetActive(false);
            return;
        }

        // Maps medal state to a tier: gold 3, silver 2, copper 1, and anything else 0, which hides
        // the stars.
        int subNum = (theState == GameBigLvStateEnum.GOLD) ? 3 : ((theState == GameBigLvStateEnum.SILVER) ? 2 : ((theState == GameBigLvStateEnum.COPPER) ? 1 : 0));
		if (subNum == 0)
		{
			spineStars.gameObject.SetActive(false);
		}
		else if (LevelBtnManager.instance.CanShowAnim(theLvNo, subNum))
		{
			LevelBtnManager.instance.SetAnimStart();
			spineStars.gameObject.SetActive(true);
			// Index v + 2 picks the "Once" entry three slots after the "Loop" entry at v − 1, so
			// the enum's numeric values must match the array order. The one-shot clip plays first;
			// its callback starts the loop and tells the manager the animation has ended.
			spineStars.PlayCallBackAction(STR_STAR_ANIM_NAMES[(int)theState + 2], () => {
				spineStars.Play(STR_STAR_ANIM_NAMES[(int)theState - 1], true, true);
				LevelBtnManager.instance.SetAnimEnd();
			}, false, true, false);
		}
		else
		{
			spineStars.gameObject.SetActive(true);
			// When no one-shot is allowed, the looping medal animation is shown at once.
			spineStars.Play(STR_STAR_ANIM_NAMES[(int)theState - 1], true, true);
		}
    }
}
