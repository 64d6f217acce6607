/*
 * Runs a balloon game: balloons of every color are created up front, then launched one at a time
 * from random columns. The player must pop every balloon of the target color and none of any other
 * color. Popping a wrong color loses at once; after the last launch, Finalizar waits two seconds
 * and gives a win only if no target balloon is left.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class estouraCor: MonoBehaviour {
	
	
	public string[] cores;
	public Transform pivo;
	public GameObject balao,particula;
	public Material[] materiais;
	public TextMesh dica;
	private float[] posits = new float[7];
	
	private ShuffleBag<GameObject> bag = new ShuffleBag<GameObject>();
	private ShuffleBag<int> positsIndex = new ShuffleBag<int>();
	
	private int numBaloes;
	private int numAlvo;
	private string corAlvo;
	private float timerInstanciar;
	private float tempoAtual;
	private float level;
	
	private bool endGame;
	private bool gameStarted;
	private int lastPosit;
	
	private int veloxBalao;
	
	IEnumerator Start() {
		
		level = mainController.GetLevel();

		int indexCorAlvo = UnityEngine.Random.Range(0,cores.Length);
		corAlvo = cores[indexCorAlvo];
		dica.text = XmlMan.LoadLabel(3,indexCorAlvo);

		veloxBalao = Mathf.RoundToInt(mainController.Map(level,1,3,100,250));
		numBaloes = Mathf.RoundToInt(mainController.Map(level,1,3,8,20));
		timerInstanciar = mainController.Map(level,1,3,0.6f,0.15f);
		
		// Rounds up per color, so 8 balloons over 3 colors gives 3 each and 9 in all; numBaloes is
		// then recounted from the balloons actually made.
		int qtdCadaBalao = Mathf.CeilToInt((float)numBaloes/(float)cores.Length);
		
		int dist = 1;

		// Seven launch columns at x = -3 to 3, one unit apart.
		for(int i = 0; i < posits.Length; i++){
			posits[i] = -3 + (dist*i);
			positsIndex.Add(i,1);
		}

		numBaloes = 0;
		for(int i = 0; i < cores.Length;i++)
			for(int j = 0; j < qtdCadaBalao;j++){
				
				GameObject go = Instantiate(this.balao,pivo.position,pivo.rotation) as GameObject;
				go.renderer.material = materiais[i];
				bag.Add(go,1);
				go.tag = cores[i];
				numBaloes++;
				
				if(cores[i] == corAlvo)
					numAlvo++;
			}

		yield return new WaitForSeconds(mainController.GetPreWait());
		yield return StartCoroutine(mainController.SetGameHint(3,XmlMan.LoadLabel(3,indexCorAlvo),true));
		mainController.StartGame(false);

		while(!mainController.PlanoFora())
			yield return null;
		
		gameStarted = true;

	}
	
	void Update(){
		if(endGame || !gameStarted)
			return;
		
		tempoAtual  += Time.deltaTime;
		
		if(numBaloes > 0 && tempoAtual >= timerInstanciar){
			tempoAtual = 0;
			
			int indexInt = positsIndex.Get();
			// Redraws so that no column is used twice in a row; since lastPosit starts at 0, the
			// first balloon never uses column 0.
			while(indexInt == lastPosit)
				indexInt = positsIndex.Get();
			
			lastPosit = indexInt;

			GameObject go = bag.Get();
			Vector3 pos = go.transform.position;
			pos.x = posits[lastPosit];
			go.transform.position = pos;
			// Each balloon is moved to its column and launched by an upward force.
			go.rigidbody.AddForce(0,veloxBalao,0);
			numBaloes--;
			
			if(numBaloes <= 0){
				StartCoroutine(Finalizar());
				return;
			}
		}
		
		if(Input.touches.Length > 0 && !mainController.IsPaused())
			for(int i = 0; i < Input.touches.Length; i++){
				if(Input.GetTouch(i).phase == TouchPhase.Began){
					Vector3 pos = new Vector3(Input.GetTouch (i).position.x, Input.GetTouch (i).position.y,0);
					Ray ray = Camera.mainCamera.ScreenPointToRay(pos);
					RaycastHit hit;
					if(Physics.Raycast(ray,out hit)){
						Instantiate(particula,hit.transform.position + new Vector3(0,0.2f,0),particula.transform.rotation);
						Destroy(hit.collider.gameObject);
						// The collider's tag holds its color name, set when the balloon was
						// created.
						if(hit.collider.tag == corAlvo)
							numAlvo--;
						else{
							endGame = true;
							mainController.SetLastGame(false);
							return;
						}
					}
				}
			}
	}
	
	IEnumerator Finalizar(){
		yield return new WaitForSeconds(2);
		
		// A wrong pop has already ended the game with a loss, so no result is set again.
		if(endGame) yield break;
		
		endGame = true;
		
		if(numAlvo > 0)
			mainController.SetLastGame(false);
		else
			mainController.SetLastGame(true);
	}
}
