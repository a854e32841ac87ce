/*
 * A short-lived effect. It grows from zero scale toward _vStick as _appear rises by one per
 * second. From _appear 0.7 it dissolves over two seconds and then destroys itself, about 2.7
 * seconds after it appears.
 */
using UnityEngine;

public class MakeSound : MonoBehaviour
{
    Material _mat;
    [SerializeField] Vector3 _vStick;
    Vector3 _vStart;
    Vector3 _vEnd;
    bool _showing;
    float _appear;
    float _t;
    void Start()
    {
        _mat = GetComponent<Renderer>().material;
        _appear = 0;
        _showing = true;
    }

	void FixedUpdate()
	{
		if (_showing == true)
		{
            Show();
        }
		if (_appear >= 0.7f)
		{
            Hide();
        }
	}

    public void Show()
	{
        transform.localScale = Vector3.Lerp(_vStart, _vStick, _appear);
        _appear += Time.fixedDeltaTime;
    }
    public void Hide()
	{
        _t += 0.5f * Time.fixedDeltaTime;
        _mat.SetFloat("_DissolveAmount", Mathf.Lerp(0, 1, _t));
        if (_mat.GetFloat("_DissolveAmount") == 1)
        {
            Destroy(gameObject);
        }
    }
}
