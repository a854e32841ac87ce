/*
 * Passes each collision of its object to the first SimpleSonarShader_Parent found on the object or
 * above it, as a ring at the first contact point with strength impulse/10. With no such parent,
 * collisions do nothing.
 */
using UnityEngine;

public class SimpleSonarShader_ExampleCollision : MonoBehaviour
{

    private SimpleSonarShader_Parent parent;


    // Use this for initialization
    void Start()
    {
        parent = GetComponentInParent<SimpleSonarShader_Parent>();

    }

    void OnCollisionEnter(Collision collision)
    {
        if (parent)
        {
            parent.StartSonarRing(collision.contacts[0].point, collision.impulse.magnitude / 10f);
            Debug.Log("aaaa");
        }
    }

}
