/*
 * Runs a three-tab bag screen and also provides static reads and writes of item counts kept in
 * PlayerPrefs. Start may first run a one-time tutorial, then opens the Prop tab, anchors the back
 * button to the camera and hooks the top bar's shop actions. loadCurLableInfo shows one tab's
 * label and container, creates one tile per item whose count is nonzero, places it in a two-row
 * grid and then pushes each count into its tile. The static getBagData, setBagData and
 * updateBagData route an id to one of four PlayerPrefs keys; three keys hold "id,count|id,count"
 * strings parsed by getBagDataForPlayerPrefs and setBagDataForPlayerPrefs, and the fourth holds a
 * plain int. The isLoad PlayerPrefs flags, reset by initSelf, let the Nutrient and Other tabs
 * reuse tiles already built, while Prop tiles are rebuilt on every load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BagControls : MonoBehaviour
{
	/// <summary>
	/// Signature of closeMenuBtnEvent, which btnBackPressed raises just before this object destroys
	/// itself.
	/// </summary>
	public delegate void closeMenuBtnHandleEvent ();

	/// <summary>
	/// Equals the number of ids in nutrient and the literal loop bound used for that tab in
	/// loadCurLableInfo.
	/// </summary>
	public const int YF_typeNum = 8;

	/// <summary>
	/// Equals the number of ids in Prop and the loop bound used for the Prop tab.
	/// </summary>
	public const int battleProp_typeNum = 4;

	public const int SP_typeNum = 4;

	public const int radarNeedSP_Num = 10;

	public const int bombNeedSP_Num = 10;

	public const int stepNumNeedSP_Num = 10;

	public const int changePositionNeedSP_Num = 10;

	public const int torchNeedSP_Num = 10;

	/// <summary>
	/// Tab containers indexed by the curLabel value (0 Nutrient, 1 Prop, 2 Other); mutexGameObject
	/// keeps exactly one active, so at least three entries are needed.
	/// </summary>
	public GameObject[] obj_parent;

	/// <summary>
	/// Highlight objects per tab with the same indexing; index 2 is also moved in z and position by
	/// the tutorial steps.
	/// </summary>
	public GameObject[] obj_ChooseLabel;

	public GameObject btnBack;

	public GameObject obj_notChooseLabel;

	/// <summary>
	/// Indexed by position in nutrient, not by display slot, so entries for ids with a zero count
	/// at build time stay null.
	/// </summary>
	private GameObject[] objnutrient = new GameObject[8];

	/// <summary>
	/// Same indexing as Prop; every Prop tab load destroys these and fills them again.
	/// </summary>
	private GameObject[] objprop = new GameObject[4];

	/// <summary>
	/// Same indexing as other; destroySingleBagSP destroys entries here when a tile reports its id.
	/// </summary>
	private GameObject[] objother = new GameObject[5];

	/// <summary>
	/// Grid origin. Tile number n (1-based count of nonzero items so far) sits at x = -16 + 121*n
	/// for n 1 to 4, and at x = -16 + 121*(n-4) with y lowered by 109 for n 5 to 8. Example: the
	/// fifth tile lands at (105, -425, -4). A ninth tile would get no position at all.
	/// </summary>
	private Vector3 singleObjFirstPosition = new Vector3(-16f, -316f, -4f);

	private float singleObjSpacing_horizontal = 121f;

	private float singleObjSpacing_vertical = -109f;

	/// <summary>
	/// Order here is both the display order of the Nutrient tab and the index into objnutrient.
	/// </summary>
	private PropBaseDataClass.PropID[] nutrient = new PropBaseDataClass.PropID[]
	{
		PropBaseDataClass.PropID.FanqieYF,
		PropBaseDataClass.PropID.TudouYF,
		PropBaseDataClass.PropID.LuoboYF,
		PropBaseDataClass.PropID.YangcongYF,
		PropBaseDataClass.PropID.MoguYF,
		PropBaseDataClass.PropID.WandouYF,
		PropBaseDataClass.PropID.QieziYF,
		PropBaseDataClass.PropID.LajiaoYF
	};

	/// <summary>
	/// radar is stored under the same key as these four but has no entry here, so it never gets a
	/// tile in this tab.
	/// </summary>
	private PropBaseDataClass.PropID[] Prop = new PropBaseDataClass.PropID[]
	{
		PropBaseDataClass.PropID.bomb,
		PropBaseDataClass.PropID.stepNum,
		PropBaseDataClass.PropID.changePosition,
		PropBaseDataClass.PropID.torch
	};

	/// <summary>
	/// Five ids matched one to one with objother; destroySingleBagSP searches this list for the
	/// reported id.
	/// </summary>
	private PropBaseDataClass.PropID[] other = new PropBaseDataClass.PropID[]
	{
		PropBaseDataClass.PropID.raderSP,
		PropBaseDataClass.PropID.bombSP,
		PropBaseDataClass.PropID.stepNumSP,
		PropBaseDataClass.PropID.changePositionSP,
		PropBaseDataClass.PropID.torchSP
	};

	/// <summary>
	/// Static, so it is shared by every instance; Start resets it to Prop.
	/// </summary>
	public static BagControls.curLabel currentOpenLabel;

	/// <summary>
	/// Indices 0 to 2 name keys holding "id,count" lists, index 3 names a key holding a single int.
	/// </summary>
	private static string[] PlayerPrefs_Name = new string[]
	{
		"YF",
		"BATTLEPROP",
		"SUIPIAN",
		"AllYF"
	};

	/// <summary>
	/// Lower clamp applied by setBagDataForPlayerPrefs to list counts.
	/// </summary>
	public static int minLimit = 0;
	/// <summary>
	/// Tutorial step shared across instances: -1 when no tutorial ran, 1 once Start has built the
	/// overlay, 2 after the Other tab is pressed at step 1, 6 after bagTutorial_6.
	/// </summary>
	public static int bagTutorialIndex = -1;

	/// <summary>
	/// Found inside the tutorial prefab and only assigned when the tutorial runs;
	/// other_LablePressed touches them only at step 1, and bagTutorial_6 is only subscribed in that
	/// same case.
	/// </summary>
	private GameObject fingerObj;
	private GameObject textShow;

	private GameObject topui;

	/// <summary>
	/// Invoked without a null check in btnBackPressed, so a subscriber has to be attached before
	/// the back button can be pressed.
	/// </summary>
	public event BagControls.closeMenuBtnHandleEvent closeMenuBtnEvent;

	/// <summary>
	/// The tutorial branch runs only when the passed-level check hits exactly and the completion
	/// flag is still 0; either way the screen then opens on the Prop tab.
	/// </summary>
	private void Start()
	{
		// Adds one to the passed count, so the check against 23 fires when 22 big levels have been
		// passed.
		int playerHasFinishedLvNums = GameDate.GetHasPassedBigLvNums() + 1;

		if (playerHasFinishedLvNums == 23) {
			// This key must match the one written in bagTutorial_6 character for character, or the
			// tutorial would repeat on every open.
			if (UnityEngine.PlayerPrefs.GetInt ("iscompletedBagTutorila", 0) == 0) {
				// Raises raderSP to 10 so the tutorial has pieces to act on; a larger existing
				// count is left alone, and the write still goes through the _limitOwn clamp.
				if (BagControls.getBagData (PropBaseDataClass.PropID.raderSP) < 10) {
					BagControls.setBagData (PropBaseDataClass.PropID.raderSP, 10);
				}
				bagTutorialIndex = 0;
				GameObject tutorialObj = (GameObject)Instantiate (Resources.Load ("tutorialPfb"));
				tutorialObj.name = "tutorialPfb";
				fingerObj = tutorialObj.transform.Find ("finger").gameObject;
				textShow = tutorialObj.transform.Find ("TeachBoardSmall").gameObject;
				textShow.SetActive (true);

				// These z values layer the overlay (-18), the chosen Other label (-16) and the
				// unchosen labels (-15) against each other; changing one can change which draws
				// over which.
				fingerObj.transform.localPosition = new Vector3 (101, 143, -11);
				textShow.transform.localPosition = new Vector3 (1, -41, 0);
				tutorialObj.transform.localPosition =
                    new Vector3 (tutorialObj.transform.localPosition.x,
                    tutorialObj.transform.localPosition.y, -18);
				obj_notChooseLabel.transform.localPosition =
                    new Vector3 (obj_notChooseLabel.transform.localPosition.x,
                    obj_notChooseLabel.transform.localPosition.y, -15);
				obj_ChooseLabel [2].transform.localPosition = new Vector3 (obj_ChooseLabel [2].transform.localPosition.x,
                    obj_ChooseLabel [2].transform.localPosition.y, -16);

				tutorialObj.transform.parent = gameObject.transform;

				// The animated finger is parented under fingerObj at local zero so every later
				// move of fingerObj carries the animation with it.
				GameObject fingerObj1 = (GameObject)Instantiate (Resources.Load ("spinePrefabs/PC_Teach"));
				fingerObj1.SetActive (true);
				fingerObj1.transform.parent = fingerObj.transform;
				fingerObj1.transform.localPosition = new Vector3 (0, 0, 0);

				fingerObj1.GetComponent<SpineAnimation> ().Play ("finger01", true, true);
				textShow.transform.FindChild ("buttonBoard").gameObject.SetActive (false);
				GameDate.SetOneTextMesh (
                    textShow.transform.FindChild ("wordsBoard").FindChild ("words_boardSmall").GetComponent<TextMesh> (),
                    teachWord.dianJiSuiPianFenYe_114, 19);

				bagTutorialIndex = 1;

				// Completion is driven by the prefab: bagTutorial_6 runs when it raises
				// finallyTutorialEvent.
				tutorialObj.GetComponent<tutorialPfb> ().finallyTutorialEvent += bagTutorial_6;
			}
		}

		currentOpenLabel = BagControls.curLabel.Prop;

		// initSelf resets the tile-built flags before the first tab load; the order matters
		// because loadCurLableInfo reads those flags.
		this.initSelf ();

		this.setBtnBackAnchor ();

		// Each of the three top bar actions leaves the bag for a shop page and destroys this
		// object.
		topui = gameObject.transform.FindChild ("TopUI_bycsf").gameObject;
		topui.GetComponent<TopUI> ().addGemAction += addGems;
		topui.GetComponent<TopUI> ().addPowerAction += addPower;
		topui.GetComponent<TopUI> ().addNutrientAction += addNutrient;
	}

	/// <summary>
	/// Last tutorial step: brings the back button forward in z and points the finger at it, then
	/// records completion both in the PlayerPrefs flag read by Start and in tutorialData.
	/// </summary>
	public void bagTutorial_6()
	{
		btnBack.transform.localPosition = new Vector3 (btnBack.transform.localPosition.x,
		                                               btnBack.transform.localPosition.y, -12);
		// Reparenting to this object puts the finger in the same local space as btnBack, so the
		// offset works: a button at (x, y) puts the finger at (x+58, y+53, -13).
		fingerObj.transform.parent = gameObject.transform;
		fingerObj.transform.localPosition = new Vector3 (btnBack.transform.localPosition.x + 58f,
		                                                btnBack.transform.localPosition.y + 53, -13);
		bagTutorialIndex = 6;

		UnityEngine.PlayerPrefs.SetInt ("iscompletedBagTutorila", 1);

		tutorialData.SetHasFinishOneTutorialSign(tutorialData.TutorialType.ToTapBeiBaoBtnForExchangePiecePropWhenPassBigLv22);
	}

	/// <summary>
	/// Destroying this screen and then unloading unused assets lets the tiles' resources be
	/// released once the shop is shown.
	/// </summary>
	private void addGems()
	{
		mainMenu.Instance.SetBigLvSceneStateShowShopAddIapPage ();

		Destroy (gameObject);
		Resources.UnloadUnusedAssets ();
	}

	private void addPower()
	{
		mainMenu.Instance.SetBigLvSceneStateShowShopAddPowerPage ();

		Destroy (gameObject);
		Resources.UnloadUnusedAssets ();
	}

	/// <summary>
	/// Opens the same shop page as addGems.
	/// </summary>
	private void addNutrient()
	{
		mainMenu.Instance.SetBigLvSceneStateShowShopAddIapPage ();

		Destroy (gameObject);
		Resources.UnloadUnusedAssets ();
	}

	/// <summary>
	/// Looks the camera up by its root path "/tk2dCamera"; a camera object with another name or
	/// parent would not be found.
	/// </summary>
	private void setBtnBackAnchor()
	{
		GameObject gameObject = GameObject.Find("/tk2dCamera");
		this.btnBack.GetComponent<tk2dCameraAnchor>().AnchorCamera = gameObject.GetComponent<Camera>();
	}

	private void setTopUIAnchor()
	{
		GameObject gameObject = GameObject.Find("/tk2dCamera");
		topui.GetComponent<tk2dCameraAnchor> ().AnchorCamera = gameObject.GetComponent<Camera> ();
	}

	/// <summary>
	/// The isLoad flags live in PlayerPrefs and so outlast this instance; without this reset a new
	/// bag would skip building the Nutrient and Other tiles and then read empty slots in
	/// objnutrient and objother.
	/// </summary>
	private void initSelf()
	{
		UnityEngine.PlayerPrefs.SetInt("isLoadOther", 0);
		UnityEngine.PlayerPrefs.SetInt("isLoadProp", 0);
		UnityEngine.PlayerPrefs.SetInt("isLoadNutrient", 0);

		this.loadCurLableInfo(BagControls.currentOpenLabel);
	}

	/// <summary>
	/// Shows one tab and fills it in two passes: the first creates and places a tile per nonzero
	/// count, the second pushes the current count into each tile through setSingleBagData. A
	/// curLabel value without a branch (none) changes nothing.
	/// </summary>
	private void loadCurLableInfo(BagControls.curLabel _curLabel)
	{
		// Counts nonzero items met so far in this call, giving each new tile its 1-based grid
		// slot.
		int num = 0;

		if (_curLabel == BagControls.curLabel.Nutrient)
		{
			this.mutexGameObject(this.obj_ChooseLabel, 0);
			this.mutexGameObject(this.obj_parent, 0);
			// Nutrient tiles are built only once per instance; later loads just run the refresh
			// pass below.
			if (UnityEngine.PlayerPrefs.GetInt("isLoadNutrient") == 0)
			{
				for (int i = 0; i < 8; i++)
				{
					int bagData = BagControls.getBagData(this.nutrient[i]);
					if (bagData != 0)
					{
						num++;
						GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Bag/Single_Nutrient_show"));
						gameObject.transform.parent = this.obj_parent[0].transform;
						// Example: if only the second and fourth ids are nonzero, they take slots
						// 1 and 2 at x = 105 and x = 226, both at y = -311.
						if (num >= 1 && num <= 4)
						{
							gameObject.transform.localPosition = this.singleObjFirstPosition + new Vector3(this.singleObjSpacing_horizontal * (float)num, 5f, 0f);
						}
						else if (num >= 5 && num <= 8)
						{
							gameObject.transform.localPosition = this.singleObjFirstPosition + new Vector3(this.singleObjSpacing_horizontal * (float)(num - 4), this.singleObjSpacing_vertical, 0f);
						}
						// Stored by id index i, not by slot num, so the refresh pass can reach it
						// with the same index.
						this.objnutrient[i] = gameObject;
					}
				}
				UnityEngine.PlayerPrefs.SetInt("isLoadNutrient", 1);
			}
			for (int j = 0; j < 8; j++)
			{
				int bagData2 = BagControls.getBagData(this.nutrient[j]);
				if (bagData2 != 0)
				{
					this.objnutrient[j].GetComponent<SingleBagShowControl>().setSingleBagData(this.nutrient[j], bagData2, 0);
				}
			}
		}
		else if (_curLabel == BagControls.curLabel.Prop)
		{
			this.mutexGameObject(this.obj_ChooseLabel, 1);
			this.mutexGameObject(this.obj_parent, 1);

			// Removing the previous tiles first lets the rebuild below reflect counts changed
			// since the last load without duplicating tiles.
			foreach(GameObject obj in objprop)
			{
				Destroy(obj);
			}
			
			for (int l = 0; l < 4; l++)
			{
				int bagData3 = BagControls.getBagData(this.Prop[l]);
				if (bagData3 != 0)
				{
					num++;
					GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Bag/Single_Nutrient_show"));
					gameObject2.transform.parent = this.obj_parent[1].transform;
					// Each Prop tile is named after its PropID text.
					gameObject2.gameObject.name = Prop[l].ToString();
					if (num >= 1 && num <= 4)
					{
						gameObject2.transform.localPosition = this.singleObjFirstPosition + new Vector3(this.singleObjSpacing_horizontal * (float)num, 5f, 0f);
					}
					else if (num >= 5 && num <= 8)
					{
						gameObject2.transform.localPosition = this.singleObjFirstPosition + new Vector3(this.singleObjSpacing_horizontal * (float)(num - 4), this.singleObjSpacing_vertical, 0f);
					}
					this.objprop[l] = gameObject2;
				}
			}
			UnityEngine.PlayerPrefs.SetInt("isLoadProp", 1);
			for (int m = 0; m < 4; m++)
			{
				int bagData4 = BagControls.getBagData(this.Prop[m]);
				if (bagData4 != 0)
				{
					this.objprop[m].GetComponent<SingleBagShowControl>().setSingleBagData(this.Prop[m], bagData4, 0);
				}
			}
		}
		else if (_curLabel == BagControls.curLabel.Other)
		{
			this.mutexGameObject(this.obj_ChooseLabel, 2);
			this.mutexGameObject(this.obj_parent, 2);
			// Like Nutrient, Other tiles are built once per instance and only refreshed
			// afterwards.
			if (UnityEngine.PlayerPrefs.GetInt("isLoadOther") == 0)
			{
				for (int n = 0; n < 5; n++)
				{
					int bagData5 = BagControls.getBagData(this.other[n]);
					if (bagData5 != 0)
					{
						num++;
						GameObject gameObject3 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Bag/Single_Nutrient_show"));
						gameObject3.gameObject.name = this.other[n].ToString();
						// The tile reports its id back through this event, which removes and
						// repacks tiles in destroySingleBagSP.
						gameObject3.GetComponent<SingleBagShowControl>().singleEvent += new SingleBagShowControl.composedSuiPianEvent(this.destroySingleBagSP);
						gameObject3.transform.parent = this.obj_parent[2].transform;
						if (num >= 1 && num <= 4)
						{
							// Row one of this tab uses a y offset of 0 rather than 5;
							// changePosition relies on row one being at y = -316 when it lifts a
							// tile from row two.
							gameObject3.transform.localPosition = this.singleObjFirstPosition + new Vector3(this.singleObjSpacing_horizontal * (float)num, 0f, 0f);
						}
						else if (num >= 5 && num <= 8)
						{
							gameObject3.transform.localPosition = this.singleObjFirstPosition + new Vector3(this.singleObjSpacing_horizontal * (float)(num - 4), this.singleObjSpacing_vertical, 0f);
						}
						this.objother[n] = gameObject3;
					}
				}
				UnityEngine.PlayerPrefs.SetInt("isLoadOther", 1);
			}
			for (int num2 = 0; num2 < 5; num2++)
			{
				int bagData6 = BagControls.getBagData(this.other[num2]);
				if (bagData6 != 0)
				{
					// Skips ids whose tile was never built and tiles already destroyed, since
					// Unity's equality check treats a destroyed object as null.
					if (this.objother[num2] != null)
					{
						this.objother[num2].GetComponent<SingleBagShowControl>().setSingleBagData(this.other[num2], bagData6, 0);
					}
				}
			}
		}
		else
		{
		}
	}

	/// <summary>
	/// Finds the reported id in other, shifts the tiles after it left by one slot, then destroys
	/// its tile; the reference stays in objother and afterwards compares equal to null.
	/// </summary>
	private void destroySingleBagSP(PropBaseDataClass.PropID propId)
	{
		for (int i = 0; i < 5; i++)
		{
			if (propId == this.other[i])
			{
				if(this.objother.Length != 1)
				{
					this.changePosition(i, this.objother);
				}
				UnityEngine.Object.Destroy(this.objother[i]);
			}
		}
	}

	/// <summary>
	/// Shifts each existing tile after destroyIndex 125 units left and repositions its text child.
	/// When the tile at index 4 exists and so do all four before it, it is lifted to row one.
	/// Example: a fifth tile at (105, -425) moves to x = -20, then x + 4*121 = 464 and y + 109 =
	/// -316, close to slot 4 at x = 468.
	/// </summary>
	private void changePosition(int destroyIndex, GameObject[] obj)
	{
		for (int i = destroyIndex + 1; i < obj.Length; i++)
		{
			if (obj[i] != null)
			{
				obj[i].transform.localPosition = new Vector3(obj[i].transform.localPosition.x - 125f, obj[i].transform.localPosition.y, obj[i].transform.localPosition.z);
				if (i == 4 && obj[i - 1] != null && obj[i - 2] != null && obj[i - 3] != null && obj[i - 4] != null)
				{
					obj[i].transform.localPosition = new Vector3(obj[i].transform.localPosition.x + (float)i * this.singleObjSpacing_horizontal, obj[i].transform.localPosition.y - this.singleObjSpacing_vertical, obj[i].transform.localPosition.z);
				}
				// Requires each tile prefab to have at least six children, since child index 5 is
				// the one repositioned.
				changeTextShowPosition (i + 1, obj [i].transform.GetChild (5).gameObject);
			}
		}
	}

	/// <summary>
	/// Sets the object's local position from a fixed table keyed by number 2 to 6; any other number
	/// leaves it where it is.
	/// </summary>
	private void changeTextShowPosition(int number, GameObject obj)
	{
		if (number == 2) 
		{
			obj.transform.localPosition = new Vector3(-270f, 281f, -5f);
		} 
		else if (number == 3) 
		{
			obj.transform.localPosition = new Vector3(-390f, 281f, -5f);
		} 
		else if (number == 4) 
		{
			obj.transform.localPosition = new Vector3(-511f, 281f, -5f);
		} 
		else if (number == 5) 
		{
			obj.transform.localPosition = new Vector3(-620f, 281f, -5f);
		} 
		else if (number == 6) 
		{
			obj.transform.localPosition = new Vector3(-349f, 264f, -5f);
		}
	}

	/// <summary>
	/// Writes each key only when it is missing, so existing counts are kept, and seeds every listed
	/// id with a count of 0. setBagDataForPlayerPrefs only rewrites ids already in a list, so an id
	/// left out of these seed strings can never get a count.
	/// </summary>
	public static void InitBagPropDataForPlayerPrefas()
	{
		if (!UnityEngine.PlayerPrefs.HasKey(PlayerPrefs_Name[0]))
		{
			// Each entry is "id,count", where id is compared against the integer value of a PropID
			// and entries are separated by '|'.
			UnityEngine.PlayerPrefs.SetString(PlayerPrefs_Name[0], "1,0|2,0|3,0|4,0|5,0|6,0|7,0|8,0");
		}
		if (!UnityEngine.PlayerPrefs.HasKey(PlayerPrefs_Name[1]))
		{
			UnityEngine.PlayerPrefs.SetString(PlayerPrefs_Name[1], "401,0|402,0|403,0|404,0|405,0");
		}
		if (!UnityEngine.PlayerPrefs.HasKey(PlayerPrefs_Name[2]))
		{
			UnityEngine.PlayerPrefs.SetString(PlayerPrefs_Name[2], "501,0|502,0|503,0|504,0|505,0");
		}
		if (!UnityEngine.PlayerPrefs.HasKey(PlayerPrefs_Name[3]))
		{
			UnityEngine.PlayerPrefs.SetInt(PlayerPrefs_Name[3], 0);
		}
	}

	/// <summary>
	/// Picks the storage key from the id's group: none returns the gem total from GameDate, and the
	/// three id groups plus allYf each go to their own key. An unknown id gives -1, as does an
	/// empty stored list or an id missing from it.
	/// </summary>
	public static int getBagData(PropBaseDataClass.PropID ID)
	{
		if (ID == PropBaseDataClass.PropID.none)
		{
			return GameDate.GetTotalGemNum();
		}
		if (ID == PropBaseDataClass.PropID.FanqieYF)
		{
			return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[0], ID);
		}
		if (ID == PropBaseDataClass.PropID.TudouYF)
		{
			return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[0], ID);
		}
		if (ID == PropBaseDataClass.PropID.LuoboYF)
		{
			return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[0], ID);
		}
		if (ID == PropBaseDataClass.PropID.YangcongYF)
		{
			return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[0], ID);
		}
		if (ID == PropBaseDataClass.PropID.MoguYF)
		{
			return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[0], ID);
		}
		if (ID == PropBaseDataClass.PropID.WandouYF)
		{
			return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[0], ID);
		}
		if (ID == PropBaseDataClass.PropID.QieziYF)
		{
			return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[0], ID);
		}
		if (ID == PropBaseDataClass.PropID.LajiaoYF)
		{
			return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[0], ID);
		}
		
		if (ID == PropBaseDataClass.PropID.radar)
		{
			return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[1], ID);
		}
		if (ID == PropBaseDataClass.PropID.bomb)
		{
			return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[1], ID);
		}
		if (ID == PropBaseDataClass.PropID.stepNum)
		{
			return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[1], ID);
		}
		if (ID == PropBaseDataClass.PropID.changePosition)
		{
			return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[1], ID);
		}
		if (ID == PropBaseDataClass.PropID.torch)
		{
			return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[1], ID);
		}
		
		if (ID == PropBaseDataClass.PropID.raderSP)
		{
			return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[2], ID);
		}
		if (ID == PropBaseDataClass.PropID.bombSP)
		{
			return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[2], ID);
		}
		if (ID == PropBaseDataClass.PropID.stepNumSP)
		{
			return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[2], ID);
		}
		if (ID == PropBaseDataClass.PropID.changePositionSP)
		{
			return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[2], ID);
		}
		if (ID == PropBaseDataClass.PropID.torchSP)
		{
			return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[2], ID);
		}

		if (ID == PropBaseDataClass.PropID.allYf)
		{
			return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[3], ID);
		}
		
		return -1;
	}

	/// <summary>
	/// Same lookup, but the id is honoured only under its own type; a mismatched pair such as
	/// battleProp with a nutrient id returns -1. allYf is accepted only under nutrient.
	/// </summary>
	public static int getBagData(PropBaseDataClass.PropType type, PropBaseDataClass.PropID ID)
	{
		if (type == PropBaseDataClass.PropType.none)
		{
			if (ID == PropBaseDataClass.PropID.none)
			{
				return GameDate.GetTotalGemNum();
			}
		}
		else if (type == PropBaseDataClass.PropType.nutrient)
		{
			if (ID == PropBaseDataClass.PropID.FanqieYF)
			{
				return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[0], ID);
			}
			if (ID == PropBaseDataClass.PropID.TudouYF)
			{
				return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[0], ID);
			}
			if (ID == PropBaseDataClass.PropID.LuoboYF)
			{
				return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[0], ID);
			}
			if (ID == PropBaseDataClass.PropID.YangcongYF)
			{
				return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[0], ID);
			}
			if (ID == PropBaseDataClass.PropID.MoguYF)
			{
				return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[0], ID);
			}
			if (ID == PropBaseDataClass.PropID.WandouYF)
			{
				return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[0], ID);
			}
			if (ID == PropBaseDataClass.PropID.QieziYF)
			{
				return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[0], ID);
			}
			if (ID == PropBaseDataClass.PropID.LajiaoYF)
			{
				return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[0], ID);
			}

			if (ID == PropBaseDataClass.PropID.allYf)
			{
				return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[3], ID);
			}
		}
		else if (type == PropBaseDataClass.PropType.battleProp)
		{
			if (ID == PropBaseDataClass.PropID.radar)
			{
				return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[1], ID);
			}
			if (ID == PropBaseDataClass.PropID.bomb)
			{
				return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[1], ID);
			}
			if (ID == PropBaseDataClass.PropID.stepNum)
			{
				return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[1], ID);
			}
			if (ID == PropBaseDataClass.PropID.changePosition)
			{
				return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[1], ID);
			}
			if (ID == PropBaseDataClass.PropID.torch)
			{
				return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[1], ID);
			}
		}
		else if (type == PropBaseDataClass.PropType.SP)
		{
			if (ID == PropBaseDataClass.PropID.raderSP)
			{
				return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[2], ID);
			}
			if (ID == PropBaseDataClass.PropID.bombSP)
			{
				return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[2], ID);
			}
			if (ID == PropBaseDataClass.PropID.stepNumSP)
			{
				return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[2], ID);
			}
			if (ID == PropBaseDataClass.PropID.changePositionSP)
			{
				return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[2], ID);
			}
			if (ID == PropBaseDataClass.PropID.torchSP)
			{
				return BagControls.getBagDataForPlayerPrefs(PlayerPrefs_Name[2], ID);
			}
		}
		else
		{
		}
		return -1;
	}

	/// <summary>
	/// Routes by type alone and does not check that ID belongs to it; under battleProp or SP an id
	/// absent from that key's list leaves the stored string unchanged. Type none writes the gem
	/// total and ignores ID.
	/// </summary>
	public static void setBagData(PropBaseDataClass.PropType type, PropBaseDataClass.PropID ID, int Num)
	{
		if (type == PropBaseDataClass.PropType.none)
		{
			GameDate.SetTotalGemNum(Num);
		}
		else if (type == PropBaseDataClass.PropType.nutrient)
		{
			if(ID != PropBaseDataClass.PropID.allYf)
			{
				setBagDataForPlayerPrefs(PlayerPrefs_Name[0], ID, Num);
			}
			else 
			{
				int perAlldata = BagControls.getBagData(PropBaseDataClass.PropID.allYf);
				// allYf goes to its own int key with no clamping.
				setBagDataForPlayerPrefs(PlayerPrefs_Name[3], ID, Num);
				int alldata = BagControls.getBagData(PropBaseDataClass.PropID.allYf);
			}
		}
		else if (type == PropBaseDataClass.PropType.battleProp)
		{
			setBagDataForPlayerPrefs(PlayerPrefs_Name[1], ID, Num);
		}
		else if (type == PropBaseDataClass.PropType.SP)
		{
			setBagDataForPlayerPrefs(PlayerPrefs_Name[2], ID, Num);
		}
		else
		{
		}
	}

	/// <summary>
	/// Ids outside the listed groups change nothing.
	/// </summary>
	public static void setBagData(PropBaseDataClass.PropID ID, int Num)
	{
		// Unlike the overload taking a PropType, the storage key here is chosen from the ID
		// itself.
		string PPname = string.Empty;

		if (ID == PropBaseDataClass.PropID.none)
		{
			GameDate.SetTotalGemNum(Num);
		}
		else if (ID == PropBaseDataClass.PropID.FanqieYF || ID == PropBaseDataClass.PropID.TudouYF || 
		         ID == PropBaseDataClass.PropID.LuoboYF || 
		         ID == PropBaseDataClass.PropID.YangcongYF || ID == PropBaseDataClass.PropID.MoguYF || 
		         ID == PropBaseDataClass.PropID.WandouYF || 
		         ID == PropBaseDataClass.PropID.QieziYF || ID == PropBaseDataClass.PropID.LajiaoYF)
		{
			PPname = PlayerPrefs_Name[0];
			setBagDataForPlayerPrefs(PPname, ID, Num);
		}
		else if (ID == PropBaseDataClass.PropID.radar || ID == PropBaseDataClass.PropID.bomb || ID == PropBaseDataClass.PropID.stepNum || ID == PropBaseDataClass.PropID.changePosition || ID == PropBaseDataClass.PropID.torch)
		{
			PPname = PlayerPrefs_Name[1];
			setBagDataForPlayerPrefs(PPname, ID, Num);
		}
		else if (ID == PropBaseDataClass.PropID.raderSP || ID == PropBaseDataClass.PropID.bombSP || ID == PropBaseDataClass.PropID.stepNumSP || ID == PropBaseDataClass.PropID.changePositionSP || ID == PropBaseDataClass.PropID.torchSP)
		{
			PPname = PlayerPrefs_Name[2];
			setBagDataForPlayerPrefs(PPname, ID, Num);
		}
		else if (ID == PropBaseDataClass.PropID.allYf) 
		{
			int perAlldata = BagControls.getBagData(PropBaseDataClass.PropID.allYf);
			setBagDataForPlayerPrefs(PlayerPrefs_Name[3], ID, Num);
			int alldata = BagControls.getBagData(PropBaseDataClass.PropID.allYf);
		}
	}

	/// <summary>
	/// Adds Num, which may be negative, to the current count and writes the sum back. List ids are
	/// clamped on write: count 3, Num 4 and a _limitOwn of 5 store 5, while Num -10 stores minLimit
	/// 0. Gems and allYf are written without clamping.
	/// </summary>
	public static void updateBagData(PropBaseDataClass.PropID ID, int Num)
	{
		string PPname = string.Empty;
		int perdata = 0;
		int newdata = 0;

		if (ID == PropBaseDataClass.PropID.none)
		{
			perdata = GameDate.GetTotalGemNum();
			newdata = perdata + Num;

			GameDate.SetTotalGemNum (newdata);
		}
		else if (ID == PropBaseDataClass.PropID.FanqieYF || ID == PropBaseDataClass.PropID.TudouYF || 
		         ID == PropBaseDataClass.PropID.LuoboYF || 
		         ID == PropBaseDataClass.PropID.YangcongYF || ID == PropBaseDataClass.PropID.MoguYF || 
		         ID == PropBaseDataClass.PropID.WandouYF || 
		         ID == PropBaseDataClass.PropID.QieziYF || ID == PropBaseDataClass.PropID.LajiaoYF)
		{
			PPname = PlayerPrefs_Name[0];
			perdata = BagControls.getBagData(ID);
			newdata = perdata + Num;
			setBagDataForPlayerPrefs(PPname, ID, newdata);
		}
		else if (ID == PropBaseDataClass.PropID.radar || ID == PropBaseDataClass.PropID.bomb || ID == PropBaseDataClass.PropID.stepNum || ID == PropBaseDataClass.PropID.changePosition || ID == PropBaseDataClass.PropID.torch)
		{
			PPname = PlayerPrefs_Name[1];
			perdata = BagControls.getBagData(ID);
			newdata = perdata + Num;
			setBagDataForPlayerPrefs(PPname, ID, newdata);
		}
		else if (ID == PropBaseDataClass.PropID.raderSP || ID == PropBaseDataClass.PropID.bombSP || ID == PropBaseDataClass.PropID.stepNumSP || ID == PropBaseDataClass.PropID.changePositionSP || ID == PropBaseDataClass.PropID.torchSP)
		{
			PPname = PlayerPrefs_Name[2];
			perdata = BagControls.getBagData(ID);
			newdata = perdata + Num;
			setBagDataForPlayerPrefs(PPname, ID, newdata);
		}
		else if (ID == PropBaseDataClass.PropID.allYf)
		{
			PPname = PlayerPrefs_Name[3];
			perdata = BagControls.getBagData(ID);
			newdata = perdata + Num;
			setBagDataForPlayerPrefs(PPname, ID, newdata);
		}
	}

	/// <summary>
	/// Splits the stored string on '|' and then on ',', and returns the count of the first entry
	/// whose id equals (int)typeID. Example: "501,3|502,0" and an id whose integer value is 502
	/// give 0. A malformed entry makes int.Parse throw. allYf always reads key index 3 as an int
	/// with default 0, whatever name is passed.
	/// </summary>
	public static int getBagDataForPlayerPrefs(string PlayerPrefsName, PropBaseDataClass.PropID typeID)
	{
		if (typeID != PropBaseDataClass.PropID.allYf) 
		{
			string value = UnityEngine.PlayerPrefs.GetString (PlayerPrefsName, string.Empty);

			if(value != string.Empty)
			{
				string[] stringArr = value.Split(new char[]
				                                 {
					'|'
				});
				List<string> list = new List<string>();
				string[] array = stringArr;
				for (int i = 0; i < array.Length; i++)
				{
					string item = array[i];
					list.Add(item);
				}
				for (int j = 0; j < list.Count; j++)
				{
					string[] array2 = list[j].Split(new char[]
					                                {
						','
					});
					if (int.Parse(array2[0]) == (int)typeID)
					{
						return int.Parse(array2[1]);
					}
				}
			}
			else
			{
			}
		} 
		else if (typeID == PropBaseDataClass.PropID.allYf) 
		{
			return UnityEngine.PlayerPrefs.GetInt(BagControls.PlayerPrefs_Name[3], 0);
		}

		return -1;
	}

	/// <summary>
	/// Rebuilds the whole list string entry by entry, replacing the count of each entry whose id
	/// matches and copying the others unchanged. The new count is clamped between minLimit and that
	/// id's _limitOwn. Example: "501,3|502,0" with 502 set to 7 and a limit of 5 becomes
	/// "501,3|502,5". An empty stored string writes nothing.
	/// </summary>
	public static void setBagDataForPlayerPrefs(string PlayerPrefsName, PropBaseDataClass.PropID typeID, int updateData)
	{
		if (typeID != PropBaseDataClass.PropID.allYf) 
		{
			string data = string.Empty;

			string value = UnityEngine.PlayerPrefs.GetString (PlayerPrefsName, string.Empty);

			if (value != string.Empty) 
			{
				string[] stringArr = value.Split (new char[] {
				'|'
			});
				List<string> list = new List<string> ();
				string[] array = stringArr;
				for (int i = 0; i < array.Length; i++) {
					string item = array [i];
					list.Add (item);
				}
				for (int j = 0; j < list.Count; j++) {
					string[] array2 = list [j].Split (new char[] {
					','
				});
					if (int.Parse (array2 [0]) == (int)typeID) {

						// Looked up only for a matching entry; its _limitOwn is the upper bound on
						// the stored count.
						PropClass data1 = PropBaseDataClass.Instance.getPropData ((int)typeID);
						int limitDate = data1._limitOwn;
						int realLimitData = limitDate;

						if (updateData > realLimitData) {
							array2 [1] = realLimitData.ToString ();
						} else if (updateData < BagControls.minLimit) {
							array2 [1] = BagControls.minLimit.ToString ();
						} else {
							array2 [1] = updateData.ToString ();
						}
					}
					data += array2 [0] + ',';
					// Only the last entry skips the '|' separator, so the rebuilt string keeps the
					// same form the getter parses.
					if (j != list.Count - 1) {
						data += array2 [1] + '|';
					} else {
						data += array2 [1];
					}
				}
				UnityEngine.PlayerPrefs.SetString (PlayerPrefsName, data);
			}
		} 
		else if (typeID == PropBaseDataClass.PropID.allYf) 
		{
			// For allYf the value is stored as a plain int under the given key without clamping.
			PropClass data1 = PropBaseDataClass.Instance.getPropData ((int)typeID);
			int limitDate = data1._limitOwn;

			UnityEngine.PlayerPrefs.SetInt (PlayerPrefsName, updateData);
		}
	}

	private void Nutrient_LablePressed()
	{
	}

	/// <summary>
	/// Rebuilds the Prop tiles on every press.
	/// </summary>
	private void Prop_LablePressed()
	{
		this.loadCurLableInfo(BagControls.curLabel.Prop);
	}

	/// <summary>
	/// Loads the Other tab; at tutorial step 1 it also moves the third child of the Other
	/// container, the finger, the text board and the labels, sets the next hint text and advances
	/// to step 2.
	/// </summary>
	private void other_LablePressed()
	{
		this.loadCurLableInfo(BagControls.curLabel.Other);

		if (bagTutorialIndex == 1) {
			obj_parent [2].transform.GetChild(2).localPosition = new Vector3(105f, -316f, -10);
			fingerObj.transform.localPosition = new Vector3 (-174f, -26f, -11);
			textShow.transform.localPosition = new Vector3 (30f, -226f, 0);
			textShow.transform.FindChild ("wordsBoard").FindChild ("words_boardSmall").GetComponent<TextMesh> ().text = teachWord.dianJiYiJingCouQiDeDiYiGeDaoJuSuiPian_115;
			obj_notChooseLabel.transform.localPosition = new Vector3(-268f, 233f, -3);
			obj_ChooseLabel [2].transform.localPosition = new Vector3(-263f, 238f, -4);
			bagTutorialIndex = 2;
		}
	}

	/// <summary>
	/// Raises closeMenuBtnEvent before destroying itself, so subscribers run while this object
	/// still exists.
	/// </summary>
	private void btnBackPressed()
	{
		closeMenuBtnEvent ();

		Destroy (gameObject);
		Resources.UnloadUnusedAssets ();
	}

	/// <summary>
	/// Activates only obj[showIndex] and deactivates the rest; an index outside the array leaves
	/// every entry inactive.
	/// </summary>
	private void mutexGameObject(GameObject[] obj, int showIndex)
	{
		for (int i = 0; i < obj.Length; i++)
		{
			if (i == showIndex)
			{
				obj[i].SetActive(true);
			}
			else
			{
				obj[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Values 0 to 2 double as indices into obj_parent and obj_ChooseLabel; none has no branch in
	/// loadCurLableInfo.
	/// </summary>
	public enum curLabel : int
	{
		Nutrient,
		Prop,
		Other,
		none
	}
}
