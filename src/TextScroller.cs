using UnityEngine;

/// <summary>
/// Steps through a list of texts on each tap, wrapping at the end, and reports the new index to
/// the parent menu. The text is shown on the first child's TextMesh.
/// </summary>
public class TextScroller : ElementoComplexGUI, ICarregaTexto {
	
	public string[] textos;
	/// <summary>
	/// When true the menu fills textos from the XML label Cod, options separated by "|".
	/// </summary>
	public bool txtFromXml;
	
	private int index;
	private TextMesh txtMesh;
	
	void ICarregaTexto.LoadText(string txt){
		textos = txt.Split('|');
		AtualizarTexto();
	}
	
	int ICarregaTexto.GetCodTxt(){
		return Cod;
	}
	
	void Start () {
		AtualizarTexto();
	}
	
	/// <summary>
	/// Shows the text at index without telling the menu. It may run before Start and before the
	/// texts are loaded; the index is kept and shown once they are.
	/// </summary>
	public void SetIndex(int index){
		this.index = index;
		AtualizarTexto();
	}
	
	public override void Action ()
	{
		if (textos == null || textos.Length == 0){return;}
		index = (index + 1) % textos.Length;
		AtualizarTexto();
		menuPai.TratarImgScroller(Cod, index);
	}
	
	private void AtualizarTexto(){
		if (textos == null || textos.Length == 0){return;}
		if (txtMesh == null){
			txtMesh = transform.GetChild(0).GetComponent<TextMesh>();
		}
		index = Mathf.Clamp(index, 0, textos.Length - 1);
		txtMesh.text = textos[index];
	}
}
