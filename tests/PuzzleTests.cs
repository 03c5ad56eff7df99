/*
 * Plays each puzzle object in turn. The helper starts the game and jumps to the named object, and
 * taps come 0.3 s apart. Assertions read back secrets, link switches, palettes, child object
 * states and the sounds written to the console.
 */
using System;
using UnityEngine;
using Xunit;

public class PuzzleTests : Game
{
    static void At(string name)
    {
        StartPlaying();
        GoTo(name);
    }

    static void Taps(ObjectBase o, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            Click(o);
            Host.Run(0.3f);
        }
    }

    static void QuitFocus()
    {
        r.uiManager.ButtonQuitFocus();
        Host.Run(0.5f);
    }

    [Fact]
    public void TheDollOpensToItsKeyOnceThenOnlyOpensAndCloses()
    {
        At("Doll");
        Taps(current);
        Assert.False(current.listLinks[1].okSwitch);
        // Four more taps find the key and set the Box secret to 1. After two seconds the key is
        // hidden, and four further taps open link 1.
        Taps(current, 4);
        Assert.Equal(1, r.saveManager.listSecrets["Box"]);
        Host.Run(2);
        Assert.False(current.transform.Find("doll_key").gameObject.activeSelf);
        Taps(current, 4);
        Assert.True(current.listLinks[1].okSwitch);

        // Five more taps leave doll_4_top back at y = 0.
        Taps(current, 5);
        Assert.Equal(0f, current.transform.Find("doll_4_top").localPosition.y, 3);
    }

    [Fact]
    public void TheFanBlowsPetalsOnlyOnceTheirSecretIsStarted()
    {
        At("Fan");
        ParticleSystem petals = current.transform.Find("petals").GetComponent<ParticleSystem>();
        Taps(current);
        Assert.False(petals.isPlaying);
        Assert.Equal(0, r.saveManager.listSecrets["Petals"]);
        Taps(current);
        Host.Run(4);
        Transform helix = current.transform.Find("fan/fan_helix");
        Quaternion stopped = helix.localRotation;
        Host.Run(1);
        // Without the secret started, the helix stops within four seconds and stays still.
        Assert.Equal(stopped, helix.localRotation);

        r.saveManager.listSecrets["Petals"] = 1;
        Taps(current);
        Assert.True(petals.isPlaying);
        Restart();
        // Petals playing sets the secret to 99, and the restart shows that this value was saved.
        Assert.Equal(99, r.saveManager.listSecrets["Petals"]);
    }

    [Theory]
    [InlineData(40, 7, 0)]
    [InlineData(-40, 6, 1)]
    [InlineData(0, 5, 2)]
    [InlineData(12, -1, -1)]
    public void TheAstrolabeLeftAtAnEndOfItsTurnKeepsThatPalette(float dx, int palette, int link)
    {
        At("Astrolabe");
        int before = r.paletteManager.currentPalette;
        Taps(current);
        Drag(dx);
        QuitFocus();
        // Each row reads dx, then palette, then link: 40 gives 7 and 0, -40 gives 6 and 1, 0 gives
        // 5 and 2. A drag of 12 keeps the previous palette, and with link -1 no link is opened.
        Assert.Equal(palette < 0 ? before : palette, r.paletteManager.currentPalette);
        for (int i = 0; i < 3; i++)
            Assert.Equal(i == link, current.listLinks[i].okSwitch);
    }

    [Fact]
    public void TheRuinedRoseShedsItsPetalsAsItIsTurned()
    {
        At("Roseruin");
        Transform petal = current.transform.Find("petals_visu/1");
        Transform flying = current.transform.Find("centerFlyingPetals").GetChild(1).GetChild(0);
        flying.localPosition = new Vector3(2, 0, 0); // apart from the petal, as the scene holds it
        for (int i = 0; i < 4; i++)
        {
            Drag(300);
            Drag(-300);
        }
        Assert.Equal("Roseruin", current.name);
        Host.Run(20);
        // After eight drags the object is still the same, and twenty seconds later the flying
        // petal has reached the petal on the rose.
        Assert.True(Vector3.Distance(petal.position, flying.position) < 0.01f);
    }

    [Fact]
    public void ThePhoneCallsWhatWasDialledAndIgnoresKeysDuringTheCall()
    {
        At("Phone");
        void Key(int n) => Click(current.transform.Find("Keypad/Key" + n).gameObject);
        // Removing the clip prefix and the newlines leaves only the clip indices, in the order
        // they were played.
        string heard = Heard(() =>
        {
            Key(10);
            Key(1);
            Key(10);
            Key(2);
            Key(10);
            Host.Run(3.1f);
            Key(10);
        });
        // 3 a key, 4 the ringing, 5 the hang-up
        Assert.Equal("334353", heard.Replace("♪ Phone.audioclip", "").Replace("\n", ""));
    }

    [Fact]
    public void EachTrumpetPistonPlaysItsNote()
    {
        At("Trumpet");
        void Piston(int n) => Click(current.transform.Find("Pistons/Piston" + n).gameObject);
        Assert.Equal("♪ Trumpet.audioclip5\n♪ Trumpet.audioclip3\n", Heard(() => { Piston(3); Piston(1); }));
    }

    [Fact]
    public void TheCompassOpensOnTheFirstTapThenEachTapStepsTheNeedle()
    {
        At("Compass");
        Transform needle = current.transform.Find("compass_needle");
        Taps(current);
        Assert.True(current.onFocus);
        Assert.Equal(Vector2.zero, r.eventManager.GetCompassPosition());
        Taps(current);
        Assert.Equal(new Vector2(1, 1), r.eventManager.GetCompassPosition());
        // The first step points the needle to -45°, read back as 315°; seven more taps complete
        // the eight steps at (0, 1).
        Assert.Equal(315, MathF.Round(needle.localEulerAngles.z));
        Taps(current, 7);
        Assert.Equal(new Vector2(0, 1), r.eventManager.GetCompassPosition());
        QuitFocus();
        // After focus is left, a tap refocuses without stepping the needle.
        Taps(current);
        Assert.Equal(new Vector2(0, 1), r.eventManager.GetCompassPosition());
    }

    static void Spin(int turns)
    {
        for (int i = 0; i < turns; i++)
            Drag(370);
    }

    [Fact]
    public void TheCrystalBallsSecretTakesThreeTurnsInOneFocus()
    {
        At("Crystalball");
        foreach (int turns in new[] { 2, 2, 3 })
        {
            Taps(current);
            Spin(turns);
            QuitFocus();
            // Turns do not add up across focuses: two and then two give nothing, while three
            // within one focus set the secret to 99.
            Assert.Equal(turns == 3 ? 99 : 0, r.saveManager.listSecrets["Ball"]);
        }
    }

    [Fact]
    public void TheMicroscopeSwipesBetweenItsZoomsWhileFocused()
    {
        At("MicroscopeZenith");
        Transform lens = current.transform.Find("Lens");
        string Zooms() => "" + lens.Find("zoom1").gameObject.activeSelf + lens.Find("zoom2").gameObject.activeSelf + lens.Find("zoom3").gameObject.activeSelf;
        Taps(current);
        Assert.Equal("TrueFalseFalse", Zooms());
        // A leftward drag while focused moves from the first zoom to the second; leaving focus
        // hides all three.
        Drag(-500);
        Assert.Equal("FalseTrueFalse", Zooms());
        QuitFocus();
        Assert.Equal("FalseFalseFalse", Zooms());
    }

    [Fact]
    public void TheCrownsJewelFliesOutWhenTapped()
    {
        At("Crown");
        GameObject jewel = current.transform.Find("crown/skull_jewel").gameObject;
        Click(jewel);
        Host.Run(1);
        Vector3 turned = current.transform.eulerAngles;
        Drag(100);
        // While the jewel flies, a drag does not turn the crown. After three seconds the jewel is
        // collected and destroyed, and dragging turns the crown again.
        Assert.Equal(turned, current.transform.eulerAngles);
        Host.Run(3);
        Assert.True(r.eventManager.hasJewelCrown);
        Assert.True(jewel == null);
        Drag(100);
        Assert.NotEqual(turned, current.transform.eulerAngles);
    }
}
