using UnityEngine;

/// <summary>
/// The game's save store: PlayerPrefs under the same keys. Bools are ints (1/0); a Vector3 is three floats
/// (key + "X", "Y", "Z") plus the base key, so HasKey(key) tells it is saved. Writes stay in memory until
/// Save() unless saveNow is true.
/// </summary>
public static class SaveData
{
	public static bool GetBool(string key, bool defaultValue = false)
	{
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
	}

	public static void SetBool(string key, bool value, bool saveNow = false)
	{
		SetInt(key, value ? 1 : 0, saveNow);
	}

	public static int GetInt(string key, int defaultValue = 0)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value, bool saveNow = false)
	{
		PlayerPrefs.SetInt(key, value);
		if (saveNow) Save();
	}

	public static float GetFloat(string key, float defaultValue)
	{
		return PlayerPrefs.GetFloat(key, defaultValue);
	}

	public static void SetFloat(string key, float value, bool saveNow)
	{
		PlayerPrefs.SetFloat(key, value);
		if (saveNow) Save();
	}

	public static string GetString(string key, string defaultValue)
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}

	public static void SetString(string key, string value, bool saveNow)
	{
		PlayerPrefs.SetString(key, value);
		if (saveNow) Save();
	}

	public static Vector3 GetVector3(string key)
	{
		return new Vector3(GetFloat(key + "X", 0), GetFloat(key + "Y", 0), GetFloat(key + "Z", 0));
	}

	public static void SetVector3(string key, Vector3 value, bool saveNow)
	{
		SetFloat(key + "X", value.x, false);
		SetFloat(key + "Y", value.y, false);
		SetFloat(key + "Z", value.z, false);
		SetInt(key, 1, saveNow);
	}

	public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }

	public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }

	public static void DeleteAll() { PlayerPrefs.DeleteAll(); }

	public static void Save() { PlayerPrefs.Save(); }
}
