/*
 * These tests drive the achievement flow in the menu scene. Each test loads MenuScene, feeds
 * property values to AchievementManager, and then checks three things: the unlock flag that
 * DataManager reports, the popup panel's name text and sprite, and the totals Achieve keeps. Timed
 * checks move the game clock on with Host.wait. Tests that need a saved flag or a level number set
 * PlayerPrefs or WarcherGame.currentLevel before calling load.
 */
using EngineStandIn;
using UnityEngine;
using Xunit;

public class AchievementsTests : Play {

	[Fact]
	public void unlockingShowsTheNamedPopupAndQueuesTheNext() {
		load("MenuScene");
		AchievementManager manager = AchievementManager.Instance;
		manager.addPropertyVal(AchievementManager.ACH_USE_POTIONS, 6);
		Assert.Equal(1, DataManager.Instance.getData("UsePotions"));
		Assert.True(manager.achievPanel.gameObject.activeSelf);
		Assert.Equal("Drink potions", manager.achievNameTx.text);
		Assert.Equal("UsePotions", manager.achievImg.overrideSprite.name);

		// The second unlock is asked for while the first popup is still shown, so the name text
		// must stay on the first achievement for now.
		manager.addPropertyVal(AchievementManager.ACH_USE_SS, 7);
		Assert.Equal("Drink potions", manager.achievNameTx.text);
		// After 1.1 s the panel must sit at endPos. After 2.6 s more (3.7 s in all) the queued
		// achievement has taken the popup over.
		Host.wait(1.1f);
		Assert.Equal(manager.endPos.position.y, manager.achievPanel.transform.position.y);
		Host.wait(2.6f);
		Assert.Equal("Cast soul strikes", manager.achievNameTx.text);
		Assert.Equal(1, DataManager.Instance.getData("CastSS"));
	}

	[Fact]
	public void progressOnlyRisesAndUnlocksPastTheThreshold() {
		load("MenuScene");
		AchievementManager manager = AchievementManager.Instance;
		manager.addPropertyVal(AchievementManager.ACH_USE_POTIONS, 5);
		// A negative step must leave the stored 5 in place. A total of 5 gives no unlock, and one
		// more point (6) does.
		manager.addPropertyVal(AchievementManager.ACH_USE_POTIONS, -3);
		Assert.Equal(5, Achieve.Instance.getValue(AchievementManager.ACH_USE_POTIONS));
		Assert.Equal(0, DataManager.Instance.getData("UsePotions"));
		Assert.False(manager.achievPanel.gameObject.activeSelf);
		manager.addPropertyVal(AchievementManager.ACH_USE_POTIONS, 1);
		Assert.Equal(1, DataManager.Instance.getData("UsePotions"));
	}

	[Fact]
	public void carriedTotalsSurviveTheReloadUntilReset() {
		load("MenuScene");
		AchievementManager.Instance.addPropertyVal(AchievementManager.ACH_USE_SS, 4);
		AchievementManager.Instance.carryValues();
		load("MenuScene");
		Assert.Equal(4, Achieve.Instance.getValue(AchievementManager.ACH_USE_SS));
		AchievementManager.Instance.resetValues();
		load("MenuScene");
		Assert.Equal(0, Achieve.Instance.getValue(AchievementManager.ACH_USE_SS));
	}

	[Fact]
	public void aSavedAchievementUnlocksWithoutAPopup() {
		// The flag is saved before the scene loads, so reaching 6 later must unlock the
		// achievement without opening the panel.
		PlayerPrefs.SetInt("UsePotions", 1);
		load("MenuScene");
		AchievementManager.Instance.addPropertyVal(AchievementManager.ACH_USE_POTIONS, 6);
		Assert.True(Achieve.Instance.mAchievements["UsePotions"].getUnlocked());
		Assert.False(AchievementManager.Instance.achievPanel.gameObject.activeSelf);
	}

	[Fact]
	public void completingALevelUnlocksItsAchievement() {
		WarcherGame.currentLevel = 3;
		load("MenuScene");
		AchievementManager.Instance.unlockLevelAchievement();
		Assert.Equal(1, DataManager.Instance.getData("CompleteLevel3"));
		Assert.Equal(0, DataManager.Instance.getData("CompleteLevel2"));
		Assert.Equal("Complete level 3", AchievementManager.Instance.achievNameTx.text);
	}
}
