/*
 * Describes one achievement. Its service id, kind and threshold live in memory, while completion,
 * reported state and progress count are read from stored keys of the form Achievement_<id>_...
 */
using UnityEngine;

public class Achievement {

	public enum AchievementType
	{
		Normal,
		Incremental
	}

	public AchievementType type { get; set;}

	public string id {get; set;}

	public bool hasComplete { 
		get {
			return SaveData.GetBool ("Achievement_" + id + "_HasComplete");
		}
	}

	public bool hasReported {
		get{
			return SaveData.GetBool ("Achievement_" + id + "_HasReported");
		}
	}
	
	public int threshold {get; set;}

	public int count {
		get {
			return PlayerPrefs.GetInt ("Achievement_" + id + "_Count");
		}
	}

	/// <summary>
	/// Zero for Normal achievements or a zero threshold; otherwise floored and clamped, e.g. count
	/// 250 of threshold 500 gives 50, and count 600 gives 100.
	/// </summary>
	public int percentage
	{ 
		get {
			int temp = 0;
			if (type == AchievementType.Incremental && threshold != 0) {
				temp = Mathf.FloorToInt ((count / (float)threshold) * 100);
				temp = Mathf.Clamp (temp, 0, 100);
			}

			return temp;
		}
	}

	public Achievement (string id, AchievementType type, int threshold = 0)
	{
		this.id = id;
		this.type = type;
		this.threshold = threshold;
	}

}
