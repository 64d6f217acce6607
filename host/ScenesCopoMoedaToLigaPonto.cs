// Minigame scenes: copoMoeda, cortaFio, dancaOuNao, estouraCor, ferroDePassar, formaPar, frogJump, ligaPonto.
using System;
using UnityEngine;

public static partial class Scenes {
	/// <summary>A cube for looks only: its collider is switched off, so rays pass it.</summary>
	static GameObject Piece(string name, Vector3 pos, Vector3 scale, Transform parent = null) {
		GameObject go = Cube(name, pos, scale, parent);
		go.collider.enabled = false;
		return go;
	}

	/// <summary>Three small cups upside down in a row on the table, the coin (no collider) among them.</summary>
	static void SceneCopoMoeda() {
		Cam("Main Camera", new Vector3(0f, 0.35f, -1.2f), new Vector3(15f, 0f, 0f));
		copoMoeda c = Obj("Jogo").AddComponent<copoMoeda>();
		c.copos = new Transform[3];
		for (int i = 0; i < 3; i++) c.copos[i] = Cube("copo" + i, new Vector3((i - 1) * 0.3f, 0.075f, 0f), new Vector3(0.12f, 0.12f, 0.15f)).transform;
		c.moeda = Piece("moeda", Vector3.zero, new Vector3(0.06f, 0.01f, 0.06f)).transform;
		// Each cup's own Z is its height, pointing up, so copoMoeda.RodaCopos turns it in place about the vertical.
		foreach (Transform t in c.copos) t.rotation = Quaternion.Euler(-90f, 0f, 0f);
		// The coin upside down: its own up (copoMoeda.Sorteia) points at the table, so a lifted cup clears it.
		c.moeda.rotation = Quaternion.Euler(0f, 0f, 180f);
		c.materiais = new[] { Mat("copoA"), Mat("copoB"), Mat("copoC") };
	}

	/// <summary>The bomb: four wires (colliders named 0-3, the coloured wire their child, holding
	/// its end pieces), the screen and the sign; the script sits on the camera.</summary>
	static void SceneCortaFio() {
		Camera cam = Cam();
		Audio(cam.gameObject);
		cortaFio c = cam.gameObject.AddComponent<cortaFio>();
		c.bg = Piece("fundo", new Vector3(0f, 0f, 5f), new Vector3(20f, 12f, 0.1f)).renderer;
		c.bomba = Obj("bomba");
		Transform b = c.bomba.transform;
		Piece("corpo", new Vector3(0f, -0.5f, 1f), new Vector3(7f, 5f, 1f), b);
		c.visor = Piece("visor", new Vector3(0f, 2.5f, 0f), new Vector3(0.4f, 0.2f, 0.1f), b).renderer;
		c.fios = new GameObject[4];
		c.pontas = new Transform[8];
		for (int i = 0; i < 4; i++) {
			Vector3 p = new Vector3(0f, 1.2f - i * 1f, 0f);
			GameObject fio = Obj(i.ToString(), p, b);
			fio.AddComponent<BoxCollider>().size = new Vector3(4f, 0.5f, 0.5f);
			c.fios[i] = Piece("fio", p, new Vector3(4f, 0.15f, 0.15f), fio.transform);
			for (int j = 0; j < 2; j++) (c.pontas[i * 2 + j] = Piece("ponta", p + new Vector3(j * 4.6f - 2.3f, 0f, 0f), new Vector3(0.1f, 0.05f, 0.4f)).transform).parent = c.fios[i].transform;
		}
		c.cores = new[] { Color.red, new Color(0f, 1f, 0f, 1f), Color.blue, Color.yellow };
		c.letreiro = Text("letreiro", "", new Vector3(0f, 3.5f, 0f));
		c.sons = Clips("bip", "corte", "cor", "explosao");
		c.sourceClick = Audio(Obj("clique"));
		c.particula = Parts("explosao", new Vector3(0f, 0f, 0f));
	}

	/// <summary>The player's frog on the left, the other on the right, each with its caption.</summary>
	static void SceneDancaOuNao() {
		Cam();
		dancaOuNao d = Obj("Jogo").AddComponent<dancaOuNao>();
		d.sapos = new Animation[2];
		d.labels = new TextMesh[2];
		for (int i = 0; i < 2; i++) {
			d.sapos[i] = Anim(Cube("sapo" + i, new Vector3(i * 5f - 2.5f, -1f, 0f), Vector3.one * 2f), "facePalm", "danca");
			d.sapos[i].wrapMode = WrapMode.Loop;
			d.labels[i] = Text("legenda" + i, "", new Vector3(i * 5f - 2.5f, 1.5f, 0f));
		}
	}

	/// <summary>Balloons (one prefab, tags and materials given by the script) wait below the screen.</summary>
	static void SceneEstouraCor() {
		Cam();
		estouraCor e = Obj("Jogo").AddComponent<estouraCor>();
		e.cores = new[] { "Vermelho", "Azul", "Verde", "Amarelo", "Roxo", "Laranja", "Rosa", "Branco" };
		Color[] tons = { Color.red, Color.blue, new Color(0f, 1f, 0f, 1f), Color.yellow, new Color(0.5f, 0f, 0.5f, 1f), new Color(1f, 0.5f, 0f, 1f), new Color(1f, 0.6f, 0.8f, 1f), Color.white };
		e.materiais = Array.ConvertAll(e.cores, n => Mat(n));
		for (int i = 0; i < tons.Length; i++) e.materiais[i].color = tons[i];
		e.pivo = Obj("pivo", new Vector3(0f, -7f, 0f)).transform;
		GameObject balao = Sphere("balao", Vector3.zero, 1f);
		balao.AddComponent<Rigidbody>();
		e.balao = Prefab(balao);
		ParticleSystem p = Parts("estouro", Vector3.zero);
		p.loop = false;
		p.duration = 0.3f;
		p.startLifetime = 0.5f;
		p.gameObject.AddComponent<autoDestroyParticula>();
		e.particula = Prefab(p.gameObject);
		e.dica = Text("dica", "", new Vector3(0f, 4.5f, 0f));
	}

