// The tech and test scenes: maze generators, the picture scroller, scene effects and the author's test scenes.
using UnityEngine;

public static partial class Scenes {
	/// <summary>A camera above the XZ plane looking down at the maze.</summary>
	static void MazeCam() { Cam("Main Camera", new Vector3(0f, 9f, -7f), new Vector3(50f, 0f, 0f)); }

	static void SceneLabirinto() {
		MazeCam();
		// A maze of 6 by 5 cells.
		Obj("Labirinto").AddComponent<geradorDeLabirinto>().size = new Vector2(6f, 5f);
	}

	static void SceneLabirintoCustom() {
		MazeCam();
		geradorDeLabirintoCustom g = Obj("Labirinto").AddComponent<geradorDeLabirintoCustom>();
		// The wall model stands on its local z (rotated -90 on x when placed): 1 long, 0.1 thick, 0.5 high.
		g.parede = Prefab(Cube("Parede", Vector3.zero, new Vector3(1f, 0.1f, 0.5f)));
		g.chaoMat = Mat("Piso", Tex("piso"));
	}

	static void SceneLabirintoOLD() {
		Cam("Main Camera", new Vector3(0f, 22f, -12f), new Vector3(60f, 0f, 0f));
		geradorDeLabirintoOLD g = Obj("Labirinto").AddComponent<geradorDeLabirintoOLD>();
		g.parede = Prefab(Cube("Parede", Vector3.zero, new Vector3(1f, 0.2f, 1f)));
		// This generator places separate wall and floor prefabs.
		g.chao = Prefab(Cube("Chao", Vector3.zero, new Vector3(1f, 1f, 0.1f)));
	}

	/// <summary>The picture row under a menu: MnuDialog is the Menu in src that takes the scroller's reports
	/// with no other scene around it (it ignores them).</summary>
	static void SceneImgScroller() {
		MnuDialog menu = Obj("Menu").AddComponent<MnuDialog>();
		menu.referenceCam = Cam();
		GameObject row = Obj("5", menu.transform);
		// One collider spans the whole 19-wide row.
		row.AddComponent<BoxCollider>().size = new Vector3(19f, 3f, 1f);
		ImgScroller sc = row.AddComponent<ImgScroller>();
		sc.menuPai = menu;
		sc.dist = 3f;
		sc.tresholdDelta = 1.5f;
		sc.textFiguras = new Texture2D[5];
		for (int i = 0; i < 5; i++) {
			sc.textFiguras[i] = Tex("figura" + i);
			// Pictures sit at x 0, -3, -6, -9 and -12, one per dist of 3.
			GameObject f = Obj("fig" + i, new Vector3(-3f * i, 0f, 0f), row.transform);
			f.AddComponent<MeshRenderer>().sharedMaterial = Mat("figura");
			f.transform.localScale = new Vector3(2.5f, 2.5f, 1f);
		}
	}

