/*
 * Touch-dragged strip of child figures, each showing one texture, laid one dist apart along x or y
 * from the first child's position, which is the selected slot. While a touch that began on this
 * collider moves, every figure follows it. On release, TrocarIndex rounds the centre's drift into
 * index steps and DeslocaFiguras renumbers the slots. The new centre then grows, the old one
 * shrinks, the menu receives the index, and SnapFigures slides everything back onto the grid.
 */
using UnityEngine;
using System.Collections;

public class ImgScroller : ElementoComplexGUI {
   
    public delegate void OnIndexChanged(int index);

    public bool vertical;

    /// <summary>
    /// Gap between neighbouring figures, and the length of one index step.
    /// </summary>
    public float dist = 1;
    public float speedMove = 3;
    /// <summary>
    /// How far the strip must drift before a release changes the index.
    /// </summary>
    public float tresholdDelta = 4f;
    public int index;
    
    public Texture2D[] textFiguras;

    public float tempoSnap = .4f;
    public Vector3 aumentoEscala = new Vector3(0.1f,0.1f,0.1f);

    public OnIndexChanged tratadorIndexChanged;

    private int qtdTransfs;
    private int indexTransform = 1;

    /// <summary>
    /// Empty object held at the centre figure's origin, so its position shows how far the strip has
    /// been dragged from posIni.
    /// </summary>
    private Transform pivoFiguras;
    
    private Vector3 posIni;

    
    private bool lastDelta;

    
    private Figura[] figs;

    private int indexMeio;

    private Transform previousMeio;

    private Vector3 escalaInitFig;
    private Vector3 escalaFinFig;

    /// <summary>
    /// Cleared while SnapFigures runs; a release during that time is not handled and leaves movendo
    /// set.
    /// </summary>
    private bool disponivel = true;
    private bool movendo = false;




    /// <summary>
    /// Links a child transform to its fixed texture index indFig and its slot indLista, counted
    /// from the selected figure (slot 0) toward the negative side.
    /// </summary>
    class Figura{
        public Transform t;
        public int indFig;
        public int indLista;

        public Figura(Transform transf, int indF, int indL){
            this.t = transf;
            this.indFig = indF;
            this.indLista = indL;
        }
    }
    
    private Vector3 GetNovaPosit(Vector3 initPos, float dist){

        if(vertical){
            return new Vector3(initPos.x,initPos.y+dist,initPos.z);
        }else{
            return new Vector3(initPos.x+dist,initPos.y,initPos.z);
        }

    }


    private bool TrocarIndex(){

        float deltaObjeto;
        if(vertical){
            deltaObjeto = pivoFiguras.position.y - posIni.y;
        }else{
            deltaObjeto = pivoFiguras.position.x - posIni.x;
        }
        
        // A positive drift pulls figures from the negative side into the centre, so the index
        // rises; the drift is rounded to whole steps of dist.
        if(deltaObjeto > tresholdDelta){

            //se a lista está no fim, não
            if(GetFigura(0).indFig == textFiguras.Length-1){
                return false;
            }

            int numDesloc = Mathf.RoundToInt(deltaObjeto/dist);
            
            // Caps the steps at the last texture: with index 2, six textures and 5 steps, qtd is 3
            // and index ends at 5.
            int qtd = (index+numDesloc) > textFiguras.Length-1 ? (textFiguras.Length-1)-index : numDesloc;
           
            // The old centre is kept so Update can shrink it after the shift.
            previousMeio = GetFigura(indexMeio).t;
            for(int i =0;i<qtd;i++){
                DeslocaFiguras(false);
            }

            return true;
        }else if(deltaObjeto < -tresholdDelta){

            //se a lista está no início, não
            if(GetFigura(0).indFig == 0){
                return false;
            }

            int numDesloc = Mathf.RoundToInt(-deltaObjeto/dist);

            // Mirror cap at 0: with index 2 and 5 steps, qtd is 2.
            int qtd = (index-numDesloc) < 0 ? index : numDesloc;

            previousMeio = GetFigura(indexMeio).t;
            for(int i =0;i<qtd;i++){
                DeslocaFiguras(true);
            }

            return true;
        }

        return false;
    }

    private void MoveFigura(Transform t, Vector2 dir){

        // Uses only the axis component of the touch delta, scaled per frame and applied in world
        // space.
        if(vertical){
            t.Translate(new Vector3(0,dir.y,0) * Time.deltaTime, Space.World);
        }else{
            t.Translate(new Vector3(dir.x,0,0) * Time.deltaTime, Space.World);
        }


    }

