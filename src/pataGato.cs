/*
 * Runs a timed catching round. A touch picks whatever its ray hits and drags it at this object's
 * depth. While this object touches a "colBoa" collider, it carries that object down to y -2.2,
 * destroys it and returns. After numAlvo catches the round is won and gato moves to positGato; if
 * the timer runs out first, the round is lost.
 */
using UnityEngine;
using System.Collections;

public class pataGato : MonoBehaviour 
{
	public Transform tocado,gato,pivo;
	Camera cam;
	float dist;
	public int numPeixes;
	public int numAlvo = 3;
	public float speed = 5f;
	public AudioClip[] sons;
	public Vector3 positGato;
	Vector3 initPos;
	bool habilitado = true;
	float timer;
	int level;
	bool endGame;
	public GameObject peixe;
	public Transform[] pivos;
	void Start () 
	{
		timer = mainController.GetTimer();
		level = Mathf.FloorToInt(mainController.GetLevel());
		cam = Camera.mainCamera;
		// This z distance from the camera is the drag depth, so dragged objects stay in this
		// object's plane.
		dist = transform.position.z - cam.transform.position.z;
		initPos = transform.position;
		// Spawns level-1 extra catchable objects, one per pivos entry, so level 3 uses pivos[0]
		// and pivos[1]. The target count equals the level.
		for (int i = 1; i < level; i++)
		{
			Instantiate(peixe,pivos[i-1].position,pivos[i-1].rotation);
		}
		numAlvo = level;
		// A larger timer gives a slower carry: a timer of 4 gives a speed of 8.
		speed = 20 - (timer * 3);
		mainController.StartGame();
	}

	void Update () 
	{
	    if (endGame) return;
		timer -= Time.deltaTime;
		if (timer <= 0)
		{
			mainController.SetLastGame(false);
			endGame = true;
			habilitado = false;
			// Stops any catch sequence in progress. Once endGame is set, Update returns early,
			// which also ends dragging.
			StopAllCoroutines();
		}
	
		if (Input.touches.Length > 0)
		{
			// Tocar na tela
		    if (Input.GetTouch(0).phase == TouchPhase.Began) 
			{
		        	Ray ray = Camera.mainCamera.ScreenPointToRay(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y,0));
					RaycastHit hit;
					if (Physics.Raycast(ray,out hit)) 
					{
		        		tocado = hit.transform;
					} 
					else
	              	{
		         		tocado = null;
	              	}
			}   
			else if (tocado != null)
			{
				// Arrastar
				if (Input.GetTouch(0).phase == TouchPhase.Moved) 
				{
					Touch touch = Input.touches[0];
					tocado.position = cam.ScreenToWorldPoint(new Vector3(touch.position.x,touch.position.y,dist));
				}
			}
		}
	}

	/// <summary>
	/// Each stay call starts a coroutine, but habilitado is cleared right away, so only one catch
	/// sequence runs at a time.
	/// </summary>
	IEnumerator OnTriggerStay(Collider col)
	{
		if (endGame) yield break;
		if (habilitado && col.tag == "colBoa")
		{
			habilitado = false;
			numPeixes++;
			audio.PlayOneShot(sons[0]);
			// Only a "colBoa" contact is a catch; anything else is ignored.
			if (numPeixes >= numAlvo)
				endGame = true;
			if (col.tag == "colBoa")
			{
				while (transform.position.y > -2.2)
				{
					// The caught object is pinned to pivo on every frame of the descent.
					col.transform.position = pivo.position;
					transform.Translate(0f,0f,speed*Time.deltaTime);
					yield return null;
				}
				Destroy(col.gameObject);
				// On the final catch this object stays down and habilitado stays false, so no
				// later contact counts.
				if (endGame)
				{
					mainController.SetLastGame(true);
					while (gato.position.y < positGato.y)
					{
						gato.Translate(0f,-speed*Time.deltaTime,0f);
						yield return null;
					}
					gato.position = positGato;
					audio.PlayOneShot(sons[1]);
					yield break;
				}
				while (transform.position.y < initPos.y)
				{
					transform.Translate(0f,0f,-speed*Time.deltaTime);
					yield return null;
				}
				// Snapping to initPos removes any overshoot before catching is enabled again.
				transform.position = initPos;	
				habilitado = true;
			}
		}
	}
}
