/*
 * Deactivates its object two seconds after each enable; because the timer starts in OnEnable,
 * reactivating the object restarts the countdown.
 */
using UnityEngine;
using System.Collections;

public class BlackHole : MonoBehaviour {

	IEnumerator KillOnAnimationEnd()
	{
		yield return new WaitForSeconds (2f);
		this.gameObject.SetActive (false);
	}
	
	void OnEnable()
	{
		StartCoroutine (KillOnAnimationEnd ());
	}
}
