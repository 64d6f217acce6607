/*
 * These tests drive more minigame scenes through Play.Start and Play.Do, but they look up live
 * objects themselves. Go returns the first active scene object that matches a predicate, and
 * Find<T> returns the component T from such an object. At turns a transform's world position into
 * "x y" screen text through Camera.main, ready to put into tap, down and move commands.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CopoMoedaToLigaPontoTests {
	static GameObject Go(Func<GameObject, bool> match) {
		foreach (GameObject g in Engine.SceneObjects) if (g.activeInHierarchy && match(g)) return g;
		return null;
	}
	/// <summary>
	/// When no active object has T, Go returns null, so Find&lt;T&gt; throws a
	/// NullReferenceException.
	/// </summary>
	static T Find<T>() where T : Component { return Go(g => g.GetComponent<T>() != null).GetComponent<T>(); }
	/// <summary>
	/// The screen z is dropped; only x and y go into the command text.
	/// </summary>
	static string At(Transform t) { Vector3 s = Camera.main.WorldToScreenPoint(t.position); return s.x + " " + s.y; }

	[Theory]
	[InlineData(1f)]
	[InlineData(3f)]
	public void CopoMoedaTapOnTheCoinsCupWinsAtEveryLevel(float level) {
		Play.Start("copoMoeda");
		// gameLevel is set right after Start, before any time passes.
		mainController.m.gameLevel = level;
		Play.Do("wait 9", "tap 400 20", "tap moeda", "wait 0.5");
		Assert.Contains("Score: 1", Play.Show());
		Transform moeda = Play.Find("moeda").transform, copo = Find<copoMoeda>().copos[Find<copoMoeda>().parentMoeda];
		// The cup's bottom must lie above the coin's top. For example, a cup at y 2 with z scale 1
		// has its bottom at 1.5, and a coin at y 1 with y scale 0.2 has its top at 1.1, so the
		// check passes.
		Assert.True(copo.position.y - copo.lossyScale.z / 2f > moeda.position.y + moeda.lossyScale.y / 2f);
	}

	[Fact]
	public void CortaFioCuttingEachFlashedWireWins() {
		Play.Start("cortaFio");
		Play.Do("wait 6.3", "tap 1", "wait 1.3", "tap 0", "wait 1.5");
		Assert.Contains("Score: 1", Play.Show());
	}

	[Theory]
	[InlineData(true, "Score: 1")]
	[InlineData(false, "Vidas: 3")]
	public void DancaOuNaoMatchingTheRivalAtTheEndWins(bool imitar, string result) {
		Play.Start("dancaOuNao");
		Play.Do("wait 9.5");
		// The condition is true when "both frogs play danca" differs from imitar. For example,
		// with both dancing and imitar false, true != false holds, so the test taps.
		if (Go(g => g.name == "sapo0").animation.IsPlaying("danca") == Go(g => g.name == "sapo1").animation.IsPlaying("danca") != imitar) Play.Do("tap 400 240");
		Play.Do("wait 1");
		Assert.Contains(result, Play.Show());
	}

	[Fact]
	public void EstouraCorPoppingTheAskedColourWins() {
		Play.Start("estouraCor");
		Play.Do("wait 4");
		estouraCor e = Find<estouraCor>();
		int k = 0;
		while (XmlMan.LoadLabel(3, k) != Go(g => g.name == "dica").GetComponent<TextMesh>().text) k++;
		// The clones must form exactly 8 colour groups in which every balloon has the same tag.
		Assert.Equal(8, Engine.SceneObjects.Where(g => g.name == "balao(Clone)").GroupBy(g => g.renderer.material.color).Count(g => g.Select(b => b.tag).Distinct().Count() == 1));
		for (int i = 0; i < 70; i++) {
			// Only balloons above the bottom tenth of the viewport are tapped; otherwise the test
			// waits 0.1 s, for up to 70 rounds.
			GameObject b = Go(g => g.tag == e.cores[k] && Camera.main.WorldToViewportPoint(g.transform.position).y > 0.1f);
			Play.Do(b == null ? "wait 0.1" : "tap " + At(b.transform));
		}
		Assert.Contains("Score: 1", Play.Show());
	}

	[Fact]
	public void FerroDePassarDraggingTheIronAlongTheTrousersWins() {
		Play.Start("ferroDePassar");
		Play.Do("wait 5", "down 400 200", "move 540 200", "up", "down 275 282", "move 450 282", "move 540 282", "wait 0.5");
		Assert.Contains("Score: 1", Play.Show());
	}

	[Fact]
	public void FormaParAWrongPairClearsAndTheMatchingPairWins() {
		Play.Start("formaPar");
		Play.Do("wait 5");
		Transform roda = Find<rodaComSelecao>().transform, a = null, b = null;
		// Finds two different wheel items that share a texture; if several pairs match, the last
		// one found is used.
		foreach (Transform t in roda) foreach (Transform u in roda) if (t != u && t.renderer.material.mainTexture == u.renderer.material.mainTexture) { a = t; b = u; }
		foreach (Transform t in roda) if (t != a && t != b) Play.Do("tap " + At(t));
		Assert.Equal(Color.white, a.renderer.material.color);
		Play.Do("tap " + At(a));
		Play.Do("tap " + At(b), "wait 0.5");
		Assert.Contains("Score: 1", Play.Show());
	}

	[Theory]
	[InlineData(0.35f, "Score: 1")]
	[InlineData(-0.3f, "Vidas: 3")]
	public void FrogJumpTapInTheGoodZoneWins(float x, string result) {
		Play.Start("frogJump");
		Play.Do("wait 4.5");
		Transform ponteiro = Go(g => g.name == "ponteiro").transform;
		while (Mathf.Abs(ponteiro.localPosition.x - x) > 0.05f) Play.Do("wait 0.03");
		Play.Do("tap 400 240", "wait 1.2");
		Assert.Contains(result, Play.Show());
	}

	[Fact]
	public void LigaPontoTracingThePolygonInOneStrokeWins() {
		Play.Start("ligaPonto");
		Play.Do("wait 5");
		Transform[] p = Find<ligaPonto>().pontos;
		// A short stroke from p[0] to p[1] is lifted first; only the second, full stroke traces
		// the polygon.
		Play.Do("down " + At(p[0]), "move " + At(p[1]), "up", "wait 0.1", "down " + At(p[0]));
		// i % p.Length ends back on p[0]: with four points the moves go to p1, p2, p3 and then p0,
		// which closes the shape.
		for (int i = 1; i <= p.Length; i++) Play.Do("move " + At(p[i % p.Length]));
		Play.Do("wait 0.5");
		Assert.Contains("Score: 1", Play.Show());
	}
}
