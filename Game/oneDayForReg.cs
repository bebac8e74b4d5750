/*
 * Draws one day's cell of a day-by-day reward panel: ShowOneDayPart takes a day number and a state
 * code, sets the check mark and background from the state, and sets the reward amount, icon and
 * icon scale from the day.
 */
using UnityEngine;

public class oneDayForReg : MonoBehaviour {
    public GameObject okSign;
    public GameObject dayBgObj;

    public GameObject rewardNumsObj;
    public GameObject rewardXSignObj;
    public GameObject rewardIcoObj;

    /// <summary>
    /// 显示第几天的奖励，及奖励信息
    /// </summary>
    /// <param name="dayNo"></param>
    /// <param name="showState"></param>
    public void ShowOneDayPart(int dayNo, int showState) {
        SetOkSignState(showState);
        SetDayBgPart(showState);
        SetRewardPart(dayNo);
    }

    /// <summary>
    /// 设置上对号的状态
    /// </summary>
    /// <param name="showState"></param>
    private void SetOkSignState(int showState) {
        // States 0 and 1 both hide the check mark; every other value, negatives included, shows
        // it.
        if (showState == 0) {
            okSign.SetActive(false);
        }
        else if (showState == 1) {
            okSign.SetActive(false);
        }
        else {
            okSign.SetActive(true);
        }
    }

    /// <summary>
    /// 第几天的背景
    /// </summary>
    /// <param name="showState"></param>
    private void SetDayBgPart(int showState) {
        // State 0 keeps this initial sprite, 1 picks a second, and every other value a third,
        // matching the check-mark rule where only values other than 0 and 1 show the mark.
        string _iconIdToSetStr = "ui_ty_qd02";

        if (showState == 0) {
            _iconIdToSetStr = "ui_ty_qd02";
        }
        else if (showState == 1) {
            _iconIdToSetStr = "ui_ty_qd03";
        }
        else {
            _iconIdToSetStr = "ui_ty_qd01";
        }

        dayBgObj.GetComponent<tk2dSprite>().spriteId = dayBgObj.GetComponent<tk2dSprite>().GetSpriteIdByName(_iconIdToSetStr);
    }

    /// <summary>
    /// 当前天对应的奖励部分
    /// </summary>
    /// <param name="dayNo"></param>
    private void SetRewardPart(int dayNo) {
        int _rewardNum = 0;
        string _rewardIconNameStr = "UI_Nutrient_0";
        Vector3 _rewardIconObjScaleVec = new Vector3(1f, 1f, 1f);

        // Days 1, 4 and 7 give UI_Nutrient_0 at 0.85 scale with 20, 80 and 200; days 2, 3, 5 and 6
        // give a prop icon at 0.5 scale. For dayNo 5 the cell shows 2 with UI_Prop_404 at half
        // size. A dayNo outside 1 to 7 keeps the defaults: 0, UI_Nutrient_0 and scale 1.
        if (dayNo == 1) {
            _rewardNum = 20;
            _rewardIconNameStr = "UI_Nutrient_0";
            _rewardIconObjScaleVec = new Vector3(0.85f, 0.85f, 1f);
        }
        else if (dayNo == 2) {
            _rewardNum = 1;
            _rewardIconNameStr = "UI_Prop_405";
            _rewardIconObjScaleVec = new Vector3(0.5f, 0.5f, 1f);
        }
        else if (dayNo == 3) {
            _rewardNum = 1;
            _rewardIconNameStr = "UI_Prop_402";
            _rewardIconObjScaleVec = new Vector3(0.5f, 0.5f, 1f);
        }
        else if (dayNo == 4) {
            _rewardNum = 80;  
            _rewardIconNameStr = "UI_Nutrient_0";
            _rewardIconObjScaleVec = new Vector3(0.85f, 0.85f, 1f);
        }
        else if (dayNo == 5) {
            _rewardNum = 2;   
            _rewardIconNameStr = "UI_Prop_404";
            _rewardIconObjScaleVec = new Vector3(0.5f, 0.5f, 1f);
        }
        else if (dayNo == 6) {
            _rewardNum = 2;
            _rewardIconNameStr = "UI_Prop_403";
            _rewardIconObjScaleVec = new Vector3(0.5f, 0.5f, 1f);
        }
        else if (dayNo == 7) {
            _rewardNum = 200;  
            _rewardIconNameStr = "UI_Nutrient_0";
            _rewardIconObjScaleVec = new Vector3(0.85f, 0.85f, 1f);
        }

        // These amounts only drive the display; nothing in this class grants the reward.
        rewardNumsObj.GetComponent<numsDsp>().SetNumsArrFromHighToLow(_rewardNum, false);    
        rewardIcoObj.GetComponent<tk2dSprite>().spriteId = rewardIcoObj.GetComponent<tk2dSprite>().GetSpriteIdByName(_rewardIconNameStr);  
        rewardIcoObj.GetComponent<tk2dSprite>().scale = _rewardIconObjScaleVec;
    }
}
