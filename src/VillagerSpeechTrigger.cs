/*
 * Shows the villager's lines through a log call. The player's first contact shows the pre-rescue
 * text once. The rescue message disables the trigger collider and, when asked, shows the
 * post-rescue text and plays the sound.
 */
using UnityEngine;

public class VillagerSpeechTrigger : MonoBehaviour {

	private BoxCollider2D _collider;
	private bool _usedTextBeforeRescue;
	private string _postRescueText;

	public AudioClip sfx;
	public bool useDefaultPostRescueText = true;
	public float sfxVolume = 1f;

	private string _defaultPreRescueText = " HELP ME!!!";
	private string _defaultPostRescueText = "THANK YOU";
	private string _spesificPostRescueText = "YOU'RE MY HERO";


	void Awake(){
		_collider = GetComponent<BoxCollider2D>();
		// The flag is read only once, in Awake, so changing it later does not change which
		// post-rescue text is used.
		_postRescueText = (useDefaultPostRescueText) ? _defaultPostRescueText : _spesificPostRescueText;
	}

	void OnTriggerEnter2D( Collider2D col ) {
		if( col.CompareTag("Player") && !_usedTextBeforeRescue ) {
			_usedTextBeforeRescue = true;
			PopUpTextMessage( _defaultPreRescueText );
		}
	}

	void PopUpTextMessage( string message ) {
		Debug.Log(message);
	}

	void MsgVillagerHasFounded( bool usePopUpText ) {
		_collider.enabled = false;
		if( usePopUpText ) {
			PopUpTextMessage( _postRescueText );
			if( sfx != null )
				UnitySingleton<AudioManager>.Instance.PlayOneShot( sfx, sfxVolume );
		}
	}
}
