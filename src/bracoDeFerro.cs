/*
 * Plays an arm-wrestle by driving two paused animation states from one force value. Start picks
 * the opponent's mesh by level, sets the difficulty and freezes both clips at their midpoint.
 * LateUpdate decays the force, adds to it on each new touch and sets the clips' speeds from it in
 * opposite directions. This goes on until either end of the clip or the timer decides the round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class bracoDeFerro : MonoBehaviour
{
	
	public SkinnedMeshRenderer bracoInimigo;
	public Mesh[] malhas;
	public Material matRobo;
	public Animation[] bracos;
	public AnimationState[] anims;
	public float barraForca = 0f;
	public float veloxEmpurrao = 0.1f;
	public float veloxInimigo = 3f;
	public float minForca;
	public float maxForca;

	float level;
	float timer;
	bool gameStarted = false;
	bool endGame = false;
	
	// Use this for initialization
	IEnumerator Start ()
	{
		timer = mainController.GetTimer ();
		level = mainController.GetLevel ();

		// Level 3 and up swap in the robot mesh with two robot materials and move its parent in z.
		// Level 2 only swaps the mesh.
		if (level >= 3) {
			bracoInimigo.sharedMesh = malhas [1];
			Material[] mats = new Material[2];
			mats [0] = matRobo;
			mats [1] = matRobo;
			bracoInimigo.materials = mats;
			Vector3 pos = bracoInimigo.transform.parent.position;
			pos.z = -10.71489f;
			bracoInimigo.transform.parent.position = pos;
		} else if (level >= 2) {
			bracoInimigo.sharedMesh = malhas [0];
		}

		anims = new AnimationState[2];
		anims [0] = bracos [0] ["quedaDeBraco"];
		anims [1] = bracos [1] ["quedaDeBraco"];
		anims [0].normalizedTime = 0.5f;
		anims [1].normalizedTime = 0.5f;
		anims [0].weight = 1;
		anims [1].weight = 1;
		// Each call pairs a level-1 endpoint with a level-3 one. At level 3 the opponent pulls at
		// 4 per second against 0.9 per tap, and the force is held between -0.45 and 0.4.
		veloxEmpurrao = mainController.Map (level, 1, 3, 1, 0.9f);
		barraForca = mainController.Map (level, 1, 3, 0f, -0.5f);
		veloxInimigo = mainController.Map (level, 1, 3, 3f, 4f);
		minForca = mainController.Map (level, 1, 3, -0.2f, -0.45f);
		maxForca = mainController.Map (level, 1, 3, 1f, 0.4f);
		anims [0].speed = 0;
		anims [1].speed = 0;
		anims [0].enabled = true;
		anims [1].enabled = true;
		yield return new WaitForSeconds (mainController.GetPreWait ());
		mainController.StartGame ();

		while (!mainController.PlanoFora ()) {
			yield return null;
		}

		gameStarted = true;
	}

	void LateUpdate ()
	{
		if (endGame || !gameStarted)
			return;
		
		timer -= Time.deltaTime;
		if (timer <= 0.0f) {
			mainController.SetLastGame (false);
			endGame = true;
			StopGame ();
			return;
		}

		// The opponent's pull scales with frame time, while a push is a fixed step per new touch.
		barraForca -= veloxInimigo * Time.deltaTime;
		barraForca = Mathf.Clamp (barraForca, minForca, maxForca);

		if (Input.touches.Length > 0)
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				barraForca += veloxEmpurrao;
				barraForca = Mathf.Clamp (barraForca, minForca, maxForca);
			}

		anims [0].speed = barraForca;
		// Negated so the second arm plays backward while the first plays forward.
		anims [1].speed = -barraForca;

		// Clamping keeps the time within 0 to 1 so the end checks below can trigger.
		anims [0].normalizedTime = Mathf.Clamp (anims [0].normalizedTime, 0, 1);
		anims [1].normalizedTime = Mathf.Clamp (anims [1].normalizedTime, 0, 1);

		// Past 0.95 the player wins, and below 0.05 the player loses.
		if (anims [0].normalizedTime > 0.95f) {
			endGame = true;
			mainController.SetLastGame (true);
			StopGame ();
		} else if (anims [0].normalizedTime < 0.05f) {
			endGame = true;
			mainController.SetLastGame (false);
			StopGame ();
		}

	}

	void StopGame ()
	{
		barraForca = 0;
		anims [0].speed = 0;
		anims [1].speed = 0;
	}

}
