/*
 * Runs a memory minigame that lays out pairs of plates sharing a texture, shows all faces briefly
 * and flips them back, then lets the player turn two at a time by touch. Start reads level and
 * timer from mainController, sizes the board, builds it with Instanciar, assigns textures with
 * AtribuirFotos and shuffles positions with Embaralhar. It then waits for the backdrop to leave
 * and runs Mostrar. Update counts the timer down and raycasts touches. GiraFoto turns each picked
 * plate, and on the second pick it compares textures and hands off to ResetaSelecao, which counts
 * matches and reports the result.
 */
using UnityEngine;
using System.Collections;

public class memoria : MonoBehaviour {
	public struct Par {
		public GameObject a;
		public GameObject b;
	}
	
	public GameObject placa;
	public Par[] placas;
	public Texture[] texturas;
	public int[] textsEscolhidas;
	public AudioClip[] sons;
	public int numPares = 2;
	public int speedMostrar = 100;
	public int veloxGiro = 1000;
	
	private bool endGame = false;
	private bool gameStarted = false;
	private int selecaoAtual = 0;
	private int acertos = 0;
	private Transform[] fotosSelecionadas = new Transform[2];
	
	private float level;
	private float timer;
	private float timerMostra = 0.5f;
	
	private void Instanciar() {
		//Determinar áreas seguras
		Vector3 areaTela = (Camera.main.ViewportToWorldPoint(new Vector3(0.9f, 0.7f, 1f)));
		placas = new Par[numPares];
		
		float espacoVertical = areaTela.y * 0.2f;
		float espacoHorizontal;
		// Plate size is the smaller of the height left after the gap and the width share per pair,
		// so plates fit both ways.
		if (areaTela.y - espacoVertical <= areaTela.x /numPares) {
			espacoHorizontal = areaTela.y - espacoVertical;
		} else {
			espacoHorizontal = areaTela.x / numPares;
		}
		
		float x = 0;
		// The start x centres the row on 0. With step 2h+v, the first and last columns sit at
		// ∓(numPares-1)(h+v/2).
		x -= ((espacoHorizontal * (numPares-1)) + ((espacoVertical/2) * (numPares-1)));
		
		float y = areaTela.y;
		for (int i = 0; i < numPares; i++) {
			//pairA
			placas[i].a = Instantiate(placa, new Vector3(x, y, 10), Quaternion.Euler(new Vector3(0, 0, 180))) as GameObject;
			placas[i].a.transform.localScale = new Vector3(espacoHorizontal, espacoHorizontal, espacoHorizontal);
			// Each pair has one plate on the top row and one on the bottom. Because y keeps
			// flipping, successive pairs alternate which row takes plate a.
			y *= -1;
			//pairB
			placas[i].b = Instantiate(placa, new Vector3(x, y, 10), Quaternion.Euler(new Vector3(0, 0, 180))) as GameObject;
			placas[i].b.transform.localScale = new Vector3(espacoHorizontal, espacoHorizontal, espacoHorizontal);
			
			if (i < numPares*2) {
				x += (espacoHorizontal*2 + espacoVertical);
			} else {
				x += (espacoHorizontal*2);
			}
		}
	}
	
	private void AtribuirFotos() {
		textsEscolhidas = new int[numPares];
		int rnd = 0;
		int c;
		
		for (int i = 0; i < numPares; i++) {
			// Marks slots as unused so that they cannot equal a real texture index while fewer
			// than 100 textures exist.
			textsEscolhidas[i] = 99;
		}
		
		for (int i = 0; i < numPares; i++) {
			// The draw counts itself once, so c ≥ 2 means another pair already has this texture
			// and it is redrawn. This needs at least numPares textures to finish.
			do {
				c = 0;
				rnd = Random.Range(0, this.texturas.Length);
				textsEscolhidas[i]=rnd;
				for (int j = 0; j < numPares; j++) {
					if (textsEscolhidas[j]==rnd) {
						c++;
					}
				}
			} while(c >= 2);
			// Material slot 1 holds the face texture, which GiraFoto compares to detect a match.
			placas[i].a.renderer.materials[1].mainTexture = texturas[rnd];
			placas[i].b.renderer.materials[1].mainTexture = texturas[rnd];
		}
	}
	
