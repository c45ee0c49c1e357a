using UnityEngine;

// Controls all enemy Mad Man behavior
public class MadManEnemy : MonoBehaviour {

	public GameObject bird;                 // bird prefab that falls to the ground and makes mad

	private GameObject birdObj;             // instantiated bird that belongs to MadM
	private Vector3 initPos;                // init position of boss
	private bool goCrazy;                   // flag that makes boss run all over the place
	public bool isDead;                    // whether dead or not
	public bool canDie;
	public bool canWalk;                    // whether to run or walk
	public bool isCaught = true;            // is bird followed yet?
	public bool isFalling = true;           // whether falling or not
	public bool isGrounded;		    // whether on the ground or not
	public float speed = 1.5f;		    // movement speed
	public bool immune = false;             // is boss immune from damage?
	public Sprite hitSpr;			        // hit by arrow sprite

	private Transform groundDetector;       // position to cast ray

    public bool hitted = false;             // whether hitted or not
    public bool deadTrigger = true;
	public float hitTime = 0.1f; // how long does it take for hit to manifest

    private float lastHitTime;              // time boss got hit
	private GameObject ingameShop;               // pause flag
	private bool soulCaught;
	private bool isRunningAway = false;

	// Use this for initialization
	void Start () {

		birdObj = Instantiate (bird);
		groundDetector = transform.Find ("GroundDetectorMadMan");
		initPos = transform.position;

	}

	// reset state whenever the mad man is enabled
	void OnEnable()
	{
		ingameShop = GameObject.FindWithTag("IngameShop");
		// OnEnable runs before Start, so on the first enable the bird does not exist yet; later
		// enables reactivate the same bird.
		if (birdObj) {
			birdObj.SetActive (true);
		}
		isCaught = true;
		// The boss rides the bird until the bird's Enemy reports dead, then starts falling.
		isFalling = false;
		canWalk = false;
		goCrazy = false;
		isDead = false;
		canDie = false;
		isGrounded = false;
		deadTrigger = true;
		soulCaught = false;
		// Gravity is off while riding because followEnemy sets the position directly every frame.
		GetComponent<Rigidbody2D> ().gravityScale = 0.0f;         // turn off gravity
		GetComponent<BoxCollider2D> ().enabled = true;
	}

	void Update()
	{
		if(!enabled)
			return;

		isGrounded = Physics2D.Linecast (transform.position, groundDetector.position, 
		                                 1 << LayerMask.NameToLayer("Terrain"));

		if (hitted && Time.time > lastHitTime + hitTime) 
		{
			afterHit();
		}

		// if on the ground play dead or landing animation
		if (isGrounded) 
		{
			if (isDead) 
			{
				GetComponent<Animator> ().Play ("deadGround");
			} 
			else if (isFalling && !canWalk) 
			{
				GetComponent<Animator> ().Play ("land");
			}
		}

		if (isDead)
			return;

		// While the shop is open the boss is held still and neither follows, falls nor runs.
		if (ingameShop.GetComponent<IngameShop>().isShopOpen) {
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			return;
		}

		// follow bird until his drop down
		if (!birdObj.GetComponent<Enemy> ().isDead) 
		{
			followEnemy ();
		} 
		else 
		{ 
			// Clearing isCaught and setting isFalling also stops followEnemy from moving the boss.
			isCaught = false;
			isFalling = true;
		}

		// fall down
		if (!isGrounded && isFalling) 
		{
			GetComponent<Animator> ().Play ("falling");
			GetComponent<Rigidbody2D> ().gravityScale = 1.0f;       // turn gravity on
		}

		//flag for crazy run
		if (goCrazy)
		{
			run();
		}

		// Facing is forced every frame: x scale -1 after the boss is defeated, otherwise 1. Any
		// earlier FlipSprite result is overwritten.
		if (LevelManager.Instance.isBossDefeated) {
			Vector3 scale = transform.localScale;
			scale.x = -1.0f;
			transform.localScale = scale;
		} else {
			Vector3 scale = transform.localScale;
			scale.x = 1.0f;
			transform.localScale = scale;
		}



	}

	// follow bird
	public void followEnemy()
	{
		if (isFalling)
			return;
		
		Vector2 birdPosition = birdObj.transform.position;
		// Hangs the boss just below and left of the bird: bird at (5, 3) puts the boss at (4.939,
		// 2.496).
		birdPosition.y -= 0.504f;
		birdPosition.x -= 0.061f;
		transform.position = birdPosition;
	}

	public void land()
	{
		canWalk = true;
		goCrazy = true;
	}

	public void run()
	{
		if(!canWalk) return;

		if (isDead)
			GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		else {
			GetComponent<Animator> ().Play ("walk");
			if (LevelManager.Instance.isBossDefeated && !isRunningAway) {
				// Reverses and speeds up once. Speed 1.5 becomes -2.1, so the x velocity -1 *
				// speed is +2.1. The flag stops the multiplication from repeating.
				speed *= -1.4f;
				isRunningAway = true;
			}
			// Vertical velocity is kept so gravity still acts while running.
			Vector2 velocity = new Vector2 (-1 * speed, GetComponent<Rigidbody2D> ().velocity.y);
			GetComponent<Rigidbody2D> ().velocity = velocity;
		}
	}

	public void FlipSprite()
	{
		Vector3 scale = transform.localScale;
		scale.x *= -1;
		transform.localScale = scale;
	}

	// do it after kill
	public void kill()
	{	
		gameObject.SetActive (false);
		transform.position = initPos;
		EnemyCreator.EnemiesDestroyed++;
	}
	

	// get hit
	public void hitEnemy(float _value)
	{ 
		// A single hit kills the boss. isDead is set at once, so Update stops all movement right
		// away.
		hitted = true;
		lastHitTime = Time.time;
		SoundEffects.Instance.PlayDamage();
		GetComponent<BoxCollider2D> ().enabled = false;
		GetComponent<Animator> ().enabled = false;
		GetComponent<SpriteRenderer> ().sprite = hitSpr;
		isDead = true;
	}

	void afterHit()
	{
		GetComponent<Animator>().enabled = true;
		hitted = false;
		GetComponent<EnemyLoot> ().giveLoot ();
		if (!soulCaught) {
			SoulDropPool.soulDropPool.dropSoul(transform.position);
		} else {
			SoundEffects.Instance.playSoulCaught();
		}
		// On the ground the boss plays deadGround. In the air it stops, falls under gravity and
		// plays deadAir.
		if (isGrounded) 
		{
			isDead = true;
			GetComponent<Animator>().Play ("deadGround");
		} 
		else 
		{
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			GetComponent<Rigidbody2D>().gravityScale = 1.0f;
			GetComponent<Animator>().Play ("deadAir");
		}
	}

}
