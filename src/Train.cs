/*
 * Moves the train along its local -X axis at _speed on every physics step. When a SonarObject is
 * attached, it asks for a pulse at its own position every step, and the SonarObject cooldown turns
 * this into about one pulse per second.
 */
using UnityEngine;

public class Train : MonoBehaviour
{
    private Rigidbody _rb;
    private Vector3 _moving;
    private Animator _anim;
    [SerializeField]
    private float _speed;
    private SonarObject sonarObject;

    void Start()
    {
        sonarObject = GetComponent<SonarObject>();
        _rb = GetComponent<Rigidbody>();
        _anim = GetComponentInChildren<Animator>();
    }
    void FixedUpdate()
    {
        Move();
        if(sonarObject)
        {
            sonarObject.StartSonarRing(transform.position, 1f); //Solta ondas sonares continuamente
        }
    }

    void Move()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed time step.
        _moving = -transform.right * _speed * Time.deltaTime;
        _rb.MovePosition(_rb.position + _moving);
    }

    void SetAnim()
    {
        
    }
}
