/*
 * Shows one level goal in the HUD and in the goal pop-up, and counts it down as matching pieces
 * are cleared. A setup call picks the goal kind, sprite and starting count, and writes the count
 * into both digit rows. SetVTtype and its wrappers do this for numbered goals, and SetBPTtype does
 * it for box pieces. Callers use the Check methods to find an unfinished goal of a given kind. The
 * Delete coroutines then mark it complete at once from pending amounts, play a fly effect, and
 * lower the shown count only after the delay. Reaching zero shows the finish tag and asks
 * TargetManage to recheck whether every goal is done.
 */
using UnityEngine;
using System.Collections;

public enum TargetType
{
    VegetableType = 0,
    BarrierType,  //障碍消除
    BoxPieceType,
    MudType,  //障碍数量清空
}

public class Target : MonoBehaviour
{
    private const string numNameFre = "num01_n";
    private const string numNameFre_popUp = "number11_";
    //特效
    public GameObject finishTag;
    public GameObject xTag;
    public tk2dSprite spritePopUp;
    public tk2dSprite spriteObj;
    public tk2dSprite[] numArr;//仿照传统，x显示在数字之前
    public tk2dSprite x_popUp;
    public tk2dSprite[] numArr_popUp;
    
    public int boxPieceID;
    public bool isComplete;
    /// <summary>
    /// Remaining amount for this goal. It is lowered only after each fly animation ends, and it is
    /// shown through SetNum.
    /// </summary>
    private int deletNum;

    public TargetType myType;
    public LevelMapType vegetableType = LevelMapType.NULL;
    public int barrierType = 1001;
    public LevelMapType mudType = LevelMapType.NULL;
    public GameObject boxItemBg;

    /// <summary>
    /// Amounts already claimed by Delete coroutines whose fly effect is still running. Subtracting
    /// them from deletNum lets isComplete be set before the shown count catches up. Each coroutine
    /// resets its own field to 0 when it ends.
    /// </summary>
    private int oneLineReduceNum_mud;
    private int oneLineReduceNum_Vegetable;
    private int oneLineReduceNum_Barrier;


	// Use this for initialization
	void Start ()
    {
        isComplete = false;
        finishTag.SetActive(false);
	}

    public void OnDestroy()
    {
        // DOTween.Clear resets DOTween globally, so destroying any Target also ends tweens that
        // belong to other objects.
        DG.Tweening.DOTween.Clear();
    }

