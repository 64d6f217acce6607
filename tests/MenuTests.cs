using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {
	/// <summary>
	/// Looks through every scene object with that name and returns the first one that has a T.
	/// First throws when none does, which fails the test.
	/// </summary>
	static T Get<T>(string name) where T : class { return Engine.SceneObjects.Where(g => g.name == name).Select(g => g.GetComponent<T>()).First(c => c != null); }
	static string Txt(string name) { return Play.Find(name).GetComponent<TextMesh>().text; }
	/// <summary>The menu screen in view (screens are 20 units apart).</summary>
	static int Tela() { return Mathf.RoundToInt(Camera.main.transform.position.x / 20f); }
	/// <summary>
	/// The value is saved before the restart so the new menu reads it as if at a fresh start. The
	/// short wait gives the scene one step to apply it.
	/// </summary>
	static void Saved(string key, int val) { PlayerPrefs.SetInt(key, val); PlayerPrefs.Save(); Play.Restart("mainMenu"); Play.Do("wait 0.1"); }

	[Fact]
	public void SplashFadesInAndOutThenLoadsMenu() {
		// The fade alpha must be part way up at 0.8 s and fully opaque by 3.7 s while the splash
		// is still loaded. By 4.6 s the menu must be loaded and showing screen 0.
		Play.Start("splash");
		GUITexture f = Play.Find("Fader").guiTexture;
		Play.Do("wait 0.8");
		Assert.InRange(f.color.a, 0.05f, 0.45f);
		Play.Do("wait 2.9");
		Assert.Equal(1f, f.color.a);
		Assert.Equal("splash", Application.loadedLevelName);
		Play.Do("wait 0.9");
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.Equal(0, Tela());
		Assert.Contains("rotulo: Play", Play.Show());
	}

	[Fact]
	public void ButtonsReachEveryScreenCreditsAndQuit() {
		Play.Start("mainMenu");
		Renderer bg = Play.Find("planoBGGames").renderer;
		// Each entry is a button name to tap and the screen expected one second later. For
		// example, "18 1" taps 18 and expects the camera near x 20. Button 21 is tapped from
		// screen 1 and again from screen 7, and both times it must land on 8.
		foreach (string s in new[] { "0 8", "18 1", "21 8", "19 7", "21 8", "7 0", "1 2", "12 3", "14 2", "4 0", "2 4" }) {
			Play.Do("tap " + s.Split(' ')[0], "wait 1");
			Assert.Equal(int.Parse(s.Split(' ')[1]), Tela());
			if (s == "19 7") Assert.Equal(Color.white, bg.material.color);
		}
		// The walk ends on screen 4 with the background fully transparent, although it was opaque
		// white on screen 7.
		Assert.Equal(0f, bg.material.color.a);
		Assert.Contains("t10: Credits", Play.Show());
		Play.Do("tap 4", "wait 1");
		Assert.Equal(0, Tela());
		Assert.DoesNotContain("t10:", Play.Show());
		// Escape on screen 0 must bring screen 6. The following sequence (button 17, escape,
		// button 16) must end with Engine.quit set.
		Play.Do("key escape", "wait 1");
		Assert.Equal(6, Tela());
		Play.Do("tap 17", "wait 1", "key escape", "wait 1", "tap 16");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void OptionsSavedReloadTextsAndLoadAtNextStart() {
		Play.Start("mainMenu");
		// Toggles control 9, drags along y 261 from x 608 to 525, presses 11 and 12, then 0 and
		// 13. After a restart the saved state must come back: Portuguese texts, control 9's second
		// child visible, slider 10 at 0.5, radio 0 checked in group 15, only the first mark on
		// Pagina3 shown, and volume still 0.
		Play.Do("tap 1", "wait 1", "tap 9", "down 608 261", "move 525 261", "up", "tap 11", "tap 12", "wait 1", "tap 0", "tap 13", "wait 0.1");
		Assert.Contains("rotulo: Salvar", Play.Show());
		Assert.Equal(0f, AudioListener.volume);
		Play.Restart("mainMenu");
		Play.Do("wait 0.1");
		Assert.Contains("t2: Opções", Play.Show());
		Assert.Equal("Português", Play.Find("11").transform.GetChild(0).GetComponent<TextMesh>().text);
		Assert.True(Play.Find("9").transform.GetChild(1).renderer.enabled);
		Assert.Equal(0.5f, Get<Slider>("10").GetVal(), 2);
		Assert.Equal("0", Get<RadioGroup>("15").checado.name);
		Assert.Equal(new[] { true, false, false }, Engine.SceneObjects.Where(g => g.name == "marca" && g.transform.parent.name == "Pagina3").Select(g => g.renderer.enabled));
		Slider sld = Get<Slider>("10");
		Transform barra = Play.Find("imagemBarra").transform;
		// The slider's end positions must match the bar image's centre x minus and plus half its
		// world width. This is checked after the restart, so it uses the reloaded layout.
		Assert.Equal(new[] { sld.minMaxPos[0].x, sld.minMaxPos[1].x }, new[] { barra.position.x - barra.lossyScale.x / 2f, barra.position.x + barra.lossyScale.x / 2f });
		Assert.Equal(0f, AudioListener.volume);
	}

	[Fact]
	public void PackPickerShowsSavedScoresMedalAndLock() {
		Play.Start("mainMenu");
		Saved("ClassicVolumeI", 20);
		Play.Do("tap 0", "wait 1", "tap 18", "wait 1");
		Renderer medal = Play.Find("medalha").renderer, slide = Play.Find("imagem").renderer;
		Assert.Equal(new[] { "Volume I", "15", "20" }, new[] { Txt("descNome"), Txt("descMin"), Txt("descRecorde") });
		Assert.Equal(Color.black, medal.material.color);
		Play.Do("tap Desc5", "wait 1");
		Assert.Equal(new[] { "Volume II", "25", "0" }, new[] { Txt("descNome"), Txt("descMin"), Txt("descRecorde") });
		Assert.False(medal.enabled);
		Assert.Equal(Color.white, slide.material.color);
	}

	[Fact]
	public void ClassicRunLostToResultsHighScoreThenRetry() {
		Play.Start("mainMenu");
		Play.Do("tap 0", "wait 1", "tap 18", "wait 1", "tap 6", "wait 2");
		Assert.InRange(Application.loadedLevel, 2, 6);
		// Waits at most 600 one-second steps. The loop stops as soon as mainMenu is loaded again.
		for (int i = 0; i < 600 && Application.loadedLevelName != "mainMenu"; i++) Play.Do("wait 1");
		// The results appear on screen 5. The score shown must equal GetScore and must also be
		// stored as the VolumeI high score.
		Assert.Equal(5, Tela());
		Assert.Equal(new[] { "Pack", "1", "15", mainController.GetScore().ToString() },
			new[] { Txt("fimTitulo"), Txt("fimPacote"), Txt("fimMinimo"), Txt("fimPontos") });
		Assert.Equal(mainController.GetScore(), DataHandler.GetHighScore(DataHandler.EnumClassicGames.VolumeI));
		// Button 15 retries the pack: a game scene with build index 2 to 6 loads, again with four
		// lives.
		Play.Do("tap 15", "wait 2");
		Assert.InRange(Application.loadedLevel, 2, 6);
		Assert.Contains("Vidas: 4", Play.Show());
	}

	[Fact]
	public void RunWithNoGameListPlaysSceneTwoThenTheMenu() {
		Play.Start("mainMenu");
		// A null game list must still load build index 2 and then return to the menu within 30
		// one-second steps.
		mainController.InitSet(null, mainController.EnumGameType.Classic, 0);
		Play.Do("wait 1");
		Assert.Equal(2, Application.loadedLevel);
		for (int i = 0; i < 30 && Application.loadedLevelName != "mainMenu"; i++) Play.Do("wait 1");
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void EscapePausesNoResumesYesEndsTheRun() {
		Play.Start("inicializadorDeCena");
		// Escape pauses by setting timeScale near zero, and button 1 resumes at 1. After a second
		// escape, button 0 ends the run and returns to menu screen 0.
		Play.Do("wait 10", "key escape", "wait 0.1");
		Assert.Contains("Titulo: Paused\nInfo: Quit this run?", Play.Show());
		Assert.True(Time.timeScale < 0.001f);
		Play.Do("tap 1", "wait 0.5");
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("Paused", Play.Show());
		Play.Do("key escape", "wait 0.1", "tap 0", "wait 4");
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.Equal(0, Tela());
	}

	[Fact]
	public void EndlessLockedUntilVolumeIIBeatenThenPlaysAsaDelta() {
		Play.Start("mainMenu");
		// With no Volume II record, tapping 20 plays the refusal sound and turns button 12's slide
		// red. After Volume II's minimum of 25 is saved, the same taps load asaDelta.
		Play.Do("tap 0", "wait 1", "tap 19", "wait 1", "tap 20", "wait 2");
		Assert.Equal("recusa", Get<AudioSource>("MnuInicial").lastPlayed.name);
		Assert.Equal(Color.red, Get<ImgScrollerBtn>("12").slide.material.color);
		Saved("ClassicVolumeII", 25);
		Play.Do("tap 0", "wait 1", "tap 19", "wait 1", "tap 20", "wait 3");
		Assert.Equal("asaDelta", Application.loadedLevelName);
		Assert.DoesNotContain("Vidas:", Play.Show());
		for (int i = 0; i < 600 && Application.loadedLevelName != "mainMenu"; i++) Play.Do("wait 1");
		int score = mainController.GetScore();
		Assert.Equal(new[] { "Game", "Endless mode", score.ToString() }, new[] { Txt("fimTitulo"), Txt("fimRotulo"), Txt("fimPontos") });
		Assert.True(score > 0);
		Assert.Equal(score, DataHandler.GetHighScore(DataHandler.EnumInifiGames.AsaDelta));
		Assert.False(DataHandler.GetPerfect(DataHandler.EnumClassicGames.VolumeI));
	}

	[Theory]
	[InlineData(14, "recusa")]
	[InlineData(15, "comecar")]
	public void PackTwoLockedUntilPackOneBeaten(int high, string sound) {
		Play.Start("mainMenu");
		Saved("ClassicVolumeI", high);
		Play.Do("tap 0", "wait 1", "tap 18", "wait 1", "tap Desc5", "wait 1", "tap 6");
		Assert.Equal(sound, Get<AudioSource>("MnuInicial").lastPlayed.name);
		Assert.Equal(high < 15 ? Color.red : Color.white, Play.Find("imagem").renderer.material.color);
	}

	[Theory]
	[InlineData(1, 30, true)]
	[InlineData(0, 14, false)]
	public void MedalGoldWhenPerfectNoneWhenNotBeaten(int perfect, int high, bool gold) {
		Play.Start("mainMenu");
		PlayerPrefs.SetInt("ClassicPerfVolumeI", perfect);
		Saved("ClassicVolumeI", high);
		Renderer medal = Play.Find("medalha").renderer;
		Assert.Equal(gold, medal.enabled);
		if (gold) Assert.Equal(new Color(1f, 0.84f, 0f), medal.material.color);
	}

	[Fact]
	public void OptionsNotSavedWithoutButton8Or13() {
		Play.Start("mainMenu");
		// The test leaves options by button 4 without pressing 8 or 13. Volume must stay 1, and
		// after a restart control 9 must be unmarked and the label must read English.
		Play.Do("tap 1", "wait 1", "tap 9", "tap 11", "tap 4", "wait 1");
		Assert.Equal(1f, AudioListener.volume);
		Play.Restart("mainMenu");
		Play.Do("wait 0.1");
		Assert.False(Play.Find("9").transform.GetChild(1).renderer.enabled);
		Assert.Contains("rotulo: English", Play.Show());
	}
}
