/*
 * A scene with no game logic must, within three seconds, report the plane out and show four lives.
 */
using UnityEngine;
using Xunit;

public class RunTests {
	[Fact]
	public void SceneWithoutLogicStartsThePlaneAndHud() {
		Play.Start("inicializadorDeCena");
		Play.Do("wait 3");
		Assert.True(mainController.PlanoFora());
		Assert.Contains("Vidas: 4", Play.Show());
	}
}
