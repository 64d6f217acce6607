/*
 * Sets up the splash and main-menu scenes in code. Each method creates game objects, attaches the
 * game's components and fills their public fields. MenuPic and MenuFader are shared builders: a
 * picture is a bare MeshRenderer whose material and texture are looked up by the object's name,
 * and a fader is a scaled GUITexture tinted one colour. SceneMainMenu first lays out nine page
 * roots. It then places buttons, labels and controls relative to those pages through small local
 * lambdas, builds the MnuInicial object last and hands it references to everything it made.
 */
using UnityEngine;

public static partial class Scenes {
	/// <summary>A picture: a renderer with its own blank material and no collider.</summary>
	static Renderer MenuPic(string name, Vector3 pos, Vector3 scale, Transform parent = null) {
		GameObject go = Obj(name, pos, parent);
		go.transform.localScale = scale;
		Renderer r = go.AddComponent<MeshRenderer>();
		r.sharedMaterial = Mat(name, Tex(name));
		return r;
	}

	/// <summary>A full-screen GUITexture fader of the given colour.</summary>
	static Fader MenuFader(Color c) {
		// GUITexture coordinates are in viewport units. A centre at (1,1) with scale 2 gives a
		// rectangle reaching one full screen in each direction, from 0 to 2 on both axes, so the
		// visible screen is always covered.
		GameObject go = Obj("Fader", new Vector3(1f, 1f, 1f));
		go.transform.localScale = new Vector3(2f, 2f, 1f);
		Fader f = go.AddComponent<Fader>();
		f.textura = go.transform;
		f.guitext = go.AddComponent<GUITexture>();
		f.guitext.texture = Tex("preto");
		f.guitext.color = c;
		return f;
	}

	static void SceneSplash() {
		Cam();
		Obj("Logo", new Vector3(0.5f, 0.5f, 0f)).AddComponent<GUITexture>().texture = Tex("logo");
		// A half-transparent black fader for the splash controller.
		Obj("Splash").AddComponent<splashControl>().bgFader = MenuFader(new Color(0f, 0f, 0f, 0.5f));
	}

