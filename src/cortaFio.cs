/*
 * Plays a bomb-defusing game: the wires get shuffled colors, then a display shows target colors
 * one at a time, each fading to black, and the player must cut the wire of that color. Start sets
 * up the wires and waits for PlanoFora before ExibirSequencia drives the rounds. Update cuts
 * touched wires and raises acertouCor, which each round reads and clears. A missed round triggers
 * the explosion and a loss.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class cortaFio: MonoBehaviour {
	
	public Renderer bg;
	public ParticleSystem particula;
	public GameObject bomba;
	public Transform[] pontas;
	public GameObject[] fios;
	public Color[] cores;
	public int[] ordem;
	public int numFios;
	public TextMesh letreiro;
	public AudioClip[] sons;
	public Renderer visor;
	public AudioSource sourceClick;
	
	
	private float level;
	private float veloxCaida;
	private bool endGame;
	private bool gameStarted;
	private Color corAlvo;
	
	private bool acertouCor;
	
	private float[] pitchSons;
	
	IEnumerator Start(){

		yield return new WaitForSeconds(mainController.GetPreWait());
		yield return StartCoroutine(mainController.SetGameHint(17));
		
		level = mainController.GetLevel ();
		veloxCaida = mainController.Map(level,1,3,0.8f, 1.6f);
		// One more wire than the level, e.g. 3 wires at level 2; the wires past that count are
		// hidden below.
		numFios = Mathf.RoundToInt (level + 1);
		particula.enableEmission = false;
		pitchSons = new float[2];
		pitchSons[0] = 0.7f;
		pitchSons[1] = mainController.Map(level,1,3,0.7f, 1.2f);

		letreiro.text = XmlMan.LoadLabel(4,0);
		ordem = new int[fios.Length];
		
		for(int i =0; i < numFios;i++){
			ordem[i] = i;
			fios[i].renderer.material.color = cores[i];

		}
		
		// Swaps both the target order and the wire colors at random, so the targets are a shuffled
		// permutation of cores[0..numFios-1] and each one matches one active wire.
		for(int i = 0; i < numFios; i++){

			//ORDEM
			int indexTroca = UnityEngine.Random.Range(0,numFios);
			int oldVal = ordem[indexTroca];
			ordem[indexTroca] = ordem[i];
			ordem[i] = oldVal;


			//COR
			indexTroca = UnityEngine.Random.Range(0,numFios);
			Color corAntiga = fios[indexTroca].renderer.material.color;
			fios[indexTroca].renderer.material.color = fios[i].renderer.material.color;
			fios[i].renderer.material.color = corAntiga;
			
		}
		
		for(int i =numFios; i < ordem.Length;i++)
			fios[i].SetActiveRecursively(false);

		mainController.StartGame(false);
		
		while(!mainController.PlanoFora())
			yield return null;
		
		gameStarted = true;
		
		StartCoroutine(ExibirSequencia());

	}
	
	void Update(){
		
		if(!gameStarted || endGame)
			return;
		
		if(Input.touchCount > 0){
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			
			RaycastHit hit;
			
			if(Physics.Raycast(ray,out hit)){
				CortarFio(hit.collider);
				// The wire's color is read from its first child's material.
				ChecarAcerto(hit.transform.GetChild(0).renderer.material.color);
			}
			
		}
	}
	
	void ChecarAcerto(Color col){
		
		if(col == corAlvo)
			acertouCor = true;
		
	}
	
	IEnumerator ExibirSequencia(){
		
		// Blinks the sign twice for 0.2 s and once for 0.7 s before the rounds start.
		audio.pitch = pitchSons[0];
		for(int i = 0; i < 2; i++){
			letreiro.renderer.enabled = true;
			audio.PlayOneShot(sons[0]);
			yield return new WaitForSeconds(0.2f);
			letreiro.renderer.enabled = false;
			yield return new WaitForSeconds(0.2f);
		}
		letreiro.renderer.enabled = true;
		audio.PlayOneShot(sons[0]);
		yield return new WaitForSeconds(0.7f);
		letreiro.renderer.enabled = false;
		
		yield return new WaitForSeconds(0.5f);
		audio.pitch = pitchSons[1];
		for(int i = 0; i < numFios; i++){
			
			corAlvo = cores[ordem[i]];
			visor.material.color = corAlvo;
			
			audio.PlayOneShot(sons[2]);
			
			Color copiaCor = corAlvo;
			float timerCor = 0;
			
			// Lerp clamps at 1, so the color reaches black exactly after 1/veloxCaida seconds,
			// e.g. 1.25 s at 0.8; the cut must happen inside that window.
			while(copiaCor != Color.black){
				copiaCor = Color.Lerp(corAlvo,Color.black,timerCor);
				timerCor += Time.deltaTime * veloxCaida;
				visor.material.color = copiaCor;
				yield return null;
			}
			
			
			// acertouCor is cleared after a hit, so each round needs its own cut.
			if(!acertouCor){
				endGame = true;
				yield return new WaitForSeconds(0.2f);
				audio.PlayOneShot(sons[3]);
				StartCoroutine(Explosao());
				bg.enabled = false;
				bomba.SetActiveRecursively(false);
				particula.Emit(30);
				yield return new WaitForSeconds(0.8f);
				mainController.SetLastGame(false);
				break;
			}else
				acertouCor = false;
		}
		
		if(!endGame){
			mainController.SetLastGame(true);
			endGame = true;
		}
	}
	
	IEnumerator Explosao(){
		float t = 0;
		
		do{
			camera.backgroundColor = Color.Lerp(Color.white,Color.black,mainController.Map(t,0,2.2f,0,1));
			t += Time.deltaTime;
			yield return null;
		}while(t > 0);
		

	}
	
	/// <summary>
	/// Parses the collider's name as the wire number; each wire has two end pieces in pontas, e.g.
	/// the name "1" moves pontas[2] and pontas[3].
	/// </summary>
	void CortarFio(Collider Fio ){
		sourceClick.pitch = 1;
		sourceClick.PlayOneShot(sons[1]);
		Fio.enabled = false;
		int indexPonta = int.Parse (Fio.name) * 2;
		pontas[indexPonta].Translate(0,0.2f,-0.2f);
		if(indexPonta%2 == 0)
			pontas[indexPonta+1].Translate(0,0.2f,-0.2f);
		else
			pontas[indexPonta+1].Translate(0,0.2f,0.2f);
	}
}
