/*
 * Checks the knight's attack flow and weapon choice, combo powers, shield blocking and soul strike
 * through the Knight singleton and Hero flags. An attack needs prepareAttack first, at least 0.2
 * seconds of wait, and no pause. The swing then enables the weapon colliders for up to 0.3 seconds
 * before the hero returns to idle.
 */
using System.Linq;
using static EngineStandIn.Host;
using UnityEngine;
using Xunit;

public class KnightTests : Play {

	static Knight k => Knight.knight;
	static SpriteRenderer look(string name) => find<SpriteRenderer>(name);
	static bool swings(string weapon = "knightWeapon") => find<BoxCollider2D>(weapon).enabled;
	static string[] weapons() => GameObject.FindGameObjectsWithTag("Weapon").Select(w => w.name).ToArray();
	static bool trail(Transform t) => t.GetComponent<ParticleSystem>().isPlaying;

	/// <summary>
	/// Prepares, waits out the 0.2 second cooldown, then attacks.
	/// </summary>
	static void swing() {
		k.prepareAttack();
		wait(0.2f);
		k.attack();
	}

	/// <summary>
	/// The base Play setup does not reset the shield id, so each test here starts at tier 0.
	/// </summary>
	public KnightTests() { WarcherGame.currentShieldId = 0; }

	[Fact]
	public void knightSwingsHisWeaponAfterPreparing() {
		load("Level");
		Hero hero = k.GetComponent<Hero>();
		SpriteRenderer weapon = look("knightWeapon");
		k.prepareAttack();
		// Preparing shows the weapon with its idle sprite and marks the hero as preparing. Nothing
		// can hit yet.
		Assert.True(weapon.enabled && hero.isPreparing && !swings());
		Assert.Equal("spriteIdle", weapon.sprite.name);
		wait(0.2f);
		k.attack();
		// The attack enables the box and circle colliders and switches to the attack sprite.
		Assert.True(swings() && find<CircleCollider2D>("knightWeapon").enabled);
		Assert.Equal("spriteAttack", weapon.sprite.name);
		wait(0.3f);
		Assert.False(weapon.enabled || swings());
		Assert.True(hero.idle);
	}

	[Fact]
	public void weaponByIdDefaultOnLevelOne() {
		WarcherGame.currentWeaponId = WarcherGame.WEAPON_KATANA;
		WarcherGame.currentLevel = 2;
		load("Level");
		// The weapon follows currentWeaponId on level 2, but level 1 uses the default weapon.
		Assert.Equal(new[] { "knightWeaponKatana" }, weapons());
		swing();
		Assert.True(swings("knightWeaponKatana"));
		WarcherGame.currentLevel = 1;
		load("Level");
		Assert.Equal(new[] { "knightWeapon" }, weapons());
	}

	[Fact]
	public void attackNeedsCooldownPrepareAndNoPause() {
		load("Level");
		k.prepareAttack();
		// An attack right after preparing is refused. A paused game refuses it too, and one attack
		// per preparation is allowed.
		k.attack();
		Assert.False(swings());
		wait(0.2f);
		PauseManager.isGamePaused = true;
		k.attack();
		PauseManager.isGamePaused = false;
		Assert.False(swings());
		k.attack();
		Assert.True(swings());
		wait(0.3f);
		k.attack();
		Assert.False(swings());
	}

	[Fact]
	public void comboAttacksShootPowerWithTrails() {
		load("Level");
		k.fullCombo();
		ComboManager.Instance.comboLevel = 2;
		swing();
		// Combo level 2 with full combo spawns a power shot at (-5, -2) and plays only the first
		// particle trail.
		Assert.Equal(new Vector2(-5, -2), (Vector2)GameObject.Find("Power(Clone)").transform.position);
		Assert.True(trail(k.cmbParticlesL1) && !trail(k.cmbParticlesL2));
		wait(0.3f);
		k.prepareAttack();
		// Preparing here leaves the weapon sprite hidden.
		Assert.False(look("knightWeapon").enabled);
		wait(0.3f);
		k.stopFullCombo();
		// Combo level 3 spawns one spell and plays the second trail.
		ComboManager.Instance.comboLevel = 3;
		swing();
		Assert.Single(GameObject.FindGameObjectsWithTag("Spell"));
		Assert.True(trail(k.cmbParticlesL2));
	}

	[Fact]
	public void shieldTiersBlockByChanceAndHide() {
		for (int id = 0; id < 4; id++) {
			WarcherGame.currentShieldId = id;
			load("Level");
			// Each shield tier blocks about id quarters of attempts: out of 2000 tries, between
			// 425·id and 575·id. Tier 0 never blocks and tier 2 blocks around 1000.
			Assert.InRange(Enumerable.Range(0, 2000).Count(i => k.shieldBlock()), id * 425, id * 575);
		}
		SpriteRenderer shield = look("Shield");
		Assert.Equal("imperialShield", shield.sprite.name);
		// A hit shows the hit sprite for less than 0.25 seconds. Drinking hides the shield and
		// clears the weapon sprite.
		k.shieldHit();
		Assert.Equal("imperialShieldHit", shield.sprite.name);
		wait(0.25f);
		Assert.Equal("imperialShield", shield.sprite.name);
		k.GetComponent<Hero>().isDrinking = true;
		step();
		Assert.False(shield.enabled);
		Assert.Null(look("knightWeapon").sprite);
	}

	[Fact]
	public void soulStrikeBlocksControlSpikesPlayOnce() {
		load("Level");
		// Soul strike blocks controls until it is deactivated.
		k.activateSoulStrike();
		Assert.Equal("knightSoulStrike1", k.anim.state);
		Assert.True(LevelManager.Instance.isControlBlocked);
		k.deactivateSoulStrike();
		Assert.Equal("knightIdle1", k.anim.state);
		Assert.False(LevelManager.Instance.isControlBlocked);
		// Spikes play once. A later call leaves the current state alone until allowSpikes rearms
		// them.
		k.callSpikes();
		Assert.Equal("KinaSpikes", k.spikes.state);
		k.spikes.Play("idle");
		k.callSpikes();
		Assert.Equal("idle", k.spikes.state);
		k.allowSpikes();
		k.callSpikes();
		Assert.Equal("KinaSpikes", k.spikes.state);
	}
}
