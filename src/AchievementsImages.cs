/*
 * Sets the unlock popup's image from the Sprite field whose name equals the achievement name,
 * found by reflection.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementsImages : MonoBehaviour {

	public static AchievementsImages Instance;
	
	[Header("Popup Image")]
	public Image achImg;
	
	[Header("Achievements Images")]
	public Sprite CompleteLevel1;
	public Sprite CompleteLevel2;
	public Sprite CompleteLevel3;
	public Sprite CompleteLevel4;
	public Sprite CompleteLevel5;
	public Sprite CompleteLevel6;
	public Sprite CompleteLevel7;
	public Sprite CompleteLevel8;
	public Sprite CompleteBossRush;
	public Sprite CompleteArcadeWaves;
	public Sprite UnlockSoundTest;
	public Sprite ReadIntroStory;
	public Sprite CastSS;
	public Sprite UsePotions;
	public Sprite UseElvishPotions;
	public Sprite Combo;
	public Sprite Flawless;
	public Sprite FlawlessTower;
	public Sprite SoulOrb;
	public Sprite SSLevel3;

	void Awake()
	{
		Instance = this;
	}
	
	public void setAchImg(string _identifier)
	{
		// Names must match field names exactly, such as 'SoulOrb' rather than its property
		// 'SoulOrbEnemyKill'; overrideSprite leaves the Image's own sprite underneath.
		achImg.overrideSprite = (Sprite) GetType().GetField(_identifier).GetValue(this);
	}
}
