/*
 * Runs the match-the-picture round. Start clamps the timer, shows the hint, sizes the wheel by
 * level, picks a target texture from the wheel's index range and shows it on figuraAlvo. It then
 * spins the wheel and waits for the pre-wait and PlanoFora before Update counts down. The first
 * click on the wheel ends the round, which is won only if that figure's texture is the target's.
 */
using UnityEngine;
using System.Collections;

public class tocaNaFotoIgual : MonoBehaviour {
	
	public rodaBasica roda;
	public Renderer figuraAlvo;
	private bool endGame = false;
	private bool gameStarted = false;
	private float timer;
	private float level;
	private int indexTextura;
	
	private void SetPropsRoda(int raio, int numFiguras, int velocidade, bool pares){
		roda.raio = raio;
		roda.numFiguras = numFiguras;
		roda.velocidade = velocidade;
		// Raises the wheel by its radius.
		roda.transform.Translate(0, raio, 0);
		roda.emPares = pares;
	}
	
	IEnumerator Start () {
		// Holds the timer between 6 and 10 seconds and writes it back, so the controller shows the
		// same value.
		timer = Mathf.Clamp(mainController.GetTimer(), 6, 10);
		level = mainController.GetLevel();
		
		mainController.SetTimer(timer);
		yield return new WaitForSeconds(mainController.GetPreWait());
		yield return StartCoroutine(mainController.SetGameHint(15));	//Toque na roda que tenha uma imagem igual a exibida na cabana
		if(level >= 3){
			SetPropsRoda(6, 10, 90, true);
		}else if (level >= 2){
			SetPropsRoda(4, 8, 130, true);
		}else{
			SetPropsRoda(2, 4, 250, false);
		}
		
		roda.Inicializar();
		roda.tratadorClique = OnClique;
		// Integer Random.Range excludes the upper bound, so the target index runs from the lowest
		// available index to one below the highest.
		indexTextura = Random.Range(roda.GetMenorIndiceDisponivel(), roda.GetMaiorIndiceDisponivel());
		
		Material mat = figuraAlvo.material;
		mat.mainTexture = roda.figuras[indexTextura];
		figuraAlvo.material = mat;
		
		roda.Girar();
		yield return new WaitForSeconds(mainController.GetPreWait());
		mainController.StartGame();
		while(!mainController.PlanoFora()){
			yield return null;
		}
		gameStarted = true;
	}
	
	void Update () {
		if(!gameStarted || endGame) return;
		timer -= Time.deltaTime;
		mainController.SetTimer(timer);
		if(timer <= 0){
			mainController.SetLastGame(false);	
			roda.Parar();
			endGame = true;
			return;
		}
	}
	
	void OnClique(GameObject go){
		roda.Parar();
		endGame = true;
		// Compares the two textures by reference.
		if(go.renderer.material.mainTexture == figuraAlvo.material.mainTexture){
			mainController.SetLastGame(true);
		}else{
			mainController.SetLastGame(false);	
		}
	}
}
