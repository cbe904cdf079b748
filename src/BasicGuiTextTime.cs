using UnityEngine;

// Show the actual time the level has started (show it on the debug GUI)
public class BasicGuiTextTime : MonoBehaviour 
{		
	private GUIText _guitext;
	private bool _isTimeLevel;

	void Awake()
	{
		_guitext = GetComponent<GUIText>();

		// Decided once in Awake; changing the prefix later has no effect.
		if(UnitySingleton<GameManager>.Instance.levelPrefixName == "TimeLevel")
		{
			_isTimeLevel = true;
		}
	}

	void Update()
	{
		if(_isTimeLevel)
		{
			_guitext.text = UnitySingleton<TimeLevelManager>.Instance.timeCounter.ToString();
		}
		else
		{
			_guitext.text = Time.time.ToString();
		}
	}
}
