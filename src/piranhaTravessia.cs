/*
 * Drives an object that jumps in an arc on a fixed interval. Init relies on the two splash systems
 * created in Start. It tilts the object, records the start pose, picks a target 1 unit along +z or
 * -z, places splashes 0.5 above the start and the target, and starts the first jump. Pular plays
 * the arc for tempoPulo seconds and snaps back. Update then waits tempo seconds in esperando
 * before jumping again. A trigger with any tag other than "sobe" or "desce" sets parado, which
 * ends the cycle after the current jump.
 */
using UnityEngine;
using System.Collections;

public class piranhaTravessia : MonoBehaviour 
{
	public float timer;
	public float tempo = 20f;
	public GameObject splash;
	public bool dir;
	public enum EnumPiranha
	{
		pulando,esperando,parado
	}
	public EnumPiranha estado = EnumPiranha.esperando;
	/// <summary>
	/// tempoPulo is the length of each arc, while tempo is the wait between arcs.
	/// </summary>
	float tempoPulo = 1f;
	ParticleSystem[] splashes;
	Vector3 initPos,alvoPos;
	Quaternion initRot,finiRot;

	void Start () 
	{
		splashes = new ParticleSystem[2];
		splashes[0] = (Instantiate(splash) as GameObject).GetComponent<ParticleSystem>();
		splashes[1] = (Instantiate(splash) as GameObject).GetComponent<ParticleSystem>();

	}

	/// <summary>
	/// Restarts the wait, so the next jump comes a full t seconds later.
	/// </summary>
	public void SetTempo(float t)
	{
		tempo = t;
		timer = 0.0f;
	}

	public void Init(bool dir , float tempo)
	{
		this.dir = dir;
		transform.Rotate(-60F,0F,0F);
		initRot = transform.rotation;
		initPos = transform.position;
		if (dir)
		{
			finiRot = Quaternion.Euler(330f,0f,0f);
			alvoPos = transform.position + new Vector3(0f,0f,1f);
		}
		else
		{
			finiRot = Quaternion.Euler(330f,180f,0f);
			alvoPos = transform.position + new Vector3(0f,0f,-1f);
		}
		splashes[0].transform.parent = null;
		splashes[1].transform.parent = null;
		splashes[1].transform.position = alvoPos + new Vector3(0f,0.5f,0f);
		// Tagged so that this object's own trigger plays the landing splash.
		splashes[1].tag = "desce";
		splashes[0].transform.position = transform.position + new Vector3(0f,0.5f,0f);

		tempoPulo = tempo;
		StartCoroutine(Pular());
	}

	IEnumerator Pular()
	{
		estado = EnumPiranha.pulando;
		yield return StartCoroutine(Animatrox.RotArco(transform,alvoPos,1.2f,tempoPulo,finiRot));
		transform.position = initPos;
		transform.rotation = initRot;
		// A parado set by a trigger during the arc is kept, so no further jumps start.
		if (estado != EnumPiranha.parado)
			estado = EnumPiranha.esperando;
		timer = 0f;
	}

	void Update () 
	{
		if (estado == EnumPiranha.esperando)
		{
			timer+=Time.deltaTime;
			// With tempo 20, the next jump starts 20 s after the previous arc ended. The timer
			// only advances while the object is waiting.
			if (timer >= tempo)
			{
				StartCoroutine(Pular());
			}
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "sobe")
		{
			splashes[0].Play(true);
		} 
			
		else if (col.tag == "desce")
		{
			splashes[1].Play(true);
		}
		else
		{
			estado = EnumPiranha.parado;
		}

	}
}
