/*
 * Loading the Level scene spawns one backdrop instance chosen by currentLevel. Story and boss-rush
 * modes keep the level as set. Arcade mode draws a level from the seeded random generator and
 * writes it back to currentLevel.
 */
using System.Linq;
using EngineStandIn;
using UnityEngine;
using Xunit;

public class BackdropTests : Play {

	static string[] backdrops() {
		return Host.sceneObjects().Select(g => g.name).Where(n => n.StartsWith("Backdrop")).ToArray();
	}

	[Fact]
	public void aStoryLevelLoadsItsBackdrop() {
		WarcherGame.currentLevel = 3;
		load("Level");
		Assert.Equal(new[] { "Backdrop3(Clone)" }, backdrops());
		Assert.Equal(3, WarcherGame.currentLevel);
	}

	[Fact]
	public void bossRushKeepsTheLevelAndArcadePicksOne() {
		WarcherGame.currentMode = WarcherGame.BOSS_RUSH_MODE;
		WarcherGame.currentLevel = 5;
		load("Level");
		Assert.Equal(new[] { "Backdrop5(Clone)" }, backdrops());

		WarcherGame.currentMode = WarcherGame.ARCADE_MODE;
		WarcherGame.currentLevel = 1;
		// With seed 8 the arcade draw gives level 8, so the backdrop name and currentLevel are
		// both 8.
		Random.InitState(8);
		load("Level");
		Assert.Equal(new[] { "Backdrop8(Clone)" }, backdrops());
		Assert.Equal(8, WarcherGame.currentLevel);
	}
}
