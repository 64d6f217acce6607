/*
 * Flies a joystick-steered craft forward along z in a timed or endless round. Start reads the
 * level and timer, places the first spawns, waits for the hint and intro, then enables the
 * joystick. Update turns input into clamped movement, banking and engine pitch, and in endless
 * mode raises the level and re-derives difficulty through MapVars. Trigger hits end the round or
 * move passed tiles onto the pivots in turn. The static getters read the instance stored in Start,
 * so they work only after Start has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class asaDelta : MonoBehaviour
{
	public VJ joystick;
	public Transform asa;
	public GameObject spawn;
	public int nSpawns = 3;
	public float speed = 5.0f;
	public float speedMove = 50.0f;
	/// <summary>
	/// Lerp factor for rotation, derived from speed in MapVars.
	/// </summary>
	private float speedInterpol;
	public Vector2 limites;
	public float maxLvl = 10.0f;

	private float tempoMap = 1.0f;
	private static asaDelta s;
	private float windFactor;
	public float fatorDist = 70.0f;

	public Transform[] pivoTile;
	public float level;
	public float timer;
	bool endGame = false;
	bool gameStarted = false;
	int indexTile;
	float mapTimer;
	Collider lastCol;
	float initPos;

	int spawnCount;
	bool passouMilhar;
	mainController.EnumGameType gameType;
	public static int GetNSpawns(){return s.nSpawns;}
	
	// Use this for initialization
	IEnumerator Start ()
	{
		s = this;
		level = mainController.GetLevel ();
		timer = mainController.GetTimer ();
		mainController.SetTimer (timer);
		gameType = mainController.GetGameType ();
		// Starts at the last pivot, so the first recycled tile goes there and later ones wrap
		// around to pivot 0.
		indexTile = pivoTile.Length - 1;
		initPos = transform.position.z;
		MapVars ();

		if (gameType == mainController.EnumGameType.NoTime)
			gameType = mainController.EnumGameType.Infinimode;

		// Spacing uses the fatorDist just set by MapVars.
		for (int i = 1; i <= nSpawns; i++)
			Instantiate (spawn, new Vector3 (0, 0, transform.position.z + i * fatorDist), spawn.transform.rotation);

		yield return new WaitForSeconds (mainController.GetPreWait ());
		yield return StartCoroutine (mainController.SetGameHint (22));
		mainController.StartGame ();

		// Endless mode counts up from zero and shows elapsed seconds as the score.
		if (gameType == mainController.EnumGameType.Infinimode){
			timer = 0;
			mainController.SetScoreInTimer(0);
		}

		while (!mainController.PlanoFora ()) {
			yield return null;
		}

		joystick.gameObject.SetActiveRecursively (true);
		gameStarted = true;
		audio.Play ();
	}
	
	void MapVars ()
	{
		// The values chain: at level 2 speedMove is 100, speed is 100*17/150+3 ≈ 14.3 and
		// speedInterpol ≈ 0.143. Map does not clamp, so at level 10 speedMove reaches 500.
		speedMove = Map (level, 1, 3, 50, 150);
		speed = Map (speedMove, 0, 150, 3, 20);
		speedInterpol = Map (speed, 0, 30, 0, 0.3f);
		fatorDist = Map (level, 1, 3, 80, 100);
		audio.volume = Map (level, 1, 3, 0.4f, 1.0f);
		windFactor = Map (level, 1, 3, 0.1f, 0.4f);
	}

	public static float GetNewDist ()
	{
		// Each call advances one step; with initPos 0 and fatorDist 80, successive calls return
		// 80, 160, 240.
		s.spawnCount++;
		return s.initPos + s.fatorDist * s.spawnCount;
	}

	public static float GetPositZ(){return s.transform.position.z;}
	
	// Update is called once per frame
	void Update ()
	{
		if (!gameStarted || endGame)
			return;

		if (gameType == mainController.EnumGameType.Classic) {
			timer -= Time.deltaTime;
			mainController.SetTimer (timer);

			if (timer <= 0.0f) {
				mainController.SetLastGame (true);
				endGame = true;
				audio.Stop ();
				Destroy (joystick.gameObject);
			}
		}
		else if (gameType == mainController.EnumGameType.Infinimode){
			timer += Time.deltaTime;
			// Level rises 0.02 per second, so going from level 1 to the default cap of 10 takes
			// 450 s.
			level += Time.deltaTime*0.02f;
			level = Mathf.Clamp(level, 0, maxLvl);
			mapTimer += Time.deltaTime;
			// Difficulty and score refresh once per tempoMap second, not every frame.
			if(mapTimer > tempoMap)
			{
				MapVars();
				mapTimer = 0.0f;
				mainController.SetScoreInTimer(Mathf.FloorToInt(timer));

				// Runs once, the first time elapsed time reaches 1000 s.
				if(!passouMilhar && timer >= 1000)
				{
					passouMilhar = true;
					mainController.DiminuirScore();
				}
			}
		}

		Vector2 input = joystick.dir;
		float MaxAxis = Mathf.Max (Mathf.Abs (input.x), Mathf.Abs (input.y));
		
		// Pitch eases toward a target set by stick deflection, then windFactor is added, so it
		// settles windFactor/(0.1+windFactor) above the target: 0.5 above at level 1.
		audio.pitch = Mathf.Lerp (audio.pitch, Map (MaxAxis, 0, 1, 0.9f, 1.1f + windFactor), 0.1f + windFactor);
		audio.pitch += windFactor;

		//Rotacao e translacao
		if (input == Vector2.zero) {
			transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.identity, speedInterpol);
		} else {
			// Moves in local x/y, then clamps world x/y to ±limites.
			transform.Translate (input.x * Time.deltaTime * speed, input.y * Time.deltaTime * speed, 0);
			transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -limites.x, limites.x),
	                              	 		  Mathf.Clamp (transform.position.y, -limites.y, limites.y),
	                                 		  transform.position.z);
			// Full right stick banks -40° about forward; full up stick pitches 40° about
			// Vector3.left.
			Quaternion NewAngle = Quaternion.AngleAxis (Map (input.x, -1, 1, 40, -40), Vector3.forward);
			NewAngle *= Quaternion.AngleAxis (Map (input.y, 1, -1, 40, -40), Vector3.left);
			transform.rotation = Quaternion.Lerp (transform.rotation, NewAngle, speedInterpol);
		}

		transform.Translate (0, 0, speedMove * Time.deltaTime);
	}
	
	void OnTriggerEnter (Collider col)
	{
		if(!gameStarted || endGame)
			return;

		// colBoa ends the round as a win, colRuim as a loss.
		if (col.tag == "colBoa") {
			mainController.SetLastGame (true);
			endGame = true;
			audio.Stop ();
			Destroy (joystick.gameObject);
		}
		else if (col.tag == "colRuim") {
			mainController.SetLastGame (false);
			endGame = true;
			audio.Stop ();
			if(gameType == mainController.EnumGameType.Infinimode)
				mainController.SetScoreInTimer(Mathf.RoundToInt(timer));
			Destroy (joystick.gameObject);
		}
		else if (col.tag == "fimRocha") {
			// Ignores a repeated enter from the tile just moved, so one crossing recycles one
			// tile.
			if(col == lastCol)
				return;
			lastCol = col;

			col.transform.position = pivoTile[indexTile].position;
			indexTile = (indexTile + 1) % pivoTile.Length;
		}
	}
	
	/// <summary>
	/// Linear remap without clamping: Map(2,1,3,50,150) = 1*100/2+50 = 100. Equal in_min and in_max
	/// divide by zero.
	/// </summary>
	public static float Map (float x, float in_min, float in_max, float out_min, float out_max)
	{
		return (x - in_min) * (out_max - out_min) / (in_max - in_min) + out_min;
	}

	void OnApplicationPause(bool pause)
	{
	}
}
