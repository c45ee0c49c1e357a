/*
 * Holds one shared on/off flag, reachable through the static soulStrk instance.
 */
using UnityEngine;

public class SoulStrike : MonoBehaviour {

	public static SoulStrike soulStrk;

	public bool isActive;

	void Awake() {
		soulStrk = this;
	}
}
