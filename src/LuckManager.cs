/*
 * Singleton holding a luck value, which getLuck returns unchanged.
 */
using UnityEngine;

public class LuckManager : MonoBehaviour {

	public static LuckManager Instance;

	public int luck;

	void Awake() {
		Instance = this;
	}

	public int getLuck() {
		return luck;
	}
}
