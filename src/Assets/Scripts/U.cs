/*
 * Colour helpers. HexToColor reads six hex digits as opaque RGB, so "ff8000" gives (1, 0.502, 0,
 * 1). WithAlpha copies a colour with a new alpha.
 */
using UnityEngine;
using System;

public static class U
{
	//"rrggbb"
	public static Color HexToColor(string hex)
	{
		return new Color(Convert.ToInt32(hex.Substring(0, 2), 16) / 255f, Convert.ToInt32(hex.Substring(2, 2), 16) / 255f, Convert.ToInt32(hex.Substring(4, 2), 16) / 255f, 1f);
	}

	public static Color WithAlpha(this Color color, float alpha)
	{
		return new Color(color.r, color.g, color.b, alpha);
	}
}
