using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Runs the levels as play/ builds them: the engine is static, so each test starts from its own load.
/// </summary>
public abstract class Play {

	protected Play () {
		Scenes.Register ();
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Application.quit = false;
		UIController.isLeft = UIController.isRight = false;
		foreach (string input in new[] { "Vertical", "Horizontal", "Jump", "Escape" })
			Input.Set (input, 0);
	}

	/// <summary>
	/// Loads the level at the end of one frame, then runs it for that long.
	/// </summary>
	protected static void Load (int level, float seconds) {
		Application.LoadLevel (level);
		Engine.Run (0.02f + seconds);
	}

	protected static T Find<T> (string name) {
		return GameObject.Find (name).GetComponent<T> ();
	}

	protected static GameObject Child (string name, int index) {
		return GameObject.Find (name).transform.GetChild (index).gameObject;
	}

	/// <summary>
	/// What the game writes to the console while it does the work.
	/// </summary>
	protected static string Console (Action work) {
		TextWriter console = System.Console.Out;
		StringWriter written = new StringWriter ();
		System.Console.SetOut (written);
		try {
			work ();
		} finally {
			System.Console.SetOut (console);
		}
		return written.ToString ();
	}

	protected static GameObject Car () {
		return UnityEngine.Object.FindObjectOfType<CarManager> ().gameObject;
	}

	/// <summary>
	/// The fifteen police cars that the game manager loaded, hidden or not.
	/// </summary>
	protected static GameObject[] Police () {
		object manager = UnityEngine.Object.FindObjectOfType<GameManager> ();
		return (GameObject[])typeof (GameManager).GetField ("EvilPolice", BindingFlags.Instance | BindingFlags.NonPublic).GetValue (manager);
	}

	protected static void AssertAt (float x, float y, float z, Vector3 position) {
		Assert.Equal (new Vector3 (x, y, z).ToString (), position.ToString ());
	}

	/// <summary>
	/// Drives the police car off, then into the other object, so that their boxes meet anew.
	/// </summary>
	protected static void Ram (GameObject police, GameObject other) {
		police.transform.position = other.transform.position + new Vector3 (50, 0, 0);
		Engine.Run (0.02f);
		police.transform.position = other.transform.position;
		Engine.Run (0.02f);
	}
}
