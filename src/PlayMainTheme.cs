/*
 * Keeps one music player alive across scene loads and picks a theme clip from GameManager's
 * levelPrefixName. It reloads only when the prefix changes and restarts playback only when the
 * clip differs, and it destroys itself on the MainMenu and TheEnd scenes. The final boss event
 * fades the music out over three seconds. The end-of-level event drops it to 0.35 at once, then
 * fades back to the master volume 1.75 seconds later.
 */
using UnityEngine;
using System.Collections;

public class PlayMainTheme : MonoBehaviour {
	AudioSource _source;
	
	float _masterMusicVolume = 0.0f;
	IEnumerator _fadeMusicRoutine;
	string _levelPrefixName = null;
	AudioClip _clipToPlay = null;

	void Awake () {
		// Because the object survives loads, OnLevelWasLoaded must decide whether to switch clips
		// or remove it.
		DontDestroyOnLoad (gameObject);
		_source = GetComponent <AudioSource>();
	}
	void OnEnable () {

		BossManager.OnFinalBossIsDead += FadeOut;
		GameManager.OnEndOfLevel += EndOfLevel;
	}
	void OnDisable (){
		BossManager.OnFinalBossIsDead -= FadeOut;
		GameManager.OnEndOfLevel -= EndOfLevel;

	}
	/// <summary>
	/// When the new scene has the same prefix, loading is skipped and the theme continues without
	/// restarting.
	/// </summary>
	void OnLevelWasLoaded() {
		if (Application.loadedLevelName == "MainMenu" || Application.loadedLevelName == "TheEnd")
			Destroy (gameObject);
		else if (UnitySingleton<GameManager>.Instance.levelPrefixName != _levelPrefixName) 
			GetAudioSource ();
	}
	void Start () {
		GetAudioSource();
	}
	void GetAudioSource () {
		_levelPrefixName = UnitySingleton<GameManager>.Instance.levelPrefixName;
		// An unlisted prefix leaves _clipToPlay unchanged.
		switch (UnitySingleton<GameManager>.Instance.levelPrefixName) 
		{
		case "World1":
			_clipToPlay = Resources.Load ("Audio/MainTheme/World_1/World_1_Theme") as AudioClip;
			break;
		case "World2":
			_clipToPlay = Resources.Load ("Audio/MainTheme/World_2/World_2_Theme") as AudioClip;
			break;
		case "World3":
			_clipToPlay = Resources.Load ("Audio/MainTheme/World_3/World_3_Theme") as AudioClip;
			break;
		case "TimeLevel":
			// TimeLevel picks a theme by levelID in groups of three: 1-3, 4-6 and 7-9 map to the
			// three world themes, and any other ID, such as 0 or 10, falls back to the first.
			if (UnitySingleton<GameManager>.Instance.levelID >= 1 && UnitySingleton<GameManager>.Instance.levelID <= 3)
				_clipToPlay = Resources.Load ("Audio/MainTheme/World_1/World_1_Theme") as AudioClip;
			else if (UnitySingleton<GameManager>.Instance.levelID >= 4 && UnitySingleton<GameManager>.Instance.levelID <= 6)
				_clipToPlay = Resources.Load ("Audio/MainTheme/World_2/World_2_Theme") as AudioClip;
			else if (UnitySingleton<GameManager>.Instance.levelID >= 7 && UnitySingleton<GameManager>.Instance.levelID <= 9)
				_clipToPlay = Resources.Load ("Audio/MainTheme/World_3/World_3_Theme") as AudioClip;
			else
				_clipToPlay = Resources.Load ("Audio/MainTheme/World_1/World_1_Theme") as AudioClip;
			break;
		case "BossLevel":
			_clipToPlay = Resources.Load ("Audio/MainTheme/BossLevel/BossLevelTheme") as AudioClip;
			break;
		}
		
		_masterMusicVolume = SaveData.GetFloat("MasterMusicVolume", 1.0f);
		_source.volume = _masterMusicVolume;
		// The volume is always reset to the saved value, but the clip is assigned and played only
		// when it changes.
		if (_source.clip != _clipToPlay) {
			_source.clip = _clipToPlay;
			_source.Play ();
		}
	}
	IEnumerator FadeMusicRoutine (float duration, float targetVolume) {
		float currentVolume = _source.volume;
		float t = 0;
		
		while (t < 1) {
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
		SaveData.SetFloat("MasterMusicVolume", masterVolume, false);
	}
	void FadeOutMusic (float duration, float targetVolume = 0.0f) {
		_fadeMusicRoutine = FadeMusicRoutine (duration, targetVolume);
		StartCoroutine (_fadeMusicRoutine);
	}
	void FadeInMusic (float duration) {
		_fadeMusicRoutine = FadeMusicRoutine(duration, _masterMusicVolume);
		StartCoroutine (_fadeMusicRoutine);
	}
	IEnumerator FadeInMusicRoutine () {
		yield return new WaitForSeconds (1.75f);
		FadeInMusic (0.4f);
	}
	void FadeOut () {
		FadeOutMusic (3, 0f);
	}
	void EndOfLevel () {
		// A duration of 0 makes t infinite on the first step, so the clamped Lerp lands on 0.35 in
		// one frame.
		FadeOutMusic (0, 0.35f);
		StartCoroutine ("FadeInMusicRoutine");
	}
}
