/*
 * Reveals objects as a pulse spreads out. A sphere grows in steps of radius/20, and each step also
 * waits radius/20 seconds, so the sweep always grows at one unit per second. For radius 3: steps
 * of 0.15, about 21 checks, about 3 seconds in all. Every collider on the layers in the parameters
 * that the sphere reaches gets Appear, or DoBirdThing if it is a bird.
 */
using System.Collections;

using UnityEngine;

public class SonarDetection : MonoBehaviour
{
    [SerializeField]
    private SonarDetectionParameters parameters;

    public void StartDetection(Vector3 position, float radius)
    {
        float r = radius / 20;
        StartCoroutine(StartGrowingDetection(position, r, radius));
    }

    IEnumerator StartGrowingDetection(Vector3 position, float r, float maxRadius)
    {
        float currentR = 0;
        while (currentR <= maxRadius)
        {
            yield return new WaitForSeconds(r);
            // The first check, after the first wait, uses radius 0. Objects already inside are
            // found again on each later step, which restarts their visible timer.
            AppearItens(Physics.OverlapSphere(position, currentR, parameters.layerMask));
            currentR += r;
        }
    }

    void AppearItens(Collider[] list)
    {
        foreach (var item in list)
        {
            // Birds react in their own way and are not faded.
            if (item.CompareTag("Bird"))
            {
                item.GetComponent<Bird>().DoBirdThing();
                continue;
            }
            
            FadeShaderController fadeShaderController = item.GetComponentInChildren<FadeShaderController>();
            if (fadeShaderController != null)
                fadeShaderController.Appear();
            else
            {
                // Colliders without a FadeShaderController are only logged, with their parent's
                // name when they have a parent.
                string parentName = item.transform.parent ? item.transform.parent.name : "";
                Debug.Log(item.name + " from " + parentName);
            }
        }
    }
}
