/*
 * Main-menu screen that selects the play button at start so menu navigation has a focus. Any key
 * press or first-pad button loads the "Intro" scene, and F5 sets two shared GameManager flags.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    [SerializeField] Button _play;

    void Start()
    {
        _play.Select();
    }

    public void PayGame(string _place)
    {
        SceneManager.LoadScene(_place);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    void Update()
    {
        if (Input.anyKeyDown)
        {
            SceneManager.LoadScene("Intro");
        }

        // Buttons 0 to 9 of the first joystick are polled by name, and each one also loads
        // "Intro".
        for (int i = 0; i < 10; i++)
        {
            if (Input.GetKeyDown("joystick 1 button " + i))
            {
                print("joystick 1 button " + i);
                SceneManager.LoadScene("Intro");
            }
        }
    }

    private void LateUpdate()
    {
        if(Input.GetKeyDown(KeyCode.F5))
        {
            GameManager.Manager._stick = true;
            GameManager.Manager._doorVerify = 1;
        }
    }
}
