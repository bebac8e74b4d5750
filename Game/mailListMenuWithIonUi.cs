using UnityEngine;
using System;
using Cryption;

public partial class mailListMenu : MonoBehaviour {
	//记录最近一次点击的mail
	//record last tap mail msg
	private long tapMailId;
	
	private bool isShowingAllMailSign;
	/*Menu states: 0->no show the menu, 
	1->showing the menu(wait service response), 2->show success*/
	private int askLookMailState;
	/// <summary>
	/// Uses the same 0, 1, 2 states as askLookMailState.
	/// </summary>
	private int askGetRewardState;
	
	//number of mails already opened while reading all mails
	private int haveReadMailNumForReadAllMailCondition;
	
	
	#region Touch
	
	//记录最小touch数
	//record the min startTouch number
	private int startTouch_num;
	//记录最大end数。若start<=end则不进行touch响应
	//record the max endTouch number, if startTouch_num <= endTouch_num stop touch
	private int endTouch_num;
	#endregion
	
	#region  list
	public Camera theCamera;
	/// <summary>
	/// 上一次手指落下的世界坐标。
	/// the last hit point
	/// </summary>
	private Vector3 hitPoint;
	/// <summary>
	/// 记录手指落下的位置
	/// record touch dwon position
	/// </summary>
	private Vector3 touchDownPos;
	
	// 记录访问list界面时最后一次的localPos
	// record the last list's localPos
	private Vector3 lastStoreListLocalPos;
	
	/// <summary>
	/// 记录第一个item的localPos
	/// the first item localPos
	/// </summary>
	private Vector3 firstMailItemLocalPos;
	
	/// <summary>
	/// 记录item之间的高度差
	/// record disHeight between every item
	/// </summary>
	private float disHeight_items;
	
	
	/// <summary>
	/// 记录最大显示邮件个数
	/// record the max number of mail's showing
	/// </summary>
	private int showMaxMailNums;
	
	private bool isLastDragingToTop;
	
	//用手指按下是到手指抬起时的大致经历时间
	//record the time from finger down to finger up
	private float touchDownTime;
	
	//点击list中的界面关闭按钮是否可用
	//can tap the close list menu btn to close menu
	private bool isAllowTapCloseBtnInMailBtn;
	#endregion
	/// <summary>
	/// Handlers are added only when the start count does not exceed the end count, and removed only
	/// when it does. The two counts alternate, so each handler is subscribed at most once. For
	/// example, start 1 and end 0 means subscribed, and a second StartTouch is ignored.
	/// </summary>
	public void StartTouch() {
		if (startTouch_num > endTouch_num) {
			return;
		}
		startTouch_num++;
		
		IT_Gesture.onDraggingStartE += OnDraggingStart;
		IT_Gesture.onDraggingE += OnDragging;
		IT_Gesture.onDraggingEndE += OnDraggingEnd;
	}
	
	public void EndTouch() {
		if (endTouch_num >= startTouch_num) {
			return;
		}
		endTouch_num++;
		
		IT_Gesture.onDraggingStartE -= OnDraggingStart;
		IT_Gesture.onDraggingE -= OnDragging;
		IT_Gesture.onDraggingEndE -= OnDraggingEnd;
	}
	
	#region list move
	private void OnDraggingStart(DragInfo dragInfo) {
		// Dragging works only when there are more items than the 6 that fit, and only while no
		// child menu is open.
		if (mailItemArrList == null || mailItemArrList.Count <= showMaxMailNums) {
			return;
		}
		
		if (endTouch_num >= startTouch_num || showingChildMenuState != 0) {
			return;
		}
		
		// The close button is disabled during a drag so releasing a drag over it does not close
		// the menu.
		isAllowTapCloseBtnInMailBtn = false;
		
		hitPoint = theCamera.ScreenToWorldPoint(dragInfo.pos);
		touchDownPos = hitPoint;
		
		touchDownTime = Time.time;
	}
	
	private void OnDragging(DragInfo dragInfo) {
		if (mailItemArrList == null || mailItemArrList.Count <= showMaxMailNums) {
			return;
		}
		
		if (endTouch_num >= startTouch_num || showingChildMenuState != 0) {
			return;
		}
		
		var currPnt = theCamera.ScreenToWorldPoint(dragInfo.pos);
		
		if (currPnt.y > hitPoint.y) {
			//move dir up
			illsMoveDirY(currPnt.y - hitPoint.y);
		} else if (currPnt.y < hitPoint.y) {
			//move dir down
			illsMoveDirY(currPnt.y - hitPoint.y);
		} else {
			
		}
		
		hitPoint = currPnt;
	}
	
