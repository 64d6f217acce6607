/*
 * Waits the pre-round delay, starts the game, then sets `gameStarted` once
 * `mainController.PlanoFora()` returns true.
 */
using UnityEngine;
using System.Collections;

public class inicializadorDeCena : MonoBehaviour {
	bool endGame = false, gameStarted = false;
	
	IEnumerator Start () {
		yield return new WaitForSeconds(mainController.GetPreWait());
		mainController.StartGame();
		
		while(!mainController.PlanoFora()) {
			yield return null;	
		}
		gameStarted = true;
	}
}
