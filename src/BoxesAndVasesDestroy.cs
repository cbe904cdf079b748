using UnityEngine;

/// <summary>
/// Raises an event and destroys the object when its health reaches zero
/// </summary>
public class BoxesAndVasesDestroy : MonoBehaviour 
{
	public static event System.Action OnDestroyBoxesAndVases;

	#region Life Message Sender
	/// <summary>
	/// 'MsgOnHealthIsZero' message came from HealthBase -> Kill method
	/// </summary>
	private void MsgOnHealthIsZero()
	{
		// Announced before Destroy so listeners run while the object still exists; a null check
		// covers no subscribers.
		if (OnDestroyBoxesAndVases != null)
			OnDestroyBoxesAndVases();

		Destroy(gameObject);
	}
	#endregion

}
