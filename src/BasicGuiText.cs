/*
 * Keeps a local life count, loaded once from SaveData key "LifeCount" (3 if unset), and shifts it
 * by one on each GameManager life event, rewriting the label each time.
 */
using UnityEngine;

public class BasicGuiText : MonoBehaviour 
{		
	private GUIText _guitext;
	private int _lifeCount;

	void Awake()
	{
		_guitext = GetComponent<GUIText>();
		_lifeCount = SaveData.GetInt("LifeCount", 3);
	}
		
	void Start()
	{
		_guitext.text = "Life" + "   " + _lifeCount.ToString();
	}
	
	void OnEnable()
	{
		GameManager.OnDecreaseLifeCount += DecreaseLifeCount;
		GameManager.OnIncreaseLifeCount += IncreaseLifeCount;
	}
	
	void OnDisable()
	{
		GameManager.OnDecreaseLifeCount -= DecreaseLifeCount;
		GameManager.OnIncreaseLifeCount -= IncreaseLifeCount;
	}
	
	void DecreaseLifeCount()
	{
		// From 3, one decrease shows "Life   2".
		_lifeCount--;
		_guitext.text = "Life" + "   " + _lifeCount.ToString();

	}

	void IncreaseLifeCount()
	{
		_lifeCount++;
		_guitext.text = "Life" + "   " + _lifeCount.ToString();
	}
}
