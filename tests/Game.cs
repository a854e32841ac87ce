using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// The engine's state is static, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes as the start does.
static class Game
{
    public static GameManager Manager => GameManager.Manager;
    public static GameObject Player => Scenes.Find("Player(Clone)");

    public static void Menu(string controller = "PlayerInputHandler")
    {
        Engine.Reset();
        Scenes.Add(controller);
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    // A place of the build list, entered from the menu once the manager holds what setup gives it.
    public static void Place(int index, System.Action setup = null, string controller = "PlayerInputHandler")
    {
        Menu(controller);
        setup?.Invoke();
        SceneManager.LoadScene(index);
        Engine.Run(0.1f);
    }

    public static T Get<T>(string name) => Scenes.Find(name).GetComponent<T>();
    public static bool Shown(string name) => Scenes.Find(name).activeInHierarchy;
    public static GameObject Selected => UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;

    public static float Volume(string parameter)
    {
        object mixer = typeof(SoundManager).GetField("_master", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SoundManager.Mixer);
        ((UnityEngine.Audio.AudioMixer)mixer).GetFloat(parameter, out float value);
        return value;
    }

    public static void MoveTo(float x, float z)
    {
        Player.transform.position = new Vector3(x, 0, z);
        Engine.Run(0.04f);
    }

    public static void Tap(string button)
    {
        Input.Press(button);
        Engine.Frame();
        Input.Release(button);
        Engine.Frame();
    }
}
