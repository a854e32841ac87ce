/*
 * Drives places 3 and 4, and the room reached from them, through Game.Place, MoveTo and Tap. It
 * reads the results from GameManager fields, scene objects, the audio mixer and the active scene
 * name. Setup lambdas write manager fields before a place loads, and that is how each test picks
 * the day, items, bag, quest step or clock. The tests cover entry state, the day clock, pause and
 * options with volumes, movement, remembered objects, items and the bag, doors, the number and
 * letter locks, the bed and the zones between places.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HouseTests
{
    /// <summary>
    /// This is the active scene's name, taken from the stub build list at its active index.
    /// </summary>
    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void APlaceStartsWithItsDayTheSpawnSpotMusicDayThoughtsQuestIconAndMoveHint()
    {
        // Both fields are set before place 3 loads. With _lastPlace[3] at 1 the player is expected
        // at z = -8, and with _item at 1 the icon shows the key.
        Game.Place(3, () => { Game.Manager._lastPlace[3] = 1; Game.Manager._item = 1; });
        Assert.True(Game.Shown("Dia1"));
        Assert.False(Game.Shown("Dia2"));
        Assert.Equal(-8, Game.Player.transform.position.z);
        Assert.StartsWith("ambiente", Game.Get<AudioSource>("SoundManager").clip.name);
        Assert.Equal("Dia 1", Game.Get<Text>("Day").text);
        Assert.Equal("Missao 0", Game.Get<Text>("Quest").text);
        Assert.Equal("icone Chave", Game.Get<Image>("IconItem").sprite.name);
        Assert.True(Game.Shown("Tip0"));

        // The timeline from entry is as follows. The day label is gone by 2 s. The day thought is
        // hidden by 6.1 s. By 12.1 s Mind holds one of _minds, and by 22.1 s it is showing again.
        Engine.Run(2);
        Assert.False(Game.Shown("Day"));
        Assert.Equal("Pensamento do dia 1", Game.Get<Text>("Mind").text);
        Engine.Run(4.1f);
        Assert.False(Game.Shown("Mind"));
        Engine.Run(6);
        Assert.Contains(Game.Get<Text>("Mind").text, Game.Manager._minds);
        Engine.Run(10);
        Assert.True(Game.Shown("Mind"));
    }

    [Fact]
    public void TheDayClockTurnsTheHandGoesThroughItsPhasesAndItsEndSendsAbigailToHerRoom()
    {
        // With _isStart set the clock runs, so a single frame already turns the hand.
        Game.Place(3, () => Game.Manager._isStart = true);
        Transform hand = Scenes.Find("Pointer").transform;
        float z = hand.rotation.z;
        Engine.Frame();
        Assert.NotEqual(z, hand.rotation.z);
        // Each timer value is followed by one frame. 181 gives phase 1, 541 gives phase 2 and 619
        // gives phase 3.
        foreach ((float at, int phase) in new[] { (181f, 1), (541f, 2), (619f, 3) })
        {
            Game.Manager._timer = at;
            Engine.Frame();
            Assert.Equal(phase, Game.Manager._dayTime);
        }
        // At about 90.1 on the timer (89.9 plus 0.2 s), the hand is expected between 309 and 310
        // degrees on z.
        Game.Manager._timer = 89.9f;
        Engine.Run(0.2f);
        Assert.InRange(hand.rotation.eulerAngles.z, 309, 310);

        // From 719.99 the day ends within 2.5 s. After space on the loading screen the player is
        // in Quarto Abigail, with the timer between 2 and 3.
        Game.Manager._timer = 719.99f;
        Engine.Run(2.5f);
        Input.PressKey("space");
        Engine.Run(0.1f);
        Assert.Equal("Quarto Abigail", Scene);
        Assert.InRange(Game.Manager._timer, 2, 3);
    }

    [Fact]
    public void CancelPausesAndResumesOptionsOpenAndCloseAndTheVolumesAreSet()
    {
        Game.Place(3);
        Game.Tap("Cancel");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Game.Shown("Pause"));
        Assert.Same(Scenes.Find("Resume"), Game.Selected);
        // The panels are swapped by hand to reach Options. Cancel there goes back to PauseMain,
        // and only the second Cancel resumes at timeScale 1.
        SceneControl.Control.OpenMenu();
        Scenes.Find("PauseMain").SetActive(false);
        Scenes.Find("Options").SetActive(true);
        Game.Tap("Cancel");
        Assert.True(Game.Shown("PauseMain"));
        Assert.False(Game.Shown("Options"));
        Game.Tap("Cancel");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Game.Shown("Pause"));

        SceneControl.Control.SetMasterVol(-10);
        SceneControl.Control.SetFXVol(-5);
        // Volume reads the private _master field of SoundManager.Mixer by reflection, so the
        // setters are checked on the mixer itself.
        Assert.Equal(-10, Game.Volume("MasterVol"));
        Assert.Equal(-5, Game.Volume("FXVol"));
        bool quit = false;
        System.Action onQuit = () => quit = true;
        // The handler is removed right after QuitGame so that it cannot reach later tests through
        // the static event.
        Application.quitting += onQuit;
        SceneControl.Control.QuitGame();
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void UnmuteRestoresTheVolumeSavedAtMuteNotTheSlidersNow()
    {
        Game.Place(3);
        Slider[] sliders = { Game.Get<Slider>("MasterVol"), Game.Get<Slider>("FXVol") };
        sliders[0].value = -20;
        sliders[1].value = -30;
        SceneControl.Control.MuteMaster(true);
        SceneControl.Control.MuteFX(true);
        Assert.Equal(-80, Game.Volume("MasterVol"));
        Assert.Equal(-80, Game.Volume("FXVol"));
        // The sliders are moved to 0 between mute and unmute. Getting -20 and -30 back shows that
        // unmute uses the values saved at mute time.
        sliders[0].value = sliders[1].value = 0;
        SceneControl.Control.MuteMaster(false);
        SceneControl.Control.MuteFX(false);
        Assert.Equal(-20, Game.Volume("MasterVol"));
        Assert.Equal(-30, Game.Volume("FXVol"));
    }

    [Fact]
    public void WalkingRunningTwiceAsFastFootstepsAndAStunAfterRunningIntoSomething()
    {
        Game.Place(3);
        Game.MoveTo(-8, 12);
        Transform player = Game.Player.transform;
        // Starting from x = -8 the player walks right. Each 0.5 s distance is measured after a 0.1
        // s settle, first walking and then holding Run, and running must cover twice the distance
        // to two decimals.
        Input.SetAxis("Horizontal", 1);
        Engine.Run(0.1f);
        Assert.True(Game.Get<AudioSource>("Modelo").isPlaying);
        float x = player.position.x;
        Engine.Run(0.5f);
        float walked = player.position.x - x;
        Input.Press("Run");
        Engine.Run(0.1f);
        x = player.position.x;
        Engine.Run(0.5f);
        Assert.Equal(2 * walked, player.position.x - x, 2);

        // Run is still held and Horizontal is still 1, so at (2, -2) the player runs into
        // something. After 0.2 s, x stays put for 2.5 s and only grows again in the following 0.5
        // s.
        Game.MoveTo(2, -2);
        Engine.Run(0.2f);
        x = player.position.x;
        Engine.Run(2.5f);
        Assert.Equal(x, player.position.x);
        Engine.Run(0.5f);
        Assert.True(player.position.x > x);
    }

    [Fact]
    public void HoldingRecWhileTouchingObjectsKeepsThemVisibleAndTheFifthMovesTheQuestOn()
    {
        Game.Place(3);
        // Rec stays held for the whole test. The vase touched at (0, 8.2) before the pulse is
        // still visible 8 s later, while Vaso1 has faded and the quest is still 0.
        Input.Press("Rec");
        Game.MoveTo(0, 8.2f);
        Game.Tap("Show");
        Engine.Run(8);
        Assert.True(Game.Get<MeshRenderer>("Vaso2").enabled);
        Assert.False(Game.Get<MeshRenderer>("Vaso1").enabled);
        Assert.Equal(0, Game.Manager._questNum);
        // Touching the other four spots along z = 8.2 brings the memorized count to 5 and moves
        // the quest on to 1.
        foreach (int x in new[] { -4, -2, 2, 4 })
            Game.MoveTo(x, 8.2f);
        Assert.Equal(5, Game.Manager._memorized);
        Assert.Equal("Missao 1", Game.Get<Text>("Quest").text);
    }

    [Fact]
    public void NearAnItemItsInfoShowsFromItsDayAndCatchBagsItWithItsIcon()
    {
        Game.Place(3);
        // In place 3 no info shows near this item. In place 4 the item at (-4, 0.5) is item 0,
        // named Vara.
        Game.MoveTo(-11, -5.5f);
        Assert.False(Game.Shown("ItemInfo"));
        Game.Place(4);
        Game.MoveTo(-4, 0.5f);
        Assert.Equal("Vara", Game.Get<Text>("ItemName").text);
        // Catch bags ID 0, sets _stick, shows the second icon slot and leaves no Item with ID 0 in
        // the scene.
        Game.Tap("Catch");
        Assert.Equal(new[] { 0 }, Game.Manager._bag);
        Assert.True(Game.Manager._stick);
        Assert.True(Game.Shown("IconItem2"));
        Assert.Equal("icone Vara", Game.Get<Image>("IconItem").sprite.name);
        Assert.False(Game.Shown("ItemInfo"));
        Assert.DoesNotContain(Object.FindObjectsOfType<Item>(), i => i.ID == 0);
    }

    [Fact]
    public void ACarriedItemNeverComesBackAndTheQuestIsWorkedOutFromTheBag()
    {
        // The bag holds 7, 6 and 4 before entry, so item 4 is not in place 3. The catch at (-6,
        // 3.5) is then expected to give quest 4, the letter and the key icon in slot 2.
        Game.Place(3, () => { Game.Manager._bag.AddRange(new[] { 7, 6, 4 }); Game.Manager._stick = true; });
        Assert.DoesNotContain(Object.FindObjectsOfType<Item>(), i => i.ID == 4);
        Game.MoveTo(-6, 3.5f);
        Game.Tap("Catch");
        Assert.Equal(4, Game.Manager._questNum);
        Assert.True(Game.Manager._hasLetter);
        Assert.Equal("icone Chave", Game.Get<Image>("IconItem2").sprite.name);
    }

    [Fact]
    public void UseWithTheRightItemOpensTheDoorAndRemembersItElseItShowsLocked()
    {
        Game.Place(4);
        Transform door = Scenes.Find("Porta1").transform;
        // Use with no item shows Trancada and still moves the quest to 1. With _item set to 1 the
        // door turns to face +x, _doorVerify records door 1 and the quest goes to 2.
        Game.MoveTo(4, 5.5f);
        Game.Tap("Use");
        Assert.True(Game.Shown("Trancada"));
        Assert.Equal(1, Game.Manager._questNum);
        Game.Manager._item = 1;
        Game.Tap("Use");
        Assert.Equal(1, door.forward.x, 3);
        Assert.True(Game.Shown("Aberta"));
        Assert.False(Game.Shown("Trancada"));
        Assert.Equal(1, Game.Manager._doorVerify);
        Assert.Equal(2, Game.Manager._questNum);
        // Walking off to (4, 8) hides the Aberta message.
        Game.MoveTo(4, 8);
        Assert.False(Game.Shown("Aberta"));
    }

    [Fact]
    public void ADoorStaysLockedForAnotherItemAndOpensForAnyOnceAnEarlierDoorTookItsItem()
    {
        // Item 3 leaves Porta5 facing +z. Entering again with _doorVerify set to 5 lets the same
        // item swing the door to face +x.
        Game.Place(3, () => Game.Manager._item = 3);
        Game.MoveTo(-4, 5.5f);
        Game.Tap("Use");
        Assert.Equal(1, Scenes.Find("Porta5").transform.forward.z, 3);
        Game.Place(3, () => { Game.Manager._item = 3; Game.Manager._doorVerify = 5; });
        Game.MoveTo(-4, 5.5f);
        Game.Tap("Use");
        Assert.Equal(1, Scenes.Find("Porta5").transform.forward.x, 3);
    }

    [Fact]
    public void TheBagListsCarriedItemsSelectsTheFirstAndShowsTheSelectedOnesInfo()
    {
        Game.Place(3, () => Game.Manager._bag.AddRange(new[] { 0, 4 }));
        Game.Tap("Cancel");
        // Refresh is called by hand after Cancel to rebuild the list from _bag. Entries keep bag
        // order (0, then 4), and the first one is selected.
        Bag.Instance.Refresh();
        TakeID[] entries = Scenes.Find("List").GetComponentsInChildren<TakeID>();
        Assert.Equal(new[] { 0, 4 }, entries.Select(e => e.ItemID));
        Assert.Same(entries[0].gameObject, Game.Selected);
        Transform edit = Scenes.Find("Edit").transform;
        Assert.Equal("Vara", edit.Find("ItemName").GetComponent<Text>().text);
        // Selecting the second entry switches the Edit panel to item 4's name and info sprite.
        entries[1].GetComponent<Button>().Select();
        Assert.Equal("Vagao", edit.Find("ItemName").GetComponent<Text>().text);
        Assert.Equal("info Vagao", edit.Find("ItemIcon").GetComponent<Image>().sprite.name);

        // With the bag emptied, Refresh leaves no entries and hides Edit.
        Game.Manager._bag.Clear();
        Bag.Instance.Refresh();
        Assert.Empty(Scenes.Find("List").GetComponentsInChildren<TakeID>());
        Assert.False(Game.Shown("Edit"));
    }

    [Fact]
    public void TheNumberLockOpensOnUseTurnsItsWheelsWinsAndCloseResumes()
    {
        Game.Place(3);
        Game.MoveTo(8, 6.5f);
        Game.Tap("Use");
        Assert.True(Game.Shown("Lock"));
        Assert.Equal(0, Time.timeScale);
        Assert.Same(Scenes.Find("Wheel0"), Game.Selected);
        // These seven taps do not solve the lock yet. The eighth tap, a Left, solves it and moves
        // the selection to Win.
        foreach (string b in new[] { "Left", "Down", "Left", "Left", "Down", "Left", "Left" })
            Game.Tap(b);
        Assert.False(Game.Shown("Win"));
        Game.Tap("Left");
        Assert.Same(Scenes.Find("Lock").transform.Find("Win").gameObject, Game.Selected);
        Game.Get<Lock>("Lock").Close();
        Assert.False(Game.Shown("Lock"));
        Assert.Equal(1, Time.timeScale);

        // Use reopens the lock, and Cancel then closes it without bringing up the pause menu.
        Game.Tap("Use");
        Game.Tap("Cancel");
        Assert.False(Game.Shown("Lock"));
        Assert.False(Game.Shown("Pause"));
    }

    [Fact]
    public void LockWheelsWrapRoundAndCancelClosesAnOpenPuzzle()
    {
        Game.Place(3);
        Game.MoveTo(8, 6.5f);
        Game.Tap("Use");
        // This mix of Up, Right, Down and Left ends on Wheel1, and the next Left reaches the
        // winning combination.
        foreach (string b in new[] { "Up", "Right", "Down", "Left", "Down", "Left" })
            Game.Tap(b);
        Assert.Same(Scenes.Find("Wheel1"), Game.Selected);
        Game.Tap("Left");
        Assert.True(Game.Shown("Win"));

        // On an open puzzle, Cancel closes it and resumes at timeScale 1. Only a second Cancel
        // pauses.
        Game.Tap("Cancel");
        Assert.False(Game.Shown("Lock"));
        Assert.False(Game.Shown("Pause"));
        Assert.Equal(1, Time.timeScale);
        Game.Tap("Cancel");
        Assert.True(Game.Shown("Pause"));
    }

    [Fact]
    public void TheLetterLockTakesLettersInOrderAndWinsItemSixOrOffersToTryAgain()
    {
        Game.Place(4);
        Game.MoveTo(-4, 5.5f);
        Game.Tap("Use");
        LockAlfa letters = Game.Get<LockAlfa>("LetterLock");
        Assert.Same(Scenes.Find("A"), Game.Selected);
        // ACFE is wrong and brings up TryAgain, and TryAgain hides it. Limpa clears the stray B,
        // so CAFE then wins item 6 with Win selected.
        foreach (char l in "ACFE")
            letters.SelectLetter(l.ToString());
        letters.Verify();
        Assert.True(Game.Shown("TryAgain"));
        letters.TryAgain();
        Assert.False(Game.Shown("TryAgain"));
        letters.SelectLetter("B");
        letters.Limpa();
        foreach (char l in "CAFE")
            letters.SelectLetter(l.ToString());
        letters.Verify();
        Assert.Contains(6, Game.Manager._bag);
        Assert.Same(Scenes.Find("LetterLock").transform.Find("Win").gameObject, Game.Selected);
        letters.Close();
        Assert.False(Game.Shown("LetterLock"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AtNightWithTheDaysQuestStepDoneTheBedStartsTheNextDayInAbigailsRoom()
    {
        // The setup gives quest step 1, a timer of 600 and a running clock. Use at the bed after 2
        // s leaves the day at 1 while _questNum is still 1.
        Game.Place(4, () => { Game.Manager._questNum = 1; Game.Manager._timer = 600; Game.Manager._isStart = true; });
        Engine.Run(2);
        Game.MoveTo(4, 0.5f);
        Game.Tap("Use");
        Assert.Equal(1, Game.Manager._day);
        Game.Manager._questNum = 2;
        // With _questNum at 2 the bed moves on to day 2 and quest 3. The day 2 thought follows 2 s
        // later.
        Game.Tap("Use");
        Engine.Run(0.1f);
        Assert.Equal(2, Game.Manager._day);
        Assert.Equal(3, Game.Manager._questNum);
        Assert.Equal("Dia 2", Game.Get<Text>("Day").text);
        Assert.True(Game.Shown("Dia2"));
        Engine.Run(2);
        Assert.Equal("Pensamento do dia 2", Game.Get<Text>("Mind").text);
    }

    [Fact]
    public void AMovingZoneRemembersTheReturnSpotAndTheClockAndOpensTheOtherPlace()
    {
        Game.Place(3);
        // Euler (0, 0, 90) gives a quaternion z of sin 45°, about 0.707. The manager keeps this in
        // _pointer, and the room restores it.
        Scenes.Find("Pointer").transform.rotation = Quaternion.Euler(0, 0, 90);
        // The zone at (0, -11) records return spot 1 for place 3. After 2.5 s it opens LoadScreen,
        // where space enters Quarto Abigail.
        Game.MoveTo(0, -11);
        Assert.Equal(1, Game.Manager._lastPlace[3]);
        Engine.Run(2.5f);
        Assert.Equal("LoadScreen", Scene);
        Assert.Equal(0.707f, Game.Manager._pointer.z, 2);
        Input.PressKey("space");
        Engine.Run(0.1f);
        Assert.Equal("Quarto Abigail", Scene);
        Assert.Equal(0.707f, Scenes.Find("Pointer").transform.rotation.z, 2);
        // From the room, the zone at (0, 11) leads back to Sala. Return spot 1 puts the player at
        // z = -8 there.
        Game.MoveTo(0, 11);
        Engine.Run(2.5f);
        Input.PressKey("space");
        Engine.Run(0.1f);
        Assert.Equal("Sala", Scene);
        Assert.Equal(-8, Game.Player.transform.position.z);
    }
}
