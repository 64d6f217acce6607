/*
 * Lists every scene after index 0 as a button and scrolls the camera by vertical touch drags. A
 * button gets Clicar only when a touch begins and ends on the same collider.
 */
using UnityEngine;
using System.Collections.Generic;

public class menuTeste : MonoBehaviour {
	public List<object> jogos = new List<object>();
	public GameObject botao;
	private Vector3 positControl;
	public Collider lastClick;
	private static menuTeste M;
	
	// Use this for initialization
	void Start () {
		M = this;

		// Buttons stack downward from 100 pixels below the top centre, each spaced by its height
		// plus 0.2.
		positControl = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height-100, 5));
		//Instanciar itens
		for (int i = 1; i < Application.levelCount; i++) {
			GameObject gO = Instantiate(botao, positControl, Quaternion.identity) as GameObject;
			gO.SendMessage("SetText", "Jogo: "+i);
			gO.SendMessage("SetValJogo", i);
			positControl.y -= (gO.transform.localScale.y+0.2f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touches.Length > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Began) {
				RaycastHit hit;
				Vector3 mousePos = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0.0f);
				Ray ray = Camera.mainCamera.ScreenPointToRay(mousePos);
				
				if(Physics.Raycast(ray, out hit)) {
					lastClick = hit.collider;
				} else {
					// A touch that starts on no button forgets the last one, so it clicks nothing.
					lastClick = null;
					return;
				}
			}
			if (Input.GetTouch(0).phase == TouchPhase.Moved) {
				// Scroll speed scales the finger's vertical delta by frame time and a factor of 6.
				Camera.main.transform.Translate(0, Input.GetTouch(0).deltaPosition.y*Time.deltaTime*6, 0);
			}
			if (Input.GetTouch(0).phase == TouchPhase.Ended) {
				RaycastHit hit;
				Vector3 mousePos = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0.0f);
				Ray ray = Camera.mainCamera.ScreenPointToRay(mousePos);
				
				if(Physics.Raycast(ray, out hit)) {
					if (lastClick == hit.collider) {
						lastClick.SendMessage("Clicar", SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Adds or removes a scene index in the list of the instance last set in Start.
	/// </summary>
	public static void AlteraLista(int val, bool coloca) {
		if (coloca) {
			M.jogos.Add(val);
		} else {
			M.jogos.Remove(val);
		}
	}
}
