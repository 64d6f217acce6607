/*
 * Forwards this object's trigger enter and exit events to assignable delegates, passing the object
 * itself and the other collider.
 */
using UnityEngine;

public class eventosBasicos : MonoBehaviour {
	
	public delegate void OnCollisionEnterDelegate(GameObject go, Collider col);
	
	public OnCollisionEnterDelegate colEnter,colExit;
	
	void OnTriggerEnter(Collider col){
		if(colEnter != null)
			colEnter(this.gameObject,col);
	}
	
	void OnTriggerExit(Collider col){
		if(colExit != null)
			colExit(this.gameObject,col);
	}
}
