using UnityEngine;

// This script destroy the freeze sprite on the enemies.
public class DestroyFreezeObject : MonoBehaviour 
{		
	public float duration;

	void Start()
	{
		// The freeze sprite removes itself after duration seconds.
		Destroy(gameObject, duration);
	}
}
