/*
 * Runs the big bat boss through its presentation and fight timeline, its death, its arrow handling
 * and its projectiles. Timeline steps are driven with SendMessage, as the scene's own events would
 * do, and Host.wait advances time between checks. The life bar is read as a fraction, where one
 * arrow hit removes one twelfth. Before the dive, arrows reflect. After it, hits count subject to
 * a short immunity window. Summon hits only count after about five seconds and shorten the attack
 * timer as the bar empties.
 */
using System.Linq;
using static EngineStandIn.Host;
using UnityEngine;
using Xunit;

public class BigBatTests : Play {

	/// <summary>
	/// These properties look up the current boss singleton on every read, so they see each freshly
	/// loaded scene.
	/// </summary>
	static GameObject bat => BossBigBat.bigBat.gameObject;
	static Vector2 at => bat.transform.position;
	static float bar => BossLifeManager.Instance.lifeBar.fillAmount;
	static string state => bat.GetComponent<Animator>().state;
	static Vector2 v(GameObject g) => g.GetComponent<Rigidbody2D>().velocity;
	static GameObject find(string name) => GameObject.Find(name);
	static void send(string message) => bat.SendMessage(message);

	[Fact]
	public void bigBatPresentsAttacksAndDies() {
		load("Level");
		// A fixed seed makes the boss's next attack choice repeatable.
		Random.InitState(2);
		GameObject lifeBar = BossLifeManager.Instance.lifeBar.gameObject;
		BossBigBat.bigBat.doPresentation();
		// The presentation turns the life bar on between 1.9 and 2.1 seconds, then leaves the bat
		// at (4, 2).
		wait(1.9f);
		Assert.False(lifeBar.activeSelf);
		wait(0.2f);
		Assert.True(lifeBar.activeSelf);
		wait(1);
		Assert.Equal(new Vector2(4, 2), at);
		send("StartFight");
		// After StartFight the bat idles for about five seconds before switching to the fire-throw
		// state.
		wait(4.9f);
		Assert.Equal("BossBigBatIdle", state);
		wait(0.2f);
		Assert.Equal("BossBigBatThrowFire", state);
		send("throwFire");
		GameObject fire = find("FireBall(Clone)");
		wait(0.1f);
		// The fireball heads left and down, toward the hero's side.
		Assert.True(v(fire).x < 0 && v(fire).y < 0);
		send("endFireAttk");
		wait(5.1f);
		Assert.Equal("BossBigAttk", state);
		wait(2);
		Assert.True(v(bat).x < -10 && v(bat).y < 0);

		int level = LvLManager.currentLvL;
		// Four direct type-0 hits with no waits kill the bat. Death advances currentLvL by one,
		// shows the drop chest, marks the boss defeated, stops the boss music and turns off the
		// collider.
		for (int i = 0; i < 4; i++) bat.GetComponent<Boss>().checkBossHitType(0);
		Assert.Equal(level + 1, LvLManager.currentLvL);
		Assert.Equal("BossBigDead", state);
		Assert.True(LevelManager.Instance.dropChest.activeSelf && LevelManager.Instance.isBossDefeated);
		Assert.False(MusicManager.musicMngr.bossLevelMusic.isPlaying || bat.GetComponent<BoxCollider2D>().enabled);
		send("dropChest");
		// The chest appears at the bat's position.
		Assert.Equal(at, (Vector2)find("BossChest(Clone)").transform.position);
	}

	[Fact]
	public void arrowsReflectUntilDiveThenHitPerImmunity() {
		WarcherGame.characterSelected = WarcherGame.ARCHER;
		load("Level");
		send("StartFight");
		GameObject arrow = shoot();
		float vx = v(arrow).x;
		// Early in the fight an arrow bounces back with its x velocity negated, and the bar stays
		// full.
		contact(arrow, bat);
		Assert.Equal(-vx, v(arrow).x);
		Assert.Equal(1, bar);
		wait(5);
		// Five seconds in, a hit deactivates the arrow and removes one twelfth: 12/12 becomes
		// 11/12.
		contact(arrow = shoot(), bat);
		Assert.False(arrow.activeSelf);
		Assert.Equal(11 / 12f, bar);
		wait(0.3f);
		// A hit only 0.3 seconds later falls inside the immunity window and does not count. The
		// next one, 0.6 seconds after the first counted hit, takes the bar to 10/12.
		contact(shoot(), bat);
		Assert.Equal(11 / 12f, bar);
		wait(0.3f);
		contact(shoot(), bat);
		Assert.Equal(10 / 12f, bar);
	}

