/*
 * Shows the enemy count held by TimeLevelManager, rebuilt from that count each time
 * OnDecreaseEnemyCount fires, so the label never keeps its own tally.
 */
using UnityEngine;

public class BasicGUITimeLevelsEnemy : MonoBehaviour 
{		
	private GUIText _guitext;

	void Awake()
	{
		_guitext = GetComponent<GUIText>();
	}
		
	/// <summary>
	/// Read in Start, after Awake has fetched the label.
	/// </summary>
	void Start()
	{
		_guitext.text = "Enemy" + "   " + UnitySingleton<TimeLevelManager>.Instance.totalEnemyCount.ToString();
	}
	
	void OnEnable()
	{
		TimeLevelManager.OnDecreaseEnemyCount += DecreaseEnemyCount;
	}
	
	void OnDisable()
	{
		TimeLevelManager.OnDecreaseEnemyCount -= DecreaseEnemyCount;
	}
	
	void DecreaseEnemyCount()
	{
		_guitext.text = "Enemy" + "   " + UnitySingleton<TimeLevelManager>.Instance.totalEnemyCount.ToString();
	}
}
