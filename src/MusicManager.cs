using UnityEngine;
using UnityEngine.UI;

public class MusicManager : MonoBehaviour {

	public static MusicManager musicMngr;

	public AudioSource bossLevelMusic;
	public Toggle sfxToggle;

	void Awake() {
		musicMngr = this;
	}

	// The settings' SFX toggle shows the stored state (1 = on, the default).
	public void checkSFX() {
		sfxToggle.isOn = PlayerPrefs.GetInt("SFXState", 1) == 1;
	}
}
