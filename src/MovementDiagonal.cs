/*
 * Moves the enemy down and to the left at a fixed vertical speed of -1.5 each physics step. It
 * stands still while the shop is open, the enemy is dead or a level-up pause is on. After the boss
 * is defeated it turns around once and speeds up.
 */
using UnityEngine;

public class MovementDiagonal : MonoBehaviour {

	public float speed = 3.0f;
	private bool isRunningAway = false;

	private GameObject ingameShop;                        // pause flag

	void OnEnable()
	{
		ingameShop = GameObject.FindWithTag("IngameShop");
	}

	void FixedUpdate()
	{
		if (ingameShop.GetComponent<IngameShop>().isShopOpen || GetComponent<Enemy>().getDeadStatus()) {
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			return;
		}
		walkDiagonal ();
	}

	void walkDiagonal()
	{

		if (!enabled)
			return;

		if (LevelManager.Instance.isBossDefeated && !isRunningAway) {
			// For example, 3.0 becomes -4.2, so -1 * speed gives +4.2 and the enemy moves right,
			// faster.
			speed *= -1.4f;
			FlipSprite();
			isRunningAway = true;
		}
		Vector2 velocity = new Vector2 (-1 * speed, -1.5f);

		if (PauseManager.isGamePausedByLvlUp) {
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		} else {
			GetComponent<Rigidbody2D> ().velocity = velocity;
		}
	}

	public void FlipSprite()
	{
		Vector3 scale = transform.localScale;
		scale.x *= -1;
		transform.localScale = scale;
	}

}
