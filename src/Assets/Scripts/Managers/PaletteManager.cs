/*
 * Applies palette textures to the shared object and shiny materials and reads two colours from
 * each: the background from pixel (5, 5) and the main colour from pixel (4, 36). Init must run
 * first; it fills the zone-name colour tables from listPalette entries 0, 1 and 3 to 9 and selects
 * palette 0. SetPalette, SetPaletteForTest and SetDebugPalette swap the texture, while
 * InitLerpPalette and LerpPalette blend a base palette toward one of two others through
 * gradientMat. Each of these paths pushes the background to Camera.main and refreshes the HUD only
 * when R.get.inViewer is false.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class PaletteManager : MonoBehaviour {

	/// <summary>
	/// Index into listPalette. SetPaletteForTest and SetDebugPalette leave it unchanged, so it can
	/// differ from the texture actually on the materials.
	/// </summary>
	[HideInInspector]
	public int currentPalette;
	[HideInInspector]
	public Color backgroundColor;
	[HideInInspector]
	public Color mainColor;
	public Material objectMat;
	public Material shinyMat;
	public Material gradientMat;
	/// <summary>
	/// Set by InitLerpPalette. LerpPalette always blends from paletteLerpBase, toward paletteLerp1
	/// for positive values and toward paletteLerp2 for negative ones.
	/// </summary>
	private int paletteLerp1;
	private int paletteLerp2;
	private int paletteLerpBase;
	public List<Texture2D> listPalette;
	public bool debugPalette;
	public Dictionary<string,Color> listColorZones;
	public Dictionary<string,Color> listMainColorZones;

	/// <summary>
	/// listPalette needs at least ten textures because index 9 is read. Entry 2 gets no zone, and
	/// "None" shares palette 0 with "Base".
	/// </summary>
	public void Init() {
		ResetLerpPalette();
		listColorZones = new Dictionary<string,Color>();
		listColorZones["None"] = listPalette[0].GetPixel(5, 5);
		listColorZones["Base"] = listPalette[0].GetPixel(5, 5);
		listColorZones["Chill"] = listPalette[1].GetPixel(5, 5);
		listColorZones["Kalei"] = listPalette[3].GetPixel(5, 5);
		listColorZones ["Secret"] = listPalette [4].GetPixel (5, 5);
		listColorZones ["Astrolabe"] = listPalette [5].GetPixel (5, 5);
		listColorZones ["Ruin"] = listPalette [6].GetPixel (5, 5);
		listColorZones ["Zenith"] = listPalette [7].GetPixel (5, 5);
		listColorZones ["Travel"] = listPalette [8].GetPixel (5, 5);
		listColorZones ["Spooky"] = listPalette [9].GetPixel (5, 5);
		listMainColorZones = new Dictionary<string,Color>();
		listMainColorZones["None"] = listPalette[0].GetPixel(4, 36);
		listMainColorZones["Base"] = listPalette[0].GetPixel(4, 36);
		listMainColorZones["Chill"] = listPalette[1].GetPixel(4, 36);
		listMainColorZones["Kalei"] = listPalette[3].GetPixel(4, 36);
		listMainColorZones ["Secret"] = listPalette [4].GetPixel (4, 36);
		listMainColorZones ["Astrolabe"] = listPalette [5].GetPixel (4, 36);
		listMainColorZones ["Ruin"] = listPalette [6].GetPixel (4, 36);
		listMainColorZones ["Zenith"] = listPalette [7].GetPixel (4, 36);
		listMainColorZones ["Travel"] = listPalette [8].GetPixel (4, 36);
		listMainColorZones ["Spooky"] = listPalette [9].GetPixel (4, 36);

		currentPalette = 0;
		objectMat.mainTexture = listPalette[0];
		shinyMat.mainTexture = listPalette[0];
		backgroundColor = listPalette[0].GetPixel(5, 5);
		mainColor = listPalette[0].GetPixel(4, 36);
	}

	public void SetPalette(int _idPalette) {
		currentPalette = _idPalette;
		objectMat.mainTexture = listPalette[currentPalette];
		shinyMat.mainTexture = listPalette[currentPalette];
		// In the 64x64 layout PaletteMaker builds, (5, 5) lies in the color1 block and (4, 36) in
		// the color5 block.
		backgroundColor = listPalette[currentPalette].GetPixel(5, 5);
		mainColor = listPalette[currentPalette].GetPixel(4, 36);
		if (!R.get.inViewer) {
			Camera.main.backgroundColor = backgroundColor;
			R.get.uiManager.UpdateColorHud();
		}
	}

	public void SetPaletteForTest(Texture2D testPalette) {
		objectMat.mainTexture = testPalette;
		shinyMat.mainTexture = testPalette;
		backgroundColor = testPalette.GetPixel(5, 5);
		mainColor = testPalette.GetPixel(4, 36);
		if (!R.get.inViewer) {
			Camera.main.backgroundColor = backgroundColor;
			R.get.uiManager.UpdateColorHud();
		}
	}

	/// <summary>
	/// The dictionary indexer throws KeyNotFoundException for any zone name that Init did not add.
	/// </summary>
	public Color GetMainColorFromZone(string zone) {
		return listMainColorZones[zone];
	}

	public Color GetBackgroundColorFromPalette(int idPalette) {
		return listPalette[idPalette].GetPixel(5, 5);
	}

	public Color GetMainColorFromPalette(int idPalette) {
		return listPalette[idPalette].GetPixel(4, 36);
	}

	/// <summary>
	/// (36, 58) falls in the right half of the top 16-pixel row, which is the color8 block in
	/// PaletteMaker's layout.
	/// </summary>
	public Color GetSpecialColorFromPalette(int idPalette) {
		return listPalette[idPalette].GetPixel(36, 58);
	}

	public void ForceBackgroundColor(Color colorBack) {
		backgroundColor = colorBack;
		if (!R.get.inViewer) {
			Camera.main.backgroundColor = backgroundColor;
			R.get.uiManager.UpdateColorHud();
		}
	}

	/// <summary>
	/// The gradient shader reads _tex0, _tex1 and _tex2. Call this before LerpPalette; until then
	/// all three indices are 0, so both directions blend palette 0 with itself.
	/// </summary>
	public void InitLerpPalette(int paletteBase, int palette1, int palette2, float lerpValue) {
		paletteLerpBase = paletteBase;
		paletteLerp1 = palette1;
		paletteLerp2 = palette2;
		gradientMat.SetTexture("_tex0", listPalette[paletteLerpBase]);
		gradientMat.SetTexture("_tex1", listPalette[paletteLerp1]);
		gradientMat.SetTexture("_tex2", listPalette[paletteLerp2]);
	}

	/// <summary>
	/// For example, -0.25 moves the background and main colour a quarter of the way from the base
	/// palette to paletteLerp2. Color.Lerp clamps beyond ±1, but the shader receives the raw value.
	/// At exactly 0 neither colour changes, yet the shader still gets 0 and the camera is repainted
	/// with the current background.
	/// </summary>
	public void LerpPalette(float lerpValue) {
		if (lerpValue > 0) {
			backgroundColor = Color.Lerp(GetBackgroundColorFromPalette(paletteLerpBase), GetBackgroundColorFromPalette(paletteLerp1), lerpValue);
			mainColor = Color.Lerp(GetMainColorFromPalette(paletteLerpBase), GetMainColorFromPalette(paletteLerp1), lerpValue);
		} else if (lerpValue < 0) {
			backgroundColor = Color.Lerp(GetBackgroundColorFromPalette(paletteLerpBase), GetBackgroundColorFromPalette(paletteLerp2), lerpValue*-1);
			mainColor = Color.Lerp(GetMainColorFromPalette(paletteLerpBase), GetMainColorFromPalette(paletteLerp2), lerpValue*-1);
		}
		gradientMat.SetFloat("_lerpVal", lerpValue);
		if (!R.get.inViewer) {
			Camera.main.backgroundColor = backgroundColor;
			R.get.uiManager.UpdateColorHud();
		}
	}

	public void ResetLerpPalette() {
		gradientMat.SetFloat("_lerpVal", 0);
	}

	public void SetDebugPalette(Texture2D tex) {
		debugPalette = true;
		objectMat.mainTexture = tex;
		shinyMat.mainTexture = tex;
		backgroundColor = tex.GetPixel(5, 5);
		mainColor = tex.GetPixel(4, 36);
		if (!R.get.inViewer) {
			Camera.main.backgroundColor = backgroundColor;
			R.get.uiManager.UpdateColorHud();
		}
	}

	/// <summary>
	/// DOColor tweens Camera.main's colour over 0.35 s, but backgroundColor and the HUD update only
	/// in OnComplete, so during the fade they still report the old colour.
	/// </summary>
	public void FadeBackgroundTo(Color color) {
		Camera.main.DOColor(color, 0.35f).SetEase(Ease.InOutSine).OnComplete(() => {
			ForceBackgroundColor(color);
		});
	}
}
