/*
 * Hides a coin under a random cup, shows it by lifting the cups, shuffles them in pairs, and then
 * judges the first object the player taps. Start scales the speeds and the move count by level,
 * builds the swap list with Sorteia and waits for PlanoFora. It then awaits Mostra and Embaralha,
 * and only after that does gameStarted let Update count down and read taps.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class copoMoeda: MonoBehaviour 
{

	/// <summary>
	/// Pair of indices into copos naming the two cups that one shuffle step swaps.
	/// </summary>
	public struct Par{
		public int a,b;
	}
	
	public int numCopos = 3;
	public int numMoves = 3;
	public int speedMove = 40;

	public Material[] materiais;

	public Transform[] copos;
	public Transform moeda;
	public Par[] sorteio;
	public int parentMoeda;

	public float speedMostra = 0.01f;
	public float alturaMostra = 0.05f;

	private bool gameStarted;
	private bool endGame;
	private float timer,level;
	private float timerTroca = 0;
	private float tempoDeTroca = 1;
	private int indexMat = 0;
	private Renderer[] renderersCopos;

	/// <summary>
	/// Spins every cup about its local z at half of speedMove degrees per second; Update calls this
	/// each frame from level 2.
	/// </summary>
	void RodaCopos(){
		for(int i =0; i < copos.Length; i++)
			copos[i].Rotate(0,0,speedMove * 0.5f * Time.deltaTime);
	}

	IEnumerator Embaralha(){
		foreach(Par rand in sorteio){
			yield return StartCoroutine(Move(rand));
		}
	}


	/// <summary>
	/// Swaps two cups by orbiting both 180 degrees about their midpoint, in a direction picked at
	/// random for each swap; at a speedMove of 450 a swap takes about 0.4 s.
	/// </summary>
	IEnumerator Move(Par par){

		Vector3 centro = (copos[par.a].position + copos[par.b].position)/2;
		Vector3 posA = copos[par.a].position;
		Vector3 posB = copos[par.b].position;
		float grauAtual = 0;
		int dir = UnityEngine.Random.Range(0,2);
		do{
			if(dir == 0){
				copos[par.a].RotateAround(centro,new Vector3(0,1,0),speedMove * Time.deltaTime);
				copos[par.b].RotateAround(centro,new Vector3(0,1,0),speedMove * Time.deltaTime);
			}else{
				copos[par.a].RotateAround(centro,new Vector3(0,1,0), -speedMove * Time.deltaTime);
				copos[par.b].RotateAround(centro,new Vector3(0,1,0),-speedMove * Time.deltaTime);
			}
			grauAtual += speedMove * Time.deltaTime;
			yield return 0;
		}while(grauAtual < 180);

		// The last frame can overshoot 180 degrees, so the cups are set exactly to each other's
		// start positions.
		copos[par.a].position = posB;
		copos[par.b].position = posA;
	}

	/// <summary>
	/// Raises all cups by alturaMostra, holds for one second, then lowers them again; the coin is
	/// detached first so it stays on the table in view.
	/// </summary>
	IEnumerator Mostra(){

		float initY = copos[0].position.y;
		moeda.parent = null;

		do{
			foreach(Transform copo in copos)
				copo.Translate(0,speedMostra * Time.deltaTime,0, Space.World);

			yield return null;
		}while(copos[0].position.y < initY + alturaMostra);

		foreach(Transform copo in copos){
			Vector3 newPos = copo.position;
			newPos.y = initY + alturaMostra;
			copo.position = newPos;
		}
		
		yield return new WaitForSeconds(1);

		do{
			foreach(Transform copo in copos)
				copo.Translate(0, -speedMostra * Time.deltaTime,0, Space.World);
			
			yield return null;
		}while(copos[0].position.y > initY);
		
		foreach(Transform copo in copos){
			Vector3 newPos = copo.position;
			newPos.y = initY;
			copo.position = newPos;
		}

		// Reattaching the coin makes it follow its cup through every swap.
		moeda.parent = copos[parentMoeda];
	}

	/// <summary>
	/// Hides the coin under a random cup, slightly above the cup's origin, and builds numMoves swap
	/// pairs.
	/// </summary>
	void Sorteia(){
		parentMoeda = UnityEngine.Random.Range(0,copos.Length);
		moeda.parent = copos[parentMoeda];
		moeda.localPosition = Vector3.zero;
		moeda.Translate(0,0.05f, 0);

		sorteio = new Par[numMoves];

		for(int i = 0; i < numMoves; i++){

			// r runs from 0 to 9, so two times in ten the first cup is any cup and otherwise it is
			// the coin's cup, which keeps the coin in most swaps.
			int r = UnityEngine.Random.Range(0,10);
			if(r <= 1)
				sorteio[i].a = UnityEngine.Random.Range(0,numCopos);
			else
				sorteio[i].a = parentMoeda;

			// Redraws until the two cups differ, which needs at least two cups.
			do{
				sorteio[i].b = UnityEngine.Random.Range(0,numCopos);
			}while(sorteio[i].a == sorteio[i].b);

		}
	}

	IEnumerator Start(){

		renderersCopos = new Renderer[copos.Length];
		for(int i = 0; i < copos.Length; i++)
			renderersCopos[i] = copos[i].renderer;

		timer = mainController.GetTimer();
		level = mainController.GetLevel();
		mainController.SetTimer(timer);

		yield return new WaitForSeconds(mainController.GetPreWait());
		yield return StartCoroutine(mainController.SetGameHint(9));

		speedMove = Mathf.RoundToInt (mainController.Map(level,1,3,450, 850));
		numMoves = Mathf.RoundToInt (mainController.Map(level,1,3,4, 10));
		speedMostra = mainController.Map(level,1,3,0.2f,0.5f);

		Sorteia();
		mainController.StartGame();
		
		while(!mainController.PlanoFora())
			yield return null;

		yield return StartCoroutine(Mostra());
		yield return StartCoroutine(Embaralha());

		gameStarted = true;

	}

	void Update(){
		
		if(!endGame){
			// Spinning from level 2 and the material flicker from level 3 also run before the game
			// starts, and stop at endGame.
			if(level >= 2){
				RodaCopos();

				if(level >= 3){
					timerTroca += Time.deltaTime;
					if(timerTroca >= tempoDeTroca){
						indexMat++;
						indexMat = indexMat % materiais.Length;
						timerTroca = 0;
						tempoDeTroca = UnityEngine.Random.Range(0.1f,1.0f);
						for(int i =0; i < copos.Length; i++)
							renderersCopos[i].material = materiais[indexMat];
					}
				}
			}
		}
		
		if(!gameStarted || endGame)
			return;
		
		timer -= Time.deltaTime;
		mainController.SetTimer(timer);
		
		if(timer <= 0){
			mainController.SetLastGame(false);
			endGame = true;
			return;
		}
		
		if(Input.touches.Length > 0)
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				Vector3 pos = new Vector3(Input.GetTouch (0).position.x, Input.GetTouch (0).position.y,0);
				Ray ray = Camera.main.ScreenPointToRay(pos);
				RaycastHit hit;
				
				if(Physics.Raycast(ray,out hit)){
					endGame = true;
					StartCoroutine(MostraCopo(hit.transform));

				}
			}
	}

	IEnumerator MostraCopo(Transform t){
		
		float initY = t.position.y;
		moeda.parent = null;
		do{
			t.Translate(0,speedMostra * Time.deltaTime,0, Space.World);			
			yield return null;
		}while(t.position.y < initY + alturaMostra);
		
		Vector3 newPos = t.position;
		newPos.y = initY + alturaMostra;
		t.position = newPos;

		// The result is a win only if the lifted transform is the cup the coin was parented to.
		if(t == copos[parentMoeda])
			mainController.SetLastGame(true);
		else
			mainController.SetLastGame(false);

	}

}
