using UnityEngine;

// State of the hero (knight or archer), on the object tagged "Hero".
public class Hero : MonoBehaviour {

	public bool isDead;
	public bool isDefeated;
	public bool isVictory;
	public bool isDrinking;
	public bool isDoingSS;
	public bool isGettingReady;
	public bool idle;
	public bool isPreparing;
	public bool isAttacking;

	private Transform groundDetector;

	void Awake() {
		groundDetector = transform.Find("GroundDetector");
	}

	public void playAnim(string _name) {
		GetComponent<Animator>().Play(_name);
	}

	public void setIdle() {
		idle = true;
		isPreparing = false;
		isAttacking = false;
	}

	public void setAtkPos() {
		isPreparing = true;
		idle = false;
	}

	// On air when no Terrain lies between the hero and its ground detector, as Jumper tests it.
	public bool isOnAir() {
		bool isGrounded = Physics2D.Linecast(transform.position, groundDetector.position,
											 1 << LayerMask.NameToLayer("Terrain"));
		return !isGrounded;
	}

	public void hitHero() {
		if(!isDead) {
			playAnim("hit");
		}
	}
}
