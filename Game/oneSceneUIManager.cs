/*
 * Manages a row of number-and-icon groups in one scene. It forwards setup and value changes by
 * index to each group's numsAndIcoDsp, and can slide the groups sideways to close the gaps left by
 * hidden digits. InitOneNumUI records every group's local x before setting up its own group, and
 * UpdateUIObjsPos offsets from those records, so InitOneNumUI must run first. Sliding happens only
 * after InitIsNeedUpdateUIsPos(true).
 */
using UnityEngine;

public class oneSceneUIManager : MonoBehaviour
{
	public GameObject[] uiObjsArr;
	private float[] oriLocalPosX_uiObjsArr;
	private bool isNeedUpdateUIsPos = false;

	void Start ()
	{
	
	}

	//记录一个数组，并记录屏幕的左右边作为调整的基准
	private void StoreOriLocalPosXForUIObjs ()
	{
		if (null == uiObjsArr) {
			return;
		}
		int tempUIObjLen = uiObjsArr.Length;
		oriLocalPosX_uiObjsArr = new float[tempUIObjLen];
		for (int i = 0; i < uiObjsArr.Length; i++) {
			oriLocalPosX_uiObjsArr [i] = uiObjsArr [i].transform.localPosition.x;
		}
	}

	//当使用此方法的时候默认uiObjsArr是不全的，不全的话，就默认所有的位置都是正确的
	public void InitIsNeedUpdateUIsPos (bool isNeed)
	{
		isNeedUpdateUIsPos = isNeed;
	}

	//初始化显示用初始的值做参考。
	//当数字是从左往右的时候。只会有db，shuang的动画，这时就要记录原点，因为后面会有。
	public void InitOneNumUI (int index, int theNumValue, bool isShowIco, bool isShowAni, bool isNumFromLowToHigh,
	                           bool isNeedUpdateIcoOrAniPos)
	{
		StoreOriLocalPosXForUIObjs ();
		// Indices past the end of the array are ignored.
		if (index >= uiObjsArr.Length) {
			return;
		}
		if (null == uiObjsArr [index]) {
			return;
		}
		if (null == uiObjsArr [index].GetComponent <numsAndIcoDsp> ()) {
			return;
		}
		uiObjsArr [index].GetComponent <numsAndIcoDsp> ().SetIcoAndNumObj (isShowIco, isShowAni, isNumFromLowToHigh, isNeedUpdateIcoOrAniPos, theNumValue);
	}

	public void UpdateOneNumUIValue (int index, int theValue)
	{
		if (index >= uiObjsArr.Length) {
			return;
		}
		if (null == uiObjsArr [index]) {
			return;
		}
		if (null == uiObjsArr [index].GetComponent <numsAndIcoDsp> ()) {
			return;
		}
		uiObjsArr [index].GetComponent <numsAndIcoDsp> ().UpdateNumsObj (theValue);
		if (null != uiObjsArr [index].GetComponent <numsAndIcoDsp> ().icoObj) {
			uiObjsArr [index].GetComponent <numsAndIcoDsp> ().UpdateIcoObj ();
		}
		if (null != uiObjsArr [index].GetComponent <numsAndIcoDsp> ().aniObj) {
			uiObjsArr [index].GetComponent <numsAndIcoDsp> ().UpdateAniObj ();
		}
	}

	//数据变更时，按隐藏的数字位数依次调整各个UI的位置
	public void UpdateUIObjsPos ()
	{
		if (null == uiObjsArr) {
			return;
		}
		if (!isNeedUpdateUIsPos) {
			return;
		}
		if (uiObjsArr.Length > 1) {
			// Layout direction comes from the first two groups. When group 0 lies to the right of
			// group 1, offsets go in +x; otherwise they go in -x.
			bool isLeftSide = (uiObjsArr [0].transform.localPosition.x > uiObjsArr [1].transform.localPosition.x) ?
					true : false;
			float allDisX = 0;
			int dirValue = isLeftSide ? 1 : -1;
			for (int i = 0; i < uiObjsArr.Length; i++) {
				// Groups without the flag do not move and add nothing to the running offset.
				if (uiObjsArr [i].GetComponent <numsAndIcoDsp> ().isNeedUpdateIcoOrAniPosSign) {
					if (!uiObjsArr [i].GetComponent <numsAndIcoDsp> ().GetIsNumFromLowToHigh ()) {
						// A high-to-low group adds its own hidden width before it moves, so it
						// shifts by that width as well. Example: hideNumLen 2, numGap 20 and
						// dirValue -1 move the group to its original x minus 40.
						allDisX = allDisX + dirValue * (uiObjsArr [i].GetComponent <numsAndIcoDsp> ().hideNumLen 
			                            * uiObjsArr [i].GetComponent <numsAndIcoDsp> ().numGap);
						uiObjsArr [i].transform.localPosition = new Vector3 (oriLocalPosX_uiObjsArr [i] + allDisX,
			                                    uiObjsArr [i].transform.localPosition.y, uiObjsArr [i].transform.localPosition.z);
					} else {
						// A low-to-high group moves only by the width hidden before it. Its own
						// empty slots then push the groups that follow.
						uiObjsArr [i].transform.localPosition = new Vector3 (oriLocalPosX_uiObjsArr [i] + allDisX,
			                                    uiObjsArr [i].transform.localPosition.y, uiObjsArr [i].transform.localPosition.z);
						allDisX = allDisX + dirValue * (uiObjsArr [i].GetComponent <numsAndIcoDsp> ().hideNumLen 
			                            * uiObjsArr [i].GetComponent <numsAndIcoDsp> ().numGap); 	
					}
				}
			}
		}
	}
}
