/*
 * Draws a number with an optional icon and an optional animation object next to it, and keeps
 * their horizontal offset in step with how many digit slots the value leaves empty.
 * SetIcoAndNumObj stores the display flags, then updates the digits before the icon and the
 * animation, because UpdateNumsObj computes the disX_toNumsObj offset that the other two read. The
 * public hideNumLen is read by oneSceneUIManager to shift whole groups.
 */
using UnityEngine;

public class numsAndIcoDsp : MonoBehaviour
{
	public GameObject icoObj;					//可以为null
	public GameObject aniObj;					//可以为null
	public GameObject numsObj;
	public float oriDisX_toNumsObj;
	public float numGap;
	private float disX_toNumsObj;
	private bool isShowIcoSign = false;
	private bool isShowAniSign = false;
	private bool isNumFromLowToHighSign = true;
	public bool isNeedUpdateIcoOrAniPosSign = false;			//由外部设定
	public int hideNumLen = 1;

	void Start ()
	{
	
	}

	//先设置一次是不是需要更新icoObj跟aniObj的位置，因为可能只需要初始化的时候设定，
	//而之后某些原因可能会导致数字长度改变，就不再做修改。
	//核心：初始化的设定只在初始化的时候确定。(按钮不受这个限制)
	public void SetIcoAndNumObj (bool isShowIco, bool isShowAni, bool isNumFromLowToHigh, bool isNeedUpdateIcoOrAniPos, int theNumValue)
	{
		// Start again from the inspector offset; UpdateNumsObj may overwrite it just below.
		disX_toNumsObj = oriDisX_toNumsObj;
		isShowIcoSign = isShowIco;
		isShowAniSign = isShowAni;
		isNumFromLowToHighSign = isNumFromLowToHigh;
		isNeedUpdateIcoOrAniPosSign = isNeedUpdateIcoOrAniPos;
		// Must run before UpdateIcoObj and UpdateAniObj, which place their objects at the
		// disX_toNumsObj value this call computes.
		UpdateNumsObj (theNumValue);
		UpdateIcoObj ();
		UpdateAniObj ();
	}

	public void UpdateIcoObj ()
	{
		if (null == icoObj) {
			return;
		}
		icoObj.SetActive (isShowIcoSign);
		if (isShowIcoSign) {
			if (isNeedUpdateIcoOrAniPosSign) {
				icoObj.transform.localPosition = new Vector3 (disX_toNumsObj, icoObj.transform.localPosition.y, icoObj.transform.localPosition.z);
			}
		}

	}
	
	public void UpdateAniObj ()
	{
		if (null == aniObj) {
			return;
		}
		aniObj.SetActive (isShowAniSign);
		if (isShowAniSign) {
			if (isNeedUpdateIcoOrAniPosSign) {
				aniObj.transform.localPosition = new Vector3 (disX_toNumsObj, aniObj.transform.localPosition.y, aniObj.transform.localPosition.z);
			}
		}
	}

	public void UpdateNumsObj (int theValue)
	{
		if (null == numsObj) {
			return;
		}
		if (isNumFromLowToHighSign) {
			numsObj.GetComponent <numsDsp> ().SetNumsArr (theValue);
			// Unused slot count: with 5 slots and the value 42, hideNumLen is 5 - 2 = 3.
			hideNumLen = numsObj.GetComponent <numsDsp> ().numSptsArr.Length - (theValue.ToString ()).Length;
			if (isNeedUpdateIcoOrAniPosSign) {
				int tempNumSptsLen = numsObj.GetComponent <numsDsp> ().numSptsArr.Length;
				int tempVauleStrLen = (theValue.ToString ()).Length;
				// The icon is pulled in over the empty high slots: numGap 20, 5 slots and the
				// value 42 give 20 * 3 = 60.
				disX_toNumsObj = numGap * (tempNumSptsLen - tempVauleStrLen);
			}
		} else {
			numsObj.GetComponent <numsDsp> ().SetNumsArrFromHighToLow (theValue);
			hideNumLen = numsObj.GetComponent <numsDsp> ().numSptsArr.Length - (theValue.ToString ()).Length;
			// When digits fill from slot 0, the empty slots trail the number, so the icon offset
			// is 0.
			disX_toNumsObj = 0;
		}
	}

	public bool GetIsNumFromLowToHigh ()
	{
		return isNumFromLowToHighSign;
	}
}
