/*
 * Plays a one-touch wall-breaking round. Start spawns the intact wall for the level and configures
 * esc with level-dependent values. The first touch stops the scale and starts the strike only if
 * esc.AcertouPositBoa() is true. Golpeia pushes the fighter forward until OnTriggerEnter zeroes
 * acertou, swaps in the broken wall and reports the win.
 */
using UnityEngine;
using System.Collections;

public class sumoMan : MonoBehaviour {
	public AudioClip[] sons;
    public escala esc;
	public bool endGame = false;
	public int acertou = 0;
	public Transform pivo;
	public GameObject[] muroBom;
	public GameObject[] muroQuebrado;
	
	private float timer;
	private int level;
	private bool atacando = false;

	IEnumerator Start () {
		timer = mainController.GetTimer();
		// level indexes the wall arrays as level - 1, so it must be at least 1 and no larger than
		// their length.
		level = Mathf.FloorToInt(mainController.GetLevel());
		
		animation["golpe"].speed = 1.2f;
		animation["parado"].wrapMode = WrapMode.Loop;
		
		Instantiate(muroBom[level - 1], pivo.position, pivo.rotation);
		
		if(level >=3){
			esc.Init(new float[]{0.7f, 0.2f, 0.1f}, 2.5f);
		}else if(level >= 2){
			esc.Init(new float[]{0.6f,0.2f,0.2f}, 2);
		}else{
			esc.Init(new float[]{0.5f,0.25f,0.25f}, 1);
		}
		
		yield return new WaitForSeconds(mainController.GetPreWait());
		mainController.StartGame();
	}
	
	void Update(){
		if(endGame) return;
		
		timer -= Time.deltaTime;
		if(timer <= 0){
			mainController.SetLastGame(false);
			endGame = true;
			esc.Parar();
			return;
		}
		// Any touch ends input for the round. endGame is set before the strike, so Update stops
		// here while the coroutine and the trigger keep running.
		if(Input.touches.Length > 0 && !atacando){
			esc.Parar();
			endGame = true;
			if(esc.AcertouPositBoa()){
				acertou = 2;
				StartCoroutine(Golpeia());
			}else{
				mainController.SetLastGame(false);
			}
		}
	}
	
	IEnumerator Golpeia(){
		animation.Play("golpe");
		audio.PlayOneShot(sons[1]);
		bool som = false;
		atacando = true;
		// The loop ends only when OnTriggerEnter sets acertou to 0. After 45% of "golpe" the
		// fighter advances 12 units per second and the impact sound plays once.
		while(acertou != 0){
			if(animation["golpe"].normalizedTime > 0.45f){
				transform.Translate(0, 0, 12 * Time.deltaTime);
				if(!som){
					audio.PlayOneShot(sons[0]);
					som = true;
				}
			}
			yield return 0;
		}
	}
	
	IEnumerator OnTriggerEnter(Collider col){
		col.gameObject.active = false;
		acertou = 0;
		endGame = true;
		Instantiate(muroQuebrado[level - 1], pivo.position, pivo.rotation);
		// Reports the win 0.2 s after the wall breaks.
		yield return new WaitForSeconds(0.2f);
		mainController.SetLastGame(true);
	}
}
