/*
 * Checks generated mazes, the picture scroller, scene effects and the small test scenes through
 * their visible results. AssertMaze turns wall positions into grid edges in the floor's own frame.
 * It then checks that every wall is unique, the border is closed, the number of walls matches a
 * spanning tree, and every cell can be reached. The scroller test swaps in MenuSpy so that each
 * reported picture index can be compared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class OtherTests {
	static IEnumerable<Transform> Tree(Transform t) { return new[] { t }.Concat(t.Cast<Transform>().SelectMany(Tree)); }

	/// <summary>The maze on the floor (read in the turning floor's frame) is closed all round and
	/// perfect: as many inner walls as a spanning tree leaves, and every cell reached.</summary>
	static Transform AssertMaze() {
		geradorDeLabirinto g = Play.Find("Labirinto").GetComponent<geradorDeLabirinto>();
		// chao is a private field, so it is read by reflection. Every wall position is then
		// measured relative to it.
		Transform chao = (Transform)typeof(geradorDeLabirinto).GetField("chao", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(g);
		int w = (int)g.size.x, h = (int)g.size.y;
		List<(int, int, bool)> walls = new List<(int, int, bool)>();
		// Skip(1) drops the floor itself. Only rendered descendants count as walls, leaving out
		// the start and end markers.
		foreach (Transform t in Tree(chao).Skip(1).Where(t => t.renderer != null && !t.name.EndsWith("PosSphere"))) {
			// Undoing the floor's rotation and offset puts each wall in the floor's own frame, so
			// the check still holds while the floor turns.
			Vector3 p = Quaternion.Inverse(chao.rotation) * (t.position - chao.position);
			// Shifting by half the size puts cell corners on integers 0..w and 0..h. A wall whose
			// u is near n + 0.5 spans cell n along x and lies on grid line v. For example, with w
			// 4 a wall at local x 0.5 gives u 2.5, so it is recorded as (2, v, true).
			float u = p.x + w / 2f, v = p.z + h / 2f;
			bool horiz = Mathf.Abs(u - Mathf.FloorToInt(u) - 0.5f) < 0.01f;
			walls.Add(horiz ? (Mathf.FloorToInt(u), Mathf.RoundToInt(v), true) : (Mathf.RoundToInt(u), Mathf.FloorToInt(v), false));
		}
		Assert.Equal(walls.Count, walls.Distinct().Count());
		for (int i = 0; i < w; i++) { Assert.Contains((i, 0, true), walls); Assert.Contains((i, h, true), walls); }
		for (int j = 0; j < h; j++) { Assert.Contains((0, j, false), walls); Assert.Contains((w, j, false), walls); }
		// A closed w×h grid has 2w+2h border walls and w(h−1)+(w−1)h inner walls. A perfect maze
		// opens exactly w·h−1 of the inner walls. For 3×2 that gives 10 + 3 + 4 − 5 = 12 walls.
		Assert.Equal(2 * w + 2 * h + w * (h - 1) + (w - 1) * h - (w * h - 1), walls.Count);
		// Breadth-first search from (0,0) that steps only where no wall lies between two cells.
		// The wall towards +x is the vertical one at x+1, and the wall towards +z is the
		// horizontal one at z+1. The border walls checked above keep the search inside the grid.
		HashSet<(int, int)> seen = new HashSet<(int, int)> { (0, 0) };
		Queue<(int, int)> q = new Queue<(int, int)>(seen);
		while (q.Count > 0) {
			(int x, int z) = q.Dequeue();
			foreach ((int dx, int dz, (int, int, bool) wall) in new[] { (1, 0, (x + 1, z, false)), (-1, 0, (x, z, false)), (0, 1, (x, z + 1, true)), (0, -1, (x, z, true)) })
				if (!walls.Contains(wall) && seen.Add((x + dx, z + dz))) q.Enqueue((x + dx, z + dz));
		}
		Assert.Equal(w * h, seen.Count);
		return chao;
	}

	[Fact]
	public void MazesAreClosedPerfectAndRebuilt() {
		Play.Start("labirinto");
		Play.Do("wait 1");
		Transform chao = AssertMaze();
		Quaternion turned = chao.rotation;
		Play.Do("wait 1");
		// The floor must have turned during the second wait. A tap must destroy it (destroyed
		// Unity objects compare equal to null) and build a new maze that passes the same checks.
		Assert.NotEqual(turned, chao.rotation);
		Play.Do("tap 400 240");
		Assert.True(chao == null);
		AssertMaze();

		Play.Start("labirintoCustom");
		Play.Do("wait 1");
		chao = AssertMaze();
		// Skip(2) leaves out the floor and its first child. Every other descendant must sit at
		// height 0.5.
		Assert.All(Tree(chao).Skip(2), t => Assert.Equal(0.5f, t.position.y, 3));
		Assert.Equal(Color.blue, Play.Find("initPosSphere").renderer.material.color);
		Assert.Equal(Color.blue, Play.Find("fimPosSphere").renderer.material.color);

		Play.Start("labirintoOLD");
		Play.Do("wait 1");
		GameObject floor = Play.Find("Chao(Clone)");
		Assert.Contains(Engine.SceneObjects, g => g.name == "Parede(Clone)");
		Play.Do("key escape", "wait 1");
		Assert.True(floor == null);
		Assert.NotNull(Play.Find("Chao(Clone)"));
		// A maze wider than tall is cut across more than once; every cut down its length leaves a passage.
		geradorDeLabirintoOLD old = Play.Find("Labirinto").GetComponent<geradorDeLabirintoOLD>();
		Func<IEnumerable<Transform>> paredes = () => Engine.SceneObjects.Where(g => g.name == "Parede(Clone)").Select(g => g.transform);
		old.size = new Vector2(12f, 6f);
		old.NovoLabirinto();
		Assert.True(paredes().Where(t => Mathf.Abs((t.rotation * Vector3.right).x) > 0.9f).Select(t => t.position.z).Distinct().Count() > 1);
		// Each of ten rebuilds of a 2×2 maze may raise the count of Parede clones by at most one
		// over the previous build.
		old.size = new Vector2(2f, 2f);
		for (int i = 0; i < 10; i++) {
			int antes = paredes().Count();
			old.NovoLabirinto();
			Assert.True(paredes().Count() - antes < 2);
		}
	}

	[Fact]
	public void PictureRowSnapsToTheDraggedPictureAndReportsIt() {
		Play.Start("imgScroller");
		ImgScroller sc = Play.Find("5").GetComponent<ImgScroller>();
		// The spy replaces the scroller's menu, so every report from scroller 5 is recorded as
		// "5:index".
		MenuSpy spy = sc.menuPai.gameObject.AddComponent<MenuSpy>();
		sc.menuPai = spy;
		Func<int, float> x = i => Play.Find("fig" + i).transform.position.x;
		Play.Do("wait 1", "down 400 240", "move 430 240", "move 460 240", "up", "wait 1");
		// A 60-pixel drag to the right moves from picture 0 to 2, leaving picture 2 centred at x 0
		// and picture 1 three units away. The 10-pixel drag and the drag at y 60 leave picture 2
		// centred and produce no report.
		Assert.Equal(2, sc.index);
		Assert.Equal(0f, x(2), 3);
		Assert.Equal(3f, x(1), 3);
		Play.Do("down 400 240", "move 410 240", "up", "wait 1", "down 400 60", "move 430 60", "move 460 60", "up", "wait 1");
		Assert.Equal(0f, x(2), 3);
		Play.Do("down 400 240", "move 370 240", "up", "wait 1");
		Assert.Equal(0f, x(1), 3);
		Assert.True(Play.Find("fig1").transform.localScale.x > Play.Find("fig2").transform.localScale.x);
		// A 30-pixel drag to the left had moved to picture 1. A 90-pixel drag to the right now
		// reaches 4, three pictures further on, and only 4 is reported.
		Play.Do("down 400 240", "move 430 240", "move 460 240", "move 490 240", "up", "wait 1");
		Assert.Equal(4, sc.index);
		Assert.Equal(0f, x(4), 3);
		Assert.Equal(new[] { "5:0", "5:2", "5:1", "5:4" }, spy.got);
	}

	[Fact]
	public void EffectsDriftFollowPushAndClearAway() {
		Play.Start("efeitos");
		Play.Do("wait 1");
		Transform bola = Play.Find("Bola").transform, mesa = Play.Find("Mesa").transform;
		Assert.True(bola.position.x > -6f);
		// One unit above the ball, and a copy of only its x at the fixed height −5.
		Assert.Equal(bola.position + Vector3.up, Play.Find("Segue").transform.position);
		Assert.Equal(new Vector3(bola.position.x, -5f, 0f), Play.Find("SegueX").transform.position);
		Assert.Contains(Engine.SceneObjects, g => g.name.StartsWith("PivoMesa") && g.transform.position == mesa.position && g.transform.eulerAngles == mesa.eulerAngles);
		Assert.True(Play.Find("Fundo").renderer.material.mainTextureOffset.x > 0.09f);
		Assert.True(Play.Find("Caixa").transform.position.y > -2f);
		AudioSource som = Play.Find("Faisca").audio;
		// The spark sound must be playing with a pitch within 0.8..1.2 that is not exactly 1.
		Assert.True(som.isPlaying && som.pitch >= 0.8f && som.pitch <= 1.2f && som.pitch != 1f);
		Play.Do("wait 5");
		// Caixa and Faisca are gone after six seconds. After 20 more, exactly five particles must
		// remain, all within x −15..10, and at least one of them left of x 9.
		Assert.Null(Play.Find("Caixa"));
		Assert.Null(Play.Find("Faisca"));
		Play.Do("wait 20");
		IEnumerable<float> xs = Engine.SceneObjects.Where(g => g.name == "Particula(Clone)").Select(g => g.transform.position.x);
		Assert.Equal(5, xs.Count());
		Assert.All(xs, x => Assert.InRange(x, -15f, 10f));
		Assert.Contains(xs, x => x < 9f);
	}

	[Fact]
	public void TestScenesSwitchLanguageReloadTextsListScenesAndMakeTheController() {
		Play.Start("testeXML");
		// Each tap switches the language and reloads the text: first English, then Portuguese.
		Play.Do("wait 1", "tap 400 240");
		Assert.Contains("Texto: Hello! Tap to change the language.", Play.Show());
		Play.Do("tap 400 240");
		Assert.Contains("Texto: Olá! Toque para trocar o idioma.", Play.Show());

		Play.Start("xmlteste2");
		Play.Do("wait 1");
		Assert.DoesNotContain("b0:", Play.Show());
		Play.Do("tap 400 240");
		Assert.Contains("b2: Credits\nl2: Options", Play.Show());

		Play.Start("menuTeste");
		// After these taps the label shows game 36 and the list holds the single entry 2. Tapping
		// again empties the list.
		Play.Do("wait 1", "tap 50 20", "tap 400 322");
		Assert.Contains("Rotulo: Jogo: 36", Play.Show());
		Assert.Equal(new object[] { 2 }, Play.Find("MenuTeste").GetComponent<menuTeste>().jogos);
		Play.Do("tap 400 322");
		Assert.Empty(Play.Find("MenuTeste").GetComponent<menuTeste>().jogos);

		Play.Start("testeMain");
		Play.Do("wait 1");
		Assert.Contains("Vidas: 4", Play.Show());
		// testeMain starts a run at level 1 with four lives.
		Assert.Equal(1f, mainController.GetLevel());
	}
}
