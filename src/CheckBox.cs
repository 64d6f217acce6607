/*
 * Toggle whose second child renders the tick; pressing it flips the state and reports the new
 * value to its Menu.
 */
using UnityEngine;

public class CheckBox : ElementoComplexGUI, ICarregaTexto {

	public bool cbChecked;

	private TextMesh txtMesh;

	private Renderer tick;

	private bool init;

	void ICarregaTexto.LoadText(string txt){
		
		if(txtMesh == null){

			txtMesh = transform.GetChild(0).GetComponent<TextMesh>();
		}
		txtMesh.text = txt;
	}
	
	
	int ICarregaTexto.GetCodTxt(){
		return Cod;
	}

	void Start () {
        if(!init){
            tick = transform.GetChild(1).renderer;
            init=true;
        }
	}
	public void SetChecked(bool val){
        // Start and SetChecked may run in either order, so init makes whichever comes first fetch
        // the tick.
        if(!init){
		    tick = transform.GetChild(1).renderer;
            init=true;
        }
		cbChecked = val;
		tick.enabled = val;
	}
	
	
	public override void Action ()
	{
		SetChecked(!cbChecked);
		menuPai.TratarCheck(Cod,cbChecked);
	}
}
