/*
 * Passes every "colBoa" collider entering this trigger to montaLanche.ColocarIngrediente.
 */
using UnityEngine;

public class pratoLanche : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "colBoa")
		{
			montaLanche.ColocarIngrediente(col);
		}
	}

}
