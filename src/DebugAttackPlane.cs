/*
 * Turns a primitive into a see-through red plane that shows the player's melee reach. On Start it
 * removes any mesh collider, gives itself a Sprites/Default material, parents itself under the
 * player's _Sprites child, and sizes itself from width and range. Each normal-attack event makes
 * it more opaque for 0.1 seconds. While _useOnlyGizmos is true the mesh renderer is switched off,
 * so only the editor wire cube shows.
 */
using System.Collections;
using UnityEngine;

public class DebugAttackPlane : MonoBehaviour {
	private CharacterController2D _controller;
	private Color _defaultColor = new Color(1, 0, 0, 0.1f);

	public float width { get; set; }
	public float range { get; set; }

	private bool _useOnlyGizmos = true;

	#region MonoBehaviour callbacks

	void OnEnable() {
		PlayerAttack.OnPlayerNormalAttack += ChangeColor;
	}

	void OnDisable() {
		PlayerAttack.OnPlayerNormalAttack -= ChangeColor;	
	}

	void OnDrawGizmos() {
		Gizmos.color = Color.red;
		Gizmos.DrawWireCube(transform.position, transform.localScale);
	}

	void Start() {
		// _controller must be set before UseHitPlanesForDebug runs, because SetHitPlanePosition
		// reads characterSize from it.
		_controller = UnitySingleton<GameManager>.Instance.player.gameObject.GetComponent<CharacterController2D>();
		UseHitPlanesForDebug();
		if (_useOnlyGizmos) {
			gameObject.GetComponent<MeshRenderer>().enabled = false;
		}
	}
	#endregion

	#region private methods

	private void UseHitPlanesForDebug() {
		if (gameObject.GetComponent<MeshCollider>()){
			Destroy(gameObject.GetComponent<MeshCollider>());
		}
		
		gameObject.name = "HitArea";
		var shader = Shader.Find ("Sprites/Default");
		gameObject.renderer.material = new Material(shader);
		gameObject.renderer.material.color = _defaultColor;

		gameObject.transform.parent = UnitySingleton<GameManager>.Instance.player.FindChild("_Sprites");
		SetHitPlanePosition(gameObject, range);
	}
	#endregion

	#region private methods
	private void SetHitPlanePosition(GameObject quad, float attackRange) {
		// This puts the plane just past the character's edge, centred on the reach. For example,
		// with characterSize.x 1 and range 2, xPos is 0.5 + 1 = 1.5.
		float xPos = _controller.characterSize.x / 2 + attackRange / 2;
		quad.transform.localScale = new Vector3(attackRange, width, 0);
		quad.transform.localPosition = new Vector3(xPos, 0, 0);
	}

	private void ChangeColor() {
		Color color = new Color(1, 0, 0, 0.75f);
		gameObject.renderer.material.color = color;
		// Stopping the coroutine first restarts the 0.1-second timer, so attacks in quick
		// succession keep the bright color until 0.1 s after the last one.
		StopCoroutine("SetTheDefaultColor");
		StartCoroutine("SetTheDefaultColor");
	}

	#endregion

	#region IEnumerator

	IEnumerator SetTheDefaultColor() {
		yield return new WaitForSeconds(0.1f);
		gameObject.renderer.material.color = _defaultColor;
	}
	#endregion
}
