/*
 * Runs an ironing game: the player drags the iron along z, and each pair of trousers' animation
 * advances with the iron's progress from its start toward alvo. Start reads the level, which is
 * also the number of trousers, sets up the animations and waits for PlanoFora. Update handles the
 * dragging and the timer, and ProximaCalca brings in the next trousers once one is done.
 */
using UnityEngine;
using System.Collections;

public class ferroDePassar: MonoBehaviour {

	public bool acertouFerro;
	public bool podeMover;
	public Transform[] calcas;
	public AnimationState[] anims;
	public Transform alvo;
	public int qtdCalcas = 1;
	public int indexCalcas;
	public float speedInterp = 8;
	public float dist;
	
	private float initZ;
	private float targetZ;
	
	private bool endGame;
	private bool gameStarted;

	private float timer;
	private int level;

	IEnumerator Start(){

		timer = mainController.GetTimer();
		level = Mathf.RoundToInt(mainController.GetLevel());
		mainController.SetTimer(timer);

		speedInterp = mainController.Map(level,1,3,10,20);
		qtdCalcas = level;


		anims = new AnimationState[calcas.Length];

		for(int i = 0; i < qtdCalcas; i++){
			anims[i] = calcas[i].animation["calcaM"];
			anims[i].enabled = true;
		}

		// The animations are enabled only briefly; afterwards they advance only when Update sets
		// their time.
		yield return new WaitForSeconds(0.1f);

		for(int i = 0; i < qtdCalcas; i++)
			anims[i].enabled = false;

		yield return new WaitForSeconds(mainController.GetPreWait());
		yield return StartCoroutine(mainController.SetGameHint(18));

		initZ = transform.position.z;
		targetZ = alvo.position.z;

		// The x gap to the camera is the depth used to turn touch points into world points.
		dist = Camera.main.transform.position.x -  transform.position.x;
		yield return new WaitForSeconds(mainController.GetPreWait());
		mainController.StartGame();

		while(!mainController.PlanoFora())
			yield return null;

		gameStarted = true;
		podeMover = true;

	}
	
	void Update(){
		
		if(!gameStarted || endGame || !podeMover)
			return;
		
		timer -= Time.deltaTime;
		mainController.SetTimer(timer);
		
		if(timer <= 0){
			mainController.SetLastGame(false);
			endGame = true;
			return;
		}

		
		// Disabled every frame and re-enabled only when progress grows, so the animation never
		// plays on its own.
		anims[indexCalcas].enabled = false;
		
		if(Input.touches.Length > 0 && !mainController.IsPaused()){
			
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				
				Vector3 pos = new Vector3(Input.GetTouch (0).position.x, Input.GetTouch (0).position.y,0);
				Ray ray = Camera.main.ScreenPointToRay(pos);
				RaycastHit hit;
				
				if(Physics.Raycast(ray,out hit)){
					if(hit.collider.tag == "Player")
						acertouFerro = true;
				}
				
			}else if(Input.GetTouch(0).phase == TouchPhase.Moved){
				
				if(acertouFerro){
								
					Vector2 screenPos = Input.GetTouch(0).position;
					Vector3 worldPos = Camera.mainCamera.ScreenToWorldPoint(new Vector3(screenPos.x,screenPos.y,dist));
					
					// Only z follows the finger; x and y are kept.
					worldPos.y = transform.position.y;
					worldPos.x = transform.position.x;

					transform.position = worldPos;

					float newNormTime = mainController.Map(transform.position.z,initZ,targetZ,0,1);
					
					// Progress only moves forward, so dragging back does not undo ironing.
					if(newNormTime > anims[indexCalcas].normalizedTime){

						anims[indexCalcas].normalizedTime = newNormTime;
						anims[indexCalcas].enabled = true;
						
						
						// Past 95% the trousers count as done; the last pair wins, and otherwise
						// input stops until ProximaCalca finishes.
						if(anims[indexCalcas].normalizedTime > 0.95f){

							//terminar a fase
							acertouFerro = false;
							podeMover = false;

							if(indexCalcas+1 >= qtdCalcas){								
								mainController.SetLastGame(true);
								endGame = true;
								return;
							}else
								StartCoroutine(ProximaCalca());
						}
					}
				}
			}else if(Input.GetTouch(0).phase == TouchPhase.Ended){
				acertouFerro = false;
			}
			
		}
	}
	
	IEnumerator ProximaCalca(){
		
		// Moves the iron back along its local x until its z is at or below initZ, raises the
		// finished trousers to y 4, then lowers the next pair to 1.09 below the iron and snaps it
		// there.
		while(transform.position.z > initZ){
			transform.Translate(speedInterp * Time.deltaTime,0,0);
			yield return null;			
		}

		while(calcas[indexCalcas].position.y < 4){
			calcas[indexCalcas].Translate(0,speedInterp * Time.deltaTime,0);
			yield return null;
		}

		indexCalcas++;
		
		float targetY = transform.position.y - 1.09f;

		while(calcas[indexCalcas].position.y > targetY){
			calcas[indexCalcas].Translate(0,-speedInterp * Time.deltaTime,0);
			yield return null;
		}

		Vector3 oldPos = calcas[indexCalcas].position;
		oldPos.y = targetY;
		calcas[indexCalcas].position = oldPos;

		podeMover = true;

	}
}
