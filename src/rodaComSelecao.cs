/*
 * Extends the base wheel so the player picks figures one at a time into a group of qtdGrupo, and
 * each pick is judged on whether every selected figure shows the same texture. ChecarClique
 * raycasts each new touch, appends the hit object to selecao and reports through the three
 * delegates. PreencherFiguras lays out the textures so that exactly one index appears qtdGrupo
 * times. LimparSelecao empties the list once a pick goes past the group size.
 */
using UnityEngine;
using System.Collections.Generic;

public class rodaComSelecao : rodaBasica {
	public delegate void OnClear();
	public delegate void OnMistake();
	public delegate void OnSelectComplete(bool correta);

	public AudioClip[] sons;
	
	public OnClear tratadorLimparSelecao;
	public OnMistake tratadorSelecionouErrado;
	public OnSelectComplete tratadorSelecaoCompleta;

	public List<GameObject> selecao = new List<GameObject>();
	
	public int qtdGrupo = 2;
	protected int qtdAtual = 0;
	
	override protected void Update() {
		base.Update();
	}
	
	/// <summary>
	/// Runs only while the wheel state is Girando. An object already in the selection is ignored,
	/// so a repeated tap neither adds to the list nor plays a sound.
	/// </summary>
	override protected void ChecarClique() {
		bool selCorreta = true;

		if (estado != rodaBasica.EnumEstadoRoda.Girando) return;
		
		if (Input.GetTouch(0).phase == TouchPhase.Began) {
			GameObject figSelecionada = RetornaFiguraSelecionada();

			if (ChecaObjetoEstaNaLista(figSelecionada)) return;
			
			if (figSelecionada != null) {
				selecao.Add(figSelecionada);
				tratadorClique(figSelecionada);
				
				// A full group sends the match result to the completion handler. With more than
				// one pick but no full group, a mismatch is reported early through the optional
				// mistake handler.
				if (selecao.Count == qtdGrupo) {
					bool selIrmao = SelecaoComElementosIdenticos();
					tratadorSelecaoCompleta(selIrmao);
					selCorreta = selIrmao;
				}else if (selecao.Count > 1 && tratadorSelecionouErrado != null) {
					if(!SelecaoComElementosIdenticos()){
						tratadorSelecionouErrado();	
					}
				}
				if(selCorreta){
					audio.PlayOneShot(sons[0]);
				}
				// Only the pick after a full group makes Count exceed qtdGrupo and clears the
				// list. For example, with qtdGrupo 2 the third tap clears the selection.
				if (selecao.Count > qtdGrupo) {
					LimparSelecao();
				}
			}
		}
	}
	
	protected bool ChecaObjetoEstaNaLista(GameObject go) {
		foreach (GameObject item in selecao) {
			if (go == item) return true;
		}
		return false;
	}
	
	public void LimparSelecao() {
		audio.PlayOneShot(sons[1]);
		tratadorLimparSelecao();
		selecao.Clear();
	}
	
	/// <summary>
	/// Compares each texture by reference against the first one. An empty selection gives false and
	/// a single item gives true.
	/// </summary>
	public bool SelecaoComElementosIdenticos() {
		if (selecao.Count == 0) return false;
		
		Texture tex0 = selecao[0].renderer.material.mainTexture;
		
		for (int i = 1; i < selecao.Count; i++) {
			if (selecao[i].renderer.material.mainTexture != tex0) {
				return false;
			}
		}
		
		return true;
	}
	
	
	override protected GameObject RetornaFiguraSelecionada() {
		RaycastHit hit;
		Vector3 v3 = new Vector3(Input.GetTouch(0).position.x, 
			Input.GetTouch(0).position.y, 0);
		Ray ray = Camera.main.ScreenPointToRay(v3);
		
		if (Physics.Raycast(ray, out hit)) {
			return hit.collider.gameObject;
		}else {
			return null;
		}
	}
	
	override protected void PreencherFiguras() {
		ShuffleBag<int> indicesAleat = new ShuffleBag<int>();
		// Example: with 10 figures, numFiguras 6 and qtdGrupo 2, menor falls in 0..5 and maior is
		// menor + 4. That gives 5 distinct indices plus one extra copy of fotoIgual, so there are
		// 6 entries for the 6 children.
		menorIndiceDisponivel = Random.Range(0, figuras.Length - numFiguras + (qtdGrupo -1) +1);
		maiorIndiceDisponivel = menorIndiceDisponivel + numFiguras - qtdGrupo;
		
		int fotoIgual = Random.Range(menorIndiceDisponivel, maiorIndiceDisponivel +1);
		
		for (int i = menorIndiceDisponivel; i <= maiorIndiceDisponivel; i++) {
			indicesAleat.Add(i, 1);
		}
		
		for (int j = 1; j < qtdGrupo; j++) {
			indicesAleat.Add(fotoIgual, 1); 
		}
		
		for (int k = 0; k < numFiguras; k++) {
			Transform t = transform.GetChild(k);
			Material mat = t.renderer.material;
			mat.mainTexture = figuras[indicesAleat.Get()];
			t.renderer.material = mat;
		}
	}
}
