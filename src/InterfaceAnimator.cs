/*
 * Flips an Image between its first two sprites every FrameRate seconds while enabled. The
 * coroutine starts in OnEnable and stops in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class InterfaceAnimator : MonoBehaviour
{
    [SerializeField] InterfaceAnimationParameters _animParameters;
    [SerializeField] Image _image;
    [SerializeField] Sprite[] _sprites;
    int currentSprite;
    Coroutine _animation;


    void Start()
    {

        // Start runs only once, after the first OnEnable, so re-enabling resumes from the last
        // shown sprite.
        currentSprite = 0;

    }

    void OnEnable()
    {

        _animation = StartCoroutine(Animate());

    }

    void OnDisable()
    {

        if (_animation != null)
        {
            StopCoroutine(_animation);
            _animation = null;
        }

    }

    IEnumerator Animate()
    {


        while (true)
        {
            // WaitForSeconds uses scaled time, so the animation halts while the time scale is 0.
            yield return new WaitForSeconds(_animParameters.FrameRate);
            ChangeSprite();
        }

    }

    void ChangeSprite()
    {
        currentSprite = currentSprite == 0 ? 1 : 0;
        _image.sprite = _sprites[currentSprite];
    }
}
