/*
 * Runs a timed wheel-selection round. Start reads the timer and level from mainController and
 * scales the particle speed and size by level. It waits for the pre-wait and hint 16, wires the
 * four roda callbacks, sizes the wheel by level, then initializes and spins it. After PlanoFora
 * reports true, Update counts the timer down until a correct completed selection or a timeout ends
 * the round. Wrong completions and mistakes both clear the selection, and OnClear paints the saved
 * colour back onto each selected figure.
 */
using UnityEngine;
using System.Collections;

public class formaPar : MonoBehaviour 
{
	public rodaComSelecao roda;
	/// <summary>
	/// Magenta marks "not captured yet". Only the first clicked figure's colour is stored, and
	/// OnClear restores that single colour onto every selected figure.
	/// </summary>
	Color corOriginal = Color.magenta;
	private bool endGame;
	private bool gameStarted;
	private float timer;
	private float level;
	public ParticleSystem parts;
	private IEnumerator Start () 
	{

		timer = mainController.GetTimer();
		level = mainController.GetLevel();
		mainController.SetTimer(timer);
		parts.startSpeed = mainController.Map(level,1f,3f , -5f, 10f);
		parts.startSize = mainController.Map(level , 1f, 3f, 1f,2f);

		yield return new WaitForSeconds(mainController.GetPreWait());
		yield return StartCoroutine(mainController.SetGameHint(16));
		roda.tratadorClique = OnClique;
		roda.tratadorSelecaoCompleta = OnSelecaoCompleta;
		roda.tratadorLimparSelecao = OnClear;
		roda.tratadorSelecionouErrado = OnMistake;

		// Level is a float, so 2.5 takes the middle branch (radius 3, 8 figures, speed 130 → 150,
		// camera 4.5). Below 2 the camera size is left as it is.
		if (level >= 3)
		{
			SetPropsRoda(5,10,130,2);
			Camera.main.orthographicSize = 6.5f;
		}
		else if (level >= 2)
		{
			SetPropsRoda(3,8,150,2);
			Camera.main.orthographicSize = 4.5f;
		}
		else
		{
			SetPropsRoda(2,4,150,2);
		}
		

		roda.Inicializar();
		roda.Girar();
		yield return new WaitForSeconds(mainController.GetPreWait());
		mainController.StartGame();
		while (!mainController.PlanoFora())
				yield return null; 
		gameStarted = true;
	}
	/// <summary>
	/// The parameter order (raio, numFiguras, velocidade, qtdGrupo) differs from the order of the
	/// assignments below.
	/// </summary>
	private void SetPropsRoda(int raio, int numFiguras,int velocidade,int qtdGrupo)
	{
		roda.qtdGrupo = qtdGrupo;
		roda.raio = raio;
		roda.numFiguras = numFiguras;
		roda.velocidade = velocidade;
	}
	void OnClique(GameObject go)
	{
		Material mat = go.renderer.material;
		if (corOriginal == Color.magenta)
		{
			corOriginal = mat.color;
		}
		mat.color = Color.red;
		go.renderer.material = mat;
	}

	void OnSelecaoCompleta(bool correta)
	{
		if (correta)
		{
			endGame = true;
			mainController.SetLastGame(true);
			roda.Parar();
		}
		else
		{
			roda.LimparSelecao();
		}
	}

	void OnMistake()
	{
		roda.LimparSelecao();
	}

	void OnClear()
  	{
		foreach (GameObject go in roda.selecao)
		{
			Material mat = go.renderer.material;
			mat.color = corOriginal;
			go.renderer.material = mat;
		}
  	}

	private void Update () 
	{
	    // gameStarted only turns true after PlanoFora, so the countdown does not run during the
	    // pre-wait, the hint or the wheel setup.
	    if (!gameStarted || endGame) return;
		timer -= Time.deltaTime;
		mainController.SetTimer(timer);
		// On timeout the wheel is stopped and endGame blocks any further countdown. The return
		// skips the rest of this frame.
		if (timer <= 0)
		{
			mainController.SetLastGame(false);
			roda.Parar();
			endGame = true;
			return;	
		}
	}
}
