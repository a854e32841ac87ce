/*
 * Lets an object that is not the player send out sonar pulses, either from its own collisions or
 * when another script calls StartSonarRing. Each pulse starts both the SonarShader ring and the
 * SonarDetection sweep. Pulses are ignored early on and are then limited to one per second by the
 * coolDown flag and its coroutine.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(SonarShader))]
[RequireComponent(typeof(SonarDetection))]
public class SonarObject : MonoBehaviour
{
    private SonarShader shader;
    private SonarDetection detection;
    private bool coolDown;
    private float oneSec;

    void Start()
    {
        // Collisions in the object's first second after Start are ignored.
        oneSec = Time.time + 1f;
        coolDown = false;
        shader = GetComponent<SonarShader>();
        detection = GetComponent<SonarDetection>();
    }

    void OnCollisionEnter(Collision collision)
    {

        if (Time.time < oneSec)
        {
            return;
        }

        if (coolDown)
        {
            return;
        }

        Vector3 position = collision.contacts[0].point;
        // An impulse of 25 gives 2.5. An impulse of 5 gives 0.5, raised to 1. An impulse of 40 is
        // capped at 3.
        float intensity = collision.impulse.magnitude / 10f;
        intensity = Mathf.Clamp(intensity, 1f, 3f);
        StartSonarRing(position, intensity);
    }

    public void StartSonarRing(Vector3 point, float intensity) //Faz os dois efeitos sonar
    {
        // This uses game time, not time since Start, so it blocks only the first second of play,
        // for every caller.
        if (Time.time < 1f)
        {
            return;
        }

        if (coolDown)
        {
            return;
        }
        shader.StartSonarRing(point, intensity);
        detection.StartDetection(point, intensity); 
        coolDown = true;
        StartCoroutine(Cooldown());
    }

    IEnumerator Cooldown()
    {
        yield return new WaitForSeconds(1);
        coolDown = false;
    }
}
