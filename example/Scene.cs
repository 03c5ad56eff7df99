// The host's part of the scene (what Unity's scene file holds): the parts the scripts count or index, then R.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// These names are used below as the last part of object paths, in this order.
    /// </summary>
    public static readonly string[] Zones = { "Base", "Chill", "Kalei", "Secret", "Astrolabe", "Travel", "Spooky" };
    public static readonly string[] Lockets = { "TV", "Moths", "Petals", "Box", "Rocket", "Trumpet", "PhotoCamera" };
    public static readonly string[] Cards = { "Spider", "Ball" };

    public static void Setup()
    {
        // Reset marks every existing object destroyed and empties the roots, so Setup can run
        // again and start from an empty scene.
        Host.Reset();

        List<Texture2D> palettes = new List<Texture2D>();
        for (int i = 0; i < 10; i++)
        {
            Texture2D tex = new Texture2D(64, 64, TextureFormat.ARGB32, false);
            // Each palette is one flat colour worked out from i: i = 4 gives (2/4, 2/5, 1/3),
            // about (0.5, 0.4, 0.33).
            Color c = new Color((i % 3 + 1) / 4f, (i / 3 + 1) / 5f, (i % 2 + 1) / 3f, 1f);
            for (int x = 0; x < 64; x++)
                for (int y = 0; y < 64; y++)
                    tex.SetPixel(x, y, c);
            palettes.Add(tex);
        }
        GameObject.Find("Main").GetComponent<PaletteManager>().listPalette = palettes;
        GameObject.Find("Main").AddComponent<PaletteMaker>();
        // The export folder is created beforehand next to the data folder; CreateDirectory does
        // nothing if the folder already exists.
        Directory.CreateDirectory(Application.dataPath + "/../ExportTextures");

        GameObject canvas = GameObject.Find("Canvas");
        canvas.AddComponent<AudioSource>();
        canvas.AddComponent<AudioSource>();

        // The strip is made as wide as the screen, and its ScrollRect content is set by hand to
        // its child named Content.
        GameObject strip = GameObject.Find("Canvas/PanelTestCadre/CadreCont");
        ((RectTransform)strip.transform).sizeDelta = new Vector2(Screen.width, 0);
        ScrollRect scroll = strip.GetComponent<ScrollRect>();
        scroll.content = (RectTransform)strip.transform.Find("Content");
        foreach (string zone in Zones)
        {
            scroll.content.Find(zone);
            GameObject.Find("ContentCadre/" + zone);
        }

        for (int i = 0; i < 10; i++)
            GameObject.Find("Canvas/PanelUnlock/Grid/Icon" + i);
        foreach (string s in Lockets)
            GameObject.Find("Canvas/PanelSecret/LocketCont/Container/" + s);
        foreach (string s in Cards)
            GameObject.Find("Canvas/PanelSecret/LocketCont/ContainerCards/" + s);
        GameObject.Find("ContentLocket/Trumpet").AddComponent<SceneTrumpet>();
        Transform menuIng = GameObject.Find("Canvas/PanelMenu/MenuIng").transform;
        // The two MenuIng children sit 60 units either side of their parent's centre.
        menuIng.GetChild(0).localPosition = new Vector3(-60, 0, 0);
        menuIng.GetChild(1).localPosition = new Vector3(60, 0, 0);

        // Init must run before the loops below read dataList.
        DataReader.Init();
        // Each data entry gets an ObjectSound on the SoundManager child with the same name.
        foreach (ObjectData data in DataReader.dataList)
            GameObject.Find("SoundManager/" + data.name).AddComponent<ObjectSound>().numberClip = 7;
        // Entries must be tagged exactly "Spooky". The cast expects Resources.Load to return a
        // GameObject that has children Ingredient1 and Ingredient2.
        foreach (ObjectData data in DataReader.dataList.FindAll(o => o.tags == "Spooky"))
            for (int i = 1; i <= 2; i++)
                ((GameObject)Resources.Load(data.name)).transform.Find("Ingredient" + i).gameObject.AddComponent<IngredientSpooky>();

        // NewPrefab takes the new object out of Host's roots, so Frame, which walks only the roots
        // and their children, never wakes or updates it; RegisterPrefab files it under its name.
        GameObject phone = Host.NewPrefab("Phone");
        phone.AddComponent<Phone>();
        // Key0 to Key9 get their digit as buttonID; the eleventh key, Key10, gets 99.
        for (int i = 0; i <= 10; i++)
            phone.transform.Find("Keypad/Key" + i).gameObject.AddComponent<PhoneButton>().buttonID = i < 10 ? i : 99;
        Host.RegisterPrefab("Phone", phone);

        GameObject trumpet = Host.NewPrefab("Trumpet");
        trumpet.AddComponent<Trumpet>();
        for (int i = 1; i <= 3; i++)
            trumpet.transform.Find("Pistons/Piston" + i).gameObject.AddComponent<PistonTrumpet>();
        Host.RegisterPrefab("Trumpet", trumpet);

        GameObject microscope = Host.NewPrefab("MicroscopeZenith");
        microscope.AddComponent<MicroscopeZenith>();
        Transform lens = microscope.transform.Find("Lens");
        lens.Find("VirusWatch").gameObject.AddComponent<VirusWatchManager>();
        lens.Find("zoom1/Bacteria").gameObject.AddComponent<Virus_bacteria>();
        lens.Find("zoom2/JewelLP").gameObject.AddComponent<Virus_jewelLP>();
        // Of the three lens parts, only JewelHP gets isForSkull set.
        lens.Find("zoom3/JewelHP").gameObject.AddComponent<Virus_jewelHP>().isForSkull = true;
        Host.RegisterPrefab("MicroscopeZenith", microscope);
    }

    // Unity's start: R's Awake starts the game.
    public static R Start()
    {
        return GameObject.Find("R").AddComponent<R>();
    }
}
