/*
 * Holds the scene positions the crow boss uses: a presentation point, two return points and four
 * platforms. The static Instance is set in Awake, and getSpacePos maps a platform number to that
 * platform's position.
 */
using UnityEngine;

public class BigCrowLocations : MonoBehaviour {

	public static BigCrowLocations Instance;
	
	public Transform presentationPos;			// POSITION AT THE START OF LEVEL
	
	public Transform returnPoint1;				// POINTS BEFORE ANY ATTACK
	public Transform returnPoint2;
	
	public Transform platform1;                 // THE 4 PLARFORMS TO ATTACK
	public Transform platform2;
	public Transform platform3;
	public Transform platform4;
	
	/// <summary>
	/// These numbers are public fields, so the Inspector can change them, yet getSpacePos matches
	/// the literals 1 to 4, not these fields.
	/// </summary>
	public int PLAT1 = 1;
	public int PLAT2 = 2;
	public int PLAT3 = 3;
	public int PLAT4 = 4;
	
	void Awake()
	{
		Instance = this;
	}

	public Vector2 getPresentationPos()
	{
		return(presentationPos.transform.position);
	}
	
	public Vector3 getSpacePos(int _pos)
	{
		switch(_pos)
		{
		case 1:
			return(platform1.transform.position);
		case 2: 
			return(platform2.transform.position);
		case 3: 
			return(platform3.transform.position);
		case 4: 
			return(platform4.transform.position);
		// Any number outside 1 to 4, such as 0 or 5, falls back to the first platform.
		default:
			return(platform1.transform.position);
		}
	}
}
