/*
 * A lever the player flips with Use inside its trigger. Each press toggles _active and turns the
 * object 180 degrees about its local Y axis, so two presses restore it. Change reads the state
 * through Active.
 */
using UnityEngine;

public class Handle : MonoBehaviour
{
	[SerializeField] bool _active;
    
    void Update()
    {
        
    }

    void Activate()
    {
        if (_active == true)
        {
            _active = false;
            transform.Rotate(0, 180, 0, Space.Self);
        }
        else
        {
            _active = true;
            transform.Rotate(0, 180, 0, Space.Self);

        }
        

    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (GameManager.Manager._useDown)
            {
                Activate();
               
               

            }
        }
    }

    public bool Active()
    {
        return _active;
    }


}
