/*
 * Runs an erasing minigame. Start spawns a drawing chosen by level and waits on mainController
 * before play begins. Update counts down and lets one finger drag the eraser, and the trigger
 * callbacks fade each drawing part the eraser rubs. A part vanishes at 5% alpha; erasing
 * numDesenhos parts wins, and running out of time loses.
 */
using UnityEngine;
using System.Collections;

public class apagaDesenho : MonoBehaviour
{
	public bool acertouBorracha;
  public float initY;
  public float dist;
	public Transform mesa;
	public Material mat;
	public Renderer rend;
	public Color corAntiga;
	public float forcaApagao;
	public AudioClip[] sons;
  public int numDesenhos = 1;
  public GameObject[] desenhos;
  public float speedApaga = 0.1f;
  public float delayStay = 1f;

	private float timer;
  private int level;
	private bool endGame;
  private bool gameStarted;
  private float timerApagao;
	private Vector2 positAntiga;
	private float timerStay;

  IEnumerator Start ()
	{
		timer = mainController.GetTimer ();
    level = Mathf.RoundToInt (mainController.GetLevel ());
		mainController.SetTimer (timer);
    yield return new WaitForSeconds (mainController.GetPreWait ());
    yield return StartCoroutine (mainController.SetGameHint (10));

    initY = transform.position.y;
    // Depth from the camera to the eraser, reused so a dragged touch lands on the eraser's z
    // plane.
    dist = transform.position.z - Camera.main.transform.position.z;

    // Levels 2 and 3 or higher spawn a drawing with two parts to erase and lower speedApaga by 1.5
    // or 3. Lower levels spawn a single part. Each drawing sits one unit below mesa on z.
    if(level >= 3)
    {
      Instantiate(desenhos[2], mesa.position - new Vector3(0f, 0f, 1f), desenhos[2].transform.rotation);
      speedApaga -= 3f;
      numDesenhos = 2;
    }
    else if(level == 2)
    {
      Instantiate(desenhos[1], mesa.position - new Vector3(0f, 0f, 1f), desenhos[1].transform.rotation);
      speedApaga -= 1.5f;
      numDesenhos = 2;
    }
    else
    {
      Instantiate(desenhos[0], mesa.position - new Vector3(0f, 0f, 1f), desenhos[0].transform.rotation);
      numDesenhos = 1;
    }

    yield return new WaitForSeconds (mainController.GetPreWait ());
    mainController.StartGame ();
		while (!mainController.PlanoFora()) {
			yield return null;
		}
		gameStarted = true;
	}

	void Update ()
  {
    if (!gameStarted || endGame)
			return;

		timer -= Time.deltaTime;
		mainController.SetTimer (timer);
    timerStay += Time.deltaTime;

		if (timer <= 0f) {
			mainController.SetLastGame(false);
			endGame = true;
			return;
		}

    timerApagao += Time.deltaTime;

		if (Input.touches.Length > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
        RaycastHit hit;
        Vector3 sPoint = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0f);
        Ray ray = Camera.main.ScreenPointToRay(sPoint);
				if (Physics.Raycast (ray, out hit)) {
					if (hit.collider.tag == "Player") {
						acertouBorracha = true;
					}
				}
			} else if (Input.GetTouch (0).phase == TouchPhase.Moved) {
				if (acertouBorracha == true) {
					Vector2 vAtual = Input.GetTouch(0).position;
					// Pixel distance since the last Moved sample. positAntiga updates only while
					// dragging, so the first move of a drag is measured from where the previous
					// drag ended.
					forcaApagao = Vector2.Distance(vAtual,positAntiga);
					Vector3 wp = Camera.mainCamera.ScreenToWorldPoint(new Vector3(vAtual.x, vAtual.y, dist));
					transform.position = wp;

          // The scrub sound plays at most every 0.2 seconds, at a random pitch.
          if(forcaApagao > 50f && timerApagao > 0.2f)
          {
            audio.pitch = Random.Range(1.3f, 2f);
            audio.PlayOneShot(sons[0]);
            timerApagao = 0f;
          }
          
          positAntiga = vAtual;
				}
			} else if (Input.GetTouch (0).phase == TouchPhase.Ended) {
				acertouBorracha = false;
			}
		}
	}
	
	void OnTriggerEnter(Collider col){
		if (endGame)
			return;

		// Only one renderer is cached, so overlapping parts share whichever was entered last.
		rend = col.gameObject.renderer;
		corAntiga = rend.material.GetColor ("_TintColor");
    
		Apaga (col);
	}
	
	void OnTriggerStay(Collider col){
    if (endGame)
			return;
		if (rend == null) {
			rend = col.gameObject.renderer;
			corAntiga = rend.material.GetColor ("_TintColor");
		}
		Apaga (col);
	}
	
	void OnTriggerExit(Collider col){
		if (endGame)
			return;

		rend = null;
	}
	
	void Apaga(Collider col){
		// Rubbing counts only when the last drag step moved more than 50 pixels. timerStay resets
		// after every fade step, so steps run at most once per delayStay seconds. With the
		// defaults 0.1 and 1 at 60 fps, each step removes about 0.0017 alpha.
		if (forcaApagao < 50f || timerStay < delayStay)
			return;

		corAntiga.a -= speedApaga * Time.deltaTime;
		corAntiga.a = Mathf.Clamp01 (corAntiga.a);
		rend.material.SetColor ("_TintColor", corAntiga);
		// Hides the part and clears the cache so OnTriggerStay picks up the next part. The clear
		// sound plays only while parts remain.
		if (corAntiga.a <= 0.05f) {
			col.gameObject.active = false;
			rend = null;
      numDesenhos--;
      if(numDesenhos > 0)
      {
        audio.pitch = 1f;
        audio.PlayOneShot(sons[1]);
      }

      if (numDesenhos <= 0)
      {
        endGame = true;
        mainController.SetLastGame(true);
      }
		}

    timerStay = 0f;
	}
}
