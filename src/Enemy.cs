using UnityEngine;

// Health of an enemy with no hit logic of its own (e.g. the Mad Man's bird), hit as Jumper is.
public class Enemy : MonoBehaviour {

	public bool isDead;
	public bool immune;
	public float hitPoints = 1;
	public Sprite sptHit;
	public float hitTime = 0.1f;

	private float hp;
	private bool hitted;
	private float lastHitTime;

	void OnEnable() {
		hp = hitPoints;
		isDead = false;
		hitted = false;
		GetComponent<BoxCollider2D>().enabled = true;
	}

	public bool getDeadStatus() {
		return isDead;
	}

	void Update() {
		if(hitted && Time.time > lastHitTime + hitTime) {
			afterHit();
		}
	}

	public void hitEnemy(float _value) {
		if(immune || isDead) {
			return;
		}
		hp -= _value;
		hitted = true;
		lastHitTime = Time.time;
		SoundEffects.Instance.PlayDamage();
		// No further hit lands and the animator cannot replace the hit sprite until afterHit.
		GetComponent<BoxCollider2D>().enabled = false;
		GetComponent<Animator>().enabled = false;
		GetComponent<SpriteRenderer>().sprite = sptHit;
	}

	void afterHit() {
		hitted = false;
		GetComponent<Animator>().enabled = true;
		if(hp > 0) {
			GetComponent<BoxCollider2D>().enabled = true;
			return;
		}
		isDead = true;
		if(GetComponent<EnemyLoot>()) {
			GetComponent<EnemyLoot>().giveLoot();
		}
		SoulDropPool.soulDropPool.dropSoul(transform.position);
		GetComponent<Animator>().Play("dead");
	}
}
