using UnityEngine;

// The chest is in many levels. This script check if the chest has already been found - if yes just deactivate all the thing.
public class Chest : MonoBehaviour 
{    
    public AudioClip chestOpenSfx;
    public Sprite chestOpenState;
    public float sfxVolume = 1f;
    
    private SpriteRenderer _spriteRenderer;
    private BoxCollider2D _collider;
    
    void Awake()
    {
        _spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        _collider = GetComponent<BoxCollider2D>();
    }
    
    void Start()
    {
        // A chest already found in a save is shown open and cannot be hit again.
        if(UnitySingleton<GameManager>.Instance.savedFoundChest)
        {
            DeActivateChest();
            _spriteRenderer.sprite = chestOpenState;
        }
    }
    
    void DeActivateChest()
    {
        _collider.enabled = false;
    }
    
    void MsgOnHealthIsZero()
    {
        // Found is reported before the collider is disabled and the sprite changes.
        UnitySingleton<GameManager>.Instance.FindingTheChest();
		
		DeActivateChest();
        _spriteRenderer.sprite = chestOpenState;
		
		if(chestOpenSfx != null)
		{
			UnitySingleton<AudioManager>.Instance.PlayOneShot(chestOpenSfx, sfxVolume);

		}

    }
}
