/*
 * An asset that holds the layer mask SonarDetection uses to pick the colliders a pulse can reveal.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SonarDetectionParameters", menuName = "Sonar Detection Parameters", order = 0)]
public class SonarDetectionParameters : ScriptableObject
{
    public LayerMask layerMask;
}