    /// <summary>
    /// Maps a numeric goal code to a kind and a sprite: 1 to 8 are vegetables, 102 and 104 are
    /// barriers, any code from 400 to 500 is a stone barrier, and 301 and 302 are mud. An unknown
    /// code only logs a warning, and the count and pop-up are still set while spriteObj keeps its
    /// previous sprite. Example: SetVTtype(3, 12) makes a Luobo vegetable goal showing 12 in both
    /// rows.
    /// </summary>
    public void SetVTtype(int type, int deleteNum)
    {
        if(type == 1)
        {
            myType = TargetType.VegetableType;
            vegetableType = LevelMapType.Fanqie;
            spriteObj.spriteId = spriteObj.GetSpriteIdByName("target_fanqie");
        }
        else if(type == 2)
        {
            myType = TargetType.VegetableType;
            vegetableType = LevelMapType.Tudou;
            spriteObj.spriteId = spriteObj.GetSpriteIdByName("target_tuduo");
        }
        else if (type == 3)
        {
            myType = TargetType.VegetableType;
            vegetableType = LevelMapType.Luobo;
            spriteObj.spriteId = spriteObj.GetSpriteIdByName("target_luobo");
        }
        else if (type == 4)
        {
            myType = TargetType.VegetableType;
            vegetableType = LevelMapType.Yangcong;
            spriteObj.spriteId = spriteObj.GetSpriteIdByName("target_yangcong");
        }
        else if (type == 5)
        {
            myType = TargetType.VegetableType;
            vegetableType = LevelMapType.Mogu;
            spriteObj.spriteId = spriteObj.GetSpriteIdByName("target_mogu");
        }
        else if (type == 6)
        {
            myType = TargetType.VegetableType;
            vegetableType = LevelMapType.Wandou;
            spriteObj.spriteId = spriteObj.GetSpriteIdByName("target_wanduo");
        }
        else if (type == 7)
        {
            myType = TargetType.VegetableType;
            vegetableType = LevelMapType.Qiezi;
            spriteObj.spriteId = spriteObj.GetSpriteIdByName("target_qiezi");
        }
        else if (type == 8)
        {
            myType = TargetType.VegetableType;
            vegetableType = LevelMapType.Lajiao;
            spriteObj.spriteId = spriteObj.GetSpriteIdByName("target_lajiao");
        }

        else if (type == 102)
        {
            myType = TargetType.BarrierType;
            barrierType = 102;
            spriteObj.scale = new Vector3(0.8f, 0.8f, 1);
            spriteObj.spriteId = spriteObj.GetSpriteIdByName("play_barrier_08");
        }
        else if (type >= 400 && type <= 500)
        {
            myType = TargetType.BarrierType;
            barrierType = type;
            // Stone barriers take their sprite name from the first style of the StoneData entry
            // for the code, so that entry needs at least one style.
            StoneUnit unit = StoneData.Instance.getStoneUnit(type);
            string name = unit.styles[0];
            spriteObj.spriteId = spriteObj.GetSpriteIdByName(name);
        }
        else if (type == 104)
        {
            myType = TargetType.BarrierType;
            barrierType = 104;
            spriteObj.spriteId = spriteObj.GetSpriteIdByName("play_barrier_09");
        }

        else if (type == 301)
        {
            myType = TargetType.MudType;
            mudType = LevelMapType.MudSilve;
            spriteObj.scale = new Vector3(0.8f, 0.8f, 1);
            spriteObj.spriteId = spriteObj.GetSpriteIdByName("play_mud03");
        }
        else if (type == 302)
        {
            myType = TargetType.MudType;
            mudType = LevelMapType.MudGlod;
            spriteObj.scale = new Vector3(0.7f, 0.7f, 1);
            spriteObj.spriteId = spriteObj.GetSpriteIdByName("play_mud04");
        }

        else
        {
            Debug.LogWarning("type error! "+ type);
        }

        deletNum = deleteNum;

        
        spritePopUp.gameObject.SetActive(true);
        spritePopUp.spriteId = spriteObj.spriteId;
        // Only the mud codes copy their smaller scale to the pop-up sprite. The 0.8 scale for
        // barrier 102 stays on spriteObj alone.
        if (type == 301)
        {
            spritePopUp.scale = new Vector3(0.8f, 0.8f, 1);
        }
        else if (type == 302)
        {
            spritePopUp.scale = new Vector3(0.7f, 0.7f, 1);
        }
        // A count of 0 makes SetNum mark the goal complete and play the completion effect. A
        // negative count leaves both rows untouched.
        SetNum(deletNum, numArr);
        x_popUp.gameObject.SetActive(true);
        SetNum(deletNum, numArr_popUp);
    }

    /// <summary>
    /// The mud branches are reached only if casting the LevelMapType gives 301 or 302. Any other
    /// value goes through the same code table as a plain number.
    /// </summary>
    public void SetMTtype(LevelMapType type, int deleteNum)
    {
        SetVTtype((int)type, deleteNum);
    }
    public void SetBTtype(int type, int deleteNum)
    {
        SetVTtype(type, deleteNum);
    }

