// The host example: does Unity's part for the game's scripts. It registers the scenes and the
// main prefab (built in code, see Scenes*.cs), runs the frame loop at 1/30 s and takes touches
// and keys from standard input, one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Host {
	public const float FRAME = 1f / 30f;

	public static void Main(string[] args) {
		Engine.SceneLoaded = name => Console.WriteLine("scene " + name);
		Start(args.Length > 0 ? args[0] : "splash");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string text = Run(line);
			if (text != null) Console.Write(text);
		}
		Engine.BroadcastAll("OnApplicationQuit", null);
		PlayerPrefs.Save();
	}

	/// <summary>Registers every scene and prefab, then loads the scene named (or by build index).</summary>
	public static void Start(string scene) {
		Scenes.Register();
		int index;
		if (int.TryParse(scene, out index)) Engine.LoadScene(index);
		else Engine.LoadScene(scene);
	}

	/// <summary>Carries out one command; returns what show prints, else null.</summary>
	public static string Run(string line) {
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return null;
		switch (w[0]) {
			case "down": Engine.Down(F(w[1]), F(w[2])); Engine.Step(FRAME); break;
			case "move": Engine.Move(F(w[1]), F(w[2])); Engine.Step(FRAME); break;
			case "up": Engine.Up(); Engine.Step(FRAME); break;
			case "tap":
				Vector3 p = w.Length > 2 ? new Vector3(F(w[1]), F(w[2]), 0f) : ScreenPoint(w[1]);
				Engine.Down(p.x, p.y); Engine.Step(FRAME);
				Engine.Up(); Engine.Step(FRAME);
				break;
			case "key": Engine.Key(w[1]); Engine.Step(FRAME); break;
			case "wait": Wait(F(w[1])); break;
			case "show": return Show();
			default: Console.Error.WriteLine("unknown command: " + line); break;
		}
		return null;
	}

	public static void Wait(float seconds) {
		for (int i = Mathf.RoundToInt(seconds / FRAME); i > 0 && !Engine.quit; i--) Engine.Step(FRAME);
	}

	/// <summary>The screen point of the active object of that name, as the main camera (or else
	/// another camera that has it in view) sees it.</summary>
	public static Vector3 ScreenPoint(string name) {
		foreach (GameObject go in Engine.SceneObjects) {
			if (go.name != name || !go.activeInHierarchy) continue;
			List<Camera> cams = new List<Camera> { Camera.main };
			foreach (GameObject c in Engine.SceneObjects) if (c.camera != null && c.activeInHierarchy) cams.Add(c.camera);
			foreach (Camera cam in cams) {
				Vector3 v = cam == null ? Vector3.zero : cam.WorldToViewportPoint(go.transform.position);
				if (v.z > 0f && v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f) return cam.WorldToScreenPoint(go.transform.position);
			}
		}
		throw new ArgumentException("no active object named " + name + " in view");
	}

	/// <summary>Every active text on screen (name: text), then the scene's name.</summary>
	public static string Show() {
		string s = "";
		foreach (GameObject go in Engine.SceneObjects) {
			TextMesh t = go.GetComponent<TextMesh>();
			Renderer r = go.renderer;
			if (t != null && go.activeInHierarchy && (r == null || r.enabled) && t.text != "")
				s += go.name + ": " + t.text.Replace("\n", " ") + "\n";
		}
		return s + "scene " + Application.loadedLevelName + "\n";
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
