/*
 * Shows the selected level's targets on the game ready screen. InitSelf records the big level
 * index and picks which panel to show from GameTargetDate.oneSelectLevelTargetNums. That count
 * selects one of four panels holding one to four targets, or the score panel alone when it is
 * zero. Each icon sprite and number in the chosen panel is then filled from GameTargetDate by slot
 * index. UpdateTargets refills icons and numbers without changing which panels are visible, so
 * InitSelf must run first for the right panel to show.
 */
using UnityEngine;

public class targetPartInGameReady : MonoBehaviour {
	
	public GameObject t4MenuObj;
	public GameObject t3MenuObj;
	public GameObject t2MenuObj;
	public GameObject t1MenuObj;
	public GameObject tScoreObj;
	public GameObject tScoreNumObj;
	
//	t4
	public GameObject[] icoObjArr_t4Menu;
	public GameObject[] numsObjArr_t4Menu;
//	t3
	public GameObject[] icoObjArr_t3Menu;
	public GameObject[] numsObjArr_t3Menu;
//	t2
	public GameObject[] icoObjArr_t2Menu;
	public GameObject[] numsObjArr_t2Menu;
//	t1
	public GameObject[] icoObjArr_t1Menu;
	public GameObject[] numsObjArr_t1Menu;
	
	/// <summary>
	/// False while InitSelf runs and true once it ends.
	/// </summary>
	public bool hasInit;
	public int currBigLvNo;
	
	
	public void InitSelf ()
	{
		hasInit = false;
		// Only recorded here; nothing in this class reads it later.
		currBigLvNo = GameDate.bigLevelIndex;
		
		// Panels must be chosen before filling, since InitIcos and InitNums fill only the array
		// that matches the count.
		ShowUsefulTargetObjs ();
		InitIcos (GameTargetDate.oneSelectLevelTargetNums);
		InitNums (GameTargetDate.oneSelectLevelTargetNums);
		
		hasInit = true;
	}
	
	public void UpdateTargets ()
	{
		// Reads the same target count again, so a changed count fills a panel that may still be
		// hidden.
		InitIcos (GameTargetDate.oneSelectLevelTargetNums);
		InitNums (GameTargetDate.oneSelectLevelTargetNums);
	}
	
	/// <summary>
	/// Exactly one numbered panel is shown for counts 1 to 4; any other nonzero count changes
	/// nothing.
	/// </summary>
	void ShowUsefulTargetObjs ()
	{
		int targetNums = GameTargetDate.oneSelectLevelTargetNums;
		int targetScore = GameTargetDate.oneSelectLevelTargetScore;
		
		// With no targets all four panels hide and the score panel shows the target score, even
		// when it is zero.
		if (targetNums == 0) {
			t1MenuObj.SetActive (false);
			t2MenuObj.SetActive (false);
			t3MenuObj.SetActive (false);
			t4MenuObj.SetActive (false);
			
			tScoreObj.SetActive (true);
			tScoreNumObj.GetComponent<numsDsp> ().SetNumsArrFromHighToLow (targetScore, false);
			
			return;
		} else if (targetNums == 1) {
			t1MenuObj.SetActive (true);
			t2MenuObj.SetActive (false);
			t3MenuObj.SetActive (false);
			t4MenuObj.SetActive (false);

			tScoreObj.SetActive (false);
			
			// With targets, the score panel also shows when the score is above zero; for example,
			// 2 targets and a score of 3000 show panel t2 and a score panel reading 3000.
			if (targetScore > 0) {
				tScoreObj.SetActive (true);
				tScoreNumObj.GetComponent<numsDsp> ().SetNumsArrFromHighToLow (targetScore, false);
			}
			
		} else if (targetNums == 2) {
			t1MenuObj.SetActive (false);
			t2MenuObj.SetActive (true);
			t3MenuObj.SetActive (false);
			t4MenuObj.SetActive (false);
			
			tScoreObj.SetActive (false);
			
			if (targetScore > 0) {
				tScoreObj.SetActive (true);
				tScoreNumObj.GetComponent<numsDsp> ().SetNumsArrFromHighToLow (targetScore, false);
			}
			
		} else if (targetNums == 3) {
			t1MenuObj.SetActive (false);
			t2MenuObj.SetActive (false);
			t3MenuObj.SetActive (true);
			t4MenuObj.SetActive (false);
			
			tScoreObj.SetActive (false);
			
			if (targetScore > 0) {
				tScoreObj.SetActive (true);
				tScoreNumObj.GetComponent<numsDsp> ().SetNumsArrFromHighToLow (targetScore, false);
			}
			
		} else if (targetNums == 4) {
			t1MenuObj.SetActive (false);
			t2MenuObj.SetActive (false);
			t3MenuObj.SetActive (false);
			t4MenuObj.SetActive (true);
			
			tScoreObj.SetActive (false);
			
			if (targetScore > 0) {
				tScoreObj.SetActive (true);
				tScoreNumObj.GetComponent<numsDsp> ().SetNumsArrFromHighToLow (targetScore, false);
			}
			
		}
	}

	
	
