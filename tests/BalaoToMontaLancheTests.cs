/*
 * Each test loads one minigame scene with Play.Start and drives it with Play.Do steps: waits, taps
 * at screen coordinates or on named objects, and finger down, move and up. It then checks the text
 * from Play.Show for "Score: 1" or "Vidas: 3". Line and Drag build finger paths from positions
 * that At reads through Host.ScreenPoint, so a path follows wherever the scene placed its objects.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BalaoToMontaLancheTests {
	static Vector3 At(string name) { return Host.ScreenPoint(name); }
	/// <summary>A finger down at the first point, moved through the others, then lifted.</summary>
	static void Drag(params Vector3[] p) {
		// p must hold at least one point: an empty call throws when it reads p[0].
		Play.Do("down " + p[0].x + " " + p[0].y);
		for (int i = 1; i < p.Length; i++) Play.Do("move " + p[i].x + " " + p[i].y);
		Play.Do("up");
	}
	/// <summary>
	/// For n = 2 from (0,0) to (10,0), i / n is 0, 0.5 and 1, which gives (0,0), (5,0) and (10,0),
	/// so n + 1 points with both ends included.
	/// </summary>
	static Vector3[] Line(Vector3 a, Vector3 b, int n) {
		Vector3[] p = new Vector3[n + 1];
		for (int i = 0; i <= n; i++) p[i] = Vector3.Lerp(a, b, (float)i / n);
		return p;
	}

	[Fact]
	public void BalaoPopsOnTheThirdTapOnIt() {
		Play.Start("balao");
		// Score is still 0 after two taps on Balao; the third tap on it raises the score to 1.
		Play.Do("wait 4", "tap 50 450", "tap Balao", "tap Balao");
		Assert.Contains("Score: 0", Play.Show());
		Play.Do("tap Balao");
		Assert.Contains("Score: 1", Play.Show());
	}

	[Theory, InlineData(false, "Score: 1"), InlineData(true, "Vidas: 3")]
	public void AsaDeltaClassicWinsAtTheTimeUnlessSteeredIntoARock(bool up, string seen) {
		Play.Start("asaDelta");
		mainController.InitSet(new List<object> { "asaDelta" }, mainController.EnumGameType.Classic, 0);
		// The finger goes down at (84,84) and then either moves 120 px up (84 to 204) or only 6 px
		// sideways. The long wait then runs the round to its end.
		Play.Do("wait 4.5", "down 84 84", up ? "move 84 204" : "move 90 84", "wait 6.5");
		Assert.Contains(seen, Play.Show());
	}

	[Fact]
	public void AspiradorNozzleTakesTheScrap() {
		Play.Start("aspirador");
		Play.Do("wait 5", "tap 100 450", "tap Bocal");
		Vector3 bocal = Play.Find("Bocal").transform.position;
		// The drag is far from Bocal, and the exact Vector3 equality below requires that Bocal did
		// not move at all.
		Drag(new Vector3(600f, 100f, 0f), new Vector3(620f, 120f, 0f));
		Assert.Equal(bocal, Play.Find("Bocal").transform.position);
		// Eight equal steps take the nozzle from Bocal to a point 42 px above Papel2.
		Drag(Line(At("Bocal"), At("Papel2") + new Vector3(0f, 42f, 0f), 8));
		Assert.Contains("Score: 1", Play.Show());
	}

	[Fact]
	public void ApagaDesenhoRubbedHardFadesTheDrawing() {
		Play.Start("apagaDesenho");
		Play.Do("wait 5");
		Vector3 t = At("Traco0"), d = new Vector3(30f, 0f, 0f);
		List<Vector3> p = new List<Vector3> { At("Borracha") };
		// The path starts on Borracha and then swings 30 px right and left of Traco0 eight times,
		// 17 points in all.
		for (int i = 0; i < 8; i++) p.AddRange(new[] { t + d, t - d });
		Drag(p.ToArray());
		Assert.Contains("Score: 1", Play.Show());
	}

	[Fact]
	public void ArameRingLedAlongTheWireWinsWhileItThunders() {
		Play.Start("arame");
		Play.Do("wait 5", "tap 400 450");
		Drag(Line(At("Argola"), At("Fim"), 16));
		Assert.Contains("Score: 1", Play.Show());
		// Every object named Trovao must have last played a clip named trovao; the check passes if
		// there is no such object.
		foreach (GameObject go in Engine.SceneObjects) if (go.name == "Trovao") Assert.Equal("trovao", go.audio.lastPlayed.name);
	}

	[Theory, InlineData(20, "Score: 1"), InlineData(0, "Vidas: 3")]
	public void BracoDeFerroFastTapsWinAndTheOpponentWinsOtherwise(int taps, string seen) {
		Play.Start("bracoDeFerro");
		Play.Do("wait 2");
		for (int i = 0; i < taps; i++) Play.Do("tap 400 240");
		// After taps, "show" only reads the result; with no taps, 2.5 s pass so the opponent can
		// finish.
		Play.Do(taps > 0 ? "show" : "wait 2.5");
		Assert.Contains(seen, Play.Show());
	}

	// Random seed 1: the ask is "NOT machine", the photos a dog, a cat, then a car.
	[Theory, InlineData("wait 1.5", "Score: 1"), InlineData("wait 4.5", "Vidas: 3")]
	public void ClickFotoTapWinsOnlyWhileThePhotoFitsTheAsk(string wait, string seen) {
		Play.Start("clickFoto");
		Play.Do(wait, "tap 400 240");
		Assert.Contains("Pedido: Tap the NOT machine !", Play.Show());
		Assert.Contains(seen, Play.Show());
	}

	[Fact]
	public void MontaLancheEveryIngredientOnThePlateAndKetchupWins() {
		Play.Start("montaLanche");
		Play.Do("wait 4.5", "tap 400 460");
		// Each ingredient goes to Prato in two steps and in this order, before the ketchup and the
		// top bun.
		foreach (string n in new[] { "Pao", "Carne", "Queijo" }) Drag(Line(At(n), At("Prato"), 2));
		Play.Do("wait 1.3", "tap Catchup", "tap Catchup");
		Drag(Line(At("PaoTopo"), At("Prato"), 2));
		Assert.Contains("Score: 1", Play.Show());
	}
}
