/*
 * Shows a short particle trail during the third boss's charge attack. The particle system starts
 * with emission off. Each time Boss_3 raises OnStartChargeAttack, emission turns on and plays for
 * 0.3 seconds. The handler is registered only while this component is enabled.
 */
using System.Collections;
using UnityEngine;

public class Boss3_ChargeAttackTrail : MonoBehaviour {
	
    ParticleSystem _particleSystem;

    void Awake()
    {
        _particleSystem = GetComponentInChildren<ParticleSystem>();
        _particleSystem.enableEmission = false;
    }
    void OnEnable()
    {
        Boss_3.OnStartChargeAttack += PlayFX;
    }
    void OnDisable()
    {
        Boss_3.OnStartChargeAttack -= PlayFX;
    }

    void PlayFX()
    {
        _particleSystem.enableEmission = true;
        _particleSystem.Play();
        // Each charge starts its own timer coroutine, and that timer later stops and mutes the
        // trail.
        StartCoroutine("DisableParticleFX");
    }
    IEnumerator DisableParticleFX()
    {
        yield return new WaitForSeconds(0.3f);
        _particleSystem.Stop();
        _particleSystem.enableEmission = false;
    }
}
