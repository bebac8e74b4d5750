/*
 * Shows the reward props for the current big level on the game ready screen. InitSelf hides every
 * icon slot, then fills slots in order from the reward list tied to the level's reward id. Each
 * filled slot shows the prop sprite and its count as text.
 */
using UnityEngine;

public class topStarRewardPartInGameReady : MonoBehaviour {

	/// <summary>
	/// Holds -999 until InitSelf copies the big level index.
	/// </summary>
	public int currBigLvNo = -999;
	
	public GameObject [] icoObjArr_tsrp;
	public GameObject [] numsObjArr_tsrp;
	
	
	public void InitSelf ()
	{
		currBigLvNo = GameDate.bigLevelIndex;
			
		// Hiding comes first, so slots past the end of the reward list stay hidden.
		HideAllIcoArr ();
		InitIcosAndNums ();
	}
	
	void HideAllIcoArr ()
	{
		
		for (int i = 0; i < icoObjArr_tsrp.Length; i++) {
			icoObjArr_tsrp [i].SetActive (false);
		}
		
	}
	
	void InitIcosAndNums ()
	{
		
		int samsungRewardID = LevelMapData.Instance.getSamsungRewardId (currBigLvNo);
		int samsungRewardPropDsplayLength = SamsungRewardBaseData.Instance.getSamsungRewardPropCount (samsungRewardID);

		
		int i = 0;

		foreach (SamsungRewardProp srp in SamsungRewardBaseData.Instance.getSamsungRewardProp(samsungRewardID))
		{
			
			// Only the first entries up to the reported count are shown, so a count of 2 with 3
			// props shows two slots and hides the third.
			if (i < samsungRewardPropDsplayLength) {
				
				icoObjArr_tsrp [i].SetActive (true);

				int propNo = srp.id;
				int propNums = srp.num;
				
				
				string spt_name = GameDate.GetPropSptName (propNo);
				icoObjArr_tsrp [i].GetComponent<tk2dSprite> ().spriteId = icoObjArr_tsrp [i].GetComponent<tk2dSprite> ().GetSpriteIdByName (spt_name);
				
				numsObjArr_tsrp [i].GetComponent<TextMesh> ().text = propNums.ToString ();
				
			} else {
				
				icoObjArr_tsrp [i].SetActive (false);
					
			}
			
			
			i++;
		}	
			
	}
	
}
