// The engine's part in building the scenes: what the scene assets would hold (objects, tags,
// layers, children, components and their inspector fields), with blank sprites for art.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EngineStandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builders for each scene's objects, handed to Host.register by scene name. Each scene builder
/// calls common() first and then adds its own objects. The helpers return what they were given, so
/// their calls can nest.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Twenty achievement ids, which common() copies in this order into GameCenter.achList.
	/// </summary>
	public static readonly string[] achievementNames = {
		"CompleteLevel1", "CompleteLevel2", "CompleteLevel3", "CompleteLevel4", "CompleteLevel5", "CompleteLevel6",
		"CompleteLevel7", "CompleteLevel8", "CompleteBossRush", "CompleteArcadeWaves", "UnlockSoundTest", "ReadIntroStory",
		"CastSS", "UsePotions", "UseElvishPotions", "Combo", "Flawless", "FlawlessTower", "SoulOrb", "SSLevel3" };

	/// <summary>The menu, and the level, which the character selection leads to with WarcherGame.characterSelected.</summary>
	public static void register() {
		Host.register("MenuScene", menu);
		// CharacterSelection builds the same level. hero() reads WarcherGame.characterSelected
		// while building, so that setting must be made before the scene loads for it to choose
		// knight or archer.
		Host.register("CharacterSelection", level);
		Host.register("Level", level);
	}

	// ---- building blocks ----

	static GameObject obj(string name, params Type[] types) { return new GameObject(name, types); }

	/// <summary>
	/// The parent is set before localPosition, so x and y are an offset from the parent. For
	/// example, GroundDetector at (0, -0.6) under the Hero at (-6, -2) ends up at (-6, -2.6) in the
	/// world.
	/// </summary>
	static GameObject child(GameObject parent, string name, float x, float y, params Type[] types) {
		GameObject g = obj(name, types);
		g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	/// <summary>
	/// Sets the world position, not one relative to a parent.
	/// </summary>
	static GameObject at(GameObject g, float x, float y) { g.transform.position = new Vector3(x, y, 0); return g; }

	static GameObject tagged(GameObject g, string tag) { g.tag = tag; return g; }

	/// <summary>
	/// The returned component sits on a new object of the given name that also carries a
	/// RectTransform.
	/// </summary>
	static T ui<T>(string name) where T : Component { return obj(name, typeof(RectTransform), typeof(T)).GetComponent<T>(); }

	/// <summary>Every empty public field of type T gets what make gives for the field's name.</summary>
	static void fill<T>(object c, Func<string, T> make) {
		// Only public instance fields of exactly type T that are still null get a value. Anything
		// assigned before dressed or fill runs is kept, and fields typed as a base or derived type
		// are skipped.
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (f.FieldType == typeof(T) && f.GetValue(c) == null) f.SetValue(c, make(f.Name));
		}
	}

	/// <summary>The art and UI a script's inspector points at, one object per field, named by the field.</summary>
	static T dressed<T>(T c) {
		// One pass per type, and each pass fills only its own exact type. Sprites get no object,
		// each UI kind gets a new object named after its field, and plain GameObject fields are
		// filled last.
		fill(c, n => new Sprite(n));
		fill(c, n => ui<Text>(n));
		fill(c, n => ui<Image>(n));
		fill(c, n => ui<Button>(n));
		fill(c, n => ui<Toggle>(n));
		fill(c, n => ui<Canvas>(n));
		fill(c, n => ui<CanvasGroup>(n));
		fill(c, n => ui<AudioSource>(n));
		fill(c, n => (RectTransform)obj(n, typeof(RectTransform)).transform);
		fill(c, n => obj(n));
		return c;
	}

	static GameObject hidden(GameObject g) { g.SetActive(false); return g; }

	// ---- both scenes ----

	static void common() {
		tagged(at(obj("Main Camera", typeof(Camera), typeof(CameraShake)), 0, 0), "MainCamera");
		obj("DataManager", typeof(DataManager));
		dressed(obj("SoundEffects").AddComponent<SoundEffects>());
		MusicManager music = dressed(obj("MusicManager").AddComponent<MusicManager>());
		// bossLevelMusic is the AudioSource that dressed made on the line above, so it exists when
		// Play is called.
		music.bossLevelMusic.Play();
		GameObject achievements = obj("AchievementManager", typeof(Achieve));
		var images = achievements.AddComponent<AchievementsImages>();
		AchievementManager manager = achievements.AddComponent<AchievementManager>();
		// One Image is shared by both components. It is set before dressed runs, so fill leaves it
		// in place instead of making a second one.
		images.achImg = manager.achievImg = ui<Image>("achievImg");
		dressed(manager);
		dressed(images);
		// The panel starts at initPos, two units above endPos (y 6 against y 4).
		manager.initPos.position = new Vector3(0, 6, 0);
		manager.endPos.position = new Vector3(0, 4, 0);
		manager.achievPanel.transform.position = manager.initPos.position;
		// Inspector numbers are set after dressed, which fills only null object fields and so
		// leaves these untouched.
		manager.arcadeWaves = 10; manager.potions = 5; manager.elvishPotions = 3;
		manager.ssCasts = 6; manager.comboNum = 20; manager.soulOrbUsed = 10;
		GameCenter gameCenter = obj("GameCenter").AddComponent<GameCenter>();
		gameCenter.achList.AddRange(achievementNames);
		PromotionManager promo = dressed(obj("PromotionManager").AddComponent<PromotionManager>());
		// Both promotion popups exist through dressed and start hidden.
		hidden(promo.promoPopupA);
		hidden(promo.promoPopupB);
	}

	// ---- MenuScene ----

	static void menu() {
		// The menu scene: the shared objects, then the main menu's UI manager, its canvases and
		// its popups.
		common();
		obj("GameCenterAchievements", typeof(GameCenterAchievements));
		obj("GooglePlayManager", typeof(GooglePlayManager));
		UIManagerScript menu = obj("UIManager").AddComponent<UIManagerScript>();
		// The localization component is assigned before dressed(menu) runs, so fill does not
		// replace that field.
		menu.localization = dressed(obj("Localization").AddComponent<LocalizationMainMenu>());
		dressed(menu);
		menu.mainTitle.gameObject.AddComponent<Image>();
		// The buttons panel starts 8 units below its target position (y -10 against y -2).
		menu.starButtonsPanel.position = new Vector3(0, -10, 0);
		menu.starButtonsPos.position = new Vector3(0, -2, 0);
		menu.fadeCanvasGroup.alpha = 0;
		hidden(menu.loadingCanvas);
		hidden(menu.loadingCoronya);
		// The list runs start, modes, vault, settings. The four canvases already exist because
		// dressed(menu) made them.
		menu.canvasMM.AddRange(new[] { menu.StartButtons, menu.ChooseModeButtons, menu.VaultButtons, menu.SettingsCanvas }.Select(c => c.gameObject));
		ui<Text>("SoulPointsLabel").gameObject.AddComponent<BestScoreMainMenu>();
		dressed(obj("Settings").AddComponent<SettingsWarcher>());
		// Each popup object is made by dressed and then hidden at once.
		hidden(dressed(obj("StoriesMenu").AddComponent<StoriesMenu>()).storiesPopup);
		hidden(dressed(obj("LevelUpBackground").AddComponent<LevelUpBackground>()).background);
		hidden(dressed(obj("RateThisGame").AddComponent<RateThisGame>()).ratePopup);
	}

	// ---- the level ----

	static void level() {
		// Builds the shared objects, then the ground, the hero, the managers, the enemies and the
		// Big Bat, in that order. The Hero and IngameShop tags are in place before enemies() runs,
		// and Advance looks up both tags when it is enabled.
		common();
		// The box is 1 high and centred at y -3, so its top is at -2.5. Hero.isOnAir casts from
		// the hero at y -2 to its detector at y -2.6 against the Terrain layer. That line crosses
		// the box, so the hero starts grounded.
		GameObject ground = tagged(at(obj("Ground", typeof(BoxCollider2D)), 0, -3), "Ground");
		ground.layer = LayerMask.NameToLayer("Terrain");
		ground.GetComponent<BoxCollider2D>().size = new Vector2(40, 1);
		tagged(at(obj("ArrowHit", typeof(BoxCollider2D)), 0, -3), "ArrowHit");
		// The tag lets Advance find the shop with FindWithTag.
		tagged(obj("IngameShop", typeof(IngameShop)), "IngameShop");
		hero();
		managers();
		enemies();
		bigBat();
	}

	/// <summary>
	/// The object is tagged first, then handed to Host.asset, and Host.asset's result is returned.
	/// </summary>
	static GameObject prefab(string name, string tag, params Type[] types) {
		return Host.asset(tagged(obj(name, types), tag));
	}

	static void hero() {
		GameObject hero = tagged(at(obj("Hero", typeof(Animator), typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Hero)), -6, -2), "Hero");
		child(hero, "GroundDetector", 0, -0.6f);
		// Knight or archer is fixed here, when the scene is built.
		if (WarcherGame.characterSelected == WarcherGame.KNIGHT) {
			Knight knight = dressed(hero.AddComponent<Knight>());
			knight.spikes = obj("Spikes", typeof(Animator)).GetComponent<Animator>();
			hero.AddComponent<KnightPowerShooter>();
			child(hero, "KnightTrailParticles", 0, 0, typeof(ParticleSystem));
			child(hero, "KnightTrailParticles2", 0, 0, typeof(ParticleSystem));
			// Nine weapons, each a Weapon-tagged child half a unit ahead of the hero, with a
			// sprite, two colliders and a dressed KnightWeapon.
			foreach (string weapon in new[] { "knightWeapon", "knightWeaponAxe", "knightWeaponSpear", "knightWeaponShovel", "knightWeaponLongSword",
					"knightWeaponScimitar", "knightWeaponHalberd", "knightWeaponDoubleAxe", "knightWeaponKatana" }) {
				GameObject w = tagged(child(hero, weapon, 0.5f, 0, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(CircleCollider2D)), "Weapon");
				dressed(w.AddComponent<KnightWeapon>());
			}
			child(hero, "Shield", 0.3f, 0, typeof(SpriteRenderer), typeof(KnightShield));
			obj("KnightThrowPool").AddComponent<KnightThrowPool>().spell =
				prefab("Power", "Spell", typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Power));
		} else {
			hero.AddComponent<Shooter>();
			tagged(child(hero, "Bow", 0.3f, 0, typeof(SpriteRenderer)), "Weapon");
			// This child carries the SpriteRenderer that ArrowsPos.hideArrow switches off.
			child(hero, "ArrowsPos", 0.3f, 0, typeof(SpriteRenderer), typeof(ArrowsPos));
			// The arrow prefab carries a Rigidbody2D, which Arrow.OnEnable needs to set its
			// velocity and add its force.
			obj("ArrowPool").AddComponent<ArrowPool>().pooledObj =
				prefab("Arrow", "Arrow", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Arrow));
		}
		// Both heroes get a HeroWeapon.
		dressed(hero.AddComponent<HeroWeapon>());
	}

	static void managers() {
		// One object holds most of the level managers. Those with an Awake store themselves in a
		// static field.
		GameObject game = obj("GameManagers", typeof(Game), typeof(LvLManager), typeof(LifeManager), typeof(ComboManager), typeof(SoulStrike),
			typeof(LuckManager), typeof(BossesManager), typeof(TestConfigLoader), typeof(EnemyCreator), typeof(GoldManager),
			typeof(LocalizationManager), typeof(Coronya));
		hidden(dressed(game.AddComponent<LevelManager>()).dropChest);
		hidden(dressed(game.AddComponent<MercenaryManager>()).mercenary);
		dressed(game.AddComponent<Market>()).spShopCanvas.enabled = false;
		PauseManager pause = dressed(game.AddComponent<PauseManager>());
		pause.gameOverText.enabled = false;
		pause.resultCanvas.enabled = false;
		hidden(dressed(game.AddComponent<BossLifeManager>()).lifeBar.gameObject);
		BackGroundManager backdrops = game.AddComponent<BackGroundManager>();
		// Each still-null public Transform field gets a prefab named "Backdrop" plus the field
		// name without its first two characters.
		fill(backdrops, n => prefab("Backdrop" + n.Substring(2), "Untagged", typeof(SpriteRenderer)).transform);
		GoldDrop gold = obj("GoldDrop").AddComponent<GoldDrop>();
		// Each null public GameObject field of GoldDrop becomes a Loot-tagged prefab named after
		// the field.
		fill(gold, n => prefab(n, "Loot", typeof(SpriteRenderer)));
		obj("SoulDropPool").AddComponent<SoulDropPool>().pooledObj = prefab("Soul", "Soul", typeof(SpriteRenderer));
		AdvertisementManager ads = dressed(obj("AdvertisementManager").AddComponent<AdvertisementManager>());
		ads.dialogTime = 10;
		// LifeManager.decreaseLife passes this cost to the revive dialog.
		ads.spReviveCost = 50;
		ads.goldCost = 30;
	}

	/// <summary>
	/// Every enemy is Enemy-tagged, the only tag Arrow hits. Each extra component gets a Sprite for
	/// every empty Sprite field; Enemy.sptHit, for example, gets one named "sptHit".
	/// </summary>
	static GameObject enemy(string name, float x, float y, params Type[] types) {
		GameObject g = tagged(at(obj(name, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D)), x, y), "Enemy");
		foreach (Type t in types) fill(g.AddComponent(t), n => new Sprite(n));
		return g;
	}

	static void enemies() {
		GameObject jumper = enemy("Jumper", 3, -2, typeof(EnemyLoot), typeof(Jumper));
		child(jumper, "GroundDetectorJumper", 0, -0.6f);
		Jumper jumps = jumper.GetComponent<Jumper>();
		jumps.hitPoints = 2; jumps.delay = 1; jumps.repeatTime = 2; jumps.xForce = -30;

		// The bird is built as an enemy, passed through Host.asset and given to the Mad Man as its
		// bird.
		GameObject bird = Host.asset(enemy("Bird", 5, 3, typeof(Enemy), typeof(EnemyLoot)));
		bird.GetComponent<Rigidbody2D>().isKinematic = true;
		GameObject madMan = enemy("MadMan", 5, 2.5f, typeof(EnemyLoot), typeof(MadManEnemy));
		child(madMan, "GroundDetectorMadMan", 0, -0.6f);
		madMan.GetComponent<MadManEnemy>().bird = bird;

		GameObject thrower = enemy("Thrower", 7, -2, typeof(Enemy), typeof(EnemyLoot), typeof(ThrowerObjectPool), typeof(Thrower));
		thrower.GetComponent<Rigidbody2D>().isKinematic = true;
		thrower.GetComponent<ThrowerObjectPool>().pooledObj = prefab("Rock", "EnemyProjectile", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(EnemyProjectile));
		Thrower throws = thrower.GetComponent<Thrower>();
		throws.delay = 2; throws.repeatTime = 3; throws.throwLine = true;

		enemy("Ghost", 6, 0, typeof(Enemy), typeof(EnemyLoot), typeof(Teleporter)).GetComponent<Rigidbody2D>().isKinematic = true;
		// The flyers get zero gravity, while Ghost, Bird and Thrower are made kinematic instead.
		enemy("Bat", 8, 3, typeof(Enemy), typeof(EnemyLoot), typeof(MovementDiagonal)).GetComponent<Rigidbody2D>().gravityScale = 0;
		enemy("Drone", 8, 1, typeof(Enemy), typeof(EnemyLoot), typeof(MovementDigital)).GetComponent<Rigidbody2D>().gravityScale = 0;
		enemy("Wisp", 9, 2, typeof(Enemy), typeof(EnemyLoot), typeof(EnemyStartPosition), typeof(MovementWavy)).GetComponent<Rigidbody2D>().gravityScale = 0;
		// At y -4 the Digger lies below the ground's top at -2.5.
		GameObject digger = enemy("Digger", 2, -4, typeof(Enemy), typeof(EnemyLoot), typeof(Advance), typeof(MovementUnderground));
		child(digger, "DiggerBody", 0, 0, typeof(BoxCollider2D));
		// These effects start hidden. BigFoot stays active, but its Animator is switched off.
		hidden(tagged(obj("ArrowRain", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(MovementArrowRain)), "ArrowRain"));
		obj("BigFoot", typeof(Animator), typeof(BigFoot)).GetComponent<Animator>().enabled = false;
		hidden(obj("BlackHole", typeof(BlackHole)));
		hidden(tagged(obj("KillerBeam", typeof(BoxCollider2D), typeof(KillerBeam)), "SpellBeam"));
		GameObject crow = obj("BigCrowLocations", typeof(BigCrowLocations));
		int place = 0;
		// place counts up once per field, so the BigCrowLocations Transforms become children at x
		// 0, 1, 2 and so on, at height 2, in the order GetFields lists them.
		fill(crow.GetComponent<BigCrowLocations>(), n => child(crow, n, place++, 2).transform);
		hidden(at(obj("Feather", typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(BigCrowFeather)), 6, 3)).GetComponent<Rigidbody2D>().gravityScale = 0;
	}

	static void bigBat() {
		GameObject places = obj("BigBatLocations", typeof(BigBatLocations));
		BigBatLocations locations = places.GetComponent<BigBatLocations>();
		// The four points the boss uses, set as world positions.
		locations.presentationPos = at(obj("presentationPos"), 4, 2).transform;
		locations.returnPoint1 = at(obj("returnPoint1"), 4, 3).transform;
		locations.returnPoint2 = at(obj("returnPoint2"), 2, 3).transform;
		locations.pointAfterAttk = at(obj("pointAfterAttk"), 9, 5).transform;
		GameObject bat = tagged(at(obj("BigBat", typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Boss)), 10, 5), "Boss");
		bat.GetComponent<Rigidbody2D>().gravityScale = 0;
		BossBigBat boss = bat.AddComponent<BossBigBat>();
		boss.sprHit = new Sprite("sprHit");
		// Gravity is turned off on the object that prefab returns.
		boss.objToThrow = prefab("FireBall", "EnemyProjectile", typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(BigBatFire));
		boss.objToThrow.GetComponent<Rigidbody2D>().gravityScale = 0;
		// The muzzle sits at (-0.5, -0.5) from the bat, which puts it at (9.5, 4.5) in the world.
		boss.fireBallPos = child(bat, "fireBallPos", -0.5f, -0.5f).transform;
		boss.chest = prefab("BossChest", "Chest", typeof(SpriteRenderer)).transform;
	}
}
