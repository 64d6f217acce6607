/*
 * Menu button that takes its label from loaded text, reports its code to its Menu when pressed,
 * and briefly shrinks as click feedback.
 */
using UnityEngine;
using System.Collections;

public class Botao : ElementoComplexGUI,ICarregaTexto {

	protected TextMesh txtMesh;
    
	private Vector3 initSize;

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
		initSize = transform.localScale;

	}


	public override void Action ()
	{
		menuPai.TratarBotao(Cod);
        StartCoroutine(Click());
	}

    IEnumerator Click(){

        // Shrinks to 85% of the scale recorded in Start; at timeScale 1 the shrink lasts 0.05 s.
        transform.localScale = initSize * .85f;

        yield return new WaitForSeconds(0.05f*Time.timeScale);

        transform.localScale = initSize;

    }




}
