/*
 * Plays the archer in the Level scene, taps at chosen screen heights and checks the force given to
 * each pooled arrow. The shot helper turns the arrow's first moving velocity back into a force.
 * Combo mode raises the forward force, and defaultForce puts it back.
 */
using System.Linq;
using static EngineStandIn.Host;
using UnityEngine;
using Xunit;

public class ArcherTests : Play {

	public ArcherTests() {
		WarcherGame.characterSelected = WarcherGame.ARCHER;
		WarcherGame.currentArrowId = WarcherGame.ARROW_DEFA;
		load("Level");
	}

	static GameObject[] arrows() => GameObject.FindGameObjectsWithTag("Arrow");

	/// <summary>
	/// Checks that the newest arrow starts at the spawn point (-6, -2). It steps until the arrow
	/// has moved, then divides the velocity by the fixed timestep and adds back one step of gravity
	/// (9.81 on y) to recover the applied force.
	/// </summary>
	static Vector2 shot(float y) {
		tap(y);
		step();
		GameObject arrow = arrows().Last();
		Assert.Equal(new Vector2(-6, -2), (Vector2)arrow.transform.position);
		while ((Vector2)arrow.transform.position == new Vector2(-6, -2)) step();
		return arrow.GetComponent<Rigidbody2D>().velocity / Time.fixedDeltaTime + new Vector2(0, 9.81f);
	}

	[Fact]
	public void tapShootsPooledArrowByItsHeight() {
		// A tap at height 540 gives 300 forward and 50 upward, and only one arrow is taken from
		// the pool.
		Vector2 force = shot(540);
		Assert.Equal(300, force.x, 2);
		Assert.Equal(50, force.y, 2);
		Assert.Single(arrows());
	}

	[Fact]
	public void forcesSplitByHeightInBorderAndCombo() {
		// A tap at 750 moves force from x to y: 183.333 forward and 166.667 up.
		Vector2 force = shot(750);
		Assert.Equal(183.333f, force.x, 2);
		Assert.Equal(166.667f, force.y, 2);
		Shooter.shtr.applyComboForce();
		Assert.Equal(350, shot(540).x, 2);
		Shooter.shtr.defaultForce();
		Assert.Equal(300, shot(540).x, 2);
		// Taps near the bottom and top edges still fire, so three arrows are active.
		tap(50);
		step();
		tap(1030);
		step();
		Assert.Equal(3, arrows().Length);
	}

	[Fact]
	public void doubleArrowFollowsUntilPoolEmpty() {
		WarcherGame.currentArrowId = WarcherGame.ARROW_DOUBLE;
		tap(540);
		step();
		Assert.Single(arrows());
		wait(0.2f);
		Assert.Equal(2, arrows().Length);
		for (int i = 0; i < 3; i++) {
			tap(540);
			wait(0.3f);
		}
		Assert.Equal(5, arrows().Length);
		Assert.DoesNotContain(log, l => l.StartsWith("error"));
	}

	[Fact]
	public void afterShootPoseThenIdle() {
		Hero hero = Shooter.shtr.GetComponent<Hero>();
		tap(540);
		step();
		Shooter.shtr.afterShoot();
		wait(0.1f);
		Assert.Equal("attackSpr", hero.GetComponent<Animator>().state);
		Assert.False(hero.idle);
		wait(0.15f);
		Assert.True(hero.idle);
	}
}
