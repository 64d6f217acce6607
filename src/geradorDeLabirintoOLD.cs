/*
 * Generates a maze from prefabs on an instantiated floor, which is rotated 270° about x so its
 * local x/y scale maps to world x/z. `Dividir` takes a start point and a far bound. It picks the
 * wall orientation from their extent and lays one row of walls with a single gap, stepping by
 * twice the wall's z scale. Update draws two debug lines at `initPos` and reloads the scene when
 * Escape is held.
 */
using UnityEngine;


public class geradorDeLabirintoOLD : MonoBehaviour {
	public GameObject parede, chao;
	
	public Vector2 size = new Vector2(10,10);
	
	private Vector3 initPos;
	
	
	// Use this for initialization
	void Start () {
		NovoLabirinto();
	}
	
	public void NovoLabirinto(){
		GameObject go = Instantiate(chao, Vector3.zero, Quaternion.Euler(new Vector3(270, 0, 0))) as GameObject;
		
		go.transform.localScale = new Vector3(size.x, size.y, 1);
		// `initPos` is offset by the full scale in x and z, and raised by twice the wall prefab's
		// y scale.
		initPos = go.transform.position;
		initPos.x -= go.transform.lossyScale.x;
		initPos.z -= go.transform.lossyScale.y;
		initPos.y += parede.transform.localScale.y * 2;
		
		Dividir(initPos, size);
	}
	
	// Update is called once per frame
	void Update () {
		Debug.DrawLine(initPos, initPos + new Vector3(1,1,1));
		Debug.DrawLine(initPos + new Vector3(1,0,0), initPos + new Vector3(1,1,1) + new Vector3(1,1,1));
		
		if(Input.GetKey("escape")) Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// Despite its name, `taman` is used as the far corner coordinates, not a width and height, and
	/// is compared directly against `pos`.
	/// </summary>
	private void Dividir(Vector3 pos, Vector2 taman){
		Quaternion rot;
		bool coordenadasConcluidas = false;
		Vector3 tmp = pos;
		float tmanParede = parede.transform.localScale.z;
		bool isDivHoriz = IsDivisaoHorizontal(taman);

		if(isDivHoriz){
			rot = Quaternion.Euler(new Vector3(270, 0,0));
			tmp.x += parede.transform.localScale.z;
			// The integer range excludes its max, so the row z falls in `pos.z+1` .. `taman.y-2`.
			tmp.z = Random.Range((int)pos.z + 1, (int)taman.y -1);
			
			Vector2 tmpTaman = new Vector2(taman.x, pos.z);
			tmpTaman.y = tmp.z;
			
			if((taman.y - pos.z) < 2) {
				Debug.Log("impossivel dividir");
				return;//impossivel dividir
			}
			
			// Walls are spaced two wall-depths apart, so about half the span's width is used as
			// the slot count.
			int limLoop = Mathf.RoundToInt((taman.x - pos.x)/2);
			for(int i = 0; i < limLoop; i++) {
				if(!coordenadasConcluidas) {
					// The first slot with a draw of 6–9 (40%) becomes the gap. If none has been
					// drawn by the last slot, that slot is used, so exactly one gap is left.
					if(Random.Range(0, 10) > 5 || i > (limLoop-2)) {
						coordenadasConcluidas = true;
						tmp.x += tmanParede*2;
						continue;
					}
				}
				
				Instantiate(parede, tmp, rot);
				tmp.x += tmanParede*2;
			}
			
			Debug.Log("divisa OK");
			Debug.Log(pos + " " + tmpTaman);
			// Recurses into the part bounded by the new row, with the row z as its far y.
			Dividir(pos, tmpTaman);
		}else{
			rot = Quaternion.Euler(new Vector3(270, 90,0));
			tmp.z += parede.transform.localScale.z;
			// The vertical wall's x is drawn from `pos.x` up to `taman.x-1`.
			tmp.x = Random.Range((int)pos.x, (int)taman.x);
			Vector2 tmpTaman = new Vector2(pos.x, taman.y);
			tmpTaman.x = tmp.x;
			
			if(Mathf.Abs(taman.x - pos.x) < 2) {return;	}//impossivel dividir
			int limLoop = Mathf.RoundToInt((taman.y - pos.z)/2);
			
			for(int i = 0; i < limLoop; i++) {
				if(!coordenadasConcluidas && (Random.Range(0, 10) > 5 || i > (limLoop-2))) {
					coordenadasConcluidas = true;
					tmp.z += tmanParede*2;
				} else {
					Instantiate(parede, tmp, rot);
					tmp.z += tmanParede*2;
				}
			}
			Debug.Log("divisa OK");
			Debug.Log(pos + " " + tmpTaman);
		}
	}
	
	/// <summary>
	/// A horizontal cut is chosen only when the extent is strictly wider than tall; ties go
	/// vertical.
	/// </summary>
	private bool IsDivisaoHorizontal(Vector2 taman){
		if(taman.y >= taman.x) return false;
		return true;
	}
}
