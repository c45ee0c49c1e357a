/*
 * Two and a half seconds after it is enabled or appear is called, disappear turns the collider off
 * and plays "teleport". teleport turns the collider back on and moves the object randomly.
 */
using UnityEngine;
using System.Collections;

public class Teleporter : MonoBehaviour {

	void OnEnable()
	{
		StartCoroutine ("disappear");
	}

	public void appear()
	{
		StartCoroutine ("disappear");
		teleport ();
	}

	public IEnumerator disappear()
	{
		yield return new WaitForSeconds(2.5f);
		GetComponent<BoxCollider2D>().enabled = false;
		GetComponent<Animator>().Play ("teleport");
	}

	void OnDisable()
	{
		CancelInvoke ("teleportAnim");
	}

	public void teleport()
	{
		GetComponent<BoxCollider2D>().enabled = true;
		// The object moves left by up to 1 unit and up or down by up to 2 units.
		Vector2 noise = new Vector2 (Random.Range (0.0f, 1.0f), Random.Range (0.0f, 2.0f));
		Vector2 newPos = transform.position;
		newPos.x -= noise.x;
		// The integer range is 0 to 100, so 50 of 101 values pick upward.
		if (Random.Range(0, 101) < 50) {
			newPos.y += noise.y;
		} else {
			newPos.y -= noise.y;
		}
		transform.position = newPos;
	}

}
