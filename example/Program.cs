using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads the main menu, runs its first frame, then reads one command a line.
/// </summary>
public static class Program {

	public const float FrameTime = 0.02f;

	public static void Main () {
		Scenes.Add ();
		SceneManager.LoadScene (0);
		Engine.Frame (FrameTime);
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			try {
				Run (line);
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
			}
		}
	}

	public static void Run (string line) {
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		switch (words [0]) {
		case "load":
			if (int.TryParse (words [1], out var index)) SceneManager.LoadScene (index);
			else SceneManager.LoadScene (words [1]);
			break;
		case "call":
			var method = words [2];
			var target = Find (words [1]).GetComponents<Component> ().FirstOrDefault (c => c.GetType ().GetMethod (method) != null)
				?? throw new ArgumentException ("no method " + method + " on " + words [1]);
			target.GetType ().GetMethod (method).Invoke (target, words.Length > 3 ? new object [] { int.Parse (words [3]) } : null);
			break;
		case "slide":
			Find (words [1]).GetComponent<Slider> ().value = float.Parse (words [2], CultureInfo.InvariantCulture);
			break;
		case "key":
			var key = Enum.Parse<KeyCode> (words [1]);
			Engine.SetKey (key, true);
			Engine.Frame (FrameTime);
			Engine.SetKey (key, false);
			Engine.Frame (FrameTime);
			break;
		case "enter":
		case "exit":
			Engine.Touch (Find (words [1]).GetComponent<Collider> (), Find (words [2]).GetComponent<Collider> (), words [0] == "enter");
			break;
		case "wait":
			for (float t = 0; t < float.Parse (words [1], CultureInfo.InvariantCulture) - FrameTime / 2; t += FrameTime)
				Engine.Frame (FrameTime);
			return;
		case "show":
			Show (Find (words [1]));
			return;
		case "prefs":
			foreach (var pref in Engine.Prefs)
				Console.WriteLine (pref.Key + " = " + pref.Value);
			return;
		default:
			throw new ArgumentException ("unknown command " + words [0]);
		}
		Engine.Frame (FrameTime);
	}

	static GameObject Find (string name) {
		return Engine.Find (name) ?? throw new ArgumentException ("no object " + name + " in scene " + SceneManager.GetActiveScene ().name);
	}

	static void Show (GameObject go) {
		Console.WriteLine (go.name + (go.activeInHierarchy ? " active" : go.activeSelf ? " inactive parent" : " inactive")
			+ " position " + go.transform.position + " rotation " + go.transform.rotation);
		foreach (var c in go.GetComponents<Component> ().Where (c => !(c is Transform))) {
			var about = c switch {
				Text text => "\"" + text.text + "\" " + text.color,
				Button button => "interactable " + button.interactable,
				Image image => "fill " + image.fillAmount.ToString ("0.00"),
				Slider slider => "value " + slider.value,
				SpriteRenderer sprite => "color " + sprite.color,
				Animator anim => "state " + anim.state + " " + string.Join (" ", anim.parameters.Select (p => p.Key + "=" + p.Value)),
				Rigidbody body => "interpolation " + body.interpolation + " kinematic " + body.isKinematic,
				RCC_Camera camera => "follows " + camera.playerCar?.name,
				ParticleSystem ps => "playing " + ps.isPlaying + " emission " + ps.enableEmission,
				_ => "",
			};
			Console.WriteLine ("  " + c.GetType ().Name + (c is Behaviour b ? (b.enabled ? " enabled " : " disabled ") : " ") + about);
		}
	}
}
