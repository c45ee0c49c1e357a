using UnityEngine;

// Walks the enemy toward the hero.
public class Advance : MonoBehaviour {

	public float speed = 1.0f;

	private float direction;
	private GameObject ingameShop;

	void OnEnable() {
		ingameShop = GameObject.FindWithTag("IngameShop");
		Transform hero = GameObject.FindWithTag("Hero").transform;
		direction = Mathf.Sign(hero.position.x - transform.position.x);
	}

	void FixedUpdate() {
		// Held still while the shop is open or the enemy is dead, as MovementDiagonal.
		if (ingameShop.GetComponent<IngameShop>().isShopOpen || GetComponent<Enemy>().getDeadStatus()) {
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			return;
		}
		GetComponent<Rigidbody2D>().velocity = new Vector2(direction * speed, GetComponent<Rigidbody2D>().velocity.y);
	}

	// Turns round (Boss.scareEnemies) and flips the sprite.
	public void changeDirection() {
		direction *= -1;
		Vector3 scale = transform.localScale;
		scale.x *= -1;
		transform.localScale = scale;
	}
}
