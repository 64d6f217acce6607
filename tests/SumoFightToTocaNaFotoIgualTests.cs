/*
 * Plays four minigames with scripted input, expecting "Score: 1" on a win and "Vidas: 3" on a
 * loss. Some outcomes are polled for, because when they arrive depends on the game.
 */
using UnityEngine;
using Xunit;

public class SumoFightToTocaNaFotoIgualTests {
	/// <summary>
	/// Repeats the commands at most the given number of times and stops once the text appears. The
	/// final assert fails if it never appears.
	/// </summary>
	static void Until(string seen, int times, params string[] commands) {
		for (int i = 0; i < times && !Play.Show().Contains(seen); i++) Play.Do(commands);
		Assert.Contains(seen, Play.Show());
	}

	[Theory, InlineData(true, "Score: 1"), InlineData(false, "Vidas: 3")]
	public void SumoFightFastTapsPushTheOtherOut(bool taps, string seen) {
		Play.Start("sumoFight");
		Play.Do("tap 400 240", "wait 1.8");
		// Taps at 0.1 s intervals must win within 30 rounds. Idle waits instead must lose.
		Until(seen, 30, taps ? "tap 400 240" : "wait 0.07", "wait 0.1");
	}

	[Theory, InlineData("wait 0.9", "Score: 1"), InlineData("wait 0.3", "Vidas: 3")]
	public void SumoManBreaksTheWallOnlyInTheGoodZone(string wait, string seen) {
		Play.Start("sumoMan");
		Play.Do(wait, "tap 400 240");
		Until(seen, 10, "wait 0.1");
		// The broken-wall clone exists only after a win.
		Assert.Equal(seen == "Score: 1", Play.Find("muroQuebrado1(Clone)") != null);
	}

	[Theory, InlineData(200, "Score: 1"), InlineData(0, "Vidas: 3")]
	public void TiltBallEndsInTheHoleSteeredTo(int y, string seen) {
		Play.Start("tiltBall");
		Play.Do("wait 1", "tap 720 72", "down 84 84", "move 84 " + y, "wait 1.5");
		Assert.Contains(seen, Play.Show());
	}

	[Theory, InlineData(true, "Score: 1"), InlineData(false, "Vidas: 3")]
	public void TocaNaFotoIgualWinsWhenTheTopFigureMatches(bool match, string seen) {
		Play.Start("tocaNaFotoIgual");
		Play.Do("tap 400 240", "wait 3.5");
		Transform roda = Play.Find("roda").transform;
		Texture alvo = Play.Find("figuraAlvo").renderer.sharedMaterial.mainTexture;
		// Polls every 0.03 s, up to 90 times, until the highest figure on the wheel does or does
		// not show the target texture, as the case requires. The tap after the loop then decides
		// the result.
		for (int i = 0; i < 90; i++) {
			Transform top = roda.GetChild(0);
			foreach (Transform f in roda) if (f.position.y > top.position.y) top = f;
			if ((top.renderer.sharedMaterial.mainTexture == alvo) == match) break;
			Play.Do("wait 0.03");
		}
		Play.Do("tap 400 240", "wait 1");
		Assert.Contains(seen, Play.Show());
	}
}
