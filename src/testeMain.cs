/*
 * Reads timer, level and pre-wait from mainController three times in Start, twice in Awake and
 * twice in every Update, discarding every result. It only calls those getters at each stage of the
 * component's life.
 */
using UnityEngine;

public class testeMain : MonoBehaviour {
	
	void Start(){
		float timerInicial = mainController.GetTimer();
		float level = mainController.GetLevel();
		float preWait = mainController.GetPreWait();
		
		timerInicial = mainController.GetTimer();
		level = mainController.GetLevel();
		preWait = mainController.GetPreWait();
		
		timerInicial = mainController.GetTimer();
		level = mainController.GetLevel();
		preWait = mainController.GetPreWait();
	}
	
	/// <summary>
	/// Awake runs before Start, so these calls come before the ones in Start.
	/// </summary>
	void Awake(){
		float timerInicial = mainController.GetTimer();
		float level = mainController.GetLevel();
		float preWait = mainController.GetPreWait();
		
		timerInicial = mainController.GetTimer();
		level = mainController.GetLevel();
		preWait = mainController.GetPreWait();
	}
	
	void Update(){
		float timerInicial = mainController.GetTimer();
		float level = mainController.GetLevel();
		float preWait = mainController.GetPreWait();
		
		timerInicial = mainController.GetTimer();
		level = mainController.GetLevel();
		preWait = mainController.GetPreWait();
	}
}
