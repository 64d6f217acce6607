// Scenes of the minigames memoria, mineiro, pataGato, travessia and sapoCoaxa.
using System;
using UnityEngine;

public static partial class Scenes {
	/// <summary>A trigger tagged as the scripts read it (colBoa, colRuim...).</summary>
	static GameObject Trigger(GameObject go, string tag) {
		go.tag = tag;
		// Reuses the collider the primitive already has, turned into a trigger.
		go.collider.isTrigger = true;
		return go;
	}

	static void SceneMemoria() {
		Cam().orthographic = true;
		GameObject carta = Cube("carta", Vector3.zero, Vector3.one);
		// Material order matters: card back in slot 0, face in slot 1.
		carta.renderer.sharedMaterials = new[] { Mat("verso"), Mat("foto") };
		GameObject jogo = Obj("Jogo");
		Audio(jogo);
		memoria m = jogo.AddComponent<memoria>();
		m.placa = Prefab(carta);
		m.texturas = Array.ConvertAll(new[] { "sol", "lua", "flor", "gato", "casa", "barco" }, Tex);
		m.sons = Clips("acerto", "erro", "vira");
	}

	static void SceneMineiro() {
		Cam();
		// 24 sleepers run every 0.5 from x -7. Skipping i 12 and 13 leaves a gap at x -1 and -0.5,
		// over the hole trigger at -0.75.
		for (int i = 0; i < 24; i++)
			if (i < 12 || i > 13) Cube("dormente", new Vector3(-7f + 0.5f * i, -1f, 0f), new Vector3(0.5f, 0.2f, 1f));
		Trigger(Cube("fim", new Vector3(4f, -0.4f, 0f), new Vector3(0.5f, 2f, 2f)), "colBoa");
		Trigger(Cube("buraco", new Vector3(-0.75f, -4f, 0f), new Vector3(4f, 1f, 2f)), "colRuim");
		GameObject vagao = Cube("vagonete", new Vector3(-6.5f, -0.5f, 0f), new Vector3(0.6f, 0.6f, 1.2f));
		vagao.transform.rotation = Quaternion.Euler(270f, 270f, 0f);
		vagao.AddComponent<Rigidbody>().isKinematic = true;
		Audio(vagao);
		mineiro m = vagao.AddComponent<mineiro>();
		m.sons = Clips("aterrissa");
		// The rolling sound gets its own child source, so it can loop apart from the wagon's
		// one-shot sounds.
		m.loop = Audio(Obj("loop", vagao.transform), Clip("trilho"));
		m.loop.loop = true;
		m.parts = new[] { Parts("poeira", vagao.transform.position, vagao.transform), Parts("faisca", vagao.transform.position, vagao.transform) };
		m.anim = Anim(vagao, "parado", "pulo");
		m.initAcel = 0.35f;
	}

	static void ScenePataGato() {
		Cam();
		// The same builder makes the fish already in the scene and the fish prefab below.
		Func<Vector3, GameObject> peixe = p => Trigger(Sphere("peixe", p, 1f), "colBoa");
		peixe(new Vector3(3f, -1f, 0f));
		GameObject pata = Cube("pata", new Vector3(0f, 3f, 0f), Vector3.one);
		pata.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		pata.AddComponent<Rigidbody>().isKinematic = true;
		Audio(pata);
		pataGato g = pata.AddComponent<pataGato>();
		g.pivo = Obj("pivo", new Vector3(0f, 2.4f, 0f), pata.transform).transform;
		g.gato = Obj("gato", new Vector3(0f, -9f, 0f)).transform;
		g.gato.gameObject.AddComponent<MeshRenderer>();
		g.gato.rotation = Quaternion.Euler(0f, 0f, 180f);
		// The cat is built at y -9, and positGato is y -4.5.
		g.positGato = new Vector3(0f, -4.5f, 0f);
		g.sons = Clips("pega", "miau");
		g.peixe = Prefab(peixe(Vector3.zero));
		g.pivos = new[] { Obj("pivo1", new Vector3(-3f, -1f, 0f)).transform, Obj("pivo2", new Vector3(5f, 1f, 0f)).transform };
	}

	static void SceneTravessia() {
		Cam();
		GameObject ini = Cube("margem", new Vector3(6.5f, -1f, 0f), new Vector3(2f, 1f, 2f));
		GameObject fim = Trigger(Cube("outraMargem", new Vector3(-6.5f, -1f, 0f), new Vector3(2f, 2f, 2f)), "colBoa");
		// The splash is tagged "sobe" and plays its particles once.
		GameObject splash = Trigger(Sphere("splash", new Vector3(0f, -5f, 0f), 0.5f), "sobe");
		splash.AddComponent<ParticleSystem>().loop = false;
		GameObject piranha = Trigger(Cube("piranha", Vector3.zero, Vector3.one * 0.5f), "colRuim");
		piranha.transform.rotation = Quaternion.Euler(270f, 0f, 0f);
		piranha.AddComponent<Rigidbody>().isKinematic = true;
		Obj("boca", piranha.transform);
		piranha.AddComponent<piranhaTravessia>().splash = Prefab(splash);
		GameObject sapo = Sphere("sapo", new Vector3(6.5f, -0.19f, 0f), 0.3f);
		sapo.AddComponent<Rigidbody>().isKinematic = true;
		Anim(sapo, "parado", "pulo", "mordido");
		travessia t = sapo.AddComponent<travessia>();
		t.positIni = ini.transform;
		t.positFinal = fim.transform;
		t.tora = Prefab(Cube("tora", Vector3.zero, new Vector3(0.8f, 0.4f, 2f)));
		// The piranha prefab carries its own splash prefab.
		t.piranha = Prefab(piranha);
	}

	static void SceneSapoCoaxa() {
		Cam();
		sapoCoaxaGM gm = Obj("Jogo").AddComponent<sapoCoaxaGM>();
		gm.sapos = new sapoCoaxa[4];
		for (int i = 0; i < 4; i++) {
			GameObject s = Sphere("sapo" + i, new Vector3(-4.5f + 3f * i, -1f, 0f), 2f);
			Anim(s, "parado", "coaxa", "danca", "facePalm");
			gm.sapos[i] = s.AddComponent<sapoCoaxa>();
			// Each frog's sound list is just the clip loaded on its own audio source.
			gm.sapos[i].sons = new[] { Audio(s, Clip("coaxo")).clip };
		}
	}
}
