/*
 * Spawns the player prefab at the object tagged SpawnPointRelease and registers the new instance
 * with GameManager.
 */
using UnityEngine;

public class PlayerSpawner : MonoBehaviour {
	[HideInInspector]
	public GameObject player;

	public bool useReleasePoint;

	void Awake() {
		Vector3 spawnPoint = GameObject.FindGameObjectWithTag("SpawnPointRelease").transform.position;
		// The local variable hides the field. this.player is the prefab, and player is the new
		// instance.
		GameObject player  = Instantiate(this.player, spawnPoint, Quaternion.identity) as GameObject;
		
		UnitySingleton<GameManager>.Instance.SetPlayer(player.transform);
	}
}
