/*
 * Runs the audio and GUI managers on their own in a fresh scene, with one engine frame before use.
 * The tests check which source plays which clip, how the frame clock ends a clip, and what the
 * on-screen keyboard reports.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GuiTests {

	[Fact]
	public void SoundEffectTakesAnIdleSourceAndNoneWhileMuted() {
		TestScene.Reset();
		SC_AudioManager audio = new GameObject("SC_Managers").AddComponent<SC_AudioManager>();
		Engine.Frame(0.02f);

		audio.PlaySoundEffect("SE_Click");
		AudioSource source = SC_AudioManager.audioSources[0];
		Assert.True(source.isPlaying);
		Assert.Equal("SE_Click", source.clip.name);

		audio.PlaySoundEffect("SE_Win");
		// Source 0 is still busy, so the second effect leaves its clip alone.
		Assert.Equal("SE_Click", source.clip.name);

		// Running past the clip's length makes the source idle again, so below only muting can
		// keep it idle.
		Engine.Run(source.clip.length + 0.1f);
		Assert.False(source.isPlaying);
		audio.MuteSound(true);
		audio.PlaySoundEffect("SE_Eat");
		Assert.False(source.isPlaying);
		Assert.Equal("SE_Click", source.clip.name);
	}

	[Fact]
	public void RepeatingBackgroundMusicKeepsTheLastTrackRequested() {
		TestScene.Reset();
		SC_AudioManager audio = new GameObject("SC_Managers").AddComponent<SC_AudioManager>();
		audio.shouldRepeat = true;
		Engine.Frame(0.02f);

		audio.PlayBackgroundSound("SE_Click");
		Engine.Run(0.1f);
		audio.PlayBackgroundSound("SE_Win");
		Engine.Run(0.2f);

		// The later request replaces the first track while repeat is on.
		Assert.Equal("SE_Win", SC_AudioManager.backgroundAudioSource.clip.name);
		Assert.True(SC_AudioManager.backgroundAudioSource.isPlaying);
	}

	[Fact]
	public void KeyboardReportsTheTypedTextWhenDone() {
		TestScene.Reset();
		SC_GuiManager gui = new GameObject("SC_Managers").AddComponent<SC_GuiManager>();
		List<string> changed = new List<string>(), done = new List<string>();
		SC_GuiManager.KeyboardDonehandler onChanged = changed.Add, onDone = done.Add;
		SC_GuiManager.OnKeyboardTextChanged += onChanged;
		SC_GuiManager.OnKeyboardDone += onDone;
		// The handlers sit on static events, so the finally block removes them even when an
		// assertion fails, and no later test hears them.
		try {
			Engine.Frame(0.02f);
			gui.OpenKeyboard("");
			Engine.Frame(0.02f);
			Assert.Empty(done);

			// Fills the open keyboard and marks it done; the two frames after it let the manager
			// report both the text and the finish.
			TouchScreen.Command("type hello there");
			Engine.Frame(0.02f);
			Engine.Frame(0.02f);
		} finally {
			SC_GuiManager.OnKeyboardTextChanged -= onChanged;
			SC_GuiManager.OnKeyboardDone -= onDone;
		}
		Assert.Equal(new[] { "hello there" }, changed);
		Assert.Equal(new[] { "hello there" }, done);
	}
}
