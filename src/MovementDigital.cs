/*
 * Moves the enemy in a stepped zigzag whose direction changeDirection switches every 0.6 s.
 * FixedUpdate turns the current direction into a velocity each physics step. The enemy stops for
 * the shop, death or a level-up pause, and after the boss is defeated it reverses and speeds up
 * once.
 */
using UnityEngine;

public class MovementDigital : MonoBehaviour {
	
	public float speed = 3.0f;
	bool digitalDirUp = true;
	bool DigitalYSpeed = true;
	private bool isRunningAway = false;
	private GameObject ingameShop;

	// Use this for initialization
	void Start()
	{
		InvokeRepeating ("changeDirection", 0.0f, 0.6f);
		ingameShop = GameObject.FindWithTag("IngameShop");
	}
	
	void FixedUpdate()
	{
		if (ingameShop.GetComponent<IngameShop>().isShopOpen || GetComponent<Enemy>().getDeadStatus()) {
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			return;
		}
		walkDigital ();
	}

	void walkDigital()
	{
		if (!enabled)
			return;

		if (LevelManager.Instance.isBossDefeated && !isRunningAway) {
			speed *= -1.4f;
			FlipSprite();
			isRunningAway = true;
		}
		Vector2 velocity;
		if (digitalDirUp == false) {

			velocity = new Vector2 (-1 * speed, 0.0f);
		} 
		else if (DigitalYSpeed) {
			velocity = new Vector2 (0.0f, 1 * speed);
		} 
		else {
			velocity = new Vector2 (0.0f, -1 * speed);
		}

		if (PauseManager.isGamePausedByLvlUp) {
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		} else {
			GetComponent<Rigidbody2D> ().velocity = velocity;
		}
	}
	
	/// <summary>
	/// Starting from true and true, the calls at 0, 0.6, 1.2 and 1.8 s give left, down, left, up,
	/// and the cycle then repeats every 2.4 s.
	/// </summary>
	public void changeDirection()
	{
		
		digitalDirUp = !digitalDirUp;
		if (digitalDirUp == false) 
			DigitalYSpeed = !DigitalYSpeed;
	}
	
	public void FlipSprite()
	{
		Vector3 scale = transform.localScale;
		scale.x *= -1;
		transform.localScale = scale;
	}
}