	/// <summary>Seen from the side (+x): the iron slides along z over the trousers to the target;
	/// the spare pairs wait above the screen.</summary>
	static void SceneFerroDePassar() {
		Cam("Main Camera", new Vector3(10f, 0f, 0f), new Vector3(0f, -90f, 0f));
		GameObject ferro = Cube("ferro", new Vector3(0f, 1f, -3f), new Vector3(1.5f, 0.5f, 0.8f));
		ferro.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		ferro.tag = "Player";
		ferroDePassar f = ferro.AddComponent<ferroDePassar>();
		f.alvo = Obj("alvo", new Vector3(0f, 1f, 3f)).transform;
		f.calcas = new Transform[3];
		for (int i = 0; i < 3; i++) {
			GameObject calca = Cube("calca" + i, new Vector3(0f, i == 0 ? -0.09f : 6f, 0f), new Vector3(0.1f, 1.5f, 6f));
			Anim(calca, "calcaM");
			f.calcas[i] = calca.transform;
		}
	}

	/// <summary>The wheel turns about its own x, laid along the view, so the figures circle on screen.</summary>
	static void SceneFormaPar() {
		Camera cam = Cam();
		cam.orthographic = true;
		cam.orthographicSize = 3.5f;
		GameObject roda = Obj("roda");
		roda.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		Obj("pivo", roda.transform);
		Audio(roda);
		rodaComSelecao r = roda.AddComponent<rodaComSelecao>();
		r.figura = Prefab(Cube("figura", Vector3.zero, Vector3.one));
		r.figuras = new Texture2D[10];
		for (int i = 0; i < 10; i++) r.figuras[i] = Tex("figura" + i);
		r.sons = Clips("escolhe", "limpa");
		formaPar f = Obj("Jogo").AddComponent<formaPar>();
		f.roda = r;
		f.parts = Parts("particulas", new Vector3(0f, 0f, 5f));
	}

	/// <summary>The frog on its bank, the gauge above, the good spot across and the water (colRuim) between.</summary>
	static void SceneFrogJump() {
		Cam();
		GameObject sapo = Cube("sapo", new Vector3(-4f, -2f, 0f), Vector3.one);
		Anim(sapo, "danca", "pulo", "facePalm").wrapMode = WrapMode.Loop;
		Audio(sapo, Clip("pulo"));
		sapo.AddComponent<Rigidbody>().isKinematic = true;
		frogJump f = sapo.AddComponent<frogJump>();
		GameObject esc = Piece("escala", new Vector3(0f, 3.5f, 0f), new Vector3(6f, 0.4f, 0.1f));
		Piece("ponteiro", esc.transform.position + new Vector3(0f, 0f, -0.2f), new Vector3(0.02f, 1.5f, 1f), esc.transform);
		for (int i = 0; i < 3; i++) Piece("zona" + i, esc.transform.position + new Vector3(0f, 0f, -0.1f), Vector3.one, esc.transform).renderer.sharedMaterial.color = i == 2 ? new Color(0f, 1f, 0f, 1f) : Color.white;
		f.esc = esc.AddComponent<escala>();
		f.posits = new[] { Obj("margem", new Vector3(4f, -2f, 0f)).transform, Obj("agua", new Vector3(0f, -3f, 0f)).transform };
		GameObject agua = Cube("lago", new Vector3(0f, -3.5f, 0f), new Vector3(4f, 1f, 1f));
		agua.collider.isTrigger = true;
		agua.tag = "colRuim";
		f.part = Parts("respingo", agua.transform.position);
	}

	/// <summary>Seen from above by an orthographic camera: the board prefab holds ligaPonto and its
	/// PolyFactory area (8 by 4.4 at height 0); each point carries its LineRenderer.</summary>
	static void SceneLigaPonto() {
		Camera cam = Cam("Main Camera", new Vector3(0f, 10f, 0f), new Vector3(90f, 0f, 0f));
		cam.orthographic = true;
		cam.orthographicSize = 3f;
		GameObject ponto = Obj("ponto");
		ponto.AddComponent<LineRenderer>();
		Piece("marca", Vector3.zero, Vector3.one * 0.3f, ponto.transform);
		GameObject board = Obj("tabuleiro");
		ligaPonto lp = board.AddComponent<ligaPonto>();
		GameObject area = Obj("area", board.transform);
		area.transform.localScale = new Vector3(8f, 1f, 4.4f);
		lp.pf = area.AddComponent<PolyFactory>();
		lp.pf.ponto = Prefab(ponto);
		ligaPontoGM gm = Obj("GM").AddComponent<ligaPontoGM>();
		gm.jogos1 = gm.jogos2 = gm.jogos3 = new[] { Prefab(board) };
	}
}
