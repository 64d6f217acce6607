/*
 * Check mark for one option in a RadioGroup. pai is taken from the direct parent in Start, so each
 * button must be a child of its group.
 */
using UnityEngine;

public class RadioButton : ElementoGUI {
    protected bool rbChecked;
	protected RadioGroup pai;
	public Renderer tick;
	public bool GetChecked(){return rbChecked;}
	public virtual void SetChecked(bool val){
        rbChecked = val;
		tick.enabled = val;
	}
	/// <summary>
	/// Updates the group first, then reports the group's Cod and this button's Cod to the menu.
	/// </summary>
	override public void Action (){
		pai.SetChecado(this);
		pai.menuPai.TratarRadio(pai.Cod, Cod);
	}

	// Use this for initialization
	void Start () {
		pai = transform.parent.GetComponent<RadioGroup>();
	}
}
