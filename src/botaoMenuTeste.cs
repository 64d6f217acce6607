using UnityEngine;

/// <summary>
/// A scene button of menuTeste. The menu names it with SetText and SetValJogo right after
/// instantiating it, and sends Clicar on a tap; each click puts its scene in the menu's list or
/// takes it out again.
/// </summary>
public class botaoMenuTeste : MonoBehaviour {
	
	public int valJogo;
	public bool selecionado;
	
	private TextMesh txtMesh;
	
	public void SetText(string txt){
		if (txtMesh == null){
			// The text is on the button itself or, failing that, on its first child.
			txtMesh = GetComponent<TextMesh>();
			if (txtMesh == null){
				txtMesh = transform.GetChild(0).GetComponent<TextMesh>();
			}
		}
		txtMesh.text = txt;
	}
	
	public void SetValJogo(int val){
		valJogo = val;
	}
	
	public void Clicar(){
		selecionado = !selecionado;
		menuTeste.AlteraLista(valJogo, selecionado);
	}
}
