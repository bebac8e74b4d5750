using UnityEngine;
using DG.Tweening;

// The map's drawer of extra buttons: mainMenu flips IsDrawerShowing, the drawer then opens or
// closes, and IsDrawerChangingState holds while it moves.
public class drawerMenu : MonoBehaviour {

	public static bool IsDrawerShowing;
	public static bool IsDrawerChangingState;

	public GameObject drawerPanel;

	private const float changeTime = 0.3f;
	private bool isShown;

	void Start () {
		isShown = IsDrawerShowing;
		drawerPanel.SetActive(isShown);
	}

	void Update () {
		if (IsDrawerChangingState || isShown == IsDrawerShowing) {
			return;
		}
		isShown = IsDrawerShowing;
		IsDrawerChangingState = true;
		if (isShown) {
			drawerPanel.SetActive(true);
			drawerPanel.transform.localScale = Vector3.zero;
		}
		drawerPanel.transform.DOScale(isShown ? Vector3.one : Vector3.zero, changeTime).OnComplete(() => {
			IsDrawerChangingState = false;
			drawerPanel.SetActive(isShown);
		});
	}

	void OnDisable () {
		IsDrawerChangingState = false;
	}
}
