/*
 * A Yes/No dialog that tests touches against referenceCam rather than the main camera and passes
 * the answer to objListener, which must be set before a button is pressed. Button 0 answers Yes
 * and button 1 answers No. After either answer the whole dialog object is deactivated and estado
 * is freed.
 */
using System.Collections;
using UnityEngine;

public class MnuDialog : Menu {
	
	public enum EnumDialogResult{
		Yes,
		No
	}
	
	public Camera referenceCam;
	public TextMesh txtTitle;
	public TextMesh txtInfo;
	public AudioClip som;
	
	public IDialogListener objListener;
	// Use this for initialization
	protected override void Start () {
		estado = EnumEstado.Disponivel;
		SetFilhos(transform, 0);
	}

	protected override void Update () {
		CheckClick(referenceCam);
	}
	
	public void SetTitle (string txt){
		txtTitle.text = txt;
	}
	
	public void SetInfo(string txt){
		txtInfo.text = txt;
	}
	
	/// <summary>
	/// The click sound plays even while the dialog is busy; the estado check then drops repeated
	/// presses until the running coroutine finishes.
	/// </summary>
	public override void TratarBotao(int cod){
		audio.PlayOneShot(som);
		if (estado == EnumEstado.Processando){return;}
		estado = EnumEstado.Processando;
		switch(cod){
			case 0:
				StartCoroutine(Botao0());
				break;
			case 1:
				StartCoroutine(Botao1());
				break;
			default:
				estado = EnumEstado.Disponivel;
				break;
		}
	}
	
	private IEnumerator Botao0(){
		// WaitForSeconds counts scaled time, so multiplying by timeScale keeps the pause near 0.2
		// real seconds. At timeScale 0.5 it waits 0.1 game seconds.
		yield return new WaitForSeconds(0.2f * Time.timeScale);
		objListener.ReadDialog(EnumDialogResult.Yes);
		gameObject.SetActiveRecursively(false);
		estado = EnumEstado.Disponivel;
	}
	
	private IEnumerator Botao1(){
		yield return new WaitForSeconds(0.2f * Time.timeScale);
		objListener.ReadDialog(EnumDialogResult.No);
		gameObject.SetActiveRecursively(false);
		estado = EnumEstado.Disponivel;
	}

	public override void TratarRadio (int grupo, int codRadio)
	{
	}

	public override void TratarCheck (int cod, bool isChecked)
	{
	}

	public override void TratarImgScroller(int cod, int index)
	{
	}

	public override void TratarSlider(int cod, float val)
	{
	}
}
