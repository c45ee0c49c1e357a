/*
 * Defines the game's achievements through Achieve, each as one property in '>' mode plus a
 * single-property achievement of its own, and forwards counter changes followed by an unlock
 * check. Static carry fields keep selected counters across level loads and seed the properties
 * when initAchievements runs again. Unlock popups appear one at a time: showPopup marks the panel
 * Busy and queues further names, and an iTween chain of showPopup, hidePopup and checkForMoreAch
 * slides the panel in, back out, and frees it for the next queued name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using SmartLocalization;
using EvtatorsUtilities;

/**
 * Achievement Manager handle the unlocking status of the achievements and show it in a Popup.
 **/
public class AchievementManager: MonoBehaviour {
	
	//static Instance of AchievementManager which allows it to be accessed by any other script.
	public static AchievementManager Instance;
	
	/// <summary>
	/// Unlock thresholds; since isActive uses a strict '&gt;', a counter must exceed these, so a
	/// threshold of 5 unlocks at 6.
	/// </summary>
	[Header("Values to unlock")]
	public int arcadeWaves;
	public int potions;
	public int elvishPotions;
	public int ssCasts;
	public int comboNum;
	public int soulOrbUsed;
	
	[Header("Popup Info")]
	public Text achievNameTx;
	public Text achievTitleTx;
	public Image achievImg;
	
	[Header("Popup Positions")]
	public Image   achievPanel;
	public RectTransform initPos;
	public RectTransform endPos;
	
	//Save Values between levels
	public static int potionsCarry = 0;
	public static int elvishPotionsCarry = 0;
	public static int ssCastsCarry = 0;
	public static int comboNumCarry = 0;
	public static int soulOrbUsedCarry = 0;
	
	
	public static string ACH_BOSS_RUSH = "CompleteBossRush";
	/// <summary>
	/// Holds the property name, which differs from the achievement name 'CompleteArcadeWaves';
	/// these constants are property names for getValue.
	/// </summary>
	public static string ACH_ARCADE_WAVES = "CompleteArcadWaves";
	public static string ACH_SOUND_TEST = "UnlockSoundTest";
	public static string ACH_READ = "ReadIntroStory";
	public static string ACH_USE_SS = "CastSS";
	public static string ACH_USE_POTIONS = "UsePotions";
	public static string ACH_USE_ELV_POTION = "UseElvishPotions";
	public static string ACH_COMBO = "Combo";
	public static string ACH_FLAWLES = "Flawless";
	public static string ACH_FLAWLESS_TOWER = "FlawlessTower";
	public static string ACH_USE_SOUL_ORB = "SoulOrbEnemyKill";
	public static string ACH_USE_SS3 = "SSLevel3";
	
	public enum State
	{
		Free,
		Busy
	}
	
	//States of Achievement popup panel (Busy or Free)
	public State state;
	//List of Achievements to pop. Save the achievements Identifiers
	List<string> achievToPopList = new List<string>();
	
	//Languages
	SmartLocalization.LanguageManager languageManager;
	
	void Awake()
	{
		Instance = this;
		state = AchievementManager.State.Free;
	}
	
