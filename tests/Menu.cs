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
		Find<MainUIcontroller> ("MainUI").btnPlay ();
		Assert.False (Find<Animator> ("MenuPanel").GetBool ("MainIn"));
		Engine.Run (0.9f);
		Assert.Equal (0, Application.loadedLevel);
		Engine.Run (0.2f);
		Assert.Equal (2, Application.loadedLevel);
		Assert.NotNull (Object.FindObjectOfType<GameManager> ());
	}
}
