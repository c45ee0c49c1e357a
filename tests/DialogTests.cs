/*
 * Drives the popup for ads and payments that appears when the hero loses the last of three lives,
 * as well as direct showAdDialog calls. The tests cover the revive video, paying in soul points or
 * gold, declining, and the countdown running out. They check balances in PlayerPrefs through
 * DataManager and GoldManager, the hero's dead flag, and when the results canvas appears. Repeated
 * pay presses are charged only once. When the player cannot afford the price, the shop opens and
 * nothing is deducted.
 */
using EngineStandIn;
using UnityEngine;
using Xunit;

public class DialogTests : Play {

	static AdvertisementManager ads { get { return AdvertisementManager.Instance; } }

	/// <summary>
	/// Sets the level, loads the scene, runs one extra frame, then takes all three lives. The hero
	/// is found by tag after death.
	/// </summary>
	static Hero dieInLevel(int level) {
		WarcherGame.currentLevel = level;
		load("Level");
		Host.step();
		for (int i = 0; i < 3; i++) LifeManager.lifeMngr.decreaseLife();
		return GameObject.FindWithTag("Hero").GetComponent<Hero>();
	}

	[Fact]
	public void aWatchedVideoRevivesTheHero() {
		Hero hero = dieInLevel(2);
		Assert.True(hero.isDead);
		Assert.True(ads.adPopupCanvas.enabled);
		// The death dialog offers a revive costing 50 soul points.
		Assert.Equal("Revive?", ads.titleLabel.text);
		Assert.Equal("50", ads.currencyCostLabel.text);
		Host.wait(2.05f);
		// Just over two seconds after death, the dialog timer reads 8.
		Assert.Equal(8, ads.dialogTime);
		// A watched video brings the hero back with 3 lives and closes the popup without the
		// game-over text.
		ads.dialogResponce(true);
		Host.wait(0.05f);
		Assert.False(hero.isDead);
		Assert.Equal(3, LifeManager.lifeMngr.lives);
		Assert.False(ads.adPopupCanvas.enabled);
		Assert.False(PauseManager.pauseMngr.gameOverText.enabled);

		// On a second death in the same level, the video button is no longer interactable.
		for (int i = 0; i < 3; i++) LifeManager.lifeMngr.decreaseLife();
		Host.step();
		Assert.False(ads.adButton.interactable);
	}

	[Fact]
	public void theDialogWorksWhileTheAdOptionHoldsTheClock() {
		PlayerPrefs.SetInt(DataManager.SOUL_POINTS, 120);
		Hero hero = dieInLevel(1);
		// With the ad option active, timeScale drops to 0. The dialog's own timing still advances,
		// so choosing a pay method moves the cursor and paying revives the hero within 0.8
		// seconds.
		ads.isAdOptionActive = true;
		ads.leftBttnPos.position = new Vector3(-1, 0, 0);
		Host.step();
		Assert.Equal(0, Time.timeScale);
		ads.setPayMethod(0);
		Host.step();
		Assert.Equal(ads.leftBttnPos.position, ads.cursor.position);

		ads.setPayMethod(1);
		ads.onPayBttnPressed();
		Host.wait(0.8f);
		Assert.False(hero.isDead);

		for (int i = 0; i < 3; i++) LifeManager.lifeMngr.decreaseLife();
		// Declining after the next death brings up the results canvas within 1.7 seconds.
		ads.dialogResponce(false);
		Host.wait(1.7f);
		Assert.True(PauseManager.pauseMngr.resultCanvas.enabled);
	}

	[Fact]
	public void soulPointsPayOnceOrOpenTheShop() {
		// 40 soul points cannot cover the 50 cost, so paying opens the soul point shop and leaves
		// the balance at 40.
		PlayerPrefs.SetInt(DataManager.SOUL_POINTS, 40);
		Hero hero = dieInLevel(1);
		ads.setPayMethod(1);
		ads.onPayBttnPressed();
		Assert.True(Market.Instance.spShopCanvas.enabled);
		Assert.Equal(40, DataManager.Instance.getData(DataManager.SOUL_POINTS));

		DataManager.Instance.setData(DataManager.SOUL_POINTS, 120);
		Host.wait(0.05f);
		// Two presses with 120 points deduct 50 once, leaving 70.
		ads.onPayBttnPressed();
		ads.onPayBttnPressed();
		Assert.Equal(70, DataManager.Instance.getData(DataManager.SOUL_POINTS));
		// The hero is revived between 0.7 and 0.8 seconds after paying.
		Host.wait(0.65f);
		Assert.True(hero.isDead);
		Host.wait(0.1f);
		Assert.False(hero.isDead);
		// After the revive, the results canvas does not appear even 12 seconds later.
		Host.wait(12);
		Assert.False(PauseManager.pauseMngr.resultCanvas.enabled);
	}

