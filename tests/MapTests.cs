/*
 * Opens the map after visiting the Chest and the Phone and checks what it shows: which object
 * icons are full size or locked, and the line drawn for each link. It also checks that the scene,
 * the music volume and the menus return to their state when the map is left. Helpers turn icon
 * scale and renderer state into the shown and locked tests used throughout.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : Game
{
    static Map map => r.map;

    // Title → Chest → Phone, the tutorial done, the map open
    static void OpenMapAfterChestAndPhone()
    {
        StartPlaying();
        Drag(375);
        Drag(375);
        Assert.Equal("Phone", current.name);
        r.saveManager.seenTuto = 3;
        // Volume is set to 1 first so that its drop to 0.3 while the map is open, and its return
        // to 1 afterwards, can be measured.
        current.currentLoop.volume = 1;
        r.uiManager.ButtonShowMap();
        Host.Run(2);
    }

    static bool Near(Vector3 a, Vector3 b) => Vector3.Distance(a, b) < 0.001f;

    static ObjectMap Obj(string name) => map.listObjectMaps[r.getID[name]];

    static bool Shown(string name) => Near(Obj(name).transform.localScale, Obj(name).initScale);

    /// <summary>
    /// Locked means the icon is at full scale with its Mark renderer on and the object's own
    /// renderer off.
    /// </summary>
    static bool Locked(string name) =>
        Shown(name) && Obj(name).transform.Find("Mark").GetComponent<MeshRenderer>().enabled && !Obj(name).obj.GetComponent<MeshRenderer>().enabled;

    [Fact]
    public void TheMapShowsSeenObjectsAndLocksTheirUnseenDestinations()
    {
        OpenMapAfterChestAndPhone();
        Assert.True(map.isOn && current.onMap);
        Assert.Equal(Vector3.zero, r.objHolder.transform.localScale);
        Assert.Equal(0.3f, current.currentLoop.volume, 2);
        Assert.True(Shown("Chest") && !Locked("Chest") && Shown("Phone") && !Locked("Phone"));
        Assert.True(Locked("Bowl") && Locked("Pan"));
        Assert.False(Shown("Fan") || Shown("Title") || Shown("Lamp"));

        r.uiManager.ButtonQuitMap();
        Host.Run(1);
        Assert.False(map.isOn || current.onMap);
        Assert.Equal(Vector3.one, r.objHolder.transform.localScale);
        Assert.Equal(1f, current.currentLoop.volume, 2);
        Assert.Empty(map.listLines);
        Assert.Equal(Vector3.zero, Obj("Chest").transform.localScale);
        Assert.Equal(Vector3.zero, Obj("Bowl").transform.localScale);
    }

    [Fact]
    public void ItsLinksFollowTheData()
    {
        OpenMapAfterChestAndPhone();
        int chest = r.getID["Chest"], phone = r.getID["Phone"];
        Assert.Equal(3, map.listLines.Count);
        foreach (LineMap line in map.listLines)
        {
            int from = Id(line.listPositions[0]), to = Id(line.listPositions[1]);
            Assert.Contains(r.pool.listData[from].listLinks, l => l.id == to);
            // A line is double only when the destination links back and has been seen. Its start
            // width is 0.1 for a seen destination and 0.2 for an unseen one.
            bool both = r.pool.listData[to].listLinks.Any(l => l.id == from) && r.saveManager.CheckSeenObject(to);
            Assert.Equal(both, line.isDouble);
            Assert.Equal(r.saveManager.CheckSeenObject(to) ? 0.1f : 0.2f, line.line.startWidth);
        }
        Assert.Contains(map.listLines, l => l.isDouble && Id(l.listPositions[0]) == chest && Id(l.listPositions[1]) == phone);

        r.uiManager.ButtonQuitMap();
        Host.Run(1);
        GoTo("Bowl");
        r.uiManager.ButtonShowMap();
        Host.Run(2);
        Assert.Equal(4, map.listLines.Count);
        Assert.False(Locked("Bowl"));
        Assert.True(Locked("Fan"));
        // Each line is reduced to its positions, double flag and width, so a second opening of the
        // map can be compared with the first.
        string[] lines = map.listLines.Select(l => string.Join(" ", l.listPositions, l.isDouble, l.line.startWidth)).ToArray();

        r.uiManager.ButtonQuitMap();
        Host.Run(1);
        r.uiManager.ButtonShowMap();
        Host.Run(2);
        Assert.Equal(lines, map.listLines.Select(l => string.Join(" ", l.listPositions, l.isDouble, l.line.startWidth)));
        Assert.All(map.listLines, l => Assert.Equal(map.prefabLineMap.name + "(Clone)", l.name));
    }

    /// <summary>
    /// Maps a line end back to an object id by position; Single throws if no icon, or more than
    /// one, lies within 0.001 of it.
    /// </summary>
    int Id(Vector3 pos) => map.listObjectMaps.Values.Single(o => Near(o.transform.position, pos)).id;

    [Theory]
    [InlineData("ClickCadre", "ButtonQuitCadre")]
    [InlineData("ClickSecret", "ButtonQuitSecret")]
    [InlineData("ClickSettings", "ButtonQuitSettings")]
    public void AMenuOpenedFromTheMapComesBackToIt(string open, string quit)
    {
        OpenMapAfterChestAndPhone();
        // The menu methods are found by name through reflection; a name that UIManager lacks gives
        // a null method, and the call then throws.
        typeof(UIManager).GetMethod(open).Invoke(r.uiManager, null);
        Host.Run(2);
        Assert.Equal(Vector3.zero, map.transform.localScale);

        typeof(UIManager).GetMethod(quit).Invoke(r.uiManager, null);
        Host.Run(2);
        Assert.True(map.isOn);
        Assert.Equal(Vector3.one, map.transform.localScale);
        Assert.True(Shown("Phone") && Locked("Bowl"));
        Assert.False(r.uiManager.cadreOpen || r.uiManager.secretOpen || r.uiManager.settingsOpen);
    }
}
