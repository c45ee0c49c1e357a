/*
 * Pooled projectile aimed at the hero when enabled, and disabled after four seconds or on touching
 * the hero. A hit damages the hero, decreases the shared life count and returns the feather to the
 * pool at once.
 */
using UnityEngine;

public class BigCrowFeather : MonoBehaviour {

	private float disappearTime = 4f;
	Hero hero;
	Vector2 direction;
	
	void OnEnable(){
		GameObject go = GameObject.FindWithTag("Hero");
		hero = go.GetComponent<Hero>();
		throwFire ();
		Invoke("Delete", disappearTime);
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
		CancelInvoke ("Delete");
	}
	
	void OnTriggerEnter2D(Collider2D _col)
	{
		if(_col.gameObject.tag == "Hero")
		{
			hero.hitHero();
			LifeManager.lifeMngr.decreaseLife();
			GetComponent<Rigidbody2D>().velocity = Vector3.zero;
			// Deactivating here also cancels the pending four-second timer, so it cannot disable
			// this feather after its next reuse.
			Delete();
		}
	}
}
