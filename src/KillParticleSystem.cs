using UnityEngine;
using System.Collections;

/// <summary>
/// Destroys the GameObject when all particles are dead. This script is used mainly for one shot particles.
/// </summary>
public class KillParticleSystem : MonoBehaviour 
{
    private ParticleSystem _particle;    
    private float _searchInterval = 1f;

    void Awake()
    {
        _particle = GetComponent<ParticleSystem>();
    }

    void Start()
    {
        StartCoroutine("CheckParticle");
    }

    IEnumerator CheckParticle()
    {
        while(true)
        {
            // The first check waits one interval, so the object lives at least a second.
            yield return new WaitForSeconds(_searchInterval);
            if(_particle.particleCount == 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
