using UnityEngine;

public class Hide : MonoBehaviour
{
    [SerializeField] MeshRenderer[] _child;
    [SerializeField] bool _show;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnTriggerEnter(Collider other)
	{
        if (other.CompareTag("Player"))
		{
            for(int i = 0; i < _child.Length; i++)
			{
                _child[i].enabled = _show;
			}
		}
	}
}
