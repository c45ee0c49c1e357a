/*
 * Sets the controls toggle from the stored ControlsType preference: on only for 1, off when the
 * key is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsWarcher : MonoBehaviour {

	public static SettingsWarcher Instance;

	public Toggle controlsToggle;

	void Awake() {
		Instance = this;
	}

	public void checkControlsType() {
		controlsToggle.isOn = PlayerPrefs.GetInt("ControlsType", 0) == 1;
	}
}
