/*
 * Drives one frog's idle, croak, dance and face-palm animations. The Coaxar coroutine plays the
 * croak clip from its start, plays the sound at 10% of the clip, notifies sapoCoaxaGM at 40% and
 * returns to idle at 90%. Dancar and FacePalm stop any croak that is running.
 */
using UnityEngine;
using System.Collections;

public class sapoCoaxa : MonoBehaviour {
	public enum estadoSapo {parado, coaxando, dancando}
	public AudioClip[] sons;
	
	public bool endGame = false;
	public estadoSapo state = estadoSapo.parado;
	public float speed = 5.0f;
	public bool podeCoaxar = true;
	
	void Start(){
		animation.Play();
		// Gives each frog a random idle phase, so several frogs do not move in step.
		animation["parado"].normalizedTime = Random.value;
	}
	
	public IEnumerator Coaxar(){
		if(!podeCoaxar) yield break;
		
		bool msg = false;
		bool som = false;
		
		state = estadoSapo.coaxando;
		podeCoaxar = false;
		
		animation.Play("coaxa");
		animation["coaxa"].time = 0;
		
		do{
			if(!som && animation["coaxa"].normalizedTime > 0.1){
				audio.PlayOneShot(sons[0]);
				som = true;
			}
			// podeCoaxar reopens here, before the clip ends, so a new croak can be started on this
			// frog during the tail of the current one.
			if(!msg && animation["coaxa"].normalizedTime > 0.4){
				podeCoaxar = true;
				sapoCoaxaGM.SapoTocado(this.gameObject);
				msg = true;
			}
			yield return null;
		}while(animation["coaxa"].normalizedTime < 0.9);
		
		Parar();
	}
	
	void Parar(){
		state = estadoSapo.parado;
		animation.Play("parado");
	}
	
	public void Dancar(){
		StopAllCoroutines();
		state = estadoSapo.dancando;
		animation.CrossFade("danca");	
	}
	
	public void FacePalm(){
		StopAllCoroutines();
		animation.CrossFade("facePalm");
	}
	
	public void SetAnimSpeed(float f){
		animation["parado"].speed = f;	
		animation["coaxa"].speed = f;	
		// Dance speed is 0.6 of f, clamped to 0.8..1.6. For example, f 1 gives 0.8, f 2 gives 1.2
		// and f 3 gives 1.6.
		animation["danca"].speed =  Mathf.Clamp(f * 0.6f, 0.8f, 1.6f);	
	}
	
	public void SetPitch(float pitch){
		audio.pitch = pitch;
	}
}
