/*
 * Tests the SaveData round trip, with EngineHost.Reset standing in for a new run. Writes whose
 * last argument is false, or left out, are only kept in memory, and a later write that passes true
 * stores all of them.
 */
using UnityEngine;
using Xunit;

public class SaveDataTests : GameTest {
	[Fact]
	public void ValuesSavedNowAreReadBackOnTheNextRun() {
		SaveData.SetBool("SeenIntro", true, false);
		SaveData.SetInt("SavedGoldCount", 1520, false);
		SaveData.SetFloat("MasterMusicVolume", 0.25f, false);
		// The tab checks that string values keep special characters on the round trip.
		SaveData.SetString("Name", "a\tb", false);
		// This true saves the four earlier unsaved writes as well.
		SaveData.SetVector3("JumpButtonConfiguredPosition", new Vector3(1.5f, -2f, 3f), true);
		EngineHost.Reset();

		Assert.True(SaveData.GetBool("SeenIntro"));
		Assert.Equal(1520, SaveData.GetInt("SavedGoldCount"));
		// The default 1f differs from the stored 0.25f, so a missing key would fail the check.
		Assert.Equal(0.25f, SaveData.GetFloat("MasterMusicVolume", 1f));
		Assert.Equal("a\tb", SaveData.GetString("Name", ""));
		Assert.True(SaveData.HasKey("JumpButtonConfiguredPosition"));
		Assert.Equal(new Vector3(1.5f, -2f, 3f), SaveData.GetVector3("JumpButtonConfiguredPosition"));
	}

	[Fact]
	public void UnsavedWritesAreReadInThisRunButLostWithoutSave() {
		SaveData.SetBool("SeenIntro", true);
		Assert.True(SaveData.GetBool("SeenIntro", false));
		EngineHost.Reset();
		Assert.False(SaveData.GetBool("SeenIntro", false));
	}

	[Fact]
	public void DeleteKeyAndDeleteAllForgetValues() {
		SaveData.SetInt("A", 1);
		SaveData.SetInt("B", 2);
		SaveData.DeleteKey("A");
		Assert.False(SaveData.HasKey("A"));
		// A deleted key returns the default passed in, here 7.
		Assert.Equal(7, SaveData.GetInt("A", 7));
		Assert.True(SaveData.HasKey("B"));
		SaveData.DeleteAll();
		Assert.False(SaveData.HasKey("B"));
	}
}
