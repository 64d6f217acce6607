using UnityEngine;
using System.Collections;

/// <summary>
/// Script que possui métodos para animar elementos utilizando corotinas
/// </summary>
public class Animatrox : MonoBehaviour
{

    ///@description Método que trata de animar um objeto em arco num determinado intervalo de tempo
    /// Animado para uma posição específica
    ///@param animado Transform do objeto a ser animado
    ///@param alvo o alvo a se mover
    ///@param alturaRelativa o acrescimo na altura do arco
    //@param tempo tempo de animação
    public static IEnumerator Arco(Transform animado, Vector3 alvo, float alturaRelativa, float tempo)
    {
        // The timer counts down from tempo to 0, and Map turns that into progress from 0 to 1.
        // With tempo 2 and timer 0.5 the progress is 0.75.
        float timer = tempo;
        Vector3 oldPos = animado.position;
        Vector3 newPos = oldPos;
        // The arc peak is half the vertical gap plus alturaRelativa. Going from y=0 to y=4 with
        // alturaRelativa 1 gives a peak offset of 3.
        float altura = Mathf.Abs((alvo.y - oldPos.y) * .5f);
        altura += alturaRelativa;
        float tempoAtual;

        do
        {
            // Progress can pass 1 on the last frame, and that ends the loop. The position is not
            // snapped to alvo afterwards, so it may overshoot slightly.
            tempoAtual = Map(timer, 0, tempo, 1, 0);
            newPos = Vector3.Lerp(oldPos, alvo, tempoAtual);
            // Clamp01 keeps the sine term from going negative when progress overshoots. Sin is 0
            // at both ends and largest at the midpoint.
            newPos.y += altura * Mathf.Sin(Mathf.Clamp01(tempoAtual) * Mathf.PI);
            animado.position = newPos;
            timer -= Time.deltaTime;
            yield return null;
        } while (tempoAtual < 1);
    }

 
    ///@description Método que trata de animar um objeto em arco num determinado intervalo de tempo
    /// Animado para uma posição específica. O tempo de animação é controlado por um controlador Playback
    ///@param animado Transform do objeto a ser animado
    ///@param alvo o alvo a se mover
    ///@param alturaRelativa o acrescimo na altura do arco
    //@param tempo tempo de animação
    //@param controlador controlador para pausar o movimento
	public static IEnumerator Arco (Transform animado, Vector3 alvo, float alturaRelativa, float tempo, Playback controlador)
	{
        float timer = tempo;
        float tempoAtual = 0;
        Vector3 oldPos = animado.position;
        Vector3 newPos = oldPos;
        float altura = Mathf.Abs((alvo.y - oldPos.y) * .5f);
        altura += alturaRelativa;

        do{
          // The arc advances only while playing; in any other state it holds where it is, a frame
          // at a time, until the state changes.
          if(controlador.estado == Playback.EnumEstadoPlayback.tocar)
            {
                tempoAtual = Map(timer, 0, tempo, 1, 0);
                newPos = Vector3.Lerp(oldPos,alvo,tempoAtual);
                newPos.y+=altura*Mathf.Sin(Mathf.Clamp01(tempoAtual)*Mathf.PI);
                animado.position = newPos;
                timer -= Time.deltaTime;
		     }
            else if(controlador.estado == Playback.EnumEstadoPlayback.finalizar)
            {
			    // Finishing stops the arc where it is, without moving it to alvo.
			    yield break;
		     }
		    yield return null;
	    }while(tempoAtual < 1);
	}

    ///@description Método que trata de animar um objeto em arco num determinado intervalo de tempo
    /// Animado para uma posição específica, rotacionando-o ao mesmo tempo
    ///@param animado Transform do objeto a ser animado
    ///@param alvo o alvo a se mover
    ///@param alturaRelativa o acrescimo na altura do arco
    //@param tempo tempo de animação
    //@param rotFinal o quaternion da rotação a ser animada
    public static IEnumerator RotArco(Transform animado, Vector3 alvo, float alturaRelativa, float tempo, Quaternion rotFinal)
    {
        float timer = tempo;
        Vector3 oldPos = animado.position;
        Vector3 newPos = oldPos;
        Quaternion oldRot = animado.rotation;
        float altura = Mathf.Abs((alvo.y - oldPos.y) * .5f);
        altura += alturaRelativa;
        float tempoAtual;

        do
        {
            tempoAtual = Map(timer, 0, tempo, 1, 0);
            newPos = Vector3.Lerp(oldPos, alvo, tempoAtual);
            newPos.y += altura * Mathf.Sin(Mathf.Clamp01(tempoAtual) * Mathf.PI);
            // Rotation uses the same unclamped progress as position, so both reach the target on
            // the same frame.
            animado.rotation = Quaternion.Lerp(oldRot, rotFinal, tempoAtual);
            animado.position = newPos;
            timer -= Time.deltaTime;
            yield return null;
        } while (tempoAtual < 1);
    }

