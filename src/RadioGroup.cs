/*
 * Through SetChecado at most one button stays checked, because selecting one unchecks the previous
 * checado. The int overload picks by child order, so 1 selects the second child.
 */
using UnityEngine;

public class RadioGroup : ElementoComplexGUI{	
	public RadioButton checado;
	public void SetChecado(RadioButton rad){
		if (checado !=null){
			checado.SetChecked(false);
		}
		rad.SetChecked(true);
		checado = rad;
	}
	
	public void SetChecado(int val){
		SetChecado(transform.GetChild(val).GetComponent<RadioButton>());
	}
	
	public override void Action ()
	{		
	}
}
