/*
 * Checks how dragging and tapping move the current object. A drag turns it until a link faces, and
 * the linked object then takes over. A tap focuses it, and a frozen switch or an inactive link
 * stops the change. Rotations are compared by quaternion angle, within one degree.
 */
using UnityEngine;
using Xunit;

public class ObjectTests : Game
{
    static float From(Quaternion q) => Quaternion.Angle(q, current.transform.rotation);

    static void Near(Vector3 euler) => Assert.True(From(Quaternion.Euler(euler)) < 1f, current.transform.rotation.eulerAngles + " is not " + euler);

    [Fact]
    public void ADragTurnsTheObjectUntilALinkFacesThenItBecomesTheLinksObject()
    {
        StartPlaying();
        Drag(375);
        Quaternion before = current.transform.rotation;
        Drag(100);
        Assert.Equal("Chest", current.name);
        // A 100-pixel drag turns the Chest more than 20° without switching; 275 more pixels reach
        // the Phone, at 60° about y.
        Assert.True(From(before) > 20f);

        Drag(275);
        Assert.Equal("Phone", current.name);
        Near(new Vector3(0, 60, 0));
        Assert.Equal(r.getID["Chest"], r.map.lastVisitedObject1);
        Restart();
        Assert.Contains(r.getID["Phone"], r.saveManager.listSeenObjects);
    }

    [Fact]
    public void ADragStartedOnTheObjectIsNotATap()
    {
        StartPlaying();
        GoTo("Compass");
        Quaternion before = current.transform.rotation;
        Pointer(centre, true);
        Host.Send(current.gameObject, "OnMouseDown");
        // The pointer goes down on the object and then moves 5 pixels a frame, so the object is
        // turned rather than focused.
        for (int i = 1; i <= 20; i++)
            Pointer(centre + new Vector3(5 * i, 0, 0), true);
        Pointer(centre + new Vector3(100, 0, 0), false);
        Host.Send(current.gameObject, "OnMouseUp");
        Host.Run(0.5f);
        Assert.False(current.onFocus);
        Assert.True(From(before) > 20f);
    }

    [Fact]
    public void ATapFocusesAndQuitFocusTurnsItBack()
    {
        StartPlaying();
        GoTo("Compass");
        Drag(100);
        Quaternion before = current.transform.rotation;
        Click(current);
        Host.Run(0.5f);
        Assert.True(current.onFocus);
        Near(new Vector3(46, 0, 90));
        Assert.Equal(2.6f, current.transform.localScale.x, 2);
        // While the object is focused, a drag leaves its rotation at the focus pose.
        Drag(100);
        Near(new Vector3(46, 0, 90));

        r.uiManager.ButtonQuitFocus();
        Host.Run(0.5f);
        Assert.False(current.onFocus);
        Assert.True(From(before) < 1f);
        Assert.Equal(1f, current.transform.localScale.x, 2);
        Drag(100);
        Assert.True(From(before) > 20f);
    }

    [Fact]
    public void AFrozenSwitchOrAnInactiveLinkDoesNotSwitch()
    {
        StartPlaying();
        Drag(375);
        r.objHolder.FreezeSwitch();
        Drag(375);
        Assert.Equal("Chest", current.name);

        r.objHolder.AllowSwitch();
        current.listLinks[0].Deactivate();
        // A 10-pixel drag is enough here because the earlier frozen drag already turned the object
        // toward the link.
        Drag(10);
        Assert.Equal("Chest", current.name);

        current.listLinks[0].Activate();
        Drag(10);
        Assert.Equal("Phone", current.name);
    }
}
