/*
 * Runs a tap-to-push sumo round. Start loops both fighters' "luta" animation, derives difficulty
 * values from the level, then waits for the pre-wait and for mainController.PlanoFora() before
 * enabling play. Each LateUpdate a force value decays, rises on every new touch, drives both
 * animations in opposite directions and moves this fighter along z. The round ends on timeout or
 * on a trigger hit.
 */
using UnityEngine;
using System.Collections;

public class sumoFight : MonoBehaviour {
	public Transform inimigoT;
	public Animation inimigoA;
	public AnimationState anim;
	public AnimationState animInimigo;
	
	public float veloxEmpurrao;
	public float veloxMove;
	public float veloxInimigo;
	public float barraForca;
	public float minForca;
	public float maxForca;
	
	private float level;
	private float timer;
	private bool gameStarted;
	private bool endGame;
	
	IEnumerator Start () {
		timer = mainController.GetTimer();
		level = mainController.GetLevel();
		
		inimigoA = inimigoT.animation;
		anim = animation["luta"];
		anim.wrapMode = WrapMode.Loop;
		animInimigo = inimigoA["luta"];
		animInimigo.wrapMode = WrapMode.Loop;
		anim.weight = 1; anim.enabled = true;
		animInimigo.weight = 1; animInimigo.enabled = true;
		
		// Each Map call passes level with the bounds 1 and 3 and a pair of end values. In each
		// pair, the second value means a smaller push, a lower starting and minimum force, a
		// faster drain and a larger opponent.
		veloxEmpurrao = mainController.Map(level, 1, 3, 2, 0.8f);
		barraForca = mainController.Map(level, 1, 3, 0, -0.5f);
		veloxInimigo = mainController.Map(level, 1, 3, 3, 5);
		minForca = mainController.Map(level, 1, 3, -0.5f, -1.2f);
		inimigoT.localScale *= mainController.Map(level, 1, 3, 1, 1.35f);
		
		yield return new WaitForSeconds(0.1f); //Sujeira de prefab atacando - esperando frame
		
		// The pose is shown briefly and then frozen until play begins.
		anim.enabled = false;
		animInimigo.enabled = false;
		yield return new WaitForSeconds(mainController.GetPreWait());
		
		mainController.StartGame();
		while(!mainController.PlanoFora()){
			yield return null;
		}
		
		anim.enabled = true;
		animInimigo.enabled = true;
		gameStarted = true;
	}
	
	void LateUpdate () {
		if(endGame || !gameStarted) return;
		
		timer -= Time.deltaTime;
		if(timer <= 0){
			mainController.SetLastGame(false);
			anim.enabled = false;
			animInimigo.enabled = false;		
			endGame = true;
			return;
		}
		
		// Example: veloxInimigo 3 at 60 frames per second drains 0.05 per frame, while one tap
		// adds veloxEmpurrao at once. The clamp then keeps the value between minForca and
		// maxForca.
		barraForca -= veloxInimigo * Time.deltaTime;
		if(Input.touches.Length > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				barraForca +=  veloxEmpurrao;	
			}
		}
		barraForca = Mathf.Clamp(barraForca, minForca, maxForca);
		
		anim.speed = barraForca;
		// Negating the speed makes the opponent's clip run backwards while the player's runs
		// forward, and the reverse.
		animInimigo.speed = -barraForca;
		
		transform.Translate(0f, 0f, barraForca * veloxMove * Time.deltaTime);
	}
	
	void OnTriggerEnter(Collider col){
		if(endGame || !gameStarted) return;
		
		if(col.tag == "colBoa"){
			mainController.SetLastGame(true);
		}else if(col.tag == "colRuim"){
			mainController.SetLastGame(false);
		}
		// A collider with any other tag still ends the round, without reporting a result.
		endGame = true;
		anim.enabled = false;
		animInimigo.enabled = false;
	}
}
