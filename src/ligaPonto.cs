/*
 * Runs a timed connect-the-dots round on the ground plane. Start builds `numPontos` points through
 * `pf`, caches their (x,z) coordinates and their LineRenderers, then enables play once
 * `PlanoFora()` is true. Each frame, Update maps the finger into plan coordinates. A drag must
 * begin on point 0, snap each line to the next point in order, and return to point 0 to win.
 * Lifting the finger resets the progress, and the shared timer reports a loss at zero.
 */
using UnityEngine;
using System.Collections;

public class ligaPonto : MonoBehaviour {
	public PolyFactory pf;
	public int pontoAtual;
	public Transform[] pontos;
	public Vector2[] coords;
	public int numPontos;
	public GameObject linha;
	public LineRenderer[] linhas;
	
	public float maxDist = 1f;
	
	bool endGame = false, gameStarted = false;
	
	float timer;
	float level;
	
	Vector2 coordToque;
	Vector3 coordToque3d;
	
	// Use this for initialization
	IEnumerator Start () {
		timer = mainController.GetTimer();
		level = mainController.GetLevel();
		
		mainController.SetTimer(timer);
		yield return new WaitForSeconds(mainController.GetPreWait());
		yield return StartCoroutine(mainController.SetGameHint(8));
		
		// Level 1..3 is mapped to 4..7 and rounded to give the number of dots.
		numPontos = Mathf.RoundToInt(mainController.Map(level, 1,3, 4,7));
		pontos = pf.GeraTwoPeasantsPoly(numPontos);
		linhas = new LineRenderer[pontos.Length];
		
		coords = new Vector2[pontos.Length];
		for(int i = 0; i < pontos.Length; i++) {
			coords[i]  = new Vector2(pontos[i].position.x, pontos[i].position.z);
			linhas[i] = pontos[i].GetComponent<LineRenderer>();
		}
		
		// Squared once here so Update can compare against `sqrMagnitude` without square roots. A
		// radius of 1 stays 1, and 0.5 would become 0.25.
		maxDist = maxDist * maxDist;
		
		mainController.StartGame();
		
		while(!mainController.PlanoFora()) {
			yield return null;	
		}
		gameStarted = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(!gameStarted || endGame) return;
		
		timer -= Time.deltaTime;
		mainController.SetTimer(timer);
		if(timer <= 0 ) {
			mainController.SetLastGame(false);
			endGame = true;
			return;
		}
		
		if(Input.touches.Length > 0) {
			// The touch is projected 2 units in front of the camera. Its x and z become the plan
			// point compared against `coords`.
			coordToque3d = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y, 2));
			coordToque.x = coordToque3d.x;
			coordToque.y = coordToque3d.z; 
			
			if(Input.GetTouch(0).phase == TouchPhase.Began) {
				// Only a touch starting within range of point 0 begins a stroke, setting
				// `pontoAtual` to 1.
				if(SqrDist(coordToque, coords[0]) <= maxDist) {
					pontoAtual++;
				}
			} else if(Input.GetTouch(0).phase == TouchPhase.Moved && pontoAtual > 0) {
				Vector3 tmp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
				tmp.y = 0;
				// The line from the last reached point follows the finger, flattened to y 0.
				linhas[pontoAtual-1].SetPosition(1, tmp);
				
				if(pontoAtual >= linhas.Length && SqrDist(coordToque, coords[0]) <= maxDist) {
					linhas[pontoAtual-1].SetPosition(1, pontos[0].position);
					mainController.SetLastGame(true);
					endGame = true;
				} else if(pontoAtual > 0 && pontoAtual < pontos.Length && SqrDist(coordToque, coords[pontoAtual]) <= maxDist) {					
					if(pontoAtual == linhas.Length) {
						linhas[pontoAtual-1].SetPosition(1, pontos[pontoAtual].position);
					} else {
						linhas[pontoAtual-1].SetPosition(1, pontos[pontoAtual].position);
						pontoAtual++;
					}
				}
			}
		} else {
			// With no touch, progress restarts and every line collapses back onto its own point.
			pontoAtual = 0;
			ResetaLinhas();
		}
	}
	
	float SqrDist(Vector2 a, Vector2 b) {
		return (a - b).sqrMagnitude;
	}
	
	/// <summary>
	/// Setting both ends to the same point gives each line zero length.
	/// </summary>
	void ResetaLinhas() {
		for(int i = 0; i < linhas.Length; i++) {
			linhas[i].SetPosition(0, pontos[i].position);
			linhas[i].SetPosition(1, pontos[i].position);
		}
	}
}
