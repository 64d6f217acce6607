// The host example's scenes and prefabs, built in code the way Unity's scene files would lay them
// out: objects, components, tags, layers, positions and inspector values; art is blank placeholders.
// Each scene NAME is built by the method Scene + NAME (first letter capital) in one of the Scenes*.cs files.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes {
	/// <summary>Build order: the indexes that MnuInicial and mainController load.</summary>
	public static readonly string[] Order = {
		"splash", "mainMenu", "dancaOuNao", "estouraCor", "cortaFio", "sumoMan", "balao",
		"travessia", "ligaPonto", "copoMoeda", "apagaDesenho", "aspirador",
		"arame", "frogJump", "sapoCoaxa", "tocaNaFotoIgual", "formaPar", "ferroDePassar", "clickFoto",
		"memoria", "montaLanche", "asaDelta", "mineiro", "pataGato", "sumoFight", "bracoDeFerro", "tiltBall",
		"inicializadorDeCena", "labirinto", "labirintoCustom", "labirintoOLD", "imgScroller", "efeitos",
		"testeXML", "xmlteste2", "menuTeste", "testeMain"
	};

	public static void Register() {
		foreach (string name in Order) {
			MethodInfo m = typeof(Scenes).GetMethod("Scene" + char.ToUpper(name[0]) + name.Substring(1),
				BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			Engine.AddScene(name, (Action)Delegate.CreateDelegate(typeof(Action), m));
		}
		Engine.AddPrefab("main", MainPrefab);
	}

	// Helpers that lay out objects as the editor would.
	public static GameObject Obj(string name, Vector3 pos, Transform parent = null) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.position = pos;
		return go;
	}
	public static GameObject Obj(string name, Transform parent = null) { return Obj(name, parent == null ? Vector3.zero : parent.position, parent); }
	/// <summary>A cube with a renderer (its own blank material) and a box collider.</summary>
	public static GameObject Cube(string name, Vector3 pos, Vector3 scale, Transform parent = null) {
		GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
		go.name = name;
		if (parent != null) go.transform.parent = parent;
		go.transform.position = pos;
		go.transform.localScale = scale;
		go.renderer.sharedMaterial = Mat(name);
		return go;
	}
	public static GameObject Sphere(string name, Vector3 pos, float diameter, Transform parent = null) {
		GameObject go = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		go.name = name;
		if (parent != null) go.transform.parent = parent;
		go.transform.position = pos;
		go.transform.localScale = Vector3.one * diameter;
		go.renderer.sharedMaterial = Mat(name);
		return go;
	}
	public static Camera Cam(string name, Vector3 pos, Vector3 euler, bool main = true) {
		GameObject go = Obj(name, pos);
		go.transform.rotation = Quaternion.Euler(euler);
		if (main) go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}
	/// <summary>A camera at (0,0,-10) looking along +z at the XY plane, as most minigames use.</summary>
	public static Camera Cam() { return Cam("Main Camera", new Vector3(0f, 0f, -10f), Vector3.zero); }
	public static TextMesh Text(string name, string text, Vector3 pos, Transform parent = null) {
		GameObject go = Obj(name, pos, parent);
		go.AddComponent<MeshRenderer>();
		TextMesh t = go.AddComponent<TextMesh>();
		t.text = text;
		return t;
	}
	public static AudioClip Clip(string name, float length = 1f) { return new AudioClip { name = name, length = length }; }
	public static AudioClip[] Clips(params string[] names) { return Array.ConvertAll(names, n => Clip(n)); }
	public static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }
	public static Material Mat(string name, Texture tex = null) { return new Material { name = name, mainTexture = tex }; }
	public static AudioSource Audio(GameObject go, AudioClip clip = null) {
		AudioSource a = go.AddComponent<AudioSource>();
		a.clip = clip;
		return a;
	}
	/// <summary>An Animation with a one-second clip per name; the first is its default clip.</summary>
	public static Animation Anim(GameObject go, params string[] clips) {
		Animation a = go.AddComponent<Animation>();
		foreach (string c in clips) a.AddClip(new AnimationClip { name = c, length = 1f }, c);
		if (clips.Length > 0) a.clip = new AnimationClip { name = clips[0], length = 1f };
		return a;
	}
	public static ParticleSystem Parts(string name, Vector3 pos, Transform parent = null) {
		return Obj(name, pos, parent).AddComponent<ParticleSystem>();
	}
	/// <summary>Makes the object an asset (a prefab) that the scene's scripts instantiate.</summary>
	public static GameObject Prefab(GameObject go) { return Engine.MakeAsset(go); }
}