	/// <summary>The main menu: nine screens (Pagina0-8) 20 units apart along x, the camera moving
	/// between them. Controls are named by their Cod; other names under the menu must not start with
	/// 't' (those are the XML labels tN). The menu object comes after the slider's, so the slider's
	/// Start (its limits) runs before the menu's, which sets its saved value.</summary>
	static void SceneMainMenu() {
		Camera cam = Cam();
		Transform[] p = new Transform[9];
		for (int i = 0; i < 9; i++) p[i] = Obj("Pagina" + i, new Vector3(20f * i, 0f, 0f)).transform;
		// Turns a page-local offset into a world position: at(2, 5, 0.5) is page 2 at x 40, plus
		// (5, 0.5), giving (45, 0.5, 0).
		System.Func<int, float, float, Vector3> at = (i, x, y) => p[i].position + new Vector3(x, y, 0f);
		System.Func<string, int, float, float, TextMesh> label = (n, i, x, y) => Text(n, "", at(i, x, y), p[i]);
		// A generic control is a 2×1 cube with a "rotulo" text 0.2 nearer on -z. That child name
		// does not start with 't', so it is not taken for an XML label.
		System.Func<string, int, float, float, GameObject> ctl = (n, i, x, y) => {
			GameObject go = Cube(n, at(i, x, y), new Vector3(2f, 1f, 0.2f), p[i]);
			go.tag = "ElementoGUI";
			Text("rotulo", "", go.transform.position + new Vector3(0f, 0f, -0.2f), go.transform);
			return go;
		};
		// The picture is 4×3 and centred at y 0.5, so it spans y -1 to 2. Sobe at 2.6 and Desc at
		// -1.6 are each 2.1 from that centre, past the 1.5 half-height plus the 0.3 half-button,
		// so neither arrow overlaps the picture.
		System.Func<string, int, Texture2D[], ImgScrollerBtn> scroller = (n, i, figs) => {
			GameObject go = Obj(n, at(i, -4f, 0.5f), p[i]);
			go.tag = "ElementoGUI";
			ImgScrollerBtn s = go.AddComponent<ImgScrollerBtn>();
			s.figuras = figs;
			s.slide = MenuPic("imagem", at(i, -4f, 0.5f), new Vector3(4f, 3f, 0.1f), go.transform);
			Cube("Sobe", at(i, -4f, 2.6f), new Vector3(1.2f, 0.6f, 0.2f), go.transform).tag = "BtnScroller";
			Cube("Desc", at(i, -4f, -1.6f), new Vector3(1.2f, 0.6f, 0.2f), go.transform).tag = "BtnScroller";
			return s;
		};
		// Each tuple is (page, code, x, y), and the button is named by its code. Codes 4, 7 and 21
		// each appear on two pages, so the same name exists under two different page parents.
		foreach ((int i, int cod, float x, float y) in new[] { (0, 0, 0f, 2f), (0, 1, 0f, 0.5f), (0, 2, 0f, -1f), (0, 3, 0f, -2.5f),
			(1, 6, 3f, -3.5f), (1, 21, -3f, -3.5f), (2, 12, -5f, -3.5f), (2, 8, 0f, -3.5f), (2, 4, 5f, -3.5f), (3, 14, -3f, -3.5f),
			(3, 13, 3f, -3.5f), (4, 4, 0f, -3.5f), (5, 15, -3f, -3.5f), (5, 7, 3f, -3.5f), (6, 16, -3f, -1f), (6, 17, 3f, -1f),
			(7, 20, 3f, -3.5f), (7, 21, -3f, -3.5f), (8, 18, 0f, 1.5f), (8, 19, 0f, 0f), (8, 7, 0f, -3.5f) })
			Button(cod.ToString(), at(i, x, y), p[i]);
		// Each tuple is (page, N, x, y) and makes the XML label tN. For example, (1, 13, 0, 3.2)
		// puts t13 at world (20, 3.2, 0) under page 1.
		foreach ((int i, int n, float x, float y) in new[] { (1, 13, 0f, 3.2f), (1, 6, 1f, 0f), (1, 7, 1f, -1f), (2, 2, 0f, 3.2f),
			(2, 3, -5f, 0.5f), (2, 4, -5f, -1f), (3, 5, 0f, 3.2f), (6, 12, 0f, 2f), (7, 17, 0f, 3.2f), (7, 7, 1f, -1f), (8, 20, 0f, 3.2f) })
			label("t" + n, i, x, y);

		GameObject cred = Obj("Creditos", p[4].position, p[4]);
		Text("t10", "", at(4, 0f, 3.2f), cred.transform);
		MenuPic("quadro", at(4, 0f, 0.5f), new Vector3(8f, 4f, 0.1f), cred.transform);
		// The mute checkbox "9" sits at x -3 on page 2. Its tick picture at -4.5 lies just beyond
		// the box's left edge at -4.
		GameObject chk = ctl("9", 2, -3f, 2f);
		MenuPic("marca", at(2, -4.5f, 2f), new Vector3(0.5f, 0.5f, 0.1f), chk.transform);
		// The slider knob is a bare object rather than a cube: its own cursor material and a 0.6
		// box collider.
		GameObject knob = Obj("10", at(2, 5f, 0.5f), p[2]);
		knob.tag = "ElementoGUI";
		knob.AddComponent<MeshRenderer>().sharedMaterial = Mat("cursor");
		knob.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.2f);
		// The knob travels from the bar's pivot to two of its widths to the left (Slider.Start): the picture covers that.
		GameObject barra = Obj("barra", knob.transform);
		barra.transform.localScale = new Vector3(2f, 0.2f, 0.1f);
		// The local x -1 is in the bar's units (x scale 2), so the picture's centre is 2 units
		// left of the knob. Its width of 2×2 = 4 spans 0 to -4.
		MenuPic("imagemBarra", barra.transform.position, new Vector3(2f, 1f, 1f), barra.transform).transform.localPosition = new Vector3(-1f, 0f, 0f);
		GameObject grp = Obj("15", at(3, 0f, 0.5f), p[3]);
		grp.tag = "ElementoGUI";
		Transform[] joys = new Transform[3], joyTexts = new Transform[3];
		for (int i = 0; i < 3; i++) {
			// The three radio buttons sit at x -5, 0 and 5 with sizes 1, 1.5 and 2. Their ticks
			// are parented to the page, not the button, so the growing button scale does not
			// enlarge them.
			GameObject r = Cube(i.ToString(), at(3, 5f * i - 5f, 0.5f), Vector3.one * (1f + 0.5f * i), grp.transform);
			r.tag = "ElementoGUI";
			(r.AddComponent<RadioButton>().tick = MenuPic("marca", at(3, 5f * i - 5f, -1.5f), new Vector3(0.5f, 0.5f, 0.1f), p[3])).enabled = false;
			label("t" + (21 + i), 3, 5f * i - 5f, 2f);
			joys[i] = r.transform;
			// One screen texture per joystick option, all inactive at first.
			GameObject g = Obj("joyGUI" + i);
			g.AddComponent<GUITexture>().texture = Tex("joystickBG");
			g.active = false;
			joyTexts[i] = g.transform;
		}

