/*
 * Throws projectiles from a ThrowerObjectPool on a repeating timer that starts after delay seconds
 * in OnEnable and is cancelled in OnDisable. throwToHero wins over throwParable, while throwLine
 * is checked on its own, so one tick can launch two objects. No throws happen after the boss is
 * defeated or while the shop is open, and Update stops the timer once the Enemy component reports
 * death. The hero is found by tag in Start and must exist then, or hero stays null.
 */
using UnityEngine;

public class Thrower : MonoBehaviour {

    public float xForce = 300.0f;
    public float yForce = 300.0f;
    public float delay;
    public float repeatTime;
    public bool throwToHero;
    public bool throwParable;
    public bool throwLine;
    private Transform objPos;
    private GameObject objInst;

    private Animator anim;
	private GameObject ingameShop;                        // pause flag

    private Hero hero;

    void Awake ()
    {
        anim = GetComponent<Animator>();
    }

    void Start()
    {
        GameObject heroObj = GameObject.FindWithTag("Hero");
        hero = heroObj.GetComponent<Hero>();
		ingameShop = GameObject.FindWithTag("IngameShop");
	}

    void Update()
    {
        // This cancels again every frame while dead, and only a later OnEnable restarts throwing.
        if (GetComponent<Enemy>().isDead == true)
            CancelInvoke("throwObject");

        
    }

	// Use this for initialization
	void OnEnable () {

        InvokeRepeating ("throwObject", delay, repeatTime);
	}

    void OnDisable()
    {
        CancelInvoke("throwObject");
    }

    public void throwObject()
    {
        if (LevelManager.Instance.isBossDefeated) {
            return;
        }
        if (throwToHero)
        {
            throwDirectly();
        }
        else if (throwParable)
        {
            throwWithForce();
        }
        // Because this is not else-if, a straight throw can follow a direct or arc throw in the
        // same call, and it overwrites objInst.
        if (throwLine)
        {
            throwLineRect();
        }
    }

    public void throwDirectly()
    {
		if (ingameShop.GetComponent<IngameShop>().isShopOpen) {
			return;
		}
		
		anim.Play("throw");
        objInst = GetComponent<ThrowerObjectPool>().getPooledObj();
        objInst.SetActive(true);
        objInst.transform.position = transform.position;
        objInst.GetComponent<Rigidbody2D>().isKinematic = false;

        // Normalizing makes the push 50 regardless of distance, so near and far targets get the
        // same launch speed.
        Vector2 direction = (hero.transform.position - transform.position).normalized;
        objInst.GetComponent<Rigidbody2D>().AddForce(direction * 50.0f);

    }

	public void throwWithForce()
	{
		if (ingameShop.GetComponent<IngameShop>().isShopOpen) {
			return;
		}
		anim.Play ("throw");
		objInst = GetComponent<ThrowerObjectPool>().getPooledObj();
		objInst.SetActive(true);
		objInst.transform.position = transform.position;
		objInst.GetComponent<Rigidbody2D>().isKinematic = false;
		// Gravity is set on so the fixed xForce and yForce push gives an arc; the direct throw
		// leaves whatever gravity the pooled object already has.
		objInst.GetComponent<Rigidbody2D>().gravityScale = 1.0f;
		Vector2 throwing = new Vector2(xForce, yForce);
		objInst.GetComponent<Rigidbody2D>().AddForce(throwing);
	}

    public void throwLineRect()
    {
		if (ingameShop.GetComponent<IngameShop>().isShopOpen) {
			return;
		}
		
		anim.Play("throw");
        objInst = GetComponent<ThrowerObjectPool>().getPooledObj();
        objInst.SetActive(true);
        objInst.transform.position = transform.position;

        objInst.GetComponent<EnemyProjectile>().setLineRect();

        objInst.GetComponent<Rigidbody2D>().isKinematic = false;
        // No force is added here, and zero gravity stops the projectile from dropping, so it moves
        // only as setLineRect set it up.
        objInst.GetComponent<Rigidbody2D>().gravityScale = 0.0f;


    }

    public void returnToWalk()
    {
        anim.Play("walk");

    }


}
