/*
 * Runs a mirror game: the enemy frog switches between dancing and face-palming at random
 * intervals, and each tap toggles the player's frog. The result is a win only if both states match
 * when the timer reaches zero.
 */
using UnityEngine;
using System.Collections;

public class dancaOuNao: MonoBehaviour {
	public bool estadoAtualInimigo;
	public bool estadoAtualPlayer;
	public Animation[] sapos;
	public TextMesh[] labels;
	
	private float tempoAtual;
	private float timerMudanca;
	private float[] timerMinMax;
	private float timer;
	private float level;
	private bool endGame;
	private bool gameStarted;
	
	IEnumerator Start(){
		timer = mainController.GetTimer();
		level = mainController.GetLevel();
		mainController.SetTimer(timer);

		yield return new WaitForSeconds(mainController.GetPreWait());
		yield return StartCoroutine(mainController.SetGameHint(2));
		
		timerMinMax = new float[2];
		// The shortest interval drops with level, e.g. 0.7 s at level 1 and 0.1 s at level 3.
		timerMinMax[0] = 1 - (level * 0.3f);
		timerMinMax[1] = 1 + mainController.Map(level,1,3,0.9f,0f);
		// The first switch is drawn from the same range.
		timerMudanca = UnityEngine.Random.Range(timerMinMax[0],timerMinMax[1]);

		labels[0].text = XmlMan.LoadLabel(2,0);
		labels[1].text = XmlMan.LoadLabel(2,1);
		
		float speedAnim = mainController.Map(level,1,3,0.6f,0.9f);
		sapos[0]["facePalm"].speed = speedAnim;
		sapos[1]["facePalm"].speed = speedAnim;
		sapos[0]["danca"].speed = speedAnim;
		sapos[1]["danca"].speed = speedAnim;

		StartCoroutine(Animatrox.RotacaoPingPong(labels[0].transform,new Vector3(25,0,20),0.5f,new Playback()));
		StartCoroutine(Animatrox.RotacaoPingPong(labels[1].transform,new Vector3(25,0,20),0.5f,new Playback()));
		
		mainController.StartGame();
		while(!mainController.PlanoFora())
			yield return null;
		
		gameStarted = true;
		
	}
	
	void Update(){
		if(endGame || !gameStarted)
			return;
		
		timer -= Time.deltaTime;
		mainController.SetTimer(timer);
		if(timer <= 0){
			if(estadoAtualPlayer == estadoAtualInimigo)
				mainController.SetLastGame(true);
			else
				mainController.SetLastGame(false);
			endGame = true;
			return;
		}
		
		// tempoAtual measures the time since the enemy's last switch.
		tempoAtual  += Time.deltaTime;
		
		if(Input.touches.Length > 0)
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				estadoAtualPlayer = !estadoAtualPlayer;
				if(estadoAtualPlayer){
					sapos[0].CrossFade("danca");
					// Copies the enemy's clip time so both frogs move in step.
					sapos[0]["danca"].time = sapos[1]["danca"].time;
				}
				else{
					sapos[0].CrossFade("facePalm");
					sapos[0]["facePalm"].time = sapos[1]["facePalm"].time;
				}
			}
		
		// No switch happens in the last 0.3 s, so the player has time to match the final state.
		if(tempoAtual >= timerMudanca && timer > 0.3f){
			tempoAtual = 0;
			timerMudanca = UnityEngine.Random.Range(timerMinMax[0],timerMinMax[1]);
			estadoAtualInimigo = !estadoAtualInimigo;
			if(estadoAtualInimigo)
				sapos[1].CrossFade("danca");
			else
				sapos[1].CrossFade("facePalm");
		}

	}

}
