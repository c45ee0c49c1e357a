/*
 * Loads the Level scene and checks how each enemy moves, dies, is immune and reacts to the shop
 * being open or the boss being defeated, as well as the timing of spells. The helpers look objects
 * up by name on every call, so they see the current scene. Arrow hits come from a real tap and an
 * explicit contact, followed by a short wait for the hit to resolve.
 */
using static EngineStandIn.Host;
using UnityEngine;
using Xunit;

public class EnemiesTests : Play {

	static GameObject find(string name) => GameObject.Find(name);
	static Vector2 v(string name) => find(name).GetComponent<Rigidbody2D>().velocity;
	static string anim(string name) => find(name).GetComponent<Animator>().state;
	static bool dead(string name) => find(name).GetComponent<Enemy>().isDead;
	static bool box(string name) => find(name).GetComponent<BoxCollider2D>().enabled;

	static void archer() {
		WarcherGame.characterSelected = WarcherGame.ARCHER;
		load("Level");
	}

	/// <summary>
	/// The contact must report that it was delivered, so a missing arrow or enemy fails at this
	/// point rather than later.
	/// </summary>
	static void hit(string enemy) {
		tap(540);
		step();
		Assert.True(contact(find("Arrow(Clone)"), find(enemy)));
		wait(0.15f);
	}

	[Fact]
	public void enemiesActAsScripted() {
		load("Level");
		// By 1.1 seconds the bat moves at (-3, -1.5) and the digger rises at (0, 1). About a
		// second later a thrown rock travels at (-3, 0).
		wait(1.1f);
		Assert.Equal(new Vector2(-3, -1.5f), v("Bat"));
		Assert.Equal(new Vector2(0, 1), v("Digger"));
		wait(1);
		Assert.Equal(new Vector2(-3, 0), v("Rock(Clone)"));
		wait(0.5f);
		// The ghost is teleporting with its collider off until the appear message turns the
		// collider back on.
		Assert.Equal("teleport", anim("Ghost"));
		Assert.False(box("Ghost"));
		find("Ghost").SendMessage("appear");
		Assert.True(box("Ghost"));
		Assert.True(find<Jumper>("Jumper").jumping);
		Assert.Equal("walk", anim("Jumper"));
	}

	[Fact]
	public void jumperDiesOnTheSecondHit() {
		archer();
		Jumper jumper = find<Jumper>("Jumper");
		// Counters are read first so that the checks compare relative to them.
		int killed = EnemyCreator.EnemiesKilled, destroyed = EnemyCreator.EnemiesDestroyed;
		hit("Jumper");
		Assert.False(jumper.isDead);
		// The second hit kills the jumper, raises EnemiesKilled by one and drops exactly one soul.
		// kill() then deactivates it and raises EnemiesDestroyed.
		hit("Jumper");
		Assert.True(jumper.isDead);
		Assert.Equal(killed + 1, EnemyCreator.EnemiesKilled);
		Assert.Single(GameObject.FindGameObjectsWithTag("Soul"));
		jumper.kill();
		Assert.False(jumper.gameObject.activeSelf);
		Assert.Equal(destroyed + 1, EnemyCreator.EnemiesDestroyed);
	}

	[Fact]
	public void diggerIsImmuneUntilItSurfaces() {
		archer();
		// While buried, the digger survives the hit and its body collider stays off.
		hit("Digger");
		Assert.False(dead("Digger") || box("DiggerBody"));
		// Leaving the ground trigger surfaces it, turns the body collider on and sends it left,
		// after which a hit kills it.
		contact(find("Digger"), find("Ground"), "OnTriggerExit2D");
		wait(0.1f);
		Assert.True(box("DiggerBody") && v("Digger").x < 0);
		hit("Digger");
		Assert.True(dead("Digger"));
	}

	[Fact]
	public void madManRidesUntilTheBirdDies() {
		archer();
		wait(0.5f);
		// At 0.5 seconds the rider sits at (4.939, 2.496). Killing the bird switches him to
		// falling below 2.4.
		Assert.Equal(new Vector2(4.939f, 2.496f), (Vector2)find("MadMan").transform.position);
		hit("Bird(Clone)");
		wait(0.3f);
		Assert.Equal("falling", anim("MadMan"));
		Assert.True(find("MadMan").transform.position.y < 2.4f);
	}

	[Fact]
	public void enemiesHoldForShopFleeDefeatedBoss() {
		load("Level");
		IngameShop shop = find<IngameShop>("IngameShop");
		// While the shop is open, no rocks are thrown, the bat, drone and digger velocities sum to
		// zero, the wisp stays put and the jumper is kinematic.
		shop.isShopOpen = true;
		float wisp = find("Wisp").transform.position.x;
		wait(2.1f);
		Assert.Null(find("Rock(Clone)"));
		Assert.Equal(Vector2.zero, v("Bat") + v("Drone") + v("Digger"));
		Assert.Equal(wisp, find("Wisp").transform.position.x);
		Assert.True(find<Rigidbody2D>("Jumper").isKinematic);
		shop.isShopOpen = false;
		// Once the boss is defeated, no rocks appear, the bat flees at (4.2, -1.5), the wisp moves
		// right, and both the bat and the rider face with x scale -1.
		LevelManager.Instance.isBossDefeated = true;
		wait(3);
		Assert.Null(find("Rock(Clone)"));
		Assert.Equal(new Vector2(4.2f, -1.5f), v("Bat"));
		Assert.True(find("Wisp").transform.position.x > wisp);
		Assert.Equal(new[] { -1f, -1f }, new[] { find("Bat").transform.localScale.x, find("MadMan").transform.localScale.x });
	}

	[Fact]
	public void spellsEndAtTwoSecondsBigFootAtTen() {
		load("Level");
		GameObject hole = sceneObjects().Find(o => o.name == "BlackHole"), rain = sceneObjects().Find(o => o.name == "ArrowRain");
		hole.SetActive(true);
		rain.SetActive(true);
		// Arrow rain starts at (10, -10). Both spells end between 1.9 and 2.1 seconds.
		Assert.Equal(new Vector2(10, -10), v("ArrowRain"));
		wait(1.9f);
		Assert.True(hole.activeSelf && rain.activeSelf);
		wait(0.2f);
		Assert.False(hole.activeSelf || rain.activeSelf);
		// BigFoot's animator turns on between 9.9 and 10.1 seconds after load.
		wait(7.8f);
		Animator bigFoot = find<Animator>("BigFoot");
		Assert.False(bigFoot.enabled);
		wait(0.2f);
		Assert.True(bigFoot.enabled);

		rain.SetActive(true);
		// Hitting ArrowHit deactivates the rain. Reactivating it makes it move again.
		contact(rain, find("ArrowHit"), "OnCollisionEnter2D");
		Assert.False(rain.activeSelf);
		rain.SetActive(true);
		Vector3 at = rain.transform.position;
		wait(0.1f);
		Assert.NotEqual(at, rain.transform.position);
	}
}
