/*
 * Edits an eight-colour palette held as a 64x64 texture made of four 16-pixel rows, each row split
 * into a 32-pixel left block and a 32-pixel right block. MakeTextureDebug paints color1..color8
 * into those blocks, starting with the bottom row. ChangePalette sends the result to
 * R.get.paletteManager.SetDebugPalette, and SavePaletteAsPNG writes it to disk. CopyCurrentPalette
 * works the other way, reading one pixel inside each block of the active palette back into the
 * fields.
 */
using UnityEngine;
using System;
using System.IO;

public class PaletteMaker : MonoBehaviour {
	public Color color1;
	public Color color2;
	public Color color3;
	public Color color4;
	public Color color5;
	public Color color6;
	public Color color7;
	public Color color8;

	private Texture2D tex;

	/// <summary>
	/// Replaces any colours set in the Inspector with white, so every block starts out the same.
	/// </summary>
	void Start() {
		color1 = Color.white;
		color2 = Color.white;
		color3 = Color.white;
		color4 = Color.white;
		color5 = Color.white;
		color6 = Color.white;
		color7 = Color.white;
		color8 = Color.white;
	}

	public void MakeTextureDebug() {
		tex = new Texture2D(64, 64, TextureFormat.ARGB32, false);
		// Block layout by y: 0-15 holds color1/color2, 16-31 color3/color4, 32-47 color5/color6,
		// 48-63 color7/color8; pixels with x below 32 take the odd-numbered colour.
		for (int y = 0; y < 16; y++) {
			for (int x = 0; x < 64; x++) {
				if (x < 32) {
					tex.SetPixel(x, y, color1);
				} else {
					tex.SetPixel(x, y, color2);
				}
			}
		}
		for (int y = 16; y < 32; y++) {
			for (int x = 0; x < 64; x++) {
				if (x < 32) {
					tex.SetPixel(x, y, color3);
				} else {
					tex.SetPixel(x, y, color4);
				}
			}
		}
		for (int y = 32; y < 48; y++) {
			for (int x = 0; x < 64; x++) {
				if (x < 32) {
					tex.SetPixel(x, y, color5);
				} else {
					tex.SetPixel(x, y, color6);
				}
			}
		}
		for (int y = 48; y < 64; y++) {
			for (int x = 0; x < 64; x++) {
				if (x < 32) {
					tex.SetPixel(x, y, color7);
				} else {
					tex.SetPixel(x, y, color8);
				}
			}
		}
		// Apply uploads the SetPixel changes; without it the texture used for rendering keeps its
		// old pixels.
		tex.Apply();
	}

	public void ChangePalette() {
		MakeTextureDebug();
		R.get.paletteManager.SetDebugPalette(tex);
	}

	/// <summary>
	/// Each sample point sits inside one block. For example, (40, 21) has x of 32 or more and y in
	/// 16-31, so it reads the color4 block.
	/// </summary>
	public void CopyCurrentPalette() {
		color1 = R.get.paletteManager.listPalette[R.get.paletteManager.currentPalette].GetPixel(5, 5);
		color2 = R.get.paletteManager.listPalette[R.get.paletteManager.currentPalette].GetPixel(40, 5);
		color3 = R.get.paletteManager.listPalette[R.get.paletteManager.currentPalette].GetPixel(5, 21);
		color4 = R.get.paletteManager.listPalette[R.get.paletteManager.currentPalette].GetPixel(40, 21);
		color5 = R.get.paletteManager.listPalette[R.get.paletteManager.currentPalette].GetPixel(5, 38);
		color6 = R.get.paletteManager.listPalette[R.get.paletteManager.currentPalette].GetPixel(40, 38);
		color7 = R.get.paletteManager.listPalette[R.get.paletteManager.currentPalette].GetPixel(5, 54);
		color8 = R.get.paletteManager.listPalette[R.get.paletteManager.currentPalette].GetPixel(40, 54);
	}

	public void SavePaletteAsPNG() {
		MakeTextureDebug();
		byte[] bytes = tex.EncodeToPNG();
		// File.WriteAllBytes does not create folders, so an ExportTextures folder one level above
		// Application.dataPath must already exist; the DateTime ticks give each export a new name.
		File.WriteAllBytes(Application.dataPath + "/../ExportTextures/palette-" + DateTime.Now.Ticks + ".png", bytes);
	}
}
