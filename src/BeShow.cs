/*
 * Keeps an object hidden until it is touched or reached by a "Showner" trigger. Before the player
 * or train first touches it, an activation shows a spawned _unknown marker; after that touch, it
 * shows the object's own mesh. Activate sets _hide, which Update turns into a three-second
 * coroutine that hides both again.
 */
using System.Collections;
using UnityEngine;

public class BeShow : MonoBehaviour
{
    MeshRenderer _child;
    GameObject _ref;
    bool _hide;
    [SerializeField] bool _touch;
    // Start is called before the first frame update
    void Start()
    {
        _child = GetComponent<MeshRenderer>();
        _ref = Instantiate(GameManager.Manager._unknown, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
        Desative();

    }
    // Update is called once per frame
    void Update()
    {
        if(_hide == true)
        {
            _hide = false;
            StartCoroutine(ShownerControl());

        }
    }
    void Activate()
    {
        if(_touch == false)
        {
            _ref.SetActive(true);
        }
        else
        {
            _child.enabled = true;
        }
        // Update consumes this flag on its next frame to start the hide timer.
        _hide = true;
    }
    void Desative()
    {
        _child.enabled = false;
        _ref.SetActive(false);
        _hide = false;
    }
    void OnCollisionEnter(Collision other)
    {
        if (other.collider.CompareTag("Player") || other.collider.CompareTag("Train"))
        {
            // Stays true for good, so later activations show the mesh instead of the marker.
            _touch = true;
            Instantiate(GameManager.Manager._space, transform.position, Quaternion.identity);
            Activate();


        }

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Showner"))
        {
            Activate();
        }




    }


    public IEnumerator ShownerControl()
    {
        yield return new WaitForSeconds(3f);
        Desative();
    }
}
