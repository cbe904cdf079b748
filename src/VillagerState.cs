using UnityEngine;

/// <summary>
/// Serializable so Unity can store it and show it in inspector fields and lists.
/// </summary>
[System.Serializable]
public class VillagerState {
	public string villagerName;			// Debug // Villager name
	public int villagerID;				// ID
	public bool foundVillager = false; 	// if villager alive then found him.
	public bool savedFoundVillager;		// Saved found = He/she is saved.
	public bool foundVillagerState; 	// Here he/she i saved, display it.

	public VillagerState ( string name, int id, bool founded, bool savedFound, bool foundState ) {
		villagerName = name;
		villagerID = id;
		foundVillager = founded;
		savedFoundVillager = savedFound;
		foundVillagerState = foundState;
	}

	/// <summary>
	/// Defaults: id 0 and every flag false.
	/// </summary>
	public VillagerState () {
		villagerName = "DefaultName";
		villagerID = 0;
		foundVillager = false;
		savedFoundVillager = false;
		foundVillagerState = false;
	}
}
