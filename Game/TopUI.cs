/*
 * Shows gem, power and nutrient counts in a top bar, read from BagControls and GameDate. Start
 * looks up each number child and leaves it null when the prefab lacks it, so every update method
 * checks for null. Power and its countdown refresh once per second from Update; gems and nutrient
 * refresh only when the owner calls UpdateGem, UpdateNutrient or the Manual setters. The three
 * public actions let the owning menu decide what the add buttons do.
 */
using UnityEngine;
using System;

public class TopUI : MonoBehaviour
{
	/////////////////////////////////////////////////////////
	//static area.
	/////////////////////////////////////////////////////////
	const float POWER_REFRESH_RATE = 1f;
	
	/////////////////////////////////////////////////////////
	//dynamic area.
	/////////////////////////////////////////////////////////
	float lastRefreshTime;
	numsDsp numGem;
	numsDsp numPower;
	numsDsp numTotalPower;
	numsDsp numNutrient;
	tk2dSprite[] numTimes;
	GameObject objTime;
	public Action addGemAction;
	public Action addPowerAction;
	public Action addNutrientAction;

	void Start () 
	{
		// Keeps the bar's z depth but pins it to x = 0, y = 0.
		transform.position = new Vector3(0, 0, transform.position.z);
		Transform t;
		t = transform.Find("gemboard/numGem");
		if(t != null) numGem = t.GetComponent<numsDsp>();
		t = transform.Find("healboard/numPower");
		if(t != null) numPower = t.GetComponent<numsDsp>();
		t = transform.Find("healboard/staticNum/numTotalPower");
		if(t != null) numTotalPower = t.GetComponent<numsDsp>();
		t = transform.Find ("nutrientboard/numNutrient");
		if(t!=null)
		numNutrient = t.GetComponent<numsDsp> ();
		// Always allocated, but filled only when the Time child exists; UpdatePower reads it only
		// in that case.
		numTimes = new tk2dSprite[4];
		t = transform.Find("healboard/Time");
		if(t != null)
		{
			objTime = transform.Find("healboard/Time").gameObject;
			for(int i = 0; i < 4; ++i)
				numTimes[i] = transform.Find("healboard/Time/num" + (i+1)).GetComponent<tk2dSprite>();
		}
		
		UpdateGem();
		UpdateNutrient ();
	}
	
	void Update () 
	{
		// lastRefreshTime starts at 0, so the first power refresh happens once Time.time reaches
		// one second.
		if(Time.time - lastRefreshTime >= POWER_REFRESH_RATE)
		{
			lastRefreshTime = Time.time;
			UpdatePower();
		}
	}
	void UpdatePower()
	{
		
		if(numPower != null)
		{
			numPower.SetNumsArr(GameDate.GetCurrPower());
		}
		
		if(numTotalPower != null)
		{
			int num = GameDate.GetTotalPower();
			// The total is displayed capped at 99.
			num = num > 99 ? 99 : num;
			numTotalPower.SetNumsArrFromHighToLow(num, false);
		}
		if(objTime != null)
		{
			if(GameDate.GetCurrPower() < GameDate.MaxPower)
			{
				objTime.SetActive(true);
				// Splits seconds into mm:ss digit sprites: for 754 seconds, 754 / 60 = 12 minutes
				// gives digits 1 and 2, and the remaining 34 seconds give 3 and 4.
				int time = GameDate.GetTimeForRecoverPower();
				int first = time/60/10;
				int second = time/60%10;
				int third = (time - (first*10+second)*60)/10;
				int fourth = time - (first*10+second)*60 - third*10;
				
				string s1 = "number4_" + first;
				string s2 = "number4_" + second;
				string s3 = "number4_" + third;
				string s4 = "number4_" + fourth;
				
				numTimes[0].SetSprite(s1);
				numTimes[1].SetSprite(s2);
				numTimes[2].SetSprite(s3);
				numTimes[3].SetSprite(s4);
			}
			else if(GameDate.GetCurrPower() >= GameDate.MaxPower && GameDate.GetLastUsefulTimeForInfinitePower() > 0)
			{
				objTime.SetActive(true);
				int time = GameDate.GetLastUsefulTimeForInfinitePower();
				int first = time/60/10;
				int second = time/60%10;
				int third = (time - (first*10+second)*60)/10;
				int fourth = time - (first*10+second)*60 - third*10;
				
				string s1 = "number4_" + first;
				string s2 = "number4_" + second;
				string s3 = "number4_" + third;
				string s4 = "number4_" + fourth;
				
				numTimes[0].SetSprite(s1);
				numTimes[1].SetSprite(s2);
				numTimes[2].SetSprite(s3);
				numTimes[3].SetSprite(s4);
			}
			else
			{
				objTime.SetActive(false);
			}
		}
	}
	public void UpdateGem()
	{
		if(numGem != null)
		{
			numGem.SetNumsArr(BagControls.getBagData(PropBaseDataClass.PropID.gemStone));
		}
	}
	public void UpdateNutrient()
	{
		if (numNutrient != null)
		{
			int num = BagControls.getBagData (PropBaseDataClass.PropID.allYf);
			// Nutrient is shown capped at the _limitOwn of prop data 100; ManualSetNutrient
			// applies the same cap.
			int own = PropBaseDataClass.Instance.getPropData (100)._limitOwn;
			num = num > own ? own : num;
			numNutrient.SetNumsArr (num);
		}
	}
	
	/// <summary>
	/// Shows a given value instead of the bag count until the next UpdateGem.
	/// </summary>
	public void ManualSetGem(int num)
	{
		if(numGem != null)
		{
			numGem.SetNumsArr(num);
		}	
	}
	public void ManualSetNutrient(int num)
	{
		if(numNutrient != null)
		{
			int cnum = num;
			int own = PropBaseDataClass.Instance.getPropData (100)._limitOwn;
			cnum = cnum > own ? own : cnum;
			numNutrient.SetNumsArr (cnum);
		}
	}

	void AddGemBtnClicked()
	{
		if (addGemAction != null) {
			addGemAction();
		}
	}
	
	void AddPowerBtnClicked()
	{
		if (addPowerAction != null) {
			addPowerAction();
		}
	}

	void AddNutrientClicked()
	{
		if (addNutrientAction != null) {
			addNutrientAction();
		}
	}
}
