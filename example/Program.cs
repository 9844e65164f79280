// The start: stands in for the missing scene files, playing the scenes of example/Scenes.cs from typed
// input (see README.md), one status line for each line read.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main() {
		Application.quitting = () => Console.WriteLine("quit");
		Begin();
		for (string line; (line = Console.ReadLine()) != null;) {
			Console.WriteLine(Play(line));
		}
	}

	public static void Begin() {
		// Invariant culture makes float parsing and the "0.00" status figures use a dot on any
		// machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.scenes = new Action[] { Scenes.Menu, Scenes.Intro, Scenes.Level };
		Engine.Load(0);
	}

	public static string Play(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		(Input.keys, Input.mouseX, Input.mouseY) = (new(), 0, 0);
		int frames = 1;
		if (line.StartsWith("click")) {
			Meniu menu = UnityEngine.Object.FindObjectsOfType<Meniu>().FirstOrDefault();
			// Calls a public method of the first active Meniu by name, passing the remaining words
			// as ints; with no Meniu the line only runs its frames.
			menu?.GetType().GetMethod(words[1]).Invoke(menu, words.Skip(2).Select(w => (object)int.Parse(w)).ToArray());
		} else {
			foreach (string w in words) {
				if (w.StartsWith("mx=") || w.StartsWith("my=")) {
					float value = float.Parse(w.Substring(3));
					(Input.mouseX, Input.mouseY) = w[1] == 'x' ? (value, Input.mouseY) : (Input.mouseX, value);
				} else if (w[0] == 'x' && int.TryParse(w.Substring(1), out int n)) {
					frames = n;
				} else {
					Input.keys.Add(Enum.Parse<KeyCode>(w));
				}
			}
		}
		// Keys stay held for every frame of the line; GetKeyDown sees them only in the first, and
		// not at all if the line before held them too.
		for (int i = 0; i < frames; i++) {
			Engine.Frame();
		}
		return $"scene={Engine.scene} t={Time.time:0.00} " + string.Join(" ", Scenes.Status());
	}
}
