/*
 * Base class for the menus. Children whose names are numbers become GUI elements with that number
 * as Cod. A touch that hits a collider tagged "ElementoGUI" calls that element's Action, which
 * reports back through the abstract Tratar callbacks. Screens are the transforms in telas, and the
 * camera moves between them while keeping its own depth. estado is the busy flag that subclasses
 * set while a transition runs.
 */
using System.Collections;
using UnityEngine;

public abstract class Menu : MonoBehaviour {
	public Transform[] telas;
	public int id;
	public float speedAnim = 0.5f;
	
	public enum EnumEstado{
		Disponivel,
		Processando
	}
	public EnumEstado estado;

	public abstract void TratarBotao(int cod);
	public abstract void TratarRadio(int grupo, int codRadio);
	public abstract void TratarCheck(int cod, bool isChecked);
	public abstract void TratarImgScroller(int cod, int index);
	public abstract void TratarSlider(int cod, float val);

	/// <summary>
	/// The animated move to screen id finishes only when Animatrox.Mover finishes, so callers that
	/// yield on it can reset estado afterwards.
	/// </summary>
	protected virtual IEnumerator IrNaTela(int id){
		Vector3 posit = telas[id].position;
		posit.z = Camera.main.transform.position.z;
		yield return StartCoroutine(Animatrox.Mover(Camera.main.transform, posit, false, speedAnim));
	}
	protected virtual void SnapTela(int id){
		Vector3 posit = telas[id].position;
		posit.z = Camera.main.transform.position.z;
		Camera.main.transform.position = posit;
	}
	
	/// <summary>
	/// Walks the hierarchy depth-first, handling children before their parent. Element names must
	/// parse as integers or int.Parse throws. A non-element named like "t3" gets label 3 of this
	/// menu's id as its TextMesh text.
	/// </summary>
	protected void SetFilhos(Transform transf, int cont){
		foreach(Transform tr in transf){
			SetFilhos(tr, cont);
			ElementoGUI el = tr.GetComponent<ElementoGUI>();
			if (el!=null){ 
				el.Cod = int.Parse(tr.name);
				if (el is ElementoComplexGUI){
					(el as ElementoComplexGUI).menuPai = this;
				}
				if (el is ICarregaTexto){
					ICarregaTexto eltxt = (el as ICarregaTexto);
					// Buttons and checkboxes take their text from the button table; a TextScroller
					// takes a label only when txtFromXml is set.
					if (el is Botao || el is CheckBox){
						eltxt.LoadText(XmlMan.LoadButton(id, el.Cod));
					}else if (el is TextScroller && (el as TextScroller).txtFromXml){
						eltxt.LoadText(XmlMan.LoadLabel(id, el.Cod));
					}
				}
			}else if (tr.name[0] == 't'){
				int index = int.Parse(tr.name.Substring(1));
				tr.GetComponent<TextMesh>().text = XmlMan.LoadLabel(id, index);
			}
		}
	}
	
	protected virtual void Start () {
		SetFilhos(transform, 0);
	}
	
	protected virtual void Update () {
		CheckClick(Camera.main);
	}
	
	/// <summary>
	/// Every touch that began this frame casts its own ray, so two simultaneous taps can trigger
	/// two actions.
	/// </summary>
	protected virtual void CheckClick(Camera reference){
		if(Input.touchCount>0){
			foreach(Touch toc in Input.touches){
				if (toc.phase == TouchPhase.Began){
					RaycastHit hit;
					Vector3 pos = new Vector3(toc.position.x, toc.position.y, 0f);
					Ray ray = reference.ScreenPointToRay(pos);
					if (Physics.Raycast (ray, out hit)){
						if (hit.collider.tag == "ElementoGUI"){
							ElementoGUI elemento = hit.collider.GetComponent<ElementoGUI>();
							elemento.Action();
						}
					}
				}
			}
		}
	}
}
