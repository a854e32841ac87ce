/*
 * Checks the title menu, and the intro and loading screen reached from it, by the build list's
 * scene names and by the manager object that survives the loads.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void TitleMenuSelectsPlayKeepsTheManagersAndOpensTheIntro()
    {
        Game.Menu();
        GameManager manager = Game.Manager;
        // One frame after Menu, the title menu has selected Play.
        Engine.Frame();
        Assert.Same(Scenes.Find("Play"), EventSystem.current.currentSelectedGameObject);
        Assert.Equal("Arial", Scenes.Find("Play").GetComponentInChildren<Text>().font.name);

        // F5 leads to Intro. The manager is the same object as before the load, and entering set
        // _stick and _doorVerify to 1.
        Input.PressKey("f5");
        Engine.Run(0.1f);
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        Assert.Same(manager, Game.Manager);
        Assert.True(SoundManager.Mixer);
        Assert.True(manager._stick);
        Assert.Equal(1, manager._doorVerify);

        bool quit = false;
        System.Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Game.Menu();
        Game.Get<Menu>("Menu").QuitGame();
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void IntroPlaysItsMusicAndSpaceOrTheVideosEndOpensTheLoadingScreen()
    {
        Game.Menu();
        Input.PressKey("joystick 1 button 2");
        Engine.Run(0.1f);
        AudioSource music = Game.Get<AudioSource>("SoundManager");
        Assert.True(music.isPlaying);
        Assert.Equal("intro", music.clip.name);
        Input.PressKey("space");
        Engine.Run(0.1f);
        Assert.Equal("LoadScreen", SceneManager.GetActiveScene().name);

        // Intro is reloaded and no key is pressed. It is still showing at 19 s and gives way to
        // LoadScreen by 20.1 s.
        SceneManager.LoadScene(1);
        Engine.Run(19);
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        Engine.Run(1.1f);
        Assert.Equal("LoadScreen", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LoadingScreenShowsReadyAfterMinTimeAndAKeyEntersAndStartsTheClock()
    {
        Game.Menu();
        // The loading screen is entered directly for place 4. Space at 1.5 s does nothing; by 2 s
        // VamosLa replaces Carregando, and only then does a key enter the room and set _isStart.
        SceneTransitionManager.LoadScene(4);
        Engine.Run(1.5f);
        Input.PressKey("space");
        Engine.Run(0.1f);
        Assert.Equal("LoadScreen", SceneManager.GetActiveScene().name);
        Assert.False(Scenes.Find("VamosLa").activeSelf);
        Assert.True(Scenes.Find("Carregando").activeSelf);

        Engine.Run(0.5f);
        Assert.True(Scenes.Find("VamosLa").activeSelf);
        Assert.False(Scenes.Find("Carregando").activeSelf);
        Assert.False(Game.Manager._isStart);
        Input.PressKey("joystick 1 button 0");
        Engine.Run(0.1f);
        Assert.Equal("Quarto Abigail", SceneManager.GetActiveScene().name);
        Assert.True(Game.Manager._isStart);
    }
}
