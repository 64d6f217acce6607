using UnityEngine;
using System.Collections;

/// <summary>
/// Frog choir game: the frogs croak a sequence, then the player taps them in the same order. Every
/// croak reports back through SapoTocado once it is well under way; that starts the next croak of
/// the sequence, and in the player's turn it is checked against the sequence.
/// </summary>
public class sapoCoaxaGM : MonoBehaviour {
	private enum EnumEstado {esperando, mostrando, jogando, fim}
	
	public sapoCoaxa[] sapos;
	
	private static sapoCoaxaGM M;
	
	private EnumEstado estado = EnumEstado.esperando;
	private int[] sequencia;
	private int indice;
	private float timer;
	private float level;
	
	void Awake () {
		M = this;
	}
	
	IEnumerator Start () {
		timer = mainController.GetTimer();
		level = mainController.GetLevel();
		mainController.SetTimer(timer);
		
		// Each frog gets its own note, low to high, and all share the level's speed.
		float speedAnim = mainController.Map(level, 1f, 3f, 1f, 2f);
		for (int i = 0; i < sapos.Length; i++){
			sapos[i].SetPitch(0.8f + 0.25f * i);
			sapos[i].SetAnimSpeed(speedAnim);
		}
		
		// Levels 1 to 3 give 3 to 6 croaks; the same frog never croaks twice in a row.
		int tamanho = Mathf.RoundToInt(mainController.Map(level, 1f, 3f, 3f, 6f));
		sequencia = new int[tamanho];
		for (int i = 0; i < tamanho; i++){
			int s = Random.Range(0, sapos.Length);
			while (i > 0 && sapos.Length > 1 && s == sequencia[i - 1]){
				s = Random.Range(0, sapos.Length);
			}
			sequencia[i] = s;
		}
		
		yield return new WaitForSeconds(mainController.GetPreWait());
		yield return StartCoroutine(mainController.SetGameHint(14));
		mainController.StartGame();
		
		while (!mainController.PlanoFora()){
			yield return null;
		}
		
		// The sequence plays first; the timer only runs in the player's turn.
		estado = EnumEstado.mostrando;
		indice = 0;
		Coaxar(sapos[sequencia[0]]);
	}
	
	void Update () {
		if (estado != EnumEstado.jogando){return;}
		
		timer -= Time.deltaTime;
		mainController.SetTimer(timer);
		if (timer <= 0){
			Perdeu();
			return;
		}
		
		if (Input.touches.Length > 0 && !mainController.IsPaused()){
			for (int i = 0; i < Input.touches.Length; i++){
				if (Input.GetTouch(i).phase == TouchPhase.Began){
					RaycastHit hit;
					Vector3 p = new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, 0);
					Ray ray = Camera.main.ScreenPointToRay(p);
					if (Physics.Raycast(ray, out hit)){
						// The collider must be on the frog's own object.
						sapoCoaxa sapo = hit.collider.GetComponent<sapoCoaxa>();
						if (sapo != null){
							Coaxar(sapo);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Called by a frog partway through its croak.
	/// </summary>
	public static void SapoTocado(GameObject sapo){
		if (M == null){return;}
		M.Tocado(sapo);
	}
	
	private void Tocado(GameObject sapo){
		if (estado == EnumEstado.mostrando){
			indice++;
			if (indice < sequencia.Length){
				Coaxar(sapos[sequencia[indice]]);
			}else{
				indice = 0;
				estado = EnumEstado.jogando;
			}
		}else if (estado == EnumEstado.jogando){
			if (sapo != sapos[sequencia[indice]].gameObject){
				Perdeu();
				return;
			}
			indice++;
			if (indice >= sequencia.Length){
				estado = EnumEstado.fim;
				foreach (sapoCoaxa s in sapos){
					s.Dancar();
				}
				mainController.SetLastGame(true);
			}
		}
	}
	
	private void Perdeu(){
		estado = EnumEstado.fim;
		foreach (sapoCoaxa s in sapos){
			s.FacePalm();
		}
		mainController.SetLastGame(false);
	}
	
	private void Coaxar(sapoCoaxa sapo){
		// The croak runs on the frog itself, so its Dancar and FacePalm can stop it.
		sapo.StartCoroutine(sapo.Coaxar());
	}
}
