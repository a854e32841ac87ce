/*
 * Moves the player's Rigidbody in FixedUpdate along the direction that SetInput stored, at _speed,
 * or twice that when running, and turns the player to face the way it moves. SetInput ignores
 * input while the player is blocked or stunned, which stops walking. SetAnim copies the state
 * flags into Animator bools.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField]
    private float _speed = 0.0f;
    [SerializeField]
    private float _timer = 0.0f;
   [SerializeField]
    private bool block;
    [SerializeField]
    private bool isWalking;
    [SerializeField]
    private bool _isRunning;
    [SerializeField]
    private bool _isStuned;
    /// <summary>
    /// Holds the input direction. Move replaces it with the scaled step, and it is normalized again
    /// on the next step, so steps keep the same length even without a new SetInput.
    /// </summary>
    private Vector3 movement = new Vector3();
    private Animator animator;
    private Rigidbody rigidBody;

    public bool Block{ get => block; set => block = value; }
    public bool IsStuned { get => _isStuned; set => _isStuned = value; }
    public bool Runnig { get => _isRunning; set => _isRunning = value; }
    void Start()
    {
        animator = GetComponentInChildren<Animator>();
        rigidBody = GetComponent<Rigidbody>();
        isWalking = false;
        block = false;
    }

    void FixedUpdate()
    {
        Move();
    }

    private void Move()
    {
        if (isWalking)
        {
            if (_isRunning)
            {
                // With _speed 5 and a fixed step of 0.02, walking moves 0.1 units per step and
                // running moves 0.2.
                movement = movement.normalized * (_speed * 2) * Time.fixedDeltaTime;
                rigidBody.MovePosition(rigidBody.position + movement);
                // Only reached while isWalking is true, so the direction is never zero here.
                transform.forward = movement.normalized;
                return;
            }
            movement = movement.normalized * _speed * Time.fixedDeltaTime;
            rigidBody.MovePosition(rigidBody.position + movement);
            transform.forward = movement.normalized;
        }

    }
    private void MoveInstant()
    {
        // Acts only when isWalking is false. It moves by movement times _speed without normalizing
        // it again.
        if (isWalking)
            return;
        transform.forward = movement.normalized;
        rigidBody.MovePosition(rigidBody.position + movement * _speed * Time.fixedDeltaTime);
    }

    public void SetInput(float h, float v)
    {   
        // While blocked or stunned, movement keeps its last value, but isWalking is false, so Move
        // does nothing.
        if (!block && !_isStuned)
        {
            movement.Set(h, 0f, v);
            // Normalizing makes diagonal input as fast as straight input: (1,0,1) becomes
            // (0.707,0,0.707). It also gives any small stick tilt the full speed.
            movement.Normalize();

            // Axis values very close to zero count as no input.
            bool hasHorizontal = !Mathf.Approximately(h, 0f);
            bool hasVertical = !Mathf.Approximately(v, 0f);
            isWalking = hasHorizontal || hasVertical;
        }
        else 
        {
            isWalking = false;
        }
    }
    public void SetAnim()
    {
            animator.SetBool("IsWalking", isWalking);
            // The MakeSound animation follows the noise Block flag.
            animator.SetBool("MakeSound", block);
            animator.SetBool("IsStuned", _isStuned);
            animator.SetBool("IsRunning", _isRunning);
    }

}
