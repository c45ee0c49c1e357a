/*
 * Scene-placed set of waypoints for the bat boss, reached through the static batLoc set in Awake;
 * each getter returns the position of an assigned transform.
 */
using UnityEngine;

public class BigBatLocations : MonoBehaviour {

	public static BigBatLocations batLoc;
	
	public Transform presentationPos;			// POSITION AT THE START OF LEVEL
	
	public Transform returnPoint1;				// POINTS BEFORE ANY ATTACK
	public Transform returnPoint2;
	public Transform pointAfterAttk;
	
	void Awake()
	{
		batLoc = this;
	}
	
	public Vector2 getAfterAttkPos()
	{
		return(pointAfterAttk.transform.position);
	}
	
	public Vector2 getPresentationPos()
	{
		return(presentationPos.transform.position);
	}
	
	public Vector2 getReturnPos()
	{
		// The roll is 1 to 100 inclusive, and values 1 to 50 pick returnPoint1, so each point has
		// an even chance.
		int rand = Random.Range(1,101);
		if(rand <= 50)
			return(returnPoint1.transform.position);
		else
			return(returnPoint2.transform.position);
	}
}
