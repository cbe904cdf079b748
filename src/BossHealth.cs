/*
 * Adapts the shared health logic for a boss: death also notifies the boss manager and destroys the
 * boss object, and health is shown on one bar built from a resource prefab at the screen's top
 * center.
 */
using UnityEngine;

public class BossHealth : HealthBase {

	BossHealthBar _bossHealthBar;

	void DestroyBoss(){
		Destroy (this.gameObject);
	}

	public override void Kill(){
		base.Kill ();
		UnitySingleton<BossManager>.Instance.BossIsDeath ();
		DestroyBoss (); 
	}


	public override void CreateHealtBar(){
		GameObject HealthBarPrefab = Resources.Load ("BossHealthBar") as GameObject;
		GameObject newHealtBar = Instantiate (HealthBarPrefab, ScreenPlacement.topCenter, Quaternion.identity) as GameObject;
		newHealtBar.transform.parent = UnitySingleton<GuiManager>.Instance.guiRoot;
		_bossHealthBar = newHealtBar.GetComponent<BossHealthBar> ();
		_bossHealthBar.health = health;
	}

	public override void DecreaseHealthBar(){
		_bossHealthBar.DecreaseHealtBar ();
	}
}
