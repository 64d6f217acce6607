/*
 * Replaces the base maze's plain cubes with instances of the `parede` prefab and a tiled floor
 * material. Walls and markers are parented to a "PivoAltura" child of the floor, which is raised
 * once building finishes. The floor layout, border and recursive division are the same as in the
 * base class. `PreencherComObjetos` marks the start and end cells and can scatter more markers on
 * distinct random cells.
 */
using UnityEngine;
using System.Collections.Generic;

public class geradorDeLabirintoCustom : geradorDeLabirinto {
	public GameObject parede;
	public Material chaoMat;
	
	protected float alturaMuro;
	protected Transform pivoAltura;
	
	protected override void CriaParede(Vector3 pos, bool eHorizontal){
		// Horizontal walls get -90° about x and vertical ones an extra 90° about y, turning the
		// prefab to run along z.
		Quaternion rot = (eHorizontal) ? Quaternion.Euler(-90,0,0) : Quaternion.Euler(-90,90,0);
		
		GameObject par = Instantiate(parede, pos, rot) as GameObject;
		par.transform.parent = pivoAltura;
	}
	
	public override void NovoLabirinto(){
		GameObject gochao = GameObject.CreatePrimitive(PrimitiveType.Cube);
		chao = gochao.transform;
		chao.localScale = new Vector3(size.x, 0.1f, size.y);
		if(size.x % 2 != 0) {
			chao.Translate(0.5f,0,0); }
		if(size.y % 2 != 0) {
			chao.Translate(0,0,0.5f); }
		
		initPos= chao.position;
		initPos.x -= chao.lossyScale.x/2;
		initPos.z -= chao.lossyScale.z/2;
		fimPos = initPos;
		fimPos.x += size.x;
		fimPos.z += size.y;
		
		// Cloning keeps the assigned material asset untouched. A texture scale equal to `size`
		// gives one tile per cell.
		chaoMat = new Material(chaoMat);
		chaoMat.mainTextureScale = new Vector2(size.x, size.y);
		
		gochao.renderer.material = chaoMat;
		
		// Walls are built at y 0 under this pivot. Translating it afterward by the prefab's z
		// scale lifts them all together, along the pivot's own up axis.
		GameObject altura = new GameObject("PivoAltura");
		pivoAltura = altura.transform;
		pivoAltura.parent = chao;
		pivoAltura.localPosition = Vector3.zero;
		
		CercarLabirinto();
		Dividir(Vetor3Para2(initPos), Vetor3Para2(fimPos));
		PreencherComObjetos(null, (int )(size.x * size.y*0f) ); 
		
		pivoAltura.Translate(0, parede.transform.localScale.z, 0);
		
		pronto = true;
	}
	
	/// <summary>
	/// Markers sit at cell centres. With `initPos` (-2,0,-2) and size 5, the start is (-1.5,0,-1.5)
	/// and the end is (2.5,0,2.5).
	/// </summary>
	public void PreencherComObjetos(GameObject go, int qtd){
		List<Vector3> posits = new List<Vector3>();
		
		int x = (int)size.x;
		int y = (int)size.y;
		
		Vector3 pos = initPos;
		pos.x += 0.5f;	pos.z += 0.5f;
		
		GameObject ponto = CriarPonto(pos, Color.blue);
		ponto.name =  "initPosSphere";
		ponto.transform.parent = pivoAltura;
		
		Vector3 pos_f = fimPos;
		pos_f.x -= 0.5f; pos_f.z -= 0.5f;
		
		ponto = CriarPonto(pos_f, Color.blue);
		ponto.name = "fimPosSphere";
		ponto.transform.parent = pivoAltura;
		
		posits.Add(pos);
		posits.Add(pos_f);
		
		// Rejection sampling redraws until the cell is free, so `qtd` must not exceed x*y-2 or the
		// loop cannot end.
		for(int i = 0; i < qtd; i++){
			Vector3 tmp = pos;
			do{
				tmp = pos;
				tmp.x += Random.Range(0,x);
				tmp.z += Random.Range(0,y);
			}while(!PosicaoValida(tmp, posits));
			
			posits.Add(tmp);
			ponto = CriarPonto(tmp, Color.yellow);
			ponto.transform.parent = pivoAltura;
		}
	}
	
	/// <summary>
	/// Linear scan using Unity's `Vector3 ==`, which treats points within about 1e-5 as equal.
	/// </summary>
	public bool PosicaoValida(Vector3 pos, List<Vector3> posits){
		foreach(Vector3 p in posits){
			if(p == pos) return false;
		}
		
		return true;
	}
}
