// Scenes of the minigames sumoFight, sumoMan, tiltBall and tocaNaFotoIgual.
using UnityEngine;

public static partial class Scenes {
	/// <summary>Two wrestlers locked together (the opponent is the player's child) between the
	/// ring's edges: the opponent's side is colBoa, the player's own side colRuim.</summary>
	static void SceneSumoFight() {
		Cam();
		Cube("ringue", new Vector3(0f, -1.6f, 0f), new Vector3(9f, 0.2f, 3f));
		GameObject eu = Cube("lutador", new Vector3(-0.6f, 0f, 0f), Vector3.one);
		eu.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		eu.AddComponent<Rigidbody>().isKinematic = true;
		Anim(eu, "luta");
		GameObject ele = Cube("inimigo", new Vector3(0.6f, 0f, 0f), Vector3.one, eu.transform);
		ele.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
		Anim(ele, "luta");
		sumoFight s = eu.AddComponent<sumoFight>();
		s.inimigoT = ele.transform;
		s.veloxMove = 2f;
		s.maxForca = 1f;
		for (int lado = -1; lado <= 1; lado += 2) {
			GameObject borda = Cube(lado < 0 ? "bordaRuim" : "bordaBoa", new Vector3(4f * lado, 0f, 0f), new Vector3(0.2f, 3f, 3f));
			borda.collider.isTrigger = true;
			borda.tag = lado < 0 ? "colRuim" : "colBoa";
		}
	}

	/// <summary>The sumo man facing the wall's pivot, the escala gauge above (pointer is child 0, then its three zones),
	/// a wall (trigger) and its broken one (no collider) per level.</summary>
	static void SceneSumoMan() {
		Cam();
		GameObject esc = Cube("escala", new Vector3(0f, 3.5f, 0f), new Vector3(8f, 0.4f, 0.1f));
		Cube("ponteiro", esc.transform.position + new Vector3(0f, 0f, -0.2f), new Vector3(0.02f, 2f, 1f), esc.transform);
		for (int i = 0; i < 3; i++) Piece("zona" + i, esc.transform.position + new Vector3(0f, 0f, -0.1f), Vector3.one, esc.transform).renderer.sharedMaterial.color = i == 2 ? new Color(0f, 1f, 0f, 1f) : Color.white;
		GameObject man = Cube("sumo", new Vector3(-4f, -1f, 0f), new Vector3(1.5f, 3f, 1.5f));
		man.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		man.AddComponent<Rigidbody>().isKinematic = true;
		Anim(man, "parado", "golpe");
		Audio(man);
		sumoMan s = man.AddComponent<sumoMan>();
		s.esc = esc.AddComponent<escala>();
		s.sons = Clips("quebra", "golpe");
		s.pivo = Obj("pivo", new Vector3(0f, -1f, 0f)).transform;
		s.muroBom = new GameObject[3];
		s.muroQuebrado = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			GameObject muro = Cube("muro" + (i + 1), Vector3.zero, new Vector3(0.5f + 0.25f * i, 3f, 2f));
			muro.collider.isTrigger = true;
			s.muroBom[i] = Prefab(muro);
			GameObject quebrado = Obj("muroQuebrado" + (i + 1));
			quebrado.AddComponent<MeshRenderer>().sharedMaterial = Mat("muroQuebrado");
			s.muroQuebrado[i] = Prefab(quebrado);
		}
	}

	/// <summary>A board seen from above and in front, the ball on it, the good hole ahead, the bad
	/// one behind, and the joystick (inactive until the game shows it).</summary>
	static void SceneTiltBall() {
		Cam("Main Camera", new Vector3(0f, 9f, -7f), new Vector3(52f, 0f, 0f));
		Cube("tabuleiro", new Vector3(0f, -0.5f, 0f), new Vector3(10f, 1f, 10f));
		string[] tags = { "buracoBom", "buracoRuim" };
		for (int i = 0; i < 2; i++) {
			GameObject b = Cube(tags[i], new Vector3(0f, 0f, 3f - 6f * i), new Vector3(1.2f, 0.2f, 1.2f));
			b.collider.isTrigger = true;
			b.tag = tags[i];
		}
		GameObject bola = Sphere("bola", new Vector3(0f, 0.5f, 0f), 1f);
		bola.AddComponent<Rigidbody>();
		GameObject vj = Obj("VJ");
		GUITexture fundo = Obj("fundoJoystick", vj.transform).AddComponent<GUITexture>();
		GUITexture pino = Obj("joystick", fundo.transform).AddComponent<GUITexture>();
		GUITexture botao = Obj("botao", new Vector3(0.9f, 0.15f, 0f), vj.transform).AddComponent<GUITexture>();
		fundo.texture = Tex("fundoJoystick");
		pino.texture = Tex("joystick");
		botao.texture = Tex("botao");
		VJ j = vj.AddComponent<VJ>();
		j.joystickBG = fundo;
		j.joystick = pino;
		j.botoesTexts = new[] { botao };
		vj.active = false;
		bola.AddComponent<tiltBall>().joystick = j;
	}

	/// <summary>The wheel seen from its side (its pivot child, the figure prefab, six placeholder
	/// figures) and the target figure in the hut.</summary>
	static void SceneTocaNaFotoIgual() {
		Cam("Main Camera", new Vector3(-14f, 0f, 0f), new Vector3(0f, 90f, 0f));
		GameObject roda = Obj("roda", new Vector3(0f, -6f, 0f));
		Obj("pivo", roda.transform);
		rodaBasica r = roda.AddComponent<rodaBasica>();
		r.figura = Prefab(Cube("figura", Vector3.zero, new Vector3(0.1f, 1.5f, 1.5f)));
		r.figuras = new Texture2D[6];
		for (int i = 0; i < 6; i++) r.figuras[i] = Tex("figura" + i);
		Cube("cabana", new Vector3(1f, -3f, -8f), new Vector3(0.1f, 4f, 4f));
		tocaNaFotoIgual t = Obj("Jogo").AddComponent<tocaNaFotoIgual>();
		t.roda = r;
		t.figuraAlvo = Cube("figuraAlvo", new Vector3(0f, -3f, -8f), new Vector3(0.1f, 2f, 2f)).renderer;
	}
}