	/// <summary>
	/// Taps, waits for the arrow to spawn, and returns the first active arrow clone found by name.
	/// </summary>
	static GameObject shoot() {
		tap(540);
		wait(0.05f);
		return find("Arrow(Clone)");
	}

	[Fact]
	public void summonsHitToFuryAndDeathEndsAttacks() {
		load("Level");
		// With ssDamage 4, each counted summon hit removes 4 of 12. A hit right after StartFight
		// is ignored, and one after 5.1 seconds counts.
		BossesManager.Instance.ssDamage = 4;
		Boss boss = bat.GetComponent<Boss>();
		send("StartFight");
		boss.checkBossHitType(1);
		Assert.Equal(1, bar);
		wait(5.1f);
		boss.checkBossHitType(1);
		Assert.Equal(8 / 12f, bar);
		// The first counted hit leaves the attack timer at 5. The second, at 4/12, lowers it to 2,
		// and the third empties the bar.
		Assert.Equal(5, BossBigBat.bigBat.attackTime);
		boss.checkBossHitType(1);
		Assert.Equal(2, BossBigBat.bigBat.attackTime);
		boss.checkBossHitType(1);
		wait(6);
		Assert.Equal("BossBigDead", state);
		// Six seconds later the bat is dead and its rock sound has stopped.
		Assert.False(SoundEffects.Instance.trollRock.isPlaying);
	}

	[Fact]
	public void fireballAndFeatherTakeALife() {
		load("Level");
		GameObject hero = find("Hero"), feather = sceneObjects().Find(o => o.name == "Feather");
		send("throwFire");
		GameObject fire = find("FireBall(Clone)");
		// A fireball touching the hero costs one life (3 to 2) and plays its dead animation. The
		// feather flies left and down and costs another life.
		contact(fire, hero);
		Assert.Equal(2, LifeManager.lifeMngr.lives);
		Assert.Equal("FireBallDead", fire.GetComponent<Animator>().state);
		feather.SetActive(true);
		wait(0.1f);
		Assert.True(v(feather).x < 0 && v(feather).y < 0);
		contact(feather, hero);
		Assert.Equal(1, LifeManager.lifeMngr.lives);
		Assert.False(feather.activeSelf);
		// Slots 1 to 4 give x positions 3, 4, 5 and 6, and slot 9 gives 3 again.
		Assert.Equal(new[] { 3f, 4, 5, 6, 3 }, new[] { 1, 2, 3, 4, 9 }.Select(i => BigCrowLocations.Instance.getSpacePos(i).x));
	}

	[Fact]
	public void diveEndsAtReturnPointScareTurnsEnemies() {
		load("Level");
		send("StartFight");
		wait(7.1f);
		// Leaving the screen mid-dive starts a return tween. The loop steps until the iTween
		// component is gone, leaving the bat at its return point (4, 3). The next big attack
		// follows about two seconds later.
		send("OnBecameInvisible");
		while (bat.GetComponent<iTween>()) step();
		Assert.Equal(new Vector2(4, 3), at);
		wait(2.1f);
		Assert.Equal("BossBigAttk", state);

		GameObject digger = find("Digger");
		// The digger surfaces moving left. scareEnemies reverses it to the right and flips its x
		// scale to -1.
		contact(digger, find("Ground"), "OnTriggerExit2D");
		wait(0.1f);
		Assert.True(v(digger).x < 0);
		bat.GetComponent<Boss>().scareEnemies();
		wait(0.1f);
		Assert.True(v(digger).x > 0);
		Assert.Equal(-1, digger.transform.localScale.x);
	}
}
