/*
 * Plays sound effects by creating a new GameObject with an AudioSource for each request, and keeps
 * every created source in a list so that master volume, mute and pause/resume can reach all of
 * them. Each public play method goes through the private Play(clip, position, volume, loop,
 * pitch). That method scales the volume by the master value, holds back an instant replay of the
 * same clip, schedules destruction for non-looping clips and records the source. The caller then
 * parents the source under the holder or under a given transform. Update drops destroyed sources
 * on each frame that is not frozen. Master volume is loaded from SaveData in Awake and written
 * back when the sfx on/off events fire.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : UnitySingleton<AudioManager>
{
    /// <summary>
    /// Multiplier applied to each new source's volume. The on/off events set it to 1 or 0, and it
    /// is persisted under "MasterSfxVolume".
    /// </summary>
    public float _masterSfxVolume;

    /// <summary>
    /// One entry per source created by the private Play, including sources that were never started.
    /// Entries whose GameObject has been destroyed are removed by UpdateActiveAudio.
    /// </summary>
    private List<ClipInfo> _activeSfx;
    private class ClipInfo
    {
        public AudioSource source { get; set; }
        /// <summary>
        /// The unscaled volume the caller asked for, kept so SetSfxVolume can rescale it. For
        /// example, a request of 0.8 under master 0 plays at 0 but stays 0.8 here, so it returns to
        /// 0.8 when master goes back to 1.
        /// </summary>
        public float defaultVolume { get; set; }
        /// <summary>
        /// Set by PauseSfx to whether the source was playing at that moment, so UnPauseSfx restarts
        /// only those sources and not ones that had already finished.
        /// </summary>
        public bool paused { get; set; }
    }

    private Transform _audioClipHolder;
    private AudioSource _lastPlayedSource;
    private float _lastPlayedTime;
    /// <summary>
    /// Window in seconds during which a second request for the same clip as the previous request is
    /// created but not started.
    /// </summary>
    private float _sameClipPlayThreshold = .05f;

    void Awake()
    {
        ParentToSelectedObject.ParentToObjectWithTag(transform, "Managers");

        // Find the holder for the audioclips. If the holder is not available, create it
        GameObject audioClipHolder = GameObject.FindGameObjectWithTag("SfxHolder");
        // Reuses an existing holder tagged "SfxHolder" if one is found. Otherwise it creates one
        // and tags it, so a later Awake finds it instead of making another.
        _audioClipHolder = audioClipHolder != null ? audioClipHolder.transform : new GameObject("_SfxHolder").transform;
        _audioClipHolder.gameObject.tag = "SfxHolder";

        // Store all the audiosources that are actively playing
        _activeSfx = new List<ClipInfo>();
        _lastPlayedSource = null;

        _masterSfxVolume = SaveData.GetFloat("MasterSfxVolume", 1);
    }

    void OnEnable()
    {
        SfxOnOffButton.OnEnableSfx += EnableSfx;
        SfxOnOffButton.OnDisableSfx += DisableSfx;
    }

    void OnDisable()
    {
        SfxOnOffButton.OnEnableSfx -= EnableSfx;
        SfxOnOffButton.OnDisableSfx -= DisableSfx;
    }

    void Update()
    {
        // Pruning runs only while time is moving, so destroyed sources stay in the list during a
        // timeScale of zero until play resumes.
        if (Time.timeScale > 0)
        {
            UpdateActiveAudio();
        }
    }

    // PUBLIC METHODS ------------------------------------------
    // Will create a new AudioSource and play a clip
    // The AudioClip automatically gets destroyed once the clip has ended
    // 3D
    public AudioSource PlayClipAtPoint(AudioClip clip, Vector3 position, float volume, bool loop = false)
    {
        AudioSource audioSource = Play(clip, position, volume, loop);
        audioSource.transform.parent = _audioClipHolder;

        return audioSource;
    }

    // 3D
    public AudioSource PlayOneShot(AudioClip clip, Vector3 position, float volume)
    {
        AudioSource audioSource = Play(clip, position, volume);
        audioSource.transform.parent = _audioClipHolder;

        return audioSource;
    }

    // 2D
    public AudioSource PlayOneShot(AudioClip clip, float volume)
    {
        AudioSource audioSource = Play(clip, Vector3.zero, volume);
        audioSource.transform.parent = _audioClipHolder;

        return audioSource;
    }

    public AudioSource PlayOneShot(AudioClip clip, float volume, float pitch)
    {
        AudioSource audioSource = Play(clip, Vector3.zero, volume, false, pitch);
        audioSource.transform.parent = _audioClipHolder;

        return audioSource;
    }

    // Will create a new AudioSource and play a clip
    // Child of the sourceTransform
    public AudioSource Play(AudioClip clip, Transform sourceTransform, float volume, bool loop = false)
    {
        AudioSource audioSource = Play(clip, sourceTransform.position, volume, loop);
        audioSource.transform.parent = sourceTransform;

        return audioSource;
    }

    // Will play an audio clip in 2D
    public AudioSource Play(AudioClip clip, float volume = 1, bool loop = false)
    {
        AudioSource audioSource = Play(clip, Vector3.zero, volume, loop);
        audioSource.transform.parent = _audioClipHolder;

        return audioSource;
    }

    public void Stop(AudioSource toStop)
    {
        // Destroys the GameObject of the tracked entry whose source is toStop. The list entry
        // itself is removed later by UpdateActiveAudio once the object is gone.
        Destroy(_activeSfx.Find(s => s.source == toStop).source.gameObject);
    }

    public void PauseSfx()
    {
        for (int i = 0; i < _activeSfx.Count; i++)
        {
            // Records whether the source was playing before pausing it, because isPlaying reads
            // false for every source after Pause.
            _activeSfx[i].paused = _activeSfx[i].source.isPlaying;
            _activeSfx[i].source.Pause();
        }
    }

    public void UnPauseSfx()
    {
        for (int i = 0; i < _activeSfx.Count; i++)
        {
            // Resumes only sources that PauseSfx saw playing and that are not already playing
            // again.
            if (_activeSfx[i].paused && !_activeSfx[i].source.isPlaying)
            {
                _activeSfx[i].source.Play();
            }
        }
    }

    // PRIVATE METHODS ------------------------------------------
    // Create an instance of an AudioSource
    private AudioSource Play(AudioClip clip, Vector3 position, float volume, bool loop = false, float pitch = 1)
    {
        // Create some empty GameObjects to attach the audio sources to
        GameObject container = new GameObject("Audio: " + clip.name);
        container.transform.position = position;

        AudioSource audioSource = container.AddComponent<AudioSource>();
        // The stored volume is already scaled. For example, 0.5 under master 0.6 plays at 0.3,
        // while ClipInfo keeps 0.5.
        SetSource(ref audioSource, clip, volume * _masterSfxVolume);
        audioSource.loop = loop;
        audioSource.pitch = pitch;

        // The first sound ever played, and any sound requested while timeScale is 0, always
        // starts.
        if (_lastPlayedSource == null || Time.timeScale == 0)
        {
            audioSource.Play();
        }
        else
        {
            // Otherwise the source starts only if its clip differs from the previous request or
            // more than 0.05 s have passed. For example, the same clip requested at 1.00 s and
            // again at 1.03 s: the second source is created and tracked but stays silent.
            if (_lastPlayedSource != null && (audioSource.clip != _lastPlayedSource.clip || (Time.time - _lastPlayedTime) > _sameClipPlayThreshold))
            {
                audioSource.Play();
            }
        }

        // The previous-request record is updated even when the new source was held back. A burst
        // of the same clip every 0.03 s therefore plays only its first request.
        _lastPlayedSource = audioSource;
        _lastPlayedTime = Time.time;

        // Looping sources are never auto-destroyed; they stay until Stop is called on them. A lower
        // pitch plays the clip for longer.
        if (!loop)
        {
            // For example, a 2 s clip at pitch 0.5 is destroyed after 4 s.
            Destroy(container, clip.length / pitch);
        }

        // Every created source is tracked, whether or not it was started, so volume and pause
        // changes reach it until it is destroyed.
        _activeSfx.Add(new ClipInfo()
            {
                source = audioSource,
                defaultVolume = volume
            });

        return audioSource;
    }

    /// <summary>
    /// Rescales every tracked source from its stored default volume rather than its current volume.
    /// It then stores and persists the new master value.
    /// </summary>
    private void SetSfxVolume(float masterVolume)
    {
        for (int i = 0; i < _activeSfx.Count; i++)
        {
            _activeSfx[i].source.volume = _activeSfx[i].defaultVolume * masterVolume;
        }

        this._masterSfxVolume = masterVolume;
        SaveData.SetFloat("MasterSfxVolume", masterVolume, true);
    }

    private void UpdateActiveAudio()
    {
        // Collects first and removes afterwards, so the list is not changed while it is being
        // indexed.
        List<ClipInfo> clipsToRemove = new List<ClipInfo>();

        for (int i = 0; i < _activeSfx.Count; i++)
        {
            // A destroyed AudioSource compares as false under Unity's object equality, so this
            // catches sources removed by timed Destroy or by Stop.
            if (!_activeSfx[i].source)
            {
                clipsToRemove.Add(_activeSfx[i]);
            }
        }

        for (int i = 0; i < clipsToRemove.Count; i++)
        {
            _activeSfx.Remove(clipsToRemove[i]);
        }
    }

    /// <summary>
    /// Linear rolloff between 13 and 15 units from the listener. Loop is forced off here, and the
    /// private Play then sets it from its own argument.
    /// </summary>
    private void SetSource(ref AudioSource source, AudioClip clip, float volume)
    {
        source.rolloffMode = AudioRolloffMode.Linear;
        source.playOnAwake = false;
        source.dopplerLevel = .2f;
        source.minDistance = 13f;
        source.maxDistance = 15f;
        source.clip = clip;
        source.volume = volume;
        source.loop = false;
    }

    private void EnableSfx()
    {
        // Restores every tracked source to its default volume and records the unmuted state.
        SetSfxVolume(1);
        SaveData.SetBool("MuteSfx", false, false);
    }

    private void DisableSfx()
    {
        // Silences every tracked source by setting master to 0. Default volumes are kept so
        // EnableSfx can restore them.
        SetSfxVolume(0);
        SaveData.SetBool("MuteSfx", true, false);
    }
}
