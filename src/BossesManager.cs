using UnityEngine;

public class BossesManager : MonoBehaviour {

	public static BossesManager Instance;

	public int ssDamage = 3; // life points a summon (soul strike) takes from a boss

	void Awake() {
		Instance = this;
	}
}
