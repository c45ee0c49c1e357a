/*
 * Exposes one inspector-set flag, killBossOneShoot, through the static testConf instance.
 */
using UnityEngine;

public class TestConfigLoader : MonoBehaviour {

	public static TestConfigLoader testConf;

	public bool killBossOneShoot;

	void Awake() {
		testConf = this;
	}
}
