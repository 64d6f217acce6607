/*
 * Runs a session of minigames as one persistent controller that is created on first use of m from
 * the Resources prefab "main" and kept across scene loads. InitSet seeds a shuffle bag of scenes
 * and loads the first one. Each minigame calls StartGame, which slides the backdrop plane out and
 * shows the HUD. It then reports its result through SetLastGame, which updates lives or score and
 * runs NextGame. NextGame raises the level and slides the plane back in, and Update then loads the
 * next scene from the bag or, once the game is over, runs EndGame. Pausing goes through the
 * MnuDialog, which answers in ReadDialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class mainController : MonoBehaviour, IDialogListener {
	/// <summary>
	/// No only resumes play. Yes aborts the run: gameType becomes None, so EndGame saves no high
	/// score, and safeLock stays true, so m will not build a new controller once this one is
	/// destroyed.
	/// </summary>
	void IDialogListener.ReadDialog(MnuDialog.EnumDialogResult result) {  
		if (result == MnuDialog.EnumDialogResult.No) {
			StartCoroutine(UnpauseGame());
			return;
		}

		if (!this.gameOver && result == MnuDialog.EnumDialogResult.Yes) {
			this.plano.position = new Vector3(0.5f, 0.5f, 0.5f);
			AudioListener.volume = 1f;
			this.gameOver = true;
			score = 0;
                	perfect = false;
			gameType = EnumGameType.None;
			safeLock = true;
			m.hudTexture.active = false;
			m.txtTimer.gameObject.active = false;
			StartCoroutine(EndGame());
		}
	}

	public enum EnumGameType {None, Classic, Infinimode, TwoPlayer, NoTime};
	public const int MAX_LVL = 3;
	public const float PAUSED_TIME = 0.00001f;

	/// <summary>
	/// Once set, the m getter creates no new instance even when M is gone. InitSet clears it, so
	/// the next session gets a fresh controller.
	/// </summary>
	private static bool safeLock = false;
	private static object lockObj = new object();
	//Componentes
	public float gameTimer = 5f; //segundos
	public float gameLevel = 1f;
	public string lvl = "balao";
	public float waitAntesJogo = 0.5f;
	public float speedText = 1f;
	public MnuDialog frPausa;
	public AudioSource bgSource; //background audio
	public TextMesh txtHint;

	private int vidas = 4;
	private bool gameOver;
	/// <summary>
	/// Plane states: "sai" slides out to the right, "reseta" parks it off the left edge, "entra"
	/// slides it in, "espera" holds it in place.
	/// </summary>
	private string estadoPlano; //sai, entra, reseta, espera
	public bool lastGame;
	public AudioClip[] sons;
	public TextMesh txtVidas;
	public TextMesh txtScore;
	private bool listaDeStrings;
	private Transform plano;
	private Transform txtVidasPai;
	private GameObject hudTexture; //HUD
	private Transform hudTransform;
	private TextMesh txtTimer;
	private Camera cam;
	private Vector3[] minMaxTxtVidas;
	private Playback plbRotacaoHud;

	private static EnumGameType gameType;
	private static int gameId;
	private static bool perfect;
	private static int score;
	private bool pause;
	private bool podePausar = false;
	private ShuffleBag<object> jogos;
	private static mainController M;

	/// <summary>
	/// Lazily builds the singleton, checking inside the lock as well as outside it. Inicializa runs
	/// here before the instance is returned, so every caller sees a fully set up controller.
	/// </summary>
	public static mainController m {
		get {
			if(M == null && safeLock == false) {
				lock(lockObj) {
					if (M == null) {
						GameObject gO = Instantiate(Resources.Load("main") as GameObject) as GameObject;
						M = gO.GetComponent<mainController>();
						safeLock = true;
						M.Inicializa();
						DontDestroyOnLoad(M.gameObject);
					}
				}
			}
			return M;
		}
		set {
			M = value;
		}
	}

    public static EnumGameType GetGameType() {
		return gameType;
	}

	public static int GetGameId() {
		return gameId;
	}

	public static int GetScore() {
		return score;
	}

	private void InicializaComponentes() {
		this.cam = transform.Find("Camera").camera;
		this.plano = transform.FindChild("BG");
		this.plano.position = new Vector3(0.5f, 0.5f, 0f);
		this.hudTransform = transform.FindChild("HUD");
		this.hudTexture = hudTransform.gameObject;
		this.txtTimer = hudTransform.GetChild(0).GetComponent<TextMesh>();
		this.bgSource.volume = DataHandler.GetBGVol();
		// Anchors the HUD at the top-right viewport corner and then nudges it slightly inward.
		Vector3 t = this.cam.ViewportToWorldPoint(new Vector3(1f, 1f, 1f));
		this.hudTransform.position = t;
		this.hudTransform.Translate(-0.1f, 0.1f, 0f);

		// Moves the timer out of the HUD hierarchy, so the HUD rotation animation below does not
		// turn the timer text.
		this.txtTimer.transform.parent = transform;

		this.txtVidasPai = this.txtVidas.transform.parent;

		this.txtVidasPai.GetComponent<TextMesh>().text = XmlMan.LoadLabel(25, 0);
		this.txtScore.transform.parent.GetComponent<TextMesh>().text = XmlMan.LoadLabel(25, 1);

		this.minMaxTxtVidas = new Vector3[2];
		//x0y0
		this.txtVidasPai.position = this.cam.ViewportToWorldPoint(new Vector3(0f, 0f, 1f));
		this.txtVidasPai.Translate(0.2f, -1f, 0f);
		this.minMaxTxtVidas[1] = this.txtVidasPai.localPosition;
		//x0y1
		this.txtVidasPai.Translate(0f, 1.2f, 0f);
		this.minMaxTxtVidas[0] = this.txtVidasPai.localPosition;

		//Piscar e girar fofo
		this.plbRotacaoHud = new Playback();
		StartCoroutine(Animatrox.EscalaPingPong(this.txtVidas.transform, new Vector3(0.3f, 0.3f, 0.3f), 2f, this.plbRotacaoHud));
		StartCoroutine(Animatrox.EscalaPingPong(this.txtScore.transform, new Vector3(0.3f, 0.3f, 0.3f), 2f, this.plbRotacaoHud));
		StartCoroutine(Animatrox.RotacaoPingPong(this.hudTransform, new Vector3(0f, 0f, 300f), 3f, this.plbRotacaoHud));

		this.frPausa.SetTitle(XmlMan.LoadLabel(26, 0));
		this.frPausa.SetInfo(XmlMan.LoadLabel(26, 1));
		this.frPausa.gameObject.SetActiveRecursively(false);

        //resetar o MODO INFINI
        if (gameType == EnumGameType.Infinimode) {
			this.txtVidasPai.gameObject.SetActiveRecursively(false);
			this.txtTimer.transform.Translate(-0.01f, 0f, 0f);
		}

		StartCoroutine(AtivarHud(false));
	}

	private void Inicializa() {
		if (!DataHandler.idiomaLoaded) {
			DataHandler.LoadLang();
			DataHandler.idiomaLoaded = true;
		}
		//Funções dependem das configurações gerais
		this.gameTimer = Mathf.Clamp(7f - this.gameLevel, 2f, 6f);
		InicializaComponentes();
	}

	public static void DiminuirScore() {
		m.txtTimer.characterSize = 0.75f;
	}

	public static void PauseGame(bool state) {
		if (state) {
			m.StartCoroutine(m.PauseGame());
		} else {
			m.StartCoroutine(m.UnpauseGame());
		}
	}
	
	/// <summary>
	/// Uses a tiny time scale instead of zero and mutes all audio. The pause flag makes repeated
	/// calls, such as from a held escape key, do nothing.
	/// </summary>
	IEnumerator PauseGame() {
		if (pause) yield break;
		if (this.frPausa.objListener == null) {
			this.frPausa.objListener = this;
		}
		AudioListener.volume = 0f;
		pause = true;
		frPausa.gameObject.SetActiveRecursively(true);
		Time.timeScale = PAUSED_TIME;
	}

	IEnumerator UnpauseGame() {
		if (!pause) yield break;
		AudioListener.volume = 1f;
		pause = false;
		Time.timeScale = 1f;
	}

	public static bool IsPaused() {
		return m.pause;
	}
	
	private void Update () {
		//Pausar jogo
		if (podePausar && !gameOver && Input.GetKey("escape")) {
			StartCoroutine(this.PauseGame());
		}


		//Animações
		if (!gameOver && estadoPlano == "sai") {
			plano.Translate(Time.deltaTime * speedText, 0f, 0f);
			if (plano.position.x > 1.55f) {
				SetEstadoPlano("reseta");
				m.podePausar = true;
			}
		} else if (estadoPlano == "entra") {
			plano.Translate(Time.deltaTime * speedText, 0f, 0f);
			// On arrival the plane is snapped to centre and a garbage collection runs before the
			// next scene or EndGame.
			if (plano.position.x >= 0.5f) {
				if (gameOver) {
					plano.position = new Vector3(0.5f, 0.5f, 0f);
					estadoPlano = "espera";
					System.GC.Collect(); //realizar collect de garbage antes do próximo minigame, não gostaria de crashes por falta de RAM
					StartCoroutine(EndGame());
				} else {
					plano.position = new Vector3(0.5f, 0.5f, 0f);
					estadoPlano = "espera";
					System.GC.Collect();
					// A null bag means InitSet got no list, so the session returns to the menu
					// after one game.
					if (jogos == null) {
						Application.LoadLevel("mainMenu");
					} else {
						if (listaDeStrings == false) {
							Application.LoadLevel((int)jogos.Get());
						} else {
							Application.LoadLevel((string)jogos.Get());
						}
					}
				}
			}
		}
	}
	
	public static void SetTimer(float val) {
		// Negative values show as 0, and one decimal is kept, so 3.14 shows as "3.1".
		val = val < 0 ? 0 : val;
		m.txtTimer.text = val.ToString("F1");
	}
	
	public static void SetScoreInTimer(int val) {
        m.txtTimer.text = val.ToString();
		score = val;
	}

    public static void SetLastGame(bool val)
    {
        // Results after the game is over are ignored, and pausing stays off until the next plane
        // exit.
        if (m.gameOver)
            return;
        m.podePausar = false;
		m.lastGame = val;
		if (!val) {
			/*Pontuação mínima para chegar perfeito é o score do mínimo em todas as estrelas*/
			if(gameType == EnumGameType.Classic)
				if(score < DataHandler.GetMinScorePack(gameId))
					perfect = false;
			// Lives never drop below 0, and reaching 0 ends the run. Infinimode starts with 1
			// life, so a single loss ends it.
			m.vidas = m.vidas - 1 < 0 ? 0 : m.vidas - 1;
			m.txtVidas.text = m.vidas.ToString();
			m.gameOver = m.vidas <= 0 ? true : false;
		} else if (gameType != EnumGameType.Infinimode) {
			score++;
			m.txtScore.text = score.ToString();
		}
		m.StartCoroutine(m.NextGame());
	}

	public IEnumerator NextGame() {
		if (lastGame) {
			audio.PlayOneShot(sons[0]);
		} else {
			audio.PlayOneShot(sons[1]);
		}
		if (gameType == EnumGameType.Classic || gameType == EnumGameType.None) {
			switch (gameId) {
				case 0: gameLevel += 0.15f; break; //100*3/(0.15*3+4*12) ~= 17% part do 3 jogos
				case 1: gameLevel += 0.1f; break; //100*3/(0.1*3+5*12) ~= 12,5% parte dos 3 jogos
				default: gameLevel += 0.2f; break; //100*12/(0.2*12+5*3) ~= 80% parte dos 12 jogos
			}
		}
		// The level stays between 1 and 3, so gameTimer ranges from 6 down to 4. At level 2, pitch
		// is 1.5, plane speed is 2 and animation speed is 2.5.
		gameLevel = Mathf.Clamp(gameLevel, 1f, MAX_LVL);
		gameTimer = 7f - gameLevel;
		audio.pitch = Map(gameLevel, 1f, MAX_LVL, 1, 2);
		speedText = Map(gameLevel, 1f, MAX_LVL, 1, 3);
		this.plbRotacaoHud.velocidade = Map(gameLevel, 1f, MAX_LVL, 1, 4);
		yield return new WaitForSeconds(1f);
		m.StartCoroutine(AtivarHud(false));
		m.StartCoroutine(Animatrox.Mover(m.txtVidasPai, minMaxTxtVidas[0], true, Map(gameLevel, 1f, MAX_LVL, 1, 0.5f)));
		SetEstadoPlano("entra");
	}

	public static void StartGame() { StartGame(true); }
	/// <summary>
	/// The plane slides out and the lives label hides, and when exibeHud is set the HUD waits for
	/// the plane to be parked.
	/// </summary>
	public static void StartGame(bool exibeHud) {
		m.SetEstadoPlano("sai");
		m.StartCoroutine(Animatrox.Mover(m.txtVidasPai, m.minMaxTxtVidas[1], true, Map(m.gameLevel, 1f, MAX_LVL, 1, 0.5f)));
		m.StartCoroutine(AtivarHud(exibeHud));
	}

	public static IEnumerator SetGameHint(int idGame) {
		//Definir texto no hint
		m.txtHint.text = XmlMan.LoadHint(idGame);
		yield return m.StartCoroutine(MoverHint());
	}

	public static IEnumerator SetGameHint(int idGame, string textoAdicional, bool final) {
		//Definir texto no hint
		if (final)
			m.txtHint.text = XmlMan.LoadHint(idGame) + textoAdicional;
		else
			m.txtHint.text = textoAdicional + XmlMan.LoadHint(idGame);
		yield return m.StartCoroutine(MoverHint());
	}

	/// <summary>
	/// The hint drops from y 9 to 0, holds, then rises back without waiting for that move to
	/// finish. At level 1 each move takes 1 s and the hold 1.2 s. At level 3 each move takes 0.2 s
	/// and the hold 0.8 s.
	/// </summary>
	public static IEnumerator MoverHint() {
		m.txtHint.gameObject.active = true;
		float tempoMovimentos = mainController.Map(mainController.GetLevel(), 1f, MAX_LVL, 1f, 0.2f);
		m.txtHint.transform.localPosition = new Vector3(0, 9, 10);
		yield return m.StartCoroutine(Animatrox.Mover(m.txtHint.transform, new Vector3(0f, 0f, 10f), true, tempoMovimentos));
		yield return new WaitForSeconds(Map(GetLevel(), 1f, MAX_LVL, 1.2f, 0.8f));
		m.StartCoroutine(Animatrox.Mover(m.txtHint.transform, new Vector3(0f, 9f, 10f), true, tempoMovimentos));
		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// Hiding is immediate, while showing waits until the plane is parked off screen.
	/// </summary>
	private static IEnumerator AtivarHud(bool ativado) {
		if (ativado) {
			while (!PlanoFora()) { yield return null; }
		}
		m.hudTexture.active = ativado;
		m.txtTimer.gameObject.active = ativado;
	}

	private void SetEstadoPlano(string estado) {
		estadoPlano = estado;
		if (estado == "reseta") {
			this.plano.position = new Vector3(-0.5f, 0.5f, 0f);
		}
	}
	
	IEnumerator EndGame() {
		// The time scale may still be PAUSED_TIME after a Yes in the pause dialog. Scaling the
		// wait keeps it near 0.2 real seconds, since 0.2 × 0.00001 game seconds pass in about 0.2
		// s at that scale.
		yield return new WaitForSeconds(0.2f * Time.timeScale);
		this.gameOver = true;
		Time.timeScale = 1;

		// Fades the music at about one volume unit per second, so from full volume it takes
		// roughly one second.
		while (bgSource.volume > 0) {
			bgSource.volume -= 1 * Time.deltaTime / Time.timeScale;
			bgSource.volume = bgSource.volume < 0f ? 0f : bgSource.volume;
			yield return null;
		}
		audio.PlayOneShot(sons[2]);
		yield return new WaitForSeconds(1f * Time.timeScale);
		if(perfect && gameType == EnumGameType.Classic)DataHandler.SetPerfect((DataHandler.EnumClassicGames)gameId);
		if(gameType == EnumGameType.Classic) {
			DataHandler.SetHighScore((DataHandler.EnumClassicGames)gameId, score);
		} else if(gameType == EnumGameType.Infinimode) {
			DataHandler.SetHighScore((DataHandler.EnumInifiGames)gameId, score);
		}
		DataHandler.SaveData();
		// After the menu loads, the plane is slid out without a HUD, and only then is the
		// controller destroyed.
		Application.LoadLevel("mainMenu");
		yield return new WaitForSeconds(0.5f * Time.timeScale);
		StartGame(false);
		yield return new WaitForSeconds(0.5f * Time.timeScale);
		Destroy(m.gameObject);
	}
	
	/// <summary>
	/// Touching m here after clearing safeLock builds a new controller if the old one was
	/// destroyed. The type of the first element decides whether the bag holds scene indexes or
	/// names, so a non-null list must not be empty.
	/// </summary>
	public static void InitSet(List<object> j, EnumGameType gType, int gId) {
		perfect = true;
		gameType = gType;
		gameId = gId;
		score = 0;
		safeLock = false;
		if (gType == EnumGameType.Infinimode) m.vidas = 1;
		else if(gType == EnumGameType.Classic) m.txtTimer.characterSize = 0.9f;

		m.jogos = j == null ? null : new ShuffleBag<object>();
		if (j == null) {
			Application.LoadLevel(2);
		} else {
			foreach (object o in j) {
				m.jogos.Add(o, 1);
			}
			if (j[0] is int) {
				m.listaDeStrings = false;
				Application.LoadLevel((int)m.jogos.Get());
			} else {
				m.listaDeStrings = true;
				Application.LoadLevel((string)m.jogos.Get());
			}
		}
	}





	public static float GetTimer() {
		return m.gameTimer;
	}
	
	public static float GetLevel() {
		return m.gameLevel;
	}
	
	public static float GetPreWait() {
		return m.waitAntesJogo;
	}

	/// <summary>
	/// True only while the plane is parked off the left edge after sliding out.
	/// </summary>
	public static bool PlanoFora() {
		if (m.estadoPlano == "reseta") {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Remaps linearly without clamping. For example, Map(2, 1, 3, 1, 2) = (2-1)·(2-1)/(3-1)+1 =
	/// 1.5.
	/// </summary>
	public static float Map(float x, float in_min, float in_max, float out_min, float out_max) {
		return (x-in_min)*(out_max-out_min)/(in_max-in_min)+out_min;
	}
	
	public void OnApplicationQuit () {
		M = null; //reset instance
	}
}
