using UnityEngine;

// What a Thrower throws.
public class EnemyProjectile : MonoBehaviour {

	public float speed = 3;
	public float disappearTime = 4f;

	// Back to the pool after a while, as BigCrowFeather; a pooled copy keeps no old timer.
	void OnEnable() {
		Invoke("Delete", disappearTime);
	}

	void OnDisable() {
		CancelInvoke("Delete");
	}

	// Flies straight (level) toward the hero's side.
	public void setLineRect() {
		Transform hero = GameObject.FindWithTag("Hero").transform;
		float side = Mathf.Sign(hero.position.x - transform.position.x);
		GetComponent<Rigidbody2D>().velocity = new Vector2(side * speed, 0);
	}

	// As BigCrowFeather.
	void OnTriggerEnter2D(Collider2D _col) {
		if(_col.gameObject.tag == "Hero") {
			_col.gameObject.GetComponent<Hero>().hitHero();
			LifeManager.lifeMngr.decreaseLife();
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			Delete();
		}
	}

	public void Delete() {
		gameObject.SetActive(false);
	}
}
