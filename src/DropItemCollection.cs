/*
 * DropItemCollection holds the prefab pools that drops are drawn from and parents itself under the
 * "Managers" object. ItemDrop turns its configured DropItems list into concrete prefabs in three
 * steps. GetItem picks a prefab for each entry, reading saved upgrade flags. CreateItems
 * instantiates them off to the side under a shared collectibles root with movement disabled.
 * DropItem moves them to a position and enables movement. The calls must come in that order,
 * because GetItem allocates the arrays the other two use.
 */
using UnityEngine;

public class DropItemCollection : UnitySingleton<DropItemCollection> 
{
	public GameObject[] golds;
	public GameObject mana;
	public GameObject life;
	public GameObject[] fullRandom;
	public GameObject[] randomGoldAndLife;
	public GameObject[] randomGoldAndLifeUpdated;
	public GameObject[] randomGoldAndMana;
	public GameObject[] randomGoldAndManaUpdated;
	public GameObject[] chestSpesific;

	void Awake()
	{
		ParentToSelectedObject.ParentToObjectWithTag(transform,"Managers");
	}
}

/// <summary>
/// Each instance keeps its own chosen prefabs and spawned objects. The three private arrays share
/// one index with dropItems.
/// </summary>
[System.Serializable]
public class ItemDrop
{
	public DropItems[] dropItems;
	
	private GameObject[] _itemToDrop;
	private GameObject[] _instantiatedItems;
	private CollectibleMovementBasic[] _movementScript;
	/// <summary>
	/// Spawned items wait at (-999, 999, 0) until DropItem places them.
	/// </summary>
	private Vector3 _safePosition = new Vector3(-999,999,0);
	
	/// <summary>
	/// Calling this again replaces the arrays, so objects made by an earlier CreateItems are no
	/// longer tracked.
	/// </summary>
	public void GetItem()
	{
		_itemToDrop = new GameObject[dropItems.Length];
		_instantiatedItems = new GameObject[dropItems.Length];
		_movementScript = new CollectibleMovementBasic[dropItems.Length];
		
		for(int i = 0; i < dropItems.Length; i++)
		{
			switch(dropItems[i])
			{
			case DropItems.Life:
				_itemToDrop[i] = UnitySingleton<DropItemCollection>.Instance.life;
				break;
			case DropItems.Mana:
				_itemToDrop[i] = UnitySingleton<DropItemCollection>.Instance.mana;
				break;
			case DropItems.RandomGold:
				int randomGold = RandomQualified.GetInt(0, UnitySingleton<DropItemCollection>.Instance.golds.Length);
				
				_itemToDrop[i] = UnitySingleton<DropItemCollection>.Instance.golds[randomGold];
				break;
			case DropItems.FullRandom:
				int randomFull = RandomQualified.GetInt(0, UnitySingleton<DropItemCollection>.Instance.fullRandom.Length);
				
				_itemToDrop[i] = UnitySingleton<DropItemCollection>.Instance.fullRandom[randomFull];
				break;
			case DropItems.RandomGoldAndLife:
				
				int randomGoldAndLife = RandomQualified.GetInt(0, UnitySingleton<DropItemCollection>.Instance.randomGoldAndLife.Length);
				// The index is drawn against randomGoldAndLife's length and used on whichever
				// array the saved flag selects. The mana case below does the same.
				if(SaveData.GetBool("IncreaseLifeDropRate", false))
				{
					_itemToDrop[i] = UnitySingleton<DropItemCollection>.Instance.randomGoldAndLifeUpdated[randomGoldAndLife];
				}
				else
				{
					_itemToDrop[i] = UnitySingleton<DropItemCollection>.Instance.randomGoldAndLife[randomGoldAndLife];
				}
				break;
			case DropItems.RandomGoldAndMana:
				
				int randomGoldAndMana = RandomQualified.GetInt(0, UnitySingleton<DropItemCollection>.Instance.randomGoldAndMana.Length);
				if(SaveData.GetBool("IncreaseGoldDropRate", false))
				{
					_itemToDrop[i] = UnitySingleton<DropItemCollection>.Instance.randomGoldAndManaUpdated[randomGoldAndMana];
				}
				else
				{
				_itemToDrop[i] = UnitySingleton<DropItemCollection>.Instance.randomGoldAndMana[randomGoldAndMana];
				}
				break;
				
			case DropItems.ChestSpesific:			
				
				int randomChestSpesific;
				
				
				// Chests draw from chestSpesific only when the saved flag is set. Otherwise they
				// draw a plain gold prefab.
				if(SaveData.GetBool("LifeDropChanceFromChests", false))
				{
					randomChestSpesific = RandomQualified.GetInt(0, UnitySingleton<DropItemCollection>.Instance.chestSpesific.Length);
					_itemToDrop[i] = UnitySingleton<DropItemCollection>.Instance.chestSpesific[randomChestSpesific];
				}
				else
				{
					randomChestSpesific = RandomQualified.GetInt(0, UnitySingleton<DropItemCollection>.Instance.golds.Length);
					_itemToDrop[i] = UnitySingleton<DropItemCollection>.Instance.golds[randomChestSpesific];

				}
				break;
				
			}
		}
	}
	
	public void CreateItems()
	{
		// The first drop creates a tagged root, and later drops reuse it.
		GameObject collectiblesRoot = GameObject.FindGameObjectWithTag("CollectiblesRoot");
		
		if(collectiblesRoot == null)
		{
			collectiblesRoot = new GameObject("_COLLECTIBLES_ROOT");
			collectiblesRoot.tag = "CollectiblesRoot";
		}
		
		for(int i = 0; i < dropItems.Length; i++)
		{
			_instantiatedItems[i] = Object.Instantiate(_itemToDrop[i], _safePosition, Quaternion.identity) as GameObject;
			
			_movementScript[i] = _instantiatedItems[i].GetComponentInChildren<CollectibleMovementBasic>();
			// Movement stays off, so the item sits still at the waiting position until it is
			// dropped.
			_movementScript[i].enabled = false;
			_instantiatedItems[i].transform.parent = collectiblesRoot.transform;

		}
	}

	public void DropItem(Vector3 position)
	{	
		for(int i = 0; i < dropItems.Length; i++)
		{
			// Only entries that received a prefab in GetItem are moved and released.
			if(_itemToDrop[i] != null)
			{
				_instantiatedItems[i].transform.position = position;
				_movementScript[i].enabled = true;
			}
		}
	}
}
