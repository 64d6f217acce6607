using UnityEngine;
using System.Collections;

/// <summary>
/// Rides a rail by raycasting to the sleeper each frame, jumps on touch or when no rail is found,
/// and ends the game on a "colBoa" (win) or "colRuim" (loss) trigger.
/// </summary>
public class mineiro : MonoBehaviour 
{
	public AudioClip[] sons;
	public AudioSource loop;
	public ParticleSystem[] parts;
	public float timerParts;
	public float delaySom;
	public Animation anim;
	public float dist = 0.5f;
	public float speed = 4f;
	public float acel;
	public float initAcel = 20f;
	public bool pulando;
	public bool descendo;
	private bool endGame;
	private bool gameStarted;
	private IEnumerator Start()
	{
		audio.clip = sons[0];
		parts[0].enableEmission = false;
		parts[1].enableEmission = false;
		acel = initAcel;
	    // Cria um ray vertical e acha o primeiro objeto que ele atingir
		RaycastHit initRay;
		// The ray only reaches 1 unit down, so the rider must start within that distance of a
		// sleeper or the hit point stays at its default.
		Physics.Raycast(transform.position,Vector3.down,out initRay,1.0F);
		// Coloca o objeto no trilho e encima do dormente
		transform.position = initRay.point;
		transform.Translate(0F , 0F, dist);
		// Alinha o objeto com a rotação do dormente
		transform.rotation = Quaternion.FromToRotation(transform.forward,initRay.normal) * transform.rotation;

		// Input and movement stay off until the pre-wait elapses and the controller reports
		// PlanoFora, so Update does nothing before then.
		yield return new WaitForSeconds(mainController.GetPreWait());
		mainController.StartGame();
		while (!mainController.PlanoFora())
			yield return null; 
		gameStarted = true;
		loop.Play();

	}

	void Update () 
	{
	    if (!gameStarted || endGame) return;
		// Se estiver andando
		if (!pulando)
		{	
			// Cria um ray vertical e acha o primeiro objeto que ele atingir
			// entre depois do eixo e encima do eixo
			RaycastHit hit;
			// The upward ray (3 units) catches a sleeper the rider has sunk below, so it is
			// snapped back on top instead of treated as a gap.
			if (Physics.Raycast(transform.position,Vector3.down,out hit,1.0F) || Physics.Raycast(transform.position,Vector3.up,out hit,3.0F))
			{
				Vector3 normal = hit.normal;
				//inverte a normal caso a direção Y seja negativa ( para rotacionar para o lado certo )
				if (normal.y < 0)
					normal *= -1;
				// Alinha o objeto com a rotação do dormente
				transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.FromToRotation(transform.forward,normal)*transform.rotation,0.8f);
				// Coloca o objeto no trilho e encima do dormente
				transform.position = hit.point;
				transform.Translate(0F , 0F, dist);
				// Toca a animação de andar
				anim.CrossFade("parado");
			}
			// Caso não exista trilho abaixo é dado um impulso para que o objeto pule o gap
			else 
			{
				// A gap starts the fall straight away: descendo is true and acel is zero, so there
				// is no upward impulse.
				pulando = true;
				descendo = true;
				parts[0].enableEmission = false;
				parts[1].enableEmission = false;
				loop.Stop();
				acel = 0f;
	         }
		}

		// Se o objeto tocar a tela e ele estiver no trilho o impulso é dado
		if (!pulando && Input.touches.Length > 0)
		{
			pulando = true;
			descendo = false;
			acel = initAcel;
			parts[0].enableEmission = false;
			parts[1].enableEmission = false;
			loop.Stop();
		}

		// Se ele estiver pulando...
		if (pulando)
		{
			// começa a tocar a animação "pulo" e o efeito de mudança de direção
			anim.CrossFade("pulo",0.1f);
			// acel drops by one per second and is clamped to -0.6, so a fall never translates more
			// than 0.6 units per frame.
			acel -= Time.deltaTime;
			acel = Mathf.Clamp(acel,-0.6f,initAcel);
			transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.FromToRotation(transform.forward,Vector3.up)*transform.rotation,0.5f);

			// While rising, landing checks are skipped only on the forward ray; the downward check
			// below still runs.
			if (!descendo)
			{
				// caso ele esteja subindo espera o momento que ele para atingindo o valor de aceleração zero, começando 
				// a descer.
				if (acel < 0)
				{
					descendo = true;
				}
			}
			else
			{
				// Se não estiver subindo verifica se ele se encaixou no trilho ( caso tenha erguido o dormente )
				RaycastHit hit;
				if (Physics.Raycast(transform.position,-transform.forward,out hit,1.0F))
				{
					ReentraTrilho(hit.normal,hit.point);
					return;
				}
			}
			// Caso ele já tenha passado do frente do trilho e esteja acima do trilho, verifica se ele encostou nele novamente.
			RaycastHit hit2;
			if (Physics.Raycast(transform.position,-transform.up,out hit2,1.0F))
			{
				ReentraTrilho(hit2.normal,hit2.point);
				return;
			}	
					
			// acel is applied per frame, not scaled by deltaTime, so jump height depends on frame
			// rate.
			transform.Translate(Vector3.forward * acel);

		}

		// delaySom measures time since the last landing sound; the landing clip plays only when
		// more than 0.3 s have passed.
		delaySom += Time.deltaTime;

		// Landing dust runs for 0.3 s after ReentraTrilho, then both particle systems are switched
		// off together.
		timerParts -= Time.deltaTime;
		if (parts[0].enableEmission && timerParts <= 0f)
		{
			parts[0].enableEmission = false;
			parts[1].enableEmission = false;
		}

		transform.Translate(0F,speed*Time.deltaTime,0F);
	}

	/// <summary>
	/// Snaps the rider back onto the sleeper hit, restarts the loop sound and triggers landing
	/// particles.
	/// </summary>
	private void ReentraTrilho(Vector3 normalTrilho, Vector3 positTrilho)
	{
		descendo = false;
		pulando = false;
		// Alinha o objeto com a rotação do dormente
		transform.position = positTrilho;
		// Rotation uses the current forward before the position offset is applied, so dist is
		// measured along the newly aligned forward.
		transform.rotation = Quaternion.FromToRotation(transform.forward,normalTrilho) * transform.rotation;
		// Coloca o objeto no trilho e encima do dormente
		transform.Translate(0F , 0F, dist);

		audio.pitch = Random.Range(0.7F,1.2F);
		parts[0].enableEmission = true;
		parts[1].enableEmission = true;
		timerParts = 0.3f;
		loop.Play();
		if (delaySom > 0.3)
		{
			audio.PlayOneShot(sons[0]);
			delaySom = 0f;
		}

	}

	private void OnTriggerEnter(Collider col)
	{
	    // Only the first win or loss trigger counts; later collisions are ignored once endGame is
	    // set.
	    if (!gameStarted || endGame) return;
		if (col.tag == "colBoa")
		{
			mainController.SetLastGame(true);
			endGame = true;
		}
		else if (col.tag == "colRuim")
		{
			mainController.SetLastGame(false);
			endGame = true;
		}
	}
}
