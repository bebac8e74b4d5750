/*
 * Holds drag settings for a screen, namely movement limits, axis flag and camera, and keeps touch
 * start and end counts paired so an end is never counted without a start. It also reports whether
 * the current scene state allows dragging, which is only the BigLv scene while it shows
 * ShowBigLvUntilPass.
 */
using UnityEngine;


public class DraggingControl : MonoBehaviour
{
	public Transform theMoveTrans;
	public Transform oreArrowControlTrans;
	public float[,] avoidBtnsRectArr;
	public int dragState;	
	
	private float lmtLeftX;
	private float lmtRightX;
	private float lmtTopY;
	private float lmtBottomY;

	private bool isMoveWithY;
	public Camera theCamera;
	private Vector3 hitPoint;
	private Vector3 touchDownPos;

	private float tweenMoveDisY;

	private float lastMoveTransPosY;
	private float touchDownTime;
	
	private int startTouch_num;
	private int endTouch_num;
	public static DragStateType theDragStateType;

	private bool isLastDraggingToTop;

	public static bool isAllowTapBtnInBigLvScene = true;
	
	private float dragStartTime;
	private float dragEndTime;
	private float dragOffsetTime;


	/// <summary>
	/// Resets the drag state and the shared static flags, then stores the limits; note the
	/// parameter order top, bottom, left, right. When no camera is assigned it uses the one on the
	/// tk2dCamera object.
	/// </summary>
	public void InitDraggingControl(bool isTopToDownMove, float theLimitTopY, float theLimitBottonY, float theLimitLeftX, float theLimitRightX)
	{
		dragState = 0;
		theDragStateType = DragStateType.WaitToStartDrag;

		isAllowTapBtnInBigLvScene = true;	// default true																	
		
		isMoveWithY = isTopToDownMove;
		lmtLeftX = theLimitLeftX;
		lmtRightX = theLimitRightX;
		lmtTopY = theLimitTopY;
		lmtBottomY = theLimitBottonY;
		
		if (theCamera == null)
			theCamera = GameObject.Find("tk2dCamera").transform.GetComponent<tk2dCamera>().camera;
	}

	void OnDestroy()
	{
		// Closes a touch still open when the object is destroyed.
		EndTouch();
	}




	public void StartTouch()
	{
		// A start counts only when the counts are equal, so starts lead ends by at most one;
		// EndTouch likewise counts only while a start is open.
		if (startTouch_num > endTouch_num) return;
		++startTouch_num;
	}
	
	public void EndTouch()
	{
		if (endTouch_num >= startTouch_num) return;
		++endTouch_num;
	}
	






	#region 安全性监测 ······

	private bool IsCurrSceneStateAllowDrag()
	{
		GameDate.SceneName currSceneName = GameDate.GetCurrentSceneIndex();
		GameDate.BigLvShowState currBigshowState = GameDate.GetCurrBigLvShowState();
		
		if (currSceneName != GameDate.SceneName.BigLv || currBigshowState != GameDate.BigLvShowState.ShowBigLvUntilPass) return false;
		return true;
	}





	#endregion 安全性监测 ·····   
	
}
