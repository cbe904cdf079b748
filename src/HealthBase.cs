/*
 * Tracks an object's hit points. Player and spell hit messages subtract the attack strength, then
 * play either hit feedback or death feedback followed by Kill. Item drops are prepared in Awake
 * and spawned when health first reaches zero or below. The optional health bar comes from a
 * Resources prefab and is decreased on every counted hit. With destroyOnZeroHealth off, Kill hands
 * death to another component through MsgOnHealthIsZero. Static events tell listeners about
 * non-fatal hits and deaths.
 */
using System.Collections;
using UnityEngine;

public class HealthBase : MonoBehaviour 
{	
	
	
	public int health;

	public bool destroyOnZeroHealth = true;

	//on get hit flash sprite
	public bool flashSpriteWhenGetHit = true;
	public bool showHealthBar = true;

	public DropItems[] dropItems;
	
	public AudioClip hitSfx;
	public AudioClip dieSoundFx;

	public float sfxVolume = 1.0f;

	public string getHitFxName;
	public string destroyFxName;
	
	public Material spriteFlashMaterial;
	
	[HideInInspector]
	public PlayerController _player;
	
	private ItemDrop itemDrop = new ItemDrop();
	private TextMesh _textMesh;
	
	public static event System.Action OnGetHitByPlayer;
	public static event System.Action OnSomethingDestroy;
	
	//sprite flash vars
	private float _flashDuration = 0.1f;
	private int _startHealth;
	private EnemiesHealthBar _enemiesHealthBar;
	
	private SpriteRenderer _spriteRenderer;
	private Material _spriteDefaultMaterial;
	[HideInInspector]
	public bool canGetHit;

	public virtual void Awake()
	{
		// The first SpriteRenderer among the children is the one that flashes. Its shared material
		// is saved only when flashing is on, for FlashSprite to restore.
		_spriteRenderer = GetComponentInChildren<SpriteRenderer>();
		
		if (flashSpriteWhenGetHit){
			_spriteDefaultMaterial = _spriteRenderer.sharedMaterial;
		}
		
		// Each configured drop is copied and GetItem is called once per entry, and then
		// CreateItems runs once.
		if (dropItems.Length > 0)
		{
			itemDrop.dropItems = new DropItems[dropItems.Length];	
			for(int i = 0; i < dropItems.Length; i++){
				itemDrop.dropItems[i] = dropItems[i];
				itemDrop.GetItem();
			}
			
			itemDrop.CreateItems();
		}
		
		if (showHealthBar){
			CreateHealtBar();
		}
	}

	private void Start()
	{
		_player = GameManager.Instance.player.gameObject.GetComponent<PlayerController>();
	}

	private void GetHit(int attackStrength)
	{
		// Hits on an object already at zero or below are ignored, so the death branch runs only
		// once.
		if (health <= 0){
			return;
		}
		
		health -= attackStrength;
		
		// For example, health 3 hit with strength 5 drops to -2, which counts as death.
		if (health <= 0){
			
			if (dropItems.Length > 0){
				itemDrop.DropItem(transform.position);
			}
			
			if (OnSomethingDestroy != null){
				OnSomethingDestroy();
			}
			
			if (dieSoundFx != null){
            	AudioManager.Instance.PlayClipAtPoint(dieSoundFx, transform.position, sfxVolume);
			}
			
			// An empty name skips the pooled effect.
			if (destroyFxName != string.Empty){
				PoolManager.Instance.Instantiate(destroyFxName, transform.position, Quaternion.identity);
			}
			
			Kill();
			
		} else if (health > 0){
		
			if (flashSpriteWhenGetHit){
				StartCoroutine("FlashSprite");
			}
			
			if (OnGetHitByPlayer != null){
				OnGetHitByPlayer();
			}
			
			if (hitSfx != null) {
				AudioManager.Instance.PlayClipAtPoint(hitSfx, transform.position, sfxVolume);
			}
			
			if (getHitFxName != string.Empty){
				PoolManager.Instance.Instantiate(getHitFxName, transform.position, Quaternion.identity);
			}
		}
		
		// This also runs on the fatal hit. Destroy takes effect only after the current frame's
		// updates, so the bar still exists here.
		if (showHealthBar){
			DecreaseHealthBar();
		}
	}

	private IEnumerator FlashSprite()
	{
		// _FlashAmount is held at 1 for 0.15 seconds and then ramped down to 0 over
		// _flashDuration. After that the saved default material goes back on.
		float t = 1;
		_spriteRenderer.material = spriteFlashMaterial;
		spriteFlashMaterial.SetFloat("_FlashAmount", t);
		yield return new WaitForSeconds(0.15f);
		while (t > 0){
			t -= Time.deltaTime / _flashDuration;
			
			spriteFlashMaterial.SetFloat("_FlashAmount", Mathf.Max(t, 0));
			
			yield return null;
		}
		
		_spriteRenderer.material = _spriteDefaultMaterial;
		
	}
	
	public virtual void Kill()
	{
		if (destroyOnZeroHealth){
			SendMessage("MsgEnemyIsDead", SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		} else {
			SendMessage("MsgOnHealthIsZero", SendMessageOptions.DontRequireReceiver);	
		}
	}
	
	public virtual void CreateHealtBar()
	{
		GameObject healtBarPrefab = Resources.Load("HealthBar") as GameObject;
		GameObject healthBar = Instantiate(healtBarPrefab) as GameObject;
		
		//parent to enemy
		healthBar.transform.parent = transform;
		
		// The bar sits 0.375 above the collider's top edge. For example, a collider height of 2
		// gives a local y of 1.375.
		float _healthBarPosition = GetComponent<BoxCollider2D>().size.y/2 + 0.375f; 
		//place health bar above collider
		healthBar.transform.localPosition = new Vector3(0,_healthBarPosition,0);
		
		_enemiesHealthBar = healthBar.GetComponent<EnemiesHealthBar>();
		_enemiesHealthBar.health = health;
	}
	
	public virtual void DecreaseHealthBar()
	{
		_enemiesHealthBar.DecreaseHealtBar();
	}

	public virtual void MsgGetHitByPlayer(int attackStrength)
	{
		GetHit(attackStrength);
	}
	
	public virtual void MsgGetHitByPlayerSpell(int attackStrength)
	{
		GetHit(attackStrength);	
	}
}