	[Fact]
	public void goldPaysForTheMercenaryInGold() {
		load("Level");
		GameObject mercenary = MercenaryManager.Instance.mercenary;
		// 10 gold is short of the price of 30, so nothing is charged and the mercenary stays
		// inactive.
		PlayerPrefs.SetInt(GoldManager.GOLD, 10);
		ads.showAdDialog(AdvertisementManager.TYPE_PAYMENT, AdvertisementManager.TYPE_AD_VIDEO, AdvertisementManager.TYPE_GOLD, 30);
		Assert.Equal("Hire a mercenary?", ads.titleLabel.text);
		Assert.Equal("30", ads.currencyCostLabel.text);
		ads.setPayMethod(1);
		ads.onPayBttnPressed();
		Host.wait(1);
		Assert.Equal(10, GoldManager.Instance.getGold());
		Assert.False(mercenary.activeSelf);

		PlayerPrefs.SetInt(GoldManager.GOLD, 100);
		ads.showAdDialog(AdvertisementManager.TYPE_PAYMENT, AdvertisementManager.TYPE_AD_VIDEO, AdvertisementManager.TYPE_GOLD, 30);
		// With 100 gold, two presses charge 30 once, leaving 70. Soul points stay at 0, the
		// mercenary is hired and the popup closes.
		ads.onPayBttnPressed();
		ads.onPayBttnPressed();
		Host.wait(1);
		Assert.Equal(70, GoldManager.Instance.getGold());
		Assert.Equal(0, DataManager.Instance.getData(DataManager.SOUL_POINTS));
		Assert.True(mercenary.activeSelf);
		Assert.False(ads.adPopupCanvas.enabled);

		DataManager.Instance.setData(DataManager.SOUL_POINTS, 50);
		Host.wait(0.05f);
		// A price in soul points is taken from soul points, 50 to 30, and gold stays at 70.
		ads.showAdDialog(AdvertisementManager.TYPE_PAYMENT, AdvertisementManager.TYPE_AD_VIDEO, AdvertisementManager.TYPE_SP, 20);
		ads.onPayBttnPressed();
		Assert.Equal(30, DataManager.Instance.getData(DataManager.SOUL_POINTS));
		Assert.Equal(70, GoldManager.Instance.getGold());
	}

	[Fact]
	public void decliningOrRunningOutShowsTheResults() {
		load("Level");
		ads.showAdDialog(AdvertisementManager.TYPE_PAYMENT, AdvertisementManager.TYPE_AD_VIDEO, AdvertisementManager.TYPE_GOLD, 30);
		// Declining a dialog that is not about dying just closes the popup.
		ads.dialogResponce(false);
		Assert.False(ads.adPopupCanvas.enabled);

		dieInLevel(1);
		// On level 1 the video button is disabled from the start.
		Assert.False(ads.adButton.interactable);
		ads.dialogResponce(false);
		// After a decline, the popup stays up until about 0.6 seconds and closes by 0.65. The
		// results show up within the following second.
		Host.wait(0.55f);
		Assert.True(ads.adPopupCanvas.enabled);
		Host.wait(0.1f);
		Assert.False(ads.adPopupCanvas.enabled);
		Assert.False(PauseManager.pauseMngr.resultCanvas.enabled);
		Host.wait(1);
		Assert.True(PauseManager.pauseMngr.resultCanvas.enabled);

		// The results screen leaves timeScale at 0, so the clock is restarted before dying again.
		Time.timeScale = 1;
		dieInLevel(1);
		// With no answer, the popup closes on its own between 10.9 and 11.1 seconds, and the
		// results follow with time frozen.
		Host.wait(10.9f);
		Assert.True(ads.adPopupCanvas.enabled);
		Host.wait(0.2f);
		Assert.False(ads.adPopupCanvas.enabled);
		Host.wait(1);
		Assert.True(PauseManager.pauseMngr.resultCanvas.enabled);
		Assert.Equal(0, Time.timeScale);
	}
}