	void Start()
	{
		languageManager = SmartLocalization.LanguageManager.Instance;
		achievPanel.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// init replaces both dictionaries, so this must run before any value is set, and running it
	/// again restarts all values and unlocked flags, seeding the carried counters.
	/// </summary>
	public void initAchievements()
	{
		Achieve.Instance.init();
		//Achievements for Level complete
		createAchievement("CompleteLevel1","CompleteLevel1",0,0);
		createAchievement("CompleteLevel2","CompleteLevel2",0,0);
		createAchievement("CompleteLevel3","CompleteLevel3",0,0);
		createAchievement("CompleteLevel4","CompleteLevel4",0,0);
		createAchievement("CompleteLevel5","CompleteLevel5",0,0);
		createAchievement("CompleteLevel6","CompleteLevel6",0,0);
		createAchievement("CompleteLevel7","CompleteLevel7",0,0);
		createAchievement("CompleteLevel8","CompleteLevel8",0,0);
		//Mode achievements
		createAchievement("CompleteBossRush","CompleteBossRush",0,0);
		createAchievement("CompleteArcadeWaves","CompleteArcadWaves",0,arcadeWaves);
		//Other achievements
		createAchievement("UnlockSoundTest","UnlockSoundTest",0,0);
		createAchievement("ReadIntroStory","ReadIntroStory",0,0);
		createAchievement("CastSS","CastSS",ssCastsCarry,ssCasts);
		createAchievement("UsePotions","UsePotions",potionsCarry,potions);
		createAchievement("UseElvishPotions","UseElvishPotions",elvishPotionsCarry,elvishPotions);
		createAchievement("Combo","Combo",comboNumCarry,comboNum);
		createAchievement("Flawless","Flawless",0,0);
		createAchievement("FlawlessTower","FlawlessTower",0,0);
		createAchievement("SoulOrb","SoulOrbEnemyKill",soulOrbUsedCarry,soulOrbUsed);
		createAchievement("SSLevel3","SSLevel3",0,0);
	}
	
	/// <summary>
	/// Dictionary.Add throws on a repeated name, so each _prop and _name may be defined once per
	/// init.
	/// </summary>
	public void createAchievement(string _name, string _prop, int _initVal, int _valToUnlock)
	{
		List<string> props = new List<string>();
		props.Add(_prop);
		Achieve.Instance.defineProperty(_prop,_initVal,Achieve.ACTIVE_IF_GREATER_THAN,_valToUnlock,null);
		Achieve.Instance.defineAchievement(_name,props);
	}
	
	public void unlockLevelAchievement()
	{
		// With currentLevel 3 this adds 1 to 'CompleteLevel3'; null tags checks all achievements.
		Achieve.Instance.addValue("CompleteLevel"+WarcherGame.currentLevel,1);
		
		Achieve.Instance.checkAchievements(null);
	}
	
	public void addPropertyVal(string _propName, int _val)
	{
		Achieve.Instance.addValue(_propName, _val);
		Achieve.Instance.checkAchievements(null);
	}
	
	/// <summary>
	/// Static fields survive scene loads, so the next initAchievements starts these counters from
	/// here instead of 0.
	/// </summary>
	public void carryValues()
	{
		potionsCarry = Achieve.Instance.getValue(ACH_USE_POTIONS);
		elvishPotionsCarry = Achieve.Instance.getValue(ACH_USE_ELV_POTION);
		ssCastsCarry = Achieve.Instance.getValue(ACH_USE_SS);
		comboNumCarry = Achieve.Instance.getValue(ACH_COMBO);
		soulOrbUsedCarry = Achieve.Instance.getValue(ACH_USE_SOUL_ORB);
	}
	
	public void resetValues()
	{
		potionsCarry = 0;
		elvishPotionsCarry = 0;
		ssCastsCarry = 0;
		comboNumCarry = 0;
		soulOrbUsedCarry = 0;
	}
	
	public void showPopup(string _identifier)
	{
		if ( state == State.Busy )
		{
			addAchToQueue(_identifier);
		}
		else if ( state == State.Free )
		{
			// Marks Busy first so names arriving during the slide are queued; the tween moves only
			// the y position, reaching endPos in 1 second and then calling hidePopup.
			state = State.Busy;
			achievPanel.gameObject.SetActive(true);
			achievNameTx.text = languageManager.GetTextValue("Achievement."+_identifier+".Name");
			achievTitleTx.text = languageManager.GetTextValue("Achievement.Unlocked.Title");
			AchievementsImages.Instance.setAchImg(_identifier);
			iTween.MoveTo(achievPanel.gameObject, iTween.Hash("y",endPos.position.y,"easetype",iTween.EaseType.easeInOutQuad,"oncompletetarget",gameObject,"oncomplete","hidePopup","time",1));
		}
	}
	
	public void hidePopup()
	{
		SoundEffects.Instance.PlayAchievement();
		// Waits 1.5 seconds on screen, slides back to initPos in 1 second, then calls
		// checkForMoreAch.
		iTween.MoveTo(achievPanel.gameObject, iTween.Hash("y",initPos.position.y,"easetype",iTween.EaseType.easeInOutQuad,"oncompletetarget",gameObject,"oncomplete","checkForMoreAch","time",1,"delay",1.5f));
	}
	
	//Check for more achievement in the queue. If it exists, pop the first one
	public void checkForMoreAch()
	{
		// Free is set before showPopup so the next queued name goes to the free branch instead of
		// back into the queue.
		state = State.Free;
		if ( achievToPopList.Count > 0 )
		{
			showPopup(achievToPopList.PopFirst());
		}
	}
	
	public void addAchToQueue(string _identifier)
	{
		achievToPopList.Add(_identifier);
	}
}
