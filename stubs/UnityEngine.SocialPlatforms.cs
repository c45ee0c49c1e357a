// Stand-in for the engine's social API: a local platform whose user signs in (answering at the
// next frame, as a service would), which keeps reported progress and scores and lists the
// achievements in LoadAchievements; GameCenterPlatform.ResetAllAchievements clears them.
using System;
using System.Collections.Generic;
using System.Linq;
using EngineStandIn;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine.SocialPlatforms {

	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement {
		string id { get; }
		double percentCompleted { get; }
		bool completed { get; }
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}
}

namespace UnityEngine {
	using UnityEngine.SocialPlatforms;

	public static class Social {
		public static ISocialPlatform Active { get; set; } = new LocalPlatform();
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}

namespace UnityEngine.SocialPlatforms.Impl {

	public class LocalUser : ILocalUser {
		public bool authenticated { get; private set; }
		public void Authenticate(Action<bool> callback) {
			Host.later(() => { authenticated = true; callback?.Invoke(true); });
		}
	}

	public class ReportedAchievement : IAchievement {
		public string id { get; set; }
		public double percentCompleted { get; set; }
		public bool completed { get { return percentCompleted >= 100; } }
	}

	public class LocalPlatform : ISocialPlatform {
		/// <summary>What was reported, kept for the whole run whichever platform is active.</summary>
		public static readonly Dictionary<string, double> progress = new Dictionary<string, double>();
		public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		readonly ILocalUser user;
		public LocalPlatform() : this(new LocalUser()) { }
		protected LocalPlatform(ILocalUser user) { this.user = user; }
		public ILocalUser localUser { get { return user; } }

		public void ReportProgress(string achievementID, double value, Action<bool> callback) {
			progress[achievementID] = Math.Max(value, progress.TryGetValue(achievementID, out double old) ? old : 0);
			Host.write("achievement " + achievementID + " reported at " + value + "%");
			callback?.Invoke(true);
		}
		public void ReportScore(long score, string board, Action<bool> callback) {
			scores[board] = score;
			Host.write("score " + score + " reported to " + board);
			callback?.Invoke(true);
		}
		public void LoadAchievements(Action<IAchievement[]> callback) {
			IAchievement[] list = progress.Select(p => (IAchievement)new ReportedAchievement { id = p.Key, percentCompleted = p.Value }).ToArray();
			Host.later(() => callback(list));
		}
		public void ShowAchievementsUI() { Host.write("achievements UI shown"); }
		public void ShowLeaderboardUI() { Host.write("leaderboard UI shown"); }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter {

	public static class GameCenterPlatform {
		/// <summary>
		/// The body is empty here. On Game Center this call sets whether a banner shows when an
		/// achievement completes.
		/// </summary>
		public static void ShowDefaultAchievementCompletionBanner(bool value) { }
		/// <summary>
		/// The callback runs before this call returns, while Game Center answers the reset later.
		/// </summary>
		public static void ResetAllAchievements(Action<bool> callback) {
			LocalPlatform.progress.Clear();
			Host.write("achievements reset");
			callback?.Invoke(true);
		}
	}
}
