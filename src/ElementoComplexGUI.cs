/*
 * Adds the owning Menu that subclasses report their events to.
 */
using UnityEngine;

public abstract class ElementoComplexGUI : ElementoGUI {

	public Menu menuPai;
}
