using UnityEngine;

public static partial class Scenes {
	/// <summary>The "main" prefab: the run's controller with its camera, the sliding plane, the HUD,
	/// lives and score, the hint, the pause dialog (window 26) and its sounds. It sits away from the
	/// minigames' own objects so their rays never reach it.</summary>
	static GameObject MainPrefab() {
		GameObject main = Obj("main", new Vector3(1000f, 1000f, 0f));
		Audio(main);
		AudioSource bg = Audio(Obj("BGM", main.transform), Clip("musica", 60f));
		bg.loop = true;
		Camera cam = Cam("Camera", main.transform.position + new Vector3(0f, 0f, -10f), Vector3.zero, false);
		cam.transform.parent = main.transform;
		GameObject plane = Obj("BG", main.transform);
		plane.AddComponent<GUITexture>().texture = Tex("plano");
		GameObject hud = Obj("HUD", main.transform);
		hud.AddComponent<GUITexture>().texture = Tex("hud");
		Text("Timer", "", hud.transform.position, hud.transform);
		TextMesh vidas = Text("Vidas", "4", main.transform.position, Text("VidasPai", "", main.transform.position, main.transform).transform);
		TextMesh score = Text("Score", "0", main.transform.position, Text("ScorePai", "", main.transform.position, main.transform).transform);
		TextMesh hint = Text("Hint", "", cam.transform.position, cam.transform);
		hint.gameObject.active = false;

		mainController mc = main.AddComponent<mainController>();
		mc.bgSource = bg;
		mc.txtHint = hint;
		mc.txtVidas = vidas;
		mc.txtScore = score;
		mc.sons = Clips("acerto", "erro", "fim");
		mc.frPausa = Dialog(26, main.transform, new Vector3(0f, 2000f, 0f));
		return main;
	}

	/// <summary>A yes/no dialog with its own camera: title, text and buttons 0 (yes) and 1 (no).</summary>
	public static MnuDialog Dialog(int id, Transform parent, Vector3 pos) {
		GameObject go = Obj("Dialogo", pos, parent);
		Audio(go);
		MnuDialog d = go.AddComponent<MnuDialog>();
		d.id = id;
		d.som = Clip("clique");
		d.referenceCam = Cam("DialogCam", pos + new Vector3(0f, 0f, -10f), Vector3.zero, false);
		d.referenceCam.transform.parent = go.transform;
		d.txtTitle = Text("Titulo", "", pos + new Vector3(0f, 2f, 0f), go.transform);
		d.txtInfo = Text("Info", "", pos + new Vector3(0f, 1f, 0f), go.transform);
		Button("0", pos + new Vector3(-2f, -2f, 0f), go.transform);
		Button("1", pos + new Vector3(2f, -2f, 0f), go.transform);
		return d;
	}

	/// <summary>A menu button named by its Cod, tagged ElementoGUI, its label on the first child.</summary>
	public static Botao Button(string cod, Vector3 pos, Transform parent) {
		GameObject b = Cube(cod, pos, new Vector3(2f, 1f, 0.2f), parent);
		b.tag = "ElementoGUI";
		Text("rotulo", "", pos + new Vector3(0f, 0f, -0.2f), b.transform);
		return b.AddComponent<Botao>();
	}

	static void SceneInicializadorDeCena() {
		Cam();
		Obj("Jogo").AddComponent<inicializadorDeCena>();
	}
}
