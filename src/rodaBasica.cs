using UnityEngine;

/// <summary>
/// Builds numFiguras figures around a wheel, gives them textures and spins it, picking the topmost
/// figure on touch.
/// </summary>
public class rodaBasica : MonoBehaviour 
{
	public enum EnumEstadoRoda
	{
		Iniciando,Girando,Parada
	}
 	public int numFiguras;
 	public Texture2D[] figuras;
 	public int raio;
 	public GameObject figura;
 	public int velocidade;
 	public bool emPares;
 	public delegate void OnClique(GameObject go);
 	public OnClique tratadorClique;
 	protected EnumEstadoRoda estado;
 	protected Transform pivo;
 	protected int maiorIndiceDisponivel;
 	protected int menorIndiceDisponivel;

 	public void Inicializar()
 	{
 		pivo = transform.GetChild(0);
 		estado = EnumEstadoRoda.Parada;
 		InstanciarFiguras();
 		PreencherFiguras();
 		// A random start angle of 100 to 300 degrees varies which figure starts on top.
 		transform.Rotate(Random.Range(100,300),0F,0F);
 	}

 	protected void InstanciarFiguras()
 	{
 		// move o pivo no Y pra posição da circunferencia;
 		pivo.Translate(0F,-raio,0F);
 		// solta ele da roda
		pivo.parent = null;
 		// Calcula a porcentagem da rotação total 
 		float passo = 360/(float)numFiguras;
 		// Each figure is spawned at the detached pivot and the wheel turns one step, so the
 		// children end up evenly spaced.
 		for (int i = 0; i < numFiguras; i++)
 		{
 			GameObject temp = Instantiate(figura,pivo.position,Quaternion.identity) as GameObject;
 			Transform tempT = temp.transform;
			tempT.rotation = pivo.rotation;
 			// Coloca a fig na roda
 			tempT.parent = transform;
 			// rotaciona a roda pra instanciar a proxima figura
			transform.Rotate(passo,0F,0F);
 		}
 	}

 	protected virtual void PreencherFiguras()
 	{
 		// Analiza quantas texturas unicas serão usadas
 		int quantUnicas = numFiguras/2;
		ShuffleBag<int> textUnicas = new ShuffleBag<int>();
 		// Caso sejam em pares
 		if (emPares)
 		{
 			// Escolhe a texturas aleatoriamnte
 			menorIndiceDisponivel = Random.Range(0,figuras.Length - quantUnicas + 1 );
 			maiorIndiceDisponivel = menorIndiceDisponivel + quantUnicas -1;
 			// Adiciona elas na randomizadora de textura 2 vezes ( para sortear pares )
 			for (int i = menorIndiceDisponivel; i <= maiorIndiceDisponivel ; i++)
			{
				textUnicas.Add(i,2);
			}
 		}
 		// Caso não sejam em pares
 		else
 		{
 			// Escolhe a texturas aleatoriamnte
 			menorIndiceDisponivel = Random.Range(0,figuras.Length - numFiguras + 1 );
 			maiorIndiceDisponivel = menorIndiceDisponivel + numFiguras -1;
 			// Adiciona elas na randomizadora de textura 1 vez ( para sortear no mais 1 vez √ )
 			for (int i = menorIndiceDisponivel ; i <= maiorIndiceDisponivel; i++)
			{
				textUnicas.Add(i,1);
			}
 		}
 		// Agora escolhe em qual das figuras vai ser, é feito após a randomização pra que
 		// o metodo do arranjo complete as lacunas das figuras que estão faltando
 		for (int i = 0; i < numFiguras; i++)
 		{
 			// Child order follows creation order, which is assumed to match the figures spawned
 			// above.
 			Transform trans = transform.GetChild(i); 
 			Material mat = trans.renderer.material;
 			mat.mainTexture = figuras[textUnicas.Get()];
 			trans.renderer.material = mat;
 		}
 	}

 	public int GetMenorIndiceDisponivel()
 	{
 		return menorIndiceDisponivel;
 	}

 	public int GetMaiorIndiceDisponivel()
 	{
 		return maiorIndiceDisponivel;
 	}

 	protected virtual void Update()
 	{
 		if (estado == EnumEstadoRoda.Girando)
		{
 			transform.Rotate(velocidade*Time.deltaTime,0F,0F);
			if (Input.touchCount > 0)
			{
				ChecarClique();
			}
 		}
 	}

	protected virtual void ChecarClique()
	{
		if (Input.GetTouch(0).phase == TouchPhase.Began)
		{
			// With no figures the handler receives null.
			tratadorClique(RetornaFiguraSelecionada());
		}
	}

	protected virtual GameObject RetornaFiguraSelecionada()
	{
		// The topmost figure in world Y counts as the selected one.
		float maiorPos = Mathf.NegativeInfinity;
		Transform selecionado = null;
		int quantFigs = transform.GetChildCount();	
		for (int i = 0; i < quantFigs; i++)
		{
			Transform temp = transform.GetChild(i);
			if (temp.position.y > maiorPos)
			{
				selecionado = temp;
				maiorPos = temp.position.y;
			}
		}
		if (selecionado != null)
			return selecionado.gameObject;
		else
			return null;
	}

	public void Girar()
 	{
 		estado = EnumEstadoRoda.Girando;
 	}

 	public void Parar()
 	{
 		estado = EnumEstadoRoda.Parada;
 	}

}
