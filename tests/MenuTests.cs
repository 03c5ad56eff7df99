/*
 * Drives the menus: the frames strip with its zones and tutorial, zone keys, the reset dialog, the
 * back key, the home button, the loading screen and the ingredients bar. Play writes a save and
 * restarts, so each test begins from that save. Helpers open a menu through the map button, press
 * Escape for one frame, swipe the strip through its drag handlers and read which zone frame is
 * centred.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class MenuTests : Game
{
    const string Strip = "Canvas/PanelTestCadre/CadreCont";
    static UIManager ui => r.uiManager;
    static SaveManager save => r.saveManager;
    static GameObject BaseFrame => Host.Lookup(Strip + "/Content/Base");

    // a new run on a save at tutorial step `tuto` with these objects seen, played up to the Chest
    static void Play(int tuto, params string[] seen)
    {
        // The save is written before the restart so that the restarted game starts from these
        // values.
        save.seenTuto = tuto;
        save.listSeenObjects.AddRange(seen.Select(n => r.getID[n]));
        save.Save();
        Restart();
        StartPlaying();
        Drag(375);
    }

    static void Open(string button)
    {
        Click(Host.Lookup("ButtonMapMesh"));
        Click(Host.Lookup(button));
        Host.Run(1);
    }

    static void Escape()
    {
        Host.keysDown.Add(KeyCode.Escape);
        Host.Frame();
    }

    static void Swipe(float dx)
    {
        MonoBehaviour[] handlers = Host.Lookup(Strip).transform.GetComponents<MonoBehaviour>();
        // The handlers are called directly with the pointer fixed at the centre, ten drags of dx /
        // 10 each, so Swipe(-600) moves 60 per drag. A further second of run time follows for the
        // strip to settle.
        PointerEventData data = new PointerEventData { position = centre, delta = new Vector2(dx / 10, 0) };
        foreach (IBeginDragHandler h in handlers.OfType<IBeginDragHandler>()) h.OnBeginDrag(data);
        for (int i = 0; i < 10; i++)
        {
            foreach (IDragHandler h in handlers.OfType<IDragHandler>()) h.OnDrag(data);
            Host.Frame();
        }
        foreach (IEndDragHandler h in handlers.OfType<IEndDragHandler>()) h.OnEndDrag(data);
        Host.Run(1);
    }

    // the zone whose frame is in front
    static string Shown()
    {
        RectTransform content = (RectTransform)Host.Lookup(Strip + "/Content").transform;
        // A zone counts as shown when its frame's x offset cancels the content's offset to within
        // one unit; First throws if no frame is centred.
        return Scene.Zones.First(z => Mathf.Abs(((RectTransform)content.Find(z)).anchoredPosition.x + content.anchoredPosition.x) < 1);
    }

    static float[] Dots()
    {
        Transform grid = Host.Lookup("Canvas/PanelUnlock/Grid").transform;
        // Only active grid icons count, and each contributes the alpha of its dot.
        return Enumerable.Range(0, grid.childCount).Select(grid.GetChild).Where(t => t.gameObject.activeSelf)
            .Select(t => t.GetComponent<IconUnlock>().iconDot.color.a).ToArray();
    }

    [Fact]
    public void FirstFramesAreATutorialThatTheBaseFrameEnds()
    {
        StartPlaying();
        Drag(375);
        Open("CadreMesh");
        // During the tutorial, Escape does not close the frames menu. After three seconds the
        // tutorial is at step 2, a tap on the Base frame takes it to step 3, and Escape then
        // closes the menu.
        Escape();
        Assert.True(ui.cadreOpen);
        Host.Run(3);
        Assert.Equal(2, save.seenTuto);
        Click(BaseFrame);
        Assert.Equal(3, save.seenTuto);
        Escape();
        Assert.False(ui.cadreOpen);
    }

    [Fact]
    public void ASwipeShowsTheNextZoneAndItsSeenObjects()
    {
        Play(3, "Fan");
        Open("CadreMesh");
        Assert.Equal("Base", Shown());
        Swipe(-600);
        Assert.Equal("Chill", Shown());
        // The Chill zone shows three dots: one at full alpha and two at a quarter.
        Assert.Equal(new[] { 1f, 0.25f, 0.25f }, Dots());
        Swipe(600);
        Assert.Equal("Base", Shown());
    }

    [Fact]
    public void ASwipePastTheFirstFrameDoesNotSwallowTheNextOne()
    {
        Play(3);
        string heard = Heard(() =>
        {
            Click(Host.Lookup("ButtonMapMesh"));
            Click(Host.Lookup("CadreMesh"));
            Host.Run(0.5f);
            // The swipe starts half a second after opening, while the Base frame is first. Nothing
            // printed may contain "error", and the Chest in the Base frame must end at full scale.
            Swipe(600);
        });
        Assert.DoesNotContain("error", heard);
        Assert.Equal(Vector3.one, r.contentCadre.Find("Base/FullScene/Objects/Chest").localScale);
        Swipe(-600);
        Assert.Equal("Chill", Shown());
    }

    [Fact]
    public void ACompleteZonesKeyIsTakenOnce()
    {
        // With the Phone, Bowl and Pan seen and the Chest reached on the way, the frames dot is
        // lit before any key is taken.
        Play(3, "Phone", "Bowl", "Pan");
        Assert.True(ui.dotCadre.enabled);
        for (int run = 0; run < 2; run++)
        {
            if (run == 1)
            {
                Restart();
                StartPlaying();
                Drag(375);
            }
            Open("CadreMesh");
            Click(BaseFrame);
            Host.Run(2);
            Click(BaseFrame);
            Host.Run(3);
            Assert.Equal(1, save.listKeyChest["Base"]);
            // The second run, after a restart, keeps the key at 1 but neither reports the zone
            // achievement again nor sets hasShownRate.
            Assert.Equal(run == 0, PlayGamesPlatform.Instance.Reported.Contains("YOUR_ACHIEVEMENT_ID_ZONE_BASE"));
            Assert.Equal(run == 0, save.hasShownRate);
            Assert.False(ui.dotCadre.enabled);
        }
    }

    [Fact]
    public void ResetAsksThenNoKeepsTutoReplaysAndDataWipes()
    {
        Play(3, "Phone");
        save.listKeyChest["Base"] = 1;
        save.listSecrets["TV"] = 99;
        Open("SettingsMesh");
        SettingsManager settings = ui.settingsManager;
        settings.ButtonResetData();
        Host.Run(1);
        Assert.Equal(Vector3.one, Host.Lookup("Canvas/PanelSettings/SettingsCont/ResetCont/SpriteResetYes").transform.localScale);
        // No leaves the tutorial step alone. Yes then applies to the last request, here the
        // tutorial reset, which keeps the seen objects and the secrets.
        settings.ResetDataNo();
        Assert.Equal(3, save.seenTuto);
        settings.ButtonResetTuto();
        settings.ResetDataYes();
        Assert.Equal(0, save.seenTuto);
        Assert.Contains(r.getID["Phone"], save.listSeenObjects);
        Assert.Equal(99, save.listSecrets["TV"]);
        settings.ButtonResetData();
        settings.ResetDataYes();
        // The full data reset is checked after a restart, so it must have reached the save folder.
        Restart();
        Assert.Equal(0, save.seenTuto);
        Assert.Empty(save.listSeenObjects);
        Assert.Equal(0, save.listKeyChest["Base"]);
        Assert.False(save.CheckIfAnySecrets());
    }

    [Fact]
    public void TheBackButtonGoesBackOneStepFromEachMenu()
    {
        Play(3);
        // From the Chest this drag reaches the Phone, so the later backs lead to the Phone and
        // then to the Chest.
        Drag(550);
        Open("CadreMesh");
        Escape();
        Escape();
        Assert.False(ui.cadreOpen);
        Assert.True(r.map.isOn);
        Host.Run(1);
        Click(Host.Lookup("SettingsMesh"));
        Host.Run(1);
        Escape();
        Assert.False(ui.settingsOpen);
        Host.Run(1);
        Click(Host.Lookup("SecretsMesh"));
        Host.Run(1);
        Escape();
        Assert.False(ui.secretOpen);
        Assert.True(r.map.isOn);
        Host.Run(1);
        Escape();
        Assert.False(r.map.isOn);
        Assert.Equal("Phone", current.name);
        Escape();
        Assert.Equal("Chest", current.name);
        GoTo("Title");
        Escape();
        // On the title, Escape quits the application.
        Assert.True(Host.quit);
    }

    [Fact]
    public void TheMenuIsBackOnceHomeIsLeft()
    {
        Play(3, "Phone");
        Open("HomeMesh");
        Assert.Equal("Chest", current.name);
        Assert.False(Host.Lookup("Canvas/PanelMenu").activeSelf);
        Drag(375);
        Assert.Equal("Phone", current.name);
        Click(Host.Lookup("ButtonMapMesh"));
        Host.Run(1);
        Assert.True(r.map.isOn);
    }

    [Fact]
    public void BackDuringTheLoadingGoesHomeAndTheLoadingEnds()
    {
        save.seenTuto = 3;
        save.listSeenObjects.AddRange(new[] { r.getID["Chest"], r.getID["Phone"] });
        save.Save();
        Restart();
        // Escape at 1.5 s, before the loading ends, goes to the Chest at once; the loading still
        // finishes and leaves the Title current.
        Host.Run(1.5f);
        Escape();
        Assert.Equal("Chest", current.name);
        Host.Run(12);
        Assert.Equal("Title", current.name);
        Assert.True(r.okEndLoading);
    }

    [Fact]
    public void UntilTheFramesTutorialTheMapButtonPulsesAfterTheTitle()
    {
        Play(1);
        Host.Run(0.1f);
        // At tutorial step 1 the map button's scale rises above 1.01 shortly after the title is
        // passed.
        Assert.True(Host.Lookup("Canvas/PanelMenu/ButtonMap").transform.localScale.x > 1.01f);
    }

    [Fact]
    public void TheIngredientsBarKeepsTheLastThreeAndHomeEmptiesIt()
    {
        Play(3);
        ui.ButtonGoUpdate();
        Host.Run(1);
        Transform bar = Host.Lookup("Canvas/PanelMenu/MenuIng").transform;
        IngredientSpooky first = current.transform.Find("Ingredient1").GetComponent<IngredientSpooky>();
        Click(first.gameObject);
        Host.Run(1);
        Click(current.transform.Find("Ingredient2").gameObject);
        Host.Run(1);
        Click(first.gameObject);
        Drag(375);
        Assert.Equal("Can", current.name);
        Click(current.transform.Find("Ingredient1").gameObject);
        Host.Run(1);
        Click(current.transform.Find("Ingredient2").gameObject);
        Host.Run(1);
        Assert.Equal(3, r.eventManager.listIng.Count);
        // The first ingredient has been destroyed, so it compares equal to null as destroyed Unity
        // objects do.
        Assert.True(first == null);
        Assert.All(r.eventManager.listIng, i => Assert.Equal(bar, i.transform.parent));
        // All three entries sit in the bar at different x positions.
        Assert.Equal(3, r.eventManager.listIng.Select(i => i.transform.localPosition.x).Distinct().Count());

        ui.ClickHome();
        Host.Run(1);
        Assert.Empty(r.eventManager.listIng);
        // Home empties the list, while two children stay in the bar.
        Assert.Equal(2, bar.childCount);
    }
}
