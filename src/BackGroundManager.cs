/*
 * Picks which level background to spawn when the scene starts and records the choice in the shared
 * WarcherGame.currentLevel. Arcade mode rolls a number, while story and boss-rush modes reuse the
 * level already stored. That number is matched against the LEVEL constants, and the bg prefab in
 * the matching slot is instantiated.
 */
using UnityEngine;

public class BackGroundManager : MonoBehaviour {

	public Transform bg1;
	public Transform bg2;
	public Transform bg3;
	public Transform bg4;
	public Transform bg5;
	public Transform bg6;
	public Transform bg7;
	public Transform bg8;

	int levelToLoad;
	
	/// <summary>
	/// A number that matches none of the LEVEL constants spawns no background and leaves
	/// currentLevel as it was.
	/// </summary>
	void Start () {

		// CHECK IF ARCADE MODE, LOAD A RANDOM LEVEL BY NUMBER
		if(WarcherGame.currentMode == WarcherGame.ARCADE_MODE)
		{
			// Random.Range with int arguments excludes the upper bound, so the roll is 1 to 8.
			levelToLoad = Random.Range(1,9);
		}
		else if(WarcherGame.currentMode == WarcherGame.STORY_MODE || WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE)
			levelToLoad = WarcherGame.currentLevel;


		// LOAD LEVEL BASE ON CURRENT LEVEL OR ON LEVEL RANDOMIZED
		if(levelToLoad == WarcherGame.LEVEL_1)
		{
			Instantiate(bg1);
			// Writing the level back matters in arcade mode, where currentLevel then holds the
			// rolled level instead of the previously stored one.
			WarcherGame.currentLevel = WarcherGame.LEVEL_1;
		}
		else if(levelToLoad == WarcherGame.LEVEL_2)
		{
			Instantiate(bg2);
			WarcherGame.currentLevel = WarcherGame.LEVEL_2;
		}
		else if(levelToLoad == WarcherGame.LEVEL_3)
		{
			Instantiate(bg3);
			WarcherGame.currentLevel = WarcherGame.LEVEL_3;
		}
		else if(levelToLoad == WarcherGame.LEVEL_4)
		{
			Instantiate(bg4);
			WarcherGame.currentLevel = WarcherGame.LEVEL_4;
		}
		else if(levelToLoad == WarcherGame.LEVEL_5)
		{
			Instantiate(bg5);
			WarcherGame.currentLevel = WarcherGame.LEVEL_5;
		}
		else if(levelToLoad == WarcherGame.LEVEL_6)
		{
			Instantiate(bg6);
			WarcherGame.currentLevel = WarcherGame.LEVEL_6;
		}
		else if(levelToLoad == WarcherGame.LEVEL_7)
		{
			Instantiate(bg7);
			WarcherGame.currentLevel = WarcherGame.LEVEL_7;
		}
		else if(levelToLoad == WarcherGame.LEVEL_8)
		{
			Instantiate(bg8);
			WarcherGame.currentLevel = WarcherGame.LEVEL_8;
		}
	}

}
