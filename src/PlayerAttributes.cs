/*
 * Builds the current sword from a saved id. The sword's Low, Mid or High ratings in attackValues
 * select entries from three fixed tables for attack interval, range and strength. Attack width and
 * spell cooldown are constants.
 */
using UnityEngine;

public class PlayerAttributes : MonoBehaviour {
	public SwordAttributes[] attackValues;
	private float[] _speedList = { 0.3f, 0.2f, 0.15f };
	private float[] _rangeList = { 1.35f, 1.7f, 2 };
	private int[] _strengthList = { 10, 20, 30 };

	private float _attackWidth = 2;
	private float _spellAttackSpeed = 0.6f;

	public PlayerSword currentSword { get; private set; }
	public float attackWidth { 
		get { 
			return _attackWidth;
		}
	}
	public float spellAttackSpeed { 
		get { 
			return _spellAttackSpeed;
		} 
	}

	#region MonoBehaviour callbacks
	void Awake () {
		int _defaultSwordId = 0;
		// The saved id, which defaults to 0, indexes attackValues directly. The enum values 0 to 2
		// then index the tables. For example, speed Mid, range High and strength Low give 0.2, 2
		// and 10.
		int _currentSwordId = SaveData.GetInt("CurrentSwordID", _defaultSwordId);
		float _speed = _speedList[(int)attackValues[_currentSwordId].speed];
		float _range = _rangeList[(int)attackValues[_currentSwordId].range];
		int _strength = _strengthList[(int)attackValues[_currentSwordId].strength];

		currentSword = new PlayerSword(_currentSwordId, _speed, _range, _strength);
	}
	#endregion
}
[System.Serializable]
public class PlayerSword {
	public int swordId;
	public float attackSpeed;
	public float attackRange;
	public int attackStrength;

	#region ctor
	public PlayerSword(int id, float speed, float range, int strength){
		swordId = id;
		attackSpeed = speed;
		attackRange = range;
		attackStrength = strength;
	}
	#endregion
}

[System.Serializable]
public class SwordAttributes {
	public enum Values {
		Low, Mid, High
	}
	public Values speed;
	public Values range;
	public Values strength;
}
