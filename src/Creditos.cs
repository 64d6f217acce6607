using UnityEngine;

/// <summary>
/// The credits: the menu shows them on their screen and hides them when leaving it. Hidden means
/// the whole object and its children are inactive.
/// </summary>
public class Creditos : MonoBehaviour {
	
	private bool definido;
	
	void Start () {
		// Credits left active in the scene start hidden. If the menu already chose (the object
		// was inactive until SetEnabled(true)), its choice stands.
		if (!definido){
			SetEnabled(false);
		}
	}
	
	public void SetEnabled(bool val){
		definido = true;
		gameObject.SetActiveRecursively(val);
	}
}
