/*
 * Shows the rate popup unless the stored GameRated preference is 1; a missing key counts as 0.
 */
using UnityEngine;

public class RateThisGame : MonoBehaviour {

	public static RateThisGame Instance;

	public GameObject ratePopup;

	void Awake() {
		Instance = this;
	}

	public void checkPopup() {
		if(PlayerPrefs.GetInt("GameRated", 0) != 1) {
			ratePopup.SetActive(true);
		}
	}
}
