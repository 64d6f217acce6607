/*
 * Runs a wire-loop minigame. After setup through mainController, Update counts down, lets a touch
 * drag a Player-tagged object at this object's depth, and fires thunder at random intervals.
 * Touching a colBoa trigger wins. The ring's colExit callback, wired in Start, loses on colRuim.
 */
using UnityEngine;
using System.Collections;

public class arame : MonoBehaviour
{
  public Trovao trov;
  public Camera cam;
  public float dist;
  public Transform tocado;
  public GameObject[] arames;
  public eventosBasicos argolaScript;
  private float timer;
  private int level;
  private bool gameStarted;
  private bool endGame;
  private float timerTrovao;
  private float tempoTrovao;
  private Vector2 minMaxTempoTrovao;

  IEnumerator Start ()
  {
    timer = mainController.GetTimer ();
		level = Mathf.FloorToInt (mainController.GetLevel());
		mainController.SetTimer (timer);
    yield return new WaitForSeconds (mainController.GetPreWait ());
    yield return StartCoroutine (mainController.SetGameHint (12));

    // The thunder interval shrinks with level: level 1 gives 1.5–3 s, level 2 gives 1–2.1 s and
    // level 3 gives 0.5–1.2 s.
    minMaxTempoTrovao.x = mainController.Map (mainController.GetLevel(), 1f, 3f, 1.5f, 0.5f);
    minMaxTempoTrovao.y = mainController.Map (mainController.GetLevel(), 1f, 3f, 3f, 1.2f);
    cam = Camera.mainCamera;
    dist = transform.position.z - cam.transform.position.z;
    argolaScript.colExit = Tocou;

    // Higher levels enable a different wire, shrink the ring to 0.9 or 0.7 and move this object 2
    // or 5 units along local z.
    if(level >= 3)
    {
      arames[2].active = true;
      argolaScript.transform.localScale *= 0.7f;
      transform.Translate (0f, 0f, 5f);
    }
    else  if(level >= 2)
    {
      arames[1].active = true;
      argolaScript.transform.localScale *= 0.9f;
      transform.Translate (0f, 0f, 2f);
    }
    else
    {
      arames[0].active = true;
    }

    yield return new WaitForSeconds (mainController.GetPreWait ());
    mainController.StartGame ();
		while (!mainController.PlanoFora()) {
			yield return null;
		}
		gameStarted = true;
    trov.Trovejar ();
  }
  
	void Update ()
  {
		if (endGame || !gameStarted)
			return;
		
		timer -= Time.deltaTime;
		mainController.SetTimer (timer);


    if (timer <= 0f) {
      mainController.SetLastGame(false);
      endGame = true;
      return;
    }
    
    if (Input.touches.Length > 0) {
      if (Input.GetTouch (0).phase == TouchPhase.Began) {
        RaycastHit hit;
        Vector3 sPoint = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0f);
        Ray ray = Camera.mainCamera.ScreenPointToRay(sPoint);
				if (Physics.Raycast (ray, out hit)) {
					// A hit on another tag keeps the previous drag target; only a miss clears it.
					if(hit.collider.tag == "Player")
          {
            tocado = hit.transform;
          }
				}
        else
        {
          tocado = null;
        }
			} else {
        if(tocado !=null)
        {
          if (Input.GetTouch (0).phase == TouchPhase.Moved) {
            Touch tp = Input.touches[0];
            tocado.position = cam.ScreenToWorldPoint(new Vector3(tp.position.x, tp.position.y, dist));
          }
        }
      }
    }

    // tempoTrovao starts at 0, so the first time this branch runs it calls Trovejar at once and
    // only then draws a random wait.
    if(!trov.tocando)
    {
      timerTrovao += Time.deltaTime;
      if(timerTrovao >= tempoTrovao)
      {
        timerTrovao = 0f;
        trov.Trovejar ();
        tempoTrovao = Random.Range (minMaxTempoTrovao.x , minMaxTempoTrovao.y);
      }
    }
  }

  void OnTriggerEnter (Collider col)
  {
    if (endGame)
			return;

    if(col.tag == "colBoa")
    {
      endGame = true;
      mainController.SetLastGame(true);
    }
  }

  /// <summary>
  /// Called through argolaScript.colExit with the colliding collider. A colRuim collider loses the
  /// game.
  /// </summary>
  void Tocou(GameObject go, Collider col)
  {
    if (endGame)
			return;

    if(col.tag == "colRuim")
    {
      endGame = true;
      mainController.SetLastGame(false);
    }
  }

}
