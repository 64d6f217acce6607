/*
 * Plays its AudioSource once at start, with a random pitch between min and max.
 */
using UnityEngine;

public class randomizaPitchParticula : MonoBehaviour 
{
	public float min;
	public float max;
	void Start () 
	{
		audio.pitch = Random.Range(min,max);
		audio.Play();
	}
}
