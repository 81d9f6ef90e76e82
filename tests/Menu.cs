/*
 * Xunit facts on level 0, the menu. Each one loads it for 0.1 s, then calls MainUIcontroller
 * methods directly or holds the Escape input. The checks cover animator flags, the menu's
 * AudioSource, sprite names, the static AudioListener.volume and Application.quit, which Play's
 * constructor resets, and the loaded level.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Menu : Play {

	[Fact]
	public void MenuOpensWithItsMusic () {
		Load (0, 0.1f);
		Assert.True (Find<Animator> ("MenuPanel").GetBool ("MainIn"));
		Assert.True (Find<AudioSource> ("MainUI").isPlaying);
	}

	[Fact]
	public void PlayLoadsTheGameThroughTheLoadingScreen () {
		Load (0, 0.1f);
		// btnPlay clears MainIn at once. The game level only loads between 0.9 and 1.1 s later, so
		// the menu stays loaded in between.
		Find<MainUIcontroller> ("MainUI").btnPlay ();
		Assert.False (Find<Animator> ("MenuPanel").GetBool ("MainIn"));
		Engine.Run (0.9f);
		Assert.Equal (0, Application.loadedLevel);
		Engine.Run (0.2f);
		Assert.Equal (2, Application.loadedLevel);
		Assert.NotNull (Object.FindObjectOfType<GameManager> ());
	}

	[Fact]
	public void MusicTogglesItsIconAndTheMenuMusic () {
		Load (0, 0.1f);
		// Each call flips the state: the first mutes the menu music and shows the off sprite, and
		// the second restores both.
		Find<MainUIcontroller> ("MainUI").Music ();
		Assert.Equal (("off", true), (Find<Image> ("Music").sprite.name, Find<AudioSource> ("MainUI").mute));
		Find<MainUIcontroller> ("MainUI").Music ();
		Assert.Equal (("on", false), (Find<Image> ("Music").sprite.name, Find<AudioSource> ("MainUI").mute));
	}

	[Fact]
	public void SoundTogglesItsIconAndTheVolume () {
		Load (0, 0.1f);
		// sound sets the global listener volume to 0 and then back to 1, with its sprite switching
		// in step.
		Find<MainUIcontroller> ("MainUI").sound ();
		Assert.Equal (("off", 0f), (Find<Image> ("Sound").sprite.name, AudioListener.volume));
		Find<MainUIcontroller> ("MainUI").sound ();
		Assert.Equal (("on", 1f), (Find<Image> ("Sound").sprite.name, AudioListener.volume));
	}

	[Fact]
	public void EscapeShowsTheQuitPanelAndOnlyYesQuits () {
		Load (0, 0.1f);
		Input.Set ("Escape", 1);
		Engine.Run (0.02f);
		Assert.True (Find<Animator> ("QuitPanel").GetBool ("QuitIn"));
		// Escape is released before btnQuit (false) so that the next frame checks only the panel
		// closing.
		Input.Set ("Escape", 0);
		Find<MainUIcontroller> ("MainUI").btnQuit (false);
		Engine.Run (0.02f);
		Assert.False (Find<Animator> ("QuitPanel").GetBool ("QuitIn"));
		Assert.False (Application.quit);
		// btnQuit (true) sets Application.quit with no frame in between.
		Find<MainUIcontroller> ("MainUI").btnQuit (true);
		Assert.True (Application.quit);
	}

	[Fact]
	public void LinksOpenTheirPages () {
		Load (0, 0.1f);
		MainUIcontroller menu = Find<MainUIcontroller> ("MainUI");
		// Each of the three link methods writes the address it opens, and only the start of each
		// address is checked.
		string opened = Console (() => { menu.fb (); menu.rateMe (); menu.moreGame (); });
		Assert.Contains ("https://web.facebook.com/", opened);
		Assert.Contains ("https://play.google.com/store/apps/details?id=", opened);
		Assert.Contains ("https://play.google.com/store/apps/dev?id=", opened);
	}
}
