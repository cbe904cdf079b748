/*
 * Shows the name of villager number id from GameManager, read once in Start.
 */
using UnityEngine;

public class VillagerNameScorePanel : MonoBehaviour {
	
	public int id = 0;
	
	void Start() {
		SpriteText spriteText = GetComponent<SpriteText>();
		spriteText.Text = GameManager.Instance.villagers[id].villagerName;
	}
	
}
