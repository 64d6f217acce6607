// Scenes of the minigames balao, asaDelta, aspirador, apagaDesenho, arame, bracoDeFerro,
// clickFoto and montaLanche.
using UnityEngine;

public static partial class Scenes {
	/// <summary>An empty object with a trigger box collider (size in world units), tagged.</summary>
	static GameObject Trig(string name, Vector3 pos, Vector3 size, string tag, Transform parent = null) {
		GameObject go = Obj(name, pos, parent);
		go.tag = tag;
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = size;
		c.isTrigger = true;
		return go;
	}

	static void SceneBalao() {
		Cam();
		GameObject b = Sphere("Balao", new Vector3(0f, -5f, 0f), 1.5f);
		b.transform.rotation = Quaternion.Euler(-90f, 0f, 0f);
		Audio(b);
		balao s = b.AddComponent<balao>();
		s.sons = Clips("encher");
		s.pivo = Obj("pivo", b.transform).transform;
		// Two horizontal references at the balloon's height, 10 apart.
		s.refX = new[] { Obj("refX0", new Vector3(-5f, -5f, 0f)).transform, Obj("refX1", new Vector3(5f, -5f, 0f)).transform };
		ParticleSystem e = Parts("estouro", Vector3.zero);
		e.loop = false;
		// A one-shot burst. By the ParticleSystem IsAlive shown here, emission lasts 0.5 s and the
		// last particle dies 0.5 s later, so a burst stays alive for about 1 s.
		e.duration = e.startLifetime = 0.5f;
		e.gameObject.AddComponent<autoDestroyParticula>();
		s.estouro = Prefab(e.gameObject);
	}

	static void SceneAsaDelta() {
		// The kinematic Rigidbody lets Unity report trigger contacts while the glider is moved by
		// script rather than by physics.
		GameObject asa = Trig("Asa", Vector3.zero, new Vector3(4f, 0.5f, 2f), "Player");
		asa.AddComponent<MeshRenderer>().sharedMaterial = Mat("asa");
		asa.AddComponent<Rigidbody>().isKinematic = true;
		Audio(asa, Clip("vento", 10f)).loop = true;
		// The camera is parented to the glider, so it follows it 3 up and 12 behind, tilted 10°
		// down.
		Cam("Main Camera", new Vector3(0f, 3f, -12f), new Vector3(10f, 0f, 0f)).transform.parent = asa.transform;
		// The trigger that moves each passed spawner ahead: a body of its own, so the rocks it
		// sweeps do not reach the glider.
		Trig("spawner", new Vector3(0f, 0f, -20f), new Vector3(60f, 60f, 1f), "spawner", asa.transform).AddComponent<Rigidbody>().isKinematic = true;
		asaDelta s = asa.AddComponent<asaDelta>();
		s.asa = asa.transform;
		s.limites = new Vector2(8f, 5f);
		GameObject rocha = Cube("Rocha", Vector3.zero, Vector3.one * 10f);
		rocha.tag = "colRuim";
		GameObject sr = Trig("spawnerRocha", Vector3.zero, new Vector3(60f, 60f, 1f), "Untagged");
		// The rock prefab is stored in the spawner, and that spawner itself becomes the glider's
		// spawn prefab.
		sr.AddComponent<spawnerRocha>().rocha = Prefab(rocha);
		s.spawn = Prefab(sr);
		s.pivoTile = new Transform[3];
		for (int i = 0; i < 3; i++) {
			// Canyon floor tiles 100 long; the trigger at each one's end sends it to the pivot ahead.
			Transform t = Trig("Tile" + i, new Vector3(0f, 0f, 100f * (i + 1)), new Vector3(60f, 60f, 1f), "fimRocha").transform;
			// The floor's collider is off so it never meets the glider's or any spawner's trigger.
			Cube("Chao", t.position + new Vector3(0f, -12f, -50f), new Vector3(60f, 1f, 100f), t).collider.enabled = false;
			s.pivoTile[i] = Obj("pivo", t.position + new Vector3(0f, 0f, 100f), t).transform;
		}
		GameObject vj = Obj("VJ");
		VJ j = s.joystick = vj.AddComponent<VJ>();
		j.joystickBG = Obj("FundoJoystick", vj.transform).AddComponent<GUITexture>();
		j.joystickBG.texture = Tex("fundoJoystick");
		j.joystick = Obj("Joystick", j.joystickBG.transform).AddComponent<GUITexture>();
		j.joystick.texture = Tex("joystick");
		j.botoesTexts = new[] { Obj("Botao", new Vector3(0.9f, 0.2f, 0f), vj.transform).AddComponent<GUITexture>() };
		j.botoesTexts[0].texture = Tex("botao");
		// The virtual joystick and its children start hidden.
		vj.SetActiveRecursively(false);
	}

