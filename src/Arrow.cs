/*
 * On enable, takes its start position, gravity and force from Shooter.shtr and schedules Delete
 * after disappearTime. Hitting an Enemy-tagged collider sends hitEnemy with hitPower and returns
 * the arrow to the pool.
 */
using UnityEngine;

// The archer's pooled arrow, shot with the forces Shooter sets.
public class Arrow : MonoBehaviour {

	public float hitPower = 1;
	public float disappearTime = 3;

	void OnEnable() {
		transform.position = Shooter.shtr.startPos;
		Rigidbody2D body = GetComponent<Rigidbody2D>();
		// Zeroed so that speed left over from an earlier flight adds nothing to the new force.
		body.velocity = Vector2.zero;
		body.gravityScale = Shooter.shtr.gravScale;
		body.AddForce(new Vector2(Shooter.shtr.xForce, Shooter.shtr.yForce));
		Invoke("Delete", disappearTime);
	}

	void OnDisable() {
		CancelInvoke();
	}

	void OnTriggerEnter2D(Collider2D _col) {
		if(_col.gameObject.tag == "Enemy") {
			_col.gameObject.SendMessage("hitEnemy", hitPower);
			Delete();
		}
	}

	public void reflectArrow() {
		Rigidbody2D body = GetComponent<Rigidbody2D>();
		body.velocity = new Vector2(-body.velocity.x, body.velocity.y);
	}

	// Back to the pool.
	public void Delete() {
		gameObject.SetActive(false);
	}
}
