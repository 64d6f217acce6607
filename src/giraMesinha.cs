using UnityEngine;

public class giraMesinha : MonoBehaviour {
	public Transform[] pivos;
	public Transform mesa;
	
	int i;
	
	void Start () {
		// The spot is picked once at start. Update then keeps pinning the table to that pivot,
		// even if the pivot moves.
		i = Random.Range(0, pivos.Length);
	}
	
	// Update is called once per frame
	void Update () {
		mesa.position = pivos[i].position;
		mesa.eulerAngles = pivos[i].eulerAngles;
	}
}
