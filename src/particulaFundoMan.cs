/*
 * Spawns qtdParts background particles at pivos[0], each at a random height and with a random
 * speed from minMaxSpeed. When a particle reports reaching a spawner, it is moved back to pivos[0]
 * at a new random height one second later, keeping its speed.
 */
using UnityEngine;
using System.Collections;

public class particulaFundoMan : MonoBehaviour 
{
	public Vector2 minMaxSpeed;
	public int qtdParts;
	public GameObject particula;
	public Transform[] pivos;

	Vector2 minMaxY;

	void Start () 
	{
		// The height band is the pivot's y scale centred on its position: a pivot at y=2 with
		// scale 4 gives heights 0 to 4.
		float altura = pivos[0].lossyScale.y * 0.5f;
		minMaxY = new Vector2(pivos[0].position.y - altura , pivos[0].position.y + altura); 
		for (int i = 0; i < qtdParts; i++)
		{
			Vector3 posi = pivos[0].position;
			posi.y = Random.Range(minMaxY.x,minMaxY.y);
			particulaFundo temp = (Instantiate(particula,posi,transform.rotation) as GameObject).GetComponent<particulaFundo>();
			temp.speed = Random.Range(minMaxSpeed.x,minMaxSpeed.y);
			temp.gm = this;
		}
	}
	void Update () 
	{
	}
	public void Spawn(Transform t)
	{
		StartCoroutine(MoveParticula(t,1f));
	}
	IEnumerator MoveParticula(Transform t,float l)
	{
		yield return new WaitForSeconds(l);
		Vector3 pos = pivos[0].position;
		pos.y = Random.Range(minMaxY.x,minMaxY.y);
		t.position = pos;
	}

}
