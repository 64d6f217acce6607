/*
 * Rounds the current level and instantiates one random prefab from the matching array at the
 * origin, with no rotation. Levels other than 1–3 instantiate nothing, and the array for the
 * played level must not be empty.
 */
using UnityEngine;

public class ligaPontoGM : MonoBehaviour {
	public GameObject[] jogos1;
	public GameObject[] jogos2;
	public GameObject[] jogos3;
	
	// Use this for initialization
	void Start () {
		int n = Mathf.RoundToInt(mainController.GetLevel());
		
		switch(n) {
			case 1:
				Instantiate(jogos1[Random.Range(0, jogos1.Length)], Vector3.zero, Quaternion.identity);
				break;
			case 2:
				Instantiate(jogos2[Random.Range(0, jogos2.Length)], Vector3.zero, Quaternion.identity);
				break;
			case 3:
				Instantiate(jogos3[Random.Range(0, jogos3.Length)], Vector3.zero, Quaternion.identity);
				break;
		}
	}
}
