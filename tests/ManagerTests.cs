/*
 * Checks the save, achievement, compass-to-roadmap and palette-export paths end to end. Each test
 * plays through the scene and changes some state. It then either restarts to prove that state
 * reached the save folder, or reads the produced output back.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class ManagerTests : Game
{
    static SaveManager save => r.saveManager;

    [Fact]
    public void ProgressSurvivesARestart()
    {
        StartPlaying();
        // Two drags of 375 take the player from the title to the Chest and then to the Phone, so
        // both are marked seen while the Bowl is not.
        Drag(375);
        save.listKeyChest["Chill"] = 1;
        save.listSecrets["Box"] = 1;
        Drag(375);
        Assert.Equal("Phone", current.name);

        Restart();
        Assert.Equal(1, save.seenTuto);
        Assert.True(save.CheckSeenObject(r.getID["Chest"]) && save.CheckSeenObject(r.getID["Phone"]));
        Assert.False(save.CheckSeenObject(r.getID["Bowl"]));
        Assert.Equal(new Vector2(2, 4), save.listZones["Base"]);
        Assert.Equal(1, save.listKeyChest["Chill"]);
        Assert.Equal(0, save.listKeyChest["Base"]);
        Assert.Equal(1, save.listSecrets["Box"]);
        Assert.False(save.CheckIfAnySecrets());
    }

    [Fact]
    public void ASecretReaching99IsSavedShownAndReported()
    {
        StartPlaying();
        GoTo("Fan");
        save.listSecrets["Petals"] = 1;
        Click(current);
        Host.Run(1);
        Assert.Equal(99, save.listSecrets["Petals"]);
        Assert.Contains("YOUR_ACHIEVEMENT_ID_SECRET_PETALS", PlayGamesPlatform.Instance.Reported);
        Assert.True(r.uiManager.dotSecret.enabled);

        Restart();
        // Reports are cleared by the restart and sent again within a second of running, so a
        // secret already at 99 is reported again on start.
        Assert.Empty(PlayGamesPlatform.Instance.Reported);
        Host.Run(1);
        Assert.Equal(99, save.listSecrets["Petals"]);
        Assert.Contains("YOUR_ACHIEVEMENT_ID_SECRET_PETALS", PlayGamesPlatform.Instance.Reported);
    }

    [Fact]
    public void CompassStepsMoveTheRoadmapCursorIntoAnotherZone()
    {
        StartPlaying();
        GoTo("Compass");
        Transform needle = current.transform.Find("compass_needle");
        Assert.Equal(Vector2.zero, r.eventManager.GetCompassPosition());
        Click(current);
        Host.Run(1);
        Vector2[] steps = { new Vector2(1, 1), new Vector2(1, 0), new Vector2(1, -1), new Vector2(0, -1),
            new Vector2(-1, -1), new Vector2(-1, 0), new Vector2(-1, 1), new Vector2(0, 1) };
        for (int i = 0; i < 10; i++)
        {
            Click(current);
            Host.Run(0.5f);
            // Ten taps wrap the eight-step cycle: the ninth and tenth give (1, 1) and (1, 0)
            // again. The needle target for i = 9 is -450°, which the angle check treats the same
            // as -90°.
            Assert.Equal(steps[i % steps.Length], r.eventManager.GetCompassPosition());
            Assert.True(Quaternion.Angle(needle.localRotation, Quaternion.Euler(new Vector3(0, 0, -45 * (i + 1)))) < 1);
        }
        r.uiManager.ButtonQuitFocus();
        Host.Run(1);

        GoTo("Roadmap");
        Transform cursor = GameObject.Find("ContentRoadmap/CursorPosition").transform;
        Assert.Equal("meadow", r.eventManager.currentAventureName);
        Click(current);
        Host.Run(4);
        Assert.Equal(new Vector3(2.5f, -2.5f, -0.1f), cursor.localPosition);
        Assert.Equal("forest", r.eventManager.currentAventureName);
        Assert.True(GameObject.Find("Aventure/forest").activeSelf);
        Assert.False(GameObject.Find("Aventure/meadow").activeSelf);
    }

    [Fact]
    public void ThePaletteMakerRemakesAndSavesTheCurrentPalette()
    {
        StartPlaying();
        Drag(375);
        PaletteMaker maker = GameObject.Find("Main").GetComponent<PaletteMaker>();
        Texture2D palette = r.paletteManager.listPalette[r.paletteManager.currentPalette];
        Color background = Camera.main.backgroundColor;
        maker.CopyCurrentPalette();
        maker.ChangePalette();
        Assert.Equal(background, Camera.main.backgroundColor);

        maker.SavePaletteAsPNG();
        byte[] png = File.ReadAllBytes(Directory.GetFiles(Path.Combine(Application.persistentDataPath, "ExportTextures")).Single());
        // Bytes 16 and 20 hold the width and height in the IHDR chunk, which follows the 8-byte
        // signature and the chunk's length and type fields.
        Assert.Equal(64, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
        Assert.Equal(64, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
        int idat = png.AsSpan().IndexOf("IDAT"u8);
        MemoryStream pixels = new MemoryStream();
        // The four bytes before the IDAT type hold the chunk length, and the zlib data starts
        // right after the type; only this first IDAT chunk is decompressed.
        new ZLibStream(new MemoryStream(png, idat + 4, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(idat - 4))), CompressionMode.Decompress).CopyTo(pixels);
        byte[] raw = pixels.ToArray();
        for (int y = 0; y < 64; y += 8)
            for (int x = 0; x < 64; x += 8)
            {
                Color c = palette.GetPixel(x, y);
                // Each decoded row is one filter byte plus 64 RGBA pixels, 257 bytes. PNG rows run
                // top down while GetPixel counts from the bottom, so x = 8, y = 0 gives 63·257 + 1
                // + 32 = 16224.
                int at = (63 - y) * 257 + 1 + x * 4;
                Assert.Equal(new[] { c.r, c.g, c.b, c.a }.Select(v => (byte)MathF.Round(v * 255)), raw.Skip(at).Take(4));
            }
    }
}
