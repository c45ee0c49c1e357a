/*
 * Sets the rigidbody position directly each physics step. The position is a base point drifting
 * along transform.right plus a sine offset along the up axis captured in OnEnable. The base point
 * starts at this object's position when enabled and reverses direction after the boss is defeated.
 */
using UnityEngine;

public class MovementWavy : MonoBehaviour {

	public float speed = 3.0f;
    public float frequency = 3.0f;
    public float magnitude = 1.5f;
    public Vector2 startPos;

    private Vector3 pos;
    private Vector3 axis;
	private GameObject ingameShop;
	private bool isRunningAway = false;

	// Use this for initialization
	void Start () {
		ingameShop = GameObject.FindWithTag("IngameShop");
	}

    void OnEnable()
	{
		pos = GetComponent<EnemyStartPosition>().transform.position;
        axis = transform.up;
	}
	
	void FixedUpdate()
	{
		if (ingameShop.GetComponent<IngameShop>().isShopOpen || GetComponent<Enemy>().getDeadStatus()) {
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			return;
		}
		walkSin ();
	}

	void walkSin()
	{
		if (LevelManager.Instance.isBossDefeated) {
			// Time.deltaTime here is the fixed step, so at speed 3 the base point moves 3 units
			// per second.
			pos += transform.right * Time.deltaTime * speed;
			if(!isRunningAway) {
				FlipSprite();
				isRunningAway = true;
			}
		} else {
			pos -= transform.right * Time.deltaTime * speed;
		}
        // With magnitude 1.5 and frequency 3, the offset swings between -1.5 and +1.5 and
        // completes a cycle about every 2.09 s.
        Vector3 currentPos = pos + axis * Mathf.Sin (Time.time * frequency) * magnitude;
        currentPos.z = 0;
        GetComponent<Rigidbody2D>().position = currentPos;
	}

    /// <summary>
    /// Resetting pos as well keeps the next step from snapping back to the old base point.
    /// </summary>
    public void toStartPos()
    {
        transform.position = new Vector2(startPos.x, startPos.y);
        pos = transform.position;
    }

	public void FlipSprite()
	{
		Vector3 scale = transform.localScale;
		scale.x *= -1;
		transform.localScale = scale;
	}
}
