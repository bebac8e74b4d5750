using UnityEngine;

/// <summary>
/// Local-file check of the service object (the Control1stMainMenu prefab, made by mainMenu on
/// the first entry of a run and kept for the whole run). When it wakes it checks the data tables:
/// there is no table server, so the copies that ship with the game are the current ones, and every
/// table is loaded from them once per run, before mainMenu builds the map. Response is raised when
/// the check is over.
/// </summary>
public class TLoacleFileMananger : MonoBehaviour
{
	public delegate void ResponseHandler();

	public static event ResponseHandler Response;

	private static bool hasLoadedTables;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		CheckLocalFiles();
	}

	private static void CheckLocalFiles()
	{
		if (!hasLoadedTables)
		{
			LoadAllTables(true);
			hasLoadedTables = true;
		}

		if (Response != null)
		{
			Response();
		}
	}

	/// <summary>
	/// Tables name one another only by id and look each other up when asked, so the order here
	/// does not matter.
	/// </summary>
	private static void LoadAllTables(bool blnLoacle)
	{
		PropBaseDataClass.Instance.InitDataByTable(blnLoacle);
		HeroAnimatorEffectBaseData.Instance.InitDataByTable(blnLoacle);
		RoleBaseData.Instance.InitDataByTable(blnLoacle);
		LevelMapScore.Instance.InitDataByTable(blnLoacle);
		LevelMapTarget.Instance.InitDataByTable(blnLoacle);
		LevelMapIce.Instance.InitDataByTable(blnLoacle);
		LevelMapMud.Instance.InitDataByTable(blnLoacle);
		LevelMapRope.Instance.InitDataByTable(blnLoacle);
		LevelMapGas.Instance.InitDataByTable(blnLoacle);
		RopeData.Instance.InitDataByTable(blnLoacle);
		StoneData.Instance.InitDataByTable(blnLoacle);
		LevelDropData.instance.InitDataByTable(blnLoacle);
		LevelMapData.Instance.InitDataByTable(blnLoacle);
		ChestBaseData.Instance.InitDataByTable(blnLoacle);
		ItemShopBaseData.Instance.InitDataByTable(blnLoacle);
		SudokuBaseData.Instance.InitDataByTable(blnLoacle);
		SudokuItemBaseData.Instance.InitDataByTable(blnLoacle);
		SamsungRewardBaseData.Instance.InitDataByTable(blnLoacle);
		PowerRecoverData.Instance.InitDataByTable(blnLoacle);
		PowerInfiniteData.Instance.InitDataByTable(blnLoacle);
		PowerLimitData.Instance.InitDataByTable(blnLoacle);
	}
}
