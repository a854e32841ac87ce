/*
 * Plays the assigned AudioSource each time Footstep is called.
 */
using UnityEngine;

public class FootstepsSoundPlayer : MonoBehaviour {
    [SerializeField] AudioSource audioSource;

    public void Footstep() {
        audioSource.Play();
    }
}
