/*
 * Runs an ordered stacking round: each entry of ingredientes must be handled in sequence, with a
 * pulsing arrow pointing at the current one. A normal item is grabbed by touch and dragged on a
 * fixed-height plane until the plate's trigger calls the static ColocarIngrediente, which advances
 * index. An item named "Catchup" instead slides into view and takes two taps, each firing the next
 * condimentos entry. Both paths share index, condimento and acertouIngrediente, and the round ends
 * in a win once index passes the last ingredient, or in a loss when the timer runs out.
 */
using UnityEngine;
using System.Collections;

public class montaLanche : MonoBehaviour 
{
	public Transform seta;
	public condimento[] condimentos;
	private bool condimento;
	/// <summary>
	/// Static handle set in Awake so the static ColocarIngrediente and coroutines can reach this
	/// instance's fields. If more than one instance exists, the last one to wake is used.
	/// </summary>
	private static montaLanche M;
	private float timer;
	private int contadorCondimentos;
	private bool gameStarted;
	public bool acertouIngrediente = false;
	public Transform[] ingredientes;
	public int index;
	public Transform ingrediente;
	private Transform[] pivos;
	public Transform prato;
	public Transform positRef;
	public float posY;
	public float dist;
	private Playback pb;
	public int Layer;
	public float clampX;
	public float clampZ;
	/// <summary>
	/// Taps needed on the condiment step; reset once a step is done, so every condiment step takes
	/// two taps.
	/// </summary>
	private int numCatchup = 2;
	private int LayerIgnore;
	private float speed = 3f;
	private bool endGame;
	
	private void Awake()
	{
		M = this;
	}

