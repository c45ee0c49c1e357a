/*
 * Wraps PlayerPrefs integers for saved scores and settings, and the static strings are the stored
 * keys. A missing key reads as 0, except music and tutorial state, which default to 1.
 */
using UnityEngine;

public class DataManager : MonoBehaviour {

	public static DataManager Instance;

	public static string SOUL_POINTS = "SoulPoints";
	public static string BOSH_RUSH_MIN = "BossRushMin";
	public static string BOSH_RUSH_SEC = "BossRushSec";
	public static string BOSH_RUSH_HUN = "BossRushHun";
	public static string MAX_WAVE = "MaxWave";

	void Awake() {
		Instance = this;
	}

	public int getData(string _key) {
		return PlayerPrefs.GetInt(_key, 0);
	}

	public void setData(string _key, int _value) {
		PlayerPrefs.SetInt(_key, _value);
	}

	// 1 = music on (the default).
	public int getMusicState() {
		return PlayerPrefs.GetInt("MusicState", 1);
	}

	// The tutorial is on until the player turns it off (UIManagerScript.activateTutorial).
	public void initTutorialData() {
		// Writes back the stored value, or 1 when none is stored, so the key exists from then on.
		PlayerPrefs.SetInt("TutorialActive", PlayerPrefs.GetInt("TutorialActive", 1));
	}

	public int getTutorialState() {
		return PlayerPrefs.GetInt("TutorialActive", 1);
	}
}
