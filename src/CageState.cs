using UnityEngine;

public class CageState : MonoBehaviour {

	private int _villagerID;
	private GameObject _villager;
	private Transform _root;

	public bool lookRight = true;

	void Awake () {
		// The cage name must look like "Cage_<id>"; the id also indexes GameManager.villagers in
		// Start.
		_villagerID = SplittedCageName(); // Get villager ID from cage name
		_root = transform.parent; // Get root
		// Wrapper grouping cage and villager; it is reparented to the cage's original parent at
		// the end.
		GameObject newParent = new GameObject("Cage_" + _villagerID + "_G"); // Create new parent for cage and villager pair
		newParent.transform.position = transform.position; // Cage the new object to cage position
		transform.parent = newParent.transform; // Transform the cage parent
		
		// Create villagers and setup villager name on board.
		GameObject villagerAsset = Resources.Load("Villagers/" + UnitySingleton<GameManager>.Instance.levelPrefixName + "/" + "Level_" + UnitySingleton<GameManager>.Instance.levelID + "_Villager_" + _villagerID) as GameObject;
		Quaternion localRotation = lookRight ? Quaternion.Euler(0,180,0) : Quaternion.Euler(0,0,0);
		// Offset only along z; x and y match the cage.
		_villager = Instantiate(villagerAsset, transform.position + new Vector3(0,0,.5f), Quaternion.identity) as GameObject; // – Spawn Villager below the cage.
		// The villager's own Awake already ran inside Instantiate, so this overrides its
		// lookRightAtStart flip.
		_villager.transform.Find("_Sprites").rotation = localRotation; // except hes looking at other direction than player
		_villager.name = "Villager_" + _villagerID; // rename villager for ıte loveliness.
		_villager.transform.parent = newParent.transform; // set villager as child of cage.

		// – Get villager's name at start ;; Override Names ( in case of forgeting to change name in other scripts )
		UnitySingleton<GameManager>.Instance.SetVillagerName(_villagerID, _villager.GetComponent<VillagerAnimation>().villagerName );
		// - Give Villager id to game manager at start
		UnitySingleton<GameManager>.Instance.SetVillagerID(_villagerID);
		
		newParent.transform.parent = (_root!=null) ? _root : null;
	}
	void Start() {
		// If Game Manager checked him before and he is already saved then remove him from scene
		if( UnitySingleton<GameManager>.Instance.villagers[_villagerID].savedFoundVillager ) {
			DisableCage();
		}
	}

	int SplittedCageName() {
		char[] delimiter = new char[] { '_' };
		string[] cageName = gameObject.name.Split(delimiter);
		return int.Parse(cageName[1]);
	}

	// Destroy Cage and listened villager when player hit the cage again later
	void DisableCage() {
		// False means no popup or sound; the villager's trigger collider is still turned off.
		_villager.SendMessage("MsgVillagerHasFounded", false, SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}

	void MsgOnHealthIsZero() {
		_villager.SendMessage("MsgVillagerHasFounded", true, SendMessageOptions.DontRequireReceiver); // Villager speak him message
		// The villager is told before the cage is destroyed.
		UnitySingleton<GameManager>.Instance.FoundVillager(_villagerID); // Save him on memory
		Destroy(gameObject); // Destroy yourself.
	}
}
