/*
 * Shows an object when a sonar sweep reaches it and, unless it is marked important, fades it back
 * to the fade color a short time later. Appear turns the renderer on, starts a fade-in and, for
 * objects that are not important, starts the timer that Update counts. When the timer passes
 * visibleTime, Update calls FadeOut. Both fades run through the LerpColors coroutine, which sets
 * one shader color on every material of the object. The fading flag stops a fade-out from
 * starting while a fade runs, and a fade-in stops a running fade-out. Holding "Rec" while the
 * player touches the object marks it important, so it stays visible.
 */
using System.Collections;
using UnityEngine;

public class FadeShaderController : MonoBehaviour
{
    [SerializeField]
    private bool _inverted = false; //Verde invertido

    [SerializeField]
    private Color fadeColor = Color.black;
    /// <summary>
    /// Seconds since the last Appear of an object that is not important. Appear resets it to 0.
    /// </summary>
    private float currentT = 0; //Tempo no Fade
    [SerializeField]
    private bool _isImportant = false; //Paredes e portas são importantes
    private Color normalColor; //Cor original do objeto
    Material[] myMaterials; //Materiais do objeto
    /// <summary>
    /// The visible state the object is in or fading toward. FadeIn and FadeOut do nothing when it
    /// already matches their target.
    /// </summary>
    bool isVisible; 
    bool countDownOn; //Se o CountDown está rodando
    bool fading; //Se está fazendo effeito fade
    MeshRenderer _render;
    Renderer[] renderers;

    float visibleTime = 1.0f; //Tempo que fica de baixo ondas antes de sumir
    float fadeSeconds = 1.0f; //Tempo de effeito fade

    [SerializeField]
    private bool _startsBlack = false; //Verifica se o objeto começa invisivel

    void Start()
    {
        if(GetComponent<MeshRenderer>() != null)
        {
            _render = GetComponent<MeshRenderer>();
        }
        else
        {
            _render = GetComponentInChildren<MeshRenderer>();
        }
        fading = false;
        countDownOn = false;
        currentT = 0;
        // An object that starts black counts as not visible, so the first FadeIn is not skipped.
        isVisible = !_startsBlack;
        if(GetComponent<Renderer>() != null)
        {
            renderers = GetComponents<Renderer>();
        }
        else
        {
            renderers = GetComponentsInChildren<Renderer>();
        }
        myMaterials = new Material[renderers.Length];
        for (int i = 0; i < myMaterials.Length; i++)
        {
            myMaterials[i] = renderers[i].material;
            // normalColor always comes from the first material, so every material fades back to
            // that one color. With no renderers the loop never runs and normalColor keeps its
            // default.
            normalColor = myMaterials[0].GetColor(_inverted ? "_Color" : "_OutlineColor");
        }
        if(_startsBlack)
        {
            SetColor(fadeColor);
            // The renderer stays off until an Appear turns it on.
            _render.enabled = false;
        }
    }

    void Update()
    {
        if(!countDownOn)
        {
            return;
        }
        currentT += Time.deltaTime;
        // With visibleTime 1, an object stays lit about one second after the last Appear before it
        // starts to fade, or until its fade-in ends if that is later.
        if(currentT >= visibleTime && !fading)
        {
            FadeOut(fadeSeconds); // Faz o Fade Out
            // The timer is turned off here, so each Appear causes at most one FadeOut call.
            countDownOn = false;
        }
    }

    public void SetColor(Color color)
    {
        string shader = _inverted ? "_Color" : "_OutlineColor";
        foreach (var material in myMaterials)
        {
            material.SetColor(shader, color);
        }
    }

    public void Appear()
    {
        // The renderer must be on before the fade-in, or the fade-in would not be seen. Important
        // objects return before the timer starts, so they never fade out.
        _render.enabled = true;
        FadeIn(fadeSeconds);
        if(_isImportant)
        {
            return;
        }
        countDownOn = true;
        // A repeated Appear restarts the timer, so an object that keeps getting hit by sweeps
        // stays lit.
        currentT = 0;
    }

    public void FadeOut(float seconds)
    {
        // A FadeOut that arrives while a fade is still running is dropped, not queued.
        if (!isVisible || fading)
            return;
        if (!_isImportant)
        {
            StartCoroutine(LerpColors(normalColor, fadeColor, seconds, true));
            isVisible = false;
        }
    }

    public void FadeIn(float seconds)
    {
        if (isVisible)
            return;
        // A running fade-out is stopped, so the object fades in again.
        StopAllCoroutines();
        StartCoroutine(LerpColors(fadeColor, normalColor, seconds, false));
        isVisible = true;
    }

    /// <summary>
    /// Color.Lerp clamps its parameter to 0..1, and each step adds 0.017. With t = 1 the loop runs
    /// 59 times (0 up to 0.986). Each step waits at least one frame, so the real length depends on
    /// the frame rate.
    /// </summary>
    private IEnumerator LerpColors(Color a, Color b, float t, bool fadeOut) //Efeito de Fade
    {
        fading = true;
        float currentT = 0;
        do
        {
            SetColor(Color.Lerp(a, b, currentT));
            currentT += 0.017f;
            yield return new WaitForSeconds(0.01f);
        } while (currentT <= t);
        // The stepping stops short of 1, so the exact end color is set here.
        SetColor(Color.Lerp(a, b, 1));
        if (fadeOut && !_isImportant)
        {
            isVisible = false;
        }
        fading = false;
        // The renderer is turned off only after a fade-out ends with the object not visible.
        if (!isVisible)
        {
            _render.enabled = false;
        }
    }

    IEnumerator CountDown()
    {
        // Waits visibleTime seconds and then requests a fade-out.
        yield return new WaitForSeconds(visibleTime);
        FadeOut(fadeSeconds);
    }

    void OnCollisionStay(Collision other) //Verifica se o jogador está tentando marcar o object como important 
    {
        if(other.gameObject.CompareTag("Player"))
        {
            // GetButton tests whether the button is held on every contact step. The _isImportant
            // check means Memorize is called only once for each object.
            if(Input.GetButton("Rec") && !_isImportant)
            {
                _isImportant = true;
                GameManager.Manager.Memorize();
            }
        }
    }
}
