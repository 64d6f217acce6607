/*
 * Drifts along local z each frame, and touching a "spawner" trigger asks its manager to reposition
 * it.
 */
using UnityEngine;

public class particulaFundo : MonoBehaviour 
{
	public particulaFundoMan gm;
	public float speed;

	void Update () 
	{
		transform.Translate(0f,0f,speed*Time.deltaTime);
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.tag == "spawner")
		{
			gm.Spawn(transform);
		}
	}
}
