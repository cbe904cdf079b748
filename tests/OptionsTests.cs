/*
 * Toggles the music and sound buttons of the main menu's options panel. It checks the saved mute
 * flags and volumes, the check boxes, the menu theme's volume and the volume the button clicks
 * play at. The first test also checks that a Restart reading the prefs back shows the same state.
 */
using UnityEngine;
using Xunit;

public class OptionsTests : MenuTest {
	static void OpenOptions() {
		Menu();
		Tap("OptionsButton(Clone)");
		Run(1f);
	}

	/// <summary>
	/// A button reads as checked when its CheckBoxFull child's MeshRenderer is enabled.
	/// </summary>
	static bool Checked(string button) {
		return Find(button + "/CheckBoxFull").GetComponent<MeshRenderer>().enabled;
	}

	[Fact]
	public void MusicAndSound_TurnedOffAreSavedAndShownOffOnTheNextRun() {
		OpenOptions();
		Assert.True(In("OptionsPanel(Clone)"));
		Assert.True(Checked("MusicOnOffButton(Clone)") && Checked("SfxOnOffButton(Clone)"));
		Tap("MusicOnOffButton(Clone)");
		Tap("SfxOnOffButton(Clone)");
		Assert.Equal(0f, Find("_PlayMainMenuTheme").GetComponent<AudioSource>().volume);
		Assert.False(Checked("MusicOnOffButton(Clone)") || Checked("SfxOnOffButton(Clone)"));
		Restart();
		Assert.True(SaveData.GetBool("MuteMusic") && SaveData.GetBool("MuteSfx"));
		Assert.Equal(0f, SaveData.GetFloat("MasterMusicVolume", 1));
		OpenOptions();
		Assert.False(Checked("MusicOnOffButton(Clone)") || Checked("SfxOnOffButton(Clone)"));
		Assert.Equal(0f, Find("_PlayMainMenuTheme").GetComponent<AudioSource>().volume);
		// With sound muted, the button clicks are logged at volume 0.
		Assert.Contains("Button:0", EngineHost.playedClips);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void TurnedOnAgainTheyPlayAtFullVolume() {
		SaveData.SetBool("MuteMusic", true);
		// Starts from a muted save: both flags set and both volumes 0.
		SaveData.SetFloat("MasterMusicVolume", 0, false);
		SaveData.SetBool("MuteSfx", true);
		SaveData.SetFloat("MasterSfxVolume", 0, false);
		OpenOptions();
		Tap("MusicOnOffButton(Clone)");
		Tap("SfxOnOffButton(Clone)");
		Assert.True(Checked("MusicOnOffButton(Clone)") && Checked("SfxOnOffButton(Clone)"));
		Assert.False(SaveData.GetBool("MuteMusic") || SaveData.GetBool("MuteSfx"));
		Assert.Equal(1f, SaveData.GetFloat("MasterSfxVolume", 0));
		Assert.Equal(1f, Find("_PlayMainMenuTheme").GetComponent<AudioSource>().volume);
		EngineHost.playedClips.Clear();
		Tap("MusicOnOffButton(Clone)");
		// Turning music off plays the click once, at full volume, since sound is on.
		Assert.Equal(new[] { "Button:1" }, EngineHost.playedClips);
		// Off and on again while the button's sound still plays: every sound comes back to full volume.
		EngineHost.Tap(Find("SfxOnOffButton(Clone)"));
		EngineHost.Tap(Find("SfxOnOffButton(Clone)"));
		// Sfx is tapped off and on again without a frame between; all three sources under the
		// SfxHolder end at volume 1.
		AudioSource[] sounds = GameObject.FindGameObjectWithTag("SfxHolder").GetComponentsInChildren<AudioSource>();
		Assert.Equal(3, sounds.Length);
		Assert.All(sounds, s => Assert.Equal(1f, s.volume));
	}
}