	private void Embaralhar() {
		// For each pair, one of its plates swaps positions with a random plate of a random pair,
		// possibly itself.
		for (int i = 0; i < numPares; i++) {
			Vector3 tmpPos;
			int rndPos = Random.Range(0, numPares);
			int rndTrade = Random.Range(0, 2);
			int random = Random.Range(0, 2);
			if (rndTrade == 0)
			{
				tmpPos = placas[i].a.transform.position;
			}
			else
			{
				tmpPos = placas[i].b.transform.position;
			}
			if (rndTrade == 0)
			{
				if (random == 0)
				{
					placas[i].a.transform.position = placas[rndPos].a.transform.position;
					placas[rndPos].a.transform.position = tmpPos;
				}
				else
				{
					placas[i].a.transform.position = placas[rndPos].b.transform.position;
					placas[rndPos].b.transform.position = tmpPos;
				}
			}
			else
			{
				if (random == 0)
				{
					placas[i].b.transform.position = placas[rndPos].a.transform.position;
					placas[rndPos].a.transform.position = tmpPos;
				}
				else
				{
					placas[i].b.transform.position = placas[rndPos].b.transform.position;
					placas[rndPos].b.transform.position = tmpPos;
				}
			}
		}
	}
	
	IEnumerator Mostrar() {
		Quaternion newRotation;
		while (true) {
			for (int i = 0; i < numPares; i++) {
				placas[i].a.transform.Rotate(0,speedMostrar*Time.deltaTime,0,Space.World);
				placas[i].b.transform.Rotate(0,speedMostrar*Time.deltaTime,0,Space.World);
			}
			// Only the first plate is checked, since all plates turn by the same amount each
			// frame.
			if (placas[0].a.transform.eulerAngles.y >= 180) {
				newRotation = Quaternion.Euler(0, 180f, 180f);
				for (int i = 0; i < numPares; i++) {
					placas[i].a.transform.rotation = newRotation;
					placas[i].b.transform.rotation = newRotation;
				}
				break;
			}
			else
			{
				yield return null;
			}
		}
		yield return new WaitForSeconds(timerMostra);
		while (true) {
			for (int i = 0; i < numPares; i++) {
				placas[i].a.transform.Rotate(0,-speedMostrar*Time.deltaTime,0,Space.World);
				placas[i].b.transform.Rotate(0,-speedMostrar*Time.deltaTime,0,Space.World);
			}
			// Turning back past 0 makes eulerAngles wrap to near 360, so any value above 180 also
			// means the turn is done.
			if (placas[0].a.transform.eulerAngles.y <= 0f || placas[0].a.transform.eulerAngles.y > 180f) {
				newRotation = Quaternion.Euler(0, 0, 180f);
				for (int i = 0; i < numPares; i++)
				{
					placas[i].a.transform.rotation = newRotation;
					placas[i].b.transform.rotation = newRotation;
				}
				break;
			}
			else
			{
				yield return null;
			}
		}
	}
	
	IEnumerator Start () {
		level = mainController.GetLevel();
		timer = mainController.GetTimer();
		audio.pitch = mainController.Map(level, 1, 3, 0.95f, 1.8f);
		// Level 1 uses 3 pairs shown for 1.2 s. Level 2 uses 4 pairs shown for 1.5 s. Level 3 uses
		// 5 pairs shown for 2.5 s with the timer raised to 6 s.
		if (level >= 3) {
			numPares = 5;
			timerMostra = 2.5f;
			timer = 6f;
		} else if (level >= 2) {
			numPares = 4;
			timerMostra = 1.5f;
		} else {
			numPares = 3;
			timerMostra = 1.2f;
		}
		mainController.SetTimer(timer);
		yield return new WaitForSeconds(mainController.GetPreWait());
		yield return StartCoroutine(mainController.SetGameHint(20));
		// Flip speed runs from 250 at level 1 to 350 at level 3, with 300 at level 2.
		speedMostrar = Mathf.RoundToInt(mainController.Map(level, 1, 3, 250, 350));
		Instanciar();
		AtribuirFotos();
		Embaralhar();
		mainController.StartGame();

		while(!mainController.PlanoFora()) { yield return null; }
		
		yield return StartCoroutine(Mostrar ());
		gameStarted = true;
	}

