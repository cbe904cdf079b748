// Host side of the stand-ins for EZ GUI, Prime31, GameAnalytics and the Android bridge: what tests and the start drive and read.
using System.Collections.Generic;

namespace UnityEngine {
	public static partial class EngineHost {
		public static readonly List<string> androidCalls = new List<string>();
		// Prime31 calls, e.g. "GoogleIAB.purchaseProduct(sku)", "PlayGameServices.unlockAchievement(id)".
		public static readonly List<string> pluginCalls = new List<string>();
		// GameAnalytics events as given, e.g. "[World1_01] Design Player:Death".
		public static readonly List<string> analyticsEvents = new List<string>();
		internal static readonly HashSet<string> paidLevels = new HashSet<string>();
		internal static bool purchaseArmed, gameServicesSignedIn;

		// Taps a control as a finger would: PRESS, then TAP, through its IUIObject. Ignored (false)
		// on an inactive object or while UIManager.instance blocks input.
		public static bool Tap(GameObject go) {
			IUIObject control = (IUIObject)go.GetComponent(typeof(IUIObject));
			if (!go.activeInHierarchy || UIManager.instance != null && UIManager.instance.blockInput) return false;
			POINTER_INFO ptr = new POINTER_INFO();
			ptr.hitInfo.point = go.transform.position;
			ptr.evt = POINTER_INFO.INPUT_EVENT.PRESS;
			ptr.active = true;
			control.OnInput(ptr);
			ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
			ptr.active = false;
			control.OnInput(ptr);
			return true;
		}

		// Drags a control as a finger would: PRESS at its position, DRAG a quarter unit at a time
		// along delta, then RELEASE, through its IUIObject.
		public static void Drag(GameObject go, Vector3 delta) {
			IUIObject control = (IUIObject)go.GetComponent(typeof(IUIObject));
			Vector3 from = go.transform.position;
			int n = System.Math.Max(1, (int)System.Math.Ceiling(delta.magnitude / 0.25f));
			POINTER_INFO ptr = new POINTER_INFO();
			ptr.active = true;
			for (int i = 0; i <= n; i++) {
				ptr.evt = i == 0 ? POINTER_INFO.INPUT_EVENT.PRESS : POINTER_INFO.INPUT_EVENT.DRAG;
				ptr.hitInfo.point = from + delta * ((float)i / n);
				control.OnInput(ptr);
			}
			ptr.evt = POINTER_INFO.INPUT_EVENT.RELEASE;
			ptr.active = false;
			control.OnInput(ptr);
		}

		// Holds a finger on a control as EZ GUI reports it: PRESS, then NO_CHANGE on each later frame, for the
		// given time (frames stepped), then RELEASE, through its IUIObject.
		public static void Hold(GameObject go, float seconds) {
			IUIObject control = (IUIObject)go.GetComponent(typeof(IUIObject));
			POINTER_INFO ptr = new POINTER_INFO();
			ptr.hitInfo.point = go.transform.position;
			ptr.active = true;
			ptr.evt = POINTER_INFO.INPUT_EVENT.PRESS;
			for (float t = 0; t < seconds; t += frameTime) {
				control.OnInput(ptr);
				Step();
				ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
			}
			ptr.evt = POINTER_INFO.INPUT_EVENT.RELEASE;
			ptr.active = false;
			control.OnInput(ptr);
		}

		// Whether the panel's last transition was a bring-in.
		public static bool IsBroughtIn(GameObject panel) {
			return panel.GetComponent<UIPanel>().broughtIn;
		}

		public static void MarkLevelPaid(string level) {
			paidLevels.Add(level);
		}

		public static void NextPurchaseSucceeds() {
			purchaseArmed = true;
		}

		public static void SignInGameServices() {
			gameServicesSignedIn = true;
		}

		// Back to a fresh device: no calls, no events, nothing paid or signed in.
		public static void ResetServices() {
			androidCalls.Clear();
			pluginCalls.Clear();
			analyticsEvents.Clear();
			paidLevels.Clear();
			purchaseArmed = gameServicesSignedIn = false;
			GA_Queue.pending.Clear();
			GA_Queue.area = null;
		}
	}
}