    /// <summary>
    /// posiciona o pivo e calcula as posições das figuras
    /// </summary>
    protected void PosicionaLista(){

        
        // The first child's starting position is the selected slot; each later figure is placed
        // one dist further in the negative direction.
        posIni = transform.GetChild(0).position;
        Vector3 pos = posIni;

        figs = new Figura[qtdTransfs];

        // The centre slot is posIni, where the figure with indLista 0 (the selected one) sits.
        indexMeio = 0;
        
        //a função clamp duplica a 0-esima e a última posição no array para a lista
        for(int i = 0; i<figs.Length;i++){
            figs[i] = new Figura(transform.GetChild(i),Mathf.Clamp(i,0,textFiguras.Length-1),i);
            figs[i].t.position = pos;
            pos = GetNovaPosit(pos,-dist);
        }
        
        // Taken before SelecionarFigura enlarges the centre; with aumentoEscala 0.1, a scale of 1
        // grows to 1.1.
        escalaInitFig = figs[0].t.localScale;
        escalaFinFig = Vector3.Scale(escalaInitFig,Vector3.one+aumentoEscala);
        
        GameObject g = new GameObject("pivoFiguras");
        pivoFiguras = g.transform;
        pivoFiguras.parent = GetFigura(indexMeio).t;
        pivoFiguras.localPosition = Vector3.zero;

        SelecionarFigura(0);

        StartCoroutine(SnapFigures());
    }


	// Use this for initialization
	void Start () {
        qtdTransfs = transform.childCount;
        
        PosicionaLista();

        for(int i =0;i<figs.Length;i++){
            // Textures are bound to transforms once; scrolling moves and renumbers the transforms
            // instead of swapping their textures.
            figs[i].t.renderer.material.mainTexture = textFiguras[figs[i].indFig];        
        }

        foreach(Figura f in figs){
            print(f.indLista);
        }
       

	}
	
	// Update is called once per frame
	void Update () {

        if(Input.touchCount > 0){
            
           if(Input.GetTouch(0).phase == TouchPhase.Began){

                Vector3 toque = new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,0f);

                Ray ray = Camera.main.ScreenPointToRay(toque);

                RaycastHit hit;

                // Dragging starts only if the touch began on this object's collider, and only the
                // first touch is read.
                if(Physics.Raycast(ray,out hit)){

                    if(hit.collider == this.collider){
                        movendo = true;
                    }


                }


            }else if(movendo && Input.GetTouch(0).phase == TouchPhase.Moved){

                for(int i = 0; i<figs.Length;i++){
                    MoveFigura(figs[i].t, Input.GetTouch(0).deltaPosition * speedMove);
                }
            }
            else if(disponivel&&(Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)){

                movendo = false;

                if(TrocarIndex()){
                      
                    Figura meio = GetFigura(indexMeio);
                    pivoFiguras.parent = meio.t;
                    pivoFiguras.localPosition = Vector3.zero;

                    // Scale animations run only when the centre actually changed, so a shift
                    // capped to zero steps skips them.
                    if(meio.t != previousMeio){
                        StartCoroutine(Animatrox.EscalarFinal(meio.t,escalaFinFig,tempoSnap));
                        StartCoroutine(Animatrox.EscalarFinal(previousMeio,escalaInitFig,tempoSnap));
                    }
                    
                    menuPai.TratarImgScroller(Cod,index);
                }
                
                StartCoroutine(SnapFigures());

            }
        }    
	}


    private IEnumerator SnapFigures(){

        disponivel = false;

        Vector3 firstPos = posIni;

        // Figures keep consecutive indLista values, so figs[0] lands |indLista| steps on the
        // positive side. After two forward shifts it sits at posIni plus 2 dist, and figs[2] lands
        // on posIni.
        for(int i = 0; i < Mathf.Abs(figs[0].indLista); i++){
            firstPos = GetNovaPosit(firstPos,dist);
        }

        for(int i = 0; i<figs.Length;i++){
            StartCoroutine(Animatrox.Mover(figs[i].t, firstPos, false, tempoSnap));
            firstPos = GetNovaPosit(firstPos,-dist);
        }

        yield return new WaitForSeconds(tempoSnap);
        disponivel = true;
    }

    /// <summary>
    /// indLista values are distinct, so both search directions find the same figure; the result is
    /// null if no figure holds that slot.
    /// </summary>
    private Figura GetFigura(int indLista, bool reverso){
        if(reverso){
            for(int i = figs.Length-1; i>=0; i--){
                if(figs[i].indLista==indLista){
                    return figs[i];
                }
            }
        }else{
            for(int i = 0; i<figs.Length; i++){
                if(figs[i].indLista==indLista){
                    return figs[i];
                }
            }
        }

        return null;
    }

    private Figura GetFigura(int indLista){
        return GetFigura(indLista,false);
    }


    /// <summary>
    /// Every figure's slot moves together; somar true steps back one texture, false steps forward
    /// one.
    /// </summary>
    private void DeslocaFiguras(bool somar){

        if(somar){
            index--;
            for(int i = 0; i<figs.Length; i++){
                figs[i].indLista++;
            }
        }else{
            index++;
            for(int i = 0; i<figs.Length; i++){
                figs[i].indLista--;
            }
        }

        
    }

    /// <summary>
    /// Always enlarges the figure in slot 0; indexFig is only passed on to the menu.
    /// </summary>
    private void SelecionarFigura(int indexFig){
        Figura meio = GetFigura(0);
                pivoFiguras.parent = meio.t;
                pivoFiguras.localPosition = Vector3.zero;

                meio.t.localScale = Vector3.Scale(meio.t.localScale, Vector3.one+aumentoEscala);

                menuPai.TratarImgScroller(Cod,indexFig);
    }

    public override void Action ()
	{
		
	}




}
