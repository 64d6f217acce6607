/*
 * Builds a maze by recursive division on a black floor cube. `NovoLabirinto` lays out the floor,
 * records its min and max corners in `initPos` and `fimPos` and walls the border. `Dividir` then
 * splits the rectangle with one wall that has a single gap and recurses into both halves until a
 * side is under 2 cells. Every wall is parented to the floor, so Update spins them with it and
 * destroys them together when a new touch regenerates the maze. The `pronto` flag gates
 * regeneration until building finishes.
 */
using UnityEngine;

public class geradorDeLabirinto : MonoBehaviour {
	public Vector2 size = new Vector2(5,5);
	
	protected Vector3 initPos;
	protected Vector3 fimPos;
	protected Transform chao;
	
	protected bool pronto = false;
	
	// Use this for initialization
	protected void Start () {
		NovoLabirinto();
	}
	
	// Cria um ponto na cena
	protected GameObject CriarPonto(Vector3 pos){
		GameObject ponto = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		ponto.transform.localScale = new Vector3(0.2f,0.2f,0.2f);
		ponto.transform.position = pos;
		
		Material mat = ponto.renderer.material;
		mat.color = Color.red;
		ponto.renderer.material = mat;
		return ponto;
	}
	
	/// <summary>
	/// Same as the other overload, but creates a cube in the given colour.
	/// </summary>
	protected GameObject CriarPonto(Vector3 pos, Color col){
		GameObject ponto = GameObject.CreatePrimitive(PrimitiveType.Cube);
		ponto.transform.localScale = new Vector3(0.2f,0.2f,0.2f);
		ponto.transform.position = pos;
		
		Material mat = ponto.renderer.material;
		mat.color = col;
		ponto.renderer.material = mat;
		return ponto;
	}
	
	
	// Cria o chao
	public virtual void NovoLabirinto(){
		GameObject gochao = GameObject.CreatePrimitive(PrimitiveType.Cube);
		chao = gochao.transform;
		chao.localScale = new Vector3(size.x, 0.1f, size.y);
		// The centred cube has edges at ±size/2. For an odd size, a 0.5 shift moves them onto
		// whole numbers: size 5 spans -2..3 instead of -2.5..2.5.
		if(size.x % 2 != 0) {
			chao.Translate(0.5f,0,0);	
		}
		if(size.y % 2 != 0) {
			chao.Translate(0,0,0.5f);	
		}
		
		// `initPos` is the floor's min (x,z) corner and `fimPos` is that corner plus `size`. With
		// size (5,5) these are (-2,0,-2) and (3,0,3), so every cell edge is an integer.
		initPos= chao.position;
		initPos.x -= chao.lossyScale.x/2;
		initPos.z -= chao.lossyScale.z/2;
		fimPos = initPos;
		fimPos.x += size.x;
		fimPos.z += size.y;
		
		Material mat = gochao.renderer.material;
		mat.color = Color.black;
		gochao.renderer.material = mat;
		
		CercarLabirinto();
		Dividir(Vetor3Para2(initPos), Vetor3Para2(fimPos));
		pronto = true;
	}
	
	// Converte o Vector2 para Vector3
	protected Vector3 Vetor2Para3(Vector2 v){
		Vector3 ret = Vector3.zero;
		ret.z = v.y;
		ret.x = v.x;
		ret.y = 0;
		return ret;
	}
	
	// Converte o Vector3 para Vector2
	protected Vector2 Vetor3Para2(Vector3 v){
		Vector2 ret = Vector2.zero;
		ret.x = v.x;
		ret.y = v.z;		
		return ret;
	}
	
