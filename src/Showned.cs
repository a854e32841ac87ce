/*
 * Grows the object from zero scale toward _vStick, doubled while GameManager's _stick is set, then
 * dissolves it through the material and destroys it.
 */
using UnityEngine;

public class Showned : MonoBehaviour
{
    Material _mat;
    Vector3 _vStart;
    Vector3 _vEnd;

    bool _showing;
    float _appear;
    float _t;

    [SerializeField]
    float _timer;
    [SerializeField]
    Vector3 _vStick;

    void Start()
    {
        _mat = GetComponent<Renderer>().material;
        _appear = 0;
        _showing = true;
       
        if(GameManager.Manager._stick)
        {
            _vEnd = _vStick * 2;
        }
        else
        {
            _vEnd = _vStick;
        }
    }

    void FixedUpdate()
    {
        if (_showing)
            Show();

        // _appear reaches 0.7 after 1.4 s. From then on Hide runs each step, and Show's Lerp keeps
        // the scale clamped at _vEnd.
        if (_appear >= 0.7f)
        {
            Hide();
        }
    }

    public void Show()
    {
        transform.localScale = Vector3.Lerp(_vStart, _vEnd, _appear);
        _appear = _appear + (Time.fixedDeltaTime / 2);
    }
    
    public void Hide()
    {
        _t += 0.5f * Time.deltaTime;
        _mat.SetFloat("_DissolveAmount", Mathf.Lerp(0, 1, _t));

        // Lerp clamps to 1, so about 2 s after hiding begins, the value equals 1 exactly and the
        // object is destroyed.
        if (_mat.GetFloat("_DissolveAmount") == 1)
        {
            Destroy(gameObject);
        }
    }
}