    /// <summary>
    /// Box-piece goals accept ids 1 to 20 and always show a count of 1. deletNum is not assigned
    /// here, so it keeps whatever it held before (0 on a fresh target), and FindBoxPieceTarget
    /// later reads it.
    /// </summary>
    public void SetBPTtype(int typeId)
    {
        if (typeId > 0 && typeId <= 20)
        {
            spriteObj.spriteId = spriteObj.GetSpriteIdByName("leve_target_"+typeId);
            boxPieceID = typeId;
            myType = TargetType.BoxPieceType;

            spritePopUp.gameObject.SetActive(true);
            spritePopUp.spriteId = spriteObj.spriteId;

            x_popUp.gameObject.SetActive(true);
            SetNum(1, numArr);
            SetNum(1, numArr_popUp);

            boxItemBg.SetActive(true);
        }
        else
        {
            Debug.LogWarning("typeId error! " + typeId);
        }
    }



    /// <summary>
    /// Writes a count into one of the two digit rows. Zero completes the goal, hides the x mark and
    /// that row's digits, and plays the completion effect at this target. Positive values
    /// reposition the x for the digit count and draw the digits, and negative values do nothing.
    /// The array is recognised by reference, so only numArr or numArr_popUp get drawn.
    /// </summary>
    private void SetNum(int num, tk2dSprite[] num_arr)
    {
        if (num == 0)
        {
            isComplete = true;
            finishTag.SetActive(true);
            xTag.SetActive(false);
            for (int i = 0; i < num_arr.Length; i++)
            {
                num_arr[i].gameObject.SetActive(false);
            }
            EffectManage.Instance.PlayTargetComplete(transform.position);
        }
        else if (num > 0)
        {
            if (num_arr == numArr)
            {
                SetNumPos(num.ToString().Length);
                CommonMethods.DspNumTk2d(num, num_arr, true, false);
            }
            else if (num_arr == numArr_popUp)
            {
                SetNumPos_popUp(num.ToString().Length);
                CommonMethods.DspNumTk2d(num, num_arr, true, false);
            }
        }
    }

    /// <summary>
    /// Moves the x mark's parent left as the number grows: 1 digit puts it at x 18, 2 at 11 and 3
    /// at 0, and four or more digits leave it where it was. Example: 25 has two digits, so the
    /// parent goes to 11.
    /// </summary>
    private void SetNumPos(int numCount)
    {
        switch (numCount)
        { 
            case 1:
                xTag.transform.parent.SetLocalPositionX(18);
                break;

            case 2:
                xTag.transform.parent.SetLocalPositionX(11);
                break;

            case 3:
                xTag.transform.parent.SetLocalPositionX(0);
                break;

          default:
            break;
        }
    }
    /// <summary>
    /// Pop-up version of SetNumPos, stepping 7 units left per digit to -9, -16 and -23.
    /// </summary>
    private void SetNumPos_popUp(int numCount)
    {
        switch (numCount)
        {
            case 1:
                x_popUp.transform.parent.SetLocalPositionX(-9);
                break;

            case 2:
                x_popUp.transform.parent.SetLocalPositionX(-16);
                break;

            case 3:
                x_popUp.transform.parent.SetLocalPositionX(-23);
                break;

            default:
                break;
        }
    }



    /// <summary>
    /// True only for an unfinished vegetable goal of that type. Because isComplete can be set
    /// before the count reaches zero, a goal stops matching as soon as enough pieces are in flight
    /// to finish it.
    /// </summary>
    public bool CheckVegetable(LevelMapType type)
    {
        if(myType == TargetType.VegetableType && vegetableType == type && isComplete == false)
        {
            return true;
        }
        return false;
    }

    public bool CheckBarrier(int  type)
    {
        if (myType == TargetType.BarrierType && barrierType == type && isComplete == false)
        {
            return true;
        }
        return false;
    }

    public bool CheckBoxPiece(int targetID)
    {
        if (myType == TargetType.BoxPieceType && boxPieceID == targetID && isComplete == false)
        {
            return true;
        }
        return false;
    }

