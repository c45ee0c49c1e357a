/*
 * Returns the saved language code, or "en" when none is stored.
 */
using UnityEngine;

public class LocalizationManager : MonoBehaviour {

	public static LocalizationManager Instance;

	void Awake() {
		Instance = this;
	}

	public string getCurrentLang() {
		return PlayerPrefs.GetString("Language", "en");
	}
}
