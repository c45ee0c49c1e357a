// Stand-in for the Fyber ad service, with no network: a rewarded-video request is answered at
// the next frame with an available ad; starting the ad raises AdStarted, and AdFinished when it
// has played (the next frame).
using System;
using EngineStandIn;

namespace FyberPlugin {

	public enum AdFormat { REWARDED_VIDEO }
	public enum AdStatus { OK }

	public class Settings { }

	public class Fyber {
		public static Fyber With(string appId) { return new Fyber(); }
		public Fyber WithSecurityToken(string securityToken) { return this; }
		public Settings Start() { return new Settings(); }
	}

	public class RequestError {
		public string Description { get; set; }
	}

	public class AdResult {
		public AdFormat AdFormat { get; set; }
		public AdStatus Status { get; set; }
		public string Message { get; set; }
	}

	public class Ad {
		public AdFormat AdFormat { get; set; }
		public void Start() {
			FyberCallback.started(this);
			Host.later(() => FyberCallback.finished(new AdResult { AdFormat = AdFormat, Status = AdStatus.OK, Message = "video watched" }));
		}
	}

	public class RewardedVideoRequester {
		public static RewardedVideoRequester Create() { return new RewardedVideoRequester(); }
		public RewardedVideoRequester NotifyUserOnCompletion(bool notify) { return this; }
		public void Request() {
			Host.later(() => FyberCallback.available(new Ad { AdFormat = AdFormat.REWARDED_VIDEO }));
		}
	}

	public static class FyberCallback {
		public static event Action<string> NativeError;
		public static event Action<Ad> AdAvailable;
		public static event Action<Ad> AdStarted;
		public static event Action<AdResult> AdFinished;
		public static event Action<AdFormat> AdNotAvailable;
		public static event Action<RequestError> RequestFail;

		internal static void available(Ad ad) { AdAvailable?.Invoke(ad); }
		internal static void started(Ad ad) { AdStarted?.Invoke(ad); }
		internal static void finished(AdResult result) { AdFinished?.Invoke(result); }
	}
}