	void Update () {
		if (!gameStarted || endGame)
			return;
		//Decrementa TIMER
		timer -= Time.deltaTime;
		mainController.SetTimer(timer);
		if (timer <= 0) {
			// Time running out stops any flips in progress and reports a loss once, because
			// endGame blocks later frames.
			StopAllCoroutines();
			mainController.SetLastGame(false);
			endGame = true;
			return;
		}
		
		// After two picks, further touches are ignored until ResetaSelecao clears the selection.
		if (selecaoAtual >= 2)
			return;
		
		if (Input.touches.Length > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Began && !mainController.IsPaused()) {
				RaycastHit hit;
				Vector3 mousePos = new Vector3(Input.GetTouch (0).position.x, Input.GetTouch (0).position.y, 0.0f);
				Ray ray = Camera.main.ScreenPointToRay(mousePos);
				
				if(Physics.Raycast(ray, out hit)) {
					fotosSelecionadas[selecaoAtual] = hit.transform;
					StartCoroutine(GiraFoto(hit.transform));
				}
			}
		}
	}
	
	IEnumerator GiraFoto(Transform t) {
		audio.PlayOneShot(sons[2]);
		// Disabling the collider stops the same plate from being picked again while it is face up.
		t.collider.enabled = false;
		int selecaoAnterior = selecaoAtual;
		selecaoAtual++;
		
		Vector3 rot;
		
		do {
			t.Rotate(0,veloxGiro*Time.deltaTime,0,Space.World);
			yield return null;
			rot = t.eulerAngles;
		} while (rot.y < 180);
		Quaternion newRotation = Quaternion.Euler(0, 180, 180);
		t.rotation = newRotation;
		
		// Only the second pick of a round compares textures. The first just stays face up.
		if (selecaoAnterior==1) {
			if (fotosSelecionadas[0].renderer.materials[1].mainTexture == fotosSelecionadas[1].renderer.materials[1].mainTexture) {
				StartCoroutine(ResetaSelecao(true));
			} else {
				audio.PlayOneShot(sons[1]);
				// A miss stays visible for 0.5 s at level 1 and 0.25 s at level 2 before both
				// plates turn back.
				yield return new WaitForSeconds(0.5f/level);
				while (true) {
					fotosSelecionadas[0].Rotate(0,-veloxGiro*Time.deltaTime,0,Space.World);
					fotosSelecionadas[1].Rotate(0,-veloxGiro*Time.deltaTime,0,Space.World);
					if (fotosSelecionadas[0].eulerAngles.y <= 0f || fotosSelecionadas[0].eulerAngles.y > 180f) {
						newRotation = Quaternion.Euler(0, 0, 180f);
						for (int i = 0; i < numPares; i++)
						{
							fotosSelecionadas[0].rotation = newRotation;
							fotosSelecionadas[1].rotation = newRotation;
						}
						break;
					}
					else
					{
						yield return null;
					}
				}
				StartCoroutine(ResetaSelecao(false));
			}
		}
	}
	
	IEnumerator ResetaSelecao(bool acertou) {
		if (acertou) {
			audio.PlayOneShot(sons[0]);
			acertos++;
			// When every pair is found, the timer is set high so Update cannot report a loss
			// during the half-second delay before the win is reported.
			if (acertos >= numPares) {
				timer = 100; //fixe o timer
				endGame = true;
				yield return new WaitForSeconds(0.5f);
				mainController.SetLastGame(true);
			}
		} else {
			// Missed plates become pickable again, while matched plates keep their colliders off.
			fotosSelecionadas[0].collider.enabled = true;
			fotosSelecionadas[1].collider.enabled = true;
		}
		fotosSelecionadas[0] = null;
		fotosSelecionadas[1] = null;
		selecaoAtual = 0;
	}
}
