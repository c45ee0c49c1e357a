using UnityEngine;

// movement behavior for underground enemies that are coming from the depths of the earth
public class MovementUnderground : MonoBehaviour {

    public float speed = 1.0f;                      // speed of the movement

    private Vector3 pos;                            // position
    private Collider2D col;                         // collider of MadD
    private bool isOnSurface;                       // if on the surface
    private Animator anim;                          // animator of MadD
	private GameObject ingameShop;					// pause flag

	// Use this for initialization
	void Start () {
        
	}

	void OnEnable()
	{	
	
		// While climbing, child colliders and gravity are off. Advance and Jumper are disabled and
		// the Enemy is immune until it surfaces.
		isOnSurface = false;	
		anim = GetComponent<Animator> ();
		anim.Play ("Climbing");
        deactivateColliders();
		GetComponent<Rigidbody2D> ().gravityScale = 0.0f;
		if(GetComponent<Advance> ()) {
			GetComponent<Advance> ().enabled = false;
		}
		if(GetComponent<Jumper> ()) {
			GetComponent<Jumper> ().enabled = false;
		}
        GetComponent<Enemy>().immune = true;
		ingameShop = GameObject.FindWithTag("IngameShop");
	}

	void FixedUpdate()
	{
		// With the shop open, the climb is held still.
		if (ingameShop.GetComponent<IngameShop>().isShopOpen) {
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			return;
		}
		goToSurface ();
	}

	// go out of the underground
	public void goToSurface()
	{
		if(isOnSurface)
			return;

		// Keeps the horizontal velocity and rises at speed until surfaced.
		Vector2 velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, speed);
		GetComponent<Rigidbody2D>().velocity = velocity;
	}

    // turn off colliders unless on the surface
    public void deactivateColliders()
    {        
        // Every direct child must carry a BoxCollider2D.
        foreach (Transform child in transform)
        {
            col = child.GetComponent<BoxCollider2D>();
            col.enabled = false;
        }
    }

    public void activateColliders()
    {
        foreach (Transform child in transform)
        {
            col = child.GetComponent<BoxCollider2D>();
            col.enabled = true;
        }
    }

	void OnTriggerExit2D(Collider2D _col)
	{
		// Leaving a trigger tagged Ground or ArrowHit counts as surfacing. isOnSurface makes this
		// run once per enable.
		if (_col.gameObject.tag == "Ground" || _col.gameObject.tag == "ArrowHit") {
			if(!isOnSurface) {

				isOnSurface = true;
				anim.Play ("walk");
	            activateColliders();
				GetComponent<Enemy>().immune = false;
				// The rise is stopped before gravity is turned back on.
				GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
				GetComponent<Rigidbody2D> ().gravityScale = 1.0f;
				if(GetComponent<Advance> ()) {
						GetComponent<Advance> ().enabled = true;
				}
				if(GetComponent<Jumper> ()) {
						GetComponent<Jumper> ().enabled = true;
				}
			}
		}
	}

}
