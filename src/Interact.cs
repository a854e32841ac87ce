/*
 * Shows the object's child mesh only while the player is inside its trigger; it starts hidden from
 * Start. Move shifts the Rigidbody by the given offset from its current position through
 * MovePosition, so callers pass a per-call displacement.
 */
using UnityEngine;

public class Interact : MonoBehaviour
{
    MeshRenderer _child;
	Rigidbody _rb;
	// Start is called before the first frame update
	void Start()
	{
		_rb = GetComponent<Rigidbody>();
		_child = GetComponentInChildren<MeshRenderer>();
		Desative();
	}

	public void Move(Vector3 _moving)
	{
        _rb.MovePosition(transform.position + _moving);

	}

    void Activate()
	{
        _child.enabled = true;
    }

    void Desative()
	{
        _child.enabled = false;
    }
    
	void OnTriggerStay(Collider other)
	{
        if (other.CompareTag("Player"))
		{
            Activate();
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("Player"))
        {
            Desative();
        }
	}
}
