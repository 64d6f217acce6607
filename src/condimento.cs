/*
 * Squirts a condiment. Atira turns emission on for 0.1 s with a random pitch, then reveals the
 * next hidden catchup object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class condimento : MonoBehaviour
{
	public ParticleSystem part;
	public GameObject[] catchup;
	public int cont = 0;

	void Start ()
	{
		part.enableEmission = false;
		foreach (GameObject cat in catchup) {
			cat.SetActiveRecursively(false);
		}
	}

	public IEnumerator Atira ()
	{
		part.enableEmission = true;
		audio.pitch = UnityEngine.Random.Range (0.8f, 1.2f);
		audio.Play ();
		yield return new WaitForSeconds(0.1f);
		catchup[cont].SetActiveRecursively(true);
		// cont walks the array, one object per call.
		cont++;
		part.enableEmission = false;
	}
}
