/*
 * Ten seconds after Start and then every 15 seconds, re-enables the Animator and asks it to play
 * again.
 */
using UnityEngine;

public class BigFoot : MonoBehaviour {

	void Start () {
		InvokeRepeating("appear", 10 ,15);
	}
	
	public void appear()
	{
		GetComponent<Animator>().enabled = true;
		GetComponent<Animator>().Play(string.Empty);
	}
}