	static void SceneAspirador() {
		// Seen from the side: the camera looks along +x, the scraps lie at depths z -20 to -11.
		Cam("Main Camera", new Vector3(-10f, 0f, -15.5f), new Vector3(0f, 90f, 0f));
		GameObject bocal = Cube("Bocal", new Vector3(0f, 2f, -15.5f), Vector3.one);
		bocal.tag = "Player";
		Audio(bocal, Clip("motor", 10f)).loop = true;
		aspirador s = bocal.AddComponent<aspirador>();
		s.som = Clip("coleta");
		// The collector is a unit trigger sphere 1 below the nozzle.
		GameObject col = Sphere("Coletor", new Vector3(0f, 1f, -15.5f), 1f, bocal.transform);
		col.collider.isTrigger = true;
		s.coletor = col.AddComponent<eventosBasicos>();
		col.AddComponent<coletorAspirador>().asp = s;
		// The first two are thrown down from above the view at levels 2 and 3 (paper: high drag); the
		// last lies on the floor.
		s.papeis = new Rigidbody[3];
		for (int i = 0; i < 3; i++) {
			// Papers 0 and 1 start at y 7, and paper 2 at y -3.
			GameObject p = Sphere("Papel" + i, new Vector3(0f, i < 2 ? 7f : -3f, -15.5f), 0.6f);
			p.tag = "colBoa";
			s.papeis[i] = p.AddComponent<Rigidbody>();
			s.papeis[i].drag = 1.5f;
		}
		Cube("Chao", new Vector3(0f, -4f, -15.5f), new Vector3(2f, 1f, 20f)).collider.enabled = false;
	}

