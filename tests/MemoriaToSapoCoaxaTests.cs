/*
 * Drives five minigame scenes with scripted input and checks the text shown at the end. A win must
 * show "Score: 1". A loss must show "Vidas: 3", one below the four lives other tests see when a
 * run starts. Each case is a single string of commands split on '|' and run in order, so its waits
 * and taps are tied to the scene's timing and to screen coordinates.
 */
using UnityEngine;
using Xunit;

public class MemoriaToSapoCoaxaTests {
	/// <summary>
	/// Start comes before Do so the commands act on the newly started scene. Only the text after
	/// the last command is returned, so an outcome shown earlier and then replaced would not be
	/// seen.
	/// </summary>
	static string Seen(string scene, string commands) {
		Play.Start(scene);
		Play.Do(commands.Split('|'));
		return Play.Show();
	}

	/// <summary>
	/// The winning case begins with a tap at 400 240 before any card. The losing case taps only two
	/// cards and then waits 7 seconds, so no further input comes before the timer ends.
	/// </summary>
	[Theory]
	[InlineData("wait 6.5|tap 400 240|tap 227 336|tap 227 144|wait 1|tap 227 336|tap 573 336|wait 0.3|tap 227 144|tap 400 144|wait 0.3|tap 400 336|tap 573 144|wait 1", "Score: 1")]
	[InlineData("wait 6.5|tap 227 336|tap 400 144|wait 7", "Vidas: 3")]
	public void MemoriaFindingEveryPairWinsAndTimeOutLoses(string commands, string seen) {
		Assert.Contains(seen, Seen("memoria", commands));
	}

	[Theory]
	[InlineData("wait 1|tap 400 240|wait 1.7|tap 400 240|wait 0.2|tap 400 240|wait 1.5", "Score: 1")]
	[InlineData("wait 4", "Vidas: 3")]
	public void MineiroJumpingTheGapWinsAndRidingIntoItLoses(string commands, string seen) {
		Assert.Contains(seen, Seen("mineiro", commands));
	}

	[Theory]
	[InlineData("wait 1.5|tap 200 100|down 400 365|move 460 300|move 525 240|up|wait 3", "Score: 1")]
	[InlineData("wait 6.5", "Vidas: 3")]
	public void PataGatoCatchingTheFishWinsAndTimeOutLoses(string commands, string seen) {
		Assert.Contains(seen, Seen("pataGato", commands));
	}

	[Fact]
	public void PataGatoTouchingWhatIsNoFishCatchesNothing() {
		Play.Start("pataGato");
		// The trigger cube stands in the play area as something other than the fish. The drag
		// pauses at 400 300 for half a second before following the same path as the winning case,
		// and the run must still end with "Score: 1".
		GameObject pedra = GameObject.CreatePrimitive(PrimitiveType.Cube);
		pedra.transform.position = new Vector3(0f, 1f, 0f);
		pedra.collider.isTrigger = true;
		Play.Do("wait 1.5|tap 200 100|down 400 365|move 400 300|wait 0.5|move 460 300|move 525 240|up|wait 3".Split('|'));
		Assert.Contains("Score: 1", Play.Show());
	}

	[Theory]
	[InlineData("wait 2|tap 400 240|wait 2.5|tap 400 240|wait 0.5|tap 400 240|wait 1", "Score: 1")]
	[InlineData("wait 4.2|tap 400 240|wait 1", "Vidas: 3")]
	[InlineData("wait 10.5", "Vidas: 3")]
	public void TravessiaReachingTheBankWinsAndAPiranhaOrTimeOutLoses(string commands, string seen) {
		Assert.Contains(seen, Seen("travessia", commands));
	}

	/// <summary>
	/// Frogs are tapped by object name, not by coordinates. The win needs exactly the order sapo2,
	/// sapo0, sapo1, sapo3. The losing case starts later and taps sapo0 twice.
	/// </summary>
	[Theory]
	[InlineData("wait 4.5|tap sapo2|wait 1|tap sapo0|wait 0.5|tap sapo1|wait 0.5|tap sapo3|wait 0.5", "Score: 1")]
	[InlineData("wait 5.5|tap sapo0|wait 0.5|tap sapo0|wait 0.5", "Vidas: 3")]
	public void SapoCoaxaRepeatingTheCroaksWinsAndAWrongFrogLoses(string commands, string seen) {
		Assert.Contains(seen, Seen("sapoCoaxa", commands));
	}
}
