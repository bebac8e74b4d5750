/*
 * Writes an integer's decimal digits onto a row of tk2d sprite slots, choosing each sprite by the
 * name numSpriteName plus the digit and hiding slots past the digit count. SetNumsArr puts the
 * lowest digit in slot 0; SetNumsArrFromHighToLow puts the highest digit there.
 */
using UnityEngine;

public class numsDsp : MonoBehaviour
{
	public string numSpriteName = "num";
	public GameObject[] numSptsArr;

	public void SetNumsArr (int theValue)
	{
		int numsArrLen = numSptsArr.Length;
		string valueStr = theValue.ToString ();
		for (int i = 0; i < numsArrLen; i++) {
			int tempVauleForTheBit = 0;
			if (i + 1 <= valueStr.Length) {
				numSptsArr[i].SetActive (true);
				// Slot i takes the i-th digit from the right: 305 puts 5 in slot 0, 0 in slot 1
				// and 3 in slot 2. Digits beyond the slot count are not shown.
				tempVauleForTheBit = int.Parse (valueStr.Substring (valueStr.Length - 1 - i, 1));
				string tempSpriteName = numSpriteName + tempVauleForTheBit.ToString ();
				numSptsArr[i].GetComponent <tk2dSprite> ().spriteId = numSptsArr[i].GetComponent <tk2dSprite> ().GetSpriteIdByName (tempSpriteName);
			} else if (null != numSptsArr[i]) {
				numSptsArr[i].SetActive (false);
			}
		}
	}

	public void SetNumsArrFromHighToLow (int theValue, bool singleNum = false)
	{
		// With singleNum, 7 is shown as "07" in slots 0 and 1, and active states are left
		// unchanged. This path needs at least two slots.
		if (singleNum && theValue <= 9) {
			numSptsArr [0].GetComponent<tk2dSprite> ().spriteId = numSptsArr [0].GetComponent<tk2dSprite> ().GetSpriteIdByName (numSpriteName + "0");
			numSptsArr [1].GetComponent<tk2dSprite> ().spriteId = numSptsArr [1].GetComponent<tk2dSprite> ().GetSpriteIdByName (numSpriteName + theValue.ToString ());
		} else {
			int numsArrLen = numSptsArr.Length;
			string valueStr = theValue.ToString ();
			for (int i = 0; i < numsArrLen; i++) {
				int tempVauleForTheBit = 0;
				if (i + 1 <= valueStr.Length) {
					numSptsArr [i].SetActive (true);
					// Slot i takes the i-th digit from the left: 305 puts 3 in slot 0. If there
					// are more digits than slots, the lowest digits are dropped.
					tempVauleForTheBit = int.Parse (valueStr.Substring (i, 1));
					string tempSpriteName = numSpriteName + tempVauleForTheBit.ToString ();
					numSptsArr [i].GetComponent<tk2dSprite> ().spriteId = numSptsArr [i].GetComponent<tk2dSprite> ().GetSpriteIdByName (tempSpriteName);
				} else if (null != numSptsArr [i]) {
					numSptsArr [i].SetActive (false);
				}
			}
		}
	}
}
