/*
 * Singleton that shows its background object, which the menu scene starts hidden.
 */
using UnityEngine;

public class LevelUpBackground : MonoBehaviour {

	public static LevelUpBackground lvlUpBack;

	public GameObject background;

	void Awake() {
		lvlUpBack = this;
	}

	public void activate() {
		background.SetActive(true);
	}
}
