/*
 * Runs a crossing minigame where each touch makes the frog arc from positIni over a row of logs to
 * positFinal, past piranhas placed in the gaps. Start builds the layout, then sets gameStarted,
 * which lets Update count down the mainController timer and read touches. Pular moves the frog and
 * advances indexLog. OnTriggerEnter ends the round on any contact, with colRuim recording a loss
 * and colBoa a win. The Playback in controlador is shared with each jump arc so that a bite can
 * signal it.
 */
using UnityEngine;
using System.Collections;

public class travessia : MonoBehaviour
{
    public enum StateSapo
    {
        parado, pulando, mordido
    }

    public Transform positFinal;
    public Transform positIni;
    public GameObject tora;
    public GameObject piranha;
    public GameObject[] piranhas;
    public StateSapo state;
    public int numToras = 1;
    /// <summary>
    /// Jump target x values, one slot per log plus one extra, filled in Start.
    /// </summary>
    public float[] torasX;
    /// <summary>
    /// Index of the next log to jump to; when it reaches numToras the next jump goes to the far
    /// bank.
    /// </summary>
    public int indexLog;
    public float speed = 1;

    private Playback controlador;
    private float timer;
    private int level;

    private bool endGame;
    private bool gameStarted;

    IEnumerator Start()
    {
        timer = mainController.GetTimer();
        level = Mathf.FloorToInt(mainController.GetLevel());

        mainController.SetTimer(timer);

        yield return new WaitForSeconds(mainController.GetPreWait());

        yield return StartCoroutine(mainController.SetGameHint(7));

        //Clampa os valores do numero de toras
        numToras = Mathf.Clamp(level, 1, 2);

        // Logs split the gap into numToras+1 equal spans, and numToras is the level clamped to
        // 1..2. For example, level 2 with a gap of 6 gives spans of 2, logs at ini-2 and ini-4,
        // and piranhas at ini-1, ini-3 and ini-5.
        float dist = positIni.position.x - positFinal.position.x;
        float distToras = dist / (numToras + 1);
        float half = distToras / 2;

        torasX = new float[numToras + 1];
        piranhas = new GameObject[numToras + 1];
        float posit = positIni.position.x - distToras;
        torasX[0] = posit;
        
        float incrementoZ = -0.5f;
        float posY = positIni.transform.position.y - 0.5f;
        Quaternion rotInicial = piranha.transform.rotation;

    	// The first piranha sits in the span before the first log, and each loop pass adds one
    	// after its log, so there is one more piranha than logs.
    	piranhas[0] = Instantiate(piranha, new Vector3(posit + half, posY, positIni.position.z + incrementoZ), rotInicial) as GameObject;

        for (int i = 0; i < numToras; i++)
        {
            // Piranhas after logs alternate side and facing through their z offset and rotation.
            if (i % 2 == 0)
            {
                rotInicial = Quaternion.Euler(270f, 180f, 0f);
                incrementoZ = 0.5f;
            }
            else
            {
                rotInicial = Quaternion.Euler(270f, 0f, 0f);
                incrementoZ = -0.5f;
            }

            Instantiate(tora, new Vector3(posit, positIni.position.y, positIni.position.z), tora.transform.rotation);
            piranhas[i + 1] = Instantiate(piranha, new Vector3(posit - half, posY, positIni.position.z + incrementoZ), rotInicial) as GameObject;
            posit -= distToras;
            torasX[i + 1] = posit;
        }

        torasX[torasX.Length - 1] -= 0.25f;

    	animation.Play("parado");

    	controlador = new Playback();
        mainController.StartGame();

        //Espere o plano sair
        while (!mainController.PlanoFora()) yield return null;

        // gameStarted is set only after this call, so Update ignores touches and the timer until
        // the piranhas start.
        StartCoroutine(InitPiranhas());

        gameStarted = true;
    }

    IEnumerator InitPiranhas()
    {
        bool dir = true;
        // Level 1 maps to a jump time of 1 and level 3 to 0.6. Each piranha starts half a second
        // after the previous one, in the opposite direction.
        float tempoPulo = mainController.Map(level, 1, 3, 1f, 0.6f);
        for (int i = 0; i < piranhas.Length; i++)
        {
            piranhaTravessia pt = piranhas[i].GetComponent<piranhaTravessia>();
            pt.SetTempo(GetTempoPiranha());
            pt.Init(dir, tempoPulo);
            dir = !dir;
            yield return new WaitForSeconds(0.5f);
        }
    }

    private float GetTempoPiranha()
    {
        return mainController.Map(level, 1, 3, 0.4f, 0.15f);
    }

    void Update()
    {
        // A touch during the frame in which the timer runs out can still call Pular, but Pular
        // returns at once once endGame is set.
        if (endGame || !gameStarted) return;
        timer -= Time.deltaTime;
        mainController.SetTimer(timer);
        if (timer <= 0)
        {
            mainController.SetLastGame(false);
            endGame = true;
        }

        if (Input.touches.Length > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (!mainController.IsPaused()) StartCoroutine(Pular());
            }
        }
    }

    void Parar()
    {
        if (state != StateSapo.mordido)
        {
            animation.Play("parado");
            state = StateSapo.parado;
        }
    }

    IEnumerator Pular()
    {
        // This guard drops taps while a jump is in progress or after the round has ended.
        if (state == StateSapo.pulando || endGame) yield break;
        state = StateSapo.pulando;
        animation.Play("pulo");
        animation["pulo"].time = 0;

        Vector3 newPos;

        // While logs remain, the target is just past the log at indexLog and raised by the frog's
        // scale; after the last log, the target is just short of positFinal.
        if (indexLog < numToras)
        {
            newPos = new Vector3(torasX[indexLog] + transform.localScale.x * 0.3f, 
                                 positIni.position.y + transform.localScale.y * 2.7f,
                                 transform.position.z);
        }
        else
        {
            newPos = new Vector3(positFinal.position.x - 0.3f, 
                                 positFinal.position.y + transform.localScale.y * 2.7f,
                                 transform.position.z);
        }

        yield return StartCoroutine(Animatrox.Arco(transform,
            newPos, 0.2f, 0.4f, controlador));

        // indexLog advances only after the arc coroutine returns, so the next tap aims at the
        // following log.
        indexLog++;

        Parar();
    }

    void OnTriggerEnter(Collider col)
    {
        if (endGame) return;

        if (col.tag == "colRuim")
        {
            state = StateSapo.mordido;
            mainController.SetLastGame(false);
            // The frog is attached to the colliding object's first child at zero local position so
            // that it moves with it, and finalizar is set on the shared Playback used by the
            // running arc.
            transform.parent = col.transform.GetChild(0);
            transform.localPosition = Vector3.zero;
            controlador.estado = Playback.EnumEstadoPlayback.finalizar;
            animation.Play("mordido");
        }
        else if (col.tag == "colBoa")
        {
            mainController.SetLastGame(true);
        }

        // Any trigger ends the round whatever its tag, but only colRuim and colBoa record a
        // result.
        endGame = true;
    }
}
