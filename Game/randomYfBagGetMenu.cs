using UnityEngine;

/// <summary>
/// The random nutrient bag menu (prefab "randomYfBagGetMenu", kept under that name so the shop and
/// the purchase popup can find it). Its machine child (machinePfb) drops in, shows the bag's items
/// from GameDate.RandomYfArr and leaves again; the menu counts as showing from InitSelf until the
/// machine has left, and the map ignores its buttons meanwhile.
/// </summary>
public class randomYfBagGetMenu : MonoBehaviour {

	public static bool isShowingRandomYfBagGetMenu = false;

	public GameObject machineObj;

	private bool isShowingSelf;

	/// <summary>
	/// theCamera is the camera the machine's buttons and anchor use; needHideLastMenu and
	/// theBuyIapBagMenuObj (either may be null) are hidden while the machine shows and shown again
	/// after.
	/// </summary>
	public void InitSelf(Camera theCamera, GameObject needHideLastMenu, GameObject theBuyIapBagMenuObj)
	{
		isShowingSelf = true;
		isShowingRandomYfBagGetMenu = true;

		machineObj.GetComponent<machinePfb>().InitSelf(theCamera, needHideLastMenu, theBuyIapBagMenuObj);
	}

	void Update()
	{
		// machinePfb clears its flag once it has moved out and restored the hidden menus.
		if (isShowingSelf && !machinePfb.isShowingRandomYfMachine) {
			isShowingSelf = false;
			isShowingRandomYfBagGetMenu = false;
		}
	}

	void OnDestroy()
	{
		// Destroyed with its board in the middle of a show: the machine goes with it.
		if (isShowingSelf) {
			isShowingSelf = false;
			isShowingRandomYfBagGetMenu = false;
			machinePfb.isShowingRandomYfMachine = false;
		}
	}
}
