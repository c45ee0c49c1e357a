// Stand-in for the Google Play Games sign-in and achievements service: Activate makes it the
// engine's Social platform (the local one, whose user signs in at the next frame); GetStats
// answers Success with stats that have no spend percentile unless a test sets one.
using System;
using EngineStandIn;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi {

	public enum CommonStatusCodes { Success = 0 }

	public class PlayGamesClientConfiguration {
		public class Builder {
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}

	public class PlayerStats {
		public int NumberOfPurchases;
		/// <summary>Below zero when the service has none.</summary>
		public float SpendPercentile = -1f;
		public bool HasSpendPercentile() { return SpendPercentile >= 0; }
	}
}

namespace GooglePlayGames {

	public class PlayGamesLocalUser : LocalUser {
		public PlayerStats stats = new PlayerStats();
		public void GetStats(Action<CommonStatusCodes, PlayerStats> callback) {
			Host.later(() => callback(CommonStatusCodes.Success, stats));
		}
	}

	public class PlayGamesPlatform : LocalPlatform {
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; private set; }

		PlayGamesPlatform() : base(new PlayGamesLocalUser()) { }

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance = new PlayGamesPlatform(); }

		public static PlayGamesPlatform Activate() {
			Social.Active = Instance ?? (Instance = new PlayGamesPlatform());
			return Instance;
		}
	}
}
