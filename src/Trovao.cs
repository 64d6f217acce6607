using UnityEngine;
using System.Collections;

/// <summary>
/// Thunder: plays its sound and flashes its renderer (the lightning), which stays hidden between
/// claps.
/// </summary>
public class Trovao : MonoBehaviour {
	
	/// <summary>
	/// True from Trovejar until the clip has finished playing.
	/// </summary>
	public bool tocando;
	
	void Awake () {
		renderer.enabled = false;
	}
	
	public void Trovejar(){
		StopAllCoroutines();
		StartCoroutine(Clarao());
	}
	
	private IEnumerator Clarao(){
		tocando = true;
		audio.Play();
		// Two quick flashes at the start of the clap.
		renderer.enabled = true;
		yield return new WaitForSeconds(0.1f);
		renderer.enabled = false;
		yield return new WaitForSeconds(0.05f);
		renderer.enabled = true;
		yield return new WaitForSeconds(0.1f);
		renderer.enabled = false;
		while (audio.isPlaying){
			yield return null;
		}
		tocando = false;
	}
}
