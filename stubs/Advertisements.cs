// Plain stand-in of the ad service, not the service: no ad is fetched. Show writes which
// placement shows, and the ad lasts 5 s of the engine's unscaled time.
using UnityEngine;

namespace UnityEngine.Advertisements {
	public class ShowOptions {}

	public static class Advertisement {
		static bool initialized;
		static float showingUntil;
		// The zone of the last ad shown; null is the default placement.
		public static string shownZone;

		public static bool isShowing => Time.unscaledTime < showingUntil;

		public static void Initialize(string gameId, bool testMode) {
			initialized = true;
			Debug.Log("Ads initialized for " + gameId + (testMode ? " in test mode" : ""));
		}

		public static bool IsReady(string zone) => initialized && !isShowing;

		public static void Show(string zone, ShowOptions options) {
			shownZone = zone;
			showingUntil = Time.unscaledTime + 5;
			Debug.Log("Ad shows in " + (zone ?? "the default placement"));
		}
	}
}
