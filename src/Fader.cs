/*
 * Screen-transition coroutines: Entrar and Sair slide textura one unit on or off screen through
 * Animatrox.Mover and wait for it to finish, while FadeIn and FadeOut ramp guitext's alpha between
 * 0 and 0.5.
 */
using UnityEngine;
using System.Collections;

public class Fader : MonoBehaviour {
	
	public Transform textura;

	public GUITexture guitext;

	/// <summary>
	/// Each case first puts textura one unit beyond its end point on that side, then waits for
	/// Mover to finish.
	/// </summary>
	public IEnumerator Entrar(EnumDirecao dirIni, float seconds){
		
		switch(dirIni){

			case EnumDirecao.Baixo:
			textura.position = new Vector3(0,-1,1);
			yield return StartCoroutine(Animatrox.Mover(textura,new Vector3(0,0,1),false,seconds));
			break;

			case EnumDirecao.Cima:
			textura.position = new Vector3(0,2,1);
			yield return StartCoroutine(Animatrox.Mover(textura,new Vector3(0,1,1),false,seconds));
			break;

			case EnumDirecao.Esquerda:
			textura.position = new Vector3(-1,1,1);
			yield return StartCoroutine(Animatrox.Mover(textura,new Vector3(0,1,1),false,seconds));
			break;

			case EnumDirecao.Direita:
			textura.position = new Vector3(2,1,1);
			yield return StartCoroutine(Animatrox.Mover(textura,new Vector3(1,1,1),false,seconds));
			break;
		}

	}

	public IEnumerator Sair(EnumDirecao dirFim, float seconds){

		textura.position = new Vector3(0,1,1);

		// Each case replaces the start position set above and moves textura one unit outward,
		// reversing the matching Entrar case.
		switch(dirFim){
			
			case EnumDirecao.Baixo:
			textura.position = new Vector3(0,0,1);
			yield return StartCoroutine(Animatrox.Mover(textura,new Vector3(0,-1,1),false,seconds));
			break;
			
			case EnumDirecao.Cima:
			textura.position = new Vector3(0,1,1);
			yield return StartCoroutine(Animatrox.Mover(textura,new Vector3(0,2,1),false,seconds));
			break;
			
			case EnumDirecao.Esquerda:
			textura.position = new Vector3(0,1,1);
			yield return StartCoroutine(Animatrox.Mover(textura,new Vector3(-1,1,1),false,seconds));
			break;
			
			case EnumDirecao.Direita:
			textura.position = new Vector3(1,1,1);
			yield return StartCoroutine(Animatrox.Mover(textura,new Vector3(2,1,1),false,seconds));
			break;
		}

	}

	public IEnumerator FadeIn(float seconds){
		float timer = seconds;
		Color c = new Color(0,0,0,0);
		guitext.color = c;
        textura.position = new Vector3(1,1,1);
		while(timer>0){
			// timer counts down, so alpha falls from .5 toward 0; with 1 second, a timer of .25
			// gives .125. The last mapped value stays, as nothing follows the loop.
			c.a = mainController.Map(timer,0,seconds,0f,.5f);
			guitext.color = c;
			
			timer-=Time.deltaTime;
			yield return null;
		}
		
	}
	
	public IEnumerator FadeOut(float seconds){
		float timer = seconds;
		Color c = new Color(0,0,0,.5f);
		guitext.color = c;
        textura.position = new Vector3(1,1,1);

		while(timer>0){
			// Alpha rises from 0 toward .5 (a timer of .25 out of 1 second gives .375), then is
			// set fully opaque after the loop.
			c.a = mainController.Map(timer,0,seconds,.5f,0f);
			
			timer-=Time.deltaTime;
			guitext.color = c;
			yield return null;
		}
		c.a = 1;
		guitext.color = c;
		
	}

	public enum EnumDirecao{
		Cima,Baixo,Esquerda,Direita
	}

	
}
