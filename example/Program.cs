/*
 * Drives the shop from standard input: checks the two arguments, builds the chosen scene with the
 * given cash, and runs one 0.02-second frame so the behaviours start. It then applies one command
 * per line and prints the prefs and the visible objects after each recognised one.
 */
using System;
using System.Globalization;
using UnityEngine;

// The start: does the Unity host's part. Builds the scene, runs its first frame, then reads
// "open knife|bomb|medikit", "click NAME" and "wait SECONDS" lines and prints the state after each.
if (args.Length != 2 || (args[0] != "game" && args[0] != "menu")) {
	Console.WriteLine ("usage: game|menu CASH");
	return 1;
}
// A CASH that is not an integer makes int.Parse throw before any scene is built.
Scene.Build (args[0] == "game", int.Parse (args[1]));
Engine.Run (0.02f);
Print ();
for (string line; (line = Console.ReadLine ()) != null; ) {
	string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	string command = words.Length == 2 ? words[0] + " " + words[1] : line;
	if (command == "open knife") {
		Buyclick.Mee.Knifeup ();
	} else if (command == "open bomb") {
		Buyclick.Mee.Bombup ();
	} else if (command == "open medikit") {
		Buyclick.Mee.Medikitup ();
	} else if (words.Length == 2 && words[0] == "click") {
		if (!Scene.Click (words[1])) {
			Console.WriteLine ("no " + words[1] + " on screen: nothing clicked");
		}
	} else if (words.Length == 2 && words[0] == "wait" && float.TryParse (words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
		Engine.Run (seconds);
	} else {
		Console.WriteLine ("unknown: " + line);
		// Skips the printout for an unrecognised line.
		continue;
	}
	Print ();
}
return 0;

static void Print () {
	Console.WriteLine ("timeScale " + Time.timeScale + ", cash " + PlayerPrefs.GetInt (Upgradepage.Earnedcash) + ", knives " + PlayerPrefs.GetInt (Upgradepage.Knifesavailable)
		+ ", bombs " + PlayerPrefs.GetInt (Upgradepage.Bombsavailable) + ", medikits " + PlayerPrefs.GetInt (Upgradepage.Medikitavailable));
	foreach (GameObject obj in Engine.Objects) {
		if (obj.name != "Count" && Scene.Visible (obj)) {
			string shown = "  " + obj.name;
			Transform count = obj.transform.FindChild ("Count");
			// The object's own label, then its Count child's; a missing one is null and tests
			// false, so it is skipped.
			foreach (TextMesh label in new TextMesh[] { obj.GetComponent<TextMesh> (), count ? count.GetComponent<TextMesh> () : null }) {
				if (label) {
					shown += " \"" + label.text + "\"";
				}
			}
			Console.WriteLine (shown);
		}
	}
}
