/*
 * Drives the secret screen through the Game base helpers and checks its lockets, cards and zoom.
 * Each test starts play at a named location and sets entries in listSecrets. It then opens the
 * secret panel and advances simulated time with Host.Run before checking state. Play and
 * OpenSecrets fix the order: start, set seenTuto, go to the location, then click secret and wait.
 */
using UnityEngine;
using Xunit;

public class SecretTests : Game
{
    static SecretManager secrets => r.uiManager.secretManager;
    static LocketSecret Locket(string name) => secrets.listLockets[name];

    static void Play(string at)
    {
        StartPlaying();
        r.saveManager.seenTuto = 3;
        GoTo(at);
    }

    static void OpenSecrets()
    {
        r.uiManager.ClickSecret();
        // Waits two simulated seconds before any test reads locket state.
        Host.Run(2);
    }

    [Fact]
    public void ASecretFoundInPlayOpensItsLocketAndAnUndiscoveredOneShakesShut()
    {
        Play("Fan");
        // The save entry is set before clicking the current object, and the test then expects the
        // Petals locket to be open.
        r.saveManager.listSecrets["Petals"] = 1;
        Click(current);
        Host.Run(5);
        OpenSecrets();
        Assert.True(Locket("Petals").isOpen);
        Assert.False(Locket("TV").isOpen);

        // Clicking an undiscovered locket opens it with no zoom. At 0.5s it is open; by 2.9s it is
        // shut with its rotation changed; by 3.9s it is back at rest with its ContentLocket scene
        // inactive.
        Transform tv = Locket("TV").transform;
        Vector3 rest = tv.localEulerAngles;
        Click(tv.gameObject);
        Host.Run(0.5f);
        Assert.True(Locket("TV").isOpen);
        Assert.Null(secrets.secretZoom);
        Host.Run(2.4f);
        Assert.False(Locket("TV").isOpen);
        Assert.NotEqual(rest, tv.localEulerAngles);
        Host.Run(1);
        Assert.Equal(rest, tv.localEulerAngles);
        Assert.False(Host.Lookup("ContentLocket/TV").activeSelf);

        Transform front = tv.Find("FrontLocket");
        Vector3 shut = front.localEulerAngles;
        // A second click 0.1s after the first still ends, one second later, with the locket shut
        // and FrontLocket at its starting angle.
        Click(tv.gameObject);
        Host.Run(0.1f);
        Click(tv.gameObject);
        Host.Run(1);
        Assert.False(Locket("TV").isOpen);
        Assert.Equal(shut, front.localEulerAngles);
    }

    [Fact]
    public void ADiscoveredLocketZoomsIntoItsSceneAndQuitLocketComesBack()
    {
        Play("Chest");
        r.saveManager.listSecrets["Trumpet"] = 99;
        OpenSecrets();
        GameObject scene = Host.Lookup("ContentLocket/Trumpet");
        Animator anim = scene.transform.Find("Scene/trumpetholder/trumpetOld").GetComponent<Animator>();
        Assert.False(scene.activeSelf);

        // Zooming activates the ContentLocket scene, sets the animator to AnimPlay and scales
        // other lockets such as TV to zero. Quitting undoes all three but leaves the secret panel
        // open.
        Click(Locket("Trumpet").gameObject);
        Host.Run(1);
        Assert.Same(Locket("Trumpet"), secrets.secretZoom);
        Assert.True(scene.activeSelf);
        Assert.Equal("AnimPlay", anim.state);
        Assert.Equal(Vector3.zero, Locket("TV").transform.localScale);

        r.uiManager.ButtonQuitLocket();
        Host.Run(1);
        Assert.Null(secrets.secretZoom);
        Assert.False(scene.activeSelf);
        Assert.Equal("Idle", anim.state);
        Assert.NotEqual(Vector3.zero, Locket("TV").transform.localScale);
        Assert.True(r.uiManager.secretOpen);
    }

    [Fact]
    public void TheSpookyZoneShowsCardsFirstAndTheButtonsSwitch()
    {
        // At Skull the panel opens on cards: Ball's card is turned while the Trumpet locket stays
        // closed.
        Play("Skull");
        r.saveManager.listSecrets["Ball"] = 99;
        r.saveManager.listSecrets["Trumpet"] = 99;
        OpenSecrets();
        CardSecret ball = secrets.listCards["Ball"];
        Assert.True(ball.isTurned);
        Assert.False(Locket("Trumpet").isOpen);

        // Spider has no save entry set here, so clicking its card sets no zoom, unlike Ball.
        Click(secrets.listCards["Spider"].gameObject);
        Host.Run(1);
        Assert.Null(secrets.secretZoom);
        Click(ball.gameObject);
        Host.Run(1);
        Assert.Same(ball, secrets.secretZoom);
        r.uiManager.ButtonQuitLocket();
        Host.Run(1);
        Assert.Null(secrets.secretZoom);

        // ButtonGoLockets turns the card back and opens Trumpet's locket.
        r.uiManager.ButtonGoLockets();
        Host.Run(2);
        Assert.False(ball.isTurned);
        Assert.True(Locket("Trumpet").isOpen);

        r.uiManager.ButtonQuitSecret();
        Host.Run(1);
        Assert.False(r.uiManager.secretOpen);
        // After closing the panel and moving to Chest, reopening shows lockets rather than cards.
        GoTo("Chest");
        OpenSecrets();
        Assert.True(Locket("Trumpet").isOpen);
        Assert.False(ball.isTurned);
    }
}
