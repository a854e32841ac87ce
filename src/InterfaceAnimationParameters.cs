/*
 * Asset holding the delay, in seconds, that InterfaceAnimator waits between sprite swaps.
 */
using UnityEngine;


[CreateAssetMenu(menuName = "Interface Animation Parameters")]
public class InterfaceAnimationParameters : ScriptableObject
{
    [SerializeField] float _frameRate;

    public float FrameRate { get => _frameRate; private set => _frameRate = value; }

}
