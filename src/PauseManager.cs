using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PauseManager : MonoBehaviour {

	public static PauseManager pauseMngr;

	public static bool isGamePaused;
	public static bool isGamePausedByLvlUp;

	public Text gameOverText;
	public Canvas resultCanvas;

	void Awake() {
		pauseMngr = this;
	}

	// _type 0 = game over; every type shows the same result canvas. The wait is in real time, so the
	// results also show while the ad option holds the game clock at 0.
	public IEnumerator showResultScreen(int _type) {
		yield return new WaitForSecondsRealtime(1f);
		isGamePaused = true;
		Time.timeScale = 0;
		resultCanvas.enabled = true;
	}
}