    ///@description Método que trata de rotacionar um objeto continuamente em intervalos de tempo controlado pelo controlador Playback
    ///@param animado o objeto a ser animado
    ///@param rotacao espaço vetorial que equivale a direção da rotação
    ///@param controlador gerenciador de tempo do método
    public static IEnumerator Rotaciona(Transform animado, Vector3 rotacao, Playback controlador)
	{

		do{
			if(controlador.estado == Playback.EnumEstadoPlayback.tocar){
                // The rotation rate scales with the controller speed, in degrees per second times
                // velocidade.
                animado.Rotate(rotacao * Time.deltaTime * controlador.velocidade);
			}
			yield return null;
		}while(controlador.estado != Playback.EnumEstadoPlayback.finalizar);
	
	}

	///@description rotaciona o objeto animado para direita e depois para esquerda
	///@param animado transform do objeto animado
	///@param rotacaoFinal rotacão relativa a ser atingida pelo objeto
	///@param tempoOriginal o tempo necessário para atingir a rotação final na velocidade desejada
	///@param controlador velocidade da rotação
	public static IEnumerator RotacaoPingPong(Transform animado, Vector3 rotacaoFinal, float tempoOriginal,Playback controlador){

        Quaternion oriRot = animado.localRotation;
        Vector3 oriRotVec = oriRot.eulerAngles;
		Vector3 finalRotVec = oriRotVec + rotacaoFinal;
		float timer = 0;
		bool pingPong = true;
		if(tempoOriginal <= 0){
			tempoOriginal=1;
		}
        // A zero speed makes tempoCalculado infinite and the step zero, so the swing holds still.
        float tempoCalculado = tempoOriginal / controlador.velocidade;
		// This is the degrees per second needed to cover rotacaoFinal in tempoCalculado. With 90
		// degrees over 0.5 s it is 180 degrees per second.
		Vector3 rotPorIncremento = rotacaoFinal / tempoCalculado;

		

		do{
            // This is recomputed every frame so speed changes on the controller take effect
            // mid-swing.
            tempoCalculado = tempoOriginal / controlador.velocidade;
		 	rotPorIncremento = rotacaoFinal / tempoCalculado;

			if(controlador.estado == Playback.EnumEstadoPlayback.tocar){

				if(pingPong){
					animado.Rotate(rotPorIncremento * Time.deltaTime);
					if(timer >= tempoCalculado){
						// At each end the rotation is snapped to the exact endpoint so per-frame
						// drift does not accumulate across swings.
						animado.localRotation = Quaternion.Euler(finalRotVec);
						pingPong = false;
						timer = 0;
					}
				}
				else{
					animado.Rotate(rotPorIncremento * -Time.deltaTime);
					if(timer >= tempoCalculado){
						animado.localRotation = oriRot;
						pingPong = true;
						timer = 0;
					}
				}
				// The timer only advances while playing, so a pause holds the swing phase.
				timer+=Time.deltaTime;
				
			}

			yield return null;

		}while(controlador.estado != Playback.EnumEstadoPlayback.finalizar);

	}

	///@description escala o objeto animado para maior e depois para menor de forma contínua
	///@param animado transform do objeto animado
	///@param incrementoEscala incremento a ser somado à escala original
	///@param tempoOriginal o tempo necessário para atingir a escala final na velocidade desejada
	///@param controlador velocidade da escala
	public static IEnumerator EscalaPingPong(Transform animado, Vector3 incrementoEscala, float tempoOriginal,Playback controlador){

		Vector3 oriSca = animado.localScale;
		Vector3 escalaFinal =  oriSca + incrementoEscala;

		float timer = 0;
		bool pingPong = true;
		if(tempoOriginal <= 0){
			tempoOriginal=1;
		}

        // A zero speed keeps timerNovo at 0, so the scale holds still.
       
		
		do{

			if(controlador.estado == Playback.EnumEstadoPlayback.tocar){
				// Elapsed time is scaled by speed instead of shortening tempoOriginal. At speed 2,
				// each half-cycle takes tempoOriginal/2 seconds.
				float timerNovo = timer * controlador.velocidade;
 
				if(pingPong){
					animado.localScale = Vector3.Lerp(oriSca,escalaFinal,mainController.Map(timerNovo,0,tempoOriginal,0,1));
				}
				else{
					animado.localScale = Vector3.Lerp(oriSca,escalaFinal,mainController.Map(timerNovo,0,tempoOriginal,1,0));
				}
				
				// At each endpoint the scale is snapped exactly and the direction flips.
				if(timerNovo >= tempoOriginal && pingPong){
					animado.localScale = escalaFinal;
					pingPong = false;
					timer = 0;
				}else if(timerNovo >= tempoOriginal && !pingPong){
					animado.localScale = oriSca;
					pingPong = true;
					timer = 0;
				}
				timer+=Time.deltaTime;
				
			}

			yield return null;

		}while(controlador.estado != Playback.EnumEstadoPlayback.finalizar);

	}

