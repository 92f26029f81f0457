// The host: plays the Unity player's part. It picks a scene (first argument, default MainScene), loads it,
// and runs UnityEngine.Engine.Frame() with the device's input taken as typed lines on standard input.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Drives the game without a player. Main reads its arguments, points Engine.persistentDataPath at
/// a save directory and invokes the chosen scene's static Load from the Game assembly. Run then
/// turns each line of standard input into an engine call until input ends, a "quit" line arrives or
/// the game asks to quit. Only "frames" and "send" advance the engine; the other commands set input
/// state that the following frames read. Close makes sure one last frame runs after
/// Application.Quit.
/// </summary>
public static class Host {
	public static int Main(string[] args) {
		string scene = "MainScene";
		string save = "save";
		for(int i = 0; i < args.Length; i++) {
			// Any argument other than "--save" and its value becomes the scene, and the last one
			// wins: "A --save s B" loads B and saves under s.
			if(args[i] == "--save" && i + 1 < args.Length) save = args[++i];
			else scene = args[i];
		}
		// CreateDirectory does nothing when the directory already exists, so reusing a save
		// directory is fine.
		Directory.CreateDirectory(save);
		Engine.persistentDataPath = save;
		LoadScene(scene);
		Run(Console.In);
		return Close();
	}

	public static void LoadScene(string scene) {
		Type type = FindGameType(scene);
		// Only a public, static, parameterless Load is accepted; a missing type or method leaves
		// an empty scene instead of failing.
		MethodInfo load = type == null ? null : type.GetMethod("Load", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
		if(load == null) {
			Debug.Log("Host: no scene " + scene + ", running an empty scene");
			return;
		}
		load.Invoke(null, null);
	}

	static Type FindGameType(string name) {
		// GetType returns null for an unknown name, which LoadScene and Show both treat as absent.
		return Assembly.Load("Game").GetType(name);
	}

	public static int Run(TextReader input) {
		string line;
		// The quit check comes before ReadLine, so no further line is read once a command has made
		// the game quit.
		while(!Engine.quitRequested && (line = input.ReadLine()) != null) {
			// Tokens are split on spaces and tabs; blank lines and lines starting with # are
			// skipped.
			string[] w = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if(w.Length == 0 || w[0].StartsWith("#")) continue;
			switch(w[0]) {
			case "frames":
				// int.Parse throws on a missing or non-numeric count, and the loop stops early if
				// a frame requests quit.
				int n = int.Parse(w[1]);
				for(int i = 0; i < n && !Engine.quitRequested; i++) Engine.Frame();
				break;
			case "key":
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
				break;
			case "tilt":
				// Invariant culture makes "0.5" parse the same whatever the machine's locale.
				Engine.SetTilt(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "touch":
				Engine.SetTouch(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture), w[3]);
				break;
			case "type":
				// The text is the trimmed line minus its first four characters, trimmed again, so
				// inner spacing is kept: "type  hello  you" enqueues "hello  you".
				Engine.keyboardInput.Enqueue(line.Trim().Substring(4).Trim());
				break;
			case "send":
				GameObject go = GameObject.Find(w[1]);
				// Only active objects are found, and messages starting with OnPurchase are refused
				// rather than sent.
				if(go == null) Console.WriteLine("send: no active object " + w[1]);
				else if(w[2].StartsWith("OnPurchase")) Console.WriteLine("send: " + w[2] + " is the billing store's answer, not a button");
				else if(w.Length > 3) go.SendMessage(w[2], w[3]);
				else go.SendMessage(w[2]);
				if(Engine.quitRequested) Engine.Frame();	// a button's frame ends, sending OnApplicationQuit
				break;
			case "show":
				Show();
				break;
			case "quit":
				// Returning here still leaves Main to call Close.
				return 0;
			default:
				Console.WriteLine("unknown command: " + w[0]);
				break;
			}
		}
		return 0;
	}

	// The player closes: the game gets its OnApplicationQuit in one last frame.
	static int Close() {
		// This runs only when the game has not already asked to quit; the frame after
		// Application.Quit is the one that delivers OnApplicationQuit.
		if(!Engine.quitRequested) {
			Application.Quit();
			Engine.Frame();
		}
		return 0;
	}

	static void Show() {
		Type window = FindGameType("Window");
		if(window != null) {
			// When the Game assembly has no Window type, only labels and GUITexts are listed.
			foreach(UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(window))
				Console.WriteLine("window " + o.name);
		}
		foreach(UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(UILabel))) {
			UILabel label = (UILabel)o;
			// Disabled labels are left out, and the same holds for GUITexts below.
			if(label.enabled) Console.WriteLine("label " + label.name + ": " + label.text);
		}
		foreach(UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(GUIText))) {
			GUIText text = (GUIText)o;
			if(text.enabled) Console.WriteLine("guitext " + text.name + ": " + text.text);
		}
		Console.Out.Flush();
	}
}
