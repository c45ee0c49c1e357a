// Game state kept between scenes, and the ids it is compared with.
public static class WarcherGame {

	/// <summary>
	/// These ids are ordinary static fields, not const, so any script can reassign them. Each group
	/// numbers from 1 upward, so ids from different groups overlap and must not be compared across
	/// groups.
	/// </summary>
	public static int LEVEL_1 = 1;
	public static int LEVEL_2 = 2;
	public static int LEVEL_3 = 3;
	public static int LEVEL_4 = 4;
	public static int LEVEL_5 = 5;
	public static int LEVEL_6 = 6;
	public static int LEVEL_7 = 7;
	public static int LEVEL_8 = 8;
	/// <summary>
	/// The selections are static, so they survive scene loads, but they return to these starting
	/// values each time the game process starts.
	/// </summary>
	public static int currentLevel = LEVEL_1;

	public static int STORY_MODE = 1;
	public static int ARCADE_MODE = 2;
	public static int BOSS_RUSH_MODE = 3;
	public static int currentMode = STORY_MODE;

	public static int KNIGHT = 1;
	public static int ARCHER = 2;
	public static int characterSelected = KNIGHT;

	public static int WEAPON_DEFA = 1;
	public static int WEAPON_AXE = 2;
	public static int WEAPON_SPEAR = 3;
	public static int WEAPON_SHOVEL = 4;
	public static int WEAPON_LONG_SWORD = 5;
	public static int WEAPON_SCIMITAR = 6;
	public static int WEAPON_HALBERD = 7;
	public static int WEAPON_DOUBLE_AXE = 8;
	public static int WEAPON_KATANA = 9;
	public static int currentWeaponId = WEAPON_DEFA;

	// Same as WEAPON_DEFA: Knight.changeWeapon shows the default weapon through ARROW_DEFA.
	public static int ARROW_DEFA = 1;
	public static int ARROW_DOUBLE = 2;
	public static int currentArrowId = ARROW_DEFA;

	public static int SHIELD_WOODEN = 1;
	public static int SHIELD_STEEL = 2;
	public static int SHIELD_IMPERIAL = 3;
	public static int currentShieldId = 0; // no shield

	public static int SPELL_DEFA = 1;
	public static int currentSpellId = SPELL_DEFA;

	/// <summary>
	/// These flags live in memory only and start with these values on each launch.
	/// </summary>
	public static bool gameCenterReported = false;
	public static bool showAnimIntro = true;
	public static bool backFromStories = false;
}
