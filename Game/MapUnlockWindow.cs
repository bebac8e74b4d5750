/*
 * Builds a window from the UIPrefabs/MapUnlockWindow prefab. The window shows a star total, the
 * current star count, the stars still missing, and a gem price of twice the missing stars, with
 * the last two drawn as digit sprites. StartMapUnlockWindow keeps the callback and the instance in
 * static fields, so only one window is tracked at a time, and Start fills in the numbers. After a
 * short delay, either button reports true or false to the callback once, clears it and destroys
 * the window.
 */
using UnityEngine;
using System.Collections;

public class MapUnlockWindow : MonoBehaviour {
	const string GEM_NUM_SPRITE = "number21_";
	const float GEM_NUM_WIDTH = 18.5f;
	const string STAR_NUM_SPRITE = "number16_n";
	const float STAR_NUM_WIDTH = 15.5f;
	
	static System.Action<bool> completeCallback;
	
	static GameObject objInstance;
	
	tk2dSprite[] spriteGemPriceNums;
	tk2dSprite[] spriteRemainStarNums;
	numsDsp numMaxStar;
	numsDsp numNowStar;
	
	// 开启窗口 ( 参数为 true 表示点击了确定 )
	public static void StartMapUnlockWindow(System.Action<bool> callback = null) {
		completeCallback = callback;
		objInstance = (GameObject)Instantiate(Resources.Load("UIPrefabs/MapUnlockWindow"));
	}
	
	// 关闭窗口
	static void Close() {
		Destroy(objInstance);
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	// 初始化组件
	void Start() {
		spriteGemPriceNums = new tk2dSprite[4];
		spriteRemainStarNums = new tk2dSprite[4];
		for (int i = 0; i < 4; i++) {
			spriteRemainStarNums[i] = transform.Find("text/numStar/num" + (i + 1).ToString()).GetComponent<tk2dSprite>();
			spriteGemPriceNums[i] = transform.Find("confirmBtn/numPrice/num" + (i + 1).ToString()).GetComponent<tk2dSprite>();
		}
		numMaxStar = transform.Find("star/numStar/numRight").GetComponent<numsDsp>();
		numNowStar = transform.Find("star/numStar/numLeft").GetComponent<numsDsp>();
		
		// Integer division gives 80 stars per full block of 30 from GetMaxLockLevel. For example,
		// 95 gives 95/30 = 3, and 3*80 = 240. With 200 stars owned, the window shows 40 missing
		// and a price of 80.
		int maxStarCount = GameDate.GetMaxLockLevel()/30*80;
		int starCount = GameDate.GetAllStarCount();
		
		numMaxStar.SetNumsArrFromHighToLow(maxStarCount, false);
		numNowStar.SetNumsArr(starCount);
		
		SetNumArrayMiddle(spriteRemainStarNums, maxStarCount - starCount, STAR_NUM_SPRITE, STAR_NUM_WIDTH);
		SetNumArrayMiddle(spriteGemPriceNums, (maxStarCount - starCount)*2, GEM_NUM_SPRITE, GEM_NUM_WIDTH);
	}

//*************************************************************
// 设置数字数组显示 ( 让数字居中对齐显示 )
	void SetNumArrayMiddle(tk2dSprite[] sprites,int num,string numPrefix,float charWidth) {
		// The clamp keeps the text to at most four digits, one per sprite. A negative remainder,
		// meaning more stars than the total, shows 0.
		num = Mathf.Clamp( num , 0 , 9999);
		string numberStr = num.ToString();
		for (int i = 0; i < sprites.Length; i++)
		{
			if (i >= numberStr.Length)
			{
				sprites[i].gameObject.SetActive(false);
				continue;
			}
			sprites[i].gameObject.SetActive(true);
			sprites[i].SetSprite(numPrefix+numberStr[i]);
			Vector3 lp = sprites[i].transform.localPosition;
			// This centres the digits in four slots. Two digits move right by one slot, so with
			// width 15.5 they sit at x = 15.5 and 31. Four digits start at 0.
			lp.x = ( (4 - numberStr.Length) / 2.0f + i ) * charWidth;
			sprites[i].transform.localPosition = lp;
		}
	}

	IEnumerator WaitDo(float duration, System.Action action) {
		yield return new WaitForSeconds(duration);
		action();
	}
	
	//确定按钮被点击 ( 带有延迟 )
	void ConfirmBtnClicked() {
		StartCoroutine( WaitDo(0.15f , () => {
			// The callback is cleared before closing, so a second click queued during the delay
			// finds null and does nothing.
			if (completeCallback!=null) {
				completeCallback(true);
				completeCallback = null;
				Close();
			}
		} ) );
	}

	// 关闭按钮被点击 ( 带有延迟 )
	void CloseBtnClicked() {
		StartCoroutine( WaitDo( 0.15f , () => {
			if (completeCallback!=null) {
				completeCallback(false);
				completeCallback = null;
				Close();
			}
		} ) );
	}
}
