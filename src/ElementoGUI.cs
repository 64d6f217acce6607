/*
 * Base for GUI elements: an integer Cod plus an abstract Action.
 */
using UnityEngine;

public abstract class ElementoGUI : MonoBehaviour {
	
	public int Cod;
	
	public abstract void Action();
	
}
