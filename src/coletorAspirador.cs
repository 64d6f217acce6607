using UnityEngine;
/// <summary>
/// Removes "colBoa" objects on contact; asp is not used here.
/// </summary>
public class coletorAspirador : MonoBehaviour
{
	public aspirador asp;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerEnter (Collider col)
	{
		if (col.tag == "colBoa") {
			Destroy (col.gameObject);
		}
	}
}