		GameObject menu = Obj("MnuInicial");
		Audio(menu);
		MnuInicial m = menu.AddComponent<MnuInicial>();
		m.telas = p;
		m.id = 0;
		m.sons = Clips("clique", "comecar", "idioma", "rolar", "recusa");
		m.corOuro = new Color(1f, 0.84f, 0f);
		m.coresBG = new[] { new Color(0f, 0f, 0f, 0f), Color.white };
		// The stripe and background are children of the camera, so they travel with it from page
		// to page. They sit 10 and 12 units ahead of it.
		m.stripe = MenuPic("Faixa", cam.transform.position + new Vector3(0f, 4.8f, 10f), new Vector3(20f, 0.8f, 0.1f), cam.transform).transform;
		m.planoBGGames = MenuPic("planoBGGames", cam.transform.position + new Vector3(0f, 0f, 12f), new Vector3(20f, 12f, 0.1f), cam.transform);
		m.planoBGGames.sharedMaterial.color = m.coresBG[0];
		m.bgFade = MenuFader(new Color(0f, 0f, 0f, 0f));
		m.scrollFases = scroller("5", 1, new[] { Tex("pacote0"), Tex("pacote1") });
		m.scrollInfini = scroller("12", 7, new[] { Tex("asaDelta") });
		m.renMedalha = MenuPic("medalha", at(1, -1.2f, 2.4f), new Vector3(0.8f, 0.8f, 0.1f), p[1]);
		// The order is fixed: four description texts for page 1 come first, then three for page 7.
		m.txtsDescript = new[] { label("descNome", 1, 1f, 2f), label("descInfo", 1, 1f, 1f), label("descMin", 1, 6f, 0f),
			label("descRecorde", 1, 6f, -1f), label("infNome", 7, 1f, 2f), label("infInfo", 7, 1f, 1f), label("infRecorde", 7, 6f, -1f) };
		m.txtsGameOver = new[] { label("fimTitulo", 5, -3f, 2.5f), label("fimRotulo", 5, -3f, 1.5f), label("fimPacote", 5, 3f, 2.5f),
			label("fimMinimo", 5, 3f, 1.5f), label("fimPontos", 5, 3f, 0.5f), label("t19", 5, -3f, 0.5f) };
		m.creds = cred.AddComponent<Creditos>();
		m.chkMute = chk.AddComponent<CheckBox>();
		m.sldBgVol = knob.AddComponent<Slider>();
		m.scrLang = ctl("11", 2, 2f, -1f).AddComponent<TextScroller>();
		m.scrLang.txtFromXml = true;
		m.radJoy = grp.AddComponent<RadioGroup>();
		m.joysticks = joys;
		m.textJoysticks = joyTexts;
		// Done last: the menu object now owns every page root built above.
		foreach (Transform t in p) t.parent = menu.transform;
	}
}
