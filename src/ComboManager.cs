/*
 * Holds the combo level and luck multiplier as a singleton. isFullCombo is true at any level above
 * zero, so level 1 already counts.
 */
using UnityEngine;

public class ComboManager : MonoBehaviour {

	public static ComboManager Instance;

	public int comboLevel; // 0 to 3
	public int comboLuckMultiplier;

	void Awake() {
		Instance = this;
	}

	// A combo is running.
	public bool isFullCombo() {
		return comboLevel > 0;
	}
}
