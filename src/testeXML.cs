/*
 * Loads an XML string table from Resources for the chosen language and shows the entries "t1" and
 * "t2" in a TextMesh. Each new touch toggles the language and reloads the table.
 */
using UnityEngine;
using System.Xml;

public class testeXML : MonoBehaviour {
	
	public enum leng{pt, en};
	public leng idioma = leng.pt;
	public TextMesh t;
	public XmlDocument doc;
	
	// Use this for initialization
	void Start () {
		Rele();
	}
	
	void Rele(){
		
		doc = new XmlDocument();
		doc.XmlResolver = null;
		
		TextAsset txtAsset;
		
		if(idioma == leng.pt){
			txtAsset = (TextAsset)Resources.Load("xmtest");
			// The Portuguese asset's bytes are decoded explicitly as UTF-8.
			doc.LoadXml( System.Text.Encoding.GetEncoding("UTF-8").GetString(txtAsset.bytes) );
		}else{
			txtAsset = (TextAsset)Resources.Load("xmtestEn");
			doc.LoadXml(txtAsset.text);
		}
		
		t.text = GetText("t1") + " "+ GetText("t2");
	}
	
	public string GetText(string id){
		// Selects a string element with this id anywhere under root and turns each '{' into a
		// newline. An absent id makes SelectSingleNode return null, so InnerText then throws.
		return doc.SelectSingleNode("root//string[@id = '" + id + "' ]").InnerText.Replace('{', '\n');
	}
	
	void Update(){
		 if(Input.touches.Length > 0 ){
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					if(idioma == leng.pt){
						idioma = leng.en;
					}else{
						idioma = leng.pt;
					}
					Rele();
				}
		 }
	}
}
