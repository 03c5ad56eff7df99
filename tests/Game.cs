/*
 * Base class for the test classes: each test gets its own temporary save folder and restarts the
 * scene. It then drives the game through simulated pointer, tap, drag and click input, each step
 * advancing the host by frames or seconds. Parallel runs are switched off for the assembly because
 * the host, the save path and the console redirection are static state shared by every test.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does, on a fresh save folder, and plays as a player would.
public abstract class Game
{
    protected static readonly Vector3 centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

    protected Game()
    {
        // A new GUID-named folder for each test instance means no save carries over from another
        // test.
        Host.persistentDataPath = Path.Combine(Path.GetTempPath(), "vignettes-tests-" + Guid.NewGuid().ToString("N"));
        Restart();
    }

    protected static void Restart()
    {
        Scene.Setup();
        Scene.Start();
    }

    protected static R r => R.get;
    protected static ObjectBase current => R.get.objHolder.currentObject;

    // loading, then the tap that starts the title
    protected static void StartPlaying()
    {
        Host.Run(12);
        Tap();
        Host.Run(2);
    }

    // what the game prints (its sounds, a script's error) while `play` runs
    protected static string Heard(Action play)
    {
        StringWriter heard = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(heard);
        play();
        Console.SetOut(console);
        return heard.ToString();
    }

    protected static void Tap()
    {
        Pointer(centre, true);
        Pointer(centre, false);
    }

    protected static void Pointer(Vector3 pos, bool held)
    {
        Host.mousePosition = pos;
        Host.mouseHeld = held;
        Host.Frame();
    }

    /// <summary>
    /// The move is spread over 20 held frames, so Drag(375) moves 18.75 pixels a frame; then the
    /// pointer is released and half a second runs so the motion can settle.
    /// </summary>
    protected static void Drag(float dx, float dy = 0)
    {
        Vector3 move = new Vector3(dx, dy, 0);
        Pointer(centre, true);
        for (int i = 1; i <= 20; i++)
            Pointer(centre + move * (i / 20f), true);
        Pointer(centre + move, false);
        Host.Run(0.5f);
    }

    protected static void Click(ObjectBase o)
    {
        Click(o.gameObject);
    }

    protected static void Click(GameObject go)
    {
        Pointer(centre, true);
        Host.Send(go, "OnMouseDown");
        Host.Send(go, "OnMouseOver");
        Pointer(centre, false);
        Host.Send(go, "OnMouseUp");
    }

    protected static void GoTo(string name)
    {
        r.objHolder.ChangeObject(r.getID[name], Vector3.zero);
        Host.Run(0.5f);
    }
}
