using UnityEngine;

// A projectile the knight casts (Power); BossBigBat ends it with afterHit.
public abstract class Spell : MonoBehaviour {

	public abstract void afterHit();
}
