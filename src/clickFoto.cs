/*
 * Runs a tap-the-photo round. Start draws 3 to 5 distinct photos, takes a property from one of
 * them and randomly asks for a photo that has it or lacks it. Update cycles the photos at even
 * intervals and ends the round on the first touch, judging only the photo on screen.
 */
using UnityEngine;

public class clickFoto : MonoBehaviour {

	public Texture2D[] fotos;
	public string[] propsFotos;
	public int contadorIndex;
	public TextMesh txt;

	float timer;
	float level;
	float tempoFotos;
	float timerFotos;
	int[] indFotos;
	string objetivo;
	bool modificador; // true = marcar o objetivo. false = nao marcar o objetivo
	bool jogoEncerrado;
	Material mat;
	// Use this for initialization
	void Start ()
	{
		timer = mainController.GetTimer ();
		level = mainController.GetLevel ();
		mat = renderer.materials [1];

		//Definicao das fotos a serem mostradas
		indFotos = new int[(Mathf.RoundToInt (level) + 2)]; //Resultado de 3 a 5

		// Splits the time evenly: a timer of 8 with 4 photos shows each photo for 2 s.
		tempoFotos = timer/indFotos.Length;

		for (int i = 0; i < indFotos.Length; i++) {
			int ind;
			do {
				ind = Random.Range (0, fotos.Length);
			}while(ChecaRepetenciaFoto(ind) == false);

			indFotos[i] = ind;
			contadorIndex++;
		}

		mat.mainTexture = fotos [indFotos [0]];
		// contadorIndex now points one past the shown photo, so contadorIndex-1 is the photo on
		// screen.
		contadorIndex = 1;

		//Definicao do objetivo
		int indObjetivo = indFotos [Random.Range (0, indFotos.Length)];

		// Property lists are separated by '|'.
		string[] propOp = propsFotos[indObjetivo].Split('|');
		objetivo = propOp [Random.Range (0, propOp.Length)];

		//Semelhante ou diferente do objetivo
		if(Random.Range(0,2) == 0)
		{
			modificador = false;
			txt.text = "Tap the NOT\n"+objetivo+" !";
		}
		else
		{
			modificador = true;
			txt.text = "Tap the\n"+objetivo+" !";
		}

		mainController.StartGame ();
	}

	bool ChecaRepetenciaFoto(int indFoto)
	{
		for (int i = 0; i < contadorIndex; i++) {
			if(indFotos[i] == indFoto)
				return false;
		}
		return true;
	}

	void NextFoto()
	{
		if (contadorIndex >= indFotos.Length)
			contadorIndex = 0;

		mat.mainTexture = fotos [indFotos[contadorIndex]];
		contadorIndex++;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (jogoEncerrado)
			return;

		timer -= Time.deltaTime;
		timerFotos += Time.deltaTime;

		if (timer <= 0.0f) {
			EncerraJogo(false);
		}

		if (timerFotos >= tempoFotos) {
			timerFotos = 0.0f;
			NextFoto();
		}

		if (Input.touches.Length > 0) {
			// Wins when the photo's match with the goal agrees with modificador. That means having
			// the property when asked for it, or lacking it when asked for NOT.
			if(ChecaPropriedadeFoto(indFotos[contadorIndex-1],objetivo) && modificador || !ChecaPropriedadeFoto(indFotos[contadorIndex-1],objetivo) && !modificador)
			{
				EncerraJogo(true);
			}else
			{
				EncerraJogo(false);
			}
		}
	}

	void EncerraJogo(bool valor)
	{
		mainController.SetLastGame (valor);
		jogoEncerrado = true;
	}

	bool ChecaPropriedadeFoto(int index, string propAnalisada)
	{
		string[] propriedades = propsFotos[index].Split('|');

		foreach (string p in propriedades) {
			if(p == propAnalisada) return true;
		}

		return false;
	}
}
