/*
 * Tests small components on their own, each built from bare GameObjects in a freshly reset engine.
 * It covers the shuffle bag's draws, the gauge's zone layout and stop check, the order and shape
 * of the generated polygon, and the text scroller's steps and reports. MenuSpy stands in for a
 * menu and records the "code:index" reports so the tests can compare them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A menu that records what its controls report.</summary>
public class MenuSpy : Menu {
	/// <summary>
	/// Each scroller report is stored as "code:index". The other handlers ignore their input.
	/// </summary>
	public List<string> got = new List<string>();
	public override void TratarImgScroller(int cod, int index) { got.Add(cod + ":" + index); }
	public override void TratarBotao(int cod) { }
	public override void TratarRadio(int grupo, int codRadio) { }
	public override void TratarCheck(int cod, bool isChecked) { }
	public override void TratarSlider(int cod, float val) { }
}

public class PartsTests {
	public PartsTests() {
		// xUnit builds a new instance for each test, so every test starts from a reset engine with
		// random seed 1.
		Engine.Reset();
		UnityEngine.Random.seed = 1;
	}

	[Fact]
	public void ShuffleBagDrawsEveryCopyOnceThenRefills() {
		ShuffleBag<string> bag = new ShuffleBag<string>();
		// An empty bag returns null. With "a" added twice and "b" once, every round of three draws
		// must hold exactly those copies, and the ten rounds must not all come out in the same
		// order.
		Assert.Null(bag.Get());
		bag.Add("a", 2);
		bag.Add("b", 1);
		HashSet<string> orders = new HashSet<string>();
		for (int round = 0; round < 10; round++) {
			string[] draw = { bag.Get(), bag.Get(), bag.Get() };
			Assert.Equal(new[] { "a", "a", "b" }, draw.OrderBy(s => s));
			orders.Add(string.Concat(draw));
		}
		Assert.True(orders.Count > 1);
	}

	[Fact]
	public void GaugeLaysOutItsZonesAndHitsOnlyWhenStoppedInTheLastZone() {
		escala e = new GameObject("escala").AddComponent<escala>();
		Transform ponteiro = new GameObject("ponteiro").transform;
		ponteiro.parent = e.transform;
		Transform[] zonas = new Transform[3];
		for (int i = 0; i < 3; i++) (zonas[i] = new GameObject("zona" + i).transform).parent = e.transform;
		Assert.False(e.AcertouPositBoa());
		foreach ((int steps, bool hit) in new[] { (9, true), (5, false), (12, true), (16, false) }) {
			// Zones 0.5, 0.25 and 0.25 wide with speed 1: the pointer ping-pongs over 0..1,
			// shifted by −0.5. After 9 steps it is at 0.4, inside the last zone (0.25..0.5), which
			// is a hit. After 5 steps it is at 0, a miss. After 12 steps it is at 0.3, a hit.
			// After 16 steps it is at −0.1, a miss.
			e.Init(new[] { 0.5f, 0.25f, 0.25f }, 1f);
			for (int i = 0; i < steps; i++) Engine.Step(0.1f);
			Assert.False(e.AcertouPositBoa());
			e.Parar();
			// The hit is read one step after Parar. The pointer check below requires that this
			// step does not move the pointer.
			Engine.Step(0.1f);
			Assert.Equal(hit, e.AcertouPositBoa());
			Assert.Equal(Mathf.PingPong(steps * 0.1f, 1f) - 0.5f, ponteiro.localPosition.x, 3);
			Assert.Equal(hit, ponteiro.localPosition.x >= zonas[2].localPosition.x - zonas[2].localScale.x / 2f);
		}
		Assert.Equal(new[] { -0.25f, 0.125f, 0.375f }, zonas.Select(z => z.localPosition.x));
		Assert.Equal(new[] { 0.5f, 0.25f, 0.25f }, zonas.Select(z => z.localScale.x));
	}

	static bool Cross(Vector3 a, Vector3 b, Vector3 c, Vector3 d) {
		// side is the cross product in the x–z plane. Two segments cross only when each one's
		// endpoints lie strictly on opposite sides of the other, so touching or shared endpoints
		// do not count.
		Func<Vector3, Vector3, Vector3, float> side = (p, q, r) => (q.x - p.x) * (r.z - p.z) - (q.z - p.z) * (r.x - p.x);
		return side(a, b, c) * side(a, b, d) < 0f && side(c, d, a) * side(c, d, b) < 0f;
	}

	[Fact]
	public void PolygonGoesLeftToRightAboveThenBackBelowWithoutCrossing() {
		GameObject ponto = new GameObject("ponto");
		ponto.AddComponent<LineRenderer>();
		PolyFactory pf = new GameObject("area").AddComponent<PolyFactory>();
		pf.ponto = Engine.MakeAsset(ponto);
		pf.transform.position = new Vector3(2f, 0f, 1f);
		pf.transform.localScale = new Vector3(10f, 1f, 6f);
		for (int n = 3; n <= 12; n++) {
			Vector3[] p = pf.GeraTwoPeasantsPoly(n).Select(t => t.position).ToArray();
			Assert.Equal(n, p.Length);
			Assert.All(p, v => Assert.True(Mathf.Abs(v.x - 2f) <= 5f && Mathf.Abs(v.z - 1f) <= 3f));
			// r is the rightmost point. Points 1..r−1 must lie left of the chord from p0 to pr,
			// and the later points must lie right of it. x must rise up to r and fall after it.
			int r = Array.IndexOf(p, p.OrderBy(v => v.x).Last());
			Assert.Equal(p.Min(v => v.x), p[0].x);
			for (int i = 1; i < p.Length; i++) {
				bool above = (p[r].x - p[0].x) * (p[i].z - p[0].z) - (p[r].z - p[0].z) * (p[i].x - p[0].x) > 0f;
				if (i != r) Assert.Equal(i < r, above);
				Assert.True(i <= r ? p[i].x > p[i - 1].x : p[i].x < p[i - 1].x);
			}
			// Non-adjacent edges must never cross. The (j+1)%n check skips the last edge against
			// the first, because they share p0.
			for (int i = 0; i < n; i++)
				for (int j = i + 2; j < n; j++)
					if ((j + 1) % n != i) Assert.False(Cross(p[i], p[(i + 1) % n], p[j], p[(j + 1) % n]));
		}
	}

	[Fact]
	public void TextScrollerStepsWrapsAndTellsTheMenuOnlyOnATap() {
		XmlMan.LoadLang(XmlMan.Lang.en);
		Camera cam = new GameObject("cam").AddComponent<Camera>();
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0f, 0f, -10f);
		MenuSpy menu = new GameObject("menu").AddComponent<MenuSpy>();
		GameObject b = GameObject.CreatePrimitive(PrimitiveType.Cube);
		b.name = "11";
		b.tag = "ElementoGUI";
		b.transform.parent = menu.transform;
		new GameObject("rotulo").AddComponent<TextMesh>().transform.parent = b.transform;
		TextScroller scr = b.AddComponent<TextScroller>();
		scr.txtFromXml = true;
		// Index 1 shows Português. Each down–up tap then moves to 2, 0 and 1, wrapping after 2.
		// Only the taps are reported to the parent menu, never SetIndex.
		scr.SetIndex(1);
		Engine.Step();
		List<string> shown = new List<string> { b.transform.GetChild(0).GetComponent<TextMesh>().text };
		for (int i = 0; i < 3; i++) {
			Engine.Down(400f, 240f); Engine.Step();
			Engine.Up(); Engine.Step();
			shown.Add(b.transform.GetChild(0).GetComponent<TextMesh>().text);
		}
		Assert.Equal(new[] { "Português", "Español", "English", "Português" }, shown);
		Assert.Equal(new[] { "11:2", "11:0", "11:1" }, menu.got);
	}
}
