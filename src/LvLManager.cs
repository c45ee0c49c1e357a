/*
 * Keeps a static level counter that levelUpAfterBoss raises by one.
 */
using UnityEngine;

public class LvLManager : MonoBehaviour {

	public static LvLManager Instance;

	public static int currentLvL = 1;

	void Awake() {
		Instance = this;
	}

	public void levelUpAfterBoss() {
		currentLvL++;
	}
}
