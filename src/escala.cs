using UnityEngine;

// Layout: the pointer is child 0, then one zone per weight; the pointer moves along the gauge's local X from -0.5 (start of the first zone) to 0.5 (end of the good zone).
/// <summary>
/// Timing gauge: the pointer sweeps back and forth until Parar, and AcertouPositBoa tells whether
/// it stopped in the good zone. The zones follow the weights given to Init, from one end of the
/// gauge to the other; the last weight is the good zone, at the far end.
/// </summary>
public class escala : MonoBehaviour {
	
	private Transform ponteiro;
	private float inicioZonaBoa;
	private float velocidade;
	private float tempo;
	private float posit;
	private bool movendo;
	
	/// <summary>
	/// pesos are the zone lengths from the -0.5 end, as fractions of the whole (they are divided by
	/// their sum); velocidade is in gauge lengths per second.
	/// </summary>
	public void Init(float[] pesos, float velocidade){
		ponteiro = transform.GetChild(0);
		float soma = 0f;
		for (int i = 0; i < pesos.Length; i++){
			soma += pesos[i];
		}
		// Zone i is child i + 1, laid from the -0.5 end as long as its share of the gauge.
		float inicio = 0f;
		for (int i = 0; i < pesos.Length; i++){
			Transform zona = transform.GetChild(i + 1);
			zona.localScale = new Vector3(pesos[i] / soma, zona.localScale.y, zona.localScale.z);
			zona.localPosition = new Vector3(inicio + zona.localScale.x / 2f - 0.5f, zona.localPosition.y, zona.localPosition.z);
			inicio += zona.localScale.x;
		}
		// The good zone runs from here to the far end, 0 to 1 along the gauge.
		inicioZonaBoa = 1f - (pesos[pesos.Length - 1] / soma);
		this.velocidade = velocidade;
		tempo = 0f;
		posit = 0f;
		movendo = true;
		PosicionarPonteiro();
	}
	
	void Update () {
		if (!movendo){return;}
		tempo += Time.deltaTime * velocidade;
		// Goes 0 to 1 and back again.
		posit = Mathf.PingPong(tempo, 1f);
		PosicionarPonteiro();
	}
	
	public void Parar(){
		movendo = false;
	}
	
	public bool AcertouPositBoa(){
		// Before Init there is no zone to hit, and a moving pointer has not stopped in it.
		return ponteiro != null && !movendo && posit >= inicioZonaBoa;
	}
	
	private void PosicionarPonteiro(){
		Vector3 pos = ponteiro.localPosition;
		pos.x = posit - 0.5f;
		ponteiro.localPosition = pos;
	}
}
