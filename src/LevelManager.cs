/*
 * Singleton holding level flags; showDropChest reveals the chest object that Scenes builds hidden.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	public static LevelManager Instance;

	public bool isBossDefeated;
	public bool isControlBlocked;

	public GameObject dropChest;

	void Awake() {
		Instance = this;
	}

	public void showDropChest() {
		dropChest.SetActive(true);
	}
}
