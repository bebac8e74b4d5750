/*
 * Shows a count on a box item. SetNum draws numbers above 1 into numArr through
 * CommonMethods.DspNumTk2d and hides numsTrans for anything else; SetNumsPosition moves the count
 * and makes it visible again.
 */
using UnityEngine;

public class BoxItem : MonoBehaviour
{
	public Transform numsTrans;
	public tk2dSprite sign;
	public tk2dSprite[] numArr;
	
	public void SetNum(int num)
	{
		if(num > 1)
		{
			numsTrans.gameObject.SetActive(true);
			CommonMethods.DspNumTk2d(num, numArr, true, false);
		}
		else
		{
			HideNum();
		}
	}
	
	public void SetNumsPosition(Vector3 pos)
	{
		numsTrans.gameObject.SetActive(true);
		numsTrans.localPosition = pos;
	}
	
	private void HideNum()
	{
		numsTrans.gameObject.SetActive(false);
	}
}