	private IEnumerator Start () 
	{
		dist = Vector3.Distance(transform.position,positRef.position);
		// Converts the inspector layer number into a mask, so layer 8 becomes 256. LayerIgnore is
		// every other layer. This runs once, and after it Layer holds a mask rather than a number.
		Layer = 1 << Layer;
		LayerIgnore = ~Layer;

		// pivos runs parallel to ingredientes. Each ingredient needs a child named "pivo" for
		// PosicionaSeta to aim the arrow at.
		pivos = new Transform[ingredientes.Length];
		for (int i = 0; i < ingredientes.Length; i++)
			pivos[i] = ingredientes[i].transform.Find("pivo");

		// The tuning arguments map level 1–3 onto a condiment slide speed of 3–6.
		speed = mainController.Map(mainController.GetLevel(),1f,3f , 3f,6f);

		timer = mainController.GetTimer();
		mainController.SetTimer(timer);

		yield return new WaitForSeconds(mainController.GetPreWait());
		yield return StartCoroutine(mainController.SetGameHint(21));
		mainController.StartGame();
		while (!mainController.PlanoFora())
				yield return null; 
		gameStarted = true;
		PosicionaSeta(0);
		pb = new Playback();
		pb.velocidade = mainController.Map(mainController.GetLevel() ,1f,3f , 0.8f,4f);
		StartCoroutine(Animatrox.EscalaPingPong(seta, new Vector3(0.15f,0.15f,0.15f),1.0f,pb));
	}
	void Update () 
	{
		if (!gameStarted || endGame) return;
		timer -= Time.deltaTime;
		mainController.SetTimer(timer);
		if (timer <= 0)
		{
			mainController.SetLastGame(false);
			seta.gameObject.active = false;
			endGame = true;
			return;	
		}
		// Tocar ingrediente
		if (Input.touches.Length > 0 && !mainController.IsPaused())
		{
		    if (Input.GetTouch(0).phase == TouchPhase.Began) 
			{
		        	Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y,0f));
					RaycastHit hit;
					// Ignoring the drag-plane layer lets the tap ray reach the ingredients behind
					// it.
					if (Physics.Raycast(ray,out hit,Mathf.Infinity,LayerIgnore)) 
					{
						// Only the currently expected ingredient reacts, and taps on any other
						// object are ignored.
						if (hit.transform == ingredientes[index])
						{
							if (this.condimento)
							{
								 StartCoroutine(condimentos[contadorCondimentos].Atira());
								// Each tap fires one condiment shot. On the second tap both index
								// and contadorCondimentos advance. condimentos therefore needs one
								// entry per "Catchup" step, in the same order.
								numCatchup--;
								if (numCatchup <= 0)
								{
									index++;
									contadorCondimentos++;
									numCatchup = 2;
									if (index >= ingredientes.Length)
									{
										endGame = true;
										mainController.SetLastGame(true);
										seta.gameObject.active = false;
									}
									else
									{
										this.condimento = false;
										// index was already incremented, so index-1 is the
										// condiment just finished, and it slides back out.
										StartCoroutine(RecolheCondimento(ingredientes[index-1]));
									}
								}
							}
							else
							{
								// Grabbing moves the arrow to the plate and locks the drag height
								// to the ingredient's current y.
								acertouIngrediente = true;
								ingrediente = hit.transform;
								PosicionaSeta(-1);
								posY = ingrediente.position.y;
							}
						}
		       		}
		    	
				
			}
			// Caso esteja arrastando o dedo ( só funciona se estiver tocando algum ingrediente )
			else if (Input.GetTouch(0).phase == TouchPhase.Moved) 
			{
				if (acertouIngrediente)
				{
					RaycastHit touch;
					Ray ray2 = Camera.main.ScreenPointToRay(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y,0f));
					// The drag-plane hit distance becomes the ScreenToWorldPoint depth. On a miss,
					// the previous dist is kept, which starts as the distance to positRef.
					if (Physics.Raycast(ray2,out touch,Mathf.Infinity,Layer))
					{
						dist = Vector3.Distance(transform.position,touch.point);
					}
					Vector2 tPos = Input.GetTouch(0).position;
					Vector3 posi = Camera.mainCamera.ScreenToWorldPoint(new Vector3(tPos.x,tPos.y,dist));
					// The ingredient keeps its grab height, while x and z are clamped to ±clampX
					// and ±clampZ.
					ingrediente.position = new Vector3(Mathf.Clamp(posi.x,-clampX,clampX),posY,Mathf.Clamp(posi.z,-clampZ,clampZ));
				}
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Ended) 
			{
				acertouIngrediente = false;
				PosicionaSeta(index);
			}
		}
	}
	// É chamado pelo outro script ao encostar o ingrediente no prato
	public static void ColocarIngrediente(Collider col)
	{
		// Snaps the ingredient's parent to world x=0, z=0 at the collider's height. Disabling both
		// colliders stops it from firing the plate again or catching later taps.
		Vector3 posFinal = Vector3.zero;
		posFinal.y = col.transform.position.y;
		col.transform.parent.position = posFinal;
		M.index++;
		col.transform.parent.collider.enabled = false;
		col.enabled = false;
		M.acertouIngrediente = false;
		// Caso tenha chegado ao final do laço e terminado o jogo com sucesso
		if (M.index >= M.ingredientes.Length)
		{
			M.endGame = true;
			M.seta.gameObject.active = false;
			mainController.SetLastGame(true);
		} 
		// Caso seja um condimento
		else if (M.ingredientes[M.index].name == "Catchup")
		{
			// The next item is matched by the exact name "Catchup". This switches taps to shooting
			// mode and starts its slide.
			M.condimento = true;
			M.StartCoroutine(MoveCondimento(M.ingredientes[M.index]));
		}
		// caso seja um ingrediente, manda sinalizar o proximo
		else
		{
			M.condimento = false;
		}
		M.PosicionaSeta(M.index);
	}

	private static IEnumerator MoveCondimento(Transform t)
	{
		// Slides along local z until world y drops to 3.4 or below, re-aiming the arrow every
		// frame because the pivot moves. RecolheCondimento reverses this until y reaches 5.
		while (t.position.y > 3.4f)
		{
			t.Translate(0f,0f,M.speed*Time.deltaTime);
			M.PosicionaSeta(M.index);
			yield return null;
		}
	}

	private static IEnumerator RecolheCondimento(Transform t)
	{
		while (t.position.y < 5.0f)
		{
			t.Translate(0f,0f,-M.speed*Time.deltaTime);
			yield return null;
		}
	}

	private void PosicionaSeta(int index)
	{
		// -1 aims at the plate and a valid index aims at that pivot. An index at or beyond the
		// end, as after a win, leaves the arrow where it is.
		if (index == -1)
		{
			seta.position = prato.position;
			seta.rotation = prato.rotation;
		}
		else if (index < ingredientes.Length)
		{
			seta.position = pivos[index].position;
			seta.rotation = pivos[index].rotation;
		}
	}
}
