using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene through the host as a new run of the program would, and plays it.</summary>
public static class Play {
	static readonly Dictionary<FieldInfo, object> statics = new Dictionary<FieldInfo, object>();

	static Play() {
		foreach (Type t in typeof(mainController).Assembly.GetTypes()) {
			if (t.ContainsGenericParameters) continue;
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) statics[f] = Copy(f.GetValue(null));
		}
	}
	static object Copy(object v) { return v is ICloneable c && !(v is string) ? c.Clone() : v is IList l ? Activator.CreateInstance(v.GetType(), l) : v; }

	/// <summary>A fresh start: engine, the game's static state and Random reset, saved preferences in a new temp file.</summary>
	public static void Start(string scene) {
		PlayerPrefs.path = Path.GetTempFileName();
		Restart(scene);
	}
	/// <summary>The program started again: what the last run saved is read back.</summary>
	public static void Restart(string scene) {
		Engine.Reset();
		foreach (KeyValuePair<FieldInfo, object> kv in statics) kv.Key.SetValue(null, Copy(kv.Value));
		UnityEngine.Random.seed = 1;
		Host.Start(scene);
	}
	public static void Do(params string[] commands) { foreach (string c in commands) Host.Run(c); }
	public static string Show() { return Host.Show(); }
	/// <summary>The scene object of that name, an active one first; null when there is none.</summary>
	public static GameObject Find(string name) {
		GameObject found = null;
		foreach (GameObject go in Engine.SceneObjects)
			if (go.name == name && (found == null || go.activeInHierarchy && !found.activeInHierarchy)) found = go;
		return found;
	}
}
