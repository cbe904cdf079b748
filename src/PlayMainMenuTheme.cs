/*
 * Plays the menu music at the saved master volume and responds to the music on/off button events,
 * which set the volume to 0 or 1 and save it along with the mute flag. The fade helpers share one
 * stored coroutine that SetMusicVolume stops, so a direct volume change overrides a fade in
 * progress.
 */
using UnityEngine;
using System.Collections;

public class PlayMainMenuTheme : MonoBehaviour {
	AudioSource _source;

	float _masterMusicVolume = 0.0f;
	IEnumerator _fadeMusicRoutine;

	void Awake () {
		_source = GetComponent <AudioSource>();
		// The AudioSource must be fetched first because GetAudioSource uses it at once.
		GetAudioSource ();
	}
	void OnEnable (){
		MusicOnOffButton.OnDisableMusic += DisableMusic;
		MusicOnOffButton.OnEnableMusic += EnableMusic;
	}
	void OnDisable (){
		MusicOnOffButton.OnDisableMusic -= DisableMusic;
		MusicOnOffButton.OnEnableMusic -= EnableMusic;
	}
	void GetAudioSource () {
		_masterMusicVolume = SaveData.GetFloat("MasterMusicVolume", 1.0f);
		_source.volume = _masterMusicVolume;
		_source.Play ();
	}
	IEnumerator FadeMusicRoutine (float duration, float targetVolume) {
		float currentVolume = _source.volume;
		float t = 0;
		
		while (t < 1) {
			// Example: with duration 2 at 60 frames a second, t grows by about 0.0083 per frame
			// and reaches 1 after about 120 frames.
			t += Time.deltaTime / duration;
			if (_source != null) _source.volume = Mathf.Lerp (currentVolume, targetVolume, t);
			yield return null;
		}
		_source.volume = targetVolume;
	}
	void SetMusicVolume (float masterVolume) {
		if (_fadeMusicRoutine != null) StopCoroutine (_fadeMusicRoutine);
		
		_masterMusicVolume = masterVolume;
		_source.volume = _masterMusicVolume;
		SaveData.SetFloat("MasterMusicVolume", masterVolume, true);
	}
	void FadeOutMusic (float duration, float targetVolume = 0.0f) {
		_fadeMusicRoutine = FadeMusicRoutine (duration, targetVolume);
		StartCoroutine (_fadeMusicRoutine);
	}
	void FadeInMusic (float duration) {
		_fadeMusicRoutine = FadeMusicRoutine(duration, _masterMusicVolume);
		StartCoroutine (_fadeMusicRoutine);
	}
	void DisableMusic () {
		SetMusicVolume(0);
		SaveData.SetBool("MuteMusic", true, false);
	}
	void EnableMusic () {
		SetMusicVolume (1);
		SaveData.SetBool("MuteMusic", false, false);
	}
}