	static void SceneApagaDesenho() {
		Cam();
		GameObject b = Cube("Borracha", new Vector3(5f, -3f, 0f), new Vector3(1f, 1f, 1f));
		b.tag = "Player";
		b.AddComponent<Rigidbody>().isKinematic = true;
		Audio(b);
		apagaDesenho s = b.AddComponent<apagaDesenho>();
		s.sons = Clips("esfrega", "apagou");
		s.speedApaga = 6f;
		s.delayStay = 0.05f;
		s.mesa = Cube("Mesa", new Vector3(0f, 0f, 1f), new Vector3(16f, 10f, 0.2f)).transform;
		s.desenhos = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			GameObject d = Obj("Desenho" + i);
			// Drawing 0 gets one stroke and drawings 1 and 2 get two. Strokes land at (0,-1), then
			// (-2,0) and (2,0), then (-2,1) and (2,1).
			for (int k = 0; k <= (i > 0 ? 1 : 0); k++) {
				GameObject p = Cube("Traco" + k, new Vector3(k * 4f - (i > 0 ? 2f : 0f), i - 1f, 0f), new Vector3(3f, 3f, 0.2f), d.transform);
				p.collider.isTrigger = true;
				p.renderer.sharedMaterial.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 1f));
			}
			s.desenhos[i] = Prefab(d);
		}
	}

	static void SceneArame() {
		Camera cam = Cam();
		cam.orthographic = true;
		// An orthographic size of 6 shows 12 units of height.
		cam.orthographicSize = 6f;
		GameObject a = Cube("Argola", new Vector3(-6f, 0f, 0f), Vector3.one);
		a.tag = "Player";
		// Deep along z so it keeps its wire when pushed back at higher levels.
		((BoxCollider)a.collider).size = new Vector3(1f, 1f, 16f);
		a.AddComponent<Rigidbody>().isKinematic = true;
		arame s = a.AddComponent<arame>();
		s.argolaScript = a.AddComponent<eventosBasicos>();
		GameObject t = Obj("Trovao", new Vector3(0f, 0f, 8f));
		t.AddComponent<MeshRenderer>().sharedMaterial = Mat("clarao");
		Audio(t, Clip("trovao", 1.5f));
		s.trov = t.AddComponent<Trovao>();
		s.arames = new GameObject[3];
		float[] ang = { 0f, 12f, -18f };
		for (int i = 0; i < 3; i++) {
			// Each wire starts at the ring and rises or falls by its angle.
			Quaternion r = Quaternion.Euler(0f, 0f, ang[i]);
			// The 12.5-long wire is centred 6 along its angle from the ring, so it runs from 0.25
			// behind the ring to 12.25 ahead.
			GameObject w = Trig("Arame" + i, a.transform.position + r * new Vector3(6f, 0f, 0f), new Vector3(12.5f, 0.2f, 0.2f), "colRuim");
			w.AddComponent<MeshRenderer>().sharedMaterial = Mat("arame");
			w.transform.rotation = r;
			// In the wire's own frame the end trigger spans 6.25 to 6.75, starting exactly where
			// the wire ends.
			Trig("Fim", w.transform.TransformPoint(new Vector3(6.5f, 0f, 0f)), new Vector3(0.5f, 1f, 1f), "colBoa", w.transform);
			// All wires start inactive.
			w.active = false;
			s.arames[i] = w;
		}
	}

	static void SceneBracoDeFerro() {
		Cam();
		bracoDeFerro s = Obj("Jogo").AddComponent<bracoDeFerro>();
		s.bracos = new Animation[2];
		// Index 0 is the player's arm at x -2, and index 1 the opponent's at x 2. Both get the
		// quedaDeBraco clip.
		for (int i = 0; i < 2; i++) s.bracos[i] = Anim(Cube(i == 0 ? "BracoJogador" : "BracoInimigo", new Vector3(i * 4f - 2f, 0f, 0f), new Vector3(1f, 4f, 1f)), "quedaDeBraco");
		GameObject pele = Obj("Pele", s.bracos[1].transform);
		s.bracoInimigo = pele.AddComponent<SkinnedMeshRenderer>();
		// Both meshes are empty and named only.
		s.malhas = new[] { new Mesh { name = "bracoForte" }, new Mesh { name = "bracoRobo" } };
		s.matRobo = Mat("robo");
	}

	static void SceneClickFoto() {
		Cam();
		GameObject f = Cube("Foto", Vector3.zero, new Vector3(6f, 4f, 0.1f));
		// Material order matters: frame in slot 0, photo in slot 1.
		f.renderer.sharedMaterials = new[] { Mat("moldura"), Mat("foto") };
		clickFoto s = f.AddComponent<clickFoto>();
		string[] nomes = { "gato", "cachorro", "carro", "arvore", "maca", "peixe" };
		s.fotos = System.Array.ConvertAll(nomes, Tex);
		// Parallel to nomes: entry i lists '|'-separated traits of picture i. For example, index 3
		// ("arvore") is "green|plant|tree".
		s.propsFotos = new[] { "animal|fur|cat", "animal|fur|dog", "red|machine|car", "green|plant|tree", "red|plant|fruit", "animal|blue|fish" };
		s.txt = Text("Pedido", "", new Vector3(0f, 3.5f, 0f));
	}

	static void SceneMontaLanche() {
		// Seen from above: the table is the drag plane on layer 8.
		Camera cam = Cam("Main Camera", new Vector3(0f, 10f, 0f), new Vector3(90f, 0f, 0f));
		// Layer 8 must match the montaLanche Layer set below.
		Cube("Mesa", new Vector3(0f, -0.5f, 0f), new Vector3(30f, 1f, 20f)).layer = 8;
		GameObject prato = Cube("Prato", new Vector3(0f, 0.1f, 0f), new Vector3(3f, 0.2f, 3f));
		prato.collider.isTrigger = true;
		((BoxCollider)prato.collider).size = new Vector3(1f, 20f, 1f);
		prato.AddComponent<Rigidbody>().isKinematic = true;
		prato.AddComponent<pratoLanche>();
		montaLanche s = cam.gameObject.AddComponent<montaLanche>();
		s.Layer = 8;
		s.clampX = 8f;
		s.clampZ = 5f;
		s.prato = prato.transform;
		s.positRef = Obj("positRef").transform;
		s.seta = Cube("Seta", Vector3.zero, new Vector3(0.5f, 0.5f, 1f)).transform;
		s.seta.collider.enabled = false;
		string[] nomes = { "Pao", "Carne", "Queijo", "Catchup", "PaoTopo" };
		float[] x = { -6f, 6f, -6f, 0f, 6f }, z = { 3f, 3f, -3f, 2.6f, -3f };
		s.ingredientes = new Transform[5];
		for (int i = 0; i < 5; i++) {
			// Starting heights are 0.3, 0.6 and 0.9, then 1.5 for the top bun. The ketchup, index
			// 3, starts at 6.
			Vector3 pos = new Vector3(x[i], i == 3 ? 6f : 0.3f * (i + 1), z[i]);
			Transform g = s.ingredientes[i] = Cube(nomes[i], pos, new Vector3(2f, 0.3f, 2f)).transform;
			Obj("pivo", pos + Vector3.up, g);
			// Every ingredient but the ketchup gets a colBoa base trigger.
			if (i != 3) Trig("base", pos, new Vector3(1f, 0.1f, 1f), "colBoa", g);
		}
		// The ketchup slides in along its local z (down and toward the plate) until below y 3.4.
		Transform c = s.ingredientes[3];
		// A 135° turn on x points local z at (0, -0.71, -0.71), down and toward the plate from z
		// 2.6.
		c.rotation = Quaternion.Euler(135f, 0f, 0f);
		Audio(c.gameObject, Clip("esguicho"));
		condimento cd = c.gameObject.AddComponent<condimento>();
		cd.part = Parts("jato", c.position, c);
		// Two ketchup stains at y 0.8, half a unit either side of the plate's centre.
		cd.catchup = new[] { Cube("mancha0", new Vector3(-0.5f, 0.8f, 0f), new Vector3(0.5f, 0.05f, 0.5f)), Cube("mancha1", new Vector3(0.5f, 0.8f, 0f), new Vector3(0.5f, 0.05f, 0.5f)) };
		s.condimentos = new[] { cd };
	}
}
