using UnityEngine;

public class GoldManager : MonoBehaviour {

	public static GoldManager Instance;

	public static string GOLD = "Gold";

	void Awake() {
		Instance = this;
	}

	public int getGold() {
		return PlayerPrefs.GetInt(GOLD, 0);
	}

	// The caller checks the player can afford it.
	public void spendGold(int _amount) {
		PlayerPrefs.SetInt(GOLD, getGold() - _amount);
	}
}
