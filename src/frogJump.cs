/*
 * Runs one timed frog-jump round: a start coroutine reads the timer and level, shows a hint, sets
 * up the `esc` component with level-dependent values and only enables input once
 * `mainController.PlanoFora()` returns true. Update then counts the timer down and reports a loss
 * when it runs out. The first touch instead stops `esc`, asks it whether the stop was a hit and
 * starts the jump coroutine. The jump lands on one of two targets and reports the result through
 * `SetLastGame`.
 */
using UnityEngine;
using System.Collections;

public class frogJump : MonoBehaviour {
	public ParticleSystem part;
	public escala esc;
	public Transform[] posits;
	
	bool acertou;
	bool pulando = false;
	bool endGame = false, gameStarted = false;
	
	float timer;
	int level;
	
	IEnumerator Start () {
		timer = mainController.GetTimer();
		level = Mathf.RoundToInt(mainController.GetLevel());
		// The dance playback speed is scaled from the rounded level through `mainController.Map`
		// before the round starts.
		animation["danca"].speed = mainController.Map(level, 1f, 3f, 0.7f, 1.1f);
		
		mainController.SetTimer(timer);
		
		yield return new WaitForSeconds(mainController.GetPreWait());
		yield return StartCoroutine(mainController.SetGameHint(13));
		
		// The checks use `>=`, so any level above 3 takes the first tier and any level below 2
		// takes the last.
		if(level >=3	) {
		esc.Init( new float[3] {0.7f, 0.22f, 0.08f}, 2.5f );	
		} else if(level >= 2){
			esc.Init( new float[3] {0.6f, 0.25f, 0.15f}, 2f );	
		} else{
			esc.Init( new float[3] {0.5f, 0.28f, 0.22f}, 1f );	
		}
		
		yield return new WaitForSeconds(mainController.GetPreWait());
		mainController.StartGame();
		
		while(!mainController.PlanoFora()) {
			yield return null;	
		}
		gameStarted = true;
	}
	
	void OnTriggerEnter(Collider col){
		// Touching a collider tagged "colRuim" plays the particle effect.
		if(col.tag == "colRuim") {
			part.Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!gameStarted || endGame) return;
		
		timer -= Time.deltaTime;
		mainController.SetTimer(timer);
		if(timer <= 0 ) {
			mainController.SetLastGame(false);
			endGame = true;
			return;
		}
		
		// Setting `endGame` here also freezes the countdown for the rest of the round, so the
		// timer cannot expire mid-jump. `pulando` blocks a second touch from starting another
		// jump.
		if(Input.touches.Length > 0 && !pulando) {
			pulando = true;
			esc.Parar();
			endGame = true;
			
			if(esc.AcertouPositBoa()) {
				acertou = true;
			}
			StartCoroutine(Pular());
		}
	}
	
	IEnumerator Pular() {
		animation["pulo"].time = 0;
		animation.Play("pulo");
		
		pulando = true;
		
		int indexPosit;
		// A hit lands on `posits[0]` and a miss on `posits[1]`, so the array needs at least two
		// entries.
		if(acertou) {
			indexPosit = 0;
		} else {
			indexPosit = 1;
		}
		
		audio.Play();
		yield return StartCoroutine(Animatrox.Arco(transform, posits[indexPosit].position, 2f, 0.5f));
		
		if(acertou) {
			float timerAnim = 0f;
			
			// Zeroing y keeps the look direction horizontal, so the frog turns to face the camera
			// without tilting.
			Vector3 posicaoDaRotacaoAlvo = Camera.main.transform.position - transform.position;
			posicaoDaRotacaoAlvo.y = 0;
			Quaternion newRot = Quaternion.LookRotation(posicaoDaRotacaoAlvo);
			
			
			// Each frame slerps from the current rotation by `timerAnim*2`, and the loop ends once
			// more than 0.2 s has passed. The turn eases toward the camera rather than snapping to
			// it.
			do {
				transform.rotation  = Quaternion.Slerp( transform.rotation, newRot, timerAnim * 2f );
			timerAnim += Time.deltaTime;
			yield return null;
			} while(timerAnim <= 0.2f);
			
			animation.CrossFade("danca");
			
			
			mainController.SetLastGame(true);
		} else {
			animation.CrossFade("facePalm");
			
			mainController.SetLastGame(false);
		}
	}
}
