/*
 * Removes a blocking object once the player has the stick. This happens on load when _item is at
 * least 2, or otherwise when the player presses Use inside the trigger. Destroy(this) removes only
 * this script.
 */
using UnityEngine;

public class Broke : MonoBehaviour
{
    [SerializeField] GameObject _hiding;
    void Awake()
    {
        if(GameManager.Manager._item>=2 && GameManager.Manager._stick == true)
        {
            Destroy(_hiding);
            Destroy(this);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("Player") && GameManager.Manager._stick == true)
        {
            if(GameManager.Manager._useDown)
            {
                Destroy(_hiding);
                Destroy(this);
            }
        }
    }
}