	private void OnDraggingEnd(DragInfo dragInfo) {
		if (mailItemArrList == null || mailItemArrList.Count <= showMaxMailNums) {
			return;
		}
		
		if (showingChildMenuState != 0) {
			return;
		}
		
		var currPnt = theCamera.ScreenToWorldPoint(dragInfo.pos);
		
		// A quick tap on the close button returns early so the button's own press goes through. In
		// that case the list position is not stored.
		if (currPnt.y > hitPoint.y) {
			if (IsTouchBtnsRect(currPnt))
				return;
			
			illsMoveDirY(currPnt.y - hitPoint.y);
		} else if (currPnt.y < hitPoint.y) {
			if (IsTouchBtnsRect(currPnt))
				return;
			
			illsMoveDirY(currPnt.y - hitPoint.y);
		} else {
			
		}
		
		SetLastStoreListObjLocalPos(mailItemsParentObj.transform.localPosition);
		
		isAllowTapCloseBtnInMailBtn = true;
	}
	
	private void illsMoveDirY(float dragDisY) {
		if (IsOutOfDragRange(dragDisY)) {
			return;
		}
		mailItemsParentObj.transform.position = new Vector3(mailItemsParentObj.transform.position.x, mailItemsParentObj.transform.position.y + dragDisY, mailItemsParentObj.transform.position.z);
		
		CheckAllMailItemPosToHideTitle(dragDisY);
	}
	
	/// <summary>
	/// 检测list的本地坐标是否超出范围（上限、下限）
	/// check the list localPos whether or not out of limit rects
	/// </summary>
	/// <returns><c>true</c>, if of drag range was outed, <c>false</c> otherwise.</returns>
	/// <param name="moveDisY">Move dis y.</param>
	private bool IsOutOfDragRange(float moveDisY) {
		// A step that would carry the list more than 20 units past either limit is dropped whole,
		// not clamped. At top + 15, a +10 step gives 25 and the list does not move.
		if (mailItemsParentObj.transform.position.y + moveDisY > topLimitPosObj_list.transform.position.y + 20f || mailItemsParentObj.transform.position.y + moveDisY < downLimitPosObj_list.transform.position.y - 20f) {
			return true;
		}
		return false;
	}
	
	/// <returns><c>true</c>, if one mail item was out of tap rect, <c>false</c> otherwise.</returns>
	/// <param name="theTapMailItemMailId">The tap mail item mail id.</param>
	private bool IsMailItemBtnOutOfShowRange(long theTapMailItemMailId) {
		var result = false;
		foreach (GameObject mailItemObj in mailItemArrList) {
			var thisMailId = mailItemObj.GetComponent<mailItemPfbInListMenu>().GetTheMailId();
			if (thisMailId == theTapMailItemMailId) {
				// The item's band spans ±55 around its centre. A tap is ignored when the band
				// comes within 20 units of either tap limit. An id not found in the list allows
				// the tap.
				var up_hitRectPosy = mailItemObj.transform.position.y - disHeight_items * 0.5f;
				var down_hitRectPosy = mailItemObj.transform.position.y + disHeight_items * 0.5f;
				if (down_hitRectPosy <= downOutTapMailItemRectLmtObj.transform.position.y + 20f || up_hitRectPosy >= upOutTapMailItemRectLmtObj.transform.position.y - 20f) {
					result = true;
				}
				break;
			}
		}
		return result;
	}
	#endregion
	
	private bool IsTouchBtnsRect(Vector3 currPnt) {
		var result = false;
		var btnW = 58f;
		var btnH = 58f;
		//close btn rect
		var closeBtnX = closeBtnObj.transform.position.x - btnW * 0.5f;
		var closeBtnY = closeBtnObj.transform.position.y + btnH * 0.5f;
		if (currPnt.x >= closeBtnX && currPnt.x <= closeBtnX + btnW && currPnt.y >= closeBtnY - btnH && currPnt.y <= closeBtnY) {
			// It counts as a tap only within 0.6 seconds of touch down and within 20 units of the
			// start point on each axis. The button box is 58 × 58 around its centre.
			if (Time.time - touchDownTime <= 0.6f && Mathf.Abs(currPnt.x - touchDownPos.x) <= 20f && Mathf.Abs(currPnt.y - touchDownPos.y) <= 20f) {
				result = true;
				isAllowTapCloseBtnInMailBtn = true;
			} else {
				isAllowTapCloseBtnInMailBtn = false;
			}
		}
		return result;
	}
	#region list show item or hide
	private void CheckAllMailItemPosToHideTitle(float moveDisY) {
		var tmpArrLen = mailItemArrList.Count;
		for (var i = tmpArrLen - 1; i >= 0; i--) {
			var mailItemObj = (GameObject)mailItemArrList[i];
			if (mailItemObj.activeSelf) {
				// moveDisY is added to the current position. illsMoveDirY calls this after moving,
				// so the test looks one drag step ahead. Titles hide within 20 units of either tap
				// limit.
				if (mailItemObj.transform.position.y + moveDisY >= upOutTapMailItemRectLmtObj.transform.position.y - 20f || mailItemObj.transform.position.y + moveDisY <= downOutTapMailItemRectLmtObj.transform.position.y + 20f) {
					mailItemObj.GetComponent<mailItemPfbInListMenu>().SetShowMailTitleOrNot(false);
				} else {
					mailItemObj.GetComponent<mailItemPfbInListMenu>().SetShowMailTitleOrNot(true);
				}
			}
		}
	}
	#endregion
}
