/*
 * Plays a voice clip through AudioManager for each of four game events: a villager found, the
 * player's death, a time-out and the end of a boss level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Voice over manager
public class VoiceOverManager : MonoBehaviour 
{	
	public AudioClip villagerFound;
	public AudioClip characterRip;
	public AudioClip timeOut;
	public AudioClip[] bossDefeated = new AudioClip[3];

	void Awake()
	{
		ParentToSelectedObject.ParentToObjectWithTag(transform, "Managers");
	}
	
	/// <summary>
	/// Each handler added here is removed in OnDisable, so a disabled manager plays nothing.
	/// </summary>
	void OnEnable()
	{
		GameManager.OnFoundVillager += VillagerFound;
		GameManager.PlayerIsDead += PlayerIsDead;
		TimeLevelManager.OnTimeOut += TimeOut;
		BossManager.OnEndOfBossLevel += EndOfBossLevel;
	}
	
	void OnDisable()
	{
		GameManager.OnFoundVillager -= VillagerFound;
		GameManager.PlayerIsDead -= PlayerIsDead;
		TimeLevelManager.OnTimeOut -= TimeOut;
		BossManager.OnEndOfBossLevel -= EndOfBossLevel;
	}

	IEnumerator PlayVillagerFoundSfx()
	{
		// Wait for the increase gold sound to be played
		yield return new WaitForSeconds(0.5f);
		UnitySingleton<AudioManager>.Instance.PlayOneShot(villagerFound, 1f);
	}

	void VillagerFound()
	{
		StartCoroutine("PlayVillagerFoundSfx");
	}

	void PlayerIsDead()
	{
		UnitySingleton<AudioManager>.Instance.PlayOneShot(characterRip, 1f);
	}
	
	void TimeOut()
	{
		UnitySingleton<AudioManager>.Instance.PlayOneShot(timeOut, 1f);
	}

	void EndOfBossLevel()
	{
		// bossDefeated is indexed by levelID minus one, so level 1 plays bossDefeated[0] and the
		// three default slots cover level IDs 1 to 3.
		UnitySingleton<AudioManager>.Instance.PlayOneShot(bossDefeated[UnitySingleton<GameManager>.Instance.levelID - 1], 1f);
	}
}
