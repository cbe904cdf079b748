// Stand-in for the GameAnalytics SDK (GameAnalytics is not here): keeps the events it is given, prints them on submit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class GA {
	public static readonly GA_API API = new GA_API();
	public static readonly GA_Settings SettingsGA = new GA_Settings();

	public static void LogWarning(string message) {
		Debug.Log(message);
	}
}

public class GA_API {
	public readonly GA_Design Design = new GA_Design();
}

public class GA_Design {
	public void NewEvent(string eventName) {
		GA_Queue.Add("Design " + eventName);
	}

	public void NewEvent(string eventName, float value) {
		GA_Queue.Add("Design " + eventName + " " + value.ToString(CultureInfo.InvariantCulture));
	}
}

public class GA_Settings {
	public void SetCustomArea(string area) {
		GA_Queue.area = area;
	}
}

public class GA_Submit {
	public enum CategoryType { GA_User }
}

public static class GA_ServerFieldTypes {
	public enum FieldType {
		Gender, Birth_year, Friend_Count, Ios_id, Android_id, Platform, Device, Os, OsVersion, Sdk, InstallPublisher,
		InstallSite, InstallCampaign, InstallAdgroup, InstallAd, InstallKeyword, FacebookID, AndroidAdID
	}

	public static readonly Dictionary<FieldType, string> Fields =
		Enum.GetValues<FieldType>().ToDictionary(f => f, f => f.ToString().ToLowerInvariant());
}

// Events are kept in EngineHost.analyticsEvents as "[area] Category text", and printed when submitted.
public static class GA_Queue {
	internal static string area;
	internal static readonly List<string> pending = new List<string>();

	public static void AddItem(Hashtable item, GA_Submit.CategoryType type, bool stack) {
		IEnumerable<string> fields = item.Keys.Cast<object>().Select(k => k + "=" + item[k]).OrderBy(f => f, StringComparer.Ordinal);
		Add(type + " " + string.Join(", ", fields));
	}

	public static void ForceSubmit() {
		// Pending events are only printed to the console and then dropped here, whereas the real
		// SDK sends queued events to the GameAnalytics servers.
		foreach (string e in pending) Debug.Log("GA submit: " + e);
		pending.Clear();
	}

	internal static void Add(string e) {
		if (area != null) e = "[" + area + "] " + e;
		pending.Add(e);
		EngineHost.analyticsEvents.Add(e);
	}
}
