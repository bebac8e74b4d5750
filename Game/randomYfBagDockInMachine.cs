/*
 * Shows the items listed in GameDate.RandomYfArr as sprites, each with a count of 1 or 2, and
 * arranges them by bag size. InitSelf fills slots in order, hides the unused ones, then calls
 * SetSptsPos. SetSptsPos places the sprites in a single column when the count equals the small-bag
 * size, or in a three-wide grid scaled to 0.7 when it equals the big-bag size. Any other count
 * leaves positions unchanged.
 */
using UnityEngine;

public class randomYfBagDockInMachine : MonoBehaviour
{
	public GameObject[] yfSptArr;			//可能有多个瓶子
	public GameObject[] yfNumsArr;			//多个数字
	private Vector3[] sptPosArrForSmallYfBag;
	private Vector3[] sptPosArrForBigYfBag;

	public void InitSelf ()
	{
		InitPosArrs ();
		int realYfNum = 0;
		for (int i = 0; i < GameDate.RandomYfArr.Length; i++) {
			VTYangFenType tempRandomYfType = GameDate.RandomYfArr [i];
			// NULL entries are skipped, so real items fill the slots in order from slot 0.
			if (tempRandomYfType != VTYangFenType.NULL) {					//有可能会有null（随机的过程中有神装），会初始化为null
				int slot = realYfNum++;
				LevelMapType tempPcEnumType = GameDate.GetOnePcEnumTypeByYfType (tempRandomYfType);
				string tempSptName = GameDate.GetOnePcYfSptName (tempPcEnumType);
				// Items beyond the slot count are counted but not shown.
				if (slot < yfSptArr.Length) {
					yfSptArr [slot].SetActive (true);
					yfSptArr [slot].GetComponent <tk2dSprite> ().spriteId = yfSptArr [slot].GetComponent <tk2dSprite> ().GetSpriteIdByName (tempSptName);
					// Each item shows 2 while iapBuySuccessMenu.isNeedShowDoubleRewardNums is set,
					// otherwise 1.
					int tempYfNum = iapBuySuccessMenu.isNeedShowDoubleRewardNums ? 2 : 1;
					yfNumsArr [slot].GetComponent <numsDsp> ().SetNumsArrFromHighToLow (tempYfNum);
				}
			}
		}
		for (int i = realYfNum; i < yfSptArr.Length; i++) {
			yfSptArr [i].SetActive (false);
		}
		SetSptsPos (realYfNum);
	}

	private void InitPosArrs ()
	{
		int smallYfBagLen = GameDate.pcYfNums_smallBagYangFen;
		int bigYfBagLen = GameDate.pcYfNums_bigBagYangFen;
		sptPosArrForSmallYfBag = new Vector3[smallYfBagLen];
		sptPosArrForBigYfBag = new Vector3[bigYfBagLen];
		for (int i = 0; i < smallYfBagLen; i++) {
			// One column at x -50, running down from y 130 in steps of 100: 130, 30, -70 and so
			// on.
			sptPosArrForSmallYfBag [i] = new Vector3 (-50, 130 + i * (-100), -0.1f);
		}
		for (int i = 0; i < bigYfBagLen; i++) {
			// i % 3 picks the column x (-170, -30, 110) and i / 3 picks the row y (130, 60, -10,
			// then -80 for row 3 and beyond). Index 4 gives (-30, 60).
			float oneValueX = (i % 3 == 0) ? -170 : ((i % 3 == 1) ? -30 : 110);
			float oneValueY = (i / 3 == 0) ? 130 : ((i / 3 == 1) ? 60 : ((i / 3 == 2) ? -10 : (-80)));
			sptPosArrForBigYfBag [i] = new Vector3 (oneValueX, oneValueY, -0.1f);
		}
	}

	private void SetSptsPos (int yfNums)
	{
		// This layout uses the real item count, which must equal a bag size exactly.
		if (yfNums == GameDate.pcYfNums_smallBagYangFen) {
			for (int i = 0; i < yfNums; i++) {
				yfSptArr [i].transform.localPosition = sptPosArrForSmallYfBag [i];
				yfSptArr [i].transform.localScale = new Vector3 (1, 1, 1);
			}
		} else if (yfNums == GameDate.pcYfNums_bigBagYangFen) {
			for (int i = 0; i < yfNums; i++) {
				yfSptArr [i].transform.localPosition = sptPosArrForBigYfBag [i];
				yfSptArr [i].transform.localScale = new Vector3 (0.7f, 0.7f, 1);
			}
		}
	}
	
}
