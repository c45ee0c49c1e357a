/*
 * Drives the bat boss. While idle it drifts in a zigzag, and after each wait of attackTime seconds
 * it either dives at the hero, when it can be hurt, or plays its fire-throw animation, when it
 * reflects hits. A dive ends when the bat leaves the camera view, which returns it to a waypoint
 * and restarts the wait. Arrows, spells and weapons only deal damage during a dive. Fire balls
 * come from a pool filled in Start, and damage feeds BossLifeManager until Life reaches zero and
 * Boss.bossDead runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossBigBat : MonoBehaviour { 
	
	#region PUBLIC
	// REFERENCES
	public static BossBigBat bigBat;
	Hero hero;
	Vector2 direction;
	Vector2 initPos;
	
	// BOOLEANS
	[Space(20)]
	public bool isPreparingGrndAttk;
	public bool isPresenting;
	public bool isPreparing;
	public bool isFlyingIdle;
	bool isImmune;
	/// <summary>
	/// True only from the start of a dive until the bat leaves view; while false, hits are
	/// reflected and do no damage.
	/// </summary>
	bool canBleed;
	bool isDead;
	public bool hitted;
	/// <summary>
	/// Shared by the hit-sprite timer and the immunity timer in FixedUpdate.
	/// </summary>
	float lastHitTime;
	
	// SPRITES
	public Sprite sprHit;
	
	// OBJ TO THROW
	public GameObject objToThrow;
	/// <summary>
	/// Pool of fire balls filled in Start; getPooledObj hands out the first inactive one.
	/// </summary>
	public List<GameObject> objList;
	public Transform fireBallPos;
	GameObject fireBall;

	// Platform & Position
	public Transform locationsPref;
	Transform locationsObj;
	
	
	// PREFABS
	public Transform chest;
	
	// SPEED VARS
	float speedX = 1.5f;
	float speedY = 1.5f;
	
	// TIMERS
	[Header("Fly Attack")]
	public float prepareTime = 2f;
	public float flySpeed = 700f;
	
	/// <summary>
	/// Once Life drops to lifesToFury or below, the wait between attacks becomes attackTimeFury.
	/// </summary>
	[Header("Fury Mode")]
	public int lifesToFury = 4;	
	[Space(20)]
	public float attackTime = 5f;
	public float attackTimeFury = 2f;
	
	public bool isFlying = true;
	#endregion
	
	#region PRIVATE
	
	Transform myTransform;
	Vector3	zPos;
	/// <summary>
	/// The default is replaced in Start by BossLifeManager's maximum.
	/// </summary>
	private int Life = 12;
    public float hitTime = 0.2f;
    public float immuneTime = 0.5f;
	
	private int totObjs = 12;	
	#endregion
	
	#region AWAKE
	
	void Awake()
	{
		bigBat = this;
	}
	
	#endregion
	#region INICIALIZATION
	
	void Start() 
	{
		myTransform = GetComponent<Transform>();
		zPos = new Vector3 (0, 0, 0); 
		initPos = transform.position;
		fillList();
		
        Life = BossLifeManager.Instance.getMaxLife();
		setColliderReflect();        
		
		GameObject gO = GameObject.FindWithTag ("Hero");
		hero = gO.GetComponent<Hero>();
		
		// Y flips every 0.6 s and X every 0.2 s, and flyIdle applies the current signs as
		// velocity, so the idle bat zigzags.
		InvokeRepeating ("changeDirectionY", 0f, 0.6f);
		InvokeRepeating ("changeDirectionX", 0f, 0.2f);
	}
	// ON EVERY FRAME
	void FixedUpdate()
	{	
		// CHAR Z_DEPTH POSITION		
		zPos = myTransform.position;
		// Forcing z to -1 on every physics step keeps the bat at a fixed depth.
		zPos.z = -1;
		myTransform.position = zPos;	
		// END CHAR Z_DEPTH POSITION
		
		
		// CHECK IF IS DEAD
		if (isDead)
		{
		 	// A dead bat is held in place and skips hit, immunity and flight logic.
		 	GetComponent<Rigidbody2D>().velocity = Vector3.zero;
			return;
		}
		
		// HIT LOGIC
		if (hitted) 
		{
            // With the defaults, a hit at 10.0 s restores the animator after 10.2 s and allows new
            // hits after 10.5 s.
            if(Time.time > lastHitTime + hitTime)
            {
                stopHit();
            }
		}        
        if(isImmune)
        {   
            if(Time.time > lastHitTime + immuneTime)
            {
                isImmune = false;
            }
        }
		
		// FLY LOGIC
		flyIdle();
		// END FLY LOGIC
	}
	#endregion
	
	#region PRESENTATION METHOD
	// START PRESENTATION IN LEVEL
	public void doPresentation()
	{
		// The bat tweens to the presentation point, and setReady halts it two seconds later and
		// signals BossLifeManager.
		isPresenting = true;
		flyToPos();			        
        StartCoroutine (setReady ());		
	}
	
	// START FIGHT
	public void StartFight()
	{
		isFlyingIdle = true;
		GetComponent<Animator>().Play("BossBigBatIdle");
		isPresenting = false;
		// Begins the attack loop; each cycle waits attackTime before choosing an attack.
		StartCoroutine("prepareAttack");
		isFlying = true;
	}
	
	// STOP FLYING TO ATTACK
	void StopFliying()
	{
		isFlying = false;
		Vector2 velocityF = new Vector2 (0, GetComponent<Rigidbody2D>().velocity.y);
		GetComponent<Rigidbody2D>().velocity = velocityF;	
	}
    #endregion
	
	#region ATTACK METHODS
	
	// PREPARE FOR NEXT ATTACK
	public IEnumerator prepareAttack()
	{
		yield return new WaitForSeconds(attackTime);
		
		// Half the time, the bat turns vulnerable, switches to the smaller gem collider and dives
		// after prepareTime. The other half only plays the throw animation and starts no
		// coroutine, so the loop resumes only when endFireAttk is called.
		isPreparing = true;			
		
		// YOU CAN HIT ME
		if(UnityEngine.Random.Range(1, 101) <= 50)
		{
			canBleed = true;			
			setColliderGem();			
			GetComponent<Animator>().Play("BossBigAttk");
			StartCoroutine("flyAttack");
		}
		// YOU CANT HIT ME
		else
		{
			GetComponent<Animator>().Play("BossBigBatThrowFire");
		}
	}
	
	public void throwFire()
	{
		SoundEffects.Instance.PlayBossThrow();

		fireBall = getPooledObj();
		fireBall.transform.position = fireBallPos.transform.position;
		fireBall.SetActive(true);
	}
	
	public void endFireAttk()
	{
		StartCoroutine("prepareAttack");
	}
	
	// PLAYER WELL DEFENDED :)
	public IEnumerator flyAttack()
	{
		yield return new WaitForSeconds(prepareTime);
		
		// Clearing isFlyingIdle stops flyIdle from overwriting velocity on each step, so a single
		// push toward the hero's position at this moment carries the dive.
		isFlyingIdle = false;
		
		GetComponent<Rigidbody2D>().velocity = Vector3.zero;
		
		direction = (hero.transform.position - this.transform.position).normalized;
		GetComponent<Rigidbody2D>().AddForce(direction * flySpeed);

		SoundEffects.Instance.PlayTrollRock ();
	}
	
	// WHEN BIGBAT GETS OUT OF CAMERa
	void OnBecameInvisible()
	{
		// Leaving the view ends the dive: the bat becomes unhittable again, jumps to the
		// after-attack point and tweens to a random return point before the next attack. A dead
		// or idly flying bat is not diving, and its attack loop is not started again.
		if (isDead || isFlyingIdle)
			return;
		canBleed = false;
		
		transform.position = initPos;
		isFlyingIdle = true;
		transform.position = BigBatLocations.batLoc.getAfterAttkPos();
		flyToPos(BigBatLocations.batLoc.getReturnPos());
		// Restarting the loop here is what leads to the next attack after a dive.
		StartCoroutine("prepareAttack");
	}
	#endregion
	
	#region PREFABS AND HITS METHODS
	
	public IEnumerator setReady()
	{
		yield return new WaitForSeconds(2f);
		GetComponent<Rigidbody2D>().velocity = Vector3.zero;
		isFlying = false;
	 	GetComponent<Animator>().Play("BossBigAttk");
		BossLifeManager.Instance.getReady();
	}

	private void fillList()
	{
		for (int i = 0; i < totObjs; i++) 
		{
			GameObject obj = Instantiate(objToThrow);
			obj.SetActive(false);
			
			objList.Add(obj);
		}
	}
	
	public GameObject getPooledObj()
	{
		for (int i = 0; i < objList.Count; i++) 
		{
			if(!objList[i].activeInHierarchy)
			{
				return objList[i];
			}
		}
		return null;
	}
	
	// SET COLLIDER WHEN ITS GEM
	public void setColliderGem()
	{
		// The gem shape is smaller than the reflect shape, about 0.84 by 0.97 against 1.35 by
		// 1.31.
		GetComponent<BoxCollider2D>().offset = new Vector2(-0.03967667F, -0.2557044F);
		GetComponent<BoxCollider2D>().size = new Vector2(0.8423383f, 0.9725122f);
	}
	
	// SET COLLIDER TO REFLECT
	public void setColliderReflect()
	{
		GetComponent<BoxCollider2D>().offset = new Vector2(-0.03967619F, -0.1587131F);
		GetComponent<BoxCollider2D>().size = new Vector2(1.353747f, 1.307574f);
	}
	
	public void hitBoss()
	{
        // Hits count only during a dive, while alive and outside the immunity window. The hit
        // sprite replaces the animation until stopHit re-enables the Animator.
        if (!canBleed)
            return;
        
        if (isDead)
            return;		

        if(isImmune)
            return;

		SoundEffects.Instance.PlayDamage2 ();
		
		hitted = true;                
        lastHitTime = Time.time;
		
		if (GetComponent<Animator>().enabled)
		{
			GetComponent<Animator>().enabled = false;
			GetComponent<SpriteRenderer>().sprite = sprHit;
		}
		
		doDamage (1f);
		
        // Immunity starts after the damage, so this hit counts but any other within immuneTime
        // does not.
        isImmune = true;
	}
	
	public void hitBossWithSummon(int _damage)
	{
		if (!canBleed)
			return;
        
        if (isDead)
            return;		
		
        if(isImmune)
            return;
		
		SoundEffects.Instance.PlayDamage2 ();
		
		hitted = true;    
        lastHitTime = Time.time;   
		
		// Summon damage applies one point per step and stops once the bat is dead; with Life 2 and
		// damage 3, only two steps run. Unlike hitBoss, it sets no immunity and keeps the Animator
		// running.
		for (int i = 0; i < _damage && !isDead; i++) 
		{
			doDamage (1f);
		}
	}
	
	public void stopHit()
	{
        hitted = false;
		
        if(!GetComponent<Animator>().enabled)
            GetComponent<Animator>().enabled = true;
	}
	
	// DECREASE SCORE VALUE FOR BOSS
	public void doDamage(float _hitPower)
	{
		// BossLifeManager receives the Life value from before this hit is subtracted.
		BossLifeManager.Instance.decreaseLife(Life);
		
		Life -= (int)_hitPower;
		
		// With lifesToFury at 4 and the default timings, the hit that takes Life from 5 to 4 cuts
		// the wait between attacks from 5 to 2 seconds.
		if(Life <= lifesToFury)
		{
			attackTime = attackTimeFury;
		}
		
		if (Life <= 0)
		{
			// Stopping coroutines ends any pending prepareAttack or flyAttack, so the dead bat
			// does not attack again; the Animator is re-enabled in case a hit had turned it off.
			StopAllCoroutines();
            isDead = true;
            GetComponent<Animator>().enabled = true;
            GetComponent<Animator>().Play("BossBigDead");
			GetComponent<Boss>().bossDead();
			
			return;
		}	
	}
	
	// DROP CHEST OBJECT
	public void dropChest()
	{
		// The chest appears at the bat's current position.
		Transform chestObj = Instantiate (chest);				
		chestObj.transform.position = transform.position;
	}
	#endregion
	
	#region FLYING METHOD
	
	// FLY TO POSITION WHICH SET MANUALLY IN INSPECTOR
	public void flyToPos()
	{
		GetComponent<Animator>().Play("BossBigBatIdle");
		
		// Without a BigBatLocations in the scene, the bat only switches animation and stays where
		// it is.
		if(BigBatLocations.batLoc)
			iTween.MoveTo(gameObject, BigBatLocations.batLoc.getPresentationPos(), 3f);
	}
	
	public void flyToPos(Vector3 _pos)
	{
		GetComponent<Animator>().Play("BossBigBatIdle");
		
		if(BigBatLocations.batLoc)
			iTween.MoveTo(gameObject, _pos, 3f);
	}
	
	// FLY DIRECTION
	public void flyIdle()
	{
		if (!isFlyingIdle)
			return;
		
		// X is negated, so with both speeds positive the bat moves left and up.
		Vector2 velocityF = new Vector2 (-speedX, speedY);
		GetComponent<Rigidbody2D>().velocity = velocityF;	
	}
	
	// CHANGE FLIGHT DIRECTION TO BOUNCE FALSE REGULARLY
	public void changeDirectionY()
	{
		speedY = speedY * -1;
	}
	
	public void changeDirectionX()
	{
		speedX = speedX * -1;
	}
	
	#endregion
	
	#region COLLISIONS METHODS
	
	void OnTriggerEnter2D(Collider2D _col)
	{	
		// TEST CONF TO DIE WITH ONE ATTACK
		if(TestConfigLoader.testConf.killBossOneShoot)
		{
			// This applies on any trigger contact, before the tag checks, and regardless of
			// canBleed or immunity.
			doDamage(11f);
		}
		
		if(_col.gameObject.tag == "Arrow")
		{
			Arrow arrow = _col.gameObject.GetComponent<Arrow>();
			
			// While the bat is not diving, arrows bounce back and the collider takes its larger
			// reflect shape.
			if(!canBleed)
			{
				setColliderReflect();
				arrow.reflectArrow();
				SoundEffects.Instance.playBossReflect();

			}else{
				setColliderGem();
				hitBoss();
				_col.gameObject.SetActive(false);
			}   
			
		}
		
		if(_col.gameObject.tag == "ArrowRain")
		{
			if(!canBleed)
			{
				setColliderReflect();
				
			}else{
				setColliderGem();
				hitBoss();
				
				// Rain arrows flagged dontRemove stay active after hitting.
				if(!_col.gameObject.GetComponent<MovementArrowRain>().dontRemove)
					_col.gameObject.SetActive(false);
			}   
			
		}
		
		// Only Spell and SpellBeam exclude each other; every other tag is checked separately.
		if(_col.gameObject.tag == "Spell")
		{
			Spell spell = _col.gameObject.GetComponent<Spell>();
			
			if(!canBleed)
			{
				setColliderReflect();
				spell.afterHit();
				SoundEffects.Instance.playBossReflect();

			}else{
				setColliderGem();
				hitBoss();				
				spell.afterHit();				
			}  
		}
		else if(_col.gameObject.tag == "SpellBeam")
		{
			if(!canBleed)
			{
				setColliderReflect();
			}
			else
			{
				setColliderGem();
				hitBoss();
			} 
		}
		
		if(_col.gameObject.tag == "Weapon")
		{
			if(!canBleed)
			{
				setColliderReflect();
				SoundEffects.Instance.playBossReflect();

			}else{
				setColliderGem();
				hitBoss();
			} 
		}
		
		if(_col.gameObject.tag == "Hero")
		{
			// Touching the hero damages it whether or not the bat is diving.
			hero.hitHero();
			LifeManager.lifeMngr.decreaseLife();
		}
		
		if(_col.gameObject.tag == "TrollLimit")
		{
			Utils.DebugLog("TROLL LIMIT");
		}
	}
	
	#endregion
}
