/*
 * Plays sound clip 1 alongside the intro video and moves to nextScene when the video ends or Space
 * is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class IntroVideoManager : MonoBehaviour
{
    [SerializeField] VideoPlayer videoPlayer;
    [SerializeField] string nextScene;

    void Start()
    {
        // loopPointReached fires when playback reaches the end.
        videoPlayer.loopPointReached += EndReached;
        SoundManager.Mixer.PlayClip(1);

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            SceneTransitionManager.LoadScene(nextScene);
        }
    }

    void EndReached(UnityEngine.Video.VideoPlayer vp)
    {
        SceneTransitionManager.LoadScene(nextScene);
    }


}
