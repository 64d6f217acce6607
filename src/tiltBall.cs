/*
 * Rolls the ball with the on-screen joystick. Each physics step adds extra downward force and a
 * camera-relative push, then caps speed at limit. The round ends on timeout or when the ball
 * enters a good or bad hole.
 */
using UnityEngine;

public class tiltBall : MonoBehaviour {

	public VJ joystick;
	public float speed  = 10;
	public float limit =  10;
	
	private bool jogoEncerrado;
	private Vector3 dir;
	private float limiteQuadrado;
	private float timer;
	private Vector2 joyDir;
	private Transform cam;
	
	void Start () {
		cam = Camera.main.transform;
		joystick.gameObject.SetActiveRecursively(true);
		// Comparing against the squared limit lets the speed check avoid a square root.
		limiteQuadrado = limit * limit;
		timer = mainController.GetTimer();
		mainController.StartGame();
	}
	
	void FixedUpdate () {
		if(jogoEncerrado) return;
		
		timer -= Time.deltaTime;
		rigidbody.AddForce(0, -10, 0);

		// A timeout reports a loss, but the rest of this step still applies forces.
		if(timer <= 0){
			EncerraJogo(false);
		}
		
		joyDir = joystick.dir;
		dir.x = joyDir.x;
		dir.z = joyDir.y;
		
		// Turns joystick up into camera forward. Zeroing y afterwards stops camera pitch from
		// pushing the ball up or down.
		dir = cam.TransformDirection(dir);
		dir.y = 0;
			
		dir *= speed;
		rigidbody.AddForce(dir);
		
		if(rigidbody.velocity.sqrMagnitude > limiteQuadrado){
			rigidbody.velocity = Vector3.Normalize(rigidbody.velocity) * limit;
		}
	}

	void OnTriggerEnter(Collider col){
		if(jogoEncerrado) return;	
		
		if(col.gameObject.tag == "buracoBom"){
			EncerraJogo(true);
		}else if(col.gameObject.tag == "buracoRuim"){
			EncerraJogo(false);
		}
	}
	
	void EncerraJogo(bool valor){
		mainController.SetLastGame(valor);
		jogoEncerrado = true;
	}
}
