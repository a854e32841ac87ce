/*
 * Controls the player character. Each frame, axis input becomes a normalized direction unless
 * _block is set. Each physics step, the Rigidbody moves along that direction and turns toward it
 * gradually, and Animator flags mirror the walking, ground, pushing and lock state. Collision
 * callbacks track ground contact and grant a double jump, while trigger callbacks push boxes, pick
 * up items, open doors and raise tips through GameManager and SceneControl. The Show button spawns
 * _space and uses coroutines to unlock movement after _timer/2 and the ability after _timer.
 */
using UnityEngine;

public class PlayerOld : MonoBehaviour
{
    Rigidbody _rb;
    Vector3 _moving;
    Quaternion _root = Quaternion.identity;
    Vector3 _euler;
    Animator _anim;
    float _h;
    float _v;
    bool _hasHInput;
    bool _hasVInput;
    bool _isWalking;
    bool _isGround;
    bool _doubleJump;
    bool _isPushing;
    bool _block;
    bool _showing = true;

    [SerializeField]
    float _jump;
    [SerializeField]
    float _speed;
    [SerializeField]
    float _turn;
    [SerializeField]
    float _timer;
    [SerializeField]
    GameObject _space;

    void Start()
    {
        _rb = GetComponent<Rigidbody>();
        _anim = GetComponentInChildren<Animator>();
        _isGround = true;
    }

    void Update()
    {
        _h = Input.GetAxis("Horizontal");
        _v = Input.GetAxis("Vertical");

        // Input is ignored while _block is set, so _moving keeps its previous direction.
        if (!_block)
        {
            SetInput(_h, _v);
        }

        if (Input.GetButtonDown("Show") && _showing)
        {
            Showner();
        }

        if (Input.GetButtonDown("Cancel"))
        {
            SceneControl.Control.Pause();
        }

        SetAnim();
    }

    private void FixedUpdate()
    {
        if (!_block)
        {
            Move();
        }
    }

    void Move()
    {
        if (_isWalking)
        {
            // Rescales the unit direction to one physics step of travel. For example, _speed 5 and
            // a 0.02 s step give 0.1 units per step.
            _moving = _moving.normalized * _speed * Time.fixedDeltaTime;

            _rb.MovePosition(_rb.position + _moving);

            // Rotation is skipped while pushing so the player keeps facing the box axis.
            if(!_isPushing)
                Turn();
        }
    }

    void MoveInstant()
    {
        if (!_isWalking)
            return;

        transform.forward = _moving.normalized;
        transform.Translate(0, 0, _speed / 100);
    }

    void Turn()
    {
        // Turns at most _turn * fixedDeltaTime radians per step. With _turn 10 and a 0.02 s step,
        // that is 0.2 rad, about 11.5 degrees.
        Vector3 to = Vector3.RotateTowards(transform.forward, _moving, _turn * Time.fixedDeltaTime, 0f);
        _root = Quaternion.LookRotation(to);

        _rb.MoveRotation(_root);
    }

    void Jump()
    {
        if (_isGround)
            _rb.AddForce(_moving + Vector3.up * _jump * 100, ForceMode.Impulse);
        else
        {
            if (_doubleJump)
            {
                _doubleJump = false;
                _rb.AddForce(_moving + Vector3.up * _jump * 100, ForceMode.Impulse);
            }
        }
    }

    void SetInput(float h, float v)
    {
        _moving.Set(h, 0f, v);
        // After normalizing, a diagonal or partial stick input moves at full speed. The walking
        // flag is derived from the raw h and v.
        _moving.Normalize();

        _hasHInput = !Mathf.Approximately(h, 0f);
        _hasVInput = !Mathf.Approximately(v, 0f);

        _isWalking = _hasHInput || _hasVInput;
    }

    void SetAnim()
    {
        _anim.SetBool("IsWalking", _isWalking);
        _anim.SetBool("IsGround", _isGround);
        _anim.SetBool("IsPushing", _isPushing);
        _anim.SetBool("MakeSound", _block);
    }

    private void OnCollisionEnter(Collision other)
    {
        if(!other.collider.CompareTag("Floor") && !GameManager.Manager._hit)
        {
            SceneControl.Control.ActiveTip(1);
        }

        // Each collision schedules _block to clear after _timer/4, whatever set it.
        StartCoroutine(HitControl());
    }

    void OnCollisionStay(Collision other)
    {
        if (other.collider.CompareTag("Floor") || other.collider.CompareTag("Box"))
        {
            _isGround = true;
            _doubleJump = true;
        }
    }

    private void OnCollisionExit(Collision other)
    {
        if (other.collider.CompareTag("Floor") || other.collider.CompareTag("Box"))
        {
            // Leaving one surface clears the flag even while another is touched, until the next
            // OnCollisionStay.
            _isGround = false;
        }
    }

    /// <summary>
    /// Called each physics step per overlapping trigger, so tips, pushes and door checks repeat
    /// while inside.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("MoveP"))
        {
            other.GetComponent<Changer>().ChangeP();
        }

        if (other.CompareTag("Box") && _isGround && Input.GetButton("Catch"))
        {
            _isPushing = true;
            other.GetComponent<Interact>().Move(_moving);
        }
        else
        {
            _isPushing = false;
        }

        if(other.CompareTag("Item") && !GameManager.Manager._cath)
        {
            SceneControl.Control.ActiveTip(2);
        }

        if (other.CompareTag("Item") && GameManager.Manager._catchDown)
        {
            GameManager.Manager._item = other.GetComponent<Item>().ID;
            if (GameManager.Manager._stick)
            {
                SceneControl.Control.ChangeIcon2(other.GetComponent<Item>()._icon);
            }
            else
            {
                SceneControl.Control.ChangeIcon(other.GetComponent<Item>()._icon);
            }

            // ID 0 turns on the second icon slot. ActivateIcon2 puts item 0's icon back in slot
            // one, and later pickups go to slot two.
            if(GameManager.Manager._item == 0)
            {
                GameManager.Manager._stick = true;
                SceneControl.Control.ActivateIcon2();
            }

            Destroy(other.gameObject);

            GameManager.Manager.UpdateQuest(0);
        }

        if (other.CompareTag("Door") && !GameManager.Manager._use)
        {
            SceneControl.Control.ActiveTip(3);
        }
        
        if (other.CompareTag("Door") && GameManager.Manager._useDown)
        {
            other.GetComponent<Door>().Verify(GameManager.Manager._item);
        }
    }

    /// <summary>
    /// With _timer 4, movement unlocks after 2 s and Show re-arms after 4 s. _isWalking is cleared
    /// so walking animation stops.
    /// </summary>
    void Showner()
    {
        Instantiate(_space, transform.position, Quaternion.identity);
        _showing = false;
        _isWalking = false;
        _block = true;
        StartCoroutine(ShownerControl());
        StartCoroutine(MovingControl());
    }

    public System.Collections.IEnumerator ShownerControl()
    {
        yield return new WaitForSeconds(_timer);
        _showing = true;
    }

    public System.Collections.IEnumerator MovingControl()
    {
        yield return new WaitForSeconds(_timer/2);
        _block = false;
    }

    public System.Collections.IEnumerator HitControl()
    {
        yield return new WaitForSeconds(_timer/4);
        _block = false;
    }
}