	static void SceneEfeitos() {
		Cam();
		GameObject fundo = Cube("Fundo", new Vector3(0f, 0f, 5f), new Vector3(20f, 12f, 0.1f));
		fundo.renderer.sharedMaterial = Mat("Fundo", Tex("nuvens"));
		fundo.AddComponent<textureScroller>().speed = 0.1f;
		// Background particles drift right to left (the manager's local z) and are sent back at the spawner.
		GameObject p = Sphere("Particula", Vector3.zero, 0.2f);
		p.AddComponent<Rigidbody>();
		p.AddComponent<particulaFundo>();
		particulaFundoMan man = Obj("ParticulaFundoMan").AddComponent<particulaFundoMan>();
		// A -90° turn on y sends local z to (-1, 0, 0), so the particles drift toward -x.
		man.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
		man.particula = Prefab(p);
		man.qtdParts = 5;
		man.minMaxSpeed = new Vector2(2f, 4f);
		man.pivos = new[] { Obj("Pivo", new Vector3(10f, 0f, 1f)).transform };
		man.pivos[0].localScale = new Vector3(1f, 8f, 1f);
		// The spawner at x -11 is a 12-tall trigger tagged "spawner", matching the pivot at x 10
		// scaled 8 tall.
		GameObject spawner = Cube("Spawner", new Vector3(-11f, 0f, 1f), new Vector3(1f, 12f, 1f));
		spawner.tag = "spawner";
		spawner.collider.isTrigger = true;

		GameObject caixa = Cube("Caixa", new Vector3(-4f, -3f, 0f), Vector3.one * 0.8f);
		caixa.AddComponent<Rigidbody>();
		addForce af = caixa.AddComponent<addForce>();
		af.force = new Vector3(0f, 60f, 0f);
		af.torque = new Vector3(0f, 0f, 5f);
		// The box is pushed up with a spin, and tempoMorte is 2.
		af.tempoMorte = 2f;
		GameObject bola = Sphere("Bola", new Vector3(-6f, 2f, 0f), 0.5f);
		bola.AddComponent<Rigidbody>();
		bola.AddComponent<addForce>().force = new Vector3(15f, 0f, 0f);
		segueObjeto s = Sphere("Segue", Vector3.zero, 0.3f).AddComponent<segueObjeto>();
		s.objeto = bola.transform;
		s.dist = 1f;
		segueObjeto sx = Sphere("SegueX", new Vector3(0f, -5f, 0f), 0.3f).AddComponent<segueObjeto>();
		sx.objeto = bola.transform;
		sx.colado = false;
		// SegueX follows the ball only on x and is not attached to it.
		sx.eixos = new[] { true, false, false };

		ParticleSystem ps = Parts("Faisca", new Vector3(3f, -2f, 0f));
		ps.loop = false;
		ps.duration = ps.startLifetime = 1f;
		Audio(ps.gameObject, Clip("faisca", 3f));
		randomizaPitchParticula rp = ps.gameObject.AddComponent<randomizaPitchParticula>();
		// The pitch is drawn between 0.8 and 1.2.
		rp.min = 0.8f;
		rp.max = 1.2f;
		ps.gameObject.AddComponent<autoDestroyParticula>();

		giraMesinha g = Obj("GiraMesinha").AddComponent<giraMesinha>();
		g.mesa = Cube("Mesa", Vector3.zero, new Vector3(2f, 0.2f, 1f)).transform;
		g.pivos = new Transform[3];
		for (int i = 0; i < 3; i++) {
			g.pivos[i] = Obj("PivoMesa" + i, new Vector3(4f + 2f * i, 3f, 0f)).transform;
			// Pivots sit at x 4, 6 and 8, turned 0°, 30° and 60°.
			g.pivos[i].rotation = Quaternion.Euler(0f, 0f, 30f * i);
		}
	}

	static void SceneTesteXML() {
		Cam();
		Obj("TesteXML").AddComponent<testeXML>().t = Text("Texto", "", Vector3.zero);
	}

	static void SceneXmlteste2() {
		Cam();
		xmlteste2 x = Obj("XmlTeste2").AddComponent<xmlteste2>();
		x.botoes = new TextMesh[3];
		x.labels = new TextMesh[3];
		for (int i = 0; i < 3; i++) {
			// Rows at y 2, 1 and 0, with buttons at x -4 and labels at x 3.
			x.botoes[i] = Text("b" + i, "", new Vector3(-4f, 2f - i, 0f));
			x.labels[i] = Text("l" + i, "", new Vector3(3f, 2f - i, 0f));
		}
	}

	static void SceneMenuTeste() {
		Cam();
		GameObject b = Cube("Botao", Vector3.zero, new Vector3(3f, 0.5f, 0.1f));
		Text("Rotulo", "", new Vector3(0f, 0f, -0.1f), b.transform);
		b.AddComponent<botaoMenuTeste>();
		Obj("MenuTeste").AddComponent<menuTeste>().botao = Prefab(b);
	}

	static void SceneTesteMain() {
		Cam();
		Obj("TesteMain").AddComponent<testeMain>();
	}
}
