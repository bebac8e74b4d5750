/*
 * Blinks an up and a down arrow for ore buttons, toggling each every 0.3 seconds while its flag is
 * set, and offers methods that hide one or both arrows and clear their flags at once.
 */
using UnityEngine;

public class oreArrowControl : MonoBehaviour {
    public Transform oreAndTControlTrans;
    public Transform screenTopTrans;
    public Transform screenDownTrans;

    public GameObject upArrowObj;
    public GameObject downArrowObj;

    private bool isNeedShowUpArrow = false;
    private bool isNeedShowDownArrow = false;

    private float lastUpdateTime_upArrow = 0f;
    private float lastUpdateTime_downArrow = 0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // The blink steps run only when IsCanShowUpDownState returns true; otherwise both arrows
        // are forced off. Each arrow keeps its own timestamp, so the two flip independently once
        // at least 0.3 s has passed since their own last flip.
        if (!IsCanShowUpDownState()) {
            upArrowObj.SetActive(false);
            downArrowObj.SetActive(false);
            return;
        }

        if (isNeedShowUpArrow) {
            if (Time.time - lastUpdateTime_upArrow >= 0.3f) {
                lastUpdateTime_upArrow = Time.time;

                bool nowStateOfGO = upArrowObj.activeSelf;
                upArrowObj.SetActive(!nowStateOfGO);
            }
        }

        if (isNeedShowDownArrow) {
            if (Time.time - lastUpdateTime_downArrow >= 0.3f) {
                lastUpdateTime_downArrow = Time.time;

                bool nowStateOfGO = downArrowObj.activeSelf;
                downArrowObj.SetActive(!nowStateOfGO);
            }
        }
	}

    /// <summary>
    /// Returns false on every call, so Update deactivates both arrows every frame.
    /// </summary>
    private bool IsCanShowUpDownState() {
        return false;
    }

    public void HideTwoOreArrows() {
        HideUpArrowForOre();
        HideDownArrowForOre();
    }

    //返回0，表示该矿石没有出屏，1表示出屏上边，2表示出屏下边
    private int isOneOreBtnOutOfScreen(int oreBtnIndex) {
        int result = 0;

        // Indices 0 to 2 pick the matching ore flag and any other index falls through to the
        // fourth; an ore whose flag is set counts as on screen and returns 0.
        bool hasTakenBtnSign_part = (oreBtnIndex == 0 ? OreDate.GetHasTakenUpdateOre1Sign() :
                    (oreBtnIndex == 1 ? OreDate.GetHasTakenUpdateOre2Sign() : (oreBtnIndex == 2 ? OreDate.GetHasTakenUpdateOre3Sign() : OreDate.GetHasTakenUpdateOre4Sign())));
        if (hasTakenBtnSign_part) {
            return result;
        }

        if (oreAndTControlTrans.GetComponent<OreAndTreasueControl>().fourOreObjArr != null && oreAndTControlTrans.GetComponent<OreAndTreasueControl>().fourOreObjArr[oreBtnIndex] != null) {
            float yPosOfOreGO = oreAndTControlTrans.GetComponent<OreAndTreasueControl>().fourOreObjArr[oreBtnIndex].transform.position.y;

            // The margin is 100 / 2, integer 50 in world units. With the top marker at y 400, an
            // ore at y 460 gives 410 > 400 and returns 1, while y 440 gives 390 and returns 0. A
            // missing array or ore also returns 0.
            if (yPosOfOreGO - (100 / 2) > screenTopTrans.position.y) {//超出顶部
                result = 1;
            }
            else if (yPosOfOreGO + (100 / 2) < screenDownTrans.position.y) {//超出底部
                result = 2;
            }
        }

        return result;
    }

    public void HideUpArrowForOre() {
        isNeedShowUpArrow = false;
        upArrowObj.SetActive(false);
    }

    public void HideDownArrowForOre() {
        isNeedShowDownArrow = false;
        downArrowObj.SetActive(false);
    }
}
