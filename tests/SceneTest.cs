using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine keeps static state, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts each test from empty PlayerPrefs in the example's scenes, and keeps what the game prints.</summary>
public abstract class SceneTest {

	protected readonly StringWriter log = new StringWriter ();

	protected SceneTest () {
		if (Engine.SceneIndex ("MainMenu") < 0)
			Scenes.Add ();
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		Engine.quit = false;
		Console.SetOut (log);
	}

	protected static void Load (string scene) {
		SceneManager.LoadScene (scene);
		Engine.Frame (Program.FrameTime);
	}

	protected static void Run (params string [] commands) {
		foreach (var command in commands)
			Program.Run (command);
	}

	protected static GameObject Find (string name) {
		return Engine.Find (name);
	}

	protected static T Get<T> (string name) {
		return Engine.Find (name).GetComponent<T> ();
	}
}
