/*
 * Inflates a balloon by taps. After the hint, Start places it at a random x between the two refX
 * markers. Update moves it along local z, counts the timer down and checks touches, and each hit
 * grows the balloon until a tap count based on the level pops it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class balao : MonoBehaviour
{
	public AudioClip[] sons;
	public GameObject estouro;
	public float level;
	public Transform pivo;
	public Transform[] refX;
	int size = 0;
	float timer;
	float speed;
	int numEstouro;

	bool endGame = false;
	bool gameStarted = false;
	IEnumerator Start ()
	{
		timer = mainController.GetTimer ();
		level = mainController.GetLevel ();

		yield return new WaitForSeconds (mainController.GetPreWait ());
		yield return StartCoroutine (mainController.SetGameHint (6));
		mainController.SetTimer (timer);
		speed = Mathf.Clamp (level, 1, 4); //1 to 4
		numEstouro = Mathf.RoundToInt (level) + 2;//3 to 5
		Vector3 newPos = transform.position;
		newPos.x = UnityEngine.Random.Range (refX [0].position.x, refX [1].position.x);
		transform.position = newPos;
		mainController.StartGame ();

		while (!mainController.PlanoFora ()) {
			yield return null;
		}

		gameStarted = true;
	}
	
	void Update ()
	{
		if (!gameStarted || endGame)
			return;

		transform.Translate (0, 0, speed * Time.deltaTime);
		timer -= Time.deltaTime;
		mainController.SetTimer (timer);
		if (timer <= 0) {
			mainController.SetLastGame (false);
			// Removes only this component, which stops Update while the balloon stays in the
			// scene.
			Destroy (this);
		}

		ChecaToque ();
	}
	
	void ChecaToque ()
	{
		if (Input.touches.Length > 0) {
			for (int i = 0; i < Input.touches.Length; i++) {
				if (Input.GetTouch (i).phase == TouchPhase.Began) {
					RaycastHit hit;
					Vector3 p = new Vector3 (Input.GetTouch (i).position.x, Input.GetTouch (i).position.y, 0);
					Ray ray = Camera.mainCamera.ScreenPointToRay (p);
					// Any collider hit counts, and the return allows at most one tap per frame.
					if (Physics.Raycast (ray, out hit)) {
						Tocado ();
						return;
					}
				}
			}
		}
	}
	
	void Tocado ()
	{
		size++;
		// At level 1 the third tap pops it, and at level 3 the fifth. Each earlier tap scales it
		// by 1.2.
		if (size >= numEstouro) {
			mainController.SetLastGame (true);
			Instantiate (estouro, pivo.position, transform.rotation);
			Destroy (gameObject);
		} else {
			audio.PlayOneShot (sons [0]);
			transform.localScale *= 1.2f;
		}
	}
}
