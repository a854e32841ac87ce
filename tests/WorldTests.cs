/*
 * Checks world objects in places 3 and 4: the station, lever and train, objects that ring on the
 * wall material when hit, the hiding place the stick breaks, zones that turn meshes on or off, the
 * pushable box, hidden objects and waves, the older player controllers, music changers and an
 * animated HUD image. Rings and RingCount read the ring arrays from Parede0's material, and the
 * ring tests inspect them after moving the player.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    static Material Rings => Game.Get<Renderer>("Parede0").material;
    /// <summary>
    /// RingCount counts the _Intensity entries above -5000 and gives 0 when the array is not set.
    /// </summary>
    static int RingCount => Rings.GetFloatArray("_Intensity")?.Count(i => i > -5000) ?? 0;

    [Fact]
    public void WithItemFourTheStationTurnsTheTrainOnAndItRunsAndPulses()
    {
        Game.Place(3);
        // Use without item 4 leaves the train hidden. After the catch at (3, 3.5), Use shows Trem;
        // two seconds later it is between x 15 and 17, with its last ring at z = -14.
        Game.MoveTo(12, -15.5f);
        Game.Tap("Use");
        Assert.False(Game.Shown("Trem"));
        Game.MoveTo(3, 3.5f);
        Game.Tap("Catch");
        Game.MoveTo(12, -15.5f);
        Game.Tap("Use");
        Assert.True(Game.Shown("Trem"));
        Engine.Run(2);
        Transform train = Scenes.Find("Trem").transform;
        Assert.InRange(train.position.x, 15, 17);
        Assert.Equal(-14, Rings.GetVectorArray("_hitPts").Last().z);
        Assert.InRange(RingCount, 1, 3);
    }

    [Fact]
    public void TheStationStartsTheTrainWhenItemFourIsCarriedAndTheLeverPicksEachTrack()
    {
        // With 4 already in the bag, the train is active on entry. Each Use at the lever flips the
        // track, first to TrilhoB and then, with the train moved to (20, 0, -14), back to TrilhoA,
        // each checked 1.5 s later.
        Game.Place(3, () => Game.Manager._bag.Add(4));
        Transform train = Scenes.Find("Trem").transform;
        Assert.True(train.gameObject.activeSelf);
        Game.MoveTo(12, -12.5f);
        Game.Tap("Use");
        Engine.Run(1.5f);
        Assert.True(Game.Shown("TrilhoB"));
        Assert.False(Game.Shown("TrilhoA"));
        Game.Tap("Use");
        train.position = new Vector3(20, 0, -14);
        Engine.Run(1.5f);
        Assert.True(Game.Shown("TrilhoA"));
        Assert.False(Game.Shown("TrilhoB"));
    }

    [Fact]
    public void ObjectsPulseWhenHitAndSonarShadedGroupsTakeTheMaterialAndRingWhereTheyAreHit()
    {
        Game.Place(3);
        Assert.Equal("Sonar", Game.Get<Renderer>("Parede1").material.name);
        Engine.Run(1);
        // A touch at (3.1, -2) rings at intensity 1 with x at 3.55. Walking down from (0, -16.5)
        // hits at z -17.5 with intensity 0.5.
        Game.MoveTo(3.1f, -2);
        Assert.Equal(1, Rings.GetFloatArray("_Intensity").Last());
        Assert.Equal(3.55f, Rings.GetVectorArray("_hitPts").Last().x, 2);
        Game.MoveTo(0, -16.5f);
        Input.SetAxis("Vertical", -1);
        Engine.Run(0.3f);
        Assert.Equal(-17.5f, Rings.GetVectorArray("_hitPts").Last().z, 2);
        Assert.Equal(0.5f, Rings.GetFloatArray("_Intensity").Last(), 4);
    }

    [Fact]
    public void ASoundingObjectHoldsItsPulseBetweenOneAndThreeAndPulsesOnceASecond()
    {
        Game.Place(3);
        Engine.Run(1);
        Game.MoveTo(2.4f, -2);
        Rigidbody body = Game.Player.GetComponent<Rigidbody>();
        // One frame at speed 50 still gives only intensity 3. Touching again within the same
        // second adds no ring; after 1 s, a new touch adds a second ring at intensity 1.
        body.velocity = new Vector3(50, 0, 0);
        Engine.Frame();
        body.velocity = Vector3.zero;
        Assert.Equal(3, Rings.GetFloatArray("_Intensity").Last());
        Game.MoveTo(2.4f, -2);
        Game.MoveTo(3.1f, -2);
        Assert.Equal(1, RingCount);
        Engine.Run(1);
        Game.MoveTo(2.4f, -2);
        Game.MoveTo(3.1f, -2);
        Assert.Equal(2, RingCount);
        Assert.Equal(1, Rings.GetFloatArray("_Intensity").Last());
    }

    [Fact]
    public void WithTheStickUseBreaksTheHidingPlaceAndItStaysBroken()
    {
        Game.Place(3);
        // Use without the stick leaves Esconderijo in place. With _stick it is removed, so
        // Scenes.Find throws, and entering again with _stick and _item 2 still finds none.
        Game.MoveTo(6, -3.5f);
        Game.Tap("Use");
        Assert.True(Game.Shown("Esconderijo"));
        Game.Manager._stick = true;
        Game.Tap("Use");
        Assert.Throws<InvalidOperationException>(() => Scenes.Find("Esconderijo"));

        Game.Place(3, () => { Game.Manager._stick = true; Game.Manager._item = 2; });
        Assert.Throws<InvalidOperationException>(() => Scenes.Find("Esconderijo"));
    }

    [Fact]
    public void EnteringAZoneTurnsItsMeshesOffOrOn()
    {
        Game.Place(4);
        MeshRenderer wardrobe = Game.Get<MeshRenderer>("Armario");
        // At (8, 0.5) the zone hides Armario, and at (8, 4.5) it shows again.
        Game.MoveTo(8, 0.5f);
        Assert.False(wardrobe.enabled);
        Game.MoveTo(8, 4.5f);
        Assert.True(wardrobe.enabled);
    }

    [Fact]
    public void ABoxShowsWhileThePlayerIsNearAndTheOlderControllerPushesItWithCatch()
    {
        Game.Place(3, null, "Player");
        MeshRenderer box = Game.Get<MeshRenderer>("CaixaModelo");
        Assert.False(box.enabled);
        Game.MoveTo(-4, -2.5f);
        Assert.True(box.enabled);
        // Holding Catch while moving down pushes the box below z = -4. At (-4, 2) the player is
        // too far away and the box hides.
        Input.Press("Catch");
        Input.SetAxis("Vertical", -1);
        Engine.Run(0.5f);
        Assert.True(box.transform.position.z < -4);
        Input.SetAxis("Vertical", 0);
        Input.Release("Catch");
        Game.MoveTo(-4, 2);
        Assert.False(box.enabled);
    }

    [Fact]
    public void TouchingOrAWaveRevealsHiddenObjectsForAWhileAndTheWaveGrowsAndDissolves()
    {
        Game.Place(4);
        MeshRenderer chair = Game.Get<MeshRenderer>("Cadeira");
        Material table = Game.Get<Renderer>("Mesa").material;
        Assert.False(chair.enabled);
        // The touch at (-7.2, 0) reveals the chair and spawns a wave. By 2 s the wave has grown
        // past scale 4 with a question mark at z = 3; by 3.8 s the chair is hidden and the wave is
        // gone.
        Game.MoveTo(-7.2f, 0);
        Assert.True(chair.enabled);
        Transform wave = Scenes.Find("Onda(Clone)").transform;
        Engine.Run(2);
        Assert.True(wave.localScale.x > 4);
        Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<Transform>().Single(t => t.name == "Interrogacao(Clone)").position.z);
        Engine.Run(1.8f);
        Assert.False(chair.enabled);
        Assert.Throws<InvalidOperationException>(() => Scenes.Find("Onda(Clone)"));

        // At (-7.2, 3) the table dissolves in, reaching an amount of at most 0.1 with outline 1.03
        // after 2 s. No question mark appears, and the amount is back at 1 after 5.4 s.
        Game.MoveTo(-7.2f, 3);
        Engine.Run(2);
        Assert.True(table.GetFloat("_DissolveAmount") <= 0.1f);
        Assert.Equal(1.03f, table.GetFloat("_Outline"));
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "Interrogacao(Clone)");
        Engine.Run(3.4f);
        Assert.Equal(1, table.GetFloat("_DissolveAmount"));
        // Leaving to (0, 0) and touching again reveals the chair once more.
        Game.MoveTo(0, 0);
        Game.MoveTo(-7.2f, 0);
        Engine.Run(1);
        Assert.True(chair.enabled);
    }

    [Fact]
    public void TheOlderControllersMoveTurnSendAWavePauseCatchAndOpenDoors()
    {
        // Each older controller goes through the same steps after a fresh Place.
        foreach (string controller in new[] { "Player", "PlayerOld" })
        {
            Game.Place(3, null, controller);
            Transform player = Game.Player.transform;
            Input.SetAxis("Horizontal", 1);
            Engine.Run(0.5f);
            Input.SetAxis("Horizontal", 0);
            Engine.Frame();
            Assert.True(player.position.x > 2);
            Assert.Equal(1, player.forward.x, 2);
            Game.Tap("Show");
            Transform wave = Scenes.Find("Som(Clone)").transform;
            Engine.Run(0.5f);
            Assert.True(wave.localScale.x > 2);
            Engine.Run(2.5f);
            Assert.Throws<InvalidOperationException>(() => Scenes.Find("Som(Clone)"));
            Game.MoveTo(3, 3.5f);
            Game.Tap("Catch");
            // Catch at (3, 3.5) sets _item to 4. _item is then set by hand to 5, which opens
            // Porta5.
            Assert.Equal(4, Game.Manager._item);
            Game.Manager._item = 5;
            Game.MoveTo(-4, 5.5f);
            Game.Tap("Use");
            Assert.Equal(1, Scenes.Find("Porta5").transform.forward.x, 3);
            Game.Tap("Cancel");
            Assert.True(Game.Shown("Pause"));
        }
    }

    [Fact]
    public void AMusicChangerPlaysALoopingOrAClosingClipAndTheEndMusicPlaysOnce()
    {
        Game.Place(3);
        MusicChanger radio = Game.Get<MusicChanger>("Radio");
        AudioSource source = Game.Get<AudioSource>("Radio"), music = Game.Get<AudioSource>("SoundManager");
        // Clip 0 is still playing after 31 s. FimScene(1) switches the radio to final and the
        // manager's FimScene switches the music to fim; both stop within 5.1 s.
        radio.PlayClip(0);
        Engine.Run(31);
        Assert.True(source.isPlaying);
        radio.FimScene(1);
        Assert.Equal("final", source.clip.name);
        SoundManager.Mixer.FimScene();
        Assert.Equal("fim", music.clip.name);
        Engine.Run(5.1f);
        Assert.False(source.isPlaying);
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void ATwoFrameHudImageAnimatesWhileShown()
    {
        // Tip0 flips from andar 2 to andar 1 after half-second steps and hides by 3.5 s. From then
        // on its sprite no longer changes.
        Game.Place(3);
        Image image = Game.Get<Image>("Tip0");
        Engine.Run(0.5f);
        Assert.Equal("andar 2", image.sprite.name);
        Engine.Run(0.5f);
        Assert.Equal("andar 1", image.sprite.name);
        Engine.Run(2.5f);
        Assert.False(Game.Shown("Tip0"));
        Sprite shown = image.sprite;
        Engine.Run(1);
        Assert.Same(shown, image.sprite);
    }
}
