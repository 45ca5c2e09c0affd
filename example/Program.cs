using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: registers the two scenes, loads the Menu, and passes on each line of
/// standard input as a player's tap, key or tilt (the commands are in README.md).
/// </summary>
public static class Program {

	public static void Main () {
		Scenes.Register ();
		Scenes.Open ("Menu");
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			try {
				Run (line.Split (' ', StringSplitOptions.RemoveEmptyEntries));
			} catch (Exception e) {
				Console.WriteLine ((e.InnerException ?? e).Message);
			}
		}
	}

	static void Run (string[] words) {
		if (words.Length == 0)
			return;
		switch (words [0]) {
		case "wait":
			Engine.Wait (float.Parse (words [1], CultureInfo.InvariantCulture));
			return;
		case "key":
			Input.PressKey (Enum.Parse<KeyCode> (words [1]));
			Engine.Step ();
			return;
		case "tilt":
			Input.acceleration.x = float.Parse (words [1], CultureInfo.InvariantCulture);
			return;
		case "show":
			Show ();
			return;
		case "where":
			string name = string.Join (" ", words.Skip (1));
			foreach (GameObject g in Engine.objects.Where (g => g.name == name))
				Console.WriteLine (g.name + " at " + g.transform.position + ", heading " + g.transform.rotation.eulerAngles.y.ToString ("F0", CultureInfo.InvariantCulture) + (g.activeInHierarchy ? ", active" : ", inactive"));
			return;
		}

		// A UI event: the public method on the object itself or on the first of its components
		// that has it, then the frame in which the tap happened.
		GameObject target = Engine.objects.FirstOrDefault (g => g.name == words [0]);
		if (target == null || words.Length < 2) {
			Console.WriteLine ("unknown object or command: " + words [0]);
			return;
		}
		foreach (object o in target.GetComponents<Component> ().Prepend<object> (target)) {
			MethodInfo method = o.GetType ().GetMethods ().FirstOrDefault (m => m.Name == words [1] && m.GetParameters ().Length == words.Length - 2);
			if (method == null)
				continue;
			method.Invoke (o, method.GetParameters ().Select ((p, i) => Convert.ChangeType (words [i + 2], p.ParameterType, CultureInfo.InvariantCulture)).ToArray ());
			// A scene that the tap loads runs its first frame before the next tap.
			if (Engine.Step ())
				Engine.Step ();
			return;
		}
		Console.WriteLine ("unknown method: " + words [0] + " " + words [1]);
	}

	/// <summary>
	/// The active panels by name, and each active control with its value.
	/// </summary>
	static void Show () {
		foreach (GameObject g in Engine.objects.Where (g => g.activeInHierarchy)) {
			if (g.name.EndsWith ("Panel"))
				Console.WriteLine ("[" + g.name + "]");
			string value = g.GetComponent<Text> ()?.text ?? g.GetComponent<Slider> ()?.value.ToString (CultureInfo.InvariantCulture)
				?? g.GetComponent<Toggle> ()?.isOn.ToString () ?? g.GetComponent<Image> ()?.color.ToString ();
			if (g.GetComponent<Button> () != null)
				value = g.GetComponent<Button> ().interactable ? "interactable" : "locked";
			if (value != null)
				Console.WriteLine ("  " + g.name + ": " + value);
		}
	}
}