	/// <summary>
	/// `posIni`/`posFin` are opposite corners in plan coordinates, where y is world z. The wall
	/// cuts across the longer side, and recursion stops when the side being cut is under 2 cells.
	/// </summary>
	protected void Dividir(Vector2 posIni, Vector2 posFin){
		int i;
		bool eHorizontal;
		
		Vector3 pos = Vetor2Para3(posIni);
		Vector2 tamanho = ChecaTamanho(posIni, posFin);
		eHorizontal = IsDivisaoHorizontal(tamanho);
		
		if(eHorizontal){
			if(tamanho.y < 2){
				return;
			}
			
			pos.x += 0.5f;
			// The integer `Random.Range` excludes its max, so the wall line lies strictly inside
			// the rectangle. From z -2 to 2 it picks -1, 0 or 1.
			pos.z = Random.Range((int)posIni.y + 1, (int)posFin.y);
			// `i` is the single cell left open as a passage. Walls are centred on each other cell
			// at `posIni.x + 0.5 + j`.
			i = Random.Range(0, (int)tamanho.x);
			
			for(int j = 0; j < tamanho.x; j++){				
				if(j == i){
					pos.x ++;
					continue;
				}else{
					CriaParede(pos, true);
					pos.x++;
				}
			}
			
			// The cut line becomes the far edge of the first half and the near edge of the second,
			// so the halves share the new wall.
			Vector2 posIniTmp = posIni;
			Vector2 posFinTmp = posFin;
			posFinTmp.y = pos.z; Dividir(posIniTmp, posFinTmp);
			posIniTmp = posIni;
			posIniTmp.y = pos.z;	posFinTmp = posFin;	Dividir(posIniTmp, posFinTmp);
		}else{
			if(tamanho.x < 2){
				return;
			}
			
			pos.z += 0.5f;
			pos.x = Random.Range((int)posIni.x + 1, (int)posFin.x);
			i = Random.Range(0, (int)tamanho.y);
			
			for(int j = 0; j < tamanho.y; j++){				
				if(j == i){
					pos.z ++;
					continue;
				}else{
					CriaParede(pos, false);
					pos.z++;
				}
			}
			
			Vector2 posIniTmp = posIni;
			Vector2 posFinTmp = posFin;
			posFinTmp.x = pos.x; Dividir(posIniTmp, posFinTmp);
			posIniTmp = posIni;
			posIniTmp.x = pos.x;	posFinTmp = posFin;	Dividir(posIniTmp, posFinTmp);
		}
	}
	
	// Checa dimensoes do retangulo
	protected Vector2 ChecaTamanho(Vector2 posIni, Vector2 posFin){
		Vector2 ret = Vector2.zero;
		ret.x = posFin.x - posIni.x;
		ret.y = posFin.y - posIni.y;
		
		return ret;
	}
	
	// Checa a menor dimensao para corte
	protected bool IsDivisaoHorizontal(Vector2 tamanho){
		// Cuts across the longer dimension. On a square, `Random.Range(0,100) > 50` is true for 49
		// of 100 values.
		if(tamanho.y > tamanho.x) return true;
		if(tamanho.y < tamanho.x) return false;
		return (Random.Range(0, 100) > 50) ? true : false;
	}
	
	/// <summary>
	/// A unit cube flattened to 0.1 across its run: thin in z for a wall running along x, thin in x
	/// for one running along z.
	/// </summary>
	protected virtual void CriaParede(Vector3 pos, bool eHorizontal){
		GameObject parede = GameObject.CreatePrimitive(PrimitiveType.Cube);
		parede.transform.position = pos;
		Vector3 tmp = parede.transform.localScale;
		
		if(eHorizontal){
			tmp.z = 0.1f;
		}else{
			tmp.x = 0.1f;
		}
		
		parede.transform.localScale = tmp;
		
		// Parenting to the floor makes each wall rotate with it and get destroyed with it.
		parede.transform.parent = chao;
	}
	
	protected void Update(){
		// Only a touch that begins after building has finished rebuilds the maze. Destroying the
		// floor also removes its child walls.
		if(pronto && Input.touchCount > 0 ) {	
			if(Input.GetTouch(0).phase == TouchPhase.Began) {
				Destroy(chao.gameObject);
				pronto = false;
				NovoLabirinto();
			}
		}
		
		chao.Rotate(0, 30 * Time.deltaTime, 0);
	}
	
	/// <summary>
	/// Border walls are placed in pairs on opposite edges, one per cell. Size (5,5) gives 10 walls
	/// along x and 10 along z.
	/// </summary>
	protected virtual void CercarLabirinto(){
		Vector3 tmp = initPos;
		tmp.x += 0.5f;
		for(int i = 0; i < size.x; i++){
			CriaParede(tmp, true);
			tmp.z = fimPos.z;
			CriaParede(tmp, true);
			tmp.x ++;
			tmp.z = initPos.z;
		}
		tmp = initPos;
		tmp.z += 0.5f;
		for(int i = 0; i < size.y; i++){
			CriaParede(tmp, false);
			tmp.x = fimPos.x;
			CriaParede(tmp, false);
			tmp.z ++;
			tmp.x = initPos.x;
		}
	}
}
