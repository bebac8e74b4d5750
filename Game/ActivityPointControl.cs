using UnityEngine;

// Whether each activity page still shows its "new" marker; activitysListMenuManager turns a
// marker off once its page has been opened.
public class ActivityPointControl : MonoBehaviour {

	public bool ShowActivityPoint_loginAward = true;
	public bool ShowActivityPoint_dailyMisson = true;
	public bool ShowActivityPoint_limitPacket = true;
	public bool ShowActivityPoint_limitShop = true;
}
