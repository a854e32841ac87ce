/*
 * The ring half of a sonar pulse. StartSonarRing hands the pulse on to every
 * SimpleSonarShader_Parent in the scene, which keeps the last hits for the sonar material. They are
 * looked up on each pulse, since the player is spawned from a prefab.
 */
using UnityEngine;

public class SonarShader : MonoBehaviour
{
    public void StartSonarRing(Vector3 position, float intensity)
    {
        foreach (SimpleSonarShader_Parent parent in FindObjectsOfType<SimpleSonarShader_Parent>())
        {
            parent.StartSonarRing(position, intensity);
        }
    }
}
