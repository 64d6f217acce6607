/*
 * Shows one texture from figuras on the slide renderer and steps through the textures when either
 * of its two child buttons is touched. Each new index is reported to menuPai.TratarImgScroller
 * together with Cod. Start renames the "Sobe" and "Desc" children to names that include Cod, and
 * Update compares each touched collider with those names, so several scrollers can share a scene.
 * SetEnabled only tints the material: stepping still works while disabled, and callers read
 * GetEnabled to decide what to do.
 */
using System;
using UnityEngine;

public class ImgScrollerBtn : ElementoComplexGUI {
	private int index = 0;
	public bool loop;
	public Texture2D[] figuras;
	public Renderer slide;
	private Material m;
	private bool initialized;
	private bool enabled = true;
	public Color CorDisabled = Color.red;
	
	private String[] sobeDesceNomes = new String[2];
	
	/// <summary>
	/// Tints the slide white when enabled and CorDisabled otherwise. The material is fetched
	/// lazily, so this also works if called before Start.
	/// </summary>
	public void SetEnabled(bool enabled){
		this.enabled = enabled;
		if (!initialized){
			m=slide.material;
			initialized = true;
		}
		if (enabled){
			m.color = Color.white;
		}else{
			m.color = CorDisabled;
		}
		slide.material = m;
	}
	
	public bool GetEnabled(){
		return enabled;
	}
	
	public int GetIndex(){
		return index;
	}
	
	/// <summary>
	/// With loop the index wraps at both ends: with three figures, index 2 goes to 0 and index 0
	/// goes back to 2. Without loop it stays at 0 or at Length-1. An empty figuras makes the modulo
	/// throw a divide-by-zero.
	/// </summary>
	public void TrocarFigura(bool aumenta){
		if (aumenta){
			if (loop){
				index = (index + 1) % figuras.Length;
			}else{
				index = Mathf.Clamp (index + 1, 0, figuras.Length - 1);
			}
		}else{
			if (loop){
				index = index - 1 < 0 ? figuras.Length - 1 : index - 1;
			}else{
				index = Mathf.Clamp (index - 1, 0, figuras.Length - 1);
			}
		}
		AtualizarSlide();
	}
	
	/// <summary>
	/// Out-of-range requests are clamped, so asking for 9 with three figures shows index 2.
	/// </summary>
	public void TrocarFigura(int index){
		this.index = Mathf.Clamp (index, 0, figuras.Length - 1);
		AtualizarSlide();
	}
	
	private void AtualizarSlide(){
		if (!initialized){
			m = slide.material;
			initialized = true;
		}
		m.mainTexture = figuras[index];
		slide.material = m;
		menuPai.TratarImgScroller(Cod, index);
	}
	
	// Use this for initialization
	void Start () {
		if (!initialized){
			m = slide.material;
			initialized = true;
		}
		sobeDesceNomes[0] = "Sobe" + Cod;
		sobeDesceNomes[1] = "Desc" + Cod;
		transform.FindChild("Sobe").name = sobeDesceNomes[0];
		transform.FindChild("Desc").name = sobeDesceNomes[1];
		m.mainTexture = figuras[index];
		slide.material = m;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount>0){
			foreach(Touch toc in Input.touches){
				if (toc.phase == TouchPhase.Began){
					RaycastHit hit;
					Vector3 pos = new Vector3(toc.position.x, toc.position.y, 0f);
					Ray ray = Camera.main.ScreenPointToRay(pos);
					if (Physics.Raycast (ray, out hit)){
						if (hit.collider.tag == "BtnScroller"){
							// The "Sobe" child steps backwards and the "Desc" child steps
							// forwards.
							if (hit.collider.name.Equals(sobeDesceNomes[0])){
								TrocarFigura(false);
							}else if (hit.collider.name.Equals(sobeDesceNomes[1])){
								TrocarFigura(true);
							}
						}
					}
				}
			}
		}
	}
	
	public Texture2D GetBgPicture(int index){
		return figuras[index];
	}
	
	public override void Action ()
	{
	}
}
