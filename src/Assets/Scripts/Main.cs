/*
 * Reads keyboard shortcuts each frame. On platforms other than Android and iPhone, D calls
 * ShowHideLinks on every pooled object, M toggles the global audio volume between 0 and 1, Escape
 * quits, and P applies palettes in turn. On Android, Escape goes to R.get.AndroidButtonBack
 * instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class Main : MonoBehaviour
{
	/// <summary>
	/// Index of the palette that the next P press applies; it starts at 0.
	/// </summary>
	int tempPalette;

	public void Init()
	{

	}

	void Update()
	{
		if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
		{
			if (Input.GetKeyDown(KeyCode.D))
			{
				foreach (KeyValuePair<int, ObjectBase> o in R.get.pool.listObjects)
				{
					o.Value.ShowHideLinks();
				}
			}
			if (Input.GetKeyDown(KeyCode.M))
			{
				if (AudioListener.volume == 0)
				{
					AudioListener.volume = 1;
				}
				else
				{
					AudioListener.volume = 0;
				}
			}
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				Application.Quit();
			}
			if (Input.GetKeyDown(KeyCode.P))
			{
				R.get.paletteManager.SetPalette(tempPalette);
				// Advancing after applying means the first press applies palette 0; with 3
				// palettes, presses apply 0, 1, 2, 0. The list must be non-empty, or the modulo
				// divides by zero.
				tempPalette++;
				tempPalette %= R.get.paletteManager.listPalette.Count;
			}
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				R.get.AndroidButtonBack();
			}
		}
	}
}
