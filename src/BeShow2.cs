/*
 * Reveals a dissolve-shader object over time. While _hide is set, FixedUpdate drives the shader:
 * Activate lerps _DissolveAmount from 1 to 0 while _show is true. Once ShownerControl clears _show
 * after three seconds, Desative lerps it back to 1 and ends the cycle. _t grows by 0.5 per second,
 * so each fade takes two seconds. Until the player or train has touched the object, it only shows
 * a spawned marker. Touches spawn a _space object at most once every three seconds, gated by
 * _sound and SoundControl.
 */
using System.Collections;
using UnityEngine;

public class BeShow2 : MonoBehaviour
{
    
    Material _mat;
    bool _show;
    bool _hide;
    bool _timing;

    float _t;
    GameObject _ref;
    [SerializeField] bool _touch;
    // Start is called before the first frame update
    void Start()
    {
        _mat = GetComponent<Renderer>().material;
        _ref = Instantiate(GameManager.Manager._unknown, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
        // 1 is the value a finished fade-out reaches, so the object starts hidden.
        _mat.SetFloat("_DissolveAmount",1);
        _mat.SetFloat("_Outline", 0);
        _ref.SetActive(false);

    }

    void FixedUpdate()
    {

        if (_hide)
        {
            if (_show)
            {
                Activate();
            }
            else
            {

                Desative();
            }
            _t += 0.5f * Time.fixedDeltaTime;

        }
        else
        {
            // Resets _t so each new cycle starts its lerp from the beginning.
            _t = 0;
        }



    }

    void Activate()
    {
        if (_touch == false)
        {
            _ref.SetActive(true);
            StartCoroutine(ShownerControl());
        }
        else
        {
            _mat.SetFloat("_DissolveAmount", Mathf.Lerp(1, 0, _t));
            // Reached at about _t 0.9, around 1.8 seconds in; only then are the outline set and
            // the show timer requested.
            if (_mat.GetFloat("_DissolveAmount") <= 0.1)
            {
                _mat.SetFloat("_Outline", 1.03f);
                StartCoroutine(ShownerControl());
            }
            
        }
        
    }
    void Desative()
    {
        if (_touch == false)
        {
            _ref.SetActive(false);
        }
        else
        {
            _mat.SetFloat("_DissolveAmount", Mathf.Lerp(0, 1, _t));
            if (_mat.GetFloat("_DissolveAmount") >= 0.1)
            {
                _mat.SetFloat("_Outline",0);
            }
            // Lerp clamps once _t reaches 1, so this exact value arrives two seconds into the
            // fade-out and stops the cycle.
            if (_mat.GetFloat("_DissolveAmount") == 1)
            {
                _hide = false;
            }
        }
        

    }
    bool _sound = true;
    void OnCollisionEnter(Collision other)
    {
        if (other.collider.CompareTag("Player") || other.collider.CompareTag("Train"))
        {
            if (_touch == false)
            {
                _ref.SetActive(false);
            }
            if (_sound == true)
            {
                _touch = true;
                _show = true;
                _hide = true;
                Instantiate(GameManager.Manager._space, transform.position, Quaternion.identity);
                _sound = false;
                // A touch starts a reveal of its own, so the timer of the one before it ends here.
                // SoundControl is not running while _sound is true.
                StopAllCoroutines();
                _timing = false;
                
                StartCoroutine(SoundControl());
                Activate();
            }
            


        }

    }



    void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("Showner"))
        {
            _show = true;
            _hide = true;
            
            
        }


       

    }

    public IEnumerator ShownerControl()
    {
        
        // One timer a reveal: Activate asks for it on every step while the object shows.
        if (_timing)
            yield break;
        _timing = true;
        yield return new WaitForSeconds(3f);
        _t = 0;
        // With _show false and _hide still set, FixedUpdate switches to fading out from a fresh
        // _t.
        _show = false;
        _timing = false;
    }
    public IEnumerator SoundControl()
    {

        yield return new WaitForSeconds(3f);
        _sound =true;
    }
}
