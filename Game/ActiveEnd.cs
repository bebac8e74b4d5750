using UnityEngine;

// The end board of the daily activity level (FailureManage loads it in place of LoseBoard): back
// to the map, or play once more through PopDlgForTime, which shows this board again when closed.
public class ActiveEnd : MonoBehaviour {

	public GameObject board;

	private static ActiveEnd inst = null;

	public static ActiveEnd Instance {
		get { return inst; }
	}

	void Awake () {
		inst = this;
	}

	// The coins of this play go to the activity's counts: the running total the exchanges spend,
	// and the best single play, which unlocks the one-game rewards.
	void Start () {
		int coins = JInnangManage.Instance.GetFakeCoin01();
		GameDate.SetTotalFakeCoins01(GameDate.GetFakeCoin01ForAddUp() + coins);
		GameDate.SetFakeCoin01ForOnce(coins);
	}

	void AgainButtonPress () {
		SoundManage.Instance.PlaySound("U_clickS1");
		board.SetActive(false);
		Instantiate(Resources.Load("PopDlgForTime"));
	}

	void CloseButtonPress () {
		SoundManage.Instance.PlaySound("U_clickS1");
		GameDate.PlayOver();
		GameDate.nowLevel = "main";
		Application.LoadLevel("loading");
	}

	public void SetActive () {
		board.SetActive(true);
	}
}
