// Stand-in for Prime31's Chartboost and AdMob plugins (Prime31 is not here; no ad is ever cached).
using System;
using UnityEngine;

namespace Prime31 {
	public static class ChartboostAndroid {
		public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession) {
			EngineHost.pluginCalls.Add("ChartboostAndroid.init");
		}

		public static void setImpressionsUseActivities(bool useActivities) {
			EngineHost.pluginCalls.Add("ChartboostAndroid.setImpressionsUseActivities(" + useActivities + ")");
		}

		public static void cacheInterstitial(string location) {
			EngineHost.pluginCalls.Add("ChartboostAndroid.cacheInterstitial(" + location + ")");
			// Each cache request fails on the next frame with a fixed error, so
			// didCacheInterstitialEvent is never raised, whereas the real plugin fetches an ad and
			// raises that event once one is cached.
			ChartboostAndroidManager.FailedToCache(location);
		}

		public static bool hasCachedInterstitial(string location) {
			return false;
		}

		public static void showInterstitial(string location) {
			EngineHost.pluginCalls.Add("ChartboostAndroid.showInterstitial(" + location + ")");
		}
	}

	public static class ChartboostAndroidManager {
		public static event Action<string> didCacheInterstitialEvent;
		public static event Action<string, string> didFailToCacheInterstitialEvent;
		public static event Action<string, string> didFinishInterstitialEvent;

		internal static void FailedToCache(string location) {
			EngineHost.NextFrame(() => didFailToCacheInterstitialEvent?.Invoke(location, "no ad here"));
		}
	}

	// Requests are never answered: nothing is received, nothing is ready.
	public static class AdMobAndroid {
		public static void requestInterstitial(string unitId) {
			EngineHost.pluginCalls.Add("AdMobAndroid.requestInterstitial(" + unitId + ")");
		}

		public static bool isInterstitialReady() {
			return false;
		}

		public static void displayInterstitial() {
			EngineHost.pluginCalls.Add("AdMobAndroid.displayInterstitial");
		}
	}

	public static class AdMobAndroidManager {
		public static event Action interstitialReceivedAdEvent;
		public static event Action interstitialDismissingScreenEvent;
	}
}
