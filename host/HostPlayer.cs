// The start: what the Unity player does for this game and no more. It loads the scene Main, runs
// frames, and turns typed lines into touches (tap PATH, goto NAME, wait SECONDS, show, quit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class HostPlayer {
	public static void Start() {
		// The Game assembly is loaded before the Main scene is loaded.
		System.Reflection.Assembly.Load("Game");
		// An existing GAME_SERVER_URL is kept, so the built-in server only starts when nothing has
		// set one.
		if (Environment.GetEnvironmentVariable("GAME_SERVER_URL") == null)
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", GameServer.Start());
		SceneManager.LoadScene("Main");
		EngineLoop.Step();
	}

	// Runs one typed line; false on quit.
	public static bool Command(string line) {
		// The line splits into at most two parts, so a PATH or NAME containing spaces stays whole
		// in arg.
		string[] w = line.Trim().Split(new[] { ' ' }, 2);
		string arg = w.Length > 1 ? w[1].Trim() : "";
		switch (w[0]) {
		case "": return true;
		case "quit": EngineLoop.Quit(); return false;
		case "wait":
			float seconds;
			// Invariant culture makes "0.5" parse the same on every locale. A missing or bad
			// number prints usage and runs no time.
			if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) { Console.WriteLine("usage: wait SECONDS"); return true; }
			EngineLoop.Run(seconds);
			return true;
		case "show":
			Console.Write(Show());
			return true;
		case "tap": {
			GameObject go = GameObject.Find(arg);
			if (go == null) { Console.WriteLine("no active object " + arg); return true; }
			Tap(go);
			// One frame is run after the tap so that its effects show before the next command.
			EngineLoop.Step();
			return true;
		}
		case "goto": {
			GameObject go = GameObject.Find(arg);
			GameObject player = GameObject.FindWithTag("Player");
			if (go == null || player == null) { Console.WriteLine("no active object " + arg); return true; }
			// Only the position is copied; the player's rotation stays as it was.
			player.transform.position = go.transform.position;
			EngineLoop.Step();
			return true;
		}
		}
		Console.WriteLine("unknown command: " + line + " (tap PATH, goto NAME, wait SECONDS, show, quit)");
		return true;
	}

	// A UI touch goes to the nearest pointer handler up the hierarchy, as the event system does;
	// a touch on anything else is the finger on the 3D view, for the game's own touch code.
	static void Tap(GameObject go) {
		// Walks from the tapped object toward the root. Every handler on the first level that has
		// any is called, and no level above it.
		for (Transform t = go.transform; t != null; t = t.parent) {
			IPointerClickHandler[] hs = t.GetComponents<IPointerClickHandler>();
			if (hs.Length == 0) continue;
			// position is the object's transform position, not a screen point; pointerPress is the
			// object owning the handlers.
			PointerEventData data = new PointerEventData(null) { position = go.transform.position, pointerPress = t.gameObject };
			foreach (IPointerClickHandler h in hs) h.OnPointerClick(data);
			return;
		}
		Input.Tap(go);
	}

	// The active screen objects with their texts, sprites and button states.
	public static string Show() {
		StringBuilder sb = new StringBuilder();
		foreach (GameObject g in EngineLoop.AllObjects(false)) {
			List<string> parts = new List<string>();
			foreach (Component c in g.GetComponents<Component>()) {
				// Disabled behaviours are left out, so a hidden text or an off button is not
				// listed.
				if (c is Behaviour b && !b.enabled) continue;
				// Newlines are escaped so each object stays on one output line. Empty texts are
				// skipped.
				if (c is Text tx && tx.text != "") parts.Add("\"" + tx.text.Replace("\n", "\\n") + "\"");
				else if (c is Image im && im.sprite != null) parts.Add("image " + im.sprite.name);
				else if (c is Button bt) parts.Add(bt.interactable ? "button" : "button (off)");
				else if (c is Toggle tg) parts.Add("toggle " + (tg.isOn ? "on" : "off"));
				else if (c is Slider sl) parts.Add("slider " + sl.value.ToString("0.##", CultureInfo.InvariantCulture));
			}
			// Objects with nothing to list are omitted.
			if (parts.Count > 0) sb.AppendLine(PathOf(g) + "  " + string.Join(", ", parts));
		}
		return sb.ToString();
	}

	public static string PathOf(GameObject g) {
		string p = g.name;
		// For example, a Button under Panel under Canvas gives "Canvas/Panel/Button".
		for (Transform t = g.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
		return p;
	}
}
