/*
 * Plays places 3 and 4 through Game.Place and checks the hint tips that show only until each has
 * had its turn, the switch between Braille and Arial fonts under ChangeFont, the pointer or the
 * selection, and the bird that leaves its perch in day phase 1, singing and knocking items over.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HintAndReadingTests
{
    [Fact]
    public void EachHintShowsThreeSecondsUntilItHasBeenShownOnce()
    {
        Game.Place(3);
        GameObject[] tips = { Scenes.Find("Tip0"), Scenes.Find("Tip1"), Scenes.Find("Tip2"), Scenes.Find("Tip3") };
        Game.MoveTo(-6, 3);
        Game.MoveTo(-4, 5);
        Game.MoveTo(4, -2);
        Assert.All(tips, t => Assert.True(t.activeSelf));

        // Waiting 3.2 s lets each tip's three seconds run out. Walking the spots again, now
        // including (4, 2), must bring none of the tips back.
        Engine.Run(3.2f);
        Game.MoveTo(-6, 3);
        Game.MoveTo(-4, 5);
        Game.MoveTo(4, 2);
        Game.MoveTo(4, -2);
        Assert.All(tips, t => Assert.False(t.activeSelf));
        Assert.True(Game.Manager._move && Game.Manager._hit && Game.Manager._cath && Game.Manager._use);
        // Reloading place 3 shows that the four flags outlive the scene.
        SceneManager.LoadScene(3);
        Engine.Run(0.1f);
        Assert.False(Scenes.Find("Tip0").activeSelf);
    }

    [Fact]
    public void ChangeFontShowsThePlainQuestAndTheLetterAndTextsChangeFontUnderThePointerOrWhenSelected()
    {
        Game.Place(4, () => Game.Manager._hasLetter = true);
        Text quest = Game.Get<Text>("Quest"), mind = Game.Get<Text>("Mind");
        Input.Press("ChangeFont");
        Engine.Frame();
        Assert.Equal("Arial", quest.font.name);
        Assert.True(Scenes.Find("Card").activeSelf);
        Input.Release("ChangeFont");
        Engine.Frame();
        Assert.Equal("Braille", quest.font.name);
        Assert.False(Scenes.Find("Card").activeSelf);

        Engine.Run(2.5f);
        // Point sends exit to the last pointed object and enter to the new one, so Mind turns
        // Arial and then goes back to Braille.
        EventSystem.current.Point(mind.gameObject);
        Assert.Equal("Arial", mind.font.name);
        EventSystem.current.Point(quest.gameObject);
        Assert.Equal("Braille", mind.font.name);

        Game.Tap("Cancel");
        Text resume = Scenes.Find("Resume").GetComponentInChildren<Text>();
        Assert.Equal("Arial", resume.font.name);
        Scenes.Find("QuitButton").GetComponent<Button>().Select();
        Assert.Equal("Braille", resume.font.name);
    }

    [Fact]
    public void BirdFliesOffInTheAfternoonFacingTheOtherPerchSingingAndKnocksItemsOnItsWay()
    {
        Game.Place(3);
        Assert.False(Scenes.Find("Passaro").activeSelf);
        // Place starts again from the menu, so the setup's _dayTime of 1 is already in the manager
        // before place 3 loads.
        Game.Place(3, () => Game.Manager._dayTime = 1);
        Transform bird = Scenes.Find("Passaro").transform;
        Game.MoveTo(-8, -5);
        Assert.True(bird.forward.x < -0.99f);
        Assert.True(bird.GetComponent<AudioSource>().isPlaying);
        Engine.Run(2.5f);
        Assert.Equal(-14, bird.position.x, 3);
        Assert.True(Game.Get<Rigidbody>("Item5").velocity.z < 0);

        Game.MoveTo(-11, -8);
        Game.Tap("Show");
        Engine.Run(3.5f);
        Assert.True(bird.forward.x > 0.99f);
    }
}
