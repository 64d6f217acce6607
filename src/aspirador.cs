/*
 * Runs a drag-to-collect round. After the hint, Start scatters the papers in depth, subscribes
 * ColetaParticula to the collector's colEnter event and starts the clock once the intro finishes.
 * Update counts down and lets touch 0 grab and drag the object tagged Player. Each colBoa that the
 * collector reports counts toward a target based on the level.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class aspirador : MonoBehaviour
{
	public Rigidbody[] papeis;
	public AudioClip som;
	public bool acertou;
	public float dist;
	public int qtdParticulas;

	public eventosBasicos coletor;
	bool endGame = false;
	bool gameStarted = false;
	float timer = 0.0f;
	int level;
	
	// Use this for initialization
	IEnumerator Start ()
	{
		timer = mainController.GetTimer ();
		level = Mathf.RoundToInt(mainController.GetLevel ());
		mainController.SetTimer (timer);

		yield return new WaitForSeconds(mainController.GetPreWait());
		yield return StartCoroutine (mainController.SetGameHint (11));
		// One item to collect per level, taken from the rounded level.
		qtdParticulas = level;

		for (int i = 0; i < papeis.Length; i++) {
			Vector3 newPos = papeis[i].transform.position;
			newPos.z = UnityEngine.Random.Range(-20f, -11f);
			papeis[i].transform.position = newPos;
		}

		// Distance along world x from the camera to this object. It is passed as the screen z of
		// ScreenToWorldPoint while dragging.
		dist = Camera.main.transform.position.x - transform.position.x;
		dist *= -1;

		coletor.colEnter += ColetaParticula;

		yield return new WaitForSeconds(mainController.GetPreWait());
		mainController.StartGame ();

		while (!mainController.PlanoFora ()) {
			yield return null;
		}

		gameStarted = true;
		audio.Play ();

		StartCoroutine (JogarPapeis ());
	}

	IEnumerator JogarPapeis ()
	{
		// Level 1 throws nothing. Level 2 drops paper 0. Level 3 and up drop both papers, each
		// after a random delay.
		if (level < 2)
			yield break;

		yield return new WaitForSeconds (UnityEngine.Random.Range (0.5f, 1.2f));
		// Integer Range excludes the upper bound, so the downward push is 150 to 249.
		papeis [0].AddForce(0, -UnityEngine.Random.Range (150, 250), 0);
		papeis [0].AddTorque (new Vector3 (UnityEngine.Random.Range (100, 200), UnityEngine.Random.Range (100, 200), 0));

		if (level < 3)
			yield break;

		yield return new WaitForSeconds (UnityEngine.Random.Range (0.5f, 1.2f));
		papeis [1].AddForce(0, -UnityEngine.Random.Range (150, 350), 0);
		papeis [1].AddTorque (new Vector3 (UnityEngine.Random.Range (100, 200), UnityEngine.Random.Range (100, 200), 0));
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!gameStarted || endGame)
			return;

		timer -= Time.deltaTime;
		mainController.SetTimer (timer);
		if (timer <= 0) {
			mainController.SetLastGame (false);
			audio.Stop ();
			endGame = true;
			return;
		}

		if (Input.touches.Length > 0) {
			// A touch starts a drag only if its ray first hits a Player-tagged collider. The flag
			// holds until that touch ends or is cancelled.
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				RaycastHit hit;
				Vector3 p = new Vector3 (Input.GetTouch (0).position.x, Input.GetTouch (0).position.y, 0);
				Ray ray = Camera.main.ScreenPointToRay (p);
				if (Physics.Raycast (ray, out hit)) {
					if (hit.collider.tag == "Player") {
						acertou = true;
					}
				}
			} else if (Input.GetTouch (0).phase == TouchPhase.Moved) {
				if (acertou) {
					Vector2 v = Input.GetTouch (0).position;
					Vector3 p = new Vector3 (v.x, v.y, dist);
					Vector3 p2 = Camera.mainCamera.ScreenToWorldPoint (p);
					transform.position = p2;
				}
			} else if (Input.GetTouch (0).phase == TouchPhase.Ended || Input.GetTouch (0).phase == TouchPhase.Canceled) {
				acertou = false;
			}
		}
	}
	
	public void ColetaParticula (GameObject go, Collider col)
	{
		if (endGame || !gameStarted)
			return;

		if (col.tag == "colBoa") {
			Destroy(col.gameObject);
			audio.PlayOneShot (som);
			qtdParticulas--;

			// Reaching zero wins and swaps the looping audio for the collect sound, played once.
			if (qtdParticulas <= 0) {
				endGame = true;
				mainController.SetLastGame (true);
				audio.clip = som;
				audio.loop = false;
				audio.Play ();
			}
		}
	}
}
