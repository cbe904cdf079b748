// Stand-in for UnityEngine's Android bridge, AndroidJavaClass and AndroidJavaObject (no Android device here).
namespace UnityEngine {
	// Calls are recorded in EngineHost.androidCalls as "method(args)". The activity answers as an
	// unpaid, non-TV device: purchaseUnlockLevel sends exitLevel to the scene on the next frame
	// unless a test marked the level paid; exitGame quits.
	public class AndroidJavaObject {
		readonly string name;

		internal AndroidJavaObject(string name) {
			this.name = name;
		}

		public override string ToString() {
			return name;
		}

		static T As<T>(object value) {
			return value is T t ? t : default(T);
		}

		// UI_MODE_TYPE_TELEVISION is 4; the device's mode type (getCurrentModeType) is 1, normal.
		public T GetStatic<T>(string field) {
			return As<T>(field == "UI_MODE_TYPE_TELEVISION" ? 4 : new AndroidJavaObject(field));
		}

		public T Call<T>(string method, params object[] args) {
			Call(method, args);
			return As<T>(method == "getCurrentModeType" ? 1 : new AndroidJavaObject(method));
		}

		public void Call(string method, params object[] args) {
			EngineHost.androidCalls.Add(method + "(" + string.Join(", ", args) + ")");
			if (name != "currentActivity") return;
			if (method == "exitGame") EngineHost.Quit();
			else if (method == "purchaseUnlockLevel" && !EngineHost.paidLevels.Contains((string)args[0])) {
				string level = (string)args[0];
				EngineHost.NextFrame(() => EngineHost.SendToAll("exitLevel", "Level " + level + " is not unlocked"));
			}
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}
	}
}
