/*
 * Checks reporting to the play services platform from the menu: sign-in timing, scores and
 * achievement progress saved in LocalPlatform, the promotion choice and the achievement ID maps.
 * Reports go out only after sign-in completes. Achievement progress is sent as a whole percentage
 * and is skipped when it is zero, when the target is zero, or when the achievement is already
 * saved as complete.
 */
using EngineStandIn;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using Xunit;

public class PlayServicesTests : Play {

	[Fact]
	public void signedInMenuReportsProgressScoresAndEarnedAchievements() {
		PlayerPrefs.SetInt(DataManager.BOSH_RUSH_MIN, 2);
		PlayerPrefs.SetInt(DataManager.BOSH_RUSH_SEC, 5);
		PlayerPrefs.SetInt(DataManager.BOSH_RUSH_HUN, 30);
		PlayerPrefs.SetInt(DataManager.MAX_WAVE, 12);
		PlayerPrefs.SetInt("CompleteLevel1", 1);
		LocalPlatform.progress["ANDROID_ACH_ID_COMPLETE_LEVEL_1"] = 50;
		load("MenuScene");
		GooglePlayManager play = find<GooglePlayManager>("GooglePlayManager");
		// Sign-in is not finished right after load. It reports connected 0.05 seconds later and
		// sends the saved data once.
		Assert.False(play.connectToGooglePlayServices());
		Host.wait(0.05f);
		Assert.True(play.connectToGooglePlayServices());
		Assert.True(WarcherGame.gameCenterReported);
		// The boss rush time is sent in hundredths: (2·60 + 5)·100 + 30 = 12530. The best wave,
		// 12, goes to the arcade board.
		Assert.Equal(12530, LocalPlatform.scores["ANDROID_LEADERBOARD_ID_BOSS_RUSH"]);
		Assert.Equal(12, LocalPlatform.scores["ANDROID_LEADERBOARD_ID_ARCADE"]);
		// A level marked complete in the saves raises partial progress of 50 to 100.
		Assert.Equal(100, LocalPlatform.progress["ANDROID_ACH_ID_COMPLETE_LEVEL_1"]);

		AchievementManager.Instance.addPropertyVal(AchievementManager.ACH_USE_POTIONS, 2);
		// Two potion uses are reported as 33 percent.
		Assert.Equal(33, LocalPlatform.progress["ANDROID_ACH_ID_USE_POTIONS"]);
		GameCenter.Instance.showAchievementsUI();
		GameCenter.Instance.showLeadersUI(0);
		find<GameCenterAchievements>("GameCenterAchievements").openGooglePlayAchievements();
		// Both achievement entry points open the achievements UI, so it is logged twice.
		Assert.Equal(2, Host.log.FindAll(l => l == "achievements UI shown").Count);
		Assert.Contains("leaderboard UI shown", Host.log);
		// Resetting clears all reported progress.
		GameCenter.Instance.resetAchievements();
		Assert.Empty(LocalPlatform.progress);
	}

	[Fact]
	public void promotionTypeFollowsTheSpendPercentile() {
		foreach (float percentile in new[] { 0.8f, 0.5f, -1f }) {
			// Each pass reloads the menu, sets the spend percentile, and lets the local user's
			// stats settle before the promotion is shown.
			load("MenuScene");
			((PlayGamesLocalUser)Social.localUser).stats.SpendPercentile = percentile;
			Host.wait(0.1f);
			PromotionManager.Instance.showPromotion();
			// A percentile above 0.7 shows popup B. Anything else shows popup A, including -1.
			Assert.Equal(percentile > 0.7f, PromotionManager.Instance.promoPopupB.activeSelf);
			Assert.Equal(percentile <= 0.7f, PromotionManager.Instance.promoPopupA.activeSelf);
		}
	}

	[Fact]
	public void progressIsReportedOnlyWhenItCounts() {
		PlayerPrefs.SetInt("Combo", 1);
		load("MenuScene");
		Host.wait(0.05f);
		LocalPlatform.progress.Clear();
		GameCenter center = GameCenter.Instance;
		// CastSS at 2 of 3 reports 66, truncated from 66.7. Flawless has a target of 0, Combo is
		// already saved as complete, and SoulOrb is at 0, so none of the three are reported.
		center.reportAchievement("CastSS", 2, 3);
		center.reportAchievement("Flawless", 1, 0);
		center.reportAchievement("Combo", 5, 10);
		center.reportAchievement("SoulOrb", 0, 10);
		Assert.Equal(66, LocalPlatform.progress["ANDROID_ACH_ID_CAST_SS"]);
		Assert.Single(LocalPlatform.progress);
	}

	[Fact]
	public void idMapsRoundTrip() {
		load("MenuScene");
		GameCenter center = GameCenter.Instance;
		// Every known name maps to an iPhone ID that maps back to the same name, and each has an
		// Android ID.
		foreach (string name in Scenes.achievementNames) {
			Assert.Equal(name, center.getAchName(center.getIphoneAchId(name)));
			Assert.NotEqual("undefined", center.getAndroidAchId(name));
		}
		// Unknown names and IDs give "undefined".
		Assert.Equal("undefined", center.getIphoneAchId("Nothing"));
		Assert.Equal("undefined", center.getAndroidAchId("Nothing"));
		Assert.Equal("undefined", center.getAchName("Nothing"));
	}

	[Fact]
	public void nothingIsReportedWhileSignedOut() {
		PlayerPrefs.SetInt(DataManager.MAX_WAVE, 5);
		load("MenuScene");
		// Reporting straight after load, before sign-in completes, sends nothing and leaves the
		// reported flag false.
		GameCenter.Instance.reportGameCenterInfo();
		Assert.False(WarcherGame.gameCenterReported);
		Assert.Empty(LocalPlatform.scores);
	}
}
