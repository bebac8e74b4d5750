using UnityEngine;

// Counts, for the level being played, what the achievements measure; WinBoard and LoseBoard hand
// the counts to GameDate's achievement progress when the level ends.
public class AchievementManage : MonoBehaviour {

	private static AchievementManage inst;

	public static AchievementManage Instance {
		get { return inst; }
	}

	public int killFanqieNum;
	public int killTudouNum;
	public int killLouboNum;
	public int killYangcongNum;
	public int useRadarNum;
	public int useBombNum;
	public int stepNum;

	void Awake () {
		inst = this;
	}

	public void KillVESprite (LevelMapType type) {
		switch (type) {
		case LevelMapType.Fanqie:
			killFanqieNum++;
			break;
		case LevelMapType.Tudou:
			killTudouNum++;
			break;
		case LevelMapType.Luobo:
			killLouboNum++;
			break;
		case LevelMapType.Yangcong:
			killYangcongNum++;
			break;
		}
	}

	public void UseBomb () {
		useBombNum++;
	}

	public void UseRadar () {
		useRadarNum++;
	}

	public void UseStep () {
		stepNum++;
	}
}
