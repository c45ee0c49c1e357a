/*
 * Pooled projectile that, each time it is enabled, pushes itself toward the object tagged Hero and
 * disables itself after four seconds. Touching the hero damages it, decreases the shared life
 * count and halts the projectile while it plays its end animation.
 */
using UnityEngine;

public class BigBatFire : MonoBehaviour {
	
	private float disappearTime = 4f;
	Hero hero;
	Vector2 direction;
	
	void OnEnable(){
		GameObject go = GameObject.FindWithTag("Hero");
		hero = go.GetComponent<Hero>();
		throwFire ();
		Invoke("Delete", disappearTime);
		// Clears velocity left over from an earlier use of this pooled object; the force just
		// queued by AddForce is applied at the next physics step, so the shot still moves.
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
	}
	
	public void throwFire()
	{
		if(hero == null)
			return;
		
		GetComponent<Rigidbody2D>().isKinematic = false;
		direction = (hero.transform.position - this.transform.position).normalized;
		GetComponent<Rigidbody2D>().AddForce(direction * 50f);
	}
	
	public void Delete()
	{
		this.gameObject.SetActive(false);
		// If Delete runs before the timer fires, cancelling the timer keeps the old call from
		// disabling the object after it is reused.
		CancelInvoke ("Delete");
	}
	
	void OnTriggerEnter2D(Collider2D _col)
	{
		if(_col.gameObject.tag == "Hero")
		{
			GetComponent<Animator> ().Play ("FireBallDead");
			
			hero.hitHero();
			LifeManager.lifeMngr.decreaseLife();
			
			GetComponent<Rigidbody2D>().velocity = Vector3.zero;
			
		}
	}
}
