/*
 * Main menu controller. Button codes move the camera between numbered screens. Option changes from
 * the checkbox, slider, radio group and language scroller are collected in dadosPref and are
 * applied and saved only when button 8 or 13 is pressed. Two image scrollers select a classic pack
 * or an infinimode game; each selection updates the description texts, the medal, the background
 * picture and whether that scroller is enabled, and the start buttons refuse a disabled selection.
 * Starting a game fades out and passes a list of items to mainController.InitSet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MnuInicial : Menu {
	public struct DataMnuInit{
		public float bgVol;
		public bool mute;
		public int lang;
		public int joySize;
	}
	
	public Creditos creds;
	public Renderer renMedalha;
	public Color corOuro;
	public TextMesh[] txtsGameOver;
	public TextMesh[] txtsDescript;
	public Transform stripe;
	public Color[] coresBG;
	public Renderer planoBGGames;
	public AudioClip[] sons;
	public Fader bgFade;
	public ImgScrollerBtn scrollFases;
	public ImgScrollerBtn scrollInfini;
	public CheckBox chkMute;
	public Slider sldBgVol;
	public TextScroller scrLang;
	public RadioGroup radJoy;
	public Transform[] joysticks;
	public Transform[] textJoysticks;
	private DataMnuInit dadosPref;
	private bool joyInitialized;
	private Vector3 oriPosStripe;
	
	protected override void Update () {
		base.Update ();
		// GetKey stays true while Escape is held, so estado is set first to stop a new prompt from
		// starting every frame.
		if (estado == EnumEstado.Disponivel && Input.GetKey(KeyCode.Escape)){
			estado = EnumEstado.Processando;
			StartCoroutine(QuitPrompt());
		}
	}
	
	/// <summary>
	/// Resets the background colour, the stripe and the credits the same way the home buttons do,
	/// then shows screen 6. estado is cleared only after Escape is released; otherwise the key that
	/// is still held would restart the prompt at once.
	/// </summary>
	private IEnumerator QuitPrompt(){
		StartCoroutine(Animatrox.FadeColor(coresBG[0], speedAnim/2f, planoBGGames.renderer));
		StartCoroutine(Animatrox.Mover(stripe, oriPosStripe, true, 1f));
		SetJoyVisibility(false);
		creds.SetEnabled(false);
		yield return StartCoroutine(IrNaTela (6));
		while (Input.GetKey(KeyCode.Escape)) yield return null;
		estado = EnumEstado.Disponivel;
	}
	
	/// <summary>
	/// Order matters here. LoadPrefs loads the saved language before the description texts and
	/// SetFilhos read their labels. The background texture is then taken from the classic
	/// scroller's current index.
	/// </summary>
	protected override void Start () {
		SetMedalha(0);
		estado = EnumEstado.Disponivel;
		oriPosStripe = stripe.localPosition;
		LoadPrefs();
		InitJoysticks();
		LoadDescriptionText(0);
		LoadDescriptionTextInfinimode(0);
		SetFilhos(transform, 0);
		Material m = planoBGGames.material;
		m.mainTexture = scrollFases.GetBgPicture(scrollFases.GetIndex());
		planoBGGames.material = m;
		SetGameOverInfo();
		ChecaHabilitacaoJogo(0);
		// Returning from a game skips the intro and jumps straight to the results
		// screen 5.
		if (mainController.GetGameType() != mainController.EnumGameType.None){
			SnapTela(5);
		}
	}
	
	/// <summary>
	/// Fills the results screen from the last game. Classic sets slots 0, 1, 3 and 4; Infinimode
	/// sets 0, 1 and 4 and clears 3 and 5; TwoPlayer sets only the two headings. Slot 2 always
	/// shows the game id plus one, so id 0 appears as "1".
	/// </summary>
	private void SetGameOverInfo(){
		mainController.EnumGameType tipo = mainController.GetGameType();
		int index = mainController.GetGameId();
		if (tipo == mainController.EnumGameType.Classic){
			txtsGameOver[0].text = XmlMan.LoadLabel(0, 14);
			txtsGameOver[1].text = XmlMan.LoadLabel(0, 16);
			txtsGameOver[3].text = DataHandler.GetMinScorePack(index).ToString();
			txtsGameOver[4].text = mainController.GetScore().ToString();
		}else if (tipo == mainController.EnumGameType.Infinimode){
			txtsGameOver[0].text = XmlMan.LoadLabel(0, 15);
			txtsGameOver[1].text = XmlMan.LoadLabel(0, 17);
			txtsGameOver[3].text = "";
			txtsGameOver[4].text = mainController.GetScore().ToString();
			txtsGameOver[5].text = "";
		}else if (tipo == mainController.EnumGameType.TwoPlayer){
			txtsGameOver[0].text = XmlMan.LoadLabel(0, 15);
			txtsGameOver[1].text = XmlMan.LoadLabel(0, 18);
		}
		txtsGameOver[2].text = (index + 1).ToString();
	}
	
	private void SetJoyVisibility (bool val){
		foreach(Transform t in textJoysticks){
			t.gameObject.active = val;
		}
	}
	
	/// <summary>
	/// Stretches the three joystick labels vertically by the aspect ratio. On an 800 by 480 screen
	/// the ratio is about 1.67, so the small label gets a scale of 0.1 by about 0.167. This needs
	/// at least three entries in textJoysticks.
	/// </summary>
	private void InitJoysticks (){
		float ratio = (float)Screen.width/(float)Screen.height;
		textJoysticks[0].transform.localScale = new Vector3(0.1f, 0.1f * ratio, 0f);
		textJoysticks[1].transform.localScale = new Vector3(0.15f, 0.15f * ratio, 0f);
		textJoysticks[2].transform.localScale = new Vector3(0.2f, 0.2f * ratio, 0f);
	}
	
	/// <summary>
	/// Applies the stored options to the widgets. Mute sets the global listener volume to 0 or 1,
	/// and the language index both loads the language and positions the language scroller.
	/// </summary>
	private void LoadPrefs(){
		dadosPref = DataHandler.GetMenuInitOpts();
		AudioListener.volume = dadosPref.mute ? 0 : 1;
		chkMute.SetChecked(dadosPref.mute);
		sldBgVol.SetVal(dadosPref.bgVol);
		radJoy.SetChecado(dadosPref.joySize);
		XmlMan.LoadLang((XmlMan.Lang)dadosPref.lang);
		scrLang.SetIndex(dadosPref.lang);
	}

	/// <summary>
	/// Buttons 7 and 17 both return to screen 0, and 8 and 13 both apply the options. Cases without
	/// a coroutine, and codes with no case, must clear estado themselves or input stays blocked.
	/// Codes 15 and 16, and a successful 6 or 20, leave estado set while the game starts or the app
	/// quits.
	/// </summary>
	public override void TratarBotao (int cod){
		audio.PlayOneShot(sons[0]);
		if (estado == EnumEstado.Processando){return;}
		estado = EnumEstado.Processando;
		switch(cod){
			case 0:
				StartCoroutine(Botao0());
				break;
			case 1:
				StartCoroutine(Botao1());
				break;
			case 2:
				StartCoroutine(Botao2());
				break;
			case 3:
				Botao3();
				break;
			case 4:
				StartCoroutine(Botao4());
				break;
			case 6:
				Botao6();
				break;
			case 7:
				StartCoroutine(Botao7());
				break;
			case 8:
				Botao8();
				break;
			case 13:
				Botao8();
				break;
			case 12:
				StartCoroutine(Botao12());
				break;
			case 14:
				StartCoroutine(Botao14());
				break;
			case 15:
				Botao15();
				break;
			case 16:
				Application.Quit();
				break;
			case 17:
				StartCoroutine(Botao7());
				break;
			case 18:
				StartCoroutine(Botao18());
				break;
			case 19:
				StartCoroutine(Botao19());
				break;
			case 20:
				Botao20();
				break;
			case 21:
				StartCoroutine(Botao21());
				break;
			default:
				estado = EnumEstado.Disponivel;
				break;
		}
	}
	
	private void Botao3(){
		Application.OpenURL("market://details?id=com.ExampleStudio.MiniGameHurricaneDemo");
		estado = EnumEstado.Disponivel;
	}
	
	/// <summary>
	/// Fades out, waits half a second, then builds the item list. Classic pack 0 gets the integers
	/// 2 to 6, pack 1 gets 7 to 11, and infinimode game 0 gets a single string. Any other id passes
	/// an empty list. estado is not cleared here.
	/// </summary>
	private IEnumerator IniciarJogo(mainController.EnumGameType tipoJogo, int gId){
		List<System.Object> items = new List<System.Object>();
		audio.PlayOneShot(sons[1]);
		yield return StartCoroutine(bgFade.FadeOut(1f));
		yield return new WaitForSeconds(0.5f);
		if (tipoJogo == mainController.EnumGameType.Classic){
			switch(gId){
				case 0:
					for (int i = 2; i < 7; i++){
						items.Add(i);
					}
					break;
				case 1:
					for (int i = 7; i < 12; i++){
						items.Add(i);
					}
					break;
			}
			mainController.InitSet(items, mainController.EnumGameType.Classic, gId);
		}else if (tipoJogo == mainController.EnumGameType.Infinimode){
			switch(gId){
				case 0:
					items.Add("asaDelta");
					break;	
			}
			mainController.InitSet(items, mainController.EnumGameType.Infinimode, gId);
		}
	}
	
	
	//
	//Botoes
	//
	private IEnumerator Botao0(){
		yield return StartCoroutine(IrNaTela (8));
		estado = EnumEstado.Disponivel;
	}
	
	/// <summary>
	/// Swaps the background to the selected pack's picture before fading it in. The stripe slides
	/// 20 right and 60 down from its original position while the camera moves to screen 1.
	/// </summary>
	private IEnumerator Botao18(){
		planoBGGames.renderer.material.mainTexture = scrollFases.GetBgPicture(scrollFases.GetIndex());
		StartCoroutine(Animatrox.FadeColor(coresBG[1], speedAnim/2f, planoBGGames.renderer));
		StartCoroutine(Animatrox.Mover(stripe, new Vector3(oriPosStripe.x + 20f, oriPosStripe.y - 60f, oriPosStripe.z), true, 0.7f));
		yield return StartCoroutine(IrNaTela (1));
		estado = EnumEstado.Disponivel;
	}
	
	/// <summary>
	/// Same as Botao18 but for the infinimode scroller, ending on screen 7.
	/// </summary>
	private IEnumerator Botao19(){
		planoBGGames.renderer.material.mainTexture = scrollInfini.GetBgPicture(scrollInfini.GetIndex());
		StartCoroutine(Animatrox.FadeColor(coresBG[1], speedAnim/2f, planoBGGames.renderer));
		StartCoroutine(Animatrox.Mover(stripe, new Vector3(oriPosStripe.x + 20f, oriPosStripe.y - 60f, oriPosStripe.z), true, 0.7f));
		yield return StartCoroutine(IrNaTela (7));
		estado = EnumEstado.Disponivel;
	}
	
	/// <summary>
	/// A disabled selection plays the refusal sound and frees the menu instead of starting a game.
	/// </summary>
	private void Botao20(){
		if (scrollInfini.GetEnabled()){
			StartCoroutine(IniciarJogo(mainController.EnumGameType.Infinimode, scrollInfini.GetIndex()));
		}else{
			estado = EnumEstado.Disponivel;
			audio.PlayOneShot(sons[4]);
		}
	}
	
	private IEnumerator Botao21(){
		StartCoroutine(Animatrox.FadeColor(coresBG[0], speedAnim/2f, planoBGGames.renderer));
		StartCoroutine(Animatrox.Mover(stripe, oriPosStripe, true, 1f));
		yield return StartCoroutine(IrNaTela (8));
		creds.SetEnabled(false);
		estado = EnumEstado.Disponivel;
	}
	
	private IEnumerator Botao1(){
		yield return StartCoroutine(IrNaTela (2));
		estado = EnumEstado.Disponivel;
		
	}
	private IEnumerator Botao2(){
		yield return StartCoroutine(IrNaTela (4));
		creds.SetEnabled(true);
		estado = EnumEstado.Disponivel;
	}
	
	private IEnumerator Botao4(){
		StartCoroutine(Animatrox.FadeColor(coresBG[0], speedAnim/2f, planoBGGames.renderer));
		StartCoroutine(Animatrox.Mover(stripe, oriPosStripe, true, 1f));
		yield return StartCoroutine(IrNaTela (0));
		creds.SetEnabled(false);
		estado = EnumEstado.Disponivel;
	}
	
	private void Botao6(){
		if (scrollFases.GetEnabled()){
			StartCoroutine(IniciarJogo(mainController.EnumGameType.Classic, scrollFases.GetIndex()));
		}else{
			estado = EnumEstado.Disponivel;
			audio.PlayOneShot(sons[4]);
		}
	}
	
	private IEnumerator Botao7(){
		yield return StartCoroutine(IrNaTela (0));
		estado = EnumEstado.Disponivel;
	}
	
	/// <summary>
	/// Texts are reloaded only when the chosen language differs from the saved one. In that case
	/// SetFilhos and both description loaders run again for the current scroller indices, so every
	/// label switches. Then dadosPref is stored and saved, and mute is applied again.
	/// </summary>
	private void Botao8(){
		if(!DataHandler.IsSameLanguage(dadosPref.lang)){
			XmlMan.LoadLang((XmlMan.Lang)dadosPref.lang);
			SetFilhos(transform, 0);
			LoadDescriptionText(scrollFases.GetIndex());
			LoadDescriptionTextInfinimode(scrollInfini.GetIndex());
		}
		DataHandler.SetInitMenuOpts(dadosPref);
		DataHandler.SaveData();
		AudioListener.volume = dadosPref.mute ? 0 : 1;
		estado = EnumEstado.Disponivel;
	}
	
	/// <summary>
	/// After the camera arrives, the joystick labels are re-parented to their joysticks once,
	/// guarded by joyInitialized; later visits only show them again. textJoysticks needs at least
	/// as many entries as joysticks.
	/// </summary>
	private IEnumerator Botao12(){
		yield return StartCoroutine(IrNaTela (3));
		if (!joyInitialized){
			for (int i = 0; i < joysticks.Length; i++){
				textJoysticks[i].parent = joysticks[i];
				textJoysticks[i].position = Camera.main.WorldToViewportPoint(joysticks[i].position);
			}
			joyInitialized = true;
		}
		SetJoyVisibility(true);
		estado = EnumEstado.Disponivel;
	}
	
	private IEnumerator Botao14(){
		SetJoyVisibility(false);
		yield return StartCoroutine(IrNaTela (2));
		estado = EnumEstado.Disponivel;
	}
	
	/// <summary>
	/// Replays the last game type and id reported by mainController.
	/// </summary>
	private void Botao15(){
		StartCoroutine(IniciarJogo(mainController.GetGameType(), mainController.GetGameId()));
	}

	/// <summary>
	/// The option callbacks only change dadosPref; nothing takes effect until button 8 or 13 is
	/// pressed.
	/// </summary>
	public override void TratarRadio (int grupo, int codRadio)
	{
		switch (grupo){
			case 15:
				dadosPref.joySize = codRadio;
				break;
		}
	}

	public override void TratarCheck (int cod, bool isChecked){
		switch(cod){
			case 9:
				dadosPref.mute = isChecked;
				break;
		}
	}
	
	/// <summary>
	/// Scroller 5 is the classic pack list, 11 is the language list and 12 is the infinimode list.
	/// </summary>
	public override void TratarImgScroller(int cod, int index){
		switch(cod){
			case 5:
				audio.PlayOneShot(sons[3]);
				LoadDescriptionText(index);
				SetMedalha(index);
				ChecaHabilitacaoPacote(index);
				StartCoroutine(TrocarFundo(planoBGGames.renderer, index));
				break;
			case 11:
				audio.PlayOneShot(sons[2]);
				dadosPref.lang = index;
				break;
			case 12:
				audio.PlayOneShot(sons[3]);
				LoadDescriptionTextInfinimode(index);
				ChecaHabilitacaoJogo(index);
				StartCoroutine(TrocarFundo(planoBGGames.renderer, index, scrollInfini));
				break;
		}
	}
	
	/// <summary>
	/// Shows a gold medal for a perfect pack, a black one for a beaten pack, and hides it
	/// otherwise. The scroller index is cast straight to EnumClassicGames.
	/// </summary>
	private void SetMedalha(int index){
		if (DataHandler.GetPerfect((DataHandler.EnumClassicGames)index)){
			renMedalha.enabled = true;
			Material m = renMedalha.material;
			m.color = corOuro;
			renMedalha.material = m;
		}else if(DataHandler.IsGameBeaten ((DataHandler.EnumClassicGames)index)){
			renMedalha.enabled = true;
			Material m = renMedalha.material;
			m.color = Color.black;
			renMedalha.material = m;
		}else{
			renMedalha.enabled = false;
		}
	}
	
	/// <summary>
	/// Pack n can be played only once pack n-1 is beaten, and pack 0 is always open. For example,
	/// index 1 is enabled after game 0 is beaten.
	/// </summary>
	private void ChecaHabilitacaoPacote(int index){
		if (index == 0){ //Se eh o primeiro pacote...
			scrollFases.SetEnabled(true);
		}else if (DataHandler.IsGameBeaten((DataHandler.EnumClassicGames)(index-1))){ //...ou se eh maior que o primeiro menos 1..
			scrollFases.SetEnabled(true);//Entao posso pular pra essa fase.
		}else{
			scrollFases.SetEnabled(false);
		}
	}
	
	/// <summary>
	/// Only index 0 is handled, and it unlocks when VolumeII is beaten. For any other index the
	/// scroller keeps its previous enabled state.
	/// </summary>
	private void ChecaHabilitacaoJogo(int index){
		if (index == 0){
			if (DataHandler.IsGameBeaten(DataHandler.EnumClassicGames.VolumeII)){
				scrollInfini.SetEnabled(true);
			}else{
				scrollInfini.SetEnabled(false);
			}
		}
	}
	
	/// <summary>
	/// Scores come from DataHandler for any index, but title and text labels exist only for pack 0
	/// (labels 0 and 1) and pack 1 (labels 8 and 9). Other indices keep the previous texts.
	/// </summary>
	private void LoadDescriptionText(int index){
		txtsDescript[2].text = DataHandler.GetMinScorePack(index).ToString();
		txtsDescript[3].text = DataHandler.GetHighScore((DataHandler.EnumClassicGames)index).ToString();
		switch(index){
			case 0:
				txtsDescript[0].text = XmlMan.LoadLabel(id, 0);
				txtsDescript[1].text = XmlMan.LoadLabel(id, 1);
				break;
			case 1:
				txtsDescript[0].text = XmlMan.LoadLabel(id, 8);
				
				txtsDescript[1].text = XmlMan.LoadLabel(id, 9);
				break;
		}
	}
	
	private void LoadDescriptionTextInfinimode(int index){
		txtsDescript[6].text = DataHandler.GetHighScore((DataHandler.EnumInifiGames)index).ToString();
		switch(index){
			case 0:
				txtsDescript[4].text = XmlMan.LoadLabel(id, 24);
				txtsDescript[5].text = XmlMan.LoadLabel(id, 25);
				break;
		}
	}
	
	public override void TratarSlider(int cod, float val){
		switch(cod){
			case 10:
				dadosPref.bgVol = val;
				break;
		}
	}
	
	/// <summary>
	/// Starts the three-argument version on the classic scroller and returns at once, so callers do
	/// not wait for the fade.
	/// </summary>
	private IEnumerator TrocarFundo(Renderer r, int index){
		StartCoroutine(TrocarFundo(r, index, scrollFases));
		yield break;
	}
	
	/// <summary>
	/// Fades to coresBG[0], swaps the texture at that point, then fades to coresBG[1].
	/// </summary>
	private IEnumerator TrocarFundo(Renderer r, int index, ImgScrollerBtn scroller){
		yield return StartCoroutine(Animatrox.FadeColor(coresBG[0], speedAnim/2f, r));
		r.material.mainTexture = scroller.GetBgPicture(index);
		yield return StartCoroutine(Animatrox.FadeColor(coresBG[1], speedAnim/2f, r));
	}
}
