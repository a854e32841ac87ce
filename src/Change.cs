/*
 * When the train enters, shows exactly one of two objects based on the linked Handle: _op2 if the
 * handle is active, otherwise _op1. The choice is made only on entry.
 */
using UnityEngine;

public class Change : MonoBehaviour
{
    [SerializeField] GameObject _handler;
    [SerializeField] GameObject _op1;
    [SerializeField] GameObject _op2;
    
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Train"))
		{
            if (_handler.GetComponent<Handle>().Active() == true)
            {
                _op1.SetActive(false);
                _op2.SetActive(true);
            }
            else
            {
                _op2.SetActive(false);
                _op1.SetActive(true);
            }
        }
        
	}
}
