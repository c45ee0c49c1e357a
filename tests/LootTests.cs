/*
 * Checks GoldDrop's loot rules in the Level scene: the kill count drop, the blessed chance, the
 * coin chosen by combo level, pool exhaustion and chest order. shown() reads the Host log for
 * lines ending in "(Clone): shown" and keeps the prefab name before the parenthesis.
 */
using System.Linq;
using static EngineStandIn.Host;
using UnityEngine;
using Xunit;

public class LootTests : Play {

	static GoldDrop drop => GoldDrop.goldDrop;
	static string[] shown() => log.Where(l => l.EndsWith("(Clone): shown")).Select(l => l.Split('(')[0]).ToArray();

	[Fact]
	public void theThirdKillOfStoryLevelOneDropsGold() {
		WarcherGame.characterSelected = WarcherGame.ARCHER;
		LvLManager.currentLvL = 1;
		load("Level");
		// With two kills already counted, the bat becomes the third kill on story level 1, and a
		// gold coin appears at its position.
		EnemyCreator.EnemiesKilled = 2;
		GameObject bat = GameObject.Find("Bat");
		tap(540);
		step();
		contact(GameObject.Find("Arrow(Clone)"), bat);
		wait(0.15f);
		Assert.Equal((Vector2)bat.transform.position, (Vector2)GameObject.Find("goldCoin(Clone)").transform.position);
	}

	[Fact]
	public void blessedBySoulStrikeOrLuckComboAndLevel() {
		load("Level");
		SoulStrike.soulStrk.isActive = true;
		// An active soul strike makes every check blessed.
		Assert.All(Enumerable.Range(0, 100), i => Assert.True(drop.isBlessed()));
		SoulStrike.soulStrk.isActive = false;
		LuckManager.Instance.luck = 10;
		ComboManager.Instance.comboLuckMultiplier = 5;
		LvLManager.currentLvL = 3;
		// With luck 10, a combo multiplier of 5 and level 3, between 360 and 480 of 2000 checks
		// are blessed, about 18 to 24 percent. The level is then set back for later tests.
		Assert.InRange(Enumerable.Range(0, 2000).Count(i => drop.isBlessed()), 360, 480);
		LvLManager.currentLvL = 1;
	}

	[Fact]
	public void blessedKillsDropTheCoinOfTheComboLevel() {
		load("Level");
		EnemyCreator.EnemiesKilled = 0;
		SoulStrike.soulStrk.isActive = true;
		string[] coins = { "scoreDrop", "copperCoin", "silverCoin", "goldCoin" };
		for (int level = 0; level < 4; level++) {
			ComboManager.Instance.comboLevel = level;
			log.Clear();
			for (int i = 0; i < 5; i++) drop.dropLoot(Vector2.zero);
			// Each blessed kill shows a score drop plus the coin for the combo level: level 0
			// shows only the score drop. Loot is deactivated after each level so that the pools
			// start free.
			Assert.Equal(new[] { "scoreDrop", coins[level] }.Distinct(), shown().Distinct().OrderBy(n => n != "scoreDrop"));
			foreach (GameObject g in GameObject.FindGameObjectsWithTag("Loot")) g.SetActive(false);
		}
	}

	[Fact]
	public void aFullyUsedPoolDropsNothing() {
		load("Level");
		SoulStrike.soulStrk.isActive = true;
		ComboManager.Instance.comboLevel = 1;
		for (int i = 0; i < 30; i++) drop.dropLoot(Vector2.zero);
		// Thirty blessed drops at combo level 1 show only six copper coins. Once the pooled coins
		// are all in use, further drops show none.
		Assert.Equal(6, shown().Count(n => n == "copperCoin"));
	}

	[Fact]
	public void chestsDropCopperSilverGoldThenNothing() {
		load("Level");
		for (int i = 0; i < 7; i++) drop.dropGoldChest(new Vector3(1, 2, 0));
		// Seven chests give two copper, two silver and two gold coins, and nothing on the seventh.
		Assert.Equal(new[] { "copperCoin", "copperCoin", "silverCoin", "silverCoin", "goldCoin", "goldCoin" }, shown());
		drop.dropTreasureScore(new Vector3(1, 2, 0));
		// The treasure score appears at the given x and y but at z = -2.
		Assert.Equal(new Vector3(1, 2, -2), GameObject.Find("treasureDrop(Clone)").transform.position);
	}
}
