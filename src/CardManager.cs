/*
 * Reads whether the "AidFromAlliance" card is owned. When AidFromAlliance is called, it spawns the
 * life prefab at this object's position and plays a voice-over, at most once per instance.
 */
using UnityEngine;

public class CardManager : UnitySingleton<CardManager>
{
    public GameObject life;

    public AudioClip aidFromAllienceVoiceOver;

    public bool hasAidFromAllianceCard { get; private set; }

    /// <summary>
    /// Keeps later AidFromAlliance calls from spawning another life.
    /// </summary>
    private bool _hasInstantiated;

    void Awake()
    {
        hasAidFromAllianceCard = SaveData.GetBool("AidFromAlliance", false);
    }

    public void AidFromAlliance()
    {
        if (hasAidFromAllianceCard && !_hasInstantiated)
        {
            _hasInstantiated = true;
            Instantiate(life, transform.position, Quaternion.identity);
            AudioManager.Instance.PlayOneShot(aidFromAllienceVoiceOver, 1f);
        }
    }
}