    public bool CheckMud(LevelMapType type)
    {
        if (myType == TargetType.MudType && mudType == type && isComplete == false)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Example with deletNum 5: a call for 3 raises the pending sum to 3, and since 5 - 3 = 2 the
    /// goal stays open. An overlapping call for 2 brings the sum to 5, so isComplete is set at
    /// once. After 0.5 s the first call lowers the count to 2 and the second lowers it to 0, which
    /// shows the finish tag.
    /// </summary>
    public IEnumerator DeleteMud(int num, Vector3 pos)
    {
        if (myType == TargetType.MudType)
        {
            oneLineReduceNum_mud += num;
            if (deletNum - oneLineReduceNum_mud <= 0)
            {
                isComplete = true;
                // Completion is checked straight away so the level can end without waiting for the
                // animation. The second check, after the count update, covers the shown count
                // reaching zero.
                TargetManage.Instance.CheckIsAllTargetComplete();
            }
            EffectManage.Instance.FlyToTargetEffect(pos, transform.position, 0.5f);
            yield return new WaitForSeconds(0.5f);
            deletNum -= num;
            SetNum(deletNum, numArr);
            if (deletNum <= 0)
            {
                TargetManage.Instance.CheckIsAllTargetComplete();
            }
            oneLineReduceNum_mud = 0;
        }
    }
    /// <summary>
    /// Same flow as DeleteMud, using its own pending sum.
    /// </summary>
    public IEnumerator DeleteVegetable(int num, Vector3 pos)
    {
        if (myType == TargetType.VegetableType)
        {
            oneLineReduceNum_Vegetable += num;
            if ((deletNum - oneLineReduceNum_Vegetable) <= 0)
            {
                isComplete = true;
                TargetManage.Instance.CheckIsAllTargetComplete();
            }
            EffectManage.Instance.FlyToTargetEffect(pos, transform.position, 0.5f);
            yield return new WaitForSeconds(0.5f);
            deletNum -= num;
            SetNum(deletNum, numArr);
            if (deletNum <= 0)
            {
                TargetManage.Instance.CheckIsAllTargetComplete();
            }
            oneLineReduceNum_Vegetable = 0;
        }
    }

   

    /// <summary>
    /// Raises the count at once and flies the effect outward from this target to pos. isComplete is
    /// left as it was.
    /// </summary>
    public IEnumerator AddBarrier(int num, Vector3 pos)
    {
        if (myType == TargetType.BarrierType)
        {
            deletNum += num;
            SetNum(deletNum, numArr);
            EffectManage.Instance.FlyToTargetEffect(transform.position, pos, 0.5f);
            yield return new WaitForSeconds(0.5f);
        }
    }
    /// <summary>
    /// Works like DeleteMud but waits 0.5 s before starting the fly effect, so the count drops a
    /// full second after the call.
    /// </summary>
    public IEnumerator DeleteBarrier(int num, Vector3 pos)
    {
        if (myType == TargetType.BarrierType)
        {
            oneLineReduceNum_Barrier += num;
            if (deletNum - oneLineReduceNum_Barrier <= 0)
            {
                isComplete = true;
                TargetManage.Instance.CheckIsAllTargetComplete();
            }
            yield return new WaitForSeconds(0.5f);
            EffectManage.Instance.FlyToTargetEffect(pos, transform.position, 0.5f);
            yield return new WaitForSeconds(0.5f);
            deletNum -= num;
            SetNum(deletNum, numArr);
            if (deletNum <= 0)
            {
                TargetManage.Instance.CheckIsAllTargetComplete();
            }
            oneLineReduceNum_Barrier = 0;
        }
    }

    /// <summary>
    /// Any match marks the goal complete, but TargetManage is notified only when deletNum is 0.
    /// SetNum then shows the finish tag for 0, while a nonzero deletNum is drawn into the digit row
    /// instead.
    /// </summary>
    public void FindBoxPieceTarget(int targetID)
    {
        if (myType == TargetType.BoxPieceType && boxPieceID == targetID)
        {

            if (deletNum == 0)
            {
                isComplete = true;
                TargetManage.Instance.CheckIsAllTargetComplete();
            }
            isComplete = true;
            SetNum(deletNum, numArr);
        }
    }
}