    ///@description escala o objeto à escala especificada
    ///@param animado o objeto en questão
    ///@param incrementoEscala incremento te tamanho a ser adicionado à escala original
    ///@param tempoOriginal o tempo em que deve ser chegado à escala desejada
    public static IEnumerator Escalar(Transform animado, Vector3 incrementoEscala, float tempoOriginal){

        Vector3 oriSca = animado.localScale;
        Vector3 escalaFinal;

        // A nonzero increment is taken relative to the original scale, so (0.5,0.5,0.5) grows it
        // by 50 percent. A zero vector leaves the scale unchanged.
        if(incrementoEscala.sqrMagnitude > 0)
            escalaFinal = oriSca + Vector3.Scale(oriSca,incrementoEscala);
        else
            escalaFinal = oriSca - Vector3.Scale(oriSca,incrementoEscala);

        float timer = 0;

        while(true){

            // tempoOriginal of 0 divides by zero inside Map. The following check still snaps to
            // the final scale on the first frame.
            animado.localScale = Vector3.Lerp(oriSca,escalaFinal,mainController.Map(timer,0,tempoOriginal,0,1));

            if(timer >= tempoOriginal){
                animado.localScale = escalaFinal;
                timer = 0;
                yield break;
            }

            timer+=Time.deltaTime;

            yield return null;
        }

    }

    ///@description move o transform de um objeto a uma escala específica num espaço de tempo específico
    ///@param animado o transform a ser animado
    ///@param escalaFinal o tamanho final da escala
    ///@param tempoOriginal o tempo em que a escala deve chegar ao tamanho final
    public static IEnumerator EscalarFinal(Transform animado, Vector3 escalaFinal, float tempoOriginal){
        
        Vector3 oriSca = animado.localScale;

        float timer = 0;
        
        while(true){
            
            // The start scale is captured once, so changing the scale during the animation is
            // overwritten every frame.
            animado.localScale = Vector3.Lerp(oriSca,escalaFinal,mainController.Map(timer,0,tempoOriginal,0,1));
            
            if(timer >= tempoOriginal){
                animado.localScale = escalaFinal;
                timer = 0;
                yield break;
            }
            
            timer+=Time.deltaTime;
            
            yield return null;
        }
        
    }

    ///@description Método que trata de animar um objeto em linha reta num determinado intervalo de tempo
    /// Animado para uma posição específica
    ///@param animado Transform do objeto a ser animado
    ///@param positFinal posição final da transformada
    ///@param local se a posição é relativa ao pai ou ao mundo
    ///@param tempo o tempo de animação
	public static IEnumerator Mover(Transform animado,Vector3 positFinal, bool local, float tempo)
    {
        float timer = tempo;
		Vector3 positOriginal;
		if(local){
			positOriginal = animado.localPosition;
		}else{
			positOriginal = animado.position;
		}
        		
		do{
			if(local){
				// Map runs from timer=tempo to 0, giving progress 0 to 1.
				animado.localPosition = Vector3.Lerp(positOriginal,positFinal,Map(timer,tempo,0,0,1));
			}else{
				animado.position = Vector3.Lerp(positOriginal,positFinal,Map(timer,tempo,0,0,1));
			}
			timer-=Time.deltaTime;
			yield return null;
		}while(timer > 0);
		// After the loop the position is set exactly to the target, because the last frame's lerp
		// may fall short.
		if(local){
			animado.localPosition = positFinal;
		}else{
			animado.position = positFinal;
		}
		
	}

	///@description Método que trata de fazer um fade de cor num determinado intervalo de tempo em um renderer
	///@param cor cor a ser adicionada ao objeto
	///@param tempo tempo em que a cor será adicionada
	///@param r renderizador do objeto
	public static IEnumerator FadeColor(Color cor,float tempo, Renderer r)
	{
		float timer = 0;
		// Renderer.material instantiates a per-renderer material copy, so other objects sharing
		// the material are not tinted.
		Material m = r.material;
		Color oriColor = m.color;
		while(true){
			if(timer >= tempo){
				m.color = cor;
				timer = 0;
				yield break;
			}
			timer+=Time.deltaTime;
			// The timer advances before the lerp, so the first frame is already partly faded.
			m.color = Color.Lerp(oriColor,cor,mainController.Map(timer,0,tempo,0,1));
			yield return null;
		}
		
	}

	private static float Map(float x, float in_min, float in_max, float out_min, float out_max)
	{
		// Linear remap. If in_min equals in_max this divides by zero.
		return (x - in_min) * (out_max - out_min) / (in_max - in_min) + out_min;
	}

	
	
}