	/// <summary>
	/// The icon array is chosen by the count, and each slot index i takes the icon name for target
	/// i, which is looked up in that sprite's own collection.
	/// </summary>
	void InitIcos (int targetNums)
	{
		// Role and non-role targets both get a scale of 0.6 on each axis.
		Vector3 yanColor_black_scale = new Vector3 (0.6f, 0.6f, 0.6f);
		Vector3 yanColor_white_scale = new Vector3 (0.6f, 0.6f, 0.6f);
		
		if (targetNums == 4) {
			// Loops over the array length, not the target count, so every slot of the chosen array
			// is filled.
			for (int i = 0; i < icoObjArr_t4Menu.Length; i++) {
				
				string ico_spt_name = GameTargetDate.GetTargetIcoName (i);
				icoObjArr_t4Menu [i].GetComponent<tk2dSprite> ().spriteId = icoObjArr_t4Menu [i].GetComponent<tk2dSprite> ().GetSpriteIdByName (ico_spt_name);
				
				if (GameTargetDate.IsRoleTarget (i)) {
					icoObjArr_t4Menu [i].GetComponent<tk2dSprite> ().scale = yanColor_black_scale;
				} else {
					icoObjArr_t4Menu [i].GetComponent<tk2dSprite> ().scale = yanColor_white_scale;
				}
				
			}
		} else if (targetNums == 3) {
			for (int i = 0; i < icoObjArr_t3Menu.Length; i++) {
				
				string ico_spt_name = GameTargetDate.GetTargetIcoName (i);
				icoObjArr_t3Menu [i].GetComponent<tk2dSprite> ().spriteId = icoObjArr_t3Menu [i].GetComponent<tk2dSprite> ().GetSpriteIdByName (ico_spt_name);
				
				if (GameTargetDate.IsRoleTarget (i)) {
					icoObjArr_t3Menu [i].GetComponent<tk2dSprite> ().scale = yanColor_black_scale;
				} else {
					icoObjArr_t3Menu [i].GetComponent<tk2dSprite> ().scale = yanColor_white_scale;
				}
				
			}
		} else if (targetNums == 2) {
			for (int i = 0; i < icoObjArr_t2Menu.Length; i++) {
				
				string ico_spt_name = GameTargetDate.GetTargetIcoName (i);
				icoObjArr_t2Menu [i].GetComponent<tk2dSprite> ().spriteId = icoObjArr_t2Menu [i].GetComponent<tk2dSprite> ().GetSpriteIdByName (ico_spt_name);
				
				if (GameTargetDate.IsRoleTarget (i)) {
					icoObjArr_t2Menu [i].GetComponent<tk2dSprite> ().scale = yanColor_black_scale;
				} else {
					icoObjArr_t2Menu [i].GetComponent<tk2dSprite> ().scale = yanColor_white_scale;
				}
				
				
			}
		} else if (targetNums == 1) {
			for (int i = 0; i < icoObjArr_t1Menu.Length; i++) {
				
				string ico_spt_name = GameTargetDate.GetTargetIcoName (i);
				icoObjArr_t1Menu [i].GetComponent<tk2dSprite> ().spriteId = icoObjArr_t1Menu [i].GetComponent<tk2dSprite> ().GetSpriteIdByName (ico_spt_name);
				
				if (GameTargetDate.IsRoleTarget (i)) {
					icoObjArr_t1Menu [i].GetComponent<tk2dSprite> ().scale = yanColor_black_scale;
				} else {
					icoObjArr_t1Menu [i].GetComponent<tk2dSprite> ().scale = yanColor_white_scale;
				}
				
				
			}
		}
	}
	
	/// <summary>
	/// Writes each target's number into the matching slot of the array chosen by the count, in the
	/// same slot order as InitIcos.
	/// </summary>
	void InitNums (int targetNums)
	{
		if (GameTargetDate.SeltLevelTargetToPlay.scoreTarget != null) {
			int socreTargetScore = GameTargetDate.SeltLevelTargetToPlay.scoreTarget.score;
		}
		
		if (targetNums == 4) {
			for (int i = 0; i < numsObjArr_t4Menu.Length; i++) {
				
				int num_name = GameTargetDate.GetOneTargetNumsName (i);
				// The number from GetOneTargetNumsName(i) is shown through numsDsp.
				numsObjArr_t4Menu [i].GetComponent<numsDsp> ().SetNumsArrFromHighToLow (num_name, false);
				
			}
		} else if (targetNums == 3) {
			for (int i = 0; i < numsObjArr_t3Menu.Length; i++) {
				
				int num_name = GameTargetDate.GetOneTargetNumsName (i);
				numsObjArr_t3Menu [i].GetComponent<numsDsp> ().SetNumsArrFromHighToLow (num_name, false);
				
			}
		} else if (targetNums == 2) {
			for (int i = 0; i < numsObjArr_t2Menu.Length; i++) {
				
				int num_name = GameTargetDate.GetOneTargetNumsName (i);
				numsObjArr_t2Menu [i].GetComponent<numsDsp> ().SetNumsArrFromHighToLow (num_name, false);
				
			}
		} else if (targetNums == 1) {
			for (int i = 0; i < numsObjArr_t1Menu.Length; i++) {
				
				int num_name = GameTargetDate.GetOneTargetNumsName (i);
				numsObjArr_t1Menu [i].GetComponent<numsDsp> ().SetNumsArrFromHighToLow (num_name, false);
				
			}
		}
	}

	
}
