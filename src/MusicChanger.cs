/*
 * Swaps clips on one AudioSource: PlayClip loops the chosen clip and FimScene plays it once. The
 * index must lie inside clips.
 */
using UnityEngine;

public class MusicChanger : MonoBehaviour
{
    [SerializeField] AudioSource source;
    [SerializeField] AudioClip[] clips;

    public void PlayClip(int clip)
    {
        source.loop = true;
        source.Stop();
        source.clip = clips[clip];
        source.Play();
    }

    public void FimScene(int clip)
    {
        source.loop = false;
        source.Stop();
        source.clip = clips[clip];
        source.Play();
    }
}
