// Stand-in for Prime31's Play Game Services plugin (Prime31 is not here; not signed in unless a test signs in).
using System;
using UnityEngine;

namespace Prime31 {
	public static class PlayGameServices {
		public static void authenticate() {
			EngineHost.pluginCalls.Add("PlayGameServices.authenticate");
			GPGManager.Authenticated(EngineHost.gameServicesSignedIn);
		}

		public static bool isSignedIn() {
			return EngineHost.gameServicesSignedIn;
		}

		public static void showAchievements() {
			EngineHost.pluginCalls.Add("PlayGameServices.showAchievements");
		}

		/// <summary>
		/// showNotification is ignored here, whereas in the real plugin it decides whether the
		/// player sees the unlock pop-up; the result here follows EngineHost.gameServicesSignedIn
		/// rather than a server reply.
		/// </summary>
		public static void unlockAchievement(string id, bool showNotification) {
			EngineHost.pluginCalls.Add("PlayGameServices.unlockAchievement(" + id + ")");
			GPGManager.Unlocked(id, EngineHost.gameServicesSignedIn);
		}

		public static void incrementAchievement(string id, int steps) {
			EngineHost.pluginCalls.Add("PlayGameServices.incrementAchievement(" + id + ", " + steps + ")");
			GPGManager.Incremented(id, EngineHost.gameServicesSignedIn);
		}
	}

	public static class GPGManager {
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action userSignedOutEvent;
		public static event Action<string, bool> unlockAchievementSucceededEvent;
		public static event Action<string, string> unlockAchievementFailedEvent;
		public static event Action<string, bool> incrementAchievementSucceededEvent;
		public static event Action<string, string> incrementAchievementFailedEvent;

		const string notSignedIn = "not signed in";

		// Answers come on a later frame.
		internal static void Authenticated(bool ok) {
			EngineHost.NextFrame(() => {
				if (ok) authenticationSucceededEvent?.Invoke("player");
				else authenticationFailedEvent?.Invoke(notSignedIn);
			});
		}

		internal static void Unlocked(string id, bool ok) {
			EngineHost.NextFrame(() => {
				if (ok) unlockAchievementSucceededEvent?.Invoke(id, true);
				else unlockAchievementFailedEvent?.Invoke(id, notSignedIn);
			});
		}

		internal static void Incremented(string id, bool ok) {
			EngineHost.NextFrame(() => {
				if (ok) incrementAchievementSucceededEvent?.Invoke(id, false);
				else incrementAchievementFailedEvent?.Invoke(id, notSignedIn);
			});
		}
	}
}
