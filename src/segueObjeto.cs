/*
 * Repositions this object after every Update so it tracks objeto. Either it sticks to the target
 * at dist along its own local up, or it copies only the axes flagged in eixos (x, y, z) and keeps
 * its own value on the others.
 */
using UnityEngine;

public class segueObjeto : MonoBehaviour {
	public Transform objeto;
	public float dist = 10;
	public bool colado = true;
	//x y z
	public bool[] eixos = new bool[3];
	
	void LateUpdate () {
		if(colado){
			transform.position = objeto.position;
			// Translate uses local space by default, so the offset follows this object's rotation.
			transform.Translate(0, dist, 0);
		}else{
			Vector3 npos = new Vector3();
			
			if(eixos[0]){
				npos.x = objeto.position.x;
			}else{
				npos.x = transform.position.x;	
			}
			
			if(eixos[1]){
				npos.y = objeto.position.y;
			}else{
				npos.y = transform.position.y;	
			}
			
			if(eixos[2]){
				npos.z = objeto.position.z;
			}else{
				npos.z = transform.position.z;	
			}
			
			transform.position = npos;
		}
	}
}
