/*
 * Horizontal slider. A touch on its collider starts a drag; the first touch then moves the slider
 * along x between two limits. When that touch ends, the position is passed through
 * mainController.Map over that range with 0 and 1 as targets and reported to menuPai.
 */
using UnityEngine;

public class Slider : ElementoComplexGUI {

	public Vector3[] minMaxPos;
	private bool movendo;
	private Transform barrinha;
	private float distCam;

	// Use this for initialization
	void Start () {
		// The limits come from child 0: its starting x is the maximum, and the minimum lies twice
		// its world x scale to the left. The child is then moved to the slider's parent so it
		// stays put while the slider moves. Any minMaxPos set in the inspector is replaced here.
		barrinha = transform.GetChild(0);
		minMaxPos = new Vector3[2];
		minMaxPos[0] = barrinha.position;
		minMaxPos[0].x = minMaxPos[0].x - (barrinha.lossyScale.x*2f);
		minMaxPos[1] = barrinha.position;
		barrinha.parent = transform.parent;
		distCam = Mathf.Abs(Camera.main.transform.position.z - transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {
		if (movendo && Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Moved){
				Vector2 pos = Input.GetTouch(0).position;
				// distCam gives the depth, so the screen point lands on the slider's plane.
				Vector3 newPos = Camera.main.ScreenToWorldPoint(new Vector3(pos.x, pos.y, distCam));
				newPos.y = transform.position.y;
				newPos.x = Mathf.Clamp(newPos.x, minMaxPos[0].x, minMaxPos[1].x);
				transform.position = newPos;
			}else if(movendo){
				if(Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled){
					movendo = false;
					menuPai.TratarSlider(Cod, GetVal());
				}
			}
		}
	}
	
	public float GetVal(){
		return mainController.Map (transform.position.x, minMaxPos[0].x, minMaxPos[1].x, 0f, 1f);
	}
	
	public void SetVal(float val){
		// Out-of-range input is clamped, so 1.5 puts the slider at the maximum.
		val = Mathf.Clamp01(val);
		Vector3 newPos = transform.position;
		newPos.x = mainController.Map (val, 0f, 1f, minMaxPos[0].x, minMaxPos[1].x);
		transform.position = newPos;
	}
	
	public override void Action ()
	{
		movendo = true;
	}
}
