using UnityEngine;

public class SoulDropPool : ObjectPool {

	public static SoulDropPool soulDropPool;

	void Awake() {
		soulDropPool = this;
	}

	// Nothing drops when every soul is in use.
	public void dropSoul(Vector3 _position) {
		GameObject soul = getPooledObj();
		if(soul == null) {
			return;
		}
		soul.transform.position = _position;
		soul.SetActive(true);
	}
}
