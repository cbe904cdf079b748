using UnityEngine;

// Basic enemy health bar
public class BossHealthBar : MonoBehaviour 
{
	public Transform redBar; // The red bar inside the life bar
	public int health; // The maximum health that the enemy can have
	
	private float _currentHealth;
	private int _totalAttack;
	private Vector3 _localScale = Vector3.one;
	
	public float decreaseStep //The total life bar decrease for each attack
	{
		// Health 50 gives 1/5, so each hit removes 0.2 of the bar; health 25 gives 0.4.
		get{ return 1f/(health/10f);}
	}
	
	public float currentScale
	{
		get{ return decreaseStep * (_currentHealth/10f);}
	}

	public void DecreaseHealtBar()
	{	
		// Decrease the life bar depending of the number of attack. Optimized (no need to check for texture position and scale)
		_totalAttack += 10;
		_currentHealth = health - _totalAttack;
		_localScale.x = currentScale;
		redBar.localScale = _localScale;
	}
}
