/*
 * Drives a jumping enemy. While it is enabled, jump pushes it with a fixed force every repeatTime
 * seconds, and each frame a ground check chooses between the jump, walk and dead animations.
 * hitEnemy takes damage at once and shows a hit sprite with the collider and animator off. Once
 * hitTime has passed, Update calls afterHit, which turns them back on and, if hp is at or below
 * zero, marks it dead, gives loot and drops a soul. The rigidbody is kinematic while the shop is
 * open, and OnEnable resets every per-life flag so a re-enabled enemy starts fresh.
 */
using UnityEngine;

/**
 * This class defines the logic of jumper enemy.
 * */
public class Jumper : MonoBehaviour
{

	// assignable variables
	public float hitPoints;
	/// <summary>
	/// Working hit points, refilled from hitPoints in OnEnable and lowered only by hitEnemy.
	/// </summary>
	private float hp;
	public float yForce = 300.0f;
	public float delay;
	public float repeatTime;
	public float xForce;
	private Transform groundDetector;
	public Sprite sptAir;
    public Sprite sptHit;
    public Sprite sptAirHit;
	public float hitTime = 0.1f;

	// internal variables
	public bool isGrounded = false;
	public bool isDead;
	public bool jumping = false;
	public bool canDie;
	public bool immune = false;
	public bool hitted = false;
	private float lastHitTime;
	public Animator anim;
	private GameObject ingameShop;
	private bool soulCaught;

	void Start()
	{
		anim = gameObject.GetComponent<Animator> ();
        GetComponent<Rigidbody2D>().gravityScale = 1.0f;
        groundDetector = transform.Find ("GroundDetectorJumper");
		ingameShop = GameObject.FindWithTag("IngameShop");
	}

	void OnEnable()
	{
		hp = hitPoints;
		GetComponent<BoxCollider2D>().enabled = true;
		// OnDisable and kill cancel this timer, so re-enabling starts one timer instead of
		// stacking a second.
		InvokeRepeating ("jump", delay, repeatTime);
		isDead = false;
		canDie = false;
		jumping = false;
		soulCaught = false;
	}

	void OnDisable()
	{
		CancelInvoke ("jump");
	}

	public bool getDeadStatus()
	{
		return (isDead);
	}

	void Update()
	{

		if(!enabled)
			return;

		// The shift builds a mask with only the Terrain layer, so other colliders under the enemy
		// don't count as ground.
		isGrounded = Physics2D.Linecast (transform.position, groundDetector.position, 
		                                 1 << LayerMask.NameToLayer("Terrain"));

		// For example, a hit at 5.0 s with hitTime 0.1 runs afterHit on the first frame after 5.1
		// s.
		if (hitted && Time.time > lastHitTime + hitTime) 
		{
			afterHit();

		}

		if(!isGrounded)
		{
			onAir();
		} 
		else 
		{
			onGround ();
		}

		if (ingameShop.GetComponent<IngameShop>().isShopOpen) 
		{
			GetComponent<Rigidbody2D>().isKinematic = true;
		}
		else
		{
			GetComponent<Rigidbody2D>().isKinematic = false;
		}

	}

	public bool getGrounded()
	{
		return(isGrounded);
	}

	public void jump()
	{
		// The repeating timer keeps firing after death until kill or disable, so this check stops
		// dead enemies from jumping.
		if (isDead == true)
			return;
		jumping = true;
		Vector2 jump = new Vector2 (xForce, yForce);
		GetComponent<Rigidbody2D>().AddForce (jump);
	}	

	public void onAir()
	{
		// play animation 
		GetComponent<Animator> ().Play("jump");
	}

	public void onGround()
	{
		if (isDead) 
		{
			GetComponent<Animator>().Play ("dead");
		} 
		else 
		{
			GetComponent<Animator> ().Play("walk");
		}
	}

	public void hitEnemy(float _value)
	{
		hp -= _value;
		hitted = true;
		SoundEffects.Instance.PlayDamage();
		lastHitTime = Time.time;
		// With the collider off, no second hit can land while the hit sprite shows.
		GetComponent<BoxCollider2D> ().enabled = false;
		GetComponent<Animator> ().enabled = false;
		if (isGrounded) {
			GetComponent<SpriteRenderer>().sprite = sptHit;
		} else {
			GetComponent<SpriteRenderer>().sprite = sptAirHit;
		}
	}

	void afterHit()
	{
		GetComponent<Animator>().enabled = true;
		hitted = false;
		GetComponent<BoxCollider2D>().enabled = true;
		// Death is decided here, not in hitEnemy, so the hit sprite shows for hitTime first.
		if (hp <= 0.0f) {
			isDead = true;
			GetComponent<BoxCollider2D>().enabled = false;
			GetComponent<EnemyLoot>().giveLoot();
			if (!soulCaught) {
				SoulDropPool.soulDropPool.dropSoul(transform.position);
			} else {
				SoundEffects.Instance.playSoulCaught();
			}
			
			// An enemy that dies in the air gets no trigger here and plays "dead" through onGround
			// once it lands.
			if(isGrounded)
			{
				GetComponent<Animator>().SetTrigger("Dead");
			}
		}
	}

	public void kill()
	{
		CancelInvoke("jump");
		gameObject.SetActive(false);
		EnemyCreator.EnemiesDestroyed++;
	}

}
